/*
 * Lets the player pick guns for one of several purposes, set by the popup type in
 * GunSelectPopupData. UpdateList filters the guns for that type and chooses single, multiple or no
 * selection. It also sets up titles, counts and either a confirm or a buy button, fills the grid,
 * and clears the selection. Cells report taps through OnObjectSelected, which updates _selectList.
 * UpdateCellSelectCount then recomputes the total from the cells and redraws each cell's count,
 * the buttons and, for wildcard types, the price or remaining count. OnConfirm hands _selectList
 * to the caller's callback and closes the popup if asked.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using DefsInterface;

/// <summary>
/// 총기 선택팝업
/// </summary>
public class GunSelectPopup : PopupBase, ISelectObject<GunListGridCell>
{
#region 외부 인스펙터 에셋 연결
    public GunListGrid gunListGrid;
    public UILabel labelWildcardLimitName;
    public UILabel labelWildcardCount;
    public UIButton buttonReset;          // 선택 취소버튼
    public MafiaNewBuyButton buyButton;
    public UIButton buttonConfirm;        // 버튼(Ex. 확정)
    public GameObject titleSelectGun;     // 타이틀 (Ex. 총기 선택)
    public GameObject titleWildCard;      // 타이틀 (Ex. 구입할 수 있는 와일드 카드의 수)
    public GameObject titleGunPool;       // 타이틀 (Ex. 금고에서 받은 총기 확인)
    public GunSlotIcon gunSlotIcon;       // 교체할 총기 슬롯
    public GameObject titleSelectDonation;// 기부 타이틀 (Ex. 조직에 기부할 무기)
    public GameObject donationInfo;       // 기부 체력 및 요청 총기 정보

    public UILabel capacityForDonation;   // 기부 체력 문구
    public UILabel descForDonation;       // 기부 문구 ( 조직 요청 총기 )
    public GameObject objectGunList;
    public GameObject objectGunEmpty;
    #endregion

    // 팝업 데이타.
    private GunSelectPopupData _popupData;
    /// <summary>
    /// One entry per gun master id, with how many times it was picked; this same list object is
    /// handed to the confirm callback.
    /// </summary>
    private List<GunSelectInfo> _selectList = new List<GunSelectInfo>();   // 선택 정보
    private GunListGridSelectCellData[] _cellDataList;      // 셀 정보
    private List<GunListGridSelectCell> _cellList = new List<GunListGridSelectCell>();      // 셀 정보

    /// <summary>
    /// Recomputed by UpdateCellSelectCount as the sum of counts over the grid's cells.
    /// </summary>
    private int _currentSelectCount;    // 현재 선택된 숫자
    /// <summary>
    /// -1 means multiple selection is uncapped; a value of 0 or more caps the total count.
    /// </summary>
    private int _wildCardLimit = -1;    // 구매할수 있는 와일드 카드 개수 제한
    private CashShopProductGridCellData _shopCellInfo;	// 와일드카드 인벤토리에 넣어져 있는 MasterShopInfo로 beta_etc에서 가져옴
    private MasterData.MasterShop_GunWildCard _wildCardShopInfo;
    private FamilyShopWildCardData _familyShopWildCardInfo;

	private GUN_SELECT_TYPE _selectType;
    public GameObject objectSort;

    // 초기화.
    public override void OnOpenEnter(object data, System.Action callback)
    {
        _popupData = data as GunSelectPopupData;
		// The buy button calls OnConfirm, and through callBackEnd it calls Close.
		buyButton.callBack = OnConfirm;
		buyButton.callBackEnd = Close;

        // The list is built before the base open runs.
        UpdateList();

        base.OnOpenEnter(data, callback);
    }


    /// <summary>
    /// 팝업에 따라서 그리드에 표시할 리스트를 세팅합니다.
    /// </summary>
    void UpdateList()
    {
        // display label setting
        // 외부 데이터를 받기 때문에 처음에 안보이는 오브젝트가 있을수 있습니다. 방어 코드 넣기
        labelWildcardCount.gameObject.SetActive(false);
        // Each case below turns on only what it needs, starting from this state: every optional
        // element hidden, reset and sort shown.
        buyButton.gameObject.SetActive(false);
        buttonConfirm.gameObject.SetActive(false);
        titleSelectGun.SetActive(false);
        titleWildCard.SetActive(false);
        titleGunPool.SetActive(false);
        titleSelectDonation.SetActive(false);
        buttonReset.gameObject.SetActive(true);
        donationInfo.SetActive(false);
        objectSort.SetActive(true);

        // 팝업에 따라서 타이틀 처리와 cell배열을 알아서 만들어서 그리드에 넘겨주도록 합니다.
        switch ( _popupData.popupType )
        {
	        case GUN_SELECT_POPUP_TYPE.DONATE:
	        {
				// Donation allows one gun, chosen among guns of grade Rare or lower.
				_selectType = GUN_SELECT_TYPE.ONLY_ONE;
				// buttons
				buttonConfirm.gameObject.SetActive(true);
				titleSelectDonation.SetActive(true);

                // 총
                // 등급 1, 2 (일반, 희귀)만 필터
                _cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.Where(x => x.GunGrade <= GunGrade.Rare).
                        Select(x => new GunListGridSelectCellData(x, this)).ToArray();

                donationInfo.SetActive(true);
                MasterData.MasterLeagueInfo masterLeagueInfo =   MasterTable.Instance.GetMasterLeagueInfo(Singleton.Singleton<LocalUserData>.Instance.league.league_master_id);
                // Each league text is set only if the league has that master data; otherwise the
                // label keeps its previous text.
                if (masterLeagueInfo != null)
                {
                    descForDonation.text = Localization.Format("Label_Family_Request_Gun_Name", masterLeagueInfo.LocalLeagueName);
                }

                MasterData.MasterDonationCapacity masterCapacity =      MasterTable.Instance.GetMasterDonationCapacity(Singleton.Singleton<LocalUserData>.Instance.league.league_master_id);
                if (masterCapacity != null)
                {
                    capacityForDonation.text = Localization.Format("Label_Family_Request_Gun_Desc" ,masterCapacity.Common, masterCapacity.Rare);
                }
	        }break;

            case GUN_SELECT_POPUP_TYPE.WILDCARD_GEM:     // 구글에 의뢰받은 코드
	        {
	            _selectType = GUN_SELECT_TYPE.MULTI;
                // title
                titleWildCard.SetActive(true);

                _shopCellInfo = _popupData.popupObject[0] as CashShopProductGridCellData;
				_wildCardShopInfo = _shopCellInfo.masterShopProduct as MasterData.MasterShop_GunWildCard;
				// If the product is not a gun wildcard, the method returns here, before the cell
				// list and the selection are rebuilt.
				if (_wildCardShopInfo == null) return;

                // label
                labelWildcardCount.gameObject.SetActive(true);

				MasterData.WASObject_ShopPurchaseLimit limit = Singleton.Singleton<LocalUserData>.Instance.GetShopLimit(
					(uint) _shopCellInfo.masterShopProduct.ProductType,_shopCellInfo.masterShopProduct.ID );

	            // With no purchase-limit record, the count is uncapped (-1) and the label is
	            // hidden. Otherwise the remaining purchases cap the selection: a maximum of 5 with
	            // 2 bought leaves 3.
	            if (limit == null)
	            {
                    labelWildcardCount.gameObject.SetActive(false);
		            _wildCardLimit = -1;
	            }
	            else
	            {
                    // 제한 개수가 있고, 없고에 따라 표시되게.
		            _wildCardLimit = (int)(limit.max_count - limit.purchase_count);
		            labelWildcardLimitName.text = Localization.Get("Label_PurchaseWildCard");
	            }
	            labelWildcardCount.text = _wildCardLimit.ToString("N0");

	            // This test sits inside the WILDCARD_GEM case, so the buy button branch is the one
	            // taken.
	            if (_popupData.popupType == GUN_SELECT_POPUP_TYPE.WILDCARD_GEM)
	            {
		            buyButton.gameObject.SetActive(true);
		            buttonConfirm.gameObject.SetActive(false);
		            // The price starts at 0 and is recomputed from the selection in
		            // UpdateCellSelectCount.
		            buyButton.SetPrice((DefsShop.CURRENCY_TYPE) _wildCardShopInfo.PriceType, 0);
	            }
	            else
	            {
		            buyButton.gameObject.SetActive(false);
		            buttonConfirm.gameObject.SetActive(true);
	            }

                // 선택 버튼
				_cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.
                        Where(x => x.GunGrade == MasterTable.Instance.GetMasterGunRarity(_wildCardShopInfo.GunRarity_TGunRarity_ID).Grade).
                        Select(x => new GunListGridSelectCellData(x, this, true)).ToArray();
	        }break;

            case GUN_SELECT_POPUP_TYPE.WILDCARD_FP:    // 가문에 의뢰받은 코드
	        {
	            _selectType = GUN_SELECT_TYPE.MULTI;
                titleWildCard.SetActive(true);

                _familyShopWildCardInfo = _popupData.popupObject[0] as FamilyShopWildCardData;

	            // The family shop's wildcard count becomes the selection cap, and only guns whose
	            // grade number equals the offered rarity are listed.
	            _wildCardLimit = (int)_familyShopWildCardInfo.wildCardCount;
                labelWildcardCount.gameObject.SetActive(true);
                labelWildcardCount.text = _wildCardLimit.ToString("N0");
                // buy_button
                buyButton.gameObject.SetActive(true);
	            buttonConfirm.gameObject.SetActive(false);
                buyButton.SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP, 0);

	            // 선택 Cell
				_cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.
                    Where(x => (uint)x.GunGrade == _familyShopWildCardInfo.rarity).
                    Select(x => new GunListGridSelectCellData(x, this, true)).ToArray();
	        }break;

            case GUN_SELECT_POPUP_TYPE.WILDCARD_MAIL:  // 가챠에서, 우편함에서 얻은소프트 코드
	        {
                _selectType = GUN_SELECT_TYPE.MULTI;
                titleWildCard.SetActive(true);

                MailWildCardData _mailWildCard = _popupData.popupObject[0] as MailWildCardData;

                // For mail wildcards, confirm stays disabled until exactly this many picks have
                // been made.
                _wildCardLimit = (int)_mailWildCard.limitCount;
                labelWildcardCount.gameObject.SetActive(true);
                labelWildcardCount.text = _wildCardLimit.ToString("N0");
                // buy_button
                buyButton.gameObject.SetActive(false);
                buttonConfirm.gameObject.SetActive(true);
                buttonConfirm.isEnabled = false;

                // 선택 Cell
                _cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.
                    Where(x => (uint)x.GunGrade == _mailWildCard.rarity).
                    Select(x => new GunListGridSelectCellData(x, this, true)).ToArray();
	        }break;

            case GUN_SELECT_POPUP_TYPE.CHANGE_GUN:  // 총기 교체
            {
                _selectType = GUN_SELECT_TYPE.ONLY_ONE;
                // popupObject[0] must hold a GunSlot here; the cast throws otherwise.
                GunSlot slot = (GunSlot)_popupData.popupObject[0];
                gunSlotIcon.UpdateSlot(slot);

                titleSelectGun.SetActive(true);
                buttonConfirm.gameObject.SetActive(true);

                // 모든 총기 보여주기.
                _cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.Select(x => new GunListGridSelectCellData(x, this)).ToArray();
            }
            break;

            case GUN_SELECT_POPUP_TYPE.CHANGE_GUN_SPONSOR:  // 총기 교체
                {
                    _selectType = GUN_SELECT_TYPE.ONLY_ONE;

                    SponsorGunSelectInfo selectInfo = _popupData.popupObject[0] as SponsorGunSelectInfo;

                    // The sponsor slot number is cast to GunSlot for the icon, and each cell
                    // carries the sponsor index.
                    gunSlotIcon.UpdateSlot((GunSlot)selectInfo.gun_slot_number);

                    titleSelectGun.SetActive(true);
                    buttonConfirm.gameObject.SetActive(true);

                    // 모든 총기 보여주기.
                    _cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.Select(x => new GunListGridSelectCellData(x, this, false, selectInfo.sponsor_idx)).ToArray();
                }
                break;
           
            case GUN_SELECT_POPUP_TYPE.SELECT_GUN_ADD_ON:
                {
                    // 애드온을 장착할수 있는 슬롯 1이 언락된 총중에서 골라야 한다. 19356 .
                    _selectType = GUN_SELECT_TYPE.ONLY_ONE;
                    buttonConfirm.gameObject.SetActive(true);


                    // Only guns whose add-on Slot1 is unlocked are listed.
                    _cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.Where(x => x.IsUnLockedSlot(GunAddOnSlotNumber.Slot1)).Select(x => new GunListGridSelectCellData(x, this)).ToArray();
                }
                break;

            case GUN_SELECT_POPUP_TYPE.SELECT_GUN_SWAP:
                {
                    // 자신과 같은 GunGrade의 레벨이 다른총을 보여준다. 19354 .
                    _selectType = GUN_SELECT_TYPE.ONLY_ONE;
                    buttonConfirm.gameObject.SetActive(true);
                    MasterData.WAS_GunInfo _BaseGunInfo = _popupData.popupObject[0] as MasterData.WAS_GunInfo;

                    // Lists guns of the base gun's grade at a different level; the base gun itself
                    // drops out because its level equals its own.
                    _cellDataList = Singleton.Singleton<LocalUserData>.Instance.gun.Where(x => x.GunGrade == _BaseGunInfo.GunGrade && !(x.gun_level == _BaseGunInfo.gun_level)).Select(x => new GunListGridSelectCellData(x, this )).ToArray();
                }
                break;

            case GUN_SELECT_POPUP_TYPE.CHALLENGE_GUN_POOL:
                {
                    //도전임무 총기풀에서 금고플레이로 받은 무기 표시.
                    _selectType = GUN_SELECT_TYPE.NONE;
                    buttonConfirm.gameObject.SetActive(false);
                    buttonReset.gameObject.SetActive(false);
                    objectSort.SetActive(false);
                    titleGunPool.SetActive(true);

                    //PLAYING중인 도전임무에서 받은 
                    MasterData.WASObject_ChellengeInfo playing = Singleton.Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();
                    // First throws if no challenge mode matches the playing challenge's mode id.
                    MasterData.MasterChallengeMode mode = MasterTable.Instance.master_challenge_mode.First(x => x.ID == playing.mode_id);
                    // Cells come from the mode's gun pool master data rather than from owned guns,
                    // and pool entries without master gun info are skipped. The NONE selection
                    // type means taps add nothing.
                    _cellDataList = MasterTable.Instance.master_challenge_gunpool.Where(x => mode.GunPoolID == x.PoolID && MasterTable.Instance.GetMasterGunInfo(x.GunID) != null).Select(x=>  new GunListGridSelectCellData(MasterTable.Instance.GetMasterGunInfo(x.GunID), this, true)).ToArray();                                      

                }
                break;
             
        }

        // A popup type with no case above leaves _cellDataList as it was.
        if (_cellDataList.Length == 0)
        {
            objectGunEmpty.SetActive(true);
            objectGunList.SetActive(false);
            _cellList.Clear();
        }
        else
        {
            objectGunEmpty.SetActive(false);
            objectGunList.SetActive(true);

            // 그리드 리스트 작성에 넘기는 리스트 재활용.
            gunListGrid.UpdateList(_cellDataList);

            _cellList.Clear();
            // _cellList mirrors the grid's cells so that selection counts can be drawn on them.
            for (int i = 0; i < gunListGrid.cellList.Count; i++) _cellList.Add(gunListGrid.cellList[i] as GunListGridSelectCell);
        }

        // 선택된 카운팅 초기화.
        OnReset();
    }

    public void OnObjectSelected(GunListGridCell selectedCell)
    {
        // CheckCondition may reject the tap with a warning before anything changes.
        if (CheckCondition(selectedCell) == false)
            return;

        if (_selectType == GUN_SELECT_TYPE.ONLY_ONE)
        {
            // Tapping the gun already selected does nothing; tapping another gun replaces it, so
            // at most one entry with count 1 exists.
            GunSelectInfo find = _selectList.Find(x => x.gun_master_id == selectedCell.GetGunInfo().gun_master_id);
            if (find == null)
            {
                // 이전에 선택하여 담아 논 Info를 삭제.
                ResetSelectList();

                _selectList.Add(new GunSelectInfo(selectedCell.GetGunInfo().gun_master_id, 1));
                _currentSelectCount = 1;
            }
        }
        else if (_selectType == GUN_SELECT_TYPE.MULTI)
        {
            // 선택 가능 개수가 -1이면 계속.
            if (_wildCardLimit >= 0 && _currentSelectCount >= _wildCardLimit)
                return;

            // Under the cap, repeated taps on the same gun raise its count instead of adding an
            // entry. With a cap of 3, tapping A twice and B once gives A 2 and B 1, and further
            // taps are ignored.
            GunSelectInfo find = _selectList.Find(x => x.gun_master_id == selectedCell.GetGunInfo().gun_master_id);
            if (find == null)
            {
                _selectList.Add(new GunSelectInfo(selectedCell.GetGunInfo().gun_master_id, 1));
            }
            else
            {
                find.count++;
            }
        }

        // 셀 카운팅 갱신.
        UpdateCellSelectCount();
    }

    /// <summary>
    /// Only SELECT_GUN_SWAP has a condition: a gun whose IsSwapPossible is false is refused with a
    /// warning. Every other type accepts any cell.
    /// </summary>
    public bool CheckCondition(GunListGridCell selectedCell)
    {
        bool result = true;
        switch (_popupData.popupType)
        {
            case GUN_SELECT_POPUP_TYPE.SELECT_GUN_SWAP:
                {
                    if (!selectedCell.GetGunInfo().IsSwapPossible)
                    {
                        SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_SwapGun_Fail_Selected"), SimpleInfoPopupData.SimpleInfoType.Warning);
                        result = false;
                    }
                }
                break;
        }

        return result;
    }



    /// <summary>
    /// 선택된 개수를 셀에 표시.
    /// </summary>
    void UpdateCellSelectCount()
    {
        // The total is rebuilt from scratch on each call, so it counts only selections that have a
        // cell in the grid.
        _currentSelectCount = 0;
        for ( int i = 0; i < _cellList.Count; i++ )
        {
            GunSelectInfo findInfo = _selectList.Find(x => x.gun_master_id == _cellList[i].GetGunInfo().gun_master_id);

            // 찾는 선택정보가 없으면 카운팅 0으로 해줌.
            if (findInfo == null)
            {
                _cellList[i].SetSelectCount(0);
            }
            else
            {
                _currentSelectCount += findInfo.count;
                _cellList[i].SetSelectCount(findInfo.count);
            }
        }

        // 버튼 display
        buttonReset.isEnabled = _currentSelectCount > 0;
        // Reset, confirm and buy are enabled only while something is selected; the mail case below
        // narrows confirm further.
        buttonConfirm.isEnabled = _currentSelectCount > 0;
        buyButton.IsEnabled = _currentSelectCount > 0;

        /* 와일드카드 선택창. 선택 제한수까지 체크.*/
        switch(_popupData.popupType)
        {
            case GUN_SELECT_POPUP_TYPE.WILDCARD_GEM:
            {
                // 선택 개수에 따른 가격 표시.
                int purchaseTotal = 0;
                // The price is the unit price times the number of picks: 3 picks at 50 give 150.
                // The label shows how many picks are still allowed.
                for (int i = 0; i < _selectList.Count; i++) purchaseTotal += _selectList[i].count;
                buyButton.SetPrice((DefsShop.CURRENCY_TYPE) _wildCardShopInfo.PriceType,
                                      (uint) (_wildCardShopInfo.Price * purchaseTotal));
                // label
                labelWildcardCount.text = (_wildCardLimit - _currentSelectCount).ToString("N0");
            }
            break;

            case GUN_SELECT_POPUP_TYPE.WILDCARD_FP:
            {
                int purchaseTotal = 0;
                for (int i = 0; i < _selectList.Count; i++) purchaseTotal += _selectList[i].count;
                // Same rule as WILDCARD_GEM, total picks times unit price, using the family shop's
                // price in FP currency.
                buyButton.SetPrice(DefsShop.CURRENCY_TYPE.PRICE_TYPE_FP, (uint)(_familyShopWildCardInfo.price * purchaseTotal));
            }
            break;
           
            case GUN_SELECT_POPUP_TYPE.WILDCARD_MAIL:
                {
                    // label
                    labelWildcardCount.text = (_wildCardLimit - _currentSelectCount).ToString("N0");
                    // Confirm is enabled only when the picks exactly equal the limit: with a limit
                    // of 3 and 2 picked, the label shows 1 and confirm stays off.
                    buttonConfirm.isEnabled = (_wildCardLimit == _currentSelectCount);
                }
                break;
        }
    }


    /// <summary>
    /// 확인 버튼.
    /// </summary>
    public void OnConfirm()
    {
        // The callback receives the live _selectList, not a copy.
        if (_popupData.callBackConfirm != null)
            _popupData.callBackConfirm(_selectList);

        // When autoClose is false, the popup stays open after confirming and the caller must close
        // it.
        if (_popupData.autoClose)
            Close();
    }

    /// <summary>
    /// 리셋 버튼.
    /// </summary>
    public void OnReset()
    {
        // Clears the selection and redraws a zero count on every cell.
        ResetSelectList();
        UpdateCellSelectCount();

        buttonReset.isEnabled = false;
    }

    /// <summary>
    /// Clears data only; OnReset follows it with UpdateCellSelectCount to redraw the cells, and
    /// OnObjectSelected redraws after adding the new entry.
    /// </summary>
    public void ResetSelectList()
    {
        _selectList.Clear();
        _currentSelectCount = 0;
    }
    public override void OnEventCustomBackBtn()
    {
        base.OnEventCustomBackBtn();
    }
}
