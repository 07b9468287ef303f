/*
 * Shows the details of one challenge-mode gun add-on, picked by id and level. The card and stat
 * prefabs are instantiated under their pivots on first use and reused after that. Both are
 * refreshed with the id and level. The name and grade labels then come from the add-on's master
 * record.
 */
using System;
using MafiaDebug;
using UnityEngine;
using MasterData;

public class ChallengeAddonInfoPopup : PopupBase
{
	public ChallengeGunAddonCard prefabAddOnCard;
	public GunAddOnStatInfo prefabAddOnStat;
	public Transform pivotCard;
	public Transform pivotAddOnStat;

	public UILabel labelName;
	public SpriteGrade gradeRibbon;
	public LabelGrade labelGrade;
	public LabelGrade labelMaxLevel;

	private ChallengeAddonInfoPopupData _curData;

	private GunAddOnStatInfo _loadedAddOnStat;
	private ChallengeGunAddonCard _loadedCard;

	
	public override void OnOpenEnter(object data, Action callback = null)
	{
		_curData = data as ChallengeAddonInfoPopupData;
		// Runs before base.OnOpenEnter, so the content is filled in before the base open step.
		_SetGunAddInfo(_curData);

		base.OnOpenEnter(data, callback);
	}

	private void _SetGunAddInfo(ChallengeAddonInfoPopupData addonInfo)
	{
		InitPrefab();

		_loadedCard.UpdateChallengeGunAddon(addonInfo.gunAddonID, addonInfo.gunAddonLevel);
		_loadedAddOnStat.UpdateChallengeAddonStat(addonInfo.gunAddonID, addonInfo.gunAddonLevel);

		_UpdateInfo();
	}

	protected void InitPrefab()
	{
		if (_loadedAddOnStat == null)
		{
			_loadedAddOnStat = PluginUtil.Instantiate<GunAddOnStatInfo>(prefabAddOnStat, pivotAddOnStat);
		}

		if (_loadedCard == null)
		{
			_loadedCard = PluginUtil.Instantiate<ChallengeGunAddonCard>(prefabAddOnCard, pivotCard);
		}
	}

	protected void _UpdateInfo()
	{
		MasterGunAddOn master = MasterTable.Instance.GetMasterGunAddOn(_curData.gunAddonID, _curData.gunAddonLevel);

		labelName.text = master.GetAddOnName();

		// The grade ribbon is optional, so it is updated only when one is assigned.
		if (gradeRibbon != null)
		{
			gradeRibbon.SetGrade(master.Rarity_TGunAddonRarity_ID);
		}

		labelGrade.SetLabel(master.MasterRarity.GetRarityName(), master.Rarity_TGunAddonRarity_ID);
	} // _UpdateInfo
}
