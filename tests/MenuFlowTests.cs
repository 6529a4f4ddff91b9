/*
 * Drives the menu and scene-selection flow through UnityHost. Each test sets a SceneBuilder that
 * fills every scene by name as it loads. It then enters a scene and advances time with Run or
 * Frame. It acts by clicking or sending messages, then checks scene names, build indices,
 * PlayerPrefs, sprites, particles and the trace of played sounds. Enter and AssertLoadsAfter give
 * every test the same timing steps. Button and SceneButtons lay out tk2dButton objects at fixed
 * positions, which the clicks then hit by coordinate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuFlowTests : GameTest
{
    [Fact]
    public void SoundButtonShowsAndTogglesTheSavedMuteAndRestartsTheSceneMusic()
    {
        // The sprites are checked with Assert.Same, so two separate instances let the test tell
        // which one the button shows.
        Sprite on = new Sprite(), off = new Sprite();
        // Runs on every scene load: MainMenu gets mainmenu music and any other scene gets gameplay
        // music. The sound button names itself as target, so its SoundOnOff message reaches the
        // GenericSoundOnOff on the same object.
        UnityHost.SceneBuilder = name =>
        {
            Make("Player", typeof(SoundPlayer)).GetComponent<SoundPlayer>().soundToPlay = name == "MainMenu" ? SoundName.mainmenu : SoundName.gameplay;
            GameObject b = Button("sound-button", Vector3.zero, null, null, "SoundOnOff", 0);
            b.GetComponent<tk2dButton>().targetObject = b;
            b.AddComponent<SpriteRenderer>();
            b.AddComponent<GenericSoundOnOff>().OnOffSprites = new[] { on, off };
        };
        UnityHost.Build(() => Sounds());
        // The stored flag works opposite to its name here: with 1 saved, the off sprite shows and
        // no music plays, and the click that starts the music stores 0.
        PlayerPrefs.SetInt("IsSoundOn", 1);
        Enter("MainMenu");
        Assert.Same(off, GameObject.Find("sound-button").GetComponent<SpriteRenderer>().sprite);
        Assert.False(Playing(SoundName.mainmenu));

        // Each click at the origin hits the sound button, flips sprite, music and the saved flag,
        // and a second click restores all three.
        Click(Vector3.zero);
        Assert.Same(on, GameObject.Find("sound-button").GetComponent<SpriteRenderer>().sprite);
        Assert.True(Playing(SoundName.mainmenu));
        Assert.Equal(0, PlayerPrefs.GetInt("IsSoundOn"));
        Click(Vector3.zero);
        Assert.False(Playing(SoundName.mainmenu));
        Assert.Equal(1, PlayerPrefs.GetInt("IsSoundOn"));

        // The 1 saved by the last click carries into CheckUp, so gameplay music stays silent until
        // the button is clicked there.
        Enter("CheckUp");
        Assert.False(Playing(SoundName.gameplay));
        Click(Vector3.zero);
        Assert.True(Playing(SoundName.gameplay));
    }

    [Fact]
    public void SplashAndTimedLoadersLoadTheirSceneAfterTheSetTime()
    {
        // splash loads MainMenu after 3 s. MainMenu changes to level 2 by itself after 1 s.
        // CharacterSelection waits for ChangeLevelOnClick and then goes to level 4 after 1 s.
        // Every scene also gets a GoToSelection object.
        UnityHost.SceneBuilder = name =>
        {
            if (name == "splash")
            {
                LoadMainMenuAfterTime splash = Make("Loader", typeof(LoadMainMenuAfterTime)).GetComponent<LoadMainMenuAfterTime>();
                splash.nameOfSceneToLoad = "MainMenu";
                splash.afterTime = 3;
            }
            if (name == "MainMenu" || name == "CharacterSelection")
            {
                WaitAndChangeLevel wait = Make("Loader", typeof(WaitAndChangeLevel)).GetComponent<WaitAndChangeLevel>();
                wait.changeOnStart = name == "MainMenu";
                wait.levelnumber = name == "MainMenu" ? 2 : 4;
                wait.loadAfterTime = 1;
            }
            Make("Selection", typeof(GoToSelection));
        };
        Enter("splash");
        // Levels 2 and 4 are expected to come out as CharacterSelection and FirstAid.
        AssertLoadsAfter(3, "splash", "MainMenu");
        AssertLoadsAfter(1, "MainMenu", "CharacterSelection");
        // Two idle seconds show that CharacterSelection, with changeOnStart false, never loads on
        // its own.
        UnityHost.Run(2);
        GameObject.Find("Loader").SendMessage("ChangeLevelOnClick");
        AssertLoadsAfter(1, "CharacterSelection", "FirstAid");

        // GoToSelectionScene takes effect on the next frame, with no delay.
        GameObject.Find("Selection").SendMessage("GoToSelectionScene");
        UnityHost.Frame();
        Assert.Equal("SceneSelection", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuRepeatsTheVoiceOpensTheLinksAndPlayCelebratesIntoCharacterSelection()
    {
        // Every scene gets the particle set and a MainMenuButtons object that receives the button
        // messages below.
        UnityHost.SceneBuilder = name => { Particles(); Make("Buttons", typeof(MainMenuButtons)); };
        UnityHost.Build(() => Sounds());
        Enter("MainMenu");
        // Two heart_surgery plays by 25.9 s and a third within the next 0.2 s pin down when the
        // voice repeats.
        UnityHost.Run(25.9f);
        Assert.Equal(2, trace.FindAll(t => t == "sound heart_surgery plays").Count);
        UnityHost.Run(0.2f);
        Assert.Equal(3, trace.FindAll(t => t == "sound heart_surgery plays").Count);

        GameObject buttons = GameObject.Find("Buttons");
        buttons.SendMessage("PrivacyPolicy");
        buttons.SendMessage("GoingToStore");
        // Each message opens one URL. The second is the store link, which must end with the app's
        // own bundle identifier as the id.
        Assert.Equal(2, UnityHost.OpenedURLs.Count);
        Assert.EndsWith("?id=" + Application.bundleIdentifier, UnityHost.OpenedURLs[1]);

        // Play starts the celebration particles at once and delays the load by 1 s, as
        // AssertLoadsAfter checks.
        buttons.SendMessage("Play");
        Assert.True(GameObject.Find("Ending_celebrations").GetComponent<ParticleSystem>().isPlaying);
        AssertLoadsAfter(1, "MainMenu", "CharacterSelection");
    }

    [Fact]
    public void ChosenCharacterIsStoredCelebratedAndAloneShownInFirstAid()
    {
        UnityHost.SceneBuilder = name =>
        {
            Particles();
            if (name == "CharacterSelection")
            {
                // Clicking the origin hits Character_0, which sends Selected with value 0 to the
                // CharacterSelection object.
                Button("Character_0", Vector3.zero, null, Make("Characters", typeof(CharacterSelection)), "Selected", 0);
            }
            if (name == "FirstAid")
            {
                // The girl sits at index 0 and the boy at index 1, so the stored index 0 must
                // leave only the girl in the scene.
                Make("Characters", typeof(WhichCharacter)).GetComponent<WhichCharacter>().setOfCharacters = new[] { Make("girl"), Make("boy") };
                // The bottle starts at x = 1, and the test expects it at x = 1.3 once FirstAid has
                // started.
                Make("bottle", new Vector3(1, 0, 0), null, typeof(OnCollision));
            }
        };
        UnityHost.Build(() => Sounds());
        Enter("CharacterSelection");
        Click(Vector3.zero);
        Assert.Equal(0, ProjectManager.characterIndex);
        Assert.True(Playing(SoundName.button_press) && Playing(SoundName.acheivement));
        Assert.True(GameObject.Find("Ending_celebrations").GetComponent<ParticleSystem>().isPlaying);

        // The 1.1 s run covers the 1 s delay after the selection.
        UnityHost.Run(1.1f);
        Assert.Equal("FirstAid", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("girl"));
        Assert.Null(GameObject.Find("boy"));
        Assert.Equal(1.3f, GameObject.Find("bottle").transform.position.x, 3);
    }

    [Fact]
    public void MothersPingPongAlongTheirPathsAfterTwoSecondsAndTheChoiceLoadsLevelThree()
    {
        // Mothers and paths pair by index. Each path runs from its mother's start (0, i) to (3.5,
        // i).
        string[] mothers = { "1-asian-mom", "2-black-mom", "3-chinese-mom", "4-english-mom" };
        string[] paths = { "SinPathAsian", "SinPathBlack", "SinPathChinese", "SinPathEnglish" };
        UnityHost.SceneBuilder = name =>
        {
            Make("Selection", typeof(SelectionScene));
            for (int i = 0; i < 4; i++)
            {
                Make(mothers[i], new Vector3(0, i, 0), null);
                iTweenPath path = Make("Path" + i, typeof(iTweenPath)).GetComponent<iTweenPath>();
                path.pathName = paths[i];
                path.nodes = new List<Vector3> { new Vector3(0, i, 0), new Vector3(3.5f, i, 0) };
            }
        };
        Enter("CharacterSelection");
        // At 1.9 s nobody has moved yet. At 5.6 s (1.9 + 3.7) all are near the far node. At 9.1 s
        // they are back near the start, which shows the ping-pong.
        UnityHost.Run(1.9f);
        Assert.All(mothers, m => Assert.Equal(0, GameObject.Find(m).transform.position.x));
        UnityHost.Run(3.7f);
        Assert.All(mothers, m => Assert.InRange(GameObject.Find(m).transform.position.x, 3.2f, 3.5f));
        UnityHost.Run(3.5f);
        Assert.All(mothers, m => Assert.InRange(GameObject.Find(m).transform.position.x, 0, 0.3f));

        // LoadLevel with 2 stores 2 as motherNumber and loads build index 3, one above the value
        // sent.
        GameObject.Find("Selection").SendMessage("LoadLevel", 2);
        UnityHost.Frame();
        Assert.Equal(2, AppController.motherNumber);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void FinishedSceneIsCountedAndOpensItsButtonWhileTheDialogBlocksTheOthers()
    {
        UnityHost.SceneBuilder = name =>
        {
            if (name == "CheckUp")
            {
                // Stars is a child of the completion object, and TreatmentCompleted starts hidden,
                // so both asserts show PlayParticle's own effect.
                CompletionParticle completion = Make("Completion", typeof(CompletionParticle)).GetComponent<CompletionParticle>();
                Make("Stars", Vector3.zero, completion.transform, typeof(ParticleSystem));
                completion.treatmentCompleted = Make("TreatmentCompleted");
                completion.treatmentCompleted.SetActive(false);
            }
            if (name == "SceneSelection")
            {
                SceneButtons();
            }
        };
        Enter("CheckUp");
        // ProjectManager.complParticle has to be assigned during Enter's two frames, or this call
        // has no target.
        ProjectManager.complParticle.PlayParticle();
        Assert.True(GameObject.Find("Stars").GetComponent<ParticleSystem>().isPlaying);
        Assert.NotNull(GameObject.Find("TreatmentCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfUnlockScenes"));
        // After 3.6 s the finished scene moves on to build index 2.
        UnityHost.Run(3.6f);
        Assert.Equal(2, Application.loadedLevel);

        Enter("SceneSelection");
        // With one scene counted, MoveToScene opens Scene_2: its message becomes MoveToSceneFunc
        // and its lock child goes, leaving only the label. Scene_3 keeps both children.
        Assert.Equal("MoveToSceneFunc", GameObject.Find("Scene_2").GetComponent<tk2dButton>().messageName);
        Assert.Equal(1, GameObject.Find("Scene_2").transform.childCount);
        Assert.Equal(2, GameObject.Find("Scene_3").transform.childCount);
        // (6, 0) is Scene_3, still locked. The dialog opens and every collider except close is
        // disabled.
        Click(new Vector2(6, 0));
        Assert.NotNull(GameObject.Find("dialogPreviousLevel"));
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BoxCollider>(), c => c.enabled && c.name != "close");
        Click(new Vector2(0, 5));
        Assert.Null(GameObject.Find("dialogPreviousLevel"));
        // (4, 0) is Scene_2, whose value 3 + 2 = 5 is the build index loaded.
        Click(new Vector2(4, 0));
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void RouterSendsHeartScenesThroughCMainSceneCelebratesOthersAndGoesHome()
    {
        UnityHost.SceneBuilder = name => { Particles(); Make("Router", typeof(SS)); };
        UnityHost.Build(() => Sounds());
        Enter("SceneSelection");
        // A scene outside the heart group is celebrated first and loaded 1 s later.
        GameObject.Find("Router").SendMessage("LoadScene", "CheckUp");
        Assert.True(Playing(SoundName.acheivement));
        Assert.True(GameObject.Find("Ending_celebrations").GetComponent<ParticleSystem>().isPlaying);
        AssertLoadsAfter(1, "SceneSelection", "CheckUp");

        // Home loads build index 1 on the next frame.
        GameObject.Find("Router").SendMessage("Home");
        UnityHost.Frame();
        Assert.Equal(1, Application.loadedLevel);
        // Each heart scene is routed through "CMain Scene", with the requested name left in
        // DProjectManager.loadSceneName.
        foreach (string heart in new[] { "scene_vein", "heart_aorta_asf", "HeartRepair", "HeartReplace" })
        {
            GameObject.Find("Router").SendMessage("LoadScene", heart);
            UnityHost.Frame();
            Assert.Equal("CMain Scene", Application.loadedLevelName);
            Assert.Equal(heart, DProjectManager.loadSceneName);
        }
    }

    [Fact]
    public void SceneLoader_CountsAReplayedSceneOnceAndEachSceneOpensTheNextLock()
    {
        // Each entry pairs a scene with the locks that must read "None" after it is finished.
        // FirstAid opens none, and both heart repair scenes open HeartRepair and HeartReplace.
        var chain = new (string scene, LockID[] opens)[]
        {
            ("FirstAid", new LockID[0]), ("CheckUp", new[] { LockID.AnginaPain }), ("AnginaPain", new[] { LockID.scene_vein }),
            ("scene_vein", new[] { LockID.heart_aorta_asf }), ("heart_aorta_asf", new[] { LockID.HeartRepair }),
            ("HeartRepair", new[] { LockID.HeartRepair, LockID.HeartReplace }), ("HeartReplace", new[] { LockID.HeartRepair, LockID.HeartReplace }),
        };
        // The second pass replays every scene. The count must still equal chain.Length (7), so a
        // replay is never counted twice.
        for (int pass = 0; pass < 2; pass++)
        {
            foreach ((string scene, LockID[] opens) in chain)
            {
                // Clearing every lock before each scene means the check afterwards sees only what
                // this one completion wrote.
                foreach (LockID id in Enum.GetValues(typeof(LockID)))
                {
                    PlayerPrefs.SetString(id + "Lock", "");
                }
                Enter(scene);
                SceneLoader.SceneCompletedUpdateSelectionScene();
                SceneLoader.LoadScene("SceneSelection");
                // The locks are read only after the frame in which SceneSelection loads.
                UnityHost.Frame();
                foreach (LockID id in Enum.GetValues(typeof(LockID)))
                {
                    Assert.Equal(Array.IndexOf(opens, id) >= 0 ? "None" : "", PlayerPrefs.GetString(id + "Lock"));
                }
            }
        }
        Assert.Equal(chain.Length, PlayerPrefs.GetInt("NumberOfUnlockScenes"));
    }

    [Fact]
    public void MoveToScene_RemoveAdsOpensScene2To8WithNothingFinished()
    {
        // RemoveAds is saved before the buttons are built, and the first frame lets MoveToScene
        // read it.
        PlayerPrefs.SetInt("RemoveAds", 1);
        UnityHost.Build(() => SceneButtons());
        UnityHost.Frame();
        for (int i = 2; i <= 8; i++)
        {
            Assert.Equal("MoveToSceneFunc", GameObject.Find("Scene_" + i).GetComponent<tk2dButton>().messageName);
            Assert.Equal(1, GameObject.Find("Scene_" + i).transform.childCount);
        }
        // (16, 0) is Scene_8, so build index 3 + 8 = 11 loads even though no scene was finished.
        Click(new Vector2(16, 0));
        Assert.Equal(11, Application.loadedLevel);
    }

    /// <summary>Loads the scene as the engine does and runs its Start.</summary>
    static void Enter(string scene)
    {
        SceneManager.LoadScene(scene);
        UnityHost.Frame();
        UnityHost.Frame();
    }

    /// <summary>The scene is still from just before the seconds are up and to just after.</summary>
    static void AssertLoadsAfter(float seconds, string from, string to)
    {
        // For 3 seconds the old scene must still be loaded at 2.9 s and the new one at 3.1 s.
        UnityHost.Run(seconds - 0.1f);
        Assert.Equal(from, Application.loadedLevelName);
        UnityHost.Run(0.2f);
        Assert.Equal(to, Application.loadedLevelName);
    }

    static GameObject Button(string name, Vector3 position, Transform parent, GameObject target, string message, int value)
    {
        // The BoxCollider is what a Click at the button's position hits. The button then sends
        // messageName with messageValue to target.
        GameObject button = Make(name, position, parent, typeof(BoxCollider), typeof(tk2dButton));
        tk2dButton t = button.GetComponent<tk2dButton>();
        t.targetObject = target;
        t.messageName = message;
        t.messageValue = value;
        return button;
    }

    /// <summary>The scene selection as MoveToScene finds it: Scene_1 to Scene_8 (build index 3 + i), each
    /// with a label and a lock child, locked ones asking for the hidden dialog; home and sound buttons.</summary>
    static void SceneButtons()
    {
        GameObject menu = Make("SceneMenu", typeof(MoveToScene));
        GameObject dialog = Make("dialogPreviousLevel");
        // close is created under the dialog before the dialog is hidden, so it shows and hides
        // with it. The click at (0, 5) reaches it.
        Button("close", new Vector3(0, 5, 0), dialog.transform, menu, "HideDialog", 0);
        dialog.SetActive(false);
        menu.GetComponent<MoveToScene>().dialogPreviousLevel = dialog;
        for (int i = 1; i <= 8; i++)
        {
            // Scene_i sits at x = 2i, so Scene_2 is at 4, Scene_3 at 6 and Scene_8 at 16. Only
            // Scene_1 starts open.
            GameObject scene = Button("Scene_" + i, new Vector3(2 * i, 0, 0), null, menu, i == 1 ? "MoveToSceneFunc" : "ShowDialog", 3 + i);
            Make("label", scene.transform.position, scene.transform);
            Make("lock", scene.transform.position, scene.transform);
        }
        Button("home-button", new Vector3(0, -2, 0), null, menu, "GoToMainMenu", 0);
        // The sound button has no target, so clicking it does nothing here.
        Button("sound-button", new Vector3(2, -2, 0), null, null, "", 0);
    }
}
