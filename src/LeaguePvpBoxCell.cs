/*
 * Grid cell for one league PvP box slot. From the slot number it decides whether the slot is
 * locked, empty or holds a box, and sets the box texture, status template, guide checker and ad
 * icon to match. Tapping a box with a nonzero status whose open time has come sends an open
 * request and shows the rewards. Any other tap on an existing box opens its info popup. Empty
 * slots switch between the PvP and normal look as the grid turns them on and off.
 */
using UnityEngine;
using MasterData;
using LitJson;

public class LeaguePvpBoxCell : GridCellBase
{
	private enum BoxEmpty
	{
		Empty = 0,
		HasBox,
		Locked
	}

	public ObjectSelector emptySelector;
	public ObjectSelector unlockSelector;
	public ObjectSelector pvpModeSelector;

	public UITexture textureBox;
	public GameObject objectTab;

	public GameObject guideTarget;
	public UserPlayGuideData guideData;

	public GameObject adsIcon;

	private uint _currentBoxSlot;
	private uint _currentBoxGrade;
	private ActionGuideChecker guideChecker;
	private BoxEmpty _currentBoxEmpty;

	protected override void UpdateCellData(object data)
	{
		SetPvpMode(BattleModeSwitcher.BattleModeState.PvpMode);
		// The cell data must be the slot number as a boxed uint, or this cast throws.
		_currentBoxSlot = (uint)data;

		MasterData.WasObject_LeaguePvPBox info = null;

		// A slot is locked once it is past both the free and the paid slots: with 4 free and 1
		// paid, slot 5 is open, while slot 6 is locked because 6 - 4 = 2 > 1. The first test runs
		// first, so the unsigned subtraction never wraps.
		if (_currentBoxSlot > Singleton.Singleton<GlobalValue>.Instance.league_pvp_box_count &&
			_currentBoxSlot - Singleton.Singleton<GlobalValue>.Instance.league_pvp_box_count > Singleton.Singleton<LocalUserData>.Instance.league_pvp_pay_box_slot_count)
		{
			_currentBoxEmpty = BoxEmpty.Locked;
		}
		else
		{
			info = Singleton.Singleton<LocalUserData>.Instance.GetPvPBoxInfo(_currentBoxSlot);
			if (info == null)
			{
				_currentBoxEmpty = BoxEmpty.Empty;
			}
			else
			{
				_currentBoxEmpty = BoxEmpty.HasBox;
			}
		}

		if (emptySelector != null)
		{
			emptySelector.Select((int)_currentBoxEmpty);
		}

		// Locked and empty slots stop here with the texture hidden, so info is non-null for
		// everything below.
		if (_currentBoxEmpty != BoxEmpty.HasBox)
		{
			if (textureBox != null)
			{
				textureBox.gameObject.SetActive(false);
			}
			return;
		}
		else
		{
			if (textureBox != null)
			{
				textureBox.gameObject.SetActive(true);
				textureBox.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.PVP_BOX, info.league_pvp_box_grade);
			}
		}

		var itemTemplate = unlockSelector.Select<PvpBoxStatus>((int)info.league_pvp_box_status);
		itemTemplate.UpdatePvpBox(info);

		// The guide checker is created once per cell, using the slot of the first box seen; later
		// data reuses it.
		if (guideChecker == null)
		{
			guideData.subValue = info.league_pvp_box_slot;
			ActionGuideChecker.CreateChecker(guideTarget, guideData, out guideChecker);
		}

		if (adsIcon != null)
		{
			adsIcon.SetActive(Singleton.Singleton<ADManager>.Instance.CheckAdvertisement(
				AdRewardType.BOX_COOLTIME, 
				info.league_pvp_box_master_id));
		}
	}

	void SetPvpMode(BattleModeSwitcher.BattleModeState mode)
	{
		if (pvpModeSelector != null)
		{
			pvpModeSelector.Select((int)mode);
		}
	}

	public override void ProcessGridCellEvent(GridCellEvent gridEvent)
	{
		switch (gridEvent)
		{
			case GridCellEvent.Ready:
				objectTab.SetActive(true);
				break;
			case GridCellEvent.Run:
				objectTab.SetActive(false);
				break;

			case GridCellEvent.On:
				// Only empty slots react to On and Off, switching their mode look with the grid
				// event.
				if (_currentBoxEmpty == BoxEmpty.Empty)
				{
					SetPvpMode(BattleModeSwitcher.BattleModeState.PvpMode);
				}
				break;
			case GridCellEvent.Off:
				if (_currentBoxEmpty == BoxEmpty.Empty)
				{
					SetPvpMode(BattleModeSwitcher.BattleModeState.NormalMode);
				}
				break;
		}
	}

	public void OnClickCell()
	{
        var info = Singleton.Singleton<LocalUserData>.Instance.GetPvPBoxInfo(_currentBoxSlot);
		if (info == null)
		{
			return;
		}

		// Status 0 always goes to the info popup; any other status opens only when the time
		// difference to the openable datetime is zero or less.
		if (info.league_pvp_box_status != 0)
		{
			if (Util.GetTimeDiffFromServer(info.league_pvp_box_openable_datetime).TotalSeconds <= 0)
			{
                // Currency display updates are paused during the open; both error callbacks turn
                // them back on.
                RadioStation.SetStopCurrencyUpdate(true);
                // The grade is kept on the cell so the reward callback can pass it to the gacha
                // popup.
                _currentBoxGrade = info.league_pvp_box_grade;
                WAS_OPEN_LEAGUE_PVP_BOX api = new WAS_OPEN_LEAGUE_PVP_BOX();
				api.reqData.league_pvp_box_idx = info.league_pvp_box_idx;
				api.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
				{
					if (_str == "league_pvp_box_rewards")
					{
						var rewards = LitJson.JsonMapper.ToObject<BaseReward[]>(_reader);
						// Rewards are saved before the gacha popup shows them.
						SLUD.SaveNewRewardData(rewards);
						GachaPopup.ShowGachaPopup(rewards, DefsBox.BoxType.PvpBox, _currentBoxGrade);
					}
					return WasDataResult.Success;
				};
				api.resWasDataSuccessFn += (WASPacketBase _packet) => {

					RadioStation.UserDataUpdated();
					RadioStation.PvPBoxUpdate();
					RadioStation.ActionGuideRefresh();
					RadioStation.UpdateTotalReward();
					Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
					
					return;
				};
                api.resWasDataErrorFn += (MasterData.WASObject_Error _packet) => {
                    RadioStation.SetStopCurrencyUpdate(false);
                    
                    return;
                };
                api.resNetErrorFn += (WASPacketBase _packet) => {
                    RadioStation.SetStopCurrencyUpdate(false);
                    
                    return;
                };

				api.Send(true);
				// Returning here keeps the info popup from opening on top of the open request.
				return;
			}
		}

		// Reached for a box with status 0, or one whose open time has not yet come.
		PopupManager.Open<PvPBoxInfoPopup>(_currentBoxSlot, null, null, true);
	}

	public void OnBuyCell()
	{
		// Pushes an offer for a shop package fetched by a fixed id; RadioStation.PvPBoxUpdate is
		// passed along as the callback.
		Singleton.Singleton<NotificationManager>.Instance.PushNotification(
			new NotificationProductsData(
				Singleton.Singleton<CashShopManager>.Instance.GetMasterShopPackage(20u)), 
			RadioStation.PvPBoxUpdate);
	}
}
