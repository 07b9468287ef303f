/*
 * Shows a two-button confirmation popup whose title, message and button labels come straight from
 * an InfoPopup_YesNo_Data record. Each button runs its callback and then closes the popup, and the
 * back button counts as No. An unassigned label or a missing data object is skipped rather than
 * dereferenced.
 */
using System;
using UnityEngine;
using MafiaPacket;

public class InfoPopup_YesNo : PopupBase
{
	public UILabel labelTitle;
	public UILabel infoTextLabel;
	public UILabel btnNoText;
	public UILabel btnYesText;

	InfoPopup_YesNo_Data popupData;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		popupData = data as InfoPopup_YesNo_Data;

		// Here the base open runs before the labels are filled, unlike in InfoPopup.
		base.OnOpenEnter(data, callback);

		_UpdateUI();
	}

	void _UpdateUI()
	{
		if (popupData == null)
			return;

		if (labelTitle != null)
			labelTitle.text = popupData.labelTitle;
		if (infoTextLabel != null)
			infoTextLabel.text = popupData.infoTextLabel;
		if (btnNoText != null)
			btnNoText.text = popupData.noBtnText;
		if (btnYesText != null)
			btnYesText.text = popupData.yesBtnText;
	}

	public override void OnEventCustomBackBtn()
	{
		base.OnEventCustomBackBtn();

		_OnClickNo();
	}

	public void OnClickYes()
	{
		_OnClickYes();
		Close();
	}

	public void OnClickNo()
	{
		_OnClickNo();
		Close();
	}

	void _OnClickYes()
	{
		if (popupData == null)
			return;
		if (popupData.yesCallBack != null)
			popupData.yesCallBack();
	}

	void _OnClickNo()
	{
		if (popupData == null)
			return;
		if (popupData.noCallBack != null)
			popupData.noCallBack();
	}
}

public class InfoPopup_YesNo_Data
{
	public string labelTitle;
	public string infoTextLabel;
	public string yesBtnText;
	public string noBtnText;

	public System.Action yesCallBack;
	public System.Action noCallBack;
}
