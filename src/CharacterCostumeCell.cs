/*
 * Shows one costume in the costume grid and handles buying, equipping and previewing it. When the
 * grid hands the cell its data, UpdateCostumeState works out whether the costume is hidden, locked
 * by league, buyable, owned or worn. UpdateCostumeCell then draws the icon, the name and the buy
 * or equip button that matches that state. While the cell is enabled, both methods run again, in
 * that order, whenever RadioStation raises its costume update. Selecting the cell redraws the
 * whole grid, previews the costume on the character and clears its new marker; buying and
 * equipping send server packets whose success handlers broadcast the change back to every cell.
 */
using UnityEngine;
using Singleton;

public class CharacterCostumeCell : GridCellBase
{
    public UITexture textureCostumeIcon;

    public UILabel labelName;

    public MafiaNewBuyButton buyButton;

    public UIButton equipButton;

    public GameObject objectEquip;

    public GameObject objectSelect;

    public GameObject objectLock;

    public GameObject objectNew;

    public CharacterCostumeState costumeState;

    public CharacterCostume characterCostume;

    private CharacterCostumeCellData cellData;

    private DefsCostume.COSTUME_STATE currentCostumeState;

    private CharacterCostumeGrid costumeGrid;

    /// <summary>
    /// Set when the costume is hidden from the shop; UpdateCostumeCell then skips drawing.
    /// </summary>
    private bool hide = false;

    /// <summary>
    /// Stops a second purchase from being sent while one is in progress; it is cleared when new
    /// data arrives or when the confirmation popup's second callback runs.
    /// </summary>
    private bool buyClicked = false;

    private void Awake()
    {
        base.Awake();

        // The buy button goes through SendBuyCostume rather than BuyCostume, so every purchase
        // passes the double-click guard.
        buyButton.callBack = (System.Action)this.SendBuyCostume;
    }
    
    private void OnEnable()
    {
        // The order of subscription matters: UpdateCostumeCell reads the state and hide flag that
        // UpdateCostumeState has just set.
        RadioStation.OnCostumeUpdate += UpdateCostumeState;
        RadioStation.OnCostumeUpdate += UpdateCostumeCell;
    }

    private void OnDisable()
    {
        RadioStation.OnCostumeUpdate -= UpdateCostumeState;
        RadioStation.OnCostumeUpdate -= UpdateCostumeCell;
    }

    protected override void UpdateCellData(object data)
    {
        this.cellData = data as CharacterCostumeCellData;
        this.costumeGrid = this.grid as CharacterCostumeGrid;

        // New data means a different or refreshed costume, so an earlier purchase attempt must no
        // longer block the button.
        this.buyClicked = false;

        this.UpdateCostumeState();
        this.UpdateCostumeCell();
    }

    public void UpdateCostumeCell()
    {
        // A hidden cell has already been deactivated by UpdateCostumeState and has nothing to
        // draw.
        if (this.hide == true)
        {
            return;
        }

        this.textureCostumeIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.COSTUME, this.cellData.costumeInfo.MasterData.ID);
        this.labelName.text = Localization.Get(this.cellData.costumeInfo.MasterData.Name);

        // Everything is switched off first and only the parts for the current state are turned
        // back on; the grid relies on this reset of objectSelect to keep a single selected cell.
        this.objectSelect.SetActive(false);
        this.equipButton.gameObject.SetActive(false);
        this.buyButton.gameObject.SetActive(false);

        // A buyable costume shows the buy button with its price and an owned one shows the equip
        // button; a worn or league-locked costume shows neither.
        switch (this.currentCostumeState)
        {
            case DefsCostume.COSTUME_STATE.UnLocked:
                this.buyButton.gameObject.SetActive(true);
                this.buyButton.SetPrice((DefsShop.CURRENCY_TYPE)cellData.costumeInfo.PriceType, (uint)cellData.costumeInfo.Price);
                break;
            case DefsCostume.COSTUME_STATE.Purchased:
                this.equipButton.gameObject.SetActive(true);
                this.equipButton.isEnabled = true;
                break;
            case DefsCostume.COSTUME_STATE.Equipped:
                break;
        }

        // The equipped mark comes from the character's saved head or body costume, not from
        // currentCostumeState.
        if (this.IsEquippedCostume() == true)
        {
            this.objectEquip.SetActive(true);
        }
        else
        {
            this.objectEquip.SetActive(false);
        }

        this.objectNew.SetActive(this.characterCostume.IsNewCustume(this.cellData.costumeInfo.ID_TCostume_ID));
    }

    private void UpdateCostumeState()
    {
        // A local record means the player owns the costume; without one, the costume is hidden,
        // buyable or still locked behind a league.
        var localCostumeInfo = Singleton<LocalUserData>.Instance.GetCostumeInfoByCostumeID(this.cellData.costumeInfo.ID_TCostume_ID);

        this.hide = false;

        if (localCostumeInfo == null)
        {
            if (this.cellData.costumeInfo.IsHide == true)
            {
                // Deactivating the object also runs OnDisable, so this cell stops listening for
                // costume updates until it is enabled again.
                this.gameObject.SetActive(false);
                hide = true;
                return;
            }

            if (Singleton<LocalUserData>.Instance.CheckLeagueUnlock(this.cellData.costumeInfo.UnlockLeague) == true)
            {
                this.currentCostumeState = DefsCostume.COSTUME_STATE.UnLocked;
            }
            else
            {
                this.currentCostumeState = DefsCostume.COSTUME_STATE.LockedByLeague;
            }
        }
        else
        {
            if (localCostumeInfo.IsEquipedGun() == true)
            {
                this.currentCostumeState = DefsCostume.COSTUME_STATE.Equipped;
            }
            else
            {
                this.currentCostumeState = DefsCostume.COSTUME_STATE.Purchased;
            }
        }

        // Only league-locked costumes get a grey icon and the lock overlay; every other state
        // clears both, because cells are reused for different costumes.
        if (this.currentCostumeState == DefsCostume.COSTUME_STATE.LockedByLeague)
        {
            this.textureCostumeIcon.SetGrayScale(true);
            this.objectLock.SetActive(true);
        }
        else
        {
            this.textureCostumeIcon.SetGrayScale(false);
            this.objectLock.SetActive(false);
        }

        // Turns back on a cell that may have been hidden for an earlier costume.
        this.gameObject.SetActive(true);

        this.costumeState.UpdateCostumeState(this.currentCostumeState, this.cellData.costumeInfo);
    }

    /// <summary>
    /// Compares the shop costume ID with the character's saved head or body slot; any costume type
    /// other than Head is checked against the body slot.
    /// </summary>
    public bool IsEquippedCostume()
    {
        if (this.cellData.costumeInfo.MasterData.CostumeType == DefsCostume.COSTUME_AVATA_TYPE.Head)
        {
            if (Singleton<LocalUserData>.Instance.GetCharacterInfo(this.cellData.costumeInfo.MasterData.CharacterID_TCharacter_CharacterID).head_costume_master_id == cellData.costumeInfo.ID)
            {
                return true;
            }
        }
        else
        {
            if (Singleton<LocalUserData>.Instance.GetCharacterInfo(this.cellData.costumeInfo.MasterData.CharacterID_TCharacter_CharacterID).body_costume_master_id == cellData.costumeInfo.ID)
            {
                return true;
            }
        }

        return false;
    }

    public override void ProcessGridCellEvent(GridCellEvent gridEvent)
    {
        switch (gridEvent)
        {
            case GridCellEvent.Select:
                this.OnSelectCell();
                break;
        }
    }

    private void _ChangeCharacterStandCostume()
    {
        this.characterCostume.SelectCostume(this.cellData.costumeInfo.ID_TCostume_ID, this.cellData.costumeInfo.MasterData.CostumeType);
    }

    /// <summary>
    /// UpdateInfo redraws every cell, which turns off all selection marks, so this cell sets its
    /// own mark afterwards and ends up as the only selected cell.
    /// </summary>
    public void OnSelectCell()
    {
        if (this.costumeGrid != null)
        {
            this.costumeGrid.UpdateInfo();
        }

        _ChangeCharacterStandCostume();

        this.objectSelect.SetActive(true);

        // A visible new marker stands for a saved new-costume entry, so the first selection clears
        // both.
        if (this.objectNew.activeSelf == true)
        {
            this.characterCostume.RemoveNewCostume(this.cellData.costumeInfo.ID_TCostume_ID);
            this.objectNew.SetActive(false);
        }
    }

    /// <summary>
    /// A free costume is bought at once with no confirmation, and in that case buyClicked stays set
    /// until the cell gets new data.
    /// </summary>
    public void SendBuyCostume()
    {
        if (buyClicked == true)
        {
            return;
        }

        this.buyClicked = true;

        if (this.buyButton.Price == 0)
        {
            BuyCostume();
            return;
        }

        // The popup runs BuyCostume when the player confirms; of the two callbacks, the first
        // hides the loading indicator and the second clears buyClicked so the button can be used
        // again.
        PopupManager.Open<InfoPopup>(InfoPopupData.MakePurchaseInfo((DefsShop.CURRENCY_TYPE)cellData.costumeInfo.PriceType, this.buyButton.Price, this.labelName.text, BuyCostume),
            delegate (PopupBase x)
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            },
            delegate (PopupBase x)
            {
                buyClicked = false;
            }, true);
    }

    private void BuyCostume()
    {
        // Currency updates are held back while the request runs; the error and network-error
        // handlers release the hold, while the success handler does not release it itself and ends
        // with DoCurrencyAnimation.
        RadioStation.SetStopCurrencyUpdate(true);

        WAS_BUY_COSTUME wasPacket = new WAS_BUY_COSTUME();
        // The request sends the shop master ID, which is the same ID that IsEquippedCostume
        // compares.
        wasPacket.reqData.shop_costume_master_id = this.cellData.costumeInfo.ID;

        wasPacket.resWasDataSuccessFn += delegate (WASPacketBase _packet)
        {
            // CostumeUpdate makes every enabled cell recompute its state, so this cell switches
            // from the buy button to the equip button.
            RadioStation.UserDataUpdated();
            RadioStation.CostumeUpdate();

            SimpleInfoPopup.ShowSimpleInfo(
                Localization.Format("Code_Purchase_Notification", new string[] { Localization.Get(this.cellData.costumeInfo.Name) }),
                SimpleInfoPopupData.SimpleInfoType.Info);
            RadioStation.DoCurrencyAnimation();
        };

        wasPacket.resWasDataErrorFn += delegate (MasterData.WASObject_Error _packet)
        {
            RadioStation.SetStopCurrencyUpdate(false);
        };

        wasPacket.resNetErrorFn += delegate (WASPacketBase _packet)
        {
            RadioStation.SetStopCurrencyUpdate(false);
        };

        wasPacket.Send();
    }

    public void SendEquipCostume()
    {
        // The equip request names both the character and the costume; on success the preview
        // changes before the broadcast redraws the cells.
        WAS_CHANGE_COSTUME wasPacket = new WAS_CHANGE_COSTUME();
        wasPacket.reqData.character_master_id = this.cellData.costumeInfo.MasterData.CharacterID_TCharacter_CharacterID;
        wasPacket.reqData.costume_master_id = this.cellData.costumeInfo.ID;

        wasPacket.resWasDataSuccessFn += delegate (WASPacketBase _packet)
        {
            _ChangeCharacterStandCostume();
            RadioStation.UserDataUpdated();
            RadioStation.CostumeUpdate();

            SimpleInfoPopup.ShowSimpleInfo(
                Localization.Format(Localization.Get("Label_Notification_Costume_Change")),
                SimpleInfoPopupData.SimpleInfoType.Info);
        };

        wasPacket.Send();
    }
}
