/*
 * Shows one family-shop product: icon, name, grade, remaining stock and FP price, plus level and
 * card progress for owned guns, accessories and gun add-ons. A stocked cell opens a buy popup that
 * is given the owning tab's refresh method. For wild cards it opens a gun selection instead, and
 * this cell sends the result as a purchase packet and refreshes the tab on success. Sold-out cells
 * are greyed and only show a notice when tapped. With a non-negative delay, the product slides
 * into place as the cell is filled.
 */
using UnityEngine;
using System.Linq;
using Singleton;

public class BuyButtonCellData
{
	public DefsReward.RewardType productType;
	public uint price;
	public uint count;

	public System.Action buyCallback;

	public BuyButtonCellData(DefsReward.RewardType type, uint p, uint c, System.Action callback)
	{
		productType = type;
		price = p;
		count = c;
		buyCallback = callback;
	}
}

public class FamilyShopCell : GridCellBase
{
	public FamilyShopTab shopTab;
	public GameObject productPivot;
	public UITexture productIcon;
	public TextureGradeArray productBackgroundGrade;
	public ObjectSelector levelSelector;
	public UIProgressBar levelGauge;
	public UILabel levelCountLabel;
	public UILabel levelLabel;
	public UILabel amountLabel;
	public GameObject soldOut;
	public GrayScaleButton cellButton;
	public UILabel productName;
	public GunLabelGrade productGrade;
	public UILabel priceLabel;
	public ObjectSelector effectSelector;

	private MasterData.MasterRewardTable _rewardInfo;
	private MasterData.WASObject_FamilyShopProduct _productData;
	private Color _initialPriceLabelColor;
	private Color _initialPriceLabelEffectColor;
	public LeanTweenType tweenType = LeanTweenType.easeOutQuart;

	/// <summary>
	/// Stock left to buy, or 0 when no product is set, e.g. amount 5 with 2 bought gives 3.
	/// </summary>
	private uint RemainCount
	{
		get
		{
			if (_productData == null)
				return 0;
			else
				return _productData.amount - _productData.buy_amount;
		}
	}

	/// <summary>
	/// Grade from the reward table, or 0 without one; it is also used as the grade enum and the
	/// effect index.
	/// </summary>
	public uint ProductRarity
	{
		get
		{
			if (_rewardInfo == null)
				return 0;
			else
				return _rewardInfo.RewardGrade;
		}
	}

	/// <summary>
	/// Key under which FamilyShopTab stores this cell; 0 when there is no product data.
	/// </summary>
	public uint ShopIndex
	{
		get
		{
			if (_productData == null)
				return 0;
			else
				return _productData.family_shop_idx;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		// Kept so that UpdateUI can restore the price color after showing the not-enough-FP color.
		_initialPriceLabelColor = priceLabel.color;
		_initialPriceLabelEffectColor = priceLabel.effectColor;
	}

	public void OnDisable()
	{
		// Stops a pending grade effect when the cell is disabled before the effect fires.
		CancelInvoke("_ShowEffect");
	}

	private void OnDestroy()
	{
		productIcon.Release();
	}

	protected override void UpdateCellData(object data)
	{
		FamilyShopCellData info = data as FamilyShopCellData;
		UpdateUI(info.productInfo, info.rewardInfo);

		// FamilyShopTab passes -1 when no animation is wanted, so only a delay of 0 or more slides
		// the product in.
		if (0 <= info.delay)
		{
			// Shifts the pivot 490 units up, and the tween below brings its local Y to 0 over 0.2
			// seconds after the delay; e.g. the third cell, with delay 0.2, starts moving 0.2
			// seconds later.
			productPivot.transform.localPosition += new Vector3(0, 490f, 0); 

			System.Collections.Hashtable hash = new System.Collections.Hashtable();
			hash.Add("delay", info.delay);
			hash.Add("ease", tweenType);
			hash.Add("useEstimatedTime", true);

			Invoke("_ShowEffect", 0.2f);

			LeanTween.cancel(productPivot.gameObject);
			LeanTween.moveLocalY(productPivot.gameObject, 0, 0.2f, hash);
		}
	}

	protected void _ShowEffect()
	{
		if (_rewardInfo == null)
			return;

		// Rare, Epic and Common use their grade value as the selector index; any other grade
		// selects index 0.
		switch ((GunGrade)_rewardInfo.RewardGrade)
		{
			case GunGrade.Rare:
			case GunGrade.Epic:
			case GunGrade.Common:
				{
					effectSelector.Select((int)_rewardInfo.RewardGrade);
				}
				break;
			default:
				{
					effectSelector.Select(0);
				}
				break;
		}
	}

	public void UpdateUI(
		MasterData.WASObject_FamilyShopProduct shopData, 
		MasterData.MasterRewardTable rewardData)
	{
		_productData = shopData;
		_rewardInfo = rewardData;

		// Without a reward table the cell keeps whatever it showed before.
		if (_rewardInfo == null)
		{
			MafiaDebug.Debug.LogError(
				string.Format("There is nothing for reward type1 : {0} , type2: {1}", shopData.type1, shopData.type2));
			return;
		}
		// Level parts stay hidden unless the user owns the item in the matching branch below.
		levelSelector.gameObject.SetActive(false);

		productGrade.SetDisable(false);

		switch ((DefsReward.RewardType)shopData.type1)
		{
			case DefsReward.RewardType.GUN:
				{
					productGrade.SetGradeLabel((GunGrade)ProductRarity);
					MasterData.WAS_GunInfo gun = Singleton<LocalUserData>.Instance.GetGunInfo(shopData.type2);

					if (gun != null)
					{
						levelSelector.gameObject.SetActive(true);
						// Index 1 is the max-level state, which shows only the card count;
						// otherwise count/max is shown and the gauge is filled, e.g. 3/10 gives
						// 0.3.
						levelSelector.Select((gun.IsMaxLevel) ? 1 : 0);
						levelLabel.text = gun.gun_level.ToString();
							
						if (gun.IsMaxLevel)
						{
							levelCountLabel.text = gun.gun_count.ToString();
						}
						else
						{
							levelCountLabel.text = string.Format("{0}/{1}", gun.gun_count.ToString(), gun.gun_max_count.ToString());
							levelGauge.value = (float)gun.gun_count / (float)gun.gun_max_count;				
						}
					}
				}
				break;
			case DefsReward.RewardType.ACCESSORY:
				{
					productGrade.SetGradeLabel((GunGrade)ProductRarity);
					MasterData.WAS_CharacterAcc accessory = Singleton<LocalUserData>.Instance.GetCharacterAccessory(shopData.type2);

					if (accessory != null)
					{
						levelSelector.gameObject.SetActive(true);
						levelSelector.Select((accessory.IsMaxLevel) ? 1 : 0);
						levelLabel.text = accessory.acc_level.ToString();

						if (accessory.IsMaxLevel)
						{
							levelCountLabel.text = accessory.acc_count.ToString();
						}
						else
						{
							levelCountLabel.text = string.Format("{0}/{1}", accessory.acc_count.ToString(), accessory.acc_max_count.ToString());
							levelGauge.value = (float)accessory.acc_count / (float)accessory.acc_max_count;
						}
					}
				}
				break;
			case DefsReward.RewardType.GUN_ADDON:
				{
					productGrade.SetGradeLabel((GunGrade)ProductRarity);
					MasterData.WAS_GunAddOn addon = Singleton<LocalUserData>.Instance.GetGunAddOn(shopData.type2);

					if (addon != null)
					{
						levelSelector.gameObject.SetActive(true);
						levelSelector.Select((addon.IsMaxLevel) ? 1 : 0);
						levelLabel.text = addon.gun_addon_level.ToString();

						if (addon.IsMaxLevel)
						{
							levelCountLabel.text = addon.gun_addon_count.ToString();
						}
						else
						{
							levelCountLabel.text = string.Format("{0}/{1}", addon.gun_addon_count.ToString(), addon.gun_addon_max_count.ToString());
							levelGauge.value = (float)addon.gun_addon_count / (float)addon.gun_addon_max_count;
						}
					}
				}
				break;
			default:
				{
					productGrade.HideGradeLabel();
				}
				break;
		}

		productName.text = _rewardInfo.GetRewardName();

		productIcon.mainTexture = _rewardInfo.GetRewardIcon();
		productBackgroundGrade.SetGrade(_rewardInfo.RewardGrade);

		// A stocked product is enabled, and its price shows in the normal color, or in the
		// not-enough color when the user's FP is below unit_fp.
		if (0 < RemainCount)
		{
			productIcon.SetGrayScale(false);
			productBackgroundGrade.Texture.SetGrayScale(false);

			cellButton.isEnabled = true;
			soldOut.gameObject.SetActive(false);

			amountLabel.gameObject.SetActive(true);
			priceLabel.gameObject.SetActive(true);
			amountLabel.text = Localization.Format("Family_Shop_ProductCount", RemainCount);

			priceLabel.text = shopData.unit_fp.ToString();

			if(!Singleton<LocalUserData>.Instance.IsEnoughFP(shopData.unit_fp))
				priceLabel.color = Singleton<ItemManager>.Instance.notEnoughColor;
			else
				priceLabel.color = _initialPriceLabelColor;
		}
		else
		{
			cellButton.isEnabled = false;
			productGrade.SetDisable(true);
			productIcon.SetGrayScale(true);
			productBackgroundGrade.Texture.SetGrayScale(true);
		
			soldOut.gameObject.SetActive(true);
			amountLabel.gameObject.SetActive(false);
			priceLabel.gameObject.SetActive(false);

			// The sold-out notice is bound to onDisableClick, which is cleared first so that
			// repeated updates add only one handler.
			cellButton.onDisableClick.Clear();
			cellButton.onDisableClick.Add(new EventDelegate(() =>
				{
					SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_SoldOut"), SimpleInfoPopupData.SimpleInfoType.Warning);
				}));
		}
	}

	public void OnOpenDetailPopup()
	{
		// Guns and gun add-ons open their detail popups by type2, accessories do nothing, and any
		// other type shows a no-detail warning.
		switch ((DefsReward.RewardType)_productData.type1)
		{
			case DefsReward.RewardType.GUN:
				{					
					PopupManager.Open<GunInfoPopup>(new GunInfoPopupData(_productData.type2));
				}
				break;
			case DefsReward.RewardType.ACCESSORY:
				break;
			case DefsReward.RewardType.GUN_ADDON:
				{
					PopupManager.Open<GunAddonDetailPopup>(_productData.type2);
				}
				break;
			default:
				{
					SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_info_Msg_NoDetail"), SimpleInfoPopupData.SimpleInfoType.Warning);
				}
				break;
		}
	}

	public void OpenBuyPopup()
	{
		// RemainCount is unsigned, so this only stops a sold-out product.
		if (0 >= RemainCount)
			return;

		// Wild cards go through gun selection with stock, rarity and unit price; every other type
		// opens the generic buy popup, which receives ForceUpdateShopList.
		switch((DefsReward.RewardType)_productData.type1)
		{
			case DefsReward.RewardType.WILD_CARD:
				{					
					PopupManager.Open<GunSelectPopup>(
						new GunSelectPopupData(
							GUN_SELECT_POPUP_TYPE.WILDCARD_FP,
							new FamilyShopWildCardData(RemainCount, ProductRarity, _productData.unit_fp),
							_OnBuyWildCard));
				}
				break;
			default:
				{
					PopupManager.Open<BuyFamilyShopItemPopup>(
						new BuyFamilyShopItemPopupData(_productData, shopTab.ForceUpdateShopList));
				}
				break;
		}
	}

	private void _OnBuyWildCard(System.Collections.Generic.List<GunSelectInfo> guns)
	{
		// Total cards requested across the chosen guns; the FP check uses unit price times this
		// total, e.g. 100 FP with counts 2 and 1 needs 300.
		uint wildCardCount = (uint)guns.Sum(x => x.count);

		if(Singleton<LocalUserData>.Instance.IsEnoughFP(_productData.unit_fp * wildCardCount))
		{
			WAS_BUY_FAMILY_SHOP_ITEM packet = new WAS_BUY_FAMILY_SHOP_ITEM();

			packet.reqData.family_shop_idx = ShopIndex;
			packet.reqData.unit = wildCardCount;
			packet.reqData.feed_gun = guns.ToArray();

			packet.resWasDataSuccessFn += (packet2) =>
			{
				// On success the whole tab is refreshed, then a singular or plural message is
				// shown depending on whether more than one card was bought.
				shopTab.ForceUpdateShopList();

				if (1 < wildCardCount)
				{
					SimpleInfoPopup.ShowSimpleInfo(
						Localization.Format("Label_Simple_Info_Msg_Got_Guns", _rewardInfo.GetRewardName(), wildCardCount),
						SimpleInfoPopupData.SimpleInfoType.Info);
				}
				else
				{
					SimpleInfoPopup.ShowSimpleInfo(
						Localization.Format("Label_Simple_Info_Msg_Got_Gun", _rewardInfo.GetRewardName()),
						SimpleInfoPopupData.SimpleInfoType.Info);
				}
			};

			packet.Send();
		}
		else
		{
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Notification_NotEnoughFP"), SimpleInfoPopupData.SimpleInfoType.Warning);
		}
	}
}
