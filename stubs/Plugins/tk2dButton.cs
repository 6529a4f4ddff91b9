// Stand-in for 2D Toolkit's button: a click on the object's collider, while the button is enabled,
// sends messageName to targetObject, with messageValue for a receiver that takes one.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";
    public int messageValue;

    void OnMouseDown()
    {
        if (enabled && targetObject != null && messageName != "")
        {
            targetObject.SendMessage(messageName, messageValue);
        }
    }
}
