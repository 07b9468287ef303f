/*
 * Drives the league PvP mission panel. On enable it requests the current mission from the server,
 * then shows the mission name, the daily count left, the reward, the progress and a red dot when a
 * reward can be claimed. RadioStation events keep the panel current, and before a battle loads the
 * current mission is copied into last_league_pvp_mission as a snapshot. When a fetched mission
 * differs from that snapshot, a coroutine animates the progress bar from the old count to the new
 * one and then clears the snapshot. Skipping a mission and claiming its reward are server calls
 * that redraw the panel on success.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using MasterData;

public class BattleMissionInfo : MonoBehaviour
{
	private enum BattleMissionStatus
	{
		Processing = 0,
		CoolTime,
	}

	private enum BattleMissionProcessiongStatus
	{
		Processing = 0,
		Complete,
	}

	public GameObject objectUIRoot;
	public GameObject objectRedDot;

	public UILabel labelMissionName;

	public PrefabRewardCard prefabReward;
	public PrefabRewardCard prefabRewardComplete;

	public UIProgressBar progressMission;
	public UILabel labelProgress;

	public LabelGradeArray labelMissionCount;

	public ObjectSelector statusSelector;
	public ObjectSelector processingSelector;

	public float timeForDelay;

	/// <summary>
	/// Stays true until a mission fetch succeeds and goes back to true on a network error; while it
	/// is true, ToggleBattleMission refetches instead of toggling the panel.
	/// </summary>
	private bool _noMisstionInfo = true;
	
	void OnEnable()
	{
		// The panel starts hidden and opens only when _CheckMissionUpdated finds a changed mission
		// or the user toggles it.
		objectUIRoot.SetActive(false);
		GetNewBattleMission();

		// Each subscription is matched by a removal in OnDisable, so a disabled panel gets no
		// updates.
		RadioStation.OnPvPMissionUpdate += _UpdateUI;
		RadioStation.OnStartBattleLoading += _StartBattleLoading;
	}

	void OnDisable()
	{
		RadioStation.OnPvPMissionUpdate -= _UpdateUI;
		RadioStation.OnStartBattleLoading -= _StartBattleLoading;
	}

	void _StartBattleLoading()
	{
		if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission != null)
		{
			// This snapshot is what IsUpdated later compares the fetched mission against to decide
			// whether to animate progress.
			Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission = Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission;
		}
		else
		{
			Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission = null;
		}
	}

	public void GetNewBattleMission()
	{
		WAS_GET_LEAGUE_PVP_MISSION api = new WAS_GET_LEAGUE_PVP_MISSION();
		// The custom-data callback reads nothing and always reports success, so only the success
		// and error callbacks act on the reply.
		api.resReadWasCustomDataFn += (JsonReader _reader, string _str) => { return WasDataResult.Success; };
		api.resWasDataSuccessFn += (WASPacketBase _packet) => { _CheckMissionUpdated(); return; };
		api.resNetErrorFn += (WASPacketBase _packet) => {
			_noMisstionInfo = true;
			PopupManager.InfoOK("Info_Msg_WaitForServer", null);
			objectUIRoot.SetActive(false);
			return; 
		};
		api.Send(true);
	}

	void _CheckMissionUpdated()
	{
		_noMisstionInfo = false;
		// No rewards left today: only the red dot is cleared, and the panel is left as it is. For
		// example, 3 per day with reward_count 3 gives 3 - 3 = 0.
		if (Singleton.Singleton<GlobalValue>.Instance.league_pvp_mission_count_per_day -
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.reward_count == 0)
		{
			objectRedDot.SetActive(false);
			return;
		}

		// The panel opens on its own only for a mission that differs from the pre-battle snapshot;
		// past the early return, the red dot is refreshed either way.
		if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.IsUpdated(
			Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission))
		{
			objectUIRoot.SetActive(true);
			_UpdateUI();
		}

		_UpdateRedDot();
	}

	/// <summary>
	/// The dot shows when rewards remain today and the mission has reached its needed count. For
	/// example, 3 per day, reward_count 1 and complete 5 of need 5 gives a dot.
	/// </summary>
	void _UpdateRedDot()
	{
		objectRedDot.SetActive(
			Singleton.Singleton<GlobalValue>.Instance.league_pvp_mission_count_per_day -
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.reward_count != 0 &&
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.complete_count ==
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.need_count);
	}

	/// <summary>
	/// Chooses between the cooldown view and the in-progress view. A null mission, missing master
	/// mission or condition, or exhausted daily rewards all fall back to the cooldown view.
	/// </summary>
	void _UpdateUI()
	{
		if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission == null)
		{
			statusSelector.Select((int)BattleMissionStatus.CoolTime);
			return;
		}
		else
		{
			statusSelector.Select((int)BattleMissionStatus.Processing);
		}

		var masterMission = MasterTable.Instance.GetMasterLeaguePvPMission(
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.league_pvp_mission_master_id);

		if (masterMission == null)
		{
			statusSelector.Select((int)BattleMissionStatus.CoolTime);
			return;
		}

		var masterCondition = MasterTable.Instance.GetMasterLeaguePvPMissionCondition(
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.league_pvp_mission_condition_master_id);

		if (masterCondition == null)
		{
			statusSelector.Select((int)BattleMissionStatus.CoolTime);
			return;
		}
	
		labelMissionName.text = masterCondition.LocalMissionName;

		var leftMissionCount = Singleton.Singleton<GlobalValue>.Instance.league_pvp_mission_count_per_day -
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.reward_count;

		// The label reads remaining over the daily total, so 3 per day with reward_count 1 gives
		// "( 2/3 )". Grade 1 is used while any remain and grade 0 when none do.
		labelMissionCount.SetLabel(
			string.Format(@"( {0}/{1} )", leftMissionCount, Singleton.Singleton<GlobalValue>.Instance.league_pvp_mission_count_per_day), 
			leftMissionCount > 0 ? 1u : 0 );

		// This check comes after the label update, so the count is still shown on the cooldown
		// view.
		if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.reward_count >=
			Singleton.Singleton<GlobalValue>.Instance.league_pvp_mission_count_per_day)
		{
			statusSelector.Select((int)BattleMissionStatus.CoolTime);
			return;
		}

		// A changed mission is animated from the snapshot. Otherwise the view is set at once to
		// complete, with the reward to claim, or to processing with its current progress.
		if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.IsUpdated(
			Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission))
		{
			StartCoroutine(_StartProgressUpdate());
		}
		else
		{
			if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.complete_count ==
			Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.need_count)
			{
				prefabRewardComplete.Instance.SetReward(
					masterMission.RewardType1, 
					masterMission.RewardType2, 
					masterMission.RewardAmount);
				processingSelector.Select((int)BattleMissionProcessiongStatus.Complete);
			}
			else
			{
				prefabReward.Instance.SetReward(
					masterMission.RewardType1,
					masterMission.RewardType2,
					masterMission.RewardAmount);
				processingSelector.Select((int)BattleMissionProcessiongStatus.Processing);
				_UpdateCurrentProgress(Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.complete_count,
									   Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.need_count);
			}
		}
	}

	void _UpdateCurrentProgress(uint currentCount, uint maxCount)
	{
		// The float cast keeps the ratio fractional, so 2 of 5 gives 0.4 rather than 0.
		progressMission.value = (float)currentCount / maxCount;
		labelProgress.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", currentCount, maxCount);
	}

	/// <summary>
	/// Shows the snapshot's count, waits timeForDelay, then steps from the snapshot's
	/// complete_count up to the current one inclusive, tweening the bar and updating the label at
	/// each step. For example, old 2, new 4, need 5 shows 0.4 and then tweens to 0.4, 0.6 and 0.8.
	/// Clearing the snapshot at the end sends the closing _UpdateUI down the non-animated branch
	/// instead of restarting this coroutine.
	/// </summary>
	IEnumerator _StartProgressUpdate()
	{
		var maxCount = Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.need_count;
		_UpdateCurrentProgress(Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission.complete_count, maxCount);
		yield return new WaitForSeconds(timeForDelay);
		for (uint i = Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission.complete_count;
			i <= Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.complete_count; ++i)
		{
			var floatE = PluginUtil.FloatTo(progressMission.value, (float)i / maxCount, timeForDelay);
			while (floatE.MoveNext())
			{
				progressMission.value = (float)floatE.Current;
				yield return null;
			}
			_UpdateCurrentProgress(i, maxCount);
			yield return null;
		}
		Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission = null;
		_UpdateUI();
	}

	public void OnClickSkipMission()
	{
		// Only the confirm choice of the yes/no popup calls _SendSkipMission.
		PopupManager.Open<InfoPopup>( new InfoPopupData( DefsEnum.InfoPopupType.YES_NO, Localization.Get("Label_Battle_Mission_Skip_Confirm"), _SendSkipMission, null ), null, null, true );
	}

	void _SendSkipMission()
	{
		WAS_GIVE_UP_LEAGUE_PVP_MISSION api = new WAS_GIVE_UP_LEAGUE_PVP_MISSION();
		api.resWasDataSuccessFn += (WASPacketBase _packet) => {
			// Turns the loading indicator off, then redraws the panel and red dot from the state
			// after the skip.
			Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
			_UpdateUI();
			_UpdateRedDot();
			return;
		};
		api.Send(true);
	}

	public void OnClickGetReward()
	{
		WAS_GET_LEAGUE_PVP_MISSION_REWARD api = new WAS_GET_LEAGUE_PVP_MISSION_REWARD();
		api.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
		{
			// Only the rewards field is parsed, into a reward array that is pushed as a
			// notification; every field, parsed or not, reports success.
			if (_str == "league_pvp_mission_rewards")
			{
				Singleton.Singleton<NotificationManager>.Instance.PushNotification(
					new NotificationRewardData(
						NotificationRewardCategory.Category_Reward, 
						LitJson.JsonMapper.ToObject<BaseReward[]>(_reader)));
			}
			return WasDataResult.Success;
		};
		api.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			// Listeners are told through RadioStation that user data changed before this panel
			// redraws.
			RadioStation.UserDataUpdated();
			_UpdateUI();
			_UpdateRedDot();
			return;
		};
		api.Send(true);
	}

	public void ToggleBattleMission()
	{
		// Without mission info, a toggle retries the fetch instead of opening the panel.
		if (_noMisstionInfo)
		{
			GetNewBattleMission();
		}
		else
		{
			objectUIRoot.SetActive(!objectUIRoot.activeSelf);
			if (objectUIRoot.activeSelf)
			{
				// Clearing the snapshot on open makes _UpdateUI show the mission directly, without
				// replaying the progress animation.
				Singleton.Singleton<LocalUserData>.Instance.last_league_pvp_mission = null;
				_UpdateUI();
			}
		}
	}
}
