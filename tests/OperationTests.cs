/*
 * Runs the operation tools one scene at a time. Layout builds the shared parts: camera, sounds,
 * particles, a hidden Indicator sprite and a ToolIcon whose ActivateNextIcon shows a hidden
 * NextIcon. It then runs each test's own setup. Tests drag with Touch, nudge objects with Move,
 * click, send messages and run time. They then check visibility, positions, the trace of sounds
 * and scene loads. Each Layout assigns icon, next and indicator afresh, so after UnityHost.Reset
 * they point at the newest build. Celebrates means the achievement sound and the
 * Ending_celebrations particles are both running.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OperationTests : GameTest
{
    /// <summary>
    /// Assigned in Layout, which can run more than once in a test.
    /// </summary>
    GameObject icon, next;
    SpriteRenderer indicator;

    public OperationTests()
    {
        // Bandage_Script_f keeps a private static count across tests. Setting it back to 0 makes
        // the bandage sequence start from its first step.
        BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
        typeof(Bandage_Script_f).GetField("count", statics).SetValue(null, 0f);
    }

    /// <summary>
    /// more runs last, so a setup can parent tools to icon, point them at next, or add its own
    /// ActivateNextIcon.
    /// </summary>
    void Layout(Action more)
    {
        MainCamera();
        Sounds();
        Particles();
        // The Indicator starts with its renderer off, so indicator.enabled turning true means
        // something switched it on.
        indicator = Sprite("Indicator", false).AddComponent<Indicator>().GetComponent<SpriteRenderer>();
        Add<ActivateNextIcon>("ToolIcon", 0, 9).NextIcon = next = Hidden("NextIcon");
        icon = GameObject.Find("ToolIcon");
        more();
    }

    void Scene(Action more)
    {
        // Scene runs one frame after building so every Start has run before the test acts.
        UnityHost.Build(() => Layout(more));
        UnityHost.Frame();
    }

    static GameObject Put(string name, float x, float y, params Type[] components)
    {
        // The Vector2 position leaves z at 0, so every object shares one plane.
        return Make(name, new Vector2(x, y), null, components);
    }

    static T Add<T>(string name, float x, float y, params Type[] more) where T : Component
    {
        // T is appended after the extra components, so Tool's BoxCollider2D is already there when
        // bottleDraging is added.
        return Put(name, x, y, more.Append(typeof(T)).ToArray()).GetComponent<T>();
    }

    static GameObject Hidden(string name)
    {
        GameObject go = Put(name, 0, 0);
        // An inactive object cannot be found by GameObject.Find, so tests keep the returned
        // reference.
        go.SetActive(false);
        return go;
    }

    static GameObject Sprite(string name, bool shown)
    {
        SpriteRenderer s = Add<SpriteRenderer>(name, 0, 0);
        // Only the renderer is toggled, so the object stays findable and Shown can read its state.
        s.enabled = shown;
        return s.gameObject;
    }

    static bool Shown(string name)
    {
        // The object must be active, or Find returns null and reading the renderer fails.
        return GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;
    }

    static void Touch(float x, float y, bool held)
    {
        // held false is a release at that point, and each touch costs one frame.
        UnityHost.Mouse(new Vector2(x, y), held);
        UnityHost.Frame();
    }

    static void Move(GameObject go, float x, float y)
    {
        go.transform.position = new Vector2(x, y);
        UnityHost.Frame();
    }

    static void At(float x, float y, GameObject go)
    {
        // Positions match to two decimal places.
        Assert.Equal(x, go.transform.position.x, 2);
        Assert.Equal(y, go.transform.position.y, 2);
    }

    static bool Celebrates()
    {
        return Playing(SoundName.acheivement) && ProjectManager.particles.particles.First(p => p.name == "Ending_celebrations").isPlaying;
    }

    /// <summary>Rides 0.5 above the touch; touching target sends message.</summary>
    static bottleDraging Tool(string name, float x, float y, GameObject target, string message)
    {
        // The target needs a collider, or the drag cannot touch it. moveAway 0.5 keeps the tool
        // 0.5 above the finger.
        bottleDraging d = Add<bottleDraging>(name, x, y, typeof(BoxCollider2D));
        d.detectCollisionWithThisObject = target;
        d.messageNameOnCollision = message;
        d.moveAway = 0.5f;
        return d;
    }

    static GameObject Button(GameObject go, GameObject target, string message, int value, bool on)
    {
        tk2dButton b = go.AddComponent<tk2dButton>();
        b.targetObject = target;
        b.messageName = message;
        b.messageValue = value;
        // Button and collider are switched on or off together, so a disabled button also cannot be
        // clicked.
        b.enabled = go.AddComponent<BoxCollider>().enabled = on;
        return go;
    }

    [Fact]
    public void BottleClampsSnapsBackTouchesNoseOnceThenCottonPupilFollows()
    {
        bottleDraging bottle = null;
        EyeMovement pupil = null;
        Scene(() =>
        {
            Sprite("Lips", false).AddComponent<ChangeLips>();
            Put("Angina_Icon", 0, 0);
            Put("Packet_Cotton", 0, 0);
            Add<Animator>("Icon", 0, 0).enabled = false;
            // The nose at (3, 0) is the drag target, and touching it sends Collided to it.
            bottle = Tool("Bottle", -3, 0, Put("Nose", 3, 0, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(OnCollision)), "Collided");
            bottle.clampValues = true;
            // The bottle may only move inside x and y from -2 to 3.
            bottle.XminClampValue = bottle.YminClampValue = -2;
            bottle.XmaxClampValue = bottle.YmaxClampValue = 3;
            pupil = Add<EyeMovement>("Pupil", 3, 0.6f);
            pupil.eye = Put("Eye", 3, 0.6f);
        });
        Touch(-3, 0, true);
        // The touch (-6, 5) plus 0.5 gives (-6, 5.5), which the clamp cuts to (-2, 3).
        Touch(-6, 5, true);
        At(-2, 3, bottle.gameObject);
        // Releasing away from the nose must send the bottle back toward its start, or the next
        // grab near (-2, 0) would miss it.
        Touch(-6, 5, false);
        Touch(-2, 0, true);
        // The touch (3, -0.5) puts the bottle at (3, 0) on the nose. It stays there after release,
        // and the ouch sound plays once over several frames of contact.
        Touch(3, -0.5f, true);
        Touch(3, -3, false);
        At(3, 0, bottle.gameObject);
        At(0.5f, 0.45f, pupil.gameObject);
        Assert.Single(trace, "sound ouch_it_hurts plays");
        At(1.84f, -4.79f, GameObject.Find("Angina_Icon"));
        // Within 0.3 s of the touch the next tool shows, the tool icon hides and the lips appear.
        UnityHost.Run(0.3f);
        Assert.True(next.activeSelf && !icon.activeSelf && Shown("Lips"));
        GameObject.Find("Nose").SendMessage("CottonCollided");
        Assert.True(!Shown("Nose") && GameObject.Find("Icon").GetComponent<Animator>().enabled);
        // 4.1 s after the cotton message, the packet has moved to (5, 0) and the lips are hidden
        // again.
        UnityHost.Run(4.1f);
        At(5, 0, GameObject.Find("Packet_Cotton"));
        Assert.False(Shown("Lips"));
    }

    [Fact]
    public void LaserFadesDustPerHitAndAGroupDownToOneDustStopsSoundShowsNextTool()
    {
        GameObject laser = null;
        GameObject[] dust = new GameObject[3];
        Scene(() =>
        {
            Sprite("LaserAnimation", false);
            // The laser is a child of the tool icon, so Activate hiding the icon also hides the
            // laser. It has no indicators to switch.
            laser = Make("Laser", new Vector2(-4, 0), icon.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ChangeIcon));
            laser.GetComponent<ChangeIcon>().Indicators = new GameObject[0];
            Transform group = Put("Laser_Dust", 0, 0).transform;
            for (int i = 0; i < 3; i++)
            {
                // The dust sits at y = 0, 3 and 6. The first two share the Laser_Dust group, and
                // the third is loose. Only dust[0] sends OnIndicator when it is gone.
                dust[i] = Make("Dust", new Vector2(0, 3 * i), i < 2 ? group : null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Transparency0_1));
                Transparency0_1 t = dust[i].GetComponent<Transparency0_1>();
                t.checkCollision = true;
                t.checkCollisionWith = "Laser";
                t.transparencyFrom = Transparency.One;
                t.sendMessageOnCompletion = i == 0;
                t.target = indicator.gameObject;
                t.message = "OnIndicator";
            }
        });
        laser.SendMessage("OnLaserAnimation");
        Assert.True(Playing(SoundName.laser_attack));
        // Each hit moves the laser onto dust[0] and off again. The sixth hit removes it, and next
        // shows on that hit only.
        for (int hit = 1; hit <= 6; hit++)
        {
            Move(laser, 0, 0);
            Move(laser, -2, 0);
            Assert.Equal(hit < 6, dust[0] != null);
            Assert.Equal(hit == 6, next.activeSelf);
        }
        // When dust[0] goes, the group is left with one dust. The whole group goes with dust[1],
        // even though dust[1] was never hit.
        Assert.True(!Playing(SoundName.laser_attack) && GameObject.Find("Laser_Dust") == null && dust[1] == null);
        Assert.Single(trace, "sound sparkle plays");
        // The OnIndicator sent by dust[0] shows the indicator within 0.5 s.
        UnityHost.Run(0.5f);
        Assert.True(indicator.enabled);

        // A Spray_Dust group inside the slot that Activate hides ends the same way.
        GameObject spray = null;
        UnityHost.Reset();
        trace.Clear();
        Scene(() =>
        {
            // The spray has no ChangeIcon, and its dust group lives inside the tool icon rather
            // than at top level.
            spray = Make("Spray", new Vector2(-4, 0), icon.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D));
            Transform group = Make("Spray_Dust", Vector3.zero, icon.transform).transform;
            for (int i = 0; i < 2; i++)
            {
                dust[i] = Make("Dust", new Vector2(0, 3 * i), group, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Transparency0_1));
                Transparency0_1 t = dust[i].GetComponent<Transparency0_1>();
                t.checkCollision = true;
                t.checkCollisionWith = "Spray";
                t.transparencyFrom = Transparency.One;
            }
        });
        // The spray sound is started directly, so the test can show the finished group stops it.
        ProjectManager.PlaySound(SoundName.spray, true, 0);
        for (int hit = 1; hit <= 6; hit++)
        {
            Move(spray, 0, 0);
            Move(spray, -2, 0);
        }
        // Neither dust sends a message, yet the group ending still shows the next tool and hides
        // the icon.
        Assert.True(!Playing(SoundName.spray) && next.activeSelf && !icon.activeSelf && dust[1] == null);
        Assert.Single(trace, "sound sparkle plays");
    }

    [Fact]
    public void TubeLayerShowsDropFadesOutInStepsTubeLeavesThenNextTool()
    {
        // Runs with an opaque drop and with one already at alpha 0.9, which fades out sooner.
        foreach (float alpha in new[] { 1, 0.9f })
        {
            GameObject layer = null, tube = null, drop = null, suck = null;
            UnityHost.Reset();
            Scene(() =>
            {
                layer = Hidden("TubeLayer");
                tube = Make("TubeAnim", Vector3.zero, layer.transform);
                drop = Make("drop", Vector3.zero, layer.transform, typeof(SpriteRenderer));
                drop.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                suck = Make("suckLayer", Vector3.zero, layer.transform, typeof(SpriteRenderer));
                Add<InjectionController>("Tube", 0, 0, typeof(SpriteRenderer)).injectionLayer = layer;
            });
            GameObject.Find("Tube").SendMessage("StartTubeAnimation");
            Assert.True(Playing(SoundName.tube) && layer.activeSelf);
            // At 1.8 s the tube has moved right, and only the opaque drop still exists. At 1.98 s
            // drop and suck layer are gone but next is still hidden. At 2.16 s it shows.
            UnityHost.Run(1.8f);
            Assert.True(tube.transform.position.x > 0 && (drop != null) == (alpha == 1));
            UnityHost.Run(0.18f);
            Assert.True(drop == null && suck == null && !next.activeSelf);
            UnityHost.Run(0.18f);
            Assert.True(next.activeSelf);
        }
    }

    [Fact]
    public void ScissorsPlaceCutHeartPlateSlidesAwayEachShowsNextTool()
    {
        GameObject scissors = null, plate = null;
        Scene(() =>
        {
            // next hands back to the tool icon, so after both steps icon is shown and next hidden
            // again.
            next.AddComponent<ActivateNextIcon>().NextIcon = icon;
            Put("back", 0, 0, typeof(Animator), typeof(StartStopAnimation));
            ScissorController s = Add<ScissorController>("HeartCut", 0, 0);
            s.scizzorAnim = scissors = Hidden("Scissors");
            s.cut = Sprite("Cut", false);
            Sprite("tray heart", false);
            Put("HeartCutAnim", 0, 0);
            plate = Put("HeartBack", 0, 0, typeof(HeartBack));
        });
        // Both messages go out in the same frame. The checks at 1.5 s and 3.52 s show each one's
        // result.
        GameObject.Find("HeartCut").SendMessage("PlayScissorAnimAndPlaceCut");
        plate.SendMessage("MovePlateActivateHeartDestroyHeartCutAnim");
        UnityHost.Run(1.5f);
        Assert.True(scissors.activeSelf && Shown("Cut") && Shown("tray heart") && GameObject.Find("HeartCutAnim") == null && !next.activeSelf);
        UnityHost.Run(2.02f);
        Assert.True(scissors.transform.position.x > 3 && icon.activeSelf && !next.activeSelf);
        // The plate slides to (-11, -3.39).
        At(-11, -3.39f, plate);
    }

    [Fact]
    public void AllWiresCutOpenSecondScreenShockReturnsDetachedWiresSendMeterAway()
    {
        string[] colors = { "Blue", "Orange2" };
        GameObject[] cut = new GameObject[4];
        GameObject first = null, second = null, last = null, marks = null;
        // HeartRepair is loaded through SceneLoader, so Layout runs from the builder on that load
        // rather than through Scene.
        UnityHost.SceneBuilder = name => Layout(() =>
        {
            first = Put("FirstScreen", 0, 0);
            second = Hidden("SecondScreen");
            ShockManager s = Add<ShockManager>("Shock", 0, 0);
            MetreController m = Add<MetreController>("Metre", 0, 0);
            // Metre and Shock share the same first and second screens.
            m.firstScreen = s.firstLayer = first;
            m.sceondScreen = s.secondLayer = second;
            s.shockLayer = Put("ShockLayer", 0, 0);
            Put("paddle right", 0, 0);
            Put("paddle left", 0, 0);
            DetatchWires d = Add<DetatchWires>("Detacher", 0, 0);
            d.childs = cut;
            d.lastPacket = last = Hidden("LastPacket");
            d.indicators = marks = Hidden("Indicators");
            Transform dummy = Put("DummyWires", 0, 0).transform, wires = Put("Wires", 0, 0).transform;
            for (int i = 0; i < 2; i++)
            {
                // For i = 0 and 1, the dummy wire at (2i, 0) is an enabled button sending OnBlue
                // or OnOrange2 with value i + 1 to the Metre. The matching cut wire at (2i, -2)
                // targets the Detacher and starts disabled with its sprite hidden.
                Button(Make(colors[i].ToLower(), new Vector2(2 * i, 0), dummy), m.gameObject, "On" + colors[i], i + 1, true);
                cut[i] = Button(Make(colors[i].ToLower() + "_" + (i + 1), new Vector2(2 * i, -2), wires, typeof(SpriteRenderer)), d.gameObject, "On" + colors[i], i + 1, false);
                cut[i].GetComponent<SpriteRenderer>().enabled = false;
            }
        });
        SceneLoader.LoadScene("HeartRepair");
        UnityHost.Frame();
        for (int i = 0; i < 2; i++)
        {
            // Clicking a dummy wire shows its cut wire. Only after the second does the second
            // screen replace the first within 2.1 s.
            Click(new Vector2(2 * i, 0));
            Assert.True(Shown(cut[i].name));
            UnityHost.Run(2.1f);
            Assert.Equal(i == 1, second.activeSelf && !first.activeSelf);
        }
        // The shock returns to the first screen and shows the next tool and the indicators within
        // 2.1 s.
        GameObject.Find("Shock").SendMessage("PlayAnimHeartRepair");
        UnityHost.Run(2.1f);
        Assert.True(first.activeSelf && !second.activeSelf && next.activeSelf && marks.activeSelf);
        for (int i = 0; i < 2; i++)
        {
            // The cut wires are clickable now. The last packet shows only after the second one is
            // clicked.
            Click(new Vector2(2 * i, -2));
            UnityHost.Run(3);
            Assert.Equal(i == 1, last.activeSelf);
        }
        // The Metre ends at (-10, -3.98).
        At(-10, -3.98f, GameObject.Find("Metre"));
    }

    [Fact]
    public void PaddleShockFlashesPatientFirstResetsSecondLoadsSceneSelection()
    {
        GameObject characters = null, light = null, body = null;
        Scene(() =>
        {
            characters = Put("Characters", 0, 0);
            for (int i = 0; i < 3; i++)
            {
                // Only the middle character is active, matching shockBody's single entry at index
                // 1.
                Make("Character", Vector3.zero, characters.transform).SetActive(i == 1);
            }
            ShockManager s = Add<ShockManager>("Chest", 0, 0, typeof(BoxCollider2D));
            s.shockBody = new[] { null, body = Hidden("ShockBody"), null };
            s.ligthEffect = light = Hidden("Light");
            s.shockLayer = Hidden("ShockLayer");
            // The paddle at (0, -2.5) is grabbed and dragged to the touch (0, -0.5), which puts it
            // at (0, 0) on the chest and sends PlayAnim.
            Tool("Paddle", 0, -2.5f, s.gameObject, "PlayAnim");
        });
        GameObject patient = characters.transform.GetChild(1).gameObject;
        for (int shock = 1; shock <= 2; shock++)
        {
            Touch(0, -2.5f, true);
            Touch(0, -0.5f, true);
            Touch(0, 0, false);
            // At 0.1 s light and shock body replace the patient. By 1.7 s everything is back,
            // which happens on each of the two shocks.
            UnityHost.Run(0.1f);
            Assert.True(light.activeSelf && body.activeSelf && !patient.activeSelf);
            UnityHost.Run(1.6f);
            Assert.True(!body.activeSelf && patient.activeSelf && !light.activeSelf);
        }
        // After the second shock the paddle's collider is off and the scene celebrates.
        // SceneSelection, build index 3, loads 1 s later.
        Assert.True(!GameObject.Find("Paddle").GetComponent<BoxCollider2D>().enabled && Celebrates());
        UnityHost.Run(1);
        Assert.Contains("scene 3 SceneSelection loads", trace);
    }

    [Fact]
    public void ThreeTapsPumpThenSecondTapFinishesAndLoadsSceneSelection()
    {
        NeedleController needle = null;
        Sprite[] pumped = { new Sprite(), new Sprite(), new Sprite() };
        Scene(() =>
        {
            Sprite("MeshSmall", false);
            Sprite("MeshLarge", false);
            needle = Add<NeedleController>("Needle", 0, 0);
            // The needle sends OnFirstTap to itself when clicked.
            Button(needle.gameObject, needle.gameObject, "OnFirstTap", 0, true);
            needle.pumpSprites = pumped;
            needle.pump = Sprite("Pump", true);
            needle.leftFat = needle.rightFat = Put("Fat", 0, 0);
            // Both sides share one Fat object and three zero positions.
            needle.leftFatPositions = needle.rightFatPositions = new Vector2[3];
        });
        UnityHost.Run(1);
        for (int tap = 0; tap < 4; tap++)
        {
            Click(Vector3.zero);
            // Taps 0 to 3 show pumped[0], [1], [2], [2], so the fourth tap stays on the last
            // sprite.
            Assert.Same(pumped[Math.Min(tap, 2)], needle.pump.GetComponent<SpriteRenderer>().sprite);
        }
        // 0.9 s later the pump is back at pumped[0]. After 1.3 s more the indicator and MeshSmall
        // show, waiting for the finishing tap.
        UnityHost.Run(0.9f);
        Assert.Same(pumped[0], needle.pump.GetComponent<SpriteRenderer>().sprite);
        UnityHost.Run(1.3f);
        Assert.True(indicator.enabled && Shown("MeshSmall"));
        Click(Vector3.zero);
        Assert.True(!needle.GetComponent<tk2dButton>().enabled && Shown("MeshLarge") && Celebrates());
        UnityHost.Run(1);
        Assert.Contains("scene 3 SceneSelection loads", trace);
    }

    [Fact]
    public void SevenBandageStepsInOrderOnEachVisitThenCelebrationAndSceneSelection()
    {
        GameObject bandage = null;
        GameObject[] rolls = new GameObject[7];
        Action firstAid = () =>
        {
            bandage = Put("Bandage", -5, 0, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D));
            for (int i = 0; i < 7; i++)
            {
                // The indicators are named "andicator", then "andicator1" to "andicator6", and
                // only the first starts shown.
                Sprite(i == 0 ? "andicator" : "andicator" + i, i == 0);
                rolls[i] = Put("Roll", 2 * i, 0, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D));
                rolls[i].GetComponent<Animator>().enabled = false;
                // Roll i sits at x = 2i with its animator off. Only the first roll's collider
                // starts enabled.
                rolls[i].GetComponent<BoxCollider2D>().enabled = i == 0;
            }
            for (int i = 0; i < 7; i++)
            {
                Bandage_Script_f b = rolls[i].AddComponent<Bandage_Script_f>();
                b.msg = (i + 1).ToString();
                b.bandage_icon = bandage;
                for (int j = 0; j < 7; j++)
                {
                    // UnityHost.Set assigns the fields by name, so every script sees all seven
                    // rolls.
                    UnityHost.Set(b, j == 0 ? "bandage_roll" : "bandage_roll" + j, rolls[j]);
                }
            }
        };
        UnityHost.SceneBuilder = name =>
        {
            if (name == "FirstAid")
            {
                Layout(firstAid);
            }
        };
        // wrap moves the bandage onto roll r and reports whether that roll's animator started. r =
        // 7 lies past the last roll and always gives false.
        Func<int, bool> wrap = r =>
        {
            Move(bandage, 2 * r, 0);
            return r < 7 && rolls[r].GetComponent<Animator>().enabled;
        };
        SceneLoader.LoadScene("FirstAid");
        UnityHost.Frame();
        for (int i = 0; i < 2; i++)
        {
            Assert.True(wrap(i));
            // Moving away and waiting 1.5 s ends one step before the next.
            Move(bandage, -6, 0);
            UnityHost.Run(1.5f);
        }
        // Leaving for build index 1 and coming back must start the sequence again at roll 0.
        SceneLoader.LoadScene(1);
        UnityHost.Frame();
        SceneLoader.LoadScene("FirstAid");
        UnityHost.Frame();
        for (int i = 0; i < 7; i++)
        {
            // For each step, wrapping the next roll fails both before and after the current one.
            // Only the roll whose turn it is starts.
            Assert.True(!wrap(i + 1) && wrap(i) && !wrap(i + 1));
            Move(bandage, -6, 0);
            UnityHost.Run(1.5f);
        }
        // The seventh step celebrates and loads SceneSelection as build index 3.
        Assert.True(Celebrates());
        Assert.Contains("scene 3 SceneSelection loads", trace);
    }
}
