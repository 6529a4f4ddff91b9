/// <summary>
/// Lock keys of the scenes that SceneLoader.UpdateLocks opens; None is the value of an open lock.
/// </summary>
public enum LockID
{
    None,
    AnginaPain,
    scene_vein,
    heart_aorta_asf,
    HeartRepair,
    HeartReplace,
}
