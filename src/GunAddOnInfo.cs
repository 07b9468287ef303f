/*
 * Detail panel for one add-on. Each Set method lazily builds the card and stat views and loads the
 * add-on into them; UpdateInfo then refreshes the name, grade, max-level label, level-up button,
 * indicator, equipped-gun panel and equip button from the card's state. The loaded card is the
 * state every handler reads, so SetGunAddInfo or SetGunAddOnID must run before OnEquipAddOn or
 * OnLevelUp. Server successes fan out RadioStation broadcasts, which come back to this panel
 * through GunAddOnUpdate.
 */
using UnityEngine;
using Singleton;

public class GunAddOnInfo : MonoBehaviour
{
    public GunAddOnCard prefabAddOnCard;
    public GunAddOnStatInfo prefabAddOnStat;

    public Transform pivotCard;
    public Transform pivotAddOnStat;
    public UILabel labelName;
    public SpriteGrade  gradeRibbon;
    public LabelGrade labelGrade;
    public LabelGrade   labelMaxLevel;
    public GunAddOnEquippedInfo addOnEquipInfo;
    public PrefabNewBuyButton   prefabLevelUpButton;
    public GameObject   objectEquipButton;
    public UILabel      labelEquip;
    public AddOnIndicator addOnIndicator;

    protected GunAddOnStatInfo _loadedAddOnStat = null;
    
    private GunAddOnCard _loadedCard = null;
    private GunAddOnEquipInfo _addOnGunEquipInfo = null;
    /// <summary>
    /// Recorded before the unequip packet is sent, so the success callback can broadcast an update
    /// for the gun the add-on came off.
    /// </summary>
    private uint _unequippedGunID = 0;

    void OnEnable()
    {
        // The button callbacks are rebound on each enable so they point at this panel; the null
        // check lets layouts without a level-up button use the class.
        if( prefabLevelUpButton != null )
        {
            prefabLevelUpButton.Instance.callBack = OnLevelUp;
            prefabLevelUpButton.Instance.callBackDisable = OnLevelUpDisable;
        }

        RadioStation.OnGunAddOnUpdate += GunAddOnUpdate;
        // A tutorial refresh reruns UpdateInfo with whatever card is already loaded.
        RadioStation.OnTutorialRefresh += UpdateInfo;
    }

    void OnDisable()
    {
        RadioStation.OnGunAddOnUpdate -= GunAddOnUpdate;
        RadioStation.OnTutorialRefresh -= UpdateInfo;
    }

    void GunAddOnUpdate( uint addOnID )
    {
        // With nothing loaded there is no card to match the broadcast ID against.
        if( _loadedCard == null || _loadedCard.masterAddOn == null )
        {
            return;
        }

        if( _loadedCard.masterAddOn.ID == addOnID )
        {
            // Redraws only when the broadcast ID matches the add-on this panel shows.
            SetGunAddInfo( addOnID, _loadedCard.IsMyCard );
        }
    }
    
    /// <summary>
    /// An override that skips this base implementation leaves the card or stat view null for the
    /// Set methods that call InitPrefab first.
    /// </summary>
    protected virtual void InitPrefab()
    {
        if( _loadedCard == null )
        {
            _loadedCard = PluginUtil.Instantiate<GunAddOnCard>( prefabAddOnCard, pivotCard );
        }
        
        if( _loadedAddOnStat == null )
        {
            _loadedAddOnStat = PluginUtil.Instantiate<GunAddOnStatInfo>( prefabAddOnStat, pivotAddOnStat );
        }

        // Clearing the slot context on every load makes OnEquipAddOn fall back to the gun-select
        // popup; SetAddOnEquippedGunID restores the context afterward.
        _addOnGunEquipInfo = null;
    }

    public void SetGunAddInfo( uint addOnID, bool isMyCard )
    {
        InitPrefab();

        _loadedCard.UpdateMyGunAddOnCard( addOnID, false );
        _loadedAddOnStat.UpdateGunAddOnStat( addOnID );

        UpdateInfo();
    }
    
    public void SetGunAddOnID( uint addOnID )
    {
        InitPrefab();

        // Unlike SetGunAddInfo, this path requires an owned add-on. If the add-on is not owned, it
        // logs an error and stops, leaving the previous display in place.
        MasterData.WAS_GunAddOn masterGunAddOn = Singleton<LocalUserData>.Instance.GetGunAddOn( addOnID );

        if( masterGunAddOn == null )
        {
            MafiaDebug.Debug.LogErrorFormat( "Invalid Add-On ID {0}", addOnID );
            return;
        }

        SLUD.CheckSavedNewDataAndRemove( DefsReward.RewardType.GUN_ADDON, addOnID );
        
        _loadedCard.UpdateMyGunAddOnCard( masterGunAddOn, true );
        _loadedAddOnStat.UpdateGunAddOnStat( addOnID );

        UpdateInfo();
    }
    
    public void SetAddOnEquippedGunID( GunAddOnEquipInfo addOnEquipInfo )
    {
        // Looks up which add-on occupies the given slot of the given gun and loads it. The equip
        // info is stored after loading because InitPrefab inside SetGunAddOnID clears it.
        uint addOnID = addOnEquipInfo.gunInfo.GetEquippedAddOnID( addOnEquipInfo.slotNumber );
        SetGunAddOnID( addOnID );
        _addOnGunEquipInfo = addOnEquipInfo;
    }

    void UpdateInfo()
    {
        // This guard also covers the tutorial-refresh path, which may fire before any add-on was
        // set.
        if( _loadedCard == null || _loadedCard.masterAddOn == null )
        {
            return;
        }

        labelName.text = _loadedCard.masterAddOn.GetAddOnName();

        if( gradeRibbon != null )
        {
            gradeRibbon.SetGrade( _loadedCard.masterAddOn.Rarity_TGunAddonRarity_ID );
        }

        labelGrade.SetLabel( _loadedCard.masterAddOn.MasterRarity.GetRarityName(), _loadedCard.masterAddOn.Rarity_TGunAddonRarity_ID );

        if( null != labelMaxLevel )
        {
            labelMaxLevel.gameObject.SetActive( _loadedCard.IsMaxLevel );

            labelMaxLevel.SetGrade( _loadedCard.masterAddOn.Rarity_TGunAddonRarity_ID );
        }

        if( _loadedCard.IsMyCard )
        {
            if( prefabLevelUpButton != null )
            {
                // Shown only below max level; IsEnabled follows the owned add-on's IsUpgradeable
                // flag.
                prefabLevelUpButton.gameObject.SetActive( !_loadedCard.IsMaxLevel );
                prefabLevelUpButton.Instance.SetGold( _loadedCard.masterAddOn.LevelUpGold );
                prefabLevelUpButton.Instance.IsEnabled = _loadedCard.GetCurrentAddOn().IsUpgradeable;
            }

            if( addOnIndicator != null )
            {
                addOnIndicator.UpdateIndicator( _loadedCard.masterAddOn.ID, true );
            }
        }
        else
        {
            if( prefabLevelUpButton != null )
            {
                prefabLevelUpButton.gameObject.SetActive( false );
            }
        }

        if( addOnEquipInfo != null )
        {
            // The equipped-gun panel hides itself for add-ons the user does not own.
            addOnEquipInfo.UpdateAddOnEquip( _loadedCard );
        }

        if( _loadedCard.IsMyCard )
        {
            if( null != objectEquipButton )
            {
                objectEquipButton.SetActive( true );
            }
            
            // One button both equips and unequips: its label follows whether the add-on is
            // currently equipped, and OnEquipAddOn branches on the same flag.
            if( _loadedCard.GetCurrentAddOn().IsEquipped )
            {
                labelEquip.text = Localization.Get( "Label_UnEquip" );
            }
            else
            {
                labelEquip.text = Localization.Get( "Label_Equip" );
            }
        }
        else
        {
            if( null != objectEquipButton )
            {
                objectEquipButton.SetActive( false );
            }
        }
    }

    public void OnEquipAddOn()
    {
        if( !_loadedCard.IsMyCard )
            return;

        // There are three cases. An equipped add-on is removed by packet. With no slot context,
        // the user first picks a gun. With a slot context from SetAddOnEquippedGunID, the slot's
        // add-on picker opens.
        if( _loadedCard.GetCurrentAddOn().IsEquipped )
        {
            //장착해제
            SendUnEquipAddOn();
        }
        else if( _addOnGunEquipInfo == null )
        {
            PopupManager.Open<GunSelectPopup>( new GunSelectPopupData( GUN_SELECT_POPUP_TYPE.SELECT_GUN_ADD_ON, 
                                                                       _loadedCard.masterAddOn, 
                                                                       OpenAddOnEquipPopup,
                                                                       false )
                                                                         , null
                                                                         , null
                                                                         , true );
        }
        else
        {
            PopupManager.Open<GunAddOnSelectPopup>( _addOnGunEquipInfo, null, null, true );
        }
    }

    private void OpenAddOnEquipPopup( System.Collections.Generic.List<GunSelectInfo> selectList )
    {
        // Only the first gun in the selection is used; indexing an empty list would throw.
        PopupManager.Open<GunAddOnEquipPopup>( new GunAddOnEquipPopupData( selectList[0].gun_master_id, _loadedCard.masterAddOn ), null, null, true );
    }

    void OnLevelUpDisable()
    {
        SimpleInfoPopup.ShowSimpleInfo( Localization.Get( "Label_Simple_Info_Msg_Addon_Level_Up" ), SimpleInfoPopupData.SimpleInfoType.Warning );
    }

    public void OnLevelUp()
    {
        SendGunAddOnLevelUp();
    }

    #region Protocol
    void SendUnEquipAddOn()
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator( true );

        // Relies on the add-on being equipped, which OnEquipAddOn checked; the gun and the slot
        // number identify what to remove.
        MasterData.WAS_GunInfo wasGunInfo = Singleton<LocalUserData>.Instance.GetAddOnEquippedGun( _loadedCard.masterAddOn.ID );
        _unequippedGunID = wasGunInfo.gun_master_id;

        WAS_UNEQUIP_GUN_ADDON packet = new WAS_UNEQUIP_GUN_ADDON();
        packet.reqData.gun_master_id = _unequippedGunID;
        packet.reqData.gun_addon_slot_number = wasGunInfo.GetEquippedAddOnSlotNumber( _loadedCard.masterAddOn.ID );

        // On success, broadcasts refresh user data, this add-on, the gun it left and attack power.
        // The gun info popup's add-on tab is then refreshed if that popup is open, and the add-on
        // info popup is closed.
        packet.resWasDataSuccessFn += ( (WASPacketBase _packet) =>
        {
            RadioStation.UserDataUpdated();
            RadioStation.GunAddOnUpdate( _loadedCard.masterAddOn.ID );
            RadioStation.SpecifiedGunUpdate( _unequippedGunID );
            RadioStation.MyATKChanged();
            
            if( PopupManager.IsOpendPopup<GunInfoPopup>() )
            {
                PopupManager.UpdateData<GunInfoPopup>( GunInfoPopupTab.AddonTab, null );
            }

            PopupManager.Close<GunAddOnInfoPopup>();

            SimpleInfoPopup.ShowSimpleInfo( Localization.Get( "Label_Add_On_UnEquipped" ), SimpleInfoPopupData.SimpleInfoType.Info );
        } );
        
        packet.Send( true );
    }
    
    void SendGunAddOnLevelUp()
    {
        // Fetched before sending so the success callback can refresh the gun carrying this add-on;
        // it is null when the add-on is unequipped, which is checked below.
        MasterData.WAS_GunInfo gun =  Singleton<LocalUserData>.Instance.GetAddOnEquippedGun( _loadedCard.masterAddOn.ID );

        WAS_LEVEL_UP_GUN_ADDON packet = new WAS_LEVEL_UP_GUN_ADDON();
        packet.reqData.gun_addon_master_id = _loadedCard.masterAddOn.ID;

        packet.resWasDataSuccessFn += ( ( WASPacketBase _packet ) =>
        {
            RadioStation.UserDataUpdated();
            RadioStation.GunAddOnUpdate( _loadedCard.masterAddOn.ID );
            
            if( gun != null )
            {
                RadioStation.SpecifiedGunUpdate( gun.gun_master_id );
            }

            RadioStation.MyATKChanged();

            // The loading indicator is turned on before the level-up popup opens and turned off in
            // the callback passed to it.
            Singleton<CEO>.Instance.ShowLoadingIndicator( true );

            PopupManager.Open<GunAddOnLevelUpPopup>( _loadedCard.masterAddOn.ID, 
                                                     ( PopupBase x ) => { Singleton<CEO>.Instance.ShowLoadingIndicator( false ); }, 
                                                     null, 
                                                     true );
            
        } );
        
        packet.Send( true );
    }
    #endregion
}
