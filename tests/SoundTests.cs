/*
 * Tests SoundManager, both through the static ProjectManager calls and directly. It covers
 * playing, looping, delayed starts, stopping all but chosen ids, surviving a scene load, and
 * PlayInUpdate, which starts a sound only when it is not already playing.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void SoundManagerRegistersSurvivesLoadsAndPlaysThroughProjectManager()
    {
        // The builder checks the name "MainMenu" while the load below uses index 1, so build index
        // 1 must resolve to MainMenu for the mainmenu sound to start.
        UnityHost.SceneBuilder = name => { if (name == "MainMenu") Make("Player", typeof(SoundPlayer)).GetComponent<SoundPlayer>().soundToPlay = SoundName.mainmenu; };
        UnityHost.Build(() => Sounds());
        // Gameplay sound is started before the load; afterwards it is expected to be stopped while
        // MFX still exists.
        ProjectManager.PlaySound(SoundName.gameplay, true);
        SceneLoader.LoadScene(1);
        UnityHost.Frame();
        UnityHost.Frame();

        Assert.NotNull(ProjectManager.MFX);
        Assert.False(Playing(SoundName.gameplay));
        Assert.True(Playing(SoundName.mainmenu));
        ProjectManager.StopSound(SoundName.mainmenu);
        Assert.False(Playing(SoundName.mainmenu));
        // With a 1 s delay the sound is silent at first and plays, looped, only after
        // UnityHost.Run(1).
        ProjectManager.PlaySound(SoundName.ouch, true, 1f);
        Assert.False(Playing(SoundName.ouch));
        UnityHost.Run(1);
        Assert.True(Playing(SoundName.ouch) && ProjectManager.MFX.GetSound(SoundName.ouch).loop);
    }

    [Fact]
    public void SoundManagerKeepsOnlyTheExceptedIdsPlaysDelayedLoopsAndRestartsOnlyWhenIdle()
    {
        SoundManager mfx = UnityHost.Build(() => Sounds());
        mfx.Play(new[] { SoundName.ouch, SoundName.plug, SoundName.spray }, true);
        // The single-id overload stops ouch and spray but keeps plug playing with its loop flag.
        mfx.StopExcept(SoundName.plug);
        Assert.True(Playing(SoundName.plug) && mfx.GetSound(SoundName.plug).loop);
        Assert.False(Playing(SoundName.ouch) || Playing(SoundName.spray));

        mfx.Play(new[] { SoundName.ouch, SoundName.spray });
        mfx.StopExcept(new[] { SoundName.spray });
        Assert.True(Playing(SoundName.spray));
        Assert.False(Playing(SoundName.ouch) || Playing(SoundName.plug));

        mfx.Play(SoundName.tube, 1f);
        Assert.False(Playing(SoundName.tube));
        UnityHost.Run(1);
        Assert.True(Playing(SoundName.tube));

        mfx.PlayInUpdate(SoundName.tube);
        // Tube is already playing, so this call adds no second trace entry. After StopAll the next
        // call starts it again.
        Assert.Single(trace, "sound tube plays after 1 s");
        mfx.StopAll();
        mfx.PlayInUpdate(SoundName.tube);
        Assert.True(Playing(SoundName.tube));
        Assert.False(Playing(SoundName.spray));
    }
}
