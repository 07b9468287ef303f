/*
 * Grid cell for picking how many copies of one owned gun to donate, working like the add-on cell
 * but with guns as data. It instantiates a gun icon once, then reloads its image and grays it out
 * when the family point gauge or the owned count rules out one more copy. It also shows the picked
 * count with a minus button. Plus and minus work by tap and by press-and-hold repeat, and each
 * change is reported to the owning gun list.
 */
using UnityEngine;
using MAFIA.Family;
using Singleton;

public class GunCellForDonation : GridCellBase
{
    public DonationGunList gunList;
    public GunIcon prefab;
    public UILabel donationCountLabel;
    public GameObject minusButton;
    public GameObject selected;

    /// <summary>
    /// Copies picked; hidden from the inspector and changed only by the select and deselect
    /// methods.
    /// </summary>
    [HideInInspector]
    public uint donationCount = 0;

    MasterData.WAS_GunInfo _cellData;
    GunIcon _loadedPrefab;
    /// <summary>
    /// Cleared while a drag is in progress, so a press then does not start the plus repeat.
    /// </summary>
    bool _pressenable = true;

    public uint FamilyPoint
    {
        get
        {
            if(null != _cellData)
            {
                return GetFamilyPoint(_cellData.GunGrade);
            }
            return 0;
        }
    }

    /// <summary>
    /// Common, Rare and Epic read their gun point values from the global values; any other grade is
    /// worth 0.
    /// </summary>
    public static uint GetFamilyPoint(GunGrade grade)
    {
        switch(grade)
        {
            case GunGrade.Common: return Singleton.Singleton<GlobalValue>.Instance.family_point_common_gun;
            case GunGrade.Rare: return Singleton.Singleton<GlobalValue>.Instance.family_point_rare_gun;
            case GunGrade.Epic: return Singleton.Singleton<GlobalValue>.Instance.family_point_epic_gun;
        }
        return 0;
    }

    public uint GunID
    {
        get
        {
            if(null != _cellData)
            {
                return _cellData.gun_master_id;
            }
            return 0;
        }
    }

    protected override void UpdateCellData(object data)
    {
        _cellData = data as MasterData.WAS_GunInfo;
        if(null == _loadedPrefab)
        {
            _loadedPrefab = PluginUtil.Instantiate(prefab, transform);
        }
        // The icon is filled first, and its gun image is then set again in either branch below;
        // the branches differ only in gray scale.
        _loadedPrefab.UpdateGunIcon(_cellData, GunIcon.GunSlotCheckType.None);
        // Shown in color only when the gauge accepts this gun's points and one more copy may be
        // picked.
        if(gunList.familyPointGauge.IsAbleToDonation(FamilyPoint) && _IsAbleToDonation(donationCount) == DonationAvailableType.Donationable)
        {
            _loadedPrefab.textureGunImage.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(_cellData.MasterGun.Icon_AssetBundleName, _cellData.MasterGun.Icon, LoadedAssetType.GunBase);
            _loadedPrefab.textureGunImage.SetGrayScale(false);
            _loadedPrefab.spriteCompanyIcon.GrayScale(false);
            _loadedPrefab.gunSpriteGradeBackGround.Sprite.GrayScale(false);
            _loadedPrefab.gunLabelGradeGunName.SetDisable(false);
        }
        else
        {
            _loadedPrefab.textureGunImage.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(_cellData.MasterGun.Icon_AssetBundleName, _cellData.MasterGun.Icon, LoadedAssetType.GunBase);
            _loadedPrefab.textureGunImage.SetGrayScale(true);
            _loadedPrefab.spriteCompanyIcon.GrayScale(true);
            _loadedPrefab.gunSpriteGradeBackGround.Sprite.GrayScale(true);
            _loadedPrefab.gunLabelGradeGunName.SetDisable(true);
        }
        if(0 < donationCount)
        {
            donationCountLabel.gameObject.SetActive(true);
            donationCountLabel.text = donationCount.ToString();
            minusButton.SetActive(true);
            selected.SetActive(true);
        }
        else
        {
            donationCountLabel.gameObject.SetActive(false);
            minusButton.SetActive(false);
            selected.SetActive(false);
        }
    }

    DonationAvailableType _IsAbleToDonation(uint donatedCount)
    {
        if(null == _cellData)
        {
            return DonationAvailableType.None;
        }
        // A level 1 gun keeps its last copy: owning 2 with 1 picked gives 1 + 1 == 2, so
        // LeastOwned.
        if(_cellData.gun_level == 1 && donationCount + 1 == _cellData.gun_count)
        {
            return DonationAvailableType.LeastOwned;
        }
        // At other levels every copy may go; owning 2, the third pick is refused.
        if(_cellData.gun_count <= donationCount)
        {
            return DonationAvailableType.LackOfGunCount;
        }
        return DonationAvailableType.Donationable;
    }


    public void OnSelectCell()
    {
        var isAbleTodonation = _IsAbleToDonation(donationCount);
        var isEnoughPoint = gunList.familyPointGauge.IsAbleToDonation(FamilyPoint);
        if(isAbleTodonation == DonationAvailableType.Donationable && isEnoughPoint)
        {
            ++donationCount;
            gunList.SetDonationInfo(this);
        }
        else
        {
            // Stops the hold repeat once a step is blocked, so the warning shows once.
            if(IsInvoking())
            {
                CancelInvoke("OnSelectCell");
            }
            // A point shortfall is reported before any count problem.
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
        // While dragging no repeat starts; otherwise the first repeated step comes after 0.5
        // seconds and then every 0.1 seconds.
        if(_pressenable)
        {
            InvokeRepeating("OnSelectCell", 0.5f, 0.1f);
        }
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
            gunList.SetDonationInfo(this);
        }
        else if(IsInvoking())
        {
            // At zero the minus repeat stops itself.
            CancelInvoke("OnDiselectCell");
        }
    }

    public void OnDragStart()
    {
        // A drag also cancels a repeat that has already started.
        _pressenable = false;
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
