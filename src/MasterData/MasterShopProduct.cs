using UnityEngine;

namespace MasterData
{
    /// <summary>
    /// PvP 상점 컬럼 별 데이터 Raw Data 클래스
    /// </summary>
    [System.Serializable]
    public class MasterShopProduct
    {
        /// <summary>
        /// ID may repeat across product kinds, so it is not unique on its own.
        /// </summary>
        public uint ID; // 상품 ID (중복 가능!!) 상품 종종 류에 따른 Foreign 키!!
        public string ProductID_iOS; // 아이템 이름 구글 스토어에 들어갈 이름 App Store 검수에 쓰여짐.

        public string AppleID;
        public string ProductID_Android;
    }

    /// <summary>
    /// 패키지 판매 상품 기본 클래스입니다.
    /// </summary>
    [System.Serializable]
    public class MasterShopPackageBase
    {
        public uint ID; // 고유 ID
        /// <summary>
        /// Only the exact text "True" makes the package buyable; any other value, including "true",
        /// does not.
        /// </summary>
        public string Buyable;
        public uint ProductID_TShopProduct_ID; // 요금 정보
        public string PackageTab; // 패키지 상품 상점 탭
        public uint LimitGroupID; // 제한 횟수 그룹 ID
        public uint BuyLimitCount; // 구매제한
        public uint BuyLimitResetTerm; // 구매 제한 리셋 되는 시간 주기
        public uint BuyLimitTime; // 패키지 시간 제한

        public uint PackageGroup; // 패키지 그룹 ID
        public string OfferShowTime; // 오퍼 상품이 상점에 진열되는 조건
        public string OfferType; // 상점 진열 되는 조건이 충족되었을 때 체크하는 조건
        public uint OfferValue_1; // DefsShop.PackageOfferType.LeagueRange 에는 하한값에 해당
        public uint OfferValue_2; // DefsShop.PackageOfferType.LeagueRange 에는 상한값에 해당

        public uint ItemId; // 아이템 ID
        public uint PopupUse;
        public string PopupCondition; // 활성화 조건
        public uint PopupConditionValue; // 활성화 조건 내 판정 비교 값
        /// <summary>
        /// Read below as a flag: any nonzero value means the popup shows only if it has never been
        /// shown before.
        /// </summary>
        public uint PopupOnce; // 1시간에 한 번만 활성화 조건을 체크하는지
        /// <summary>
        /// A percentage. Values of 100 or more always pass.
        /// </summary>
        public uint PopupRatio; // 랜덤 확률로 조건 충족되었는지 체크

        public uint BonusValue; // 보너스 지급 수치

        public uint Order; // 패키지 상품 순위
        public string Name; // 상품 이름
        public string PrefabAssetBundle;
        public string Prefab; // 패키지 상품 Prefab 이름
        public string PrefabPopup;

        public string Local_PackageGroupTitle; // 패키지 제목
        public string Local_PackageGroupSubTitle; // 패키지 설명
        public string Local_TitleItemInfo_1; // Section Info의 제목
        public string Local_TitleItemInfo_2; // Section Info의 제목
        public string Local_TitleItemInfo_3; // Section Info의 제목
        public string Local_MainItemInfo_1;
        public string Local_MainItemInfo_2;
        public string Local_MainItemInfo_3;
        public string Local_SubItemInfo_1;
        public string Local_SubItemInfo_2;
        public string Local_SubItemInfo_3;

        public string TextureAssetBundle;
        public string Texture1;
        public string Texture2;
        public string Texture3;
        public string Sprite1;
        public string Sprite2;
        public string Sprite3;

        public string GachaBoxCombine;
        public uint BeforePackageID;

        /// <summary>
        /// GACHA is the enum default and doubles as "not parsed yet". A tab that really is GACHA is
        /// parsed again on every read.
        /// </summary>
        DefsShop.CASH_SHOP_TYPE _tapType;
        DefsShop.PackageOfferType _offerType;
        DefsShop.PackageOfferShowTime _offerShowTime;
        DefsShop.PackagePopupCondition _popupCondition;

        /// <summary>
        /// 해당 패키지 상품 제공 상점 타입을 리턴합니다.
        /// 비동기 데이터 로딩이므로, 최초 제공 때는 호출하지 말아야 합니다.
        /// </summary>
        public DefsShop.CASH_SHOP_TYPE TabType
        {
            // Enum.Parse throws when PackageTab is null or not an enum name.
            get
            {
                if (_tapType == DefsShop.CASH_SHOP_TYPE.GACHA)
                {
                    _tapType = (DefsShop.CASH_SHOP_TYPE)System.Enum.Parse(typeof(DefsShop.CASH_SHOP_TYPE), PackageTab);
                }

                return _tapType;
            }
        }

        /// <summary>
        /// 다국어 처리된 패키지 상품 이름을 리턴합니다.
        /// (비동기 데이터 로딩이므로, 최초 제공 때는 호출하지 말아야 합니다)
        /// </summary>
        public string LocalizedName
        {
            get { return Localization.Get(Name); }
        }

        /// <summary>
        /// 해당 패키지 상품의 가격 정보를 리턴합니다.
        /// </summary>
        public MasterShopProductBase MasterProduct
        {
            get { return MasterTable.Instance.GetMasterShopProduct(ProductID_TShopProduct_ID); }
        }

        /// <summary>
        /// Throws if the price row for ProductID_TShopProduct_ID is missing.
        /// </summary>
        public string ProductName { get { return MasterProduct.ProductName; } }

        /// <summary>
        /// 해당 패키지 상품의 오퍼 타입을 리턴합니다.
        /// </summary>
        public DefsShop.PackageOfferType PackageOfferType
        {
            // None marks "not parsed yet". A row that really is None is parsed again on every
            // read, and an unknown name throws.
            get
            {
                if (_offerType == DefsShop.PackageOfferType.None)
                {
                    _offerType = (DefsShop.PackageOfferType)System.Enum.Parse(typeof(DefsShop.PackageOfferType), OfferType);
                }

                return _offerType;
            }
        }

        /// <summary>
        /// 해당 패키지 상품의 오퍼 노출 시간 타입을 리턴합니다.
        /// </summary>
        public DefsShop.PackageOfferShowTime PackageOfferShowTimeType
        {
            // Same lazy parse as PackageOfferType: None means not parsed, and a bad string throws.
            get
            {
                if (_offerShowTime == DefsShop.PackageOfferShowTime.None)
                {
                    _offerShowTime = (DefsShop.PackageOfferShowTime)System.Enum.Parse(typeof(DefsShop.PackageOfferShowTime), OfferShowTime);
                }

                return _offerShowTime;
            }
        }

        /// <summary>
        /// 해당 패키지 상품의 팝업 조건을 리턴합니다.
        /// </summary>
        public DefsShop.PackagePopupCondition PackagePopupConditionType
        {
            // Same lazy parse; an empty or unknown PopupCondition throws.
            get
            {
                if (_popupCondition == DefsShop.PackagePopupCondition.None)
                {
                    _popupCondition = (DefsShop.PackagePopupCondition)System.Enum.Parse(typeof(DefsShop.PackagePopupCondition), PopupCondition);
                }

                return _popupCondition;
            }
        }

        public uint CurrentLimitCount { get { return Singleton.Singleton<CashShopManager>.Instance.GetPackageBuyCount(LimitGroupID); } }
        public bool IsLimitedOffer { get { return BuyLimitCount > 0; } }
        /// <summary>
        /// When BuyLimitCount is 0 there is no limit and the package is never sold out.
        /// </summary>
        public bool IsSoldOut { get { return BuyLimitCount > 0 ? CurrentLimitCount >= BuyLimitCount : false; } }
        /// <summary>
        /// Case-sensitive: only "True" counts.
        /// </summary>
        public bool IsGachaBoxCombine { get { return GachaBoxCombine == "True"; } }

        public bool IsBuyable { get { return Buyable == "True"; } }

        /// <summary>
        /// Maps a flat reward slot to its item row. Box rows take Amount slots each and every other
        /// row takes one. Example: rows [box x3, gold] put slots 0 to 2 on the box and slot 3 on
        /// gold. With no match, every output stays 0.
        /// </summary>
        public void GetPackageItem( int rewardIndex, out uint type1, out uint type2, out uint amount )
        {
            var itemSet = MasterTable.Instance.GetMasterShopPackageItem( ItemId );

            type1 = 0;
            type2 = 0;
            amount = 0;

            if( itemSet != null )
            {
                uint itemCount = 0;
                for( int i = 0; i < itemSet.Length; ++i )
                {
                    // A non-box row matches only its own single slot within the inner loop.
                    for( int j = 0; j < ( DefsReward.ChangeRewardTypeToBoxType( (DefsReward.RewardType)itemSet[i].Type1 ) != DefsBox.BoxType.None ? itemSet[i].Amount : 1 ); ++j )
                    {
                        if( itemCount + j == rewardIndex )
                        {
                            type1 = itemSet[i].Type1;
                            type2 = itemSet[i].Type2;
                            amount = itemSet[i].Amount;
                            return;
                        }
                    }

                    if( DefsReward.ChangeRewardTypeToBoxType( (DefsReward.RewardType)itemSet[i].Type1 ) != DefsBox.BoxType.None )
                        itemCount += itemSet[i].Amount;
                    else
                        itemCount++;
                }
            }
        }

        /// <summary>
        /// Grouped packages are shown only if this package and its group head both pass. The group
        /// head is checked with needGroupCheck false, so the recursion stops one level down. Both
        /// IDs are then recorded so later calls with checkPackageGroupList skip them.
        /// </summary>
        public bool IsShowingPackage(DefsShop.CASH_SHOP_TYPE shopType, bool checkPackageGroupList = false, bool needGroupCheck = true)
        {
            if (checkPackageGroupList && Singleton.Singleton<CashShopManager>.Instance.IsInPackageGroupCheckList(ID))
                return false;

            if (TabType != shopType)
                return false;

            if (needGroupCheck && PackageGroup != 0)
            {
                bool result = _CheckShowing_OfferShowType();

                // 이 상품과 그룹된 상품들의 리스트를 모두 모아서 계산합니다.
                // 해당 그룹에 속한 상품만 특별 체크하려면 MasterShopPackageBase.IsShowingPackage를 사용해주세요.
                if (result)
                    result = Singleton.Singleton<CashShopManager>.Instance.GetMasterShopPackage(PackageGroup).IsShowingPackage(shopType, checkPackageGroupList, false);

                // These IDs are recorded whether the result is true or false.
                Singleton.Singleton<CashShopManager>.Instance.AddPackageGroupCheckList(ID);
                Singleton.Singleton<CashShopManager>.Instance.AddPackageGroupCheckList(PackageGroup);
                return result;
            }
            else
            {
                return _CheckShowing_OfferShowType();
            }
        }

        /// <summary>
        /// The order matters: buyability first, then the time window, then the sold-out state for
        /// packages that never reset, then the show-time rule.
        /// </summary>
        bool _CheckShowing_OfferShowType()
        {
            if (!IsBuyable)
                return false;

            // CheckTimeLimitPass is also true when the popup has never been shown, so a
            // time-limited package stays hidden until its popup is recorded.
            if (BuyLimitTime != 0 && CheckTimeLimitPass())
                return false;

            // A package whose limit resets stays visible when sold out.
            if (BuyLimitResetTerm == 0 && IsSoldOut)
                return false;

            switch (PackageOfferShowTimeType)
            {
                case DefsShop.PackageOfferShowTime.None:

                    return false;

                case DefsShop.PackageOfferShowTime.CanBuy:

                    return CheckOfferType();

                case DefsShop.PackageOfferShowTime.Always:

                    return true;

                case DefsShop.PackageOfferShowTime.SeasonPass: // 스타터팩 노출 기간이거나, 스타터팩이 있다면 시즌패스 숨김

                    return _CheckSeasonPassShow() && CheckOfferType();

                case DefsShop.PackageOfferShowTime.Popuped: // 팝업을 한번이라도 보면 구매 가능한 상태가됨

                    return Singleton.Singleton<CashShopManager>.Instance.CheckAlreayShowedPackagePopup(ID) && CheckOfferType();
            }

            return false;
        }

        /// <summary>
        /// Shown only when no season pass days remain and the starter package is not being shown.
        /// </summary>
        bool _CheckSeasonPassShow()
        {
            return Singleton.Singleton<CashShopManager>.Instance.GetSeasonPassRemainDay() == 0 && !Singleton.Singleton<CashShopManager>.Instance.CheckStarterPackageShow();
        }

        /// <summary>
        /// BuyLimitTime 을 체크합니다.
        /// </summary>
        public bool CheckTimeLimitPass()
        {
            // The time when the popup was last recorded, not the time of purchase. Default means
            // never recorded.
            var lastBuyedTime = Singleton.Singleton<CashShopManager>.Instance.CheckShowedPackageTime(ID);

            if (lastBuyedTime == default(System.DateTime))
            {
                return true;
            }

            // Example: recorded at 10:00 with BuyLimitTime 24 means the window has passed after
            // 10:00 the next day.
            if (Util.CheckTimePass(lastBuyedTime.AddHours(BuyLimitTime)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// OfferType 을 체크합니다.
        /// </summary>
        public bool CheckOfferType()
        {
            switch (PackageOfferType)
            {
                case DefsShop.PackageOfferType.None:

                    return true;

                case DefsShop.PackageOfferType.LeagueEqual:

                    return OfferValue_1 == Singleton.Singleton<LocalUserData>.Instance.league.league_master_id;

                case DefsShop.PackageOfferType.LeagueGreaterEqual:

                    return OfferValue_1 <= Singleton.Singleton<LocalUserData>.Instance.league.league_master_id;

                case DefsShop.PackageOfferType.LeagueLessEqual:

                    return OfferValue_1 >= Singleton.Singleton<LocalUserData>.Instance.league.league_master_id;

                case DefsShop.PackageOfferType.LeagueRange:

                    return OfferValue_1 <= Singleton.Singleton<LocalUserData>.Instance.league.league_master_id && OfferValue_2 >= Singleton.Singleton<LocalUserData>.Instance.league.league_master_id;
            }

            return false;
        }

        /// <summary>
        /// 지불 안내 정보를 표시하기 위한 오퍼타입 스트링을 리턴합니다
        /// </summary>
        public string GetOfferTypeString()
        {
            var masterLeague = MasterTable.Instance.GetMasterLeagueInfo(OfferValue_1);
            var masterLeague2 = MasterTable.Instance.GetMasterLeagueInfo(OfferValue_2);

            return Localization.Format(string.Format("Label_Package_OfferType_{0}", PackageOfferType),
                masterLeague == null ? string.Empty : masterLeague.LocalLeagueName,
                masterLeague2 == null ? string.Empty : masterLeague2.LocalLeagueName);
        }

        /// <summary>
        /// PopupCondition 조건을 만족시키는지 체크합니다.
        /// </summary>
        public bool CheckPopupCondition(DefsShop.PackagePopupCondition checkCondition, uint conditionValue)
        {
            if (!IsBuyable)
            {
                return false;
            }

            if (PopupUse == 0)
                return false;
            if (!CheckOfferType())
                return false;
            if (IsSoldOut)
                return false;

            // Both the condition type and its value must match exactly.
            if (PopupConditionValue != conditionValue
                || PackagePopupConditionType != checkCondition)
                return false;

            if (PopupOnce != 0 && Singleton.Singleton<CashShopManager>.Instance.CheckAlreayShowedPackagePopup(ID))
                return false;

            // Needs at least one purchase of the previous package first. BuyLimitCount is looked
            // up by that ID as a limit group.
            if (BeforePackageID != 0)
                if (Singleton.Singleton<CashShopManager>.Instance.GetPackageBuyCount(BeforePackageID) == 0)
                    return false;

            if (PopupRatio < 100)
            {
                // Range gives an integer from 0 to 99. Example: PopupRatio 30 passes on about 30%
                // of calls.
                int randPercent = UnityEngine.Random.Range(0, 100);
                return randPercent < PopupRatio;
            }

            return true;
        }

        /// <summary>
        /// Records that the popup was shown, for the package and also for its group head. Without
        /// force, it records only when nothing has been recorded yet, so the first time is kept.
        /// </summary>
        public void SendPackagePopup(bool force)
        {
            if (PopupUse != 0)
            {
                if (!force)
                {
                    var lastBuyedTime = Singleton.Singleton<CashShopManager>.Instance.CheckShowedPackageTime(ID);
                    if (lastBuyedTime != default(System.DateTime))
                        return;
                }

                Singleton.Singleton<CashShopManager>.Instance.SendPackagePopup(ID);
                if (PackageGroup != 0)
                    Singleton.Singleton<CashShopManager>.Instance.SendPackagePopup(PackageGroup);
            }
        }

        /// <summary>
        /// Always refreshes the shown time first, which starts the BuyLimitTime window again.
        /// </summary>
        public void Popup(DefsShop.PackagePopupCondition popupCondition)
        {
            // 팝업 보여준 시간 기록 타임아웃 갱신
            SendPackagePopup(true);

            switch (popupCondition)
            {
                case DefsShop.PackagePopupCondition.GameEnter:
                case DefsShop.PackagePopupCondition.TutorialEnd:
                    // 아래는 즉시 팝업을 뿌려야 하는 특수 조건
                    Singleton.Singleton<NotificationManager>.Instance.PushNotification(new NotificationProductsData(this), null);
                    break;

                default:
                    // 아래는 다른 팝업이 끝난 후에 팝업이 뜨는 조건
                    Singleton.Singleton<NotificationManager>.Instance.ReserveNotification(new NotificationProductsData(this));
                    break;
            }
        }
    }

    /// <summary>
    /// 패키지 판매 상품의 개별 보상 정보
    /// </summary>
    [System.Serializable]
    public class MasterShopPackageItem
    {
        public uint ID;
        public uint Type1;
        public uint Type2;
        public uint Amount;
    }
}
