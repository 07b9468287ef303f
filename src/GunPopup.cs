/// <summary>
/// Gun closet popup. On open it sets the money bar title, disables the agit camera, and registers a
/// back handler that moves to the lobby zone. Closing re-enables the camera, and one button opens
/// the company help popup.
/// </summary>
public class GunPopup : PopupBase
{
	public override void OnOpenEnter (object data, System.Action callback)
	{
		PopupManager.UpdateData<MoneyBarPopup> (new MoneyBarPopupData (MoneyBarType.BackGoldCash, Localization.Get ("Btn_Label_GunCloset")));
		Singleton.Singleton<MafiaCameraManager>.Instance.CameraEnable ("AgitCamera", false);
		RadioStation.OnPopupBack.Add (new BackButtonData (popupBaseData.id, OnBackButton));

		base.OnOpenEnter (data, callback);
	}

	public override void OnCloseEnd ()
	{
		Singleton.Singleton<MafiaCameraManager>.Instance.CameraEnable ("AgitCamera", true);
	}

	void OnBackButton ()
	{
		Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone (GAME_ZONE_TYPE.Lobby);
	}

	public void OpenGunCompanyHelpPopup()
	{
		PopupManager.Open<GunCompanyHelpPopup>();
	}
}
