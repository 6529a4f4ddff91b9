// The example plays the host's part that Unity plays for the game: it declares the build order,
// builds in code the objects of the scenes it visits (only what their scripts look up), starts the
// loopback promotion server for GetLink, and plays with the mouse from the splash to scene selection.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Kept in a field because BuildScene reads server.SettingsUrl when it builds MainMenu; the
    /// using block in Main disposes it even when a TimeoutException ends the run.
    /// </summary>
    static PromoServer server;

    public static void Main()
    {
        using (server = new PromoServer())
        {
            // A scene's index here is its build number, so Application.LoadLevel(0) below starts
            // the run at splash.
            UnityHost.BuildOrder = new[]
            {
                "splash", "MainMenu", "CharacterSelection", "SceneSelection", "FirstAid", "CheckUp", "AnginaPain",
                "scene_vein", "heart_aorta_asf", "HeartRepair", "HeartReplace", "CMain Scene",
            };
            // BuildScene gets each loaded scene's name; scenes without a case there, such as
            // CheckUp, get only the camera and the particle objects.
            UnityHost.SceneBuilder = BuildScene;
            UnityHost.Trace = line => Console.WriteLine("  " + line);

            Application.LoadLevel(0);
            UnityHost.Frame();
            WaitFor("MainMenu");
            UnityHost.Run(3);
            Click("Play");
            WaitFor("CharacterSelection");
            UnityHost.Run(1);
            // Character 2 is the third button, at x 3, sending Selected with value 2; the run
            // expects FirstAid to load next.
            Click("Character 2");
            WaitFor("FirstAid");
            for (int step = 0; step < 7; step++)
            {
                UnityHost.Run(1.6f);
                Console.WriteLine("drag the bandage to step " + (step + 1));
                // Find only returns active objects, so if the icon or the roll is inactive at this
                // point the .transform call throws a NullReferenceException and the run stops.
                Drag(GameObject.Find("bandage_icon").transform.position, GameObject.Find("bandage_roll" + step).transform.position);
            }
            WaitFor("SceneSelection");
            UnityHost.Run(1);
            // Lazy, so it runs inside string.Join; Scene_1 alone was built with an enabled
            // collider, so any other name listed was enabled after the scene was built.
            IEnumerable<string> open = Enumerable.Range(1, 8).Select(i => GameObject.Find("Scene_" + i))
                .Where(b => b.GetComponent<BoxCollider>().enabled).Select(b => b.name);
            Console.WriteLine("open scene buttons: " + string.Join(", ", open));
            Console.WriteLine("the run ends");
        }
    }

    /// <summary>
    /// Checks the loaded name before each frame, so a scene already loaded costs no frame; counting
    /// from 0, it runs at most 3001 frames and throws on the check after the one at 3000.
    /// </summary>
    static void WaitFor(string scene)
    {
        for (int frame = 0; Application.loadedLevelName != scene; frame++)
        {
            if (frame > 3000)
            {
                throw new TimeoutException(scene + " did not load");
            }
            UnityHost.Frame();
        }
    }

    /// <summary>
    /// Press and release each get their own frame, so the button is seen held in one frame and
    /// released in the next; z is dropped by the Vector2 conversion.
    /// </summary>
    static void Click(string button)
    {
        Console.WriteLine("click " + button);
        Vector2 at = GameObject.Find(button).transform.position;
        UnityHost.Mouse(at, true);
        UnityHost.Frame();
        UnityHost.Mouse(at, false);
        UnityHost.Frame();
    }

    static void Drag(Vector2 from, Vector2 to)
    {
        UnityHost.Mouse(from, true);
        UnityHost.Frame();
        UnityHost.Mouse(to, true);
        UnityHost.Frame();
        UnityHost.Mouse(to, false);
        UnityHost.Frame();
    }

    /// <summary>
    /// Position is set after parenting as a world position, so the object ends up at the given
    /// point with or without a parent; a null parent leaves it a root.
    /// </summary>
    static GameObject Make(string name, Vector2 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    static GameObject Button(string name, Vector2 position, GameObject target, string message, int value = 0)
    {
        GameObject go = Make(name, position);
        go.AddComponent<BoxCollider>();
        tk2dButton button = go.AddComponent<tk2dButton>();
        button.targetObject = target;
        button.messageName = message;
        button.messageValue = value;
        return go;
    }

    /// <summary>
    /// Deactivated at once, so GameObject.Find does not return it; scripts get it through the
    /// fields it is assigned to.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject go = Make(name, Vector3.zero);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Every scene first gets a camera at z -10 and a Particles object whose particles array holds
    /// one ParticleSystem child per name of Particle_name, in the order Enum.GetNames returns them.
    /// </summary>
    static void BuildScene(string scene)
    {
        Make("Main Camera", Vector3.zero).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject particles = Make("Particles", Vector3.zero);
        particles.AddComponent<particles_script>().particles = Enum.GetNames(typeof(Particle_name))
            .Select(n => Make(n, Vector3.zero, particles.transform).AddComponent<ParticleSystem>()).ToArray();
        switch (scene)
        {
            case "splash":
                LoadMainMenuAfterTime splash = Make("Splash", Vector3.zero).AddComponent<LoadMainMenuAfterTime>();
                splash.nameOfSceneToLoad = "MainMenu";
                splash.afterTime = 2;
                break;
            case "MainMenu":
                BuildMainMenu();
                break;
            case "CharacterSelection":
                Make("Music", Vector3.zero).AddComponent<SoundPlayer>().soundToPlay = SoundName.gameplay;
                GameObject selection = Make("CharacterSelection", Vector3.zero);
                selection.AddComponent<CharacterSelection>();
                for (int i = 0; i < 3; i++)
                {
                    Button("Character " + i, new Vector2(-3 + 3 * i, 0), selection, "Selected", i);
                }
                break;
            case "FirstAid":
                BuildFirstAid();
                break;
            case "SceneSelection":
                GameObject selector = Make("SceneSelection", Vector3.zero);
                UnityHost.Set(selector.AddComponent<MoveToScene>(), "dialogPreviousLevel", Hidden("Dialog"));
                for (int i = 1; i <= 8; i++)
                {
                    // For i 1 to 8 the x runs -7 to 7 in steps of 2 and the value is 3 + i, 4 to
                    // 11; only Scene_1 sends MoveToSceneFunc, and the rest get an empty message.
                    GameObject sceneButton = Button("Scene_" + i, new Vector2(-7 + 2 * (i - 1), 0), selector, i == 1 ? "MoveToSceneFunc" : "", 3 + i);
                    sceneButton.GetComponent<BoxCollider>().enabled = i == 1;
                    Make("icon", Vector3.zero, sceneButton.transform);
                    Make("lock", Vector3.zero, sceneButton.transform);
                }
                Button("home-button", new Vector2(-7, 4), selector, "GoToMainMenu");
                // This sound-button has a collider but no tk2dButton, so clicking it sends no
                // message.
                Make("sound-button", new Vector2(7, 4)).AddComponent<BoxCollider>();
                break;
        }
    }

    static void BuildMainMenu()
    {
        GameObject manager = Make("SoundManager", Vector3.zero);
        List<SoundClass> sounds = Enum.GetValues(typeof(SoundName)).Cast<SoundName>()
            .Select(n => new SoundClass { id = n, soundClip = Make(n.ToString(), Vector3.zero, manager.transform).AddComponent<AudioSource>() }).ToList();
        UnityHost.Set(manager.AddComponent<SoundManager>(), "Sounds", sounds);
        UnityHost.Set(Make("GetLink", Vector3.zero).AddComponent<GetLink>(), "mainServerUrl", server.SettingsUrl);

        GameObject soundButton = Make("sound-button", new Vector2(6, 4));
        soundButton.AddComponent<SpriteRenderer>();
        Texture2D blank = new Texture2D(1, 1);
        soundButton.AddComponent<GenericSoundOnOff>().OnOffSprites = new[] { Sprite.Create(blank, new Rect(0, 0, 1, 1), Vector3.zero), Sprite.Create(blank, new Rect(0, 0, 1, 1), Vector3.zero) };
        soundButton.AddComponent<BoxCollider>();
        soundButton.AddComponent<tk2dButton>().messageName = "SoundOnOff";
        // The GetComponent gets the tk2dButton just added, the only one here, and aims it at its
        // own object.
        soundButton.GetComponent<tk2dButton>().targetObject = soundButton;

        GameObject menu = Make("MainMenuButtons", Vector3.zero);
        menu.AddComponent<MainMenuButtons>();
        GameObject play = Button("Play", new Vector2(0, -1), menu, "Play");
        DialogHandler dialogs = Make("DialogController", Vector3.zero).AddComponent<DialogHandler>();
        dialogs.ExitDialog = Hidden("ExitDialog");
        dialogs.RateUsDialog = Hidden("RateUsDialog");
        dialogs.adFreeDialog = Hidden("ad-free dialog");
        dialogs.ButtonsToDeactivate = new[] { play, soundButton };
        Make("AdMob", Vector3.zero).AddComponent<GoogleMobileAdsDemoScript>();
        CheckLink check = Make("Check Links", Vector3.zero).AddComponent<CheckLink>();
        check.moreGames = Hidden("More Games");
        check.promotionBanner = Hidden("Promotion Banner");
    }

    /// <summary>The bandage icon is dragged onto roll 0 to 6 in turn; each roll holds the step's
    /// Bandage_Script_f, and only roll 0's collider starts enabled.</summary>
    static void BuildFirstAid()
    {
        GameObject icon = Make("bandage_icon", new Vector2(0, -4));
        icon.AddComponent<SpriteRenderer>();
        icon.AddComponent<BoxCollider2D>();
        icon.AddComponent<Rigidbody2D>();
        icon.AddComponent<bottleDraging>().dontDetectCollision = true;
        GameObject[] rolls = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Rolls sit at y 1 from x -4.5 to 4.5 in steps of 1.5, each with a marker 1.5 above:
            // andicator for roll 0, then andicator1 to andicator6, only roll 0's shown.
            rolls[i] = Make("bandage_roll" + i, new Vector2(-4.5f + 1.5f * i, 1));
            rolls[i].AddComponent<SpriteRenderer>().enabled = false;
            rolls[i].AddComponent<Animator>().enabled = false;
            rolls[i].AddComponent<BoxCollider2D>().enabled = i == 0;
            Make(i == 0 ? "andicator" : "andicator" + i, new Vector2(-4.5f + 1.5f * i, 2.5f)).AddComponent<SpriteRenderer>().enabled = i == 0;
        }
        // A second loop, because every step is given all seven rolls, which must exist first; msg
        // runs from 1 to 7 and bandage_roll is always roll 0.
        for (int i = 0; i < 7; i++)
        {
            Bandage_Script_f step = rolls[i].AddComponent<Bandage_Script_f>();
            step.msg = (i + 1).ToString();
            step.bandage_icon = icon;
            step.bandage_roll = rolls[0];
            step.bandage_roll1 = rolls[1];
            step.bandage_roll2 = rolls[2];
            step.bandage_roll3 = rolls[3];
            step.bandage_roll4 = rolls[4];
            step.bandage_roll5 = rolls[5];
            step.bandage_roll6 = rolls[6];
        }
    }
}
