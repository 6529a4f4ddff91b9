/// <summary>
/// Ids of the sounds listed on SoundManager; each id is paired with its AudioSource there.
/// </summary>
public enum SoundName
{
    acheivement,
    bandage,
    button_press,
    Cutting_Bone,
    Drag_Drop,
    electric_shock,
    female_shout,
    gameplay,
    heart_beat,
    heart_surgery,
    injection,
    laser_attack,
    mainmenu,
    male_shout,
    ouch,
    ouch_it_hurts,
    plug,
    plug_tab,
    skin_cut,
    sparkle,
    spray,
    swipe,
    tube,
    wipping,
}
