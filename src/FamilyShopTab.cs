/*
 * Builds and refreshes the family shop product list. On opening, the tab asks the server for
 * products when none were fetched before or when a day has passed since the stored fetch time.
 * Otherwise it rebuilds from the cached family_shop data and schedules the next fetch for the
 * midnight after that time. Building sorts products by reward Order, fills the grid and indexes
 * the cells by shop index. Later purchases and gun or add-on changes then update single cells in
 * place.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Singleton;

public class FamilyShopTab : FamilyTabBase
{
	public FamilyTabController tabController;
	public UIScrollView productListView;
	public GridBase productListGrid;

	public bool alwaysRefreshAnimation = true;

	public BeaconTool.DurationIndicator refreshTimer;

	public class ShopRewardInfo
	{
		public MasterData.WASObject_FamilyShopProduct shopData;
		public MasterData.MasterRewardTable rewardData;

		public ShopRewardInfo(MasterData.WASObject_FamilyShopProduct shop, MasterData.MasterRewardTable reward)
		{
			shopData = shop;
			rewardData = reward;
		}
	}

	private Dictionary<uint, FamilyShopCell> _shopCells = new Dictionary<uint, FamilyShopCell>();


	/// <summary>
	/// Subscribed while enabled so that gun level-ups and add-on changes refresh matching cells;
	/// OnDisable removes the same handlers so they are not added twice after re-enabling.
	/// </summary>
	public void OnEnable()
	{
		RadioStation.OnGunLevelUp += ForceUpdateGun;
		RadioStation.OnGunAddOnUpdate += ForceUpdateGunAddon;
	}

	public void OnDisable()
	{
		RadioStation.OnGunLevelUp -= ForceUpdateGun;
		RadioStation.OnGunAddOnUpdate -= ForceUpdateGunAddon;
	}

	public override void InitTab()
	{
		productListGrid.ResetPosition();
		tabController.HideTabGuide();

		System.DateTime dateTime;
		if(false == MafiaPlayerPrefs.HasKey("FamilyShopLastUpdateTime"))
		{
			_ReqestProductList();
		}
		else
		{
			string str = MafiaPlayerPrefs.GetString("FamilyShopLastUpdateTime");
			dateTime = System.DateTime.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
			var timeDiff = Util.GetServerTime() - dateTime;

			// Measured against server time, e.g. a fetch 30 hours ago requests again, while one 5
			// hours ago reuses the cache.
			if(1 <= timeDiff.TotalDays)
			{
				_ReqestProductList();
			}
			else
			{
				_UpdateShopList(alwaysRefreshAnimation);

				System.DateTime nextUpdateDateTime = dateTime.AddDays(1);

				// Midnight of the day after the stored fetch, e.g. a fetch at 10:30 refreshes at
				// the next 00:00.
				var nextDateTime = new System.DateTime(nextUpdateDateTime.Year, nextUpdateDateTime.Month, nextUpdateDateTime.Day);
				refreshTimer.SetTime(nextDateTime);
				refreshTimer.OnTimeEnd = _ReqestProductList;
				refreshTimer.StartTime();
			}
		}
	}

	private void _UpdateShopList(bool refresh)
	{
		List<ShopRewardInfo> shopRewardInfos = new List<ShopRewardInfo>();

		MasterData.MasterRewardTable reward = null;
		MasterData.WASObject_FamilyShopProduct shopData = null;

		for(int i = 0, count = Singleton<LocalUserData>.Instance.family_shop.Length; i < count; ++i)
		{
			shopData = Singleton<LocalUserData>.Instance.family_shop[i];

			reward = RewardUIManager.GetMasterRewardInfo(shopData.type1, shopData.type2);

			if(reward != null)
			{
				shopRewardInfos.Add(new ShopRewardInfo(shopData, reward));
			}
		}

		shopRewardInfos.Sort((x1, x2) =>
			{
				return x1.rewardData.Order.CompareTo(x2.rewardData.Order);
			});

		productListGrid.ClearChilds();
		productListGrid.AddCells(
			shopRewardInfos.Select((x, index) =>
				{
					// With refresh, each cell's slide-in waits 0.1 seconds per position, e.g. the
					// fourth starts at 0.3; -1 turns the animation off.
					return new FamilyShopCellData(
						x.shopData,
						x.rewardData,
						refresh ? index * 0.1f : -1f);
				}).ToArray());

		_shopCells.Clear();
		FamilyShopCell cell = null;

		for(int i = 0, count = productListGrid.cellList.Count; i < count; ++i)
		{
			cell = productListGrid.cellList[i] as FamilyShopCell;

			// Dictionary.Add throws on a repeated key, so shop indices must be unique.
			_shopCells.Add(cell.ShopIndex, cell);
		}
	}

	/// <summary>
	/// Updates existing cells in place without rebuilding the grid or replaying the animation;
	/// products without a cell or a reward entry are skipped.
	/// </summary>
	public void ForceUpdateShopList()
	{
		MasterData.MasterRewardTable reward = null;
		MasterData.WASObject_FamilyShopProduct shopData = null;

		for(int i = 0, count = Singleton<LocalUserData>.Instance.family_shop.Length; i < count; ++i)
		{
			shopData = Singleton<LocalUserData>.Instance.family_shop[i];

			if (_shopCells.ContainsKey(shopData.family_shop_idx) == false)
				continue;

			reward = RewardUIManager.GetMasterRewardInfo(shopData.type1, shopData.type2);

			if(reward != null)
			{
				_shopCells[shopData.family_shop_idx].UpdateUI(shopData, reward);
			}
		}
	}

	public void ForceUpdateGun(uint gunID)
	{
		ForceUpdateProduct((uint)DefsReward.RewardType.GUN, gunID);
	}

	public void ForceUpdateGunAddon(uint addonID)
	{
		ForceUpdateProduct((uint)DefsReward.RewardType.GUN_ADDON, addonID);
	}

	public void ForceUpdateProduct(uint rewardType, uint id)
	{
		// Only the first product that matches the reward type and id is updated.
		MasterData.WASObject_FamilyShopProduct shopData = System.Array.Find(Singleton<LocalUserData>.Instance.family_shop,
			x => x.type1 == rewardType && x.type2 == id);

		if (shopData == null)
			return;

		if(_shopCells.ContainsKey(shopData.family_shop_idx))
		{
			MasterData.MasterRewardTable reward = RewardUIManager.GetMasterRewardInfo(shopData.type1, shopData.type2);

			if (reward != null)
			{
				_shopCells[shopData.family_shop_idx].UpdateUI(shopData, reward);
			}			
		}
	}

	private void _ReqestProductList()
	{
		WAS_GET_FAMILY_SHOP packet = new WAS_GET_FAMILY_SHOP();

		packet.resWasDataSuccessFn += _packet =>
			{
				_UpdateShopList(true);

				System.DateTime now = Util.GetServerTime();

				// Stored in invariant culture so that InitTab's Parse reads it back the same way.
				MafiaPlayerPrefs.SetString("FamilyShopLastUpdateTime", now.ToString(System.Globalization.CultureInfo.InvariantCulture));

				var nextDateTime = now.Date.AddDays(1);
				refreshTimer.SetTime(nextDateTime);
				refreshTimer.OnTimeEnd = _ReqestProductList;
				refreshTimer.StartTime();
			};
		// On a network error the user is told, and the family popup closes when they confirm.
		packet.resNetErrorFn = _packet =>
			{
				PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), () =>
					{
						PopupManager.Close<FamilyPopup>();
					});
			};

		packet.Send();
	}
}
