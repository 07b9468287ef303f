/*
 * Asks a guest user how to continue and forwards the answer to one of three callbacks from
 * GuestAccountWarningPopupData, closing after each. The back button acts as cancel.
 */
using System;
using UnityEngine;

public class GuestAccountWarningPopup : PopupBase
{
    GuestAccountWarningPopupData _popupData;

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        // The callbacks are read from this data when a button is pressed.
        _popupData = data as GuestAccountWarningPopupData;
    }

    public void OnYesButton()
    { // 구글 플레이, GameCenter 연동 시스템
        _popupData.OnConnectGameCenter();
        Close();
    }

    public void OnNoButton()
    {// Google Play(GameCenter)에 연동하지 않고 상점 구매 진행한다.
        _popupData.OnPurchse();
        Close();
    }

    public void OnCancelButton()
    {
        _popupData.OnCancel();
        Close();
    }

    public override void OnEventCustomBackBtn()
    {
        // Runs the base back handling first, then the cancel callback and Close.
        base.OnEventCustomBackBtn();
        OnCancelButton();
    }

}
