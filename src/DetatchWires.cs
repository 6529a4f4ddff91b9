/*
 * Runs a wire-cutting step. When ProjectManager.wiresClickable is raised, the four wire buttons in
 * childs become clickable and the indicators appear. Each colour handler hides the indicators,
 * destroys the wire named colour_index, and two seconds later checks whether the "Wires" parent
 * has no children left. The first time it is empty, the meter slides to (-10, -3.98), Packet_Metre
 * is destroyed and lastPacket is shown.
 */
using UnityEngine;

public class DetatchWires : MonoBehaviour {

    public GameObject lastPacket,indicators;
    bool played;
    public GameObject[] childs;

    void Update()
    {
        // The flag is reset here, so this setup runs once for each time other code raises it.
        if (ProjectManager.wiresClickable)
        {
            ProjectManager.wiresClickable = false;
            indicators.SetActive(true);
            // childs needs at least four entries, and null entries are skipped.
            if (childs[0] != null)
            {
                ProjectManager.EnableDisableButtonFunctionality(childs[0], true);
            }
            if (childs[1] != null)
            {
                ProjectManager.EnableDisableButtonFunctionality(childs[1], true);
            }
            if (childs[2] != null)
            {
                ProjectManager.EnableDisableButtonFunctionality(childs[2], true);
            }
            if (childs[3] != null)
            {
                ProjectManager.EnableDisableButtonFunctionality(childs[3], true);
            }
        }
    }
    void OnBlue(int index)
    {
        indicators.SetActive(false);
        // For example, OnBlue(2) destroys "blue_2". Destroy finishes at the end of the frame, so
        // the child count is checked 2 seconds later, when the wire is gone.
        Destroy(GameObject.Find("blue_" + index));
        Invoke("CheckDummyWires", 2);
    }

    void OnOrange(int index)
    {
        indicators.SetActive(false);
        Destroy(GameObject.Find("orange_" + index));
        Invoke("CheckDummyWires", 2);
    }

    void OnOrange2(int index)
    {
         indicators.SetActive(false);
        Destroy(GameObject.Find("orange2_" + index));
        Invoke("CheckDummyWires", 2);
    }

    void OnYellow(int index)
    {
        indicators.SetActive(false);
        Destroy(GameObject.Find("yellow_" + index));
        Invoke("CheckDummyWires", 2);
    }

    void CheckDummyWires()
    {
        Debug.Log("Inside CheckDummyWires" + played);
        // played makes sure the ending runs once, even though each cut wire schedules another
        // check.
        if (!played && GameObject.Find("Wires").transform.childCount == 0)
        {
            played = true;
            iTween.MoveTo(GameObject.Find("Metre"), new Vector2(-10, -3.98f), 1);
            Destroy(GameObject.Find("Packet_Metre"));
            lastPacket.SetActive(true);
        }
    }
}
