/// <summary>
/// Scene names, so SceneLoader.LoadScene(SceneToLoad) can load by ToString().
/// </summary>
public enum SceneToLoad
{
    splash,
    MainMenu,
    CharacterSelection,
    SceneSelection,
    FirstAid,
    CheckUp,
    AnginaPain,
    scene_vein,
    heart_aorta_asf,
    HeartRepair,
    HeartReplace,
}
