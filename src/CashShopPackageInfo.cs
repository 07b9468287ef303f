/*
 * Drives one cash-shop package card. UpdateProductInfo stores the master package record, fills
 * whichever optional widgets are wired, and derives a Normal, SoldOut or Locked state that picks a
 * visual variant and greys the card. OnClickPackage either pushes a grouped-products notification
 * or starts a store purchase through _BuyPackage. _BuyPackage records the package being bought and
 * registers _UpdateGetItem as the purchase callback. That callback hooks the server response: it
 * sorts reward arrays into box, no-box and custom-action lists, and on success shows them in a
 * GachaPopup whose close refreshes the card and resumes notifications. The reward lists and
 * _purchasedMasterPackageData carry state between these steps, so rewards are only sorted
 * correctly for a purchase started through _BuyPackage.
 */
using UnityEngine;
using DefsShop;
using MasterData;
using System.Collections.Generic;
using DefsEnum;
using LitJson;
using MafiaDebug;
using Singleton;

public class CashShopPackageInfo : MonoBehaviour
{
	/// <summary>
	/// Root whose child textures, sprites and UIDisableLabels, inactive ones included, are greyed
	/// by _SetGray; when null, greying is skipped entirely.
	/// </summary>
	public GameObject objetUIRoot;
	public UILabel labelPackageName;
	public UILabel labelLimitedCount;
	/// <summary>
	/// Countdown for timed packages; a timed package without one is reported to designers instead.
	/// </summary>
	public Cooltimer cooltimer;
	public GameObject limitedOffer;
	public LabelGradeArray labelPrice;

	// new product info
	public UILabel titleLabelProductInfo1;
	public UILabel titleLabelProductInfo2;
	public UILabel titleLabelProductInfo3;
	public UILabel mainLabelProductInfo1;
	public UILabel mainLabelProductInfo2;
	public UILabel mainLabelProductInfo3;
	public UILabel subLabelProductInfo1;
	public UILabel subLabelProductInfo2;
	public UILabel subLabelProductInfo3;

	public UITexture texture1;
	public UITexture texture2;
	public UITexture texture3;
	public UISprite sprite1;
	public UISprite sprite2;
	public UISprite sprite3;
	public CashShopPackageBonus packageBonus;

	/// <summary>
	/// Selected with the PackageState value cast to int, so its indices 0, 1 and 2 correspond to
	/// Normal, SoldOut and Locked.
	/// </summary>
	public ObjectSelector packageStateSelector;
	public UILabel labelLock;

	// 구매 종료시 호출
	[HideInInspector]
	public System.Action OnBuyEndCallBack = null;

	/// <summary>
	/// Recomputed on every info refresh; purchases only proceed while it is NormalState.
	/// </summary>
	protected PackageState _packageState;

	/// <summary>
	/// Box rewards as gacha entries; with box combining on, later box slots merge into entry 0, and
	/// _ShowRewards appends one extra no-box entry at the end.
	/// </summary>
	protected List<GachaPopupData> _packageRewards = new List<GachaPopupData>();
	/// <summary>
	/// Rewards whose slot type maps to no box, shown together as the final popup entry.
	/// </summary>
	protected List<BaseReward> _packageNoBoxRewards = new List<BaseReward>();
	/// <summary>
	/// Nickname change coupon rewards, handed to the shop manager after the popup closes rather
	/// than shown as items.
	/// </summary>
	protected List<BaseReward> _packageCustomActionRewards = new List<BaseReward>();

	/// <summary>
	/// Displayed package; it must be set by UpdateProductInfo before any other method runs, since
	/// they read it directly.
	/// </summary>
	protected MasterShopPackageBase _masterPackageData = null;
	/// <summary>
	/// Last applied grey state, starting false; _SetGray only walks the hierarchy when the request
	/// differs from it.
	/// </summary>
	protected bool _gray;
	protected bool _popuped;
	/// <summary>
	/// Package of the purchase in flight; set before the store call so _PushRewardsInfo can read
	/// each slot's configured type, and cleared after success.
	/// </summary>
	protected MasterShopPackageBase _purchasedMasterPackageData;

	protected enum PackageState
	{
		NormalState,
		SoldOutState,
		LockedState
	}

	/// <summary>
	/// Stores the record and flag, then redraws everything; derived cards call this first and draw
	/// their extra content afterwards.
	/// </summary>
	public virtual void UpdateProductInfo(MasterShopPackageBase masterPackageBase, bool isPopuped = false)
	{
		_masterPackageData = masterPackageBase;
		_popuped = isPopuped;
		_UpdatePackageInfo();
	}

	/// <summary>
	/// Redraws every wired widget from _masterPackageData, skipping unwired ones, and re-derives
	/// the state; it also runs again after a purchase's reward popup closes.
	/// </summary>
	protected void _UpdatePackageInfo()
	{
		if (labelPackageName != null)
		{
			labelPackageName.text = _masterPackageData.LocalizedName;
		}
		if (labelLimitedCount != null)
		{
			// A limit of zero means no purchase cap, so a wired counter label is flagged to
			// designers as a prefab mistake, yet the label is still filled.
			if (_masterPackageData.BuyLimitCount == 0)
			{
				Util.ShowErrorForDesigner(string.Format("구매 제한 수량이 0인 프리팹에 구매제한 Label이 연결되어 있습니다. 지워주세요. ID:{0}, Prefab:{1} ", _masterPackageData.ID, _masterPackageData.Prefab));
			}
			// Shows remaining over maximum: BuyLimitCount 5 with CurrentLimitCount 2 gives 3 of 5
			// through the CODE_VALUE_PER_MAXVALUE format.
			labelLimitedCount.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", _masterPackageData.BuyLimitCount - _masterPackageData.CurrentLimitCount, _masterPackageData.BuyLimitCount);
		}
		if (cooltimer != null)
		{
			System.DateTime buyEndTime = Singleton<CashShopManager>.Instance.CheckShowedPackageTime(_masterPackageData.ID);
			// A default DateTime from the manager is treated as no recorded time for this package.
			if (new System.DateTime() != buyEndTime)
			{
				// The countdown ends BuyLimitTime hours after the returned time, e.g. a time of
				// 10:00 with BuyLimitTime 24 ends at 10:00 the next day.
				cooltimer.StartCoolTime(buyEndTime.AddHours(_masterPackageData.BuyLimitTime), null);
			}
			else if (new System.DateTime() == buyEndTime && _masterPackageData.BuyLimitTime != 0)
			{
				// With no recorded time, a timed package counts down from the current server time
				// instead.
				cooltimer.StartCoolTime(Util.GetServerTime().AddHours(_masterPackageData.BuyLimitTime), null);
			}
		}
		else
		{
			// Packages with BuyLimitTime 0 need no timer, so only timed ones are reported as
			// missing it.
			if (_masterPackageData.BuyLimitTime != 0)
			{
				Util.ShowErrorForDesigner(string.Format("패키지 프리팹에 시간표시 할 CoolTimer가 없습니다. 추가해 주세요. ID:{0}, Prefab:{1} ", _masterPackageData.ID, _masterPackageData.Prefab));
			}
		}

		if (limitedOffer != null)
		{
			limitedOffer.SetActive(_masterPackageData.IsLimitedOffer);
		}

		// The price text is built from both the master record and the store's product entry,
		// looked up by ProductName.
		UnityEngine.Purchasing.Product product = Singleton<StoreManager>.Instance.GetProductInfoByProductName(_masterPackageData.ProductName);
		if (labelPrice != null)
		{
			labelPrice.SetLabel(DefsShopClass.GetLocalizedPackagePrice(_masterPackageData, product), 0u);
		}

		// Every text slot is a localization key resolved here, so master data holds keys, not
		// display text.
		if (titleLabelProductInfo1 != null)
			titleLabelProductInfo1.text = Localization.Get(_masterPackageData.Local_TitleItemInfo_1);
		if (titleLabelProductInfo2 != null)
			titleLabelProductInfo2.text = Localization.Get(_masterPackageData.Local_TitleItemInfo_2);
		if (titleLabelProductInfo3 != null)
			titleLabelProductInfo3.text = Localization.Get(_masterPackageData.Local_TitleItemInfo_3);

		if (mainLabelProductInfo1 != null)
			mainLabelProductInfo1.text = Localization.Get(_masterPackageData.Local_MainItemInfo_1);
		if (mainLabelProductInfo2 != null)
			mainLabelProductInfo2.text = Localization.Get(_masterPackageData.Local_MainItemInfo_2);
		if (mainLabelProductInfo3 != null)
			mainLabelProductInfo3.text = Localization.Get(_masterPackageData.Local_MainItemInfo_3);

		if (subLabelProductInfo1 != null)
			subLabelProductInfo1.text = Localization.Get(_masterPackageData.Local_SubItemInfo_1);
		if (subLabelProductInfo2 != null)
			subLabelProductInfo2.text = Localization.Get(_masterPackageData.Local_SubItemInfo_2);
		if (subLabelProductInfo3 != null)
			subLabelProductInfo3.text = Localization.Get(_masterPackageData.Local_SubItemInfo_3);

		if (texture1 != null)
		{
			// All three textures load from the single bundle named on the package record.
			texture1.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(_masterPackageData.TextureAssetBundle, _masterPackageData.Texture1, LoadedAssetType.DontMind);
		}
		if (texture2 != null)
		{
			texture2.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(_masterPackageData.TextureAssetBundle, _masterPackageData.Texture2, LoadedAssetType.DontMind);
		}
		if (texture3 != null)
		{
			texture3.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(_masterPackageData.TextureAssetBundle, _masterPackageData.Texture3, LoadedAssetType.DontMind);
		}

		if (sprite1 != null)
			sprite1.spriteName = _masterPackageData.Sprite1;
		if (sprite2 != null)
			sprite2.spriteName = _masterPackageData.Sprite2;
		if (sprite3 != null)
			sprite3.spriteName = _masterPackageData.Sprite3;

		if (packageBonus != null)
		{
			packageBonus.UpdateBonus(_masterPackageData.BonusValue);
		}

		// State is re-derived on every refresh, so sold-out or locked status follows the latest
		// master data.
		_UpdatePackageState();
	}

	/// <summary>
	/// Later checks override earlier ones: a package failing CheckOfferType that is also sold out
	/// with a nonzero reset term ends in SoldOutState, not LockedState.
	/// </summary>
	protected void _UpdatePackageState()
	{
		_packageState = PackageState.NormalState;

		if (_masterPackageData.CheckOfferType() == false)
		{
			_packageState = PackageState.LockedState;
		}

		// Sold out only counts for packages with a reset term; a sold-out package with
		// BuyLimitResetTerm 0 stays Normal or Locked here.
		if (_masterPackageData.BuyLimitResetTerm != 0 && _masterPackageData.IsSoldOut)
		{
			_packageState = PackageState.SoldOutState;
		}

		if(packageStateSelector != null)
			packageStateSelector.Select((int)_packageState);

		// Both non-normal states grey the card; only Locked also writes the offer-type text into
		// labelLock.
		switch (_packageState)
		{
		case PackageState.NormalState:
			_SetGray(false);
			break;
		case PackageState.SoldOutState:
			_SetGray(true);
			break;
		case PackageState.LockedState:
			_SetGray(true);
			// labelLock is optional like the other widgets and skipped when null.
			if (labelLock != null)
				labelLock.text = _masterPackageData.GetOfferTypeString();
			break;
		}
	}

	/// <summary>
	/// Applies greyscale to every texture and sprite and the disabled look to every UIDisableLabel
	/// under objetUIRoot, inactive children included; an unchanged request returns without touching
	/// the hierarchy.
	/// </summary>
	private void _SetGray(bool enable)
	{
		if (objetUIRoot == null)
		{
			return;
		}

		if (_gray != enable)
		{
			_gray = enable;

			UITexture[] textures = objetUIRoot.GetComponentsInChildren<UITexture>(true);
			// it contains disable objects too~!!!
			for (int textureIndex = 0; textureIndex < textures.Length; textureIndex++)
			{
				textures[textureIndex].SetGrayScale(_gray);
			}

			UISprite[] spites = objetUIRoot.GetComponentsInChildren<UISprite>(true);
			for (int spriteIndex = 0; spriteIndex < spites.Length; spriteIndex++)
			{
				spites[spriteIndex].GrayScale(_gray);
			}

			UIDisableLabel[] labels = objetUIRoot.GetComponentsInChildren<UIDisableLabel>(true);
			for (int labelIndex = 0; labelIndex < labels.Length; labelIndex++)
			{
				labels[labelIndex].SetDisable(_gray);
			}
		}
	}

	/// <summary>
	/// Maps the package ID to the product master ID that the store call sends alongside the store
	/// product name and ID.
	/// </summary>
	private uint GetPackageMasterProductID(MasterShopPackageBase masterBuyPackage)
	{
		return DefsShopProduct.GetPackageProductMasterID(masterBuyPackage.ID);
	}

	/// <summary>
	/// Grouped packages, those with a nonzero PackageGroup, are not bought here; a notification
	/// carrying the package is pushed instead. Sold-out and locked cards both get the sold-out
	/// warning.
	/// </summary>
	public virtual void OnClickPackage()
	{
        if (_masterPackageData.PackageGroup != 0)
        {
            Singleton<NotificationManager>.Instance.PushNotification(new NotificationProductsData(_masterPackageData));
            return;
        }

		if (_packageState == PackageState.NormalState)
		{
            _BuyPackage(_masterPackageData);
		}
		else
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Package_Sold_Out"), SimpleInfoPopupData.SimpleInfoType.Warning);
		}
	}

    protected void _BuyPackage(MasterShopPackageBase masterBuyPackage)
    {
		// The state is rechecked because callers such as the select card's buttons reach this
		// method without going through OnClickPackage.
		if (_packageState == PackageState.NormalState)
		{
			if (masterBuyPackage.BuyLimitTime != 0)
			{
				// 패키지 시간 체크는 오픈시점에 하고(구매에서 천번심사)
				bool isEnded = masterBuyPackage.CheckTimeLimitPass();
				// A timed package whose limit has passed shows an ended notice and never reaches
				// the store.
				if (isEnded == true)
				{
					PopupManager.InfoOK("Label_Package_ALREADY_ENDED", null);
					return;
				}
			}
			uint productId = GetPackageMasterProductID(masterBuyPackage);
			// Must be set before BuyProduct so the reward handler can resolve each slot's type
			// from this package.
			_purchasedMasterPackageData = masterBuyPackage;
			Singleton<StoreManager>.Instance.BuyProduct(masterBuyPackage.ProductName, masterBuyPackage.MasterProduct.ProductID, productId, _UpdateGetItem);
		}
		else
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Package_Sold_Out"), SimpleInfoPopupData.SimpleInfoType.Warning);
		}
    }

	/// <summary>
	/// Receives the item-grant packet from the store and only registers handlers on it; rewards are
	/// sorted and shown when those response callbacks fire.
	/// </summary>
	private void _UpdateGetItem(WASPacketBase wasINAPP_GET_ITEM)
	{
		MafiaDebug.Debug.Log("[IAP]", "CashShopPackageInfo _UpdateGetItem :\n{0}");

		// Lists are reset per purchase so rewards from an earlier purchase are not shown again.
		_packageRewards.Clear();
		_packageNoBoxRewards.Clear();
		_packageCustomActionRewards.Clear();

		// 포인트 갱신 멈춤, 미션 아이콘 띄우기 중지
		RadioStation.SetStopCurrencyUpdate(true);
		Singleton<NotificationManager>.Instance.SetNotificationStop(true);
		
		// Each custom field rewardsN holds the rewards for package slot N-1, e.g. rewards3 goes to
		// slot index 2; other field names are ignored, and the handler reports Success for every
		// field.
		wasINAPP_GET_ITEM.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
		{
			if (_str == "rewards1")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(0, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards1 count {0}", rewards.Length));
			}
			else if (_str == "rewards2")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(1, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards2 count {0}", rewards.Length));
			}
			else if (_str == "rewards3")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(2, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards3 count {0}", rewards.Length));
			}
			else if (_str == "rewards4")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(3, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards4 count {0}", rewards.Length));
			}
			else if (_str == "rewards5")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(4, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards5 count {0}", rewards.Length));
			}
			else if (_str == "rewards6")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(5, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards6 count {0}", rewards.Length));
			}
			else if (_str == "rewards7")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(6, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards7 count {0}", rewards.Length));
			}
			else if (_str == "rewards8")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(7, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards8 count {0}", rewards.Length));
			}
			else if (_str == "rewards9")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(8, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards9 count {0}", rewards.Length));
			}
			else if (_str == "rewards10")
			{
				BaseReward[] rewards = JsonMapper.ToObject<BaseReward[]>(_reader);
				_PushRewardsInfo(9, rewards);
				MafiaDebug.Debug.Log("[IAP]", string.Format("CashShopPackageInfo Get_Item rewards10 count {0}", rewards.Length));
			}

			return WasDataResult.Success;
		};

		// Success path: refresh user data, open the reward popup, fire the buy-end callback, then
		// clear the in-flight package.
		wasINAPP_GET_ITEM.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			MafiaDebug.Debug.Log("[IAP]", "CashShopPackageInfo Get_Item Success");
			RadioStation.UserDataUpdated();
			_ShowRewards();
			
			if (OnBuyEndCallBack != null)
			{
				OnBuyEndCallBack();
			}
			_purchasedMasterPackageData = null;
			// 구매 완료 후 포인트 갱신 처리
			// 미션,출석 아이콘 띄우기
			// -> GachaPopup CloseState로 이동
		};
		// Error paths only resume the currency updates and notifications paused above; the reward
		// lists stay until the next purchase clears them.
		wasINAPP_GET_ITEM.resWasDataErrorFn += (MasterData.WASObject_Error _packet) =>
		{
			RadioStation.SetStopCurrencyUpdate(false);
			Singleton<NotificationManager>.Instance.SetNotificationStop(false);
		};
		wasINAPP_GET_ITEM.resNetErrorFn += (WASPacketBase _packet) =>
		{
			RadioStation.SetStopCurrencyUpdate(false);
			Singleton<NotificationManager>.Instance.SetNotificationStop(false);
		};
	}

	/// <summary>
	/// Sorts one slot's rewards by the slot type configured on the purchased package: non-box types
	/// go to the no-box list, the nickname change coupon to the custom-action list, and box types
	/// become gacha entries. Empty arrays are ignored.
	/// </summary>
	private void _PushRewardsInfo(int rewardIndex, MasterData.BaseReward[] rewards)
	{
		if (rewards.Length == 0)
		{
			return;
		}

		if (_purchasedMasterPackageData == null)
		{
			MafiaDebug.Debug.LogError("_purchasedMasterPackageData is null");
			return;
		}

		uint type1 = 0;
		uint type2 = 0;
		uint amount = 0;

		// The slot's master type1 and type2 choose the path and grade; the server's array supplies
		// the actual items and amounts.
		_purchasedMasterPackageData.GetPackageItem(rewardIndex, out type1, out type2, out amount);

		DefsBox.BoxType boxType = DefsReward.ChangeRewardTypeToBoxType((DefsReward.RewardType)type1);

		if (boxType == DefsBox.BoxType.None)
		{
			DefsReward.RewardType crewardType = (DefsReward.RewardType)type1;
			if (crewardType == DefsReward.RewardType.NICKNAME_CHANGE_COUPON)
			{
				_packageCustomActionRewards.AddRange(rewards);
			}
			else
			{
				_packageNoBoxRewards.AddRange(rewards);
			}
		}
		else
		{
			MasterRewardTable masterReward = MasterTable.Instance.GetMasterRewardInfo(type1, type2);

			// 보석과 코인 박스는 결합이 가능하게 한다.
			if (_purchasedMasterPackageData.IsGachaBoxCombine && 0 < _packageRewards.Count)
			{
				// With combining on, every box slot after the first merges into entry 0: an item
				// matching on type1 and type2 adds its amount, so amounts 100 and 50 become one
				// entry of 150; otherwise it is appended.
				bool isExist = false;

				for (int ixReward = 0; ixReward < rewards.Length; ++ixReward)
				{
					isExist = false;

					for (int ixExist = 0; ixExist < _packageRewards[0].gachaRewards.Count; ++ixExist)
					{
						if (rewards[ixReward].type1 == _packageRewards[0].gachaRewards[ixExist].type1 && rewards[ixReward].type2 == _packageRewards[0].gachaRewards[ixExist].type2)
						{
							_packageRewards[0].gachaRewards[ixExist].amount += rewards[ixReward].amount;
							isExist = true;
							break;
						}
					}

					if (isExist == false)
					{
						_packageRewards[0].gachaRewards.Add(rewards[ixReward]);
					}
				}
			}
			else
			{
				// The first box slot, or every box slot when combining is off, becomes its own
				// entry graded by the master reward table.
				_packageRewards.Add(new GachaPopupData(rewards, boxType, masterReward.RewardGrade));
			}
		}
	}

	/// <summary>
	/// The no-box entry is always appended after the box entries, even when it holds no rewards.
	/// </summary>
	private void _ShowRewards()
	{
		_packageRewards.Add(new GachaPopupData(_packageNoBoxRewards.ToArray(), DefsBox.BoxType.None, 0));
		// On popup close, custom-action rewards go to the manager, the card is refreshed or the
		// page rebuilt, and notifications resume; the currency animation only plays when no
		// notification is queued.
		PopupManager.Open<GachaPopup>(_packageRewards.ToArray(), null, (x) =>
		{
			Singleton<CashShopManager>.Instance.ShowCustomActionRewards(_packageCustomActionRewards);
			
			if (_masterPackageData != null)
			{
				// 재고가 다 떨어지고, 초기화 주기가 있는 상품이면 갱신을 다시 요청한다.
				if (_masterPackageData.IsSoldOut)
				{
					// 리셋 주기가 없는 상품이면 페이지 상품 갱신
					if (_masterPackageData.BuyLimitResetTerm == 0)
					{
						// A sold-out package without a reset term triggers the shop update
						// broadcast, which CashShopPage_Package uses to rebuild its grid.
						RadioStation.ShopPackageUpdate();
					}
					// 있으면 ~
					else
					{
						// With a reset term the card stays and is redrawn, so _UpdatePackageState
						// turns it to SoldOut.
						_UpdatePackageInfo();
					}
				}
				else
				{
					// 상품 정보 갱신해주기
					_UpdatePackageInfo();
				}
			}
			
			// 갱신을 하고
			// 포인트 갱신 시작
			// 진행중인 미션 아이콘 띄우기 시작
			// 새로운 미션 아이콘 띄우기 시작			
			if (Singleton<NotificationManager>.Instance.HasNotification == false)
			{
				RadioStation.DoCurrencyAnimation();
			}
			// Notifications resume whether or not the currency animation played.
			Singleton<NotificationManager>.Instance.SetNotificationStop(false); 
		});
	}

	/// <summary>
	/// Opens the reward detail popup for the displayed package.
	/// </summary>
	public void OnClickPackageRewardInfo()
	{
		PopupManager.Open<PackageRewardInfoPopup>(_masterPackageData);
	}
}
