/*
 * Runs a two-tab popup that switches between add-on and accessory views. On open it sets the money
 * bar title, registers a back handler that returns to the lobby, and draws the current tab. Each
 * tab click stores the chosen tab and redraws: the active tab's button is disabled and the
 * selector shows the matching panel.
 */
using System;
using UnityEngine;
using Singleton;

public class AddOnAndAccessoryPopup : PopupBase
{
	private enum AddOnAccType
	{
		AddOn,
		Acc,
	}

	public ObjectSelector addOnAccSelector;

	public UIButton buttonAddOn;

	public UIButton buttonAcc;

	private AddOnAndAccessoryPopup.AddOnAccType _addOnAccType;

	public override void OnOpenEnter(object data, Action callback)
	{
		base.OnOpenEnter(data, callback);
		this._InitBack();
		this._UpdateUI();
	}

	public override void OnCloseEnter()
	{
		base.OnCloseEnter();
	}

	private void _InitBack()
	{
		PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackGoldCash, Localization.Get("LABEL_ADDON_ACCESSORY")), null);
		RadioStation.OnPopupBack.Add(new BackButtonData(this.popupBaseData.id, new RadioStation.DefaultVoid(this.OnBackButton)));
	}

	private void OnBackButton()
	{
		Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby, null, null);
	}

	private void _UpdateUI()
	{
		this.buttonAddOn.isEnabled = (this._addOnAccType != AddOnAndAccessoryPopup.AddOnAccType.AddOn);
		this.buttonAcc.isEnabled = (this._addOnAccType != AddOnAndAccessoryPopup.AddOnAccType.Acc);
		// The enum value is used directly as the selector index, so AddOn shows entry 0 and Acc
		// shows entry 1; reordering the enum changes which panel appears.
		this.addOnAccSelector.Select((int)this._addOnAccType);
	}

	public void OnClickAddOn()
	{
		this._addOnAccType = AddOnAndAccessoryPopup.AddOnAccType.AddOn;
		this._UpdateUI();
	}

	public void OnClickAcc()
	{
		this._addOnAccType = AddOnAndAccessoryPopup.AddOnAccType.Acc;
		this._UpdateUI();
	}
}
