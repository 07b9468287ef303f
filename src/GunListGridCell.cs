/*
 * Draws one cell of a gun grid and handles clicks on it. UpdateCellData takes a
 * GunListGridCellData, creates the icon prefab once per cell, and then picks one of three layouts.
 * An unowned, non-simple gun gets a greyed card with league-lock info. A simple cell gets an icon
 * built from master data alone. An owned gun gets a full icon with its equip context. OnClickCell
 * sends the cell to the selection handler or opens an info popup. It then clears the select marker
 * on every sibling, sets its own, drops the saved new-gun flag and broadcasts the gun's company
 * ID.
 */
using UnityEngine;
using System;

public class GunListGridCell : GridCellBase
{
    public GunIcon prefab;
    public GunIcon simplePrefab;
    public GameObject objectSelect;
    public GameObject objectLock;
    public GameObject objectLeagueLock;
    public GameObject objectLeagueUnLock;
    public UITexture textureGrayIcon;
    public UILabel labelLock;
    public UISprite spriteLeagueIcon;

    public UISprite spriteBG;
    public GunIndicator_List gunIndicator;

    [HideInInspector] public string spriteNameNormal;
    [HideInInspector] public string spriteNameRare;
    [HideInInspector] public string spriteNameEpic;
    
    /// <summary>
    /// Made on the first bind and reused after that, so whether this cell holds simplePrefab or
    /// prefab is fixed by the isSimple value of the first data bound to it.
    /// </summary>
    protected GunIcon _loadedPrefab = null;
    private GunListGridCellData _cellData = null;

    protected override void UpdateCellData(object data)
    {
        // Hides the selection marker on every rebind, so a reused cell does not keep the highlight
        // from the gun it showed before.
        ClearSelect();

        _cellData = data as GunListGridCellData;
        if (_loadedPrefab == null)
        {
            // simplePrefab is optional; without it, simple cells get the full prefab as well.
            if (_cellData.isSimple && null != simplePrefab)
            {
                _loadedPrefab = PluginUtil.Instantiate(simplePrefab, transform);
            }
            else
            {
                _loadedPrefab = PluginUtil.Instantiate(prefab, transform);
            }
        }

        // Names the GameObject after the gun: gun_name from the owned record when there is one,
        // otherwise the master LocalName.
        if (_cellData.gunInfo != null)
            name = _cellData.gunInfo.gun_name;
        else
            name = _cellData.masterGunInfo.LocalName;

        // 잠금 체크.
        if (_cellData.gunInfo == null && ! _cellData.isSimple)
        {
            // Locked layout: the real icon is hidden and textureGrayIcon stands in for it. Simple
            // cells never reach this branch, even for guns the player does not own.
            _loadedPrefab.gameObject.SetActive(false);
            if (objectLock != null)
            {
                objectLock.SetActive(true);
            }

            // The league that unlocks this gun; its name and icon are shown only while that league
            // is still locked for the player.
            MasterData.MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(_cellData.masterGunInfo.UnlockLeague);
            
            MasterData.MasterGunRarity masterRartity = MasterTable.Instance.GetMasterGunRarity(_cellData.masterGunInfo.Rarity_TGunRarity_ID);
            // Picks the background sprite by rarity grade; any grade other than these three leaves
            // spriteName as the last bind set it.
            switch (masterRartity.Grade)
            {
                case GunGrade.Common: spriteBG.spriteName = spriteNameNormal; break;
                case GunGrade.Rare: spriteBG.spriteName = spriteNameRare; break;
                case GunGrade.Epic: spriteBG.spriteName = spriteNameEpic; break;
            }

            // The two league markers are always toggled as a pair, so exactly one of them is
            // visible.
            if (Singleton<LocalUserData>.Instance.CheckLeagueUnlock(_cellData.masterGunInfo.UnlockLeague) == false)
            {
                objectLeagueLock.SetActive(true);
                objectLeagueUnLock.SetActive(false);

                labelLock.text = masterLeagueInfo.LocalLeagueName;
                spriteLeagueIcon.spriteName = masterLeagueInfo.Icon;
            }
            else
            {
                objectLeagueLock.SetActive(false);
                objectLeagueUnLock.SetActive(true);
            }

            // Loads the gun icon from its asset bundle and shows it in greyscale.
            textureGrayIcon.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(_cellData.masterGunInfo.Icon_AssetBundleName, _cellData.masterGunInfo.Icon, LoadedAssetType.Unknown);
            textureGrayIcon.SetGrayScale(true);
        }
        else if(_cellData.isSimple)
        {
            if (objectLock != null)
            {
                objectLock.SetActive(false);
            }
            _loadedPrefab.gameObject.SetActive(true);
            
            _loadedPrefab.UpdateGunIcon(_cellData.masterGunInfo);
        }
        else
        {
            // 잠금 해제
            if (objectLock != null)
            {
                objectLock.SetActive(false);
            }
            _loadedPrefab.gameObject.SetActive(true);

            // A nonzero sponsor_idx shows the gun as a sponsor's equipment; 0 shows it as the
            // player's own.
            _loadedPrefab.UpdateGunIcon(_cellData.gunInfo, 
                _cellData.sponsor_idx != 0 ? GunIcon.GunSlotCheckType.SponsorEquip : GunIcon.GunSlotCheckType.MyEquip ,
                _cellData.sponsor_idx);
        }

        // For Indicator.
        if (gunIndicator != null)
        {
            // Runs after every branch, so the indicator is refreshed on each bind.
            gunIndicator.UpdateIndicator(_cellData.masterGunInfo.GunID);
        }
    }

    /// <summary>
    /// Virtual; GunListGridSelectCell overrides it and replaces all of this behaviour.
    /// </summary>
    public virtual void OnClickCell()
    {  
        // Owned guns go to the selection handler; unowned guns open GunInfoPopup straight away.
        if (_cellData.gunInfo != null)
            _cellData.gunSelect.OnObjectSelected(this);
        else if (_cellData.masterGunInfo != null)
        {
            // 잠금 상태의 총기라면 바로 팝업을 보여준다.
            PopupManager.Open<GunInfoPopup>(new GunInfoPopupData(_cellData.masterGunInfo.GunID));
        }

        // Clear Other Select.
        int childCount = transform.parent.childCount;
        // The loop also reaches this cell, so its own marker is cleared here and only then set
        // again below; reversing the order would leave no cell selected.
        for (int iLoop = 0; iLoop < childCount; ++iLoop)
        {
            Transform child = transform.parent.GetChild(iLoop);
            child.SendMessage("ClearSelect", SendMessageOptions.DontRequireReceiver);
        }

        if (objectSelect != null)
        {
            objectSelect.SetActive(true);
        }

        // Marks this gun as seen in saved data.
        UpdateSaveGunData(_cellData.masterGunInfo.GunID);

        // Sends the gun's company ID to callbacks registered under this key.
        RadioStation.ExecCallback("GunCompanyGunAlram", _cellData.masterGunInfo.Company_TGunCompany_ID);
    }

    private void UpdateSaveGunData(uint gunID)
    {
        // Once the saved entry is removed, the callback refreshes the indicator so the new-gun
        // mark goes away.
        SLUD.RemoveSavedNewGunData(gunID, ()=>{
            if (gunIndicator != null)
            {
                gunIndicator.UpdateIndicator(gunID);
            }
        });
    }
    
    /// <summary>
    /// Private, but sibling cells call it by name through SendMessage, so renaming it would quietly
    /// stop selection clearing.
    /// </summary>
    private void ClearSelect()
    {
        if (objectSelect != null)
        {
            objectSelect.SetActive(false);
        }
    }
    
    public GunIcon GetGunIcon()
    {
        return _loadedPrefab;
    }

    /// <summary>
    /// Null for guns the player does not own.
    /// </summary>
    public MasterData.WAS_GunInfo GetGunInfo()
    {
        return _cellData.gunInfo;
    }
}


public class GunListGridCellData
{
    public MasterData.MasterGunInfo masterGunInfo;
    public MasterData.WAS_GunInfo gunInfo;
    public DefsInterface.ISelectObject<GunListGridCell> gunSelect;
    public bool checkNew;
    public UInt32 sponsor_idx;
    public bool isSimple;

    /// <summary>
    /// Builds from a server record: masterGunInfo comes from info.MasterGun, the cell is never
    /// simple and checkNew is false.
    /// </summary>
    public GunListGridCellData(MasterData.WAS_GunInfo info, DefsInterface.ISelectObject<GunListGridCell> select, UInt32 sponsorIdx = 0)
    {
        gunInfo = info;
        masterGunInfo = info.MasterGun;
        gunSelect = select;
        checkNew = false;
        isSimple = false;
        sponsor_idx = sponsorIdx;
    }

    /// <summary>
    /// Builds from master data: gunInfo is looked up by GunID in LocalUserData. UpdateCellData
    /// treats a null result as locked. sponsor_idx keeps its default of 0.
    /// </summary>
    public GunListGridCellData(MasterData.MasterGunInfo masterInfo, DefsInterface.ISelectObject<GunListGridCell> select, bool _isSimple = false)
    {
        masterGunInfo = masterInfo;
        gunInfo = Singleton<LocalUserData>.Instance.GetGunInfo(masterGunInfo.GunID);
        gunSelect = select;
        checkNew = true;
        isSimple = _isSimple;
    }
};
