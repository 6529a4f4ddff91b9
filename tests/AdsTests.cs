/*
 * Checks how the game's ad, rewarded-video, purchase and back-key dialog code behaves. Each test
 * builds named objects, either through UnityHost.Build or through a SceneBuilder that
 * Application.LoadLevel calls with the scene's name. It then drives them with host frames, timed
 * runs, clicks, key releases and SendMessage calls. Finally it asserts on PlayerPrefs, object
 * activity, collider or button states and the trace lines that GameTest collects from
 * UnityHost.Trace. LockedButton, Inactive and On are the shared builders and probes, and each test
 * starts from the state GameTest's constructor resets.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>A button locked behind a video: routed to target/message, with a "video" child.</summary>
    static GameObject LockedButton(string name, Vector3 position, GameObject target, string message, int value)
    {
        GameObject button = Make(name, position, null, typeof(BoxCollider), typeof(tk2dButton));
        tk2dButton tk = button.GetComponent<tk2dButton>();
        tk.targetObject = target;
        tk.messageName = message;
        tk.messageValue = value;
        // This is the only child the button gets, so a later childCount of 0 on it shows that the
        // video marker was removed.
        Make("video icon", position, button.transform);
        button.AddComponent<WatchVideoHandler>();
        return button;
    }

    static GameObject Inactive(string name)
    {
        // Dialogs and panels start hidden this way, so a test can check that game code activates
        // them.
        GameObject go = Make(name);
        go.SetActive(false);
        return go;
    }

    static bool On(GameObject button)
    {
        // Callers pass only objects that carry one of the two components: play and back have a
        // BoxCollider, and sound has a UI Button.
        return button.GetComponent<BoxCollider>() != null ? button.GetComponent<BoxCollider>().enabled : button.GetComponent<Button>().enabled;
    }

    [Fact]
    public void VungleRewardsOnlyRewardedAdsAndTheAdDialogSlidesWithTheBanner()
    {
        GameObject banner = null, dialog = null, play = null;
        UnityHost.Build(() =>
        {
            Make("InitializeVungle", typeof(InitializeVungle));
            Make("ShowVungle", typeof(ShowVungle));
            LockedButton("dress_2", Vector3.zero, null, "Dress", 0);
            Make("AdMob", typeof(GoogleMobileAdsDemoScript));
            banner = Make("Banner");
            dialog = Inactive("AdDialog");
            play = Make("play", typeof(BoxCollider));
            Make("DialogController", typeof(DialogHandler)).GetComponent<DialogHandler>().ButtonsToDeactivate = new[] { play };
            AdDialogHandler handler = Make("AdDialogController", typeof(AdDialogHandler)).GetComponent<AdDialogHandler>();
            handler.mainBanner = banner;
            handler.adDialog = dialog;
        });
        UnityHost.Frame();
        GameObject vungle = GameObject.Find("ShowVungle");
        // The plain ad runs for 1.1 s of host time but leaves dress_2 at 0. Only the rewarded ad
        // afterwards sets it to 1, and each ad adds one "Vungle ad plays" line, so the count is 2.
        vungle.SendMessage("ShowAd");
        UnityHost.Run(1.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("dress_2"));
        vungle.SendMessage("ShowRewarded");
        UnityHost.Run(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("dress_2"));
        Assert.Equal(2, trace.FindAll(t => t == "Vungle ad plays").Count);
        // Contrast this with the next test, which builds no InitializeVungle and does see a Unity
        // Ads trace line.
        Assert.DoesNotContain(trace, t => t.StartsWith("Unity Ads"));

        GoogleMobileAdsDemoScript admob = GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>();
        // The show/hide cycle runs twice, so a request made after the dialog has closed must
        // behave like the first; each pass requests the banner again first.
        for (int press = 0; press < 2; press++)
        {
            admob.RequestBanner();
            GameObject.Find("AdDialogController").SendMessage("ShowAdDialogHelper");
            // Right after the dialog is asked for, the banner is not reported shown; that only
            // holds after the hide has run its 1.6 s.
            Assert.False(admob.bannerShown);
            UnityHost.Run(1.1f);
            // After 1.1 s, the banner sits at y = -500 (compared to one decimal place) and the
            // dialog is open at scale 1. Play's collider is off because play is the
            // DialogHandler's ButtonsToDeactivate entry.
            Assert.Equal(-500, banner.transform.position.y, 1);
            Assert.True(dialog.activeSelf);
            Assert.Equal("(1.00, 1.00, 1.00)", dialog.transform.localScale.ToString());
            Assert.False(On(play));
            GameObject.Find("AdDialogController").SendMessage("HideAdDialogHelper");
            // The test waits 1.6 s here, against 1.1 s for showing, before expecting the banner
            // back at y = 0, the dialog closed and play enabled.
            UnityHost.Run(1.6f);
            Assert.Equal(0, banner.transform.position.y, 1);
            Assert.False(dialog.activeSelf);
            Assert.True(On(play));
            Assert.True(admob.bannerShown);
        }
    }

    [Fact]
    public void RewardedFallsBackToUnityAdsWhenVungleIsNotInitialised()
    {
        UnityHost.Build(() =>
        {
            Make("ShowVungle", typeof(ShowVungle));
            Make("WatchVideoHandler", typeof(WatchVieo));
            LockedButton("dress_2", Vector3.zero, null, "Dress", 0);
        });
        UnityHost.Frame();
        // No host time runs between the request and the checks, so the Unity Ads fallback must
        // grant dress_2 and leave its trace line at once.
        GameObject.Find("ShowVungle").SendMessage("ShowRewarded");
        Assert.Equal(1, PlayerPrefs.GetInt("dress_2"));
        Assert.Contains("Unity Ads video rewardedVideo plays", trace);
    }

    [Fact]
    public void WatchedVideoRestoresTheRoutingOrMakesItDraggableForGood()
    {
        UnityHost.SceneBuilder = name =>
        {
            if (name == "SceneSelection")
            {
                Make("WatchVideoHandler", typeof(WatchVieo));
                GameObject levels = Make("Levels", typeof(MoveToScene));
                LockedButton("Scene_5", new Vector3(-2, 0, 0), levels, "MoveToSceneFunc", 5);
                LockedButton("toy", new Vector3(2, 0, 0), levels, "EnableDragableCollider", 0);
            }
        };
        // LoadLevel(3) picks SceneSelection, the fourth entry of GameTest.BuildOrder, so the
        // builder's only branch fills this scene.
        Application.LoadLevel(3);
        UnityHost.Frame();
        GameObject toy = GameObject.Find("toy");
        // A click at x = 2 and a 1.1 s wait must leave the toy with no tk2dButton or BoxCollider
        // and with a BoxCollider2D in their place.
        Click(new Vector2(2, 0));
        UnityHost.Run(1.1f);
        Assert.Null(toy.GetComponent<tk2dButton>());
        Assert.Null(toy.GetComponent<BoxCollider>());
        Assert.NotNull(toy.GetComponent<BoxCollider2D>());

        // The first click on Scene_5 stores 1 under its name and drops its video child without
        // loading anything. Only the second click loads scene 5, CheckUp.
        Click(new Vector2(-2, 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene_5"));
        Assert.Equal(0, GameObject.Find("Scene_5").transform.childCount);
        Assert.DoesNotContain("scene 5 CheckUp loads", trace);
        Click(new Vector2(-2, 0));
        Assert.Contains("scene 5 CheckUp loads", trace);

        // Reloading rebuilds fresh locked buttons through SceneBuilder. After two frames, Scene_5
        // again routes to MoveToSceneFunc and has no video child, so that state comes from what
        // outlived the load, such as the PlayerPrefs value set above.
        Application.LoadLevel(3);
        UnityHost.Frame();
        UnityHost.Frame();
        Assert.Equal("MoveToSceneFunc", GameObject.Find("Scene_5").GetComponent<tk2dButton>().messageName);
        Assert.Equal(0, GameObject.Find("Scene_5").transform.childCount);
    }

    [Fact]
    public void HundredWatchedVideosHideThePanelAndRemoveAds()
    {
        UnityHost.SceneBuilder = name =>
        {
            Make("WatchVideoHandler", typeof(WatchVieo));
            GameObject go = Make("watch100", typeof(Text));
            go.AddComponent<WatchVideo_100>().text = go.GetComponent<Text>();
        };
        // The panel text counts down from 100, and a watch followed by a reload shows 99, so the
        // count survives the load.
        Application.LoadLevel(1);
        UnityHost.Frame();
        Assert.Equal("100", GameObject.Find("watch100").GetComponent<Text>().text);
        GameObject.Find("watch100").SendMessage("WatchVideoCaller");
        Application.LoadLevel(1);
        UnityHost.Frame();
        GameObject panel = GameObject.Find("watch100");
        Assert.Equal("99", panel.GetComponent<Text>().text);
        // 1 + 98 = 99 watches, one short, so the panel stays active and RemoveAds is still 0. The
        // 100th watch hides the panel and sets RemoveAds to 1.
        for (int i = 0; i < 98; i++)
        {
            panel.SendMessage("WatchVideoCaller");
        }
        UnityHost.Frame();
        Assert.True(panel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        panel.SendMessage("WatchVideoCaller");
        UnityHost.Frame();
        Assert.False(panel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
    }

    [Fact]
    public void UnpaidPurchaseKeepsAdsAndAPaidOneStripsTheAdObjects()
    {
        // Every loaded scene gets the ad objects, a play object and a DialogController; the store
        // objects come only from the Build call below.
        UnityHost.SceneBuilder = name =>
        {
            Make("AdMob", typeof(GoogleMobileAdsDemoScript));
            Make("Check Links", typeof(CheckLink));
            Make("ad-free");
            Make("Canvas Potrait");
            // This makes Banner1 to Banner6, because i runs from 1 while i < 7.
            for (int i = 1; i < 7; i++)
            {
                Make("Banner" + i);
            }
            Make("play");
            Make("DialogController", typeof(DialogHandler));
        };
        UnityHost.Build(() =>
        {
            Make("OpenIAB", typeof(InAppBtn));
            Make("buy", typeof(IAPCaller));
        });
        // With OpenIAB's paid flag false, the purchase is traced as unpaid and RemoveAds stays 0.
        // After SetPaidForTest(true), the same message sets it to 1.
        GameObject.Find("buy").SendMessage("CallUnityIAP");
        Assert.Contains("billing: purchase of thispremium_pack unpaid", trace);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        OnePF.OpenIAB.SetPaidForTest(true);
        GameObject.Find("buy").SendMessage("CallUnityIAP");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));

        // Loading scene 1 with RemoveAds set and running 1.1 s must leave the listed ad objects
        // gone (the first and last banners stand for all six) while play stays, and no banner
        // request may be traced.
        Application.LoadLevel(1);
        UnityHost.Run(1.1f);
        foreach (string ad in new[] { "ad-free", "Canvas Potrait", "Check Links", "Banner1", "Banner6" })
        {
            Assert.Null(GameObject.Find(ad));
        }
        Assert.NotNull(GameObject.Find("play"));
        Assert.DoesNotContain("AdMob banner requested", trace);
    }

    [Fact]
    public void EscapeShowsRateUsFirstThenExitAndTheButtonsBehindComeBack()
    {
        GameObject kept = null, play = null, sound = null, rate = null, exit = null, back = null, popup = null;
        UnityHost.SceneBuilder = name =>
        {
            if (name == "MainMenu")
            {
                // This object gets ActiveThisInScene and DontDestroyOnLoad; after PlayButton moves
                // to scene 2, the test expects it to be inactive.
                kept = Make("More Games", typeof(ActiveThisInScene), typeof(DontDestroyOnLoad));
                Make("GetLink", typeof(GetLink));
                Make("AdMob", typeof(GoogleMobileAdsDemoScript));
                CheckLink check = Make("Check Links", typeof(CheckLink)).GetComponent<CheckLink>();
                check.moreGames = Inactive("more");
                check.promotionBanner = Inactive("promotion");
                play = Make("play", typeof(BoxCollider));
                sound = Make("sound", typeof(Button));
                DialogHandler h = Make("DialogController", typeof(DialogHandler)).GetComponent<DialogHandler>();
                h.RateUsDialog = rate = Inactive("rate");
                h.ExitDialog = exit = Inactive("exit");
                h.adFreeDialog = Inactive("adfree");
                h.ButtonsToDeactivate = new[] { play, sound };
            }
            else
            {
                // Every scene other than MainMenu gets a back button, two more tk2dButtons and a
                // hidden popup whose BackButton points at back.
                back = Make("back", typeof(BoxCollider), typeof(tk2dButton));
                Make("chosni icon", typeof(tk2dButton));
                Make("toys basket", typeof(tk2dButton));
                popup = Inactive("popup");
                popup.AddComponent<BackButton>().backButton = back;
            }
        };
        Application.internetReachability = NetworkReachability.NotReachable;
        // Index 1 of BuildOrder is MainMenu. Even with no reachability set, the AdMob banner must
        // be shown after two frames.
        Application.LoadLevel(1);
        UnityHost.Frame();
        UnityHost.Frame();
        Assert.True(GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().bannerShown);

        GameObject dialogs = GameObject.Find("DialogController");
        // The first Escape opens the rate dialog rather than exit and turns off both
        // ButtonsToDeactivate entries: play's BoxCollider and sound's Button.
        UnityHost.KeyUp(KeyCode.Escape);
        UnityHost.Frame();
        Assert.True(rate.activeSelf);
        Assert.False(exit.activeSelf || On(play) || On(sound));
        // The message is sent twice, yet exactly one URL, the rating link, may be opened; the
        // dialog must then be closed and both buttons back on.
        dialogs.SendMessage("GoToPlayStore");
        dialogs.SendMessage("GoToPlayStore");
        Assert.Equal(new[] { GetLink.myRatingUrl }, UnityHost.OpenedURLs);
        Assert.False(rate.activeSelf);
        Assert.True(On(play) && On(sound));

        // A second Escape opens the exit dialog instead. ExitApplication shows only through
        // UnityHost.QuitRequested, and the test goes on afterwards.
        UnityHost.KeyUp(KeyCode.Escape);
        UnityHost.Frame();
        Assert.True(exit.activeSelf);
        Assert.False(rate.activeSelf || On(play));
        dialogs.SendMessage("CloseDialog");
        Assert.False(exit.activeSelf);
        Assert.True(On(play));
        dialogs.SendMessage("ExitApplication");
        Assert.True(UnityHost.QuitRequested);

        // PlayButton leads to scene 2, CharacterSelection, within two frames.
        dialogs.SendMessage("PlayButton");
        UnityHost.Frame();
        UnityHost.Frame();
        Assert.Contains("scene 2 CharacterSelection loads", trace);
        Assert.False(kept.activeSelf);
        // While the popup is active, back's tk2dButton and BoxCollider and the toys basket button
        // are off. Hiding the popup again turns back and chosni icon on.
        popup.SetActive(true);
        Assert.False(back.GetComponent<tk2dButton>().enabled || On(back) || GameObject.Find("toys basket").GetComponent<tk2dButton>().enabled);
        popup.SetActive(false);
        Assert.True(back.GetComponent<tk2dButton>().enabled && On(back) && GameObject.Find("chosni icon").GetComponent<tk2dButton>().enabled);
    }
}
