/*
 * When the device has a network connection, a coroutine downloads a plist-style config from
 * mainServerUrl, parses its key/value pairs into ratingDictionary, and copies chosen entries into
 * PlayerPrefs under the same key names. ResolutionTypeName decides which banner image keys are
 * copied. Without a connection, only the two promotion flags are set to "NO". The object survives
 * scene loads. The static myRatingUrl holds a Play Store link built from the bundle identifier,
 * which MoreGamesForMenu compares against stored store URLs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public enum ResolutionType
{
    Portrait,
    LandScape,
}


public class GetLink : MonoBehaviour
{
    /// <summary>
    /// GetUrl fills this from the parsed config, and Links reads from it.
    /// </summary>
    Dictionary<string, string> ratingDictionary = new Dictionary<string, string>(); // Global Dictionary 
    [SerializeField]
    string mainServerUrl = "https://promo.example/config/Android.plist";
    [SerializeField]
    string AndroidBundleID_URL = string.Empty;
    [SerializeField]
    string IOS_ratingURL = string.Empty;

    public ResolutionType ResolutionTypeName;
    WWW www;

    public static string myRatingUrl;
    void Awake()
    {
        // Set before the network check, so other scripts can compare store URLs with this link
        // even when offline.
        myRatingUrl = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
        // Keeps the object, and with it the running download coroutine, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            
            PlayerPrefs.SetString("CanshowPromotionIcons", "NO");
            PlayerPrefs.SetString("CanShowPromotionBanner", "NO");

            Debug.Log("Error. Check internet connection!");
        }
        else
        {
            Debug.Log("internet connection is available");
            StartCoroutine(GetUrl(mainServerUrl));
        }      
    }

    IEnumerator GetUrl(string url)
    {
        
        www = new WWW(url);

        // Resumes once the download has completed or failed.
        yield return www;

        // On an error nothing is written, so PlayerPrefs keep whatever earlier runs stored.
        if (string.IsNullOrEmpty(www.error))
        {
            
            ratingDictionary = manipulateXMLString(www.text);
            // The dictionary indexer throws KeyNotFoundException if the config lacks a key, which
            // ends the coroutine and leaves the later keys unwritten.
            PlayerPrefs.SetString("SwapBanners", ratingDictionary["SwapBanners"]);
            PlayerPrefs.SetString("CanshowPromotionIcons", ratingDictionary["CanshowPromotionIcons"]);
            PlayerPrefs.SetString("CanShowPromotionBanner", ratingDictionary["CanShowPromotionBanner"]);
            switch (ResolutionTypeName)
            {
                    case ResolutionType.Portrait:
                    Links("PortraitBottomBanner", 2, "ImageUrl");
                    Links("PortraitDialgueBanner", 2, "ImageUrl");
                    break;

                    case ResolutionType.LandScape:
                    Links("LandScapeBanner", 2, "ImageUrl");
                    break;
            }

            Links("Banner", 2, "StoreUrl");
            Links("Image", 7, "Url");
            Links("Dialog", 7, "BannerImageUrl");
            Links("Dialog", 7, "BannerStoreUrl");
        }
    }
    /// <summary>
    /// Builds each key as before + index + after for index 1 to count. For example, ("Dialog", 7,
    /// "BannerImageUrl") copies Dialog1BannerImageUrl through Dialog7BannerImageUrl.
    /// </summary>
    void Links(string before, int count, string after)
    {
        for (int i = 1; i <= count; i++)
        {
            PlayerPrefs.SetString(before + i + after, ratingDictionary[before + i + after]);
        }
    }
    /// <summary>
    /// Parses without an XML parser. It splits on the opening key, string and integer tags so each
    /// piece begins with one element's content, collects keys and values in document order, then
    /// pairs them by index. For example, "&lt;key&gt;A&lt;/key&gt;&lt;string&gt;x&lt;/string&gt;"
    /// splits into "", "A&lt;/key&gt;" and "x&lt;/string&gt;", giving A mapped to x.
    /// </summary>
    private Dictionary<string, string> manipulateXMLString(string xmlFile)
    {
        List<string> myKey = new List<string>();
        List<string> myValue = new List<string>();
        Dictionary<string, string> _result = new Dictionary<string, string>();
        string key = string.Empty;
        string value = string.Empty;

        // Pieces that hold no closing key, string or integer tag add nothing.
        string[] substrings = xmlFile.Split(new string[] { "<key>", "<string>", "<integer>" }, StringSplitOptions.None);
        foreach (string substring in substrings)
        {
            if (substring.Contains("</key>"))
            {
                key = substring.Replace("</key>", string.Empty);
                key = key.Trim();
                myKey.Add(key);
            }
            if (substring.Contains("</string>"))
            {
                // A dict's last value shares its piece with the closing tags, so only text before
                // the first "</" is kept, empty or not.
                if (substring.Contains("</dict>"))
                {
                    int k = substring.IndexOf("</");
                    string val = substring;
                    if (k >= 0)
                    {
                        val = val.Substring(0, k);
                        val = val.Trim();
                        myValue.Add(val);
                    }
                }
                else
                {
                    value = substring.Replace("</string>", string.Empty);
                    value = value.Trim();
                    myValue.Add(value);
                }

            }
            else if (substring.Contains("</integer>"))
            {
                // As with strings, only the text before the first "</" is kept when the piece also
                // closes the dict.
                if (substring.Contains("</dict>"))
                {
                    int k = substring.IndexOf("</");
                    string val = substring;
                    if (k > 0)
                    {
                        val = val.Substring(0, k);
                        val = val.Trim();
                        myValue.Add(val);
                    }

                }
                else
                {
                    value = substring.Replace("</integer>", string.Empty);
                    value = value.Trim();
                    myValue.Add(value);
                }
            }

        }

        // Pairs the i-th key with the i-th value. It throws if there are fewer values than keys or
        // if a key repeats, and ignores any extra values.
        for (int i = 0 ; i < myKey.Count ; i++ )
        {
            _result.Add(myKey[i], myValue[i]);
        }

        return _result;
    }

}
