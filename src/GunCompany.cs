/*
 * Shows one gun company's name, icon and description on NGUI widgets, and hands the friendship
 * display to a GunCompanyFriendship child. UpdateGunCompany fills every widget at once.
 * PlayGunCompanyFriendshipChange fills only the name and icon, then waits for the friendship gauge
 * animation to finish. Both store the company in currentCompany, which OnShowGunCompany later
 * passes to the company popup.
 */
using System.Collections;
using UnityEngine;

public class GunCompany : MonoBehaviour
{
	public UILabel labelCompanyName;
	public UILabel labelCompanyDesc;
	public UISprite spriteCompanyIcon;
	public GunCompanyFriendship companyFriendship;
	private MasterData.MasterGunCompany currentCompany;

	public void OnShowGunCompany()
	{
		PopupManager.Open<GunCompanyPopup>(currentCompany);
	}

	/// <summary>
	/// Looks up the company by ID. If none is found, it stops before touching any widget and leaves
	/// currentCompany null.
	/// </summary>
	public IEnumerator PlayGunCompanyFriendshipChange(uint companyID, uint prevCompanyLevel, uint prevFriendshipPoint, uint increaseFriendshipPoint)
	{
		MasterData.MasterGunCompany company = MasterTable.Instance.GetMasterGunCompany(companyID);
		currentCompany = company;

		if (currentCompany == null)
		{
			yield break;
		}

		if (labelCompanyName != null)
		{
			labelCompanyName.text = Localization.Get(currentCompany.LocalName);
		}

		if (spriteCompanyIcon != null)
		{
			spriteCompanyIcon.spriteName = currentCompany.IconName_RSprite;
		}

		// Yielding the nested coroutine makes any caller of this coroutine wait until the whole
		// gauge animation ends.
		yield return StartCoroutine(companyFriendship.PlayFriendshipChange(currentCompany.ID, prevCompanyLevel, prevFriendshipPoint, increaseFriendshipPoint));
	}

	public void UpdateGunCompany(MasterData.MasterGunCompany company)
	{
		currentCompany = company;

		if (currentCompany == null)
		{
			return;
		}

		if (labelCompanyName != null)
		{
			labelCompanyName.text = Localization.Get(currentCompany.LocalName);
		}

		if (spriteCompanyIcon != null)
		{
			spriteCompanyIcon.spriteName = currentCompany.IconName_RSprite;
		}

		if (companyFriendship != null)
		{
			companyFriendship.UpdateGunCompany(currentCompany.ID);
		}

		if (labelCompanyDesc != null)
		{
			labelCompanyDesc.text = Localization.Get(currentCompany.Desc);
		}
	}

	/// <summary>
	/// Anchors the tooltip at the icon's world position and reuses the description text that
	/// UpdateGunCompany already set.
	/// </summary>
	public void OnTooltipCompanyDescription()
	{
		TooltipPopupData data = new TooltipPopupData(labelCompanyDesc.text, spriteCompanyIcon.transform.position,
			NGUIText.Alignment.Center);

		PopupManager.Open<TooltipPopup>(data);
	}

	public void OnCloseTooltip()
	{
		PopupManager.Close<TooltipPopup>();
	}
}
