/*
 * Shows a gun add-on card: level, progress toward the next level, equipped mark, icon and grade.
 * The add-on is marked as owned when LocalUserData has an entry for its ID. An add-on that is not
 * owned uses the master data for level 1, and can be greyed out. Awake subscribes to
 * RadioStation.OnGunAddOnUpdate and OnDestroy unsubscribes, so an update for the shown add-on's ID
 * redraws the card.
 */
using Singleton;
using UnityEngine;

public class GunAddOnCard : MonoBehaviour, DefsInterface.ICardObject
{
	public UITexture            textureIcon;
	public UILabel              labelLevel;
	public UIProgressBar        progressCount;
	public UILabel              labelProgress;
	public TextureGradeArray    grade;
    public GameObject objectEquip;
    public ObjectSelector maxLevelSelector;

    [HideInInspector]
	public bool IsMyCard = false;

	protected uint				_currentGunAddOnID;
	[HideInInspector]
	public MasterData.MasterGunAddOn masterAddOn;

	public virtual MasterData.WAS_GunAddOn GetCurrentAddOn()
	{
		return Singleton<LocalUserData>.Instance.GetGunAddOn(_currentGunAddOnID);
	}

	/// <summary>
	/// IsMyCard is checked first, so GetCurrentAddOn is not dereferenced for add-ons the player
	/// doesn't own. IsMaxLevel below works the same way.
	/// </summary>
	public virtual bool IsUpgradeable
	{
		get
		{
			return IsMyCard && GetCurrentAddOn().IsUpgradeable;
		}
	}

	public virtual bool IsMaxLevel
	{
		get
		{
			return IsMyCard && GetCurrentAddOn().IsMaxLevel;
		}
	}

	void Awake()
	{
		RadioStation.OnGunAddOnUpdate += GunAddOnUpdate;
	}

	void OnDestroy()
	{
		RadioStation.OnGunAddOnUpdate -= GunAddOnUpdate;
	}

	void GunAddOnUpdate(uint addOnID)
	{
		if (masterAddOn == null)
			return;

		// Only updates whose ID matches the shown master add-on redraw this card.
		if (masterAddOn.ID == addOnID)
		{
			UpdateMyGunAddOnCard(addOnID);
		}
	}

	/// <summary>
	///     gunAddOn 메세지로 UpdateCard
	/// </summary>
	public void UpdateMyGunAddOnCard(uint gunAddOnID, bool useGayScale = true)
	{
		_currentGunAddOnID = gunAddOnID;
		var addOnInfo = GetCurrentAddOn();
		if (addOnInfo == null)
        {
            IsMyCard = false;

            // Level 1 master data gives an add-on that is not owned something to show.
            masterAddOn = MasterTable.Instance.GetMasterGunAddOn(gunAddOnID, 1u);
			
        }
		else
        {
            IsMyCard = true;

            masterAddOn = addOnInfo.MasterData;
        }

		UpdateCardUI(useGayScale);
	}

	public virtual void UpdateMyGunAddOnCard(MasterData.WAS_GunAddOn addOnInfo, bool useGayScale = true)
	{
		// 보유한 애드온 아님
		_currentGunAddOnID = addOnInfo.gun_addon_master_id;
		var addOn = GetCurrentAddOn();
		// Unlike the uint overload, an add-on that is not owned returns here without redrawing, so
		// the card keeps its previous visuals.
		if (addOn == null)
		{
			IsMyCard = false;
			return;
		}

		// 보유한 애드온
		IsMyCard = true;
		masterAddOn = addOn.MasterData;

		UpdateCardUI(useGayScale);
	}

	public virtual void UpdateCardUI(bool useGayScale)
	{
		// The equipped mark is hidden first, so it shows only for an owned add-on that is
		// equipped.
		objectEquip.SetActive(false);

		if (IsMyCard)
		{
			var localAddOn = GetCurrentAddOn();

			labelLevel.gameObject.SetActive(true);
			labelLevel.text = localAddOn.gun_addon_level.ToString();

			EnableGauge(true);
			if (localAddOn.IsMaxLevel)
			{
				maxLevelSelector.Select(1);
				// At max level only the raw count is shown, with thousands grouping such as
				// "1,250", and the gauge value is left unchanged.
				labelProgress.text = localAddOn.gun_addon_count.ToString("N0");
			}
			else
			{
                maxLevelSelector.Select(0);
				// For example, 3 of 10 gives a fill of 0.3. The float cast keeps the division from
				// truncating to 0.
				progressCount.value = (float)localAddOn.gun_addon_count / localAddOn.gun_addon_max_count;
				labelProgress.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", localAddOn.gun_addon_count, localAddOn.gun_addon_max_count);
			}
			objectEquip.SetActive(localAddOn.IsEquipped);
		}
		else
		{
			labelLevel.gameObject.SetActive(false);
			EnableGauge(false);
		}

        // 보상 스팩테이블에서 가져옴
        var rewardInfo = MasterTable.Instance.GetMasterRewardInfo(20u, masterAddOn.ID);
        // With no reward info, the icon, grade and gray-scale are left as they were.
        if (rewardInfo == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Gun AddOn Card - Invalid reward Info : {0}", masterAddOn.ID);
            return;
        }

        textureIcon.mainTexture = rewardInfo.GetRewardIcon();
        grade.SetGrade(rewardInfo.RewardGrade);

        // When useGayScale is set, the icon and grade frame are greyed out exactly when the add-on
        // is not owned.
        if (useGayScale)
        {
            textureIcon.SetGrayScale(!IsMyCard);
            grade.Texture.SetGrayScale(!IsMyCard);
        }
    }

    public void EnableGauge(bool enable)
    {
        if (progressCount == null)
            return;

        progressCount.gameObject.SetActive(enable);
    }
}
