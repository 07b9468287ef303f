/*
 * Lets the player pick a screen resolution from buttons, asks for confirmation in a yes/no popup,
 * then saves the choice under the "ScreenResolution" player pref and restarts.
 */
using System;

using Singleton;
using UnityEngine;

public class ScreenResolutionSelectPopup : PopupBase
{
    private GameObject _selectedObject;

    public override void OnOpenEnter(object data, Action callback)
    {
        // The callback is called directly and base.OnOpenEnter is not, so opening finishes at
        // once.
        callback();
    }

    public override void OnOpenEnd()
    {
    }

    public void SelectResoultion(UnityEngine.Object value)
    {
        _selectedObject = value as GameObject;

        string message = Localization.Get("Label_Restart_Info_Desc");
        PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, message, _OnSuccess, null), null, _OnClose);
    }

    private void _OnSuccess()
    {
        // With no stored object or no LocalResoultionObject on it, nothing is saved and no restart
        // happens.
        if(_selectedObject == null)
        {
            return;
        }

        var resolutionButton = _selectedObject.GetComponent<LocalResoultionObject>();
        if(resolutionButton == null)
        {
            return;
        }

        MafiaPlayerPrefs.SetInt("ScreenResolution", resolutionButton.resolution);
        Singleton<CEO>.Instance.RestartSimple();
    }

    private void _OnClose(PopupBase value)
    {
    }
}
