using System;
using UnityEngine;

/// <summary>
/// Holds the callbacks that GuestAccountWarningPopup runs for its yes, no and cancel buttons.
/// </summary>
public class GuestAccountWarningPopupData
{

    public Action OnConnectGameCenter;
    public Action OnPurchse;
    public Action OnCancel;

}
