/*
 * Rotates a promotional image every 12 seconds, downloading each picture from URLs that GetLink
 * stored in PlayerPrefs. The index is static, so the rotation carries on across enables and
 * instances instead of restarting. When a slot's dialog store URL equals GetLink.myRatingUrl,
 * Image7Url is shown in its place.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MoreGamesForMenu : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances and cycles through 1 to 6. Starting from 0, the first icon shown is
    /// 1.
    /// </summary>
    static int currentIcon = 0;
    float timer;
    float changeIconTimer = 12f;
    public GameObject promotionImage;
    Image render;
    bool same;
    WWW www;


    void Awake()
    {

    }
    void OnEnable()
    {
        // Each enable shows a new icon at once, without waiting for the timer.
        render = promotionImage.GetComponent<Image>();
        ChangeIcon();
    }
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= changeIconTimer)
        {
            timer = 0;
            ChangeIcon();
        }

    }
    void ChangeIcon()
    {
        same = false;
        // An index of 6 wraps back to 1, so slots 1 to 6 take turns.
        if (currentIcon < 6)
        {
            currentIcon++;
        }
        else
        {
            currentIcon = 1;
        }
        // Slot 7 serves as the fallback when this slot's store link is the page in myRatingUrl.
        if (PlayerPrefs.GetString("Dialog" + currentIcon + "BannerStoreUrl") == GetLink.myRatingUrl)
        {
            same = true;
            Debug.Log("Caught Same");
        }
        if (!same)
        {
            StartCoroutine(downloadImg(PlayerPrefs.GetString("Image" + currentIcon + "Url")));
        }
        else
        {
            Debug.Log("Get Image 7");
            StartCoroutine(downloadImg(PlayerPrefs.GetString("Image7Url")));
        }
        
        
    }
    IEnumerator downloadImg(string url)
    {
        // A 1x1 placeholder; LoadImageIntoTexture replaces its size and contents with the
        // downloaded image.
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        // A failed download leaves the icon that is shown.
        if (!string.IsNullOrEmpty(www.error))
        {
            Destroy(texture);
            yield break;
        }
        www.LoadImageIntoTexture(texture);
        Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // The icon it replaces is destroyed with its texture, so the rotation keeps no old ones.
        if (render.overrideSprite != null)
        {
            Destroy(render.overrideSprite.texture);
            Destroy(render.overrideSprite);
        }
        render.overrideSprite = image;
    }
}
