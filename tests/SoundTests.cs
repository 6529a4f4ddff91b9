using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void J1_SoundManagerRegistersSurvivesLoadsAndPlaysThroughProjectManager()
    {
        UnityHost.SceneBuilder = name => { if (name == "MainMenu") Make("Player", typeof(SoundPlayer)).GetComponent<SoundPlayer>().soundToPlay = SoundName.mainmenu; };
        UnityHost.Build(() => Sounds());
        ProjectManager.PlaySound(SoundName.gameplay, true);
        SceneLoader.LoadScene(1);
        UnityHost.Frame();
        UnityHost.Frame();

        Assert.NotNull(ProjectManager.MFX);
        Assert.False(Playing(SoundName.gameplay));
        Assert.True(Playing(SoundName.mainmenu));
        ProjectManager.StopSound(SoundName.mainmenu);
        Assert.False(Playing(SoundName.mainmenu));
    }
}
