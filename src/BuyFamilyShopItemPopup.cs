/*
 * Presents one family-shop product and buys it with family points. UpdateUI fills the labels from
 * the reward master entry and the player's owned copy. AddBuyButtons then builds one-unit and bulk
 * buttons whose callbacks send a purchase packet through _BuyFamilyShopProduct. After a successful
 * purchase the product is fetched again from LocalUserData, and the popup either closes when sold
 * out or rebuilds itself through UpdateUI.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using static DefsReward;
using MasterData;
using UnityEngine;
using Debug=MafiaDebug.Debug;

public class BuyFamilyShopItemPopup : PopupBase
{
	public UIButton productButton;
	public UITexture productIcon;
	public TextureGradeArray productBackgroundGrade;
	public UILabel title;
	public ObjectSelector levelSelector;		// levelSelector 0 = normal, 1 = max level
	public UIProgressBar levelGauge;		// max level 이 아닌 경우에
	public UILabel levelCountLabel;
	public UILabel levelLabel;
	public UILabel amountLabel;
	
	public UILabel productName;
	public GunLabelGrade productGrade;
	public GridBase buyButtonGrid;
	
	// data
	private BuyFamilyShopItemPopupData _curData;
	/// <summary>
	/// Cached by UpdateUI and read again for the item name in the purchase messages.
	/// </summary>
	private MasterData.MasterRewardTable _rewardInfo;
	
	public override void OnOpenEnter (object data, System.Action callback)
	{
		_curData = data as BuyFamilyShopItemPopupData;
		UpdateUI(_curData.productInfo);
		base.OnOpenEnter (data, callback);
	}
	
	public void UpdateUI(MasterData.WASObject_FamilyShopProduct shopData)
	{
		_rewardInfo = RewardUIManager.GetMasterRewardInfo(shopData.type1, shopData.type2);
		if(_rewardInfo == null)
		{
			Debug.LogError(string.Format("There is nothing for reward type1 : {0} , type2: {1}", shopData.type1, shopData.type2));
			return;
		}
		// Hidden by default and shown again only when the player already owns the gun, accessory
		// or addon.
		levelSelector.gameObject.SetActive(false);
 		
		switch((RewardType)shopData.type1)
		{
    	case RewardType.GUN:
			productGrade.SetGradeLabel((GunGrade)_rewardInfo.RewardGrade);
			title.text = Localization.Get("Family_Shop_BuyGun");		// 거래인가?
			MasterData.WAS_GunInfo gunInfo = LocalUserData.Instance.GetGunInfo(shopData.type2);
			if(gunInfo != null)
			{
				levelSelector.gameObject.SetActive(true);
				levelSelector.Select(gunInfo.IsMaxLevel ? 1 : 0);
				levelLabel.text = gunInfo.gun_level.ToString();
				if(gunInfo.IsMaxLevel)
				{
					levelCountLabel.text = gunInfo.gun_count.ToString();
				}
				else
				{
					levelCountLabel.text = string.Format("{0}/{1}", gunInfo.gun_count.ToString(), gunInfo.gun_max_count.ToString());
					// The gauge is the owned count over gun_max_count; for example 3 of 10 shows
					// "3/10" and 0.3. At max level the gauge is left untouched.
					levelGauge.value = gunInfo.gun_count / (float)gunInfo.gun_max_count;
				}
			}

			break;
		case RewardType.ACCESSORY:
			productGrade.SetGradeLabel((GunGrade)_rewardInfo.RewardGrade);
			title.text = Localization.Get("Family_Shop_BuyAccessory");		// 거래인가?
			MasterData.WAS_CharacterAcc accInfo = LocalUserData.Instance.GetCharacterAccessory(shopData.type2);
			if(accInfo != null)
			{
				levelSelector.gameObject.SetActive(true);
				levelSelector.Select(accInfo.IsMaxLevel ? 1 : 0);
				levelLabel.text = accInfo.acc_level.ToString();
				if(accInfo.IsMaxLevel)
				{
					levelCountLabel.text = accInfo.acc_count.ToString();
				}
				else
				{
					levelCountLabel.text = string.Format("{0}/{1}", accInfo.acc_count.ToString(), accInfo.acc_max_count.ToString());
					levelGauge.value = accInfo.acc_count / (float)accInfo.acc_max_count;
				}
			}
			break;
		case RewardType.GUN_ADDON:
			productGrade.SetGradeLabel((GunGrade)_rewardInfo.RewardGrade);
			title.text = Localization.Get("Family_Shop_BuyAddon");		// 거래인가?
			MasterData.WAS_GunAddOn addonInfo = LocalUserData.Instance.GetGunAddOn(shopData.type2);
			if(addonInfo != null)
			{
				levelSelector.gameObject.SetActive(true);
				levelSelector.Select(addonInfo.IsMaxLevel ? 1 : 0);
				levelLabel.text = addonInfo.gun_addon_level.ToString();
				if(addonInfo.IsMaxLevel)
				{
					levelCountLabel.text = addonInfo.gun_addon_count.ToString();
				}
				else
				{
					levelCountLabel.text = string.Format("{0}/{1}", addonInfo.gun_addon_count.ToString(), addonInfo.gun_addon_max_count.ToString());
					levelGauge.value = addonInfo.gun_addon_count / (float)addonInfo.gun_addon_max_count;
				}
			}
			break;
		case RewardType.DM:
		case RewardType.GOLD:
			productGrade.HideGradeLabel();
			title.text = Localization.Get("Family_Shop_BuyResource");		// 거래인가?
			break;
		// Other reward types keep whatever title was set before.
		default:
			break;
		}
		
		productName.text = _rewardInfo.GetRewardName();
		productIcon.mainTexture = _rewardInfo.GetRewardIcon();
		productBackgroundGrade.SetGrade(_rewardInfo.RewardGrade);
		
		// Remaining stock; for example amount 50 with buy_amount 20 leaves 30.
		uint maxCount = shopData.amount - shopData.buy_amount;
		amountLabel.gameObject.SetActive(true);
		amountLabel.text = Localization.Format("Family_Shop_ProductCount", maxCount);
		
		AddBuyButtons((RewardType)shopData.type1, maxCount, shopData.buy_unit, shopData.unit_fp);
	}
	
	/// <summary>
	/// amount is the remaining stock in items, buyUnit is the number of items per purchase unit and
	/// must be nonzero for the division below, and priceUnit is the family point cost of one unit.
	/// The collected buttons replace the grid's cells, and the list is empty when nothing is left.
	/// </summary>
	protected void AddBuyButtons(RewardType type, uint amount, uint buyUnit, uint priceUnit)
	{
		List<BuyButtonCellData> newList = new List<BuyButtonCellData>();
		// 1단위 구매가능할 경우
		if(0 < amount)
		{
			newList.Add(new BuyButtonCellData(type, priceUnit, buyUnit, ()=>
				{
					_BuyFamilyShopProduct(1);
				}));
		}
		
		// 최대 버튼
		uint buyUnitCount = amount / buyUnit;	// 구매가능한 최대 단위 횟수.
		// A bulk button appears only for more than one whole unit; for example 30 items in units
		// of 5 give 6 units costing 6 * priceUnit.
		if(1 < buyUnitCount)
		{
			// 구매 가능하다면 
			if(LocalUserData.Instance.IsEnoughFP(buyUnitCount * priceUnit))
			{
				newList.Add(new BuyButtonCellData(type, buyUnitCount * priceUnit, buyUnitCount * buyUnit, ()=>
				{
					_BuyFamilyShopProduct(buyUnitCount);
				}));
			}
			else
			{
				// 최대의 100배 단위량이 구매가능할 경우, 딱 떨어지게 보여주지 말고, 최소 단위의 10배, 100배, 1000배 의 구매 가능한 단위로 보여주면 최적일듯.
				int hundredCount = Mathf.FloorToInt(Mathf.Log10(buyUnitCount));
				if(0 < hundredCount)
				{
					if(LocalUserData.Instance.IsEnoughFP(priceUnit * 10))		// 우선 10배 단위 살 수 있는지 체크
					{
						uint availableBuyUnitCount = 0;
						// Tries 10^n units from the largest power not above buyUnitCount down to
						// 10, and keeps the first affordable one; for example 100, then 10.
						for(int n = hundredCount; n > 0; n--)
						{
							uint calcUnitCount = (uint)Mathf.Pow(10, n);
							if(LocalUserData.Instance.IsEnoughFP(calcUnitCount * priceUnit))
							{
								availableBuyUnitCount = calcUnitCount;
								break;
							}
						}
						if(1 < availableBuyUnitCount)
						{
							newList.Add(new BuyButtonCellData(type, priceUnit * availableBuyUnitCount, availableBuyUnitCount * buyUnit, ()=>
							{
								_BuyFamilyShopProduct(availableBuyUnitCount);
							}));
						}
						else
						{
							// 이미 FP 가 priceUnit * 10(위에서 10배이상은 확인했으니 체크 할 필요없다.) 보다 작은 레벨이라 n번정도밖에 체크하지 않았다.
							availableBuyUnitCount = (uint)Mathf.CeilToInt(LocalUserData.Instance.family_point / priceUnit);		// 젠장 이거 사소한 세부항목이 아니라 UI 처리 향방이 바뀌! 가능한 최대 단위.
							if(1 < availableBuyUnitCount)
							{
								newList.Add(new BuyButtonCellData(type, priceUnit * availableBuyUnitCount, availableBuyUnitCount * buyUnit, ()=>
								{
									_BuyFamilyShopProduct(availableBuyUnitCount);
								}));
							}
						}
					}
				}
			}
		}
		
		buyButtonGrid.UpdateCells(newList);
	}

	/// <summary>
	/// Sends the product index and unit count. The success handler first lets the shop list
	/// refresh. It then shows a singular message for exactly one item, or a plural one with
	/// unitCount * buy_unit items; for example 3 units of 5 report 15.
	/// </summary>
	private void _BuyFamilyShopProduct(uint unitCount)
	{
		WAS_BUY_FAMILY_SHOP_ITEM packet = new WAS_BUY_FAMILY_SHOP_ITEM();
		packet.reqData.family_shop_idx = _curData.productInfo.family_shop_idx;
		packet.reqData.unit = unitCount;
		packet.resWasDataSuccessFn += (WASPacketBase _packet)=>
		{
			if(_curData.forceUpdateShopList != null)
				_curData.forceUpdateShopList.Invoke();		// ShopItem updated
			// 남은 게 있는지 확인해서 팝업을 닫든지, 새로 갱신해줘야함.
			if(_curData.productInfo.buy_unit == 1 && unitCount == 1)
				SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Simple_Info_Msg_Got_Item", _rewardInfo.GetRewardName()), SimpleInfoPopupData.SimpleInfoType.Info);
			else
				SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Simple_Info_Msg_Got_Items", _rewardInfo.GetRewardName(), unitCount * _curData.productInfo.buy_unit), SimpleInfoPopupData.SimpleInfoType.Info);
			
			// Refetched by master id so the remaining stock reflects the purchase; if nothing is
			// found the popup stays open unchanged.
			_curData.productInfo = LocalUserData.Instance.GetFamilyShopProduct(_curData.productInfo.family_shop_master_id);
			if(_curData.productInfo != null)
			{
				// With unsigned values this is true only when amount equals buy_amount.
				if(_curData.productInfo.amount - _curData.productInfo.buy_amount <= 0)
				{
					Close();
				}
				else
				{
					UpdateUI(_curData.productInfo);
				}
			}
		};
		packet.Send();
	}
	
	/// <summary>
	/// Gun and gun addon products open their detail popups with type2 as the id; accessories do
	/// nothing and other types show a warning.
	/// </summary>
	public void OnOpenDetailPopup()
	{
		switch((RewardType)_curData.productInfo.type1)
		{
		case RewardType.GUN:
		{
			PopupManager.Open<GunInfoPopup>(new GunInfoPopupData(_curData.productInfo.type2, null));
			break;
		}
		case RewardType.ACCESSORY:
		{
			break;
		}
		case RewardType.GUN_ADDON:
		{
			PopupManager.Open<GunAddonDetailPopup>(_curData.productInfo.type2);
			break;
		}
		default:
			SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_info_Msg_NoDetail"), SimpleInfoPopupData.SimpleInfoType.Warning);
			break;
		}
	}
}
