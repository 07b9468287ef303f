/*
 * Grid cell for picking how many copies of one gun add-on to donate. It instantiates an add-on
 * card once, grays it out when the family point gauge or the owned count rules out one more copy,
 * and shows the chosen count with a minus button. Plus and minus respond to taps and to
 * press-and-hold repeats, and every change in the count is reported to the owning add-on list.
 */
using UnityEngine;
using MAFIA.Family;
using Singleton;

public class GunAddOnCellForDonation : GridCellBase
{
    public GunAddOnCard prefabAddOnCard;
    public DonationAddonList addonList;
    public UILabel donationCountLabel;
    public GameObject minusButton;
    public GameObject selected;

    /// <summary>
    /// Number of copies picked; changed only by the select and deselect methods below.
    /// </summary>
    [HideInInspector]
    public uint donationCount = 0;

    GunAddOnCellForDonationData _cellData;
    GunAddOnCard _loadedCard;
    bool _pressenable = true;

    public uint FamilyPoint
    {
        get
        {
            if(null != _cellData)
            {
                return GetFamilyPoint(_cellData.addonRarity);
            }
            return 0;
        }
    }

    /// <summary>
    /// Rarity 1, 2 and 3 read the common, rare and epic add-on point values; any other rarity is
    /// worth 0.
    /// </summary>
    public static uint GetFamilyPoint(uint rarity)
    {
        switch(rarity)
        {
            case 1: return Singleton.Singleton<GlobalValue>.Instance.family_point_common_gun_addon;
            case 2: return Singleton.Singleton<GlobalValue>.Instance.family_point_rare_gun_addon;
            case 3: return Singleton.Singleton<GlobalValue>.Instance.family_point_epic_gun_addon;
        }
        return 0;
    }

    public uint AddonID
    {
        get
        {
            if(null != _cellData)
            {
                return _cellData.addOnInfo.gun_addon_master_id;
            }
            return 0;
        }
    }

    protected override void UpdateCellData(object data)
    {
        _cellData = data as GunAddOnCellForDonationData;
        if(null == _loadedCard)
        {
            // Created once under this cell and reused when the cell gets new data.
            _loadedCard = PluginUtil.Instantiate(prefabAddOnCard, transform);
        }
        UpdateCell(_cellData);
    }

    public void UpdateCell(GunAddOnCellForDonationData data)
    {
        _loadedCard.UpdateMyGunAddOnCard(data.addOnInfo.gun_addon_master_id, true);
        // Drawn in color only when the gauge accepts this add-on's points and one more copy may be
        // picked.
        if(addonList.familyPointGauge.IsAbleToDonation(FamilyPoint) && _IsAbleToDonation(donationCount) == DonationAvailableType.Donationable)
        {
            _loadedCard.textureIcon.SetGrayScale(false);
            _loadedCard.grade.Texture.SetGrayScale(false);
        }
        else
        {
            _loadedCard.textureIcon.SetGrayScale(true);
            _loadedCard.grade.Texture.SetGrayScale(true);
        }
        if(0 < donationCount)
        {
            donationCountLabel.gameObject.SetActive(true);
            donationCountLabel.text = donationCount.ToString();
            minusButton.gameObject.SetActive(true);
            selected.SetActive(true);
        }
        else
        {
            donationCountLabel.gameObject.SetActive(false);
            minusButton.gameObject.SetActive(false);
            selected.SetActive(false);
        }
    }

    DonationAvailableType _IsAbleToDonation(uint donatedCount)
    {
        if(null == _cellData)
        {
            return DonationAvailableType.None;
        }
        // Uses the donationCount field. A level 1 add-on keeps its last copy: with 3 owned and 2
        // picked, 2 + 1 == 3 gives LeastOwned. This check runs before the count limit, so it takes
        // precedence.
        if(_cellData.addOnInfo.gun_addon_level == 1 && donationCount + 1 == _cellData.addOnInfo.gun_addon_count)
        {
            return DonationAvailableType.LeastOwned;
        }
        // At any other level every copy may go: with 3 owned, all 3 can be picked and a fourth is
        // refused.
        if(_cellData.addOnInfo.gun_addon_count <= donationCount)
        {
            return DonationAvailableType.LackOfGunCount;
        }
        return DonationAvailableType.Donationable;
    }

    public void OnSelectCell()
    {
        var isAbleTodonation = _IsAbleToDonation(donationCount);
        var isEnoughPoint = addonList.familyPointGauge.IsAbleToDonation(FamilyPoint);
        if(isAbleTodonation == DonationAvailableType.Donationable && isEnoughPoint)
        {
            ++donationCount;
            addonList.SetDonationInfo(this);
        }
        else
        {
            // A blocked step stops the hold repeat, so the warning appears once rather than every
            // 0.1 seconds.
            if(IsInvoking())
            {
                CancelInvoke("OnSelectCell");
            }
            // A point shortfall is reported ahead of any count problem.
            if(isEnoughPoint == false)
            {
                SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_full_familyDonation"), SimpleInfoPopupData.SimpleInfoType.Warning);
            }
            else if(isAbleTodonation == DonationAvailableType.LackOfGunCount)
            {
                SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_LackOfGun"), SimpleInfoPopupData.SimpleInfoType.Warning);
            }
            else if(isAbleTodonation == DonationAvailableType.LeastOwned)
            {
                SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_LeastOwned"), SimpleInfoPopupData.SimpleInfoType.Warning);
            }
        }
    }

    public void OnPressSelectedCell()
    {
        // Holding repeats the plus step after 0.5 seconds and then every 0.1 seconds until release
        // or drag.
        InvokeRepeating("OnSelectCell", 0.5f, 0.1f);
    }

    public void OnReleseSelectedCell()
    {
        CancelInvoke("OnSelectCell");
    }

    public void OnDiselectCell()
    {
        if(0 < donationCount)
        {
            --donationCount;
            addonList.SetDonationInfo(this);
        }
        else if(IsInvoking())
        {
            // At zero the minus repeat is stopped instead of continuing.
            CancelInvoke("OnDiselectCell");
        }
    }

    public void OnDragStart()
    {
        _pressenable = false;
        // Starting a drag cancels the plus repeat, so scrolling does not keep adding copies.
        CancelInvoke("OnSelectCell");
    }

    public void OnDragEnd()
    {
        _pressenable = true;
    }

    public void OnPressDiselectedCell()
    {
        InvokeRepeating("OnDiselectCell", 0.5f, 0.1f);
    }

    public void OnReleseDiselectedCell()
    {
        CancelInvoke("OnDiselectCell");
    }
}

public class GunAddOnCellForDonationData
{
    public MasterData.WAS_GunAddOn addOnInfo;
    public uint addonRarity;

    public GunAddOnCellForDonationData(MasterData.WAS_GunAddOn info, uint rarity)
    {
        addOnInfo = info;
        addonRarity = rarity;
    }
}
