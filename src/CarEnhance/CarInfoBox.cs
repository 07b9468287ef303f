/*
 * Fills a car detail panel either from master data alone or from the player's owned car record,
 * and handles level-up, purchase, stat tooltips and the detail popup for the car shown.
 * SetCarInfo(uint) is the entry point: for an owned car it reads the player's record and shows
 * level, max level, level-up cost and score. Otherwise it falls back to SetCarInfo(MasterCarInfo)
 * with a level-1 master record and adds the shop price and league lock. The fields _carID,
 * _masterCar, _currentCar and _currentCarShop set there are what the tooltip, level-up, buy and
 * detail handlers read later, so SetCarInfo must run before them. A successful purchase re-runs
 * SetCarInfo to redraw.
 */
using MafiaDebug;
using System.Linq;
using System.Text;
using MasterData;
using Singleton;
using UnityEngine;

namespace CarEnhance
{
	public class CarInfoBox : MonoBehaviour
	{
		public UILabel carName;
		public UILabel carLevel;
		public UILabel carMaxLevel;
		public ObjectSelector maxLevelSelector;
		public CarAddStatEffect carHPStat;
		public CarAddStatEffect carArmorStat;
		public CarAddStatEffect carMobilityStat;
		public GameObject levelUpEffect;
		public MafiaNewBuyButton levelUpButton;
		public GridBase skillGrid;
		public CarSkinUIMine uiMine;
		public GameObject objectMine;
		public GameObject objectCarSkin;
		public ObjectSelector carStateSelector;
		public PrefabTransform prefabTalentCount;
		public LeagueLock leagueLock;
		public MafiaNewBuyButton buttonBuy;
		public GameObject objectRedDot;
		public GameObject objectNewCar;
		public CarScore carScore;

		/// <summary>
		/// Cast to int as the carStateSelector index, so the order must match the selector's
		/// children: LeagueLock 0, UnLocked 1, Purchased 2.
		/// </summary>
		private enum CarState
		{
			LeagueLock,
			UnLocked,
			Purchased
		}

		/// <summary>
		/// ID of the shown car; the owned-car path compares the incoming ID against it before
		/// overwriting it, to tell a switch of car from a redraw.
		/// </summary>
		private uint _carID;
		/// <summary>
		/// Owned car record, or null when the shown car is not owned; the tooltip and the detail
		/// popup branch on this null.
		/// </summary>
		private WAS_CarInfo _currentCar;
		private MasterCarInfo _masterCar;
		/// <summary>
		/// Shop entry, assigned only on the not-owned path; BuyCar and SendBuyCar read its price,
		/// ID and name.
		/// </summary>
		private MasterShop_Car _currentCarShop;

		/// <summary>
		/// Turning the effect off here keeps a level-up animation from resuming when the panel is
		/// shown again.
		/// </summary>
		public void OnDisable()
		{
			_ShowLevelUpEffect(false);
		}

		private void Awake()
		{
			// The buy callback opens the purchase confirmation and depends on _masterCar and
			// _currentCarShop having been set by SetCarInfo.
			buttonBuy.callBack = BuyCar;
		}

		/// <summary>
		/// Shows master data only: stats are bound with no owned record and skills are added
		/// locked. The not-owned path of SetCarInfo(uint) also calls it, which is why it sets
		/// _carID and _masterCar itself.
		/// </summary>
		public void SetCarInfo(MasterData.MasterCarInfo masterCarInfo)
		{
            // 이전에 play된 Effect를 끈다.
            _ShowLevelUpEffect(false);

			_carID = masterCarInfo.CarID;
			_masterCar = masterCarInfo;

			carName.text = _masterCar.GetCarName();
			carHPStat.SetCharInfo(null);
			carHPStat.SetCarStat(_masterCar.GetCarStatForUI(CarStatType.HP));
			carArmorStat.SetCharInfo(null);
			carArmorStat.SetCarStat(_masterCar.GetCarStatForUI(CarStatType.Armor));
			carMobilityStat.SetCharInfo(null);
			carMobilityStat.SetCarStat(_masterCar.GetCarStatForUI(CarStatType.Mobility));

			_UpdateSkillGrid(masterCarInfo.GetSpecialSkillList(), true);
		}

		public void SetCarInfo(uint carID)
		{
			CarState state;
			bool isPurchasedCar = Singleton<LocalUserData>.Instance.IsPurchasedCar(carID);
			if (isPurchasedCar)
			{
				_currentCar = Singleton<LocalUserData>.Instance.GetCarInfo(carID);
                // _carID still holds the previous car here, so the level-up effect is turned off
                // only when switching to a different car, and keeps playing when the same car is
                // redrawn after a level-up.
                if(_currentCar != null && _currentCar.car_master_id != _carID)
                {
                    _ShowLevelUpEffect(false);
                }
                
				_carID = carID;
				_masterCar = _currentCar.MasterCar;

				carHPStat.SetCharInfo(_currentCar);
				carArmorStat.SetCharInfo(_currentCar);
				carMobilityStat.SetCharInfo(_currentCar);

				carName.text = _masterCar.GetCarName();
				carLevel.text = DefsString.ToLevelString(_currentCar.car_level);
				carMaxLevel.text = Localization.Format("Label_Chracter_Car_Max_Level", MasterTable.Instance.GetCarMaxLevel(_currentCar.car_master_id, Singleton<LocalUserData>.Instance.user_level));
				// Index 1 marks a car at the global level cap, 0 otherwise; with a cap of 30,
				// level 30 selects 1 and level 29 selects 0.
				maxLevelSelector.Select(_currentCar.car_level == Singleton<GlobalValue>.Instance.car_max_level ? 1 : 0);
				levelUpButton.IsEnabled = _currentCar.IsLeveUpPossible;
				levelUpButton.SetGold(_currentCar.MasterCar.LevelUpGold);
				levelUpButton.callBack = OnLevelUpButton;
				// The red dot shows only when level-up is allowed and the button's IsEnough is
				// also true.
				objectRedDot.SetActive(levelUpButton.IsEnabled && levelUpButton.IsEnough);
				// The NEW marker follows the saved new-car data for this ID, checked through SLUD.
				objectNewCar.SetActive(SLUD.CheckSavedNewDataAndRemove(DefsReward.RewardType.CAR, carID));

				_UpdateSkillGrid(_currentCar.MasterCar.GetSpecialSkillList(), false);
				carScore.UpdateScore(_currentCar);

				state = CarState.Purchased;
				// Owned cars show a talent count of 0; unowned cars show the shop's talent point
				// instead.
				prefabTalentCount.Instance.GetComponent<TalentCount>().UpdateTalentCount(0);
			}
			else
			{
				maxLevelSelector.Select(0);
				// Level-1 master record, used for the stats, score and price of every car that is
				// not owned.
				var masterCarInfo = MasterTable.Instance.GetMasterCarInfo(carID, 1);
				// Cleared before SetCarInfo(MasterCarInfo) so that tooltips and the detail popup
				// take their master-only branch.
				_currentCar = null;
                SetCarInfo(masterCarInfo);
				carLevel.text = DefsString.ToLevelString(1);
				carMaxLevel.text = Localization.Format("Label_Chracter_Car_Max_Level", MasterTable.Instance.GetCarMaxLevel(masterCarInfo.CarID, Singleton<LocalUserData>.Instance.user_level));

				_currentCarShop = MasterTable.Instance.GetMasterShopCar(carID);
				// League-locked cars get a lock label and a disabled buy button; the price is
				// still set below.
				if (_currentCarShop.IsLockByLeague)
				{
					state = CarState.LeagueLock;
					leagueLock.SetLock(_currentCarShop.UnlockLeague);
					buttonBuy.IsEnabled = false;
				}
				else
				{
					state = CarState.UnLocked;
					buttonBuy.IsEnabled = true;
				}

				if (masterCarInfo != null)
				{
					buttonBuy.SetPrice((DefsShop.CURRENCY_TYPE)_currentCarShop.PriceType, _currentCarShop.Price);
				}

				carScore.UpdateScore(masterCarInfo);
				prefabTalentCount.Instance.GetComponent<TalentCount>().UpdateTalentCount(_currentCarShop.TalentPoint);
			}

			// Both paths end here, so the ownership visuals and the state selector always follow
			// isPurchasedCar.
			objectMine.SetActive(isPurchasedCar);
			objectCarSkin.SetActive(isPurchasedCar);
			uiMine.UpdateUI(isPurchasedCar);
			carStateSelector.Select((int)state);
		}

		/// <summary>
		/// Replaces every skill cell with one per skill ID, all marked with the same isLock; an
		/// empty list leaves the grid empty.
		/// </summary>
		private void _UpdateSkillGrid(uint[] skillList, bool isLock)
		{
			skillGrid.ClearChilds();
			skillGrid.AddCells(skillList.Select(x => new SkillCellData(x, isLock)).ToArray());
		}

		/// <summary>
		/// Builds the tooltip text: the colour-tagged stat name, a level line, then for an owned
		/// car one line per bonus source with a positive value, and last a blank line and the stat
		/// description.
		/// </summary>
		private string _GetToolTipMsg(CarStatType statType)
		{
			var sb = new StringBuilder();
			sb.Append(Localization.Get("Label_ToolTip_Stat_Name_Color"));
			string label = null;
			switch (statType)
			{
				case CarStatType.HP:
					label = Localization.Get("LABEL_CAR_HP");
					break;

				case CarStatType.Armor:
					label = Localization.Get("LABEL_CAR_ARMOR");
					break;

				case CarStatType.Mobility:
					label = Localization.Get("LABEL_CAR_MOBILITY");
					break;
			}
			sb.Append(label);
			sb.Append(Localization.Get("Label_ToolTip_Stat_Value_Color"));
			// For an owned car the base value comes from the player's record rather than the
			// master table.
			if (_currentCar != null)
			{
				// 차량 레벨 / 차량 성능 / 기본 값
				sb.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Stat_Level", _currentCar.MasterCar.GetCarName(), _currentCar.car_level, label, _currentCar.GetBaseStatForUI(statType).ToString("N0")));
				// 멤버 수집 보너스 / 보너스 값
				var valueMultiplier = _currentCar.member_bonus_stats.GetCarStat(statType) * _currentCar.MasterCar.GetCarStatMultiplierForUI(statType);
				// Each bonus is the bonus stat times the master multiplier; a member bonus of 5
				// with a multiplier of 10 shows "50", while a zero or negative product adds no
				// line.
				if (valueMultiplier > 0)
				{
					sb.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Member_Collection_Bonus", valueMultiplier.ToString("N0")));
				}
				// 특공대 보너스 / 보너스 값
				valueMultiplier = _currentCar.talent_bonus_stats.GetCarStat(statType) * _currentCar.MasterCar.GetCarStatMultiplierForUI(statType);
				if (valueMultiplier > 0)
				{
					sb.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Talent_Bonus", valueMultiplier.ToString("N0")));
				}
				// 패밀리 보너스 / 보너스 값
				valueMultiplier = _currentCar.family_bonus_stats.GetCarStat(statType) * _currentCar.MasterCar.GetCarStatMultiplierForUI(statType);
                if(valueMultiplier > 0)
				{
                    sb.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Family_Bonus", valueMultiplier.ToString("N0")));
				}
			}
			else
			{
				// For an unowned car the level and value come from the level-1 master record.
				sb.AppendFormat("\n{0}", Localization.Format("Label_ToolTip_Stat_Level", _masterCar.GetCarName(), _masterCar.Level, label, _masterCar.GetCarStatForUI(statType).ToString("N0")));
			}
			// A stat type not matched here adds no description.
			switch (statType)
			{
				case CarStatType.HP:
					sb.Append("\n\n");
					sb.Append(Localization.Get("Label_StatsDesc_CarHP"));
					break;

				case CarStatType.Armor:
					sb.Append("\n\n");
					sb.Append(Localization.Get("Label_StatsDesc_CarArmor"));
					break;

				case CarStatType.Mobility:
					sb.Append("\n\n");
					sb.Append(Localization.Get("Label_StatsDesc_CarMobil"));
					break;
			}
			return sb.ToString();
		}

		public void OnTooltipHP()
		{
			// Each tooltip handler anchors the popup at its own stat widget's world position.
			PopupManager.Open<TooltipPopup>(new TooltipPopupData(_GetToolTipMsg(CarStatType.HP),
				                                                 carHPStat.transform.position, NGUIText.Alignment.Center));
		}

		public void OnTooltipArmor()
		{
			PopupManager.Open<TooltipPopup>(new TooltipPopupData(_GetToolTipMsg(CarStatType.Armor),
				                                                 carArmorStat.transform.position, NGUIText.Alignment.Center));
		}

		public void OnTooltipMobility()
		{
			PopupManager.Open<TooltipPopup>(new TooltipPopupData(_GetToolTipMsg(CarStatType.Mobility),
				                                                 carMobilityStat.transform.position, NGUIText.Alignment.Center));
		}

		public void OnCloseTooltip()
		{
			PopupManager.Close<TooltipPopup>();
		}

		public void OnLevelUpButton()
		{
			_SendLevelUp();
		}

		/// <summary>
		/// Requests a level-up for the owned car, so it needs _currentCar, which the owned path
		/// sets when it wires this button. On success it broadcasts the user-data and attack
		/// changes and restarts the level-up effect.
		/// </summary>
		private void _SendLevelUp()
		{
			var packet = new WAS_LEVEL_UP_CAR();
			packet.reqData.car_master_id = _currentCar.car_master_id;
			packet.resWasDataSuccessFn += _packet =>
			{
				RadioStation.UserDataUpdated();
				RadioStation.MyATKChanged();
				_ShowLevelUpEffect(true);
			};

			packet.Send(true);
		}

		/// <summary>
		/// Toggles the skin panel; SetCarInfo also forces it on or off to match ownership.
		/// </summary>
		public void OnClickCarSkinButton()
		{
			objectCarSkin.SetActive(!objectCarSkin.activeSelf);
		}

		public void BuyCar()
		{
			// Guards against a tap before any car has been set.
			if (_masterCar == null)
			{
				return;
			}

			// The purchase popup's confirm action is SendBuyCar; the second argument is a callback
			// that shows the loading indicator.
			PopupManager.Open<InfoPopup>(
				InfoPopupData.MakePurchaseInfo((DefsShop.CURRENCY_TYPE)_currentCarShop.PriceType, _currentCarShop.Price, _masterCar.GetCarName(), SendBuyCar)
				, _ => Singleton<CEO>.Instance.ShowLoadingIndicator());
		}

		/// <summary>
		/// Sends the purchase for _currentCarShop with currency updates paused while the request is
		/// out. The error and network-failure handlers resume them; the success handler refreshes
		/// car data, redraws through SetCarInfo(_carID), shows a notice and starts the currency
		/// animation.
		/// </summary>
		private void SendBuyCar()
		{
			if (_masterCar == null)
			{
				return;
			}

			// 로딩이 끝날때까지 Currency Update 정지
			RadioStation.SetStopCurrencyUpdate(true);

			var wasCarBuy = new WAS_BUY_CAR();
			wasCarBuy.reqData.shop_car_master_id = _currentCarShop.ID;
			wasCarBuy.resWasDataSuccessFn += _packet =>
			{
				// The redraw below uses the same car ID, which now counts as owned and so takes
				// the owned path.
				RadioStation.SpecifiedCarUpdate(_currentCarShop.CarID_TCar_CarID);
				RadioStation.UserDataUpdated();

				// 화면갱신
				SetCarInfo(_carID);

				// Message 출력
				SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Code_Purchase_Notification", Localization.Get(_currentCarShop.Name)), SimpleInfoPopupData.SimpleInfoType.Info);
				RadioStation.DoCurrencyAnimation();
			};
			wasCarBuy.resWasDataErrorFn += _packet =>
			{
				RadioStation.SetStopCurrencyUpdate(false);
			};
			wasCarBuy.resNetErrorFn += _packet =>
			{
				RadioStation.SetStopCurrencyUpdate(false);
			};
			wasCarBuy.Send(true);
		}

		/// <summary>
		/// Called with false from OnDisable and when the shown car changes, and with true after a
		/// successful level-up.
		/// </summary>
		private void _ShowLevelUpEffect(bool enable)
		{
			if (enable)
			{
				if (levelUpEffect.activeSelf)
				{
					// Animation을 초기화 하기 위해서 강제로 끈다.
					levelUpEffect.SetActive(false);
				}
				levelUpEffect.SetActive(true);
			}
			else
			{
				levelUpEffect.SetActive(false);
			}
		}

		// InfoButton
		public void ShowDetailInfo()
		{
			// Owned cars open the popup at their real level with the flag true; unowned cars open
			// it at level 1 with false. In both cases the max level depends on the user's level.
			if(_currentCar != null)
			{
				PopupManager.Open<CarDetailLevelPopup>(new CarDetailLevelPopupData(_currentCar.car_master_id, _currentCar.car_level, MasterTable.Instance.GetCarMaxLevel(_currentCar.car_master_id, Singleton<LocalUserData>.Instance.user_level), true));
			}
			else
			{
				PopupManager.Open<CarDetailLevelPopup>(new CarDetailLevelPopupData(_masterCar.CarID, 1, MasterTable.Instance.GetCarMaxLevel(_masterCar.CarID, Singleton<LocalUserData>.Instance.user_level), false));
			}
		}
	}
}
