/*
 * Lets the user enter a new nickname and sends it to the server after a yes/no confirmation.
 * Opening the popup sets a saved indicator flag and disables OK, and OnChange enables OK only
 * while the input is non-empty. On success it shows a notice, deletes the flag when
 * nickname_change_count is zero, closes, and broadcasts name and user-data changes.
 */
using UnityEngine;
using Singleton;

public class UserNameInputPopup : PopupBase
{
	public UIInput input;
	public UIButton okButton;
	public GameObject ChangeNickNameUI;

	public override void OnOpenEnter (object data, System.Action callback)
	{
		MafiaPlayerPrefs.SetBool ("CheckChangeNickNameIndicator", true);
		RadioStation.ChangeNameCallback ();
		okButton.SetState (UIButtonColor.State.Disabled, true);
		okButton.isEnabled = false;
		ChangeNickNameUI.SetActive (true);
		base.OnOpenEnter (data, callback);
	}

	public void OnSubmit ()
	{
		if (string.IsNullOrEmpty (input.value))
			return;	
		PopupManager.Open<InfoPopup> (new InfoPopupData (DefsEnum.InfoPopupType.YES_NO, Localization.Format ("Label_NameChange_Confirm", input.value),
			() => {
				var reqData = new WAS_CHANGE_USER_NICKNAME ();

				reqData.reqData.user_nickname = input.value;

				// The custom reader reports Success for any response without reading it.
				reqData.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) => {
					return WasDataResult.Success;
				};
				reqData.resWasDataSuccessFn += (_packet) => {
					SimpleInfoPopup.ShowSimpleInfo (Localization.Get("Label_Complete_ChangeNickName"), SimpleInfoPopupData.SimpleInfoType.Info);

					if(Singleton<LocalUserData>.Instance.account.nickname_change_count == 0)
					{
						MafiaPlayerPrefs.DeleteKey ("CheckChangeNickNameIndicator");
					}
					Close ();
					RadioStation.ChangeNameCallback ();
					RadioStation.UserDataUpdated ();
				};
				reqData.Send (true);
			}, null), null, null, true);
	}
	public void OnChange ()
	{
		if (string.IsNullOrEmpty (input.value))
		{
			okButton.isEnabled = false;
			return;
		}
		else
		okButton.isEnabled = true;
	}
}
