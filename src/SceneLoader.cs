/*
 * Loads scenes by enum, build index or name through SceneManager and records progress in
 * PlayerPrefs. The name overload clears the next scene's lock before loading and flags a return
 * from gameplay, while the index overload plays the achievement sound instead. Both use a build
 * index above 3 to pick out the scene being left. SceneCompletedUpdateSelectionScene counts each
 * scene's first completion, with one flag per scene name.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
public class SceneLoader 
{
    public SceneToLoad sceneToLoad;
    public SceneToLoad currentScene;
    public SceneToLoad lastScene;

    public static void LoadScene(SceneToLoad loadThisScene)
    {
        // Loads by the enum member's name, so each SceneToLoad member must match a scene name in
        // the build.
        SceneManager.LoadScene(loadThisScene.ToString());
    }

    public static void LoadScene(int sceneNumber)
    {
        // The achievement sound plays only when the scene being left has a build index above 3.
        if (Application.loadedLevel > 3)
        {
            
            ProjectManager.PlaySound(SoundName.acheivement, false,0);
           
        }
      
        SceneManager.LoadScene(sceneNumber);
    }
    public static void LoadScene(string sceneName)
    {
        // Locks are cleared before the load so that Application.loadedLevelName still names the
        // scene being left.
        UpdateLocks();
        if (Application.loadedLevel > 3)
        {
            ProjectManager.isFromGamePlay = true;
        }
        SceneManager.LoadScene(sceneName);
    }
    public static void SceneCompletedUpdateSelectionScene()
    {
        // The scene-name key is a once-only completion flag. For example, with the counter at 2
        // and CheckUp unset, the counter becomes 3 and CheckUp becomes 1, and repeat completions
        // change nothing.
        if (PlayerPrefs.GetInt(Application.loadedLevelName) != 1)
        {

           PlayerPrefs.SetInt("NumberOfUnlockScenes", PlayerPrefs.GetInt("NumberOfUnlockScenes") + 1);
           PlayerPrefs.SetInt(Application.loadedLevelName, 1);
        }
    }
    public static void UpdateLocks()
    {
        // Finishing a scene clears the lock key of the next one. Finishing either heart operation
        // clears the locks of both. A lock key is the LockID name plus "Lock", since the bare scene
        // name already holds that scene's completion flag.
        switch (Application.loadedLevelName)
        {
            case "CheckUp":
                PlayerPrefs.SetString(LockID.AnginaPain + "Lock", LockID.None.ToString());
              break;
            case "AnginaPain":
                PlayerPrefs.SetString(LockID.scene_vein + "Lock", LockID.None.ToString());
               break;
            case "scene_vein":
                PlayerPrefs.SetString(LockID.heart_aorta_asf + "Lock", LockID.None.ToString());
                break;
            case "heart_aorta_asf":
                PlayerPrefs.SetString(LockID.HeartRepair + "Lock", LockID.None.ToString());
                break;
            case "HeartRepair":
               PlayerPrefs.SetString(LockID.HeartRepair + "Lock", LockID.None.ToString());
               PlayerPrefs.SetString(LockID.HeartReplace + "Lock", LockID.None.ToString());
                break;
            case "HeartReplace":
                PlayerPrefs.SetString(LockID.HeartRepair + "Lock", LockID.None.ToString());
                PlayerPrefs.SetString(LockID.HeartReplace + "Lock", LockID.None.ToString());
                break;
        }
    }
}
