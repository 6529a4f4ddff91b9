/*
 * Static fields hold shared settings; the required score starts at 500.
 */
using UnityEngine;

public class DProjectManager
{
    #region __keys
    public static bool isReplay;
    public static string loadSceneName;
    public static MiniGame miniGame;
    #endregion

    public static int requiredScore = 500;
}
