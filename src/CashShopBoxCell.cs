/*
 * Shows one box product in a cash shop grid cell. Each data update builds the box model, the lock
 * overlay, the name, the grade, the price and the description, then refreshes the purchase limit.
 * Story boxes take their grade, price and name from the story box row matched to the scenario star
 * count. Other boxes take them from the PvP box row for the user's league and the product's box
 * grade. While enabled, the cell listens for box limit broadcasts, and a click opens the box info
 * popup with the same story/PvP split.
 */
using UnityEngine;

using MasterData;

public class CashShopBoxCell : GridCellBase
{
  public PrefabGachaBoxMaker boxMaker;
  public UILabel labelBoxName;
  public UILabel labelGrade;
  public UILabel labelDesc;
  public UILabel labelPurchaseLimit;

  public GameObject UnlockUIParent;
  public MafiaNewBuyButton buyButton;

  /// <summary>
  /// Set by UpdateCellData. _UpdatePuchaseLimit and OnClickBox read _boxProduct, so they depend on
  /// UpdateCellData having run first.
  /// </summary>
  CashShopProductGridCellData _cellData = null;
  MasterShop_Box _boxProduct = null;

  /// <summary>
  /// Created at most once per cell. Later updates reuse it and only toggle it and refresh its
  /// message.
  /// </summary>
  GameObject _unlockUI = null;

  void OnEnable()
  {
    // Subscribing in OnEnable and removing in OnDisable means only active cells react when a
    // purchase changes a limit.
    RadioStation.OnBoxLimitUpdate += _UpdatePuchaseLimit;
  }

  void OnDisable()
  {
    RadioStation.OnBoxLimitUpdate -= _UpdatePuchaseLimit;
  }

  protected override void UpdateCellData(object data)
  {
    _cellData = data as CashShopProductGridCellData;
    _boxProduct = _cellData.masterShopProduct as MasterShop_Box;

    // unlock 정보 셋팅
    if (null != _unlockUI)
    {
      // When the overlay already exists, a reused cell shows or hides it from the new product's
      // lock flag instead of loading it again.
      _unlockUI.SetActive(_boxProduct.IsLock);
      SimpleInfo si = _unlockUI.GetComponent<SimpleInfo>();
      if( si != null )
      {
        si.localString = _boxProduct.LockMsgStringID;
      }
    }
    else if (_boxProduct != null && _boxProduct.IsLock)
    {
      // Only a locked product loads the overlay prefab, so a cell that has only shown unlocked
      // products has no overlay.
      GameObject unlockUIPrefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(_boxProduct.AssetBundleName, _boxProduct.LockAssetBundleName, LoadedAssetType.Static); // LockUI 로드
      _unlockUI = PluginUtil.Instantiate(unlockUIPrefab, UnlockUIParent.transform);
      SimpleInfo si = _unlockUI.GetComponent<SimpleInfo>();
      if( si != null )
      {
        si.localString = _boxProduct.LockMsgStringID;
      }
    }

    // 이름 셋팅
    if (_boxProduct.BoxType == DefsBox.BoxType.StoryBox)
    {
      boxMaker.Instance.CreateGachaBox(DefsBox.BoxType.StoryBox, _boxProduct.BoxIndex);
      // The story box row is picked by the current star count, so the grade label, price and name
      // follow scenario progress rather than the shop row.
      MasterStoryBoxInfo storyBox = MasterTable.Instance.GetMasterStoryBoxInfoByStar(Singleton.Singleton<ScenarioManager>.Instance.StarCount);
      labelGrade.text = Localization.Format("Label_Story_Box_Level", storyBox.ID);
      buyButton.SetPrice((DefsShop.CURRENCY_TYPE)storyBox.PriceType, storyBox.Price);

      labelBoxName.text = RewardUIManager.GetRewardName(DefsReward.RewardType.STORY_BOX, storyBox.PoolID);
    }
    else
    {
      boxMaker.Instance.CreateGachaBox(DefsBox.BoxType.PvpBox, _boxProduct.BoxIndex);
      // PvP boxes show the user's current league name as their grade.
      labelGrade.text = Singleton.Singleton<LocalUserData>.Instance.league.MasterLeague.LocalLeagueName;
      MasterLeaguePvPBox box = MasterTable.Instance.GetMasterLeaguePvPBoxByLeagueAndGrade(Singleton.Singleton<LocalUserData>.Instance.league.league_master_id, _boxProduct.BoxGrade);
      if( box == null)
      {
        Debug.LogErrorFormat("Invalid PvP Box Info - LeagueID : {0}, Box Grade : {1}", Singleton.Singleton<LocalUserData>.Instance.league.league_master_id, _boxProduct.BoxGrade);
      }
      buyButton.SetPrice((DefsShop.CURRENCY_TYPE)box.PriceType, box.Price);
      labelBoxName.text = box.GetBoxName();
    }
      
    labelDesc.text = Localization.Get(_boxProduct.Description);
    _UpdatePuchaseLimit();
  }

  private void _UpdatePuchaseLimit()
  {
    // The limit is looked up by the product's limit group and ID. With no record, the label is
    // hidden and the button keeps its previous enabled state.
    WASObject_ShopPurchaseLimit shopLimit = Singleton.Singleton<LocalUserData>.Instance.GetShopLimit((uint)_boxProduct.ShopLimitID, _boxProduct.ID);
    if (shopLimit != null)
    {
      if (shopLimit.max_count == 0) //제한 걸려있지 않음
      {
        labelPurchaseLimit.gameObject.SetActive(false);
        buyButton.IsEnabled = true;
      }
      else
      {
        labelPurchaseLimit.gameObject.SetActive(true);
        // Shows the remaining purchases over the maximum. For example, max 3 and 1 purchased gives
        // 2 of 3.
        labelPurchaseLimit.text = Localization.Format("CODE_VALUE_PER_MAXVALUE_SPACE", (shopLimit.max_count - shopLimit.purchase_count) , shopLimit.max_count);

        // The button turns off once the purchase count reaches the maximum, for example at 3 of 3.
        if (shopLimit.purchase_count < shopLimit.max_count)
        {
          buyButton.IsEnabled = true;
        }
        else
        {
          buyButton.IsEnabled = false;
        }
      }
    }
    else
    {
      labelPurchaseLimit.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Rebuilds the popup data from the current star count or league, so the popup reflects the state
  /// at click time.
  /// </summary>
  public void OnClickBox()
  {
    if (_boxProduct.BoxType == DefsBox.BoxType.StoryBox)
    {
      MasterData.MasterStoryBoxInfo storyBox = MasterTable.Instance.GetMasterStoryBoxInfoByStar(Singleton.Singleton<ScenarioManager>.Instance.StarCount);

      PopupManager.Open<BoxInfoPopup>(new DefsBox.StoryBoxObject(_boxProduct, storyBox.PoolID));
    }
    else
    {
      PopupManager.Open<BoxInfoPopup>(new DefsBox.PvpBoxObject(Singleton.Singleton<LocalUserData>.Instance.league.league_master_id, _boxProduct.BoxGrade, _boxProduct));
    }
  }
}
