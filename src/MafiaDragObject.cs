/*
 * Passes NGUI drag messages on to another object's UIDragObject only when the drag direction fits
 * the chosen Restriction. Otherwise the drag is left to the scroll view. At drag start it decides
 * once, from the touch's total movement, whether this drag moves the object. While it does, the
 * sibling UIDragScrollView is disabled and press, drag and release are relayed. At drag end it
 * fires OnHittedDropEvent if the touch is over an object tagged dropGameObjectTag, then
 * OnReleaseEvent, and re-enables scrolling.
 */
using UnityEngine;

public class MafiaDragObject : MonoBehaviour {

    public enum Restriction
    {
        None,
        Horizontal,
        Vertical,
    }
    public Restriction restriction;

    public EventDelegate OnPressEvent;
    public EventDelegate OnReleaseEvent;
    public EventDelegate OnHittedDropEvent;

    public UIDragObject dragObject;
    public string dropGameObjectTag;

    /// <summary>
    /// Set once per drag in OnDragStart and cleared in OnDragEnd; it gates every relay.
    /// </summary>
    bool IsDragging;
    UIDragScrollView dragScrollView;

    void Start()
    {
        dragScrollView = GetComponent<UIDragScrollView>();
    }

    void OnDragStart()
    {
        IsDragging = IsMoveable();
        if (IsDragging)
        {
            dragScrollView.enabled = false;
            OnPressEvent.Execute();

            dragObject.gameObject.SendMessage("OnPress", true);
        }
    }

    void OnDragEnd()
    {
        if (IsDragging)
        {
            // currentTouch.current is the object under the touch at release. When it is null,
            // nothing was hit and no drop event fires.
            if (UICamera.currentTouch.current != null && UICamera.currentTouch.current.tag == this.dropGameObjectTag)
            {
                OnHittedDropEvent.Execute();
            }
            // Release fires whether or not the drop hit.
            OnReleaseEvent.Execute();

            dragObject.gameObject.SendMessage("OnPress", false);

            IsDragging = false;
            dragScrollView.enabled = true;
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (IsDragging)
        {
            dragObject.gameObject.SendMessage("OnDrag", delta);
        }
    }

    bool IsMoveable()
    {
        if (restriction == Restriction.Horizontal)
        {
            Vector2 d = UICamera.currentTouch.totalDelta;
            // Example: a total movement of (5, 2) counts as horizontal and starts the drag, while
            // (2, 5) does not. Equal magnitudes fail both restrictions.
            return Mathf.Abs(d.x) > Mathf.Abs(d.y);
        }
        else if (restriction == Restriction.Vertical)
        {
            Vector2 d = UICamera.currentTouch.totalDelta;
            return Mathf.Abs(d.x) < Mathf.Abs(d.y);
        }

        // None accepts any direction.
        return true;
    }
}
