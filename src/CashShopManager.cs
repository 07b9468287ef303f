/*
 * Holds cash shop state sent by the server (package purchase records, package popup records and
 * the season pass) together with the package master rows sorted by Order. InitData must run before
 * any lookup that searches the package array. Because the array is sorted, every Array.Find
 * returns the lowest-Order match. Tutorial-end broadcasts feed CheckCashShopPopup, which opens the
 * first package whose popup condition matches. The class also computes the shop indicator level
 * and season pass days, and runs reward custom actions one after another in a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MasterData;
using Singleton;
using LitJson;

public class CashShopManager : Singleton<CashShopManager> {

  [UnityEngine.HideInInspector]
  public WasObject_BuyPackages[] buy_packages;
  [UnityEngine.HideInInspector]
  public WasObject_Popup_Packages[] popup_packages;

  public WASObject_SeasonPass season_pass;
  public WASObject_SeasonPassReward[] season_pass_rewards;

  /// <summary>
  /// Package IDs recorded during one package listing pass. GetMasterPackageInfoByShopType clears it
  /// each time it runs.
  /// </summary>
  List<uint> _packageGroupCheckList = new List<uint>();
 
  /// <summary>
  /// Null until InitData runs. Methods that search it directly, other than CheckCashShopPopup,
  /// assume it is filled.
  /// </summary>
  private MasterData.MasterShopPackageBase[] master_shop_package;

  void OnEnable()
  {
    RadioStation.OnDefaultTutorialEnd += OnDefaultTutorialEnd;
    RadioStation.OnTutorialEnd += OnTutorialEnd;
  }
 
  void OnDisable()
  {
    RadioStation.OnDefaultTutorialEnd -= OnDefaultTutorialEnd;
    RadioStation.OnTutorialEnd -= OnTutorialEnd;
  }

  public void InitData()
  {
    master_shop_package = (from x in MasterTable.Instance.master_shop_package
                           orderby x.Order
                           select x
                            ).ToArray();
  }

  public List<ProductData> GetProductList()
  {
    List<ProductData> products = new List<ProductData>();

    MasterShopProductBase[] masterShopProductList = MasterTable.Instance.GetMasterShopProductList();
    for (int i = 0; i < masterShopProductList.Length; ++i)
    {
      products.Add(masterShopProductList[i].GetProductData());
    }

    return products;
  }

  /// <summary>
  /// Sums count over every purchase record in the limit group. For example, records with counts 1
  /// and 2 give 3. A null record array or no match gives 0.
  /// </summary>
  public uint GetPackageBuyCount( uint packageLimitGroupID)
  {
    if(this.buy_packages == null)
    {
      return 0u;
    }

    WasObject_BuyPackages[] buyPackages = Array.FindAll(this.buy_packages, x => x.limit_group_id == packageLimitGroupID);
    if(buyPackages == null || buyPackages.Length == 0)
    {
      return 0u;
    }

    uint buyCount = 0u;
    for (int i = 0; i < buyPackages.Length; ++ i )
    {
      buyCount += buyPackages[i].count;
    }

    return buyCount;
  }

  public int GetProductCountByShopType(DefsShop.CASH_SHOP_TYPE shopType)
  {
    switch(shopType)
    {
    case DefsShop.CASH_SHOP_TYPE.master_shop_package1:
    case DefsShop.CASH_SHOP_TYPE.master_shop_package2:
    case DefsShop.CASH_SHOP_TYPE.master_shop_package3:
      // Package tabs count only the packages that pass the show filter. This call also clears the
      // group check list.
      MasterShopPackageBase[] resultData = GetMasterPackageInfoByShopType(shopType);
      return resultData.Length;
    default:
      // Non-package tabs look up master shop rows by the enum member's name.
      MasterShop_Base[] shopProducts = MasterTable.Instance.GetShopProductsBase(shopType.ToString());
      return shopProducts.Length;
    }  
  }

  public bool IsInPackageGroupCheckList(uint packageID)
  {
    return _packageGroupCheckList.Contains(packageID);
  }

  public void AddPackageGroupCheckList(uint packageID)
  {
    _packageGroupCheckList.Add(packageID);
  }

  public MasterShopPackageBase[] GetMasterPackageInfoByShopType(DefsShop.CASH_SHOP_TYPE shopType)
  {
    _packageGroupCheckList.Clear();

    // The second argument passed to IsShowingPackage is true here, unlike the indicator and
    // starter checks, which pass false.
    MasterShopPackageBase[] resultData = Array.FindAll(this.master_shop_package, x => x.IsShowingPackage(shopType, true));
    return resultData;
  }

  public MasterShopPackageBase GetMasterShopPackageByLimitGroup(uint limitGroupId)
  {
    var data = Array.Find(this.master_shop_package, x => x.LimitGroupID == limitGroupId);
    if(data == null)
    {
      MafiaDebug.Debug.LogErrorFormat("패키지 상품 정보가 잘못 되었습니다. ID : {0}", limitGroupId);
    }

    // Logs an error and returns null when no package matches, so callers must handle null.
    return data;
  }

  public MasterShopPackageBase GetMasterShopPackage(uint id)
  {
    var data = Array.Find(this.master_shop_package, x => x.ID == id);
    if (data == null)
    {
      MafiaDebug.Debug.LogErrorFormat("패키지 상품 정보가 잘못 되었습니다. ID : {0}", id);
    }

    return data;
  }

  public MasterShopPackageBase GetMasterShopPackage(DefsShop.PackageOfferShowTime offerShowType)
  {
    var data = Array.Find(this.master_shop_package, x => x.PackageOfferShowTimeType == offerShowType);
    if (data == null)
    {
      MafiaDebug.Debug.LogErrorFormat("패키지 상품 정보가 잘못 되었습니다. OfferShowType : {0}", offerShowType);
    }

    return data;
  }
 
  public MasterData.MasterShopPackageBase GetMasterShopPackagePopupCondition(DefsShop.PackagePopupCondition popupCondition)
  {
    var data =  Array.Find(this.master_shop_package, x => x.PackagePopupConditionType == popupCondition);
    if (data == null)
    {
      MafiaDebug.Debug.LogErrorFormat("패키지 상품 정보가 잘못 되었습니다. PackagePopupCondition : {0}", popupCondition);
    }
    return data;
  }

  public bool CheckAlreayShowedPackagePopup(uint packageID)
  {
    if(this.popup_packages == null || this.popup_packages.Length == 0)
    {
      return false;
    }

    for(int i = 0; i < this.popup_packages.Length; ++ i )
    {
      if(this.popup_packages[i].package_master_id == packageID)
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Returns the popup time of the first record for the package, or default(DateTime) when there is
  /// no record.
  /// </summary>
  public DateTime CheckShowedPackageTime(uint packageID)
  {
    if(this.popup_packages == null || this.popup_packages.Length == 0)
    {
      return default(DateTime);
    }

    for(int i = 0; i < this.popup_packages.Length; ++ i )
    {
      if(this.popup_packages[i].package_master_id == packageID)
      {
        return this.popup_packages[i].popup_datetime;
      }
    }

    return default(DateTime);
  }

  /// <summary>
  /// Returns 0 when no timed package that was popped up is still on sale, 1 when at least one is,
  /// and 2 as soon as one has less than the configured number of hours left.
  /// </summary>
  public uint CheckShopIndicatorTime()
  {
    if( this.popup_packages == null || this.popup_packages.Length == 0)
    {
      return 0;
    }

    bool isShowIndicator = false;
    DateTime popupTime;
    for( int i = 0; i < this.popup_packages.Length; ++ i )
    {
      MasterShopPackageBase shopPackage = this.GetMasterShopPackage(this.popup_packages[i].package_master_id);

      // Packages with no buy time limit never count toward the indicator.
      if(shopPackage.BuyLimitTime == 0)
      {
        continue;
      }

      if(!shopPackage.IsShowingPackage(shopPackage.TabType, false))
      {
        continue;
      }

      // The deadline is the popup time plus BuyLimitTime hours. For example, popped at 10:00 with
      // 24 hours gives 10:00 the next day. With a threshold of 3 and 2 hours left, the method
      // returns 2 at once.
      popupTime = this.popup_packages[i].popup_datetime.AddHours(shopPackage.BuyLimitTime);
      if(Util.CheckTimePass(popupTime))
      {
        continue;
      }

      isShowIndicator = true;

      TimeSpan remainTime = Util.GetTimeDiffFromServer(popupTime);
      if(remainTime.TotalHours < GlobalValue.Instance.shop_package_time_check_value)
      {
        return 2;
      }
    }

    return isShowIndicator ? 1u : 0u;
  }

  /// <summary>
  /// Returns the lowest-Order package whose popup condition matches, or null.
  /// </summary>
  public MasterData.MasterShopPackageBase GetConditionCheckedPackage(DefsShop.PackagePopupCondition popupCondition, uint popupConditionValue = 0)
  {
    return Array.Find(this.master_shop_package, x => x.CheckPopupCondition(popupCondition, popupConditionValue) );
  }

  public bool CheckCashShopPopup(DefsShop.PackagePopupCondition popupCondition,  uint popupConditionValue = 0)
  {
    // Before InitData the array is null, so no popup opens and the call returns false.
    if (master_shop_package == null)
      return false;

    var masterPackage = GetConditionCheckedPackage(popupCondition, popupConditionValue);
    if (masterPackage == null)
      return false;
    
    masterPackage.Popup(popupCondition);
    return true;
  }

  public void OnDefaultTutorialEnd()
  {
    CheckCashShopPopup(DefsShop.PackagePopupCondition.TutorialEnd);
  }

  public void OnTutorialEnd(uint tutorialID)
  {
    // An ID of 0 is ignored here. The default tutorial broadcast covers that case, using a
    // condition value of 0.
    if(tutorialID == 0)
    {
      return;
    }
    CheckCashShopPopup(DefsShop.PackagePopupCondition.TutorialEnd, tutorialID);
  }

  /// <summary>
  /// True only when the device language maps to Korean. An unknown country gives false.
  /// </summary>
  public bool NeedPolicyAgreement()
  {
    MAFIA.ContryData contryData = MAFIA.mfLocaleInfo.GetContryData(MAFIA.mfLocaleInfo.GetLanguageStringForUDW(Singleton.Singleton<CEO>.Instance.language));

    if (contryData == null)
      return false;

    MAFIA.LOCAL_DEVICE_LANGUAGE deviceLanguage = contryData.deviceLanguageCode;
    switch (deviceLanguage)
    {
    case MAFIA.LOCAL_DEVICE_LANGUAGE.ko:
      return true;
    }
    return false;
  }

  /// <summary>
  /// Reports the shown package popup to the server. The response handler returns success without
  /// reading any custom data.
  /// </summary>
  public void SendPackagePopup(uint packageID)
  {
    WAS_SHOW_PACKAGE_POP was = new WAS_SHOW_PACKAGE_POP();
    was.reqData.package_master_id = packageID;
    was.resReadWasCustomDataFn += DoReadWasCustomData;
    was.Send(true);
  }

  static WASPacketBase.ReadWasCustomData DoReadWasCustomData = (_reader, _str) =>
  {
    return WasDataResult.Success;
  };

  public int GetSeasonPassRemainDay()
  {
    if(season_pass == null)
      return 0;
    // Whole days remaining, truncated. For example, 2 days and 20 hours gives 2. Without a season
    // pass the result is 0.
    return Util.GetTimeDiffFromServer(season_pass.end_datetime).Days;
  }

  public bool CheckSeasonPassGetRewardDate(uint day)
  {
    if (season_pass == null)
      return false;

    // Day 1 is the start date, and day N is the start plus N-1 days, cut to midnight. For example,
    // a start on the 5th at 15:00 with day 3 gives the 7th at 00:00.
    DateTime targetDay = season_pass.start_datetime.AddDays(day - 1);
   return Util.CheckTimePass(new DateTime(targetDay.Year, targetDay.Month, targetDay.Day));
  }

  public bool CheckStarterPackageShow()
  {
    MasterData.MasterShopPackageBase limitPackage = Singleton.Singleton<CashShopManager>.Instance.GetMasterShopPackageByLimitGroup(10u);

    if (limitPackage == null)
      return false;

    // False when the package is missing; otherwise true when it is currently shown in its own tab.
    return limitPackage.IsShowingPackage(limitPackage.TabType, false);
  }

  public void ShowCustomActionRewards(List<BaseReward> rewards)
  {
    StartCoroutine(_ShowCustomActionRewards(rewards));
  }

  /// <summary>
  /// Handles rewards one at a time. Each step yields frames until that reward's action calls back.
  /// </summary>
  IEnumerator _ShowCustomActionRewards(List<BaseReward> rewards)
  {
    if (rewards == null || rewards.Count == 0)
      yield break;

    bool isShowReward = true;
    for (int i = 0; i < rewards.Count; ++i)
    {
      // Reset before each reward so the loop waits for this reward's callback. A callback that
      // runs at once skips the wait entirely.
      isShowReward = true;
      CustomActions(rewards[i].type1, rewards[i].type2, rewards[i].amount, () =>
      {
        isShowReward = false;
      });

      while(isShowReward)
      {
        yield return null;
      }
    }
    
  }

  /// <summary>
  /// Every path must call actionEnd exactly once, or the reward coroutine waits forever.
  /// </summary>
  private void CustomActions(uint type1, uint type2, uint amount, Action actionEnd)
  {
    try
    {
      DefsReward.RewardType rewardType = (DefsReward.RewardType)type1;
      switch (rewardType)
      {
        case DefsReward.RewardType.NICKNAME_CHANGE_COUPON:
          {
            // Yes opens the name input popup and ends when it closes. No shows a guide popup and
            // ends on OK.
            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get("Label_NameChange_Start"),
              () =>
              {
                PopupManager.Open<UserNameInputPopup>(null, null, (popupbase) =>
                {
                  actionEnd();
                });
              },
              () =>
              {
                PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Label_NameChange_Guide"),
                  () =>
                  {
                    actionEnd();
                  },
                  null));
              }));
          }
          break;
        default:
          // Reward types with no custom action finish immediately.
          actionEnd();
          break;
      }
    }
    catch (Exception)
    {
      MafiaDebug.Debug.LogError("type1 parsing fail on CustomAction Function");
      // A failure still ends the action, so the remaining rewards continue.
      actionEnd();
    }
  }
}
