/*
 * Plays an unlock effect for a newly opened feature, driven by a PlayMaker state machine.
 * OnOpenEnter fills the icon, title and description from the contents-guide record and sets the
 * FSM's SkipEffect flag when there is no target object. UpdatePos, OnClickOK and the back button
 * move the FSM on by sending named events or closing the popup.
 */
using System;
using UnityEngine;

public class ContentsOpenPopupData
{
    public MasterData.MasterContentsGuide data;
    public GameObject target;

    public ContentsOpenPopupData(MasterData.MasterContentsGuide _data, GameObject _target)
    {
        data = _data;
        target = _target;
    }
}

public class ContentsUnlockEffectPopup : PopupBase
{
    public PlayMakerFSM StateFSM;
    public GameObject TargetPos;
    public GameObject InfoUI;

    public UISprite IconSprite;
    public UILabel   TitleLabel;
    public UILabel   DescLabel;

    ContentsOpenPopupData CurrentData;
    public override void OnOpenEnter(object _data, System.Action _callback)
    {
        base.OnOpenEnter(_data, _callback);

        CurrentData = _data as ContentsOpenPopupData;

        IconSprite.spriteName = CurrentData.data.IconName;
        TitleLabel.text = CurrentData.data.Title;
        DescLabel.text = CurrentData.data.Desc;

        var skipEffect = StateFSM.FsmVariables.GetFsmBool("SkipEffect");
        // SkipEffect is true exactly when no target object was given.
        skipEffect.Value = CurrentData.target == null;
        InfoUI.SetActive(true);
    }

    public void UpdatePos()
    {
        if(CurrentData.target != null)
        {
            // Projects the target's position through the UI camera and drops z to 0 for TargetPos;
            // ActionEnd is sent even without a target.
            var main = GameObject.Find("UICamera").GetComponent<Camera>();
            var screenPos = main.WorldToScreenPoint(CurrentData.target.transform.position);
            var pos = main.ScreenToWorldPoint(screenPos);
            TargetPos.transform.position = new Vector3(pos.x, pos.y, 0);
        }

        SendEvent("ActionEnd");
    }

    public void OnClickOK()
    {
        InfoUI.SetActive(false);
        // Hides the info panel and lets the FSM continue with StartEnd.
        SendEvent("StartEnd");
    }

    public void ForcedShowButton()
    {
        if(CurrentData.target != null)
        {
            CurrentData.target.SetActive(true);
        }
    }

    void SendEvent(string event_name)
    {
        StateFSM.SendEvent(event_name);
    }

    public override void OnEventCustomBackBtn()
    {
        base.OnEventCustomBackBtn();

        // Backing out reactivates the target through ForcedShowButton before closing.
        ForcedShowButton();
        Close();
    }
}
