/*
 * Forwards UI click and drag events from this object to target via SendMessage. The click also
 * passes this object along, and drags are not forwarded when target is this same object.
 */
using UnityEngine;
using MafiaDebug;

public class TouchListener : MonoBehaviour
{
    public GameObject target;
    public string clickMessage = "TouchEnded";

    void OnClick()
    {
        target.SendMessage(clickMessage, gameObject, SendMessageOptions.DontRequireReceiver);
        MafiaDebug.Debug.Log("still use this");
    }

    void OnDragStart()
    {
        if (target != gameObject)
        {
            target.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnDragEnd()
    {
        if (target != gameObject)
        {
            target.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        }
    }
}
