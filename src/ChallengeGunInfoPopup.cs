/*
 * Shows a gun from a challenge's gun pool in the shared gun info layout, together with the add-ons
 * fixed to that gun. Opening stores the gun data, registers a back-button close, builds the icon
 * and stats, and then runs the callback and the zone setup itself, without calling the base open.
 * The equip button is hidden. The skill and add-on views alternate: each one hides the other's
 * panel.
 */
using System;
using UnityEngine;
using System.Linq;

public class ChallengeGunInfoPopup : GunInfoPopup
{
	public GameObject equippedGunAddons;
	public ObjectSelector addonSelector1;
	public ObjectSelector addonSelector2;
	public ObjectSelector addonSelector3;

	private MasterData.WAS_ChallengeGunInfo _curData;

	public override void OnOpenEnter(object data, Action callback = null)
	{
		_curData = data as MasterData.WAS_ChallengeGunInfo;

		RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));

		Init();
		// The caller's callback runs here in place of the base open, so a callback must be
		// supplied.
		callback();
		_InitZone();
	}

	private void OnBackButton()
	{
		Close();
	}

	public override void Init()
	{
		// The gun icon is created only once and is refreshed on each open.
		if (_currentGunIcon == null)
		{
			_currentGunIcon = PluginUtil.Instantiate<GunIcon>(prefabGunIcon, pivotGunIcon);
		}

		_currentGunIcon.UpdateGunIcon(_curData, GunIcon.GunSlotCheckType.MyEquip);

		_UpdateWASInfoPopup(_curData);
	}

	protected void _UpdateWASInfoPopup(MasterData.WAS_GunInfo gunInfo)
	{
		_UpdatePopup(gunInfo);

		gunStatUI.InitLevelUpGunStat();
		gunStatUI.UpdateGunStat(gunInfo);

		// The skill tab is selected first, so the popup always opens on the skills view.
		OnSelectSkillTab();
		_UpdateSkillOrAddOn();
	} // _UpdateWASInfoPopup

	private void _UpdatePopup(MasterData.WAS_GunInfo info)
	{
		labelInfoTitle.text = Localization.Get("Label_Gun_Info");

		buttonEquip.gameObject.SetActive(false);
		buttonAddOn.gameObject.SetActive(true);

		if (null != fireTypeLabel)
		{
			fireTypeLabel.text = info.MasterGun.GetLocalFireType();
		}

		if (null != reloadTypeLabel)
		{
			// Only the two known reload types set a tag; for any other type the label keeps its
			// previous text.
			if (info.MasterGun.GunReloadType == GunReloadType.Add_Bullet)
				reloadTypeLabel.text = Localization.Get("Label_GunInfo_Tag_AddBullet");
			else if (info.MasterGun.GunReloadType == GunReloadType.Change_Magazine)
				reloadTypeLabel.text = Localization.Get("Label_GunInfo_Tag_ChangeMag");
		}
	}

	protected override void UpdateSkill()
	{
		equippedGunAddons.gameObject.SetActive(false);
		gunSkillUI.gameObject.SetActive(true);

		gunSkillUI.UpdateGunSkill(_curData);
	}

	public void OnClickGunSkillTierInfo()
	{
		PopupManager.Open<GunSkillTierInfoPopup>(_curData);
	}

	public void OnOpenGunForum()
	{
		Singleton<CEO>.Instance.ShowLoadingIndicator(true);

		// The loading indicator stays visible until the request answers; the forum popup opens
		// only if the response has no error.
		Singleton<PelvedexRequestManager>.Instance.RequestGunForumUrl(_curData.MasterGun.GunForumID, (x) =>
		{
			Singleton<CEO>.Instance.ShowLoadingIndicator(false);
			if (x.IsError == false)
			{
				PopupManager.Open<GunForumPopup>(new GunForumPopupData(_curData.gun_master_id, x.GetURL));
			}
		});
	}

	protected override void _UpdateAddOn()
	{
		gunSkillUI.gameObject.SetActive(false);
		equippedGunAddons.gameObject.SetActive(true);

		ChallengeGunAddonCard addOnCard = null;

		// An add-on id of 0 means the slot is empty. Selector option 0 shows the empty state and
		// option 1 shows a card filled with that add-on's id and level.
		if (_curData.gun_addon_master_id1 == 0)
		{
			// none
			addonSelector1.Select(0);
		}
		else
		{
			addOnCard = addonSelector1.Select<ChallengeGunAddonCard>(1);
			addOnCard.UpdateChallengeGunAddon(_curData.gun_addon_master_id1, _curData.gun_addon_level1);
		}

		if (_curData.gun_addon_master_id2 == 0)
		{
			addonSelector2.Select(0);
		}
		else
		{
			addOnCard = addonSelector2.Select<ChallengeGunAddonCard>(1);
			addOnCard.UpdateChallengeGunAddon(_curData.gun_addon_master_id2, _curData.gun_addon_level2);
		}

		if (_curData.gun_addon_master_id3 == 0)
		{
			addonSelector3.Select(0);
		}
		else
		{
			addOnCard = addonSelector3.Select<ChallengeGunAddonCard>(1);
			addOnCard.UpdateChallengeGunAddon(_curData.gun_addon_master_id3, _curData.gun_addon_level3);
		}
	}
} // ChallengeGunInfoPopup
