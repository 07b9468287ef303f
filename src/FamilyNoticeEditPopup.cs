/*
 * Edits a family notice. The form is filled from the notice passed as open data, or blanked when
 * there is none. SendFamilyNotice posts it and, on reply, refreshes the chat server's guild info
 * and the open FamilyNoticePopup.
 */
using UnityEngine;


public class FamilyNoticeEditPopup : PopupBase
{
	public CustomUIInput		 noticeTitleInput;
	public CustomUIInput		 noticeDescInput;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		// Null data passes this cast and sends Init into its blank-form branch.
		Init((MasterData.WASObject_FamilyNotice)data);
		base.OnOpenEnter(data, callback);
	}

	public void Init(MasterData.WASObject_FamilyNotice info)
	{
		// A null notice also clears savedAs and puts the localized placeholders into the labels.
		if (null == info)
		{
			noticeTitleInput.savedAs	= string.Empty;
			noticeTitleInput.value		= string.Empty;
			noticeTitleInput.label.text = Localization.Get("Family_Notice_Title");
			
			noticeDescInput.savedAs		= string.Empty;
			noticeDescInput.value		= string.Empty;
			noticeDescInput.label.text	= Localization.Get("Family_Notice_Desc");
		}
		else
		{
			noticeTitleInput.value = info.family_notice_subject;
			noticeDescInput.value = info.family_notice_text;
		}
    }
    
    public void SendFamilyNotice()
	{
		// An empty description sends nothing, yet Close still runs below.
		if(!string.IsNullOrEmpty(noticeDescInput.value))
		{
			
			var req = new WAS_ADD_FAMILY_NOTICE();
			req.reqData.family_notice_text = noticeDescInput.value;
			req.reqData.family_notice_subject = noticeTitleInput.value;
			
			req.resWasDataSuccessFn += (WASPacketBase _packet) =>
			{
				
				Singleton<ChatServerClient>.Instance.SendGuildInfoUpdate();
				
			};
			
			req.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
			{
				
				
				// Only the "family_notice" field is parsed, and every field reports success.
				if(string.Equals(_str, "family_notice"))
				{
					var findPopup = LitJson.JsonMapper.ToObject<MasterData.WASObject_FamilyNotice>(_reader);
		
					PopupManager.UpdateData<FamilyNoticePopup>(findPopup);
				}
				
				return WasDataResult.Success;
			};
			
			req.Send();
		}
		
		Close();
	}
}
