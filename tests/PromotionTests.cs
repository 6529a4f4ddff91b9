/*
 * Tests the promotion flow against a local PromoServer: GetLink fetches served settings into
 * PlayerPrefs, and the end, menu, dialog and rotating banner components read those keys, download
 * images and open store links. Each test builds objects through UnityHost, runs frames or
 * simulated seconds, and then inspects server.Requests and UnityHost.OpenedURLs to see what was
 * fetched or opened. The constructor clears static state on the three promotion component types so
 * counters from one test cannot leak into the next. Dispose stops the server.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromotionTests : GameTest, System.IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own server and its own
    /// edits to server.Settings.
    /// </summary>
    readonly PromoServer server = new PromoServer();

    public PromotionTests()
    {
        foreach (System.Type t in new[] { typeof(MoreGamesForEnd), typeof(MoreGamesForMenu), typeof(MoreGamesBanner) })
        {
            // Both public and non-public statics are included, so private counters are reset as
            // well.
            foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                // A boxed int 0 is written to every static field of these types, so each of those
                // fields must accept an int.
                f.SetValue(null, 0);
            }
        }
    }

    public void Dispose()
    {
        // xUnit calls Dispose after each test because the class implements IDisposable.
        server.Dispose();
    }

    /// <summary>GetLink fetching the server's settings into PlayerPrefs, as on the splash.</summary>
    void Fetch(string url)
    {
        // The URL is set inside the build callback, before the component runs. The single frame
        // that follows is all the tests wait before reading PlayerPrefs.
        UnityHost.Build(() => UnityHost.Set(Make("GetLink", typeof(GetLink)).GetComponent<GetLink>(), "mainServerUrl", url));
        UnityHost.Frame();
    }

    [Fact]
    public void GetLinkStoresServedSettingsOnlineAndTurnsPromotionsOffOffline()
    {
        server.Settings["SwapBanners"] = "YES";
        server.Settings["Last"] = "";
        Fetch(server.SettingsUrl);

        Assert.Equal("YES", PlayerPrefs.GetString("SwapBanners"));
        Assert.Equal("YES", PlayerPrefs.GetString("CanShowPromotionBanner"));
        foreach (string key in new[] { "PortraitBottomBanner2ImageUrl", "PortraitDialgueBanner1ImageUrl", "Banner2StoreUrl", "Image7Url", "Dialog7BannerImageUrl", "Dialog3BannerStoreUrl" })
        {
            Assert.Equal(server.Settings[key], PlayerPrefs.GetString(key));
        }
        Assert.Equal("", PlayerPrefs.GetString("LandScapeBanner1ImageUrl"));

        // The served value changes, then a fetch of a missing file and an offline fetch follow.
        // The Image7Url assertion below expects the first stored value to survive both, while
        // going offline switches both promotion flags to NO.
        server.Settings["Image7Url"] = "changed";
        Fetch(server.Url + "missing.plist");
        Application.internetReachability = NetworkReachability.NotReachable;
        Fetch(server.SettingsUrl);

        Assert.Equal("NO", PlayerPrefs.GetString("CanshowPromotionIcons"));
        Assert.Equal("NO", PlayerPrefs.GetString("CanShowPromotionBanner"));
        Assert.Equal(server.Url + "images/Image7.png", PlayerPrefs.GetString("Image7Url"));
    }

    [Fact]
    public void EndIconShowsDownloadedImageOpensItsStoreLinkAndCheckLinkShowsTheBanner()
    {
        GameObject moreGames = null, banner = null;
        // SceneBuilder runs when SceneLoader loads a scene. More Games starts inactive, so the
        // later assertion shows that CheckLink switched it on.
        UnityHost.SceneBuilder = name =>
        {
            Make("AdMob", typeof(GoogleMobileAdsDemoScript));
            moreGames = Make("More Games");
            banner = Make("Promotion Banner");
            moreGames.SetActive(false);
            CheckLink check = Make("Check Links", typeof(CheckLink)).GetComponent<CheckLink>();
            check.moreGames = moreGames;
            check.promotionBanner = banner;
            Make("Icon", typeof(Image), typeof(MoreGamesForEnd)).GetComponent<MoreGamesForEnd>().itemNumber = 2;
        };
        Fetch(server.SettingsUrl);
        SceneLoader.LoadScene("MainMenu");
        // In just over two seconds, the end icon with itemNumber 2 is expected to request
        // Image2.png and show the 120-pixel-wide texture the server returns.
        UnityHost.Run(2.1f);

        Image icon = GameObject.Find("Icon").GetComponent<Image>();
        Assert.Equal(120, icon.overrideSprite.texture.width);
        Assert.Contains("/images/Image2.png", server.Requests);
        // Clicking end slot 2 opens the dialog slot 2 store link, not Banner2StoreUrl.
        GameObject.Find("Icon").SendMessage("ImageClicked");
        Assert.Equal(server.Settings["Dialog2BannerStoreUrl"], UnityHost.OpenedURLs.Single());
        Assert.True(banner.activeSelf && moreGames.activeSelf);
        Assert.False(GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().bannerShown);

        // With the flag switched to NO, CheckNow is expected to hide the promotion banner and show
        // the network ad banner instead.
        PlayerPrefs.SetString("CanShowPromotionBanner", "NO");
        GameObject.Find("Check Links").SendMessage("CheckNow");
        Assert.False(banner.activeSelf);
        Assert.True(GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().bannerShown);
    }

    [Fact]
    public void OwnGameSlotIsReplacedBySlotSevenInEveryIconAndBanner()
    {
        // This makes slot 1 point at this app's own bundle identifier, which should make every
        // component fall back to slot 7.
        server.Settings["Dialog1BannerStoreUrl"] = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
        Fetch(server.SettingsUrl);
        UnityHost.Build(() =>
        {
            Make("Menu Icon", typeof(Image)).AddComponent<MoreGamesForMenu>().promotionImage = GameObject.Find("Menu Icon");
            Make("End Icon", typeof(Image), typeof(MoreGamesForEnd)).GetComponent<MoreGamesForEnd>().itemNumber = 1;
            DialogueBanners dialog = Make("Dialog Banner", typeof(Image), typeof(DialogueBanners)).GetComponent<DialogueBanners>();
            dialog.itemNumber = 1;
            dialog.myBanner = dialog.GetComponent<Image>();
        });
        UnityHost.Frame();
        UnityHost.Frame();

        // Image7 is requested twice, once by the menu icon and once by the end icon. Slot 1's
        // image is never fetched.
        Assert.Equal(2, server.Requests.Count(p => p == "/images/Image7.png"));
        Assert.Contains("/images/Dialog7.png", server.Requests);
        Assert.DoesNotContain("/images/Image1.png", server.Requests);
        GameObject.Find("End Icon").SendMessage("ImageClicked");
        GameObject.Find("Dialog Banner").SendMessage("ImageClicked");
        Assert.Equal(new[] { server.Settings["Dialog7BannerStoreUrl"], server.Settings["Dialog7BannerStoreUrl"] }, UnityHost.OpenedURLs);
    }

    [Fact]
    public void BannerRotatesEveryTenSecondsAndSwapsToNetworkAdsOnTheFifthTurn()
    {
        server.Settings["SwapBanners"] = "YES";
        Fetch(server.SettingsUrl);
        MoreGamesBanner rotating = null;
        UnityHost.Build(() =>
        {
            Make("AdMob", typeof(GoogleMobileAdsDemoScript));
            CheckLink check = Make("Check Links", typeof(CheckLink)).GetComponent<CheckLink>();
            // One object serves as both moreGames and promotionBanner, because this test only
            // needs CheckLink to have targets.
            check.moreGames = check.promotionBanner = Make("Banner");
            rotating = Make("Bottom", typeof(Image), typeof(MoreGamesBanner)).GetComponent<MoreGamesBanner>();
            rotating.bottomBannerImage = rotating.dialogBannerImage = rotating.GetComponent<Image>();
        });
        // At 10.1 s the banner has made its first ten-second turn, so this click opens slot 2's
        // store link.
        UnityHost.Run(10.1f);
        rotating.Clicked();
        Sprite shown = rotating.GetComponent<Image>().overrideSprite;
        // Total simulated time reaches 40.2 s, past the turns at 10, 20, 30 and 40 s. By then the
        // banner is expected to hand over to network ads, store NO for the banner flag and destroy
        // the sprite captured above.
        UnityHost.Run(30.1f);
        Assert.True(shown == null && shown.texture == null);

        Assert.Equal(server.Settings["Banner2StoreUrl"], UnityHost.OpenedURLs.Single());
        Assert.Equal("NO", PlayerPrefs.GetString("CanShowPromotionBanner"));
        Assert.True(GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().bannerShown);
        Assert.Contains("/images/PortraitDialgueBanner2.png", server.Requests);
    }
}
