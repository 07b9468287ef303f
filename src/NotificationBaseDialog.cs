/*
 * Abstract base for notification dialogs: subclasses fill themselves from NotificationData, and
 * closing calls the optional callBackClose hook when one is set.
 */
using System;

using UnityEngine;

public abstract class NotificationBaseDialog : MonoBehaviour
{
    public NotificationPopupType notificationType;
    public UIPanel notificationBasePanel;

    [HideInInspector]
    public Action callBackClose;

    public abstract void UpdateDialog(NotificationData data);
    public virtual void CloseDialog()
    {
        if (callBackClose != null)
            callBackClose();
    }
}
