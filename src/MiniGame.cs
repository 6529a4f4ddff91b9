/// <summary>
/// Type of DProjectManager.miniGame; no script names a member.
/// </summary>
public enum MiniGame
{
}
