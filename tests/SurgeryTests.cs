/*
 * Tests the surgery mini-game scripts by building small scenes of named objects and then moving
 * tools onto targets, dragging and clicking the simulated mouse, or sending messages. Each test
 * checks which objects end up active, drawn, collidable or animating. Scene adds a camera,
 * particles and the Current_Packet/Next_Packet pair, runs the test's builder, and then fills each
 * still-null public GameObject field on every script with the scene object of the same name. The
 * lookup helpers read from the scene dictionary, so every name they use must first be created with
 * At. NextPacket is the usual final check: the next packet is on and the current one is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SurgeryTests : GameTest
{
    /// <summary>
    /// These are short aliases for the component types passed to At and Make.
    /// </summary>
    static readonly Type Drawn = typeof(SpriteRenderer), Solid = typeof(BoxCollider2D), Body = typeof(Rigidbody2D), Animated = typeof(Animator);
    /// <summary>
    /// Matching ignores case, so a field binds to an object whose name differs from it only in
    /// letter case.
    /// </summary>
    readonly Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

    public SurgeryTests()
    {
        // The private static cut counter is zeroed once for each test instance, before any scene
        // is built.
        typeof(Cutter_Script_f).GetField("count", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
    }

    /// <summary>Builds camera, particles, packets and the objects; wires fields by name (any case).</summary>
    void Scene(Action build)
    {
        UnityHost.Build(() =>
        {
            MainCamera();
            Particles();
            At("Current_Packet");
            At("Next_Packet", 0, 0, false);
            build();
            // Only scripts on objects registered through At are wired; objects made directly with
            // Make are skipped.
            foreach (MonoBehaviour script in scene.Values.SelectMany(go => go.GetComponents<MonoBehaviour>()))
            {
                // Type.GetFields() with no flags returns public instance fields only. Fields the
                // builder already set are left alone because of the null check.
                foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
                {
                    // A field whose name has no matching object stays null.
                    f.SetValue(script, scene.GetValueOrDefault(f.Name));
                }
            }
        });
    }

    GameObject At(string name, params Type[] components) { return At(name, 0, 0, true, components); }

    GameObject At(string name, float x, float y, bool active, params Type[] components)
    {
        GameObject go = Make(name, components);
        go.transform.position = new Vector2(x, y);
        go.SetActive(active);
        // A name used twice replaces the earlier dictionary entry, so helpers then see only the
        // newest object.
        return scene[name] = go;
    }

    T Script<T>(string name, params Type[] components) where T : Component, new() { return At(name, components).AddComponent<T>(); }
    /// <summary>
    /// Every object is created at the origin, all active or all inactive.
    /// </summary>
    GameObject[] All(bool active, params string[] names) { return Array.ConvertAll(names, name => At(name, 0, 0, active)); }
    void Off<T>(params string[] names) where T : Behaviour { Array.ForEach(names, name => Get<T>(name).enabled = false); }
    T Get<T>(string name) { return scene[name].GetComponent<T>(); }
    bool On(string name) { return scene[name].activeSelf; }
    bool Shows(string name) { return Get<SpriteRenderer>(name).enabled; }
    bool Open(string name) { return Get<BoxCollider2D>(name).enabled; }
    bool NextPacket() { return On("Next_Packet") && !On("Current_Packet"); }

    /// <summary>
    /// The tool sits over the target for one frame and then returns home for a second frame, so
    /// scripts get both the contact and the separation.
    /// </summary>
    void Touch(string tool, string target)
    {
        Vector3 home = scene[tool].transform.position;
        scene[tool].transform.position = scene[target].transform.position;
        UnityHost.Frame();
        scene[tool].transform.position = home;
        UnityHost.Frame();
    }

    /// <summary>
    /// This sets the mouse position and button state, then advances one frame, so a drag is a
    /// series of these calls.
    /// </summary>
    static void Drag(float x, float y, bool held) { UnityHost.Mouse(new Vector2(x, y), held); UnityHost.Frame(); }

    [Fact]
    public void PressOpensCollidersAndCutterMovesOnlyDownToOpenNextPacket()
    {
        Scene(() =>
        {
            At("Marker", 4, -4, true, Solid);
            At("Marker_line_Packet");
            All(false, "first_layer_Packet", "blood_layer_Packet");
            At("Cutter", 0, 2, true, Drawn, Solid, typeof(Drag_Cutter_f)).transform.SetParent(scene["Current_Packet"].transform);
            At("Cutter_icon", -4, 2, true, Drawn, Solid, Body, typeof(Drag_object));
            Off<BoxCollider2D>("Marker", "Cutter");
            Off<SpriteRenderer>("Cutter");
            Drag_object rod = Make("Rod", new Vector2(6, -4), null, typeof(PolygonCollider2D), typeof(Drag_object)).GetComponent<Drag_object>();
            rod.msg = "rod";
            rod.frame1 = At("rib_frame", Animated);
            Off<Animator>("rib_frame");
        });
        // Pressing on the icon at (-4, 2) is expected to open the marker and cutter colliders;
        // releasing closes them again.
        Drag(-4, 2, true);
        Assert.True(Open("Marker") && Open("Cutter"));
        Drag(-4, 2, false);
        Assert.False(Open("Marker") || Open("Cutter"));
        Drag(-4, 2, true);
        // Dragging the icon to (0, 0.5) and releasing swaps the icon for the drawn cutter.
        Drag(0, 0.5f, true);
        Drag(0, 0.5f, false);
        Assert.True(Shows("Cutter") && !Shows("Cutter_icon") && Open("Cutter"));
        // Dragging up to 1 after going down to -1 leaves the cutter at 0.5, so upward moves are
        // not followed.
        Drag(0, 2, true);
        Drag(0, -1, true);
        Drag(0, 1, true);
        Assert.True(scene["Cutter"].transform.position.y == 0.5f && !On("Next_Packet"));
        // A long pull to -5 is expected to stop at y -3.38 and finish the step.
        Drag(0, -5, true);
        Assert.Equal(-3.38f, scene["Cutter"].transform.position.y);
        Assert.True(NextPacket() && !On("Marker_line_Packet"));
        // The enum value is cast to an int to index the particle array.
        Assert.True(ProjectManager.particles.particles[(int)Particle_name.Tools_Particle].isPlaying);
        Drag(6, -4, false);
        // The click lands on the rod at (6, -4), which is expected to enable the animator in its
        // frame1 field.
        Click(new Vector2(6, -4));
        Assert.True(Get<Animator>("rib_frame").enabled);
    }

    [Fact]
    public void TwelveCutsShowCutBoneEachPassAndJoinMovesPlate()
    {
        // The scenario runs twice with UnityHost.Reset between passes. The static counter is
        // zeroed only by the constructor, so the second pass still expects twelve cuts to
        // complete.
        for (int pass = 0; pass < 2; pass++)
        {
            UnityHost.Reset();
            Scene(() =>
            {
                At("Cutter", 0, 9, true, Solid, Body);
                At("Bone");
                At("andicator3");
                At("Show_Bone", 0, 0, false);
                At("Cut_Bone", 3, 3, false, Drawn, Solid);
                At("Plate", Animated);
                Off<Animator>("Plate");
                Off<SpriteRenderer>("Cut_Bone");
                Off<BoxCollider2D>("Cut_Bone");
                for (int i = 1; i <= 12; i++)
                {
                    At("DepthMask" + i);
                    Script<Cutter_Script_f>(i.ToString(), Solid).msg = i.ToString();
                    // The strips sit at x = 2i - 13, from -11 for "1" to 11 for "12", all at y -3.
                    scene[i.ToString()].transform.position = new Vector2(2 * i - 13, -3);
                }
                At("cut_bone_Icon", -3, 3, true, Drawn, Solid, Body, typeof(Bone_Connection_script_f));
            });
            // Strip 1 is touched once before the loop and again inside it. Cut_Bone is still off
            // before strip 12, so the repeated touch does not count as a thirteenth cut.
            Touch("Cutter", "1");
            for (int i = 1; i <= 12; i++)
            {
                Assert.False(On("Cut_Bone"));
                Touch("Cutter", i.ToString());
            }
            Assert.True(On("Cut_Bone") && On("Show_Bone") && !On("Bone") && !On("Cutter") && Get<Animator>("Plate").enabled);
        }
        // Before the icon is clicked, touching the bone shows nothing.
        Touch("cut_bone_Icon", "Cut_Bone");
        Assert.False(Shows("Cut_Bone"));
        // The click at (-3, 3) hits the icon, opening the bone's collider and hiding andicator3.
        Click(new Vector2(-3, 3));
        Assert.True(Open("Cut_Bone") && !On("andicator3"));
        Touch("cut_bone_Icon", "Cut_Bone");
        Assert.True(Shows("Cut_Bone") && !Open("Cut_Bone") && Get<Animator>("Plate").GetBool("MoveTo"));
        // The message is sent by hand here to finish the step.
        scene["cut_bone_Icon"].SendMessage("ForNextPacket");
        Assert.True(NextPacket());
    }

    [Fact]
    public void EachWipeFadesTheBloodAndTheFifthOpensNextPacket()
    {
        Scene(() =>
        {
            At("Blood_layer");
            At("itemAssistance", Drawn, Solid);
            At("Tissue", 4, 0, true, Solid, Body, typeof(Cleaning_Tissue_script_f));
        });
        for (int wipe = 1; wipe <= 5; wipe++)
        {
            Assert.False(On("Next_Packet"));
            Touch("Tissue", "itemAssistance");
            // Alpha drops by 0.2 per wipe (0.8, 0.6, 0.4, 0.2, 0), checked to three decimals, and
            // the fifth wipe opens the next packet.
            Assert.Equal(1 - wipe * 0.2f, Get<SpriteRenderer>("itemAssistance").color.a, 3);
        }
        Assert.True(NextPacket() && !On("Blood_layer"));
    }

    [Fact]
    public void LeftThenRightLungToolAnimatesThenNextPacket()
    {
        Scene(() =>
        {
            At("Lung_S_T_icon", 0, -3, true, Drawn, Solid, Body);
            At("andicator1");
            At("andicator2", 0, 0, false);
            At("Left_lung", Animated);
            At("right_lung", Animated);
            Script<Lung_Seprate_Script_f>("Lung_S_T", Drawn, Solid, Animated).msg = "tool";
            Script<Lung_Seprate_Script_f>("Lung_S_T1", Drawn, Solid, Animated).msg = "tool1";
            Off<Animator>("Left_lung", "right_lung", "Lung_S_T", "Lung_S_T1");
            Off<SpriteRenderer>("Lung_S_T", "Lung_S_T1");
            Off<BoxCollider2D>("Lung_S_T1");
        });
        // The right-lung tool's collider starts off, so touching it first is ignored.
        Touch("Lung_S_T_icon", "Lung_S_T1");
        Assert.False(Shows("Lung_S_T1"));
        Touch("Lung_S_T_icon", "Lung_S_T");
        Assert.True(Shows("Lung_S_T") && !On("andicator1") && !Open("Lung_S_T_icon"));
        Click(new Vector2(0, 0));
        Assert.True(Get<Animator>("Left_lung").enabled && !Open("Lung_S_T"));
        // Sending this message reopens the icon and the right tool and moves the hint to
        // andicator2.
        scene["Lung_S_T"].SendMessage("packet_tool");
        Assert.True(Open("Lung_S_T_icon") && Open("Lung_S_T1") && On("andicator2"));
        Touch("Lung_S_T_icon", "Lung_S_T1");
        Assert.True(Shows("Lung_S_T1") && !On("Lung_S_T_icon") && !On("andicator2"));
        Click(new Vector2(0, 0));
        Assert.True(Get<Animator>("right_lung").enabled && !Open("Lung_S_T1"));
        scene["Lung_S_T1"].SendMessage("packet_tool1");
        Assert.True(NextPacket());
    }

    [Fact]
    public void PlugsCloseFourToOneWithIndicatorsThenSkinLayer()
    {
        Scene(() =>
        {
            At("Indicator4", Drawn);
            At("Indicator7", 0, 0, false, Drawn);
            All(false, "Indicator8", "Skin_layer");
            At("First_layer", Drawn);
            // Plugs are made from 4 down to 1 and only Plug4 starts active, so each click is
            // expected to close one plug and reveal the next.
            for (int i = 4; i > 0; i--)
            {
                Script<Close_Plug_scriptf>("Plug" + i, Drawn, Solid).msg = "plug" + i;
                scene["Plug" + i].SetActive(i == 4);
            }
            // Plug1 alone gets the message "plug_1" rather than "plug1".
            Get<Close_Plug_scriptf>("Plug1").msg = "plug_1";
        });
        for (int i = 4; i > 0; i--)
        {
            // The indicator digit comes from "478"[4 - i]: i = 4 gives Indicator4, 3 gives
            // Indicator7 and 2 gives Indicator8. For i = 1 the conditional skips the index, which
            // would be out of range.
            Assert.True(On("Plug" + i) && (i == 1 ? !On("Skin_layer") : On("Indicator" + "478"[4 - i])));
            Click(new Vector2(0, 0));
            // For i = 1, the i > 1 test short-circuits, so the string is never indexed with 3.
            Assert.False(i > 1 && (On("Plug" + i) || On("Indicator" + "478"[4 - i])));
        }
        Assert.True(On("Skin_layer") && !Shows("First_layer"));
    }

    [Fact]
    public void PagingChoicesPlaceAndAsfKeyShape()
    {
        Sprite[] sprites = { new Sprite(), new Sprite() };
        // The stored AsfKey "heart" makes WhichItem turn on heart and heartPlate and leave circle
        // off.
        PlayerPrefs.SetString("AsfKey", "heart");
        Scene(() =>
        {
            At("Placed", Drawn);
            Script<Packet_Particle>("Packet").particles = new ParticleSystem[0];
            Script<CompletionParticle>("Completion");
            WhichItem which = Script<WhichItem>("Which");
            which.items = All(true, "circle", "heart");
            which.plates = All(false, "circlePlate", "heartPlate");
            All(true, "NextBtn", "BackBtn", "DialogBox");
            Sounds();
            Script<ActivateNextIcon>("target").NextIcon = At("NextIcon");
            NextBackGenericSelection selection = Script<NextBackGenericSelection>("Selection");
            selection.items = All(false, "Item0", "Item1", "Item2");
            selection.hairs = All(true, "Hair0", "Hair1");
            selection.toFindPlacedObject = "Placed";
            selection.sprites = sprites;
            selection.message = "Activate";
            // Item1 starts active, so paging starts at index 1. Next reaches Item2, the last, and
            // hides NextBtn; two Backs reach Item0 and hide BackBtn.
            scene["Item1"].SetActive(true);
        });
        UnityHost.Frame();
        Assert.True(On("heart") && On("heartPlate") && !On("circle"));
        GameObject buttons = scene["Selection"];
        buttons.SendMessage("Next");
        Assert.True(On("Item2") && !On("Item1") && !On("NextBtn"));
        buttons.SendMessage("Back");
        buttons.SendMessage("Back");
        Assert.True(On("Item0") && !On("BackBtn") && On("NextBtn"));
        buttons.SendMessage("ItemClicked", 1);
        Assert.Equal(sprites[1], Get<SpriteRenderer>("Placed").sprite);
        buttons.SendMessage("Place");
        // Place is expected to raise NumberOfUnlockScenes to 1 and close the dialog.
        Assert.True(PlayerPrefs.GetInt("NumberOfUnlockScenes") == 1 && !On("DialogBox"));
        buttons.SendMessage("HairItemClicked", 1);
        Assert.True(On("Hair1") && !On("Hair0"));
        buttons.SendMessage("HairItemClicked", 0);
        // Picking hair 0 also turns off target and turns on its NextIcon, with exactly one sparkle
        // sound.
        Assert.True(On("Hair0") && !On("Hair1") && !On("target") && On("NextIcon"));
        Assert.Single(trace, "sound sparkle plays");
    }

    [Fact]
    public void SpritesBlinkToggleSortAndTrigger()
    {
        Sprite first = new Sprite(), second = new Sprite();
        Scene(() =>
        {
            At("Eye", Drawn, typeof(Eye_Blinking));
            SpriteIntelligence follow = Script<SpriteIntelligence>("Blink", Drawn, typeof(SpriteOnOff));
            follow.childs = new[] { At("Lid", Drawn) };
            follow.ifParentSpriteisTrue = true;
            Script<Toggle_Sprite>("Toggle", Drawn, typeof(AudioSource)).spritesToToggle = new[] { first, second };
            SetSortingLayer sorting = Script<SetSortingLayer>("Sorted", Drawn);
            sorting.sortingOrder = 5;
            sorting.OnStartSet = true;
            StartStopAnimation animation = Script<StartStopAnimation>("Animation", Animated);
            animation.startParameterName = "Open";
            animation.stopParameterName = "Close";
            animation.autoStopAnim = true;
            animation.stopAutoAnimAfterTime = 1;
        });
        Func<Sprite> toggled = () => Get<SpriteRenderer>("Toggle").sprite;
        Animator animator = Get<Animator>("Animation");
        SpriteRenderer sorted = Get<SpriteRenderer>("Sorted");
        // Checks fall at 0.38 s, 1.38 s and 2.62 s of total time.
        UnityHost.Run(0.38f);
        Assert.True(Shows("Eye") && !Shows("Blink") && toggled() == null);
        // OnStartSet applies order 5 at start, and the animator's Open flag is set while Close
        // waits for the 1 s auto-stop.
        Assert.True(sorted.sortingOrder == 5 && animator.GetBool("Open") && !animator.GetBool("Close"));
        scene["Sorted"].SendMessage("ReSetSorting");
        Assert.Equal(0, sorted.sortingOrder);
        UnityHost.Run(1);
        // At 1.38 s the blink shows, and so does Lid, which follows its parent because
        // ifParentSpriteisTrue is set. The toggle shows the second sprite and auto-stop has set
        // Close.
        Assert.True(!Shows("Eye") && Shows("Blink") && Shows("Lid") && toggled() == second && animator.GetBool("Close"));
        UnityHost.Run(1.24f);
        // At 2.62 s the toggle is back on the first sprite, with its audio playing.
        Assert.True(!Shows("Blink") && toggled() == first && Get<AudioSource>("Toggle").isPlaying);
    }

    [Fact]
    public void ObjectsShakeFollowPathsAndBackgroundClonesComeAndGo()
    {
        Scene(() =>
        {
            iTweenPath path = Script<iTweenPath>("Path");
            // The path and the DepthMask player share the name Route. The DepthMask player stays
            // disabled until StartDepthMask is sent.
            path.pathName = Script<PathPlayer>("DepthMask").pathName = "Route";
            path.nodes = new List<Vector3> { new Vector3(2, 0, 0), new Vector3(2, 2, 0) };
            Off<PathPlayer>("DepthMask");
            PathPlayer back = At("Back", -5, -3, true).AddComponent<PathPlayer>();
            back.pathName = "Route";
            // MoveFrom ends back at the object's own start, (-5, -3).
            back.toTransform = PathPlayer.ToTransform.MoveFrom;
            Script<StartStopAnimation>("Animation");
            Shaky shaky = Script<Shaky>("Shaky");
            shaky.axis = "y";
            shaky.floatUpto = 0.5f;
            Script<BgMover>("Mover").BackGround = At("Background");
        });
        Transform mover = scene["Mover"].transform;
        scene["Animation"].SendMessage("StartDepthMask");
        UnityHost.Run(0.5f);
        Vector3 shaken = scene["Shaky"].transform.position;
        Assert.True(shaken.y != 0 && Math.Abs(shaken.y) <= 0.5f && mover.childCount == 1);
        UnityHost.Run(1.1f);
        // Vector3.ToString uses two decimals, so exact positions are compared as strings.
        Assert.Equal("(2.00, 2.00, 0.00)", scene["DepthMask"].transform.position.ToString());
        Assert.Equal("(-5.00, -3.00, 0.00)", scene["Back"].transform.position.ToString());
        Assert.Equal("(0.00, 0.00, 0.00)", scene["Shaky"].transform.position.ToString());
        // The background mover holds one clone at 0.5 s and three at 1.6 s. By 3.6 s the first
        // clone is gone while the count stays at three, and it is still three at 9.6 s.
        Assert.Equal(3, mover.childCount);
        Transform firstClone = mover.GetChild(0);
        UnityHost.Run(2);
        Assert.True(firstClone == null && mover.childCount == 3);
        UnityHost.Run(6);
        Assert.Equal(3, mover.childCount);
    }

    [Fact]
    public void KeptObjectsSurviveLoadsAndThirdKeeperDestroysItself()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        // Every load adds a fresh Keeper through the builder.
        UnityHost.SceneBuilder = name => Make("Keeper", typeof(DontDestroyOnLoad));
        string[] kept = { "GetLink", "InitializeVungle", "ShowVungle", "CompletionParticle", "SoundManager" };
        UnityHost.Build(() =>
        {
            Sounds();
            Make("Keeper", typeof(DontDestroyOnLoad));
            for (int i = 0; i < 4; i++)
            {
                // The first four names are resolved as types from the named assembly; SoundManager
                // comes from Sounds().
                Make(kept[i], Type.GetType(kept[i] + ", HeartSurgery"));
            }
        });
        UnityHost.Frame();
        // Two loads add two Keepers to the original one, making three, so the count of two shows
        // the third removed itself.
        for (int load = 0; load < 2; load++)
        {
            SceneLoader.LoadScene(1);
            UnityHost.Frame();
        }
        UnityHost.Frame();
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<DontDestroyOnLoad>().Length);
        // GameObject.Find returns null for a missing name, so this checks that all five kept
        // objects survived.
        Assert.DoesNotContain(null, Array.ConvertAll(kept, GameObject.Find));
    }
}
