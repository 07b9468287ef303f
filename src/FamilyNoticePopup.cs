/*
 * Shows the family notice, or a no-notice marker when none is given, and offers editing to members
 * of Elder grade or higher. Opening and OnUpdateData share Init, so a notice pushed after an edit
 * redraws in place.
 */
using UnityEngine;

using System;

public class FamilyNoticePopup : PopupBase
{
	public UILabel		noticeTitle;
	public UILabel 		content;
	public UILabel 		sendBy;
	
	public UIButton 	rewriteButton;
	public GameObject 	noNotice;

	MasterData.WASObject_FamilyNotice _curData;
	
	/// <summary>
	/// Reached through PopupManager.UpdateData, which FamilyNoticeEditPopup calls after a
	/// successful save.
	/// </summary>
	public override void OnUpdateData(object data)
	{
		Init(data as MasterData.WASObject_FamilyNotice);
	}

	public override void OnOpenEnter(object data, System.Action callback)
	{
		Init(data as MasterData.WASObject_FamilyNotice);
		base.OnOpenEnter(data, callback);
	}

	public void Init(MasterData.WASObject_FamilyNotice info)
	{
		if(null == info)
		{
			// The null is stored so that Rewrite opens the editor blank.
			_curData	= info;
			
			content.text 			= string.Empty;
			noticeTitle.text		= string.Empty;
			sendBy.text 			= string.Empty;
			
			noNotice.SetActive(true);
		}
		else
		{
			_curData	= info;

			content.text 					= _curData.family_notice_text;
			noticeTitle.text				= _curData.family_notice_subject;
			sendBy.text 					= "From " + _curData.family_notice_user_nickname;

			noNotice.SetActive(false);
		}

		var member_info = Singleton<LocalUserData>.Instance.GetMyFamilyMemberInfo(Singleton<LocalUserData>.Instance.account_idx);
   		
		// Only members at Elder grade or higher may edit; a missing member record hides the
		// button.
		if(null != member_info && member_info.Grade >= MAFIA.Family.FamilyGrade.Elder)
		{
			rewriteButton.gameObject.SetActive(true);
		}
		else
			rewriteButton.gameObject.SetActive(false);
	}
	
	public void Rewrite()
	{
		// _curData may be null, and the editor then starts with an empty form.
		PopupManager.Open<FamilyNoticeEditPopup>(_curData);
	}
}
