/*
 * Mail popup that asks for a contents check as it closes and refreshes tutorial triggers once
 * fully closed.
 */
using UnityEngine;

/// <summary>
/// 메일 팝업
/// </summary>
public class MailPopup : PopupBase
{
	public override void OnCloseEnter()
	{
		RadioStation.ContentsCheckerUpdate();
	}

    public override void OnCloseEnd()
    {
        base.OnCloseEnd();
        RadioStation.TutorialTriggerRefresh();
    }
}
