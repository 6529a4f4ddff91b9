// Stand-in for the Google Mobile Ads plugin type that src/GoogleMobileAds/Api/AdEventArgs.cs names.
namespace GoogleMobileAds.Common
{
    public class CustomNativeTemplateAd
    {
    }
}
