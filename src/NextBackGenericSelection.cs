/*
 * Runs a paged item picker inside a dialog. Next and Back show one entry of items at a time and
 * hide Back or Next at either end of the list. Picking an item either puts a sprite on a named
 * placed object or shows one of the hairs; either way it plays a particle and sends a message
 * string to target. CloseDialog hides the box and sends message only while onCloseSendMessage is
 * true.
 */
using UnityEngine;
using System.Collections;

public class NextBackGenericSelection : MonoBehaviour {

    public GameObject[] items;
    public GameObject NextBtn, BackBtn,DialogBox;
    public bool onCloseSendMessage;
    public string message;
    public GameObject target;
    public Sprite[] sprites;
    public string messageOnItemClicked;
    public string toFindPlacedObject;
    public GameObject[] hairs;
    /// <summary>
    /// index starts at 1, so the first Next shows items[2] and the first Back shows items[0].
    /// </summary>
    private int index=1;
    void Start()
    {

    }

    IEnumerator WaitVO()
    {
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(10);
        StartCoroutine(WaitVO());
    }

    void Place()
    {
        ProjectManager.packetParticle.PlayParticle();
        SceneLoader.SceneCompletedUpdateSelectionScene();
        SetAllFalsePlaced();
        // Clearing the flag before closing means Place shuts the dialog without sending message.
        onCloseSendMessage = false;
        CloseDialog();
    }

    void CloseDialog()
    {
        DialogBox.SetActive(false);
        if (onCloseSendMessage)
        {
            target.SendMessage(message);
        }
    }
    void Next()
    {
        BackBtn.SetActive(true);
        index += 1;
        SetAllFalse();
        // Every item is hidden first, so only the one at index stays visible.
        items[index].SetActive(true);
        if (index == items.Length - 1)
        {
            // Reaching the last index hides Next. Back is made visible on every Next.
            NextBtn.SetActive(false);
        }
    }

    void Back()
    {
        NextBtn.SetActive(true);
        index -= 1;
        SetAllFalse();

        items[index].SetActive(true);

        if (index == 0)
        {
            BackBtn.SetActive(false);
        }
    }


    void SetAllFalse()
    {
        foreach (GameObject g in items)
        {
            g.SetActive(false);
        }
    }

    void SetAllFalsePlaced()
    {
    }

    void SetAllFalsePlacedHairs()
    {
        foreach (GameObject g in hairs)
        {
            g.SetActive(false);
        }
    }

    void ItemClicked(int Index)
    {
        ProjectManager.packetParticle.PlayParticle();
        // For example, Index 3 puts sprites[3] on the object named by toFindPlacedObject, which
        // must be active for Find.
        GameObject.Find(toFindPlacedObject).GetComponent<SpriteRenderer>().sprite = sprites[Index];
        target.SendMessage(messageOnItemClicked);
    }

    void HairItemClicked(int Index)
    {
        ProjectManager.complParticle.PlayParticle();
        SetAllFalsePlacedHairs();
        // All hairs are hidden first, so only one is ever active.
        hairs[Index].SetActive(true);
        target.SendMessage(message);
    }
}
