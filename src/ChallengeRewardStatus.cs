/*
 * Shows a challenge whose box reward can be claimed, with the reward box model chosen by reward id
 * and win count, plus the win count text. While the status is Reward, a countdown to one day after
 * the challenge end updates once a second. Clicking claims the box from the server, shows any
 * one-time rewards first, then the gacha box popup, and finally any level-up notice.
 */
using System;
using Singleton;
using UnityEngine;

public class ChallengeRewardStatus : ChallengeModeStatus
{
	public PrefabGachaBoxMaker prefabBoxMaker;

	public UILabel labelWinCount;

	public UILabel labelRewardWarning;

	/// <summary>
	/// Info from the last UpdateUI; both the click handler and the timer read it.
	/// </summary>
	private MasterData.WASObject_ChellengeInfo _curInfo;

	private void OnDisable()
	{
		// _UpdateTimer is started and stopped by its method name.
		base.CancelInvoke("_UpdateTimer");
	}

	public override void UpdateUI(MasterData.WASObject_ChellengeInfo info)
	{
		this._curInfo = info;
		if (info != null)
		{
			MasterData.MasterChallengeReward masterChallengeReward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, info.win);
			if (masterChallengeReward != null)
			{
				this.prefabBoxMaker.Instance.CreateGachaBox(DefsBox.BoxType.ChallengeBox, masterChallengeReward.BoxIndex);
				this.prefabBoxMaker.Instance.LoadedBox.PlayAnimation("TrigChallengeIdle");
			}
			this.labelWinCount.text = Localization.Format("CODE_WIN_CONDITION_Large", new object[]
			{
				this._curInfo.win.ToString("N0")
			});
			if (info.Status == ChallengeStatus.Reward)
			{
				// Runs at once and then every second until OnDisable or expiry stops it.
				base.InvokeRepeating("_UpdateTimer", 0f, 1f);
			}
		}
		this.clickButton.isEnabled = true;
		this.clickButton.onClick.Clear();
		this.clickButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(this._OpenRewardBox)));
	}

	private void _OpenRewardBox()
	{
		MasterData.BaseReward[] boxRewards = null;
		MasterData.BaseReward[] onceRewards = null;
		bool _levelUp = false;
		// Notifications are held back from the request onward; the success paths release them
		// again around the reward popups.
		Singleton<NotificationManager>.Instance.SetNotificationStop(true);
		WAS_GET_CHALLENGE_BOX_REWARD packet = new WAS_GET_CHALLENGE_BOX_REWARD();
		packet.reqData.challenge_idx = this._curInfo.challenge_idx;
		packet.resWasDataSuccessFn += delegate(WASPacketBase _packet)
		{
			// One-time rewards are shown first as a reward notification, and the box popup opens
			// from that notification's callback. Without them, the box popup opens directly.
			if (onceRewards != null && 0 < onceRewards.Length)
			{
				Singleton<NotificationManager>.Instance.SetNotificationStop(false);
				Singleton<NotificationManager>.Instance.PushNotification(new NotificationRewardData(NotificationRewardCategory.Category_Reward, onceRewards, delegate
				{
					this._PlayBoxReward(this._curInfo.reward_id, this._curInfo.win, boxRewards, _levelUp);
				}), null);
			}
			else
			{
				this._PlayBoxReward(this._curInfo.reward_id, this._curInfo.win, boxRewards, _levelUp);
			}
		};
		// Called for each custom field in the response and fills the locals that the success
		// handler uses. challenge_level_up is a number, and any non-zero value counts as a
		// level-up.
		packet.resReadWasCustomDataFn += delegate(LitJson.JsonReader _reader, string _str)
		{
			if (_str.Equals("challenge_box_rewards"))
			{
				boxRewards = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
			}
			else if (_str.Equals("challenge_once_rewards"))
			{
				onceRewards = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
			}
			else if (_str.Equals("challenge_level_up"))
			{
				uint challengeLevelUp = LitJson.JsonMapper.ToObject<uint>(_reader);
				if (challengeLevelUp != 0u)
				{
					_levelUp = true;
				}
			}
			return WasDataResult.Success;
		};
		packet.Send(true);
	}

	private void _PlayBoxReward(uint rewardID, uint winCount, MasterData.BaseReward[] boxRewards, bool levelUp)
	{
		// The master reward is looked up again by reward id and win count to get the box model
		// index for the popup.
		MasterData.MasterChallengeReward masterChallengeReward = MasterTable.Instance.GetMasterChallengeReward(rewardID, winCount);
		Singleton<CEO>.Instance.ShowLoadingIndicator(true, null);
		GachaPopupData[] userData = new GachaPopupData[]
		{
			new GachaPopupData(boxRewards, DefsBox.BoxType.ChallengeBox, masterChallengeReward.BoxIndex, (int)winCount)
		};
		// The first callback hides the loading indicator and refreshes the challenge list. The
		// second resumes currency updates and notifications and, after a level-up, queues the
		// level-up notice, whose callback refreshes tutorial triggers.
		PopupManager.Open<GachaPopup>(userData, delegate(PopupBase x)
		{
			Singleton<CEO>.Instance.ShowLoadingIndicator(false, null);
			PopupManager.UpdateData<ChallengeListPopup>(null, null);
		}, delegate(PopupBase x)
		{
			RadioStation.SetStopCurrencyUpdate(false);
			Singleton<NotificationManager>.Instance.SetNotificationStop(false);
			if (levelUp)
			{
				Singleton<NotificationManager>.Instance.PushNotification(new NotificationLevelUpData(null), delegate
				{
					RadioStation.TutorialTriggerRefresh();
				});
			}
		}, true);
	}

	private void _UpdateTimer()
	{
		// Rewards stay claimable until one day after end_datetime. For example, with 90 minutes
		// left TotalHours is 1.5, so hours are shown; with 30 seconds left the default format is
		// used.
		DateTime t = this._curInfo.end_datetime.AddDays(1.0);
		TimeSpan timeSpan = t - Util.GetServerTime();
		if (0.0 < timeSpan.TotalSeconds)
		{
			if (1.0 <= timeSpan.TotalHours)
			{
				this.labelRewardWarning.text = Localization.Format("Label_Challenge_24h", new object[]
				{
					BeaconTool.DurationIndicator.SecondsToString(timeSpan, BeaconTool.DurationIndicator.TimeType.Hour)
				});
			}
			else if (1.0 <= timeSpan.TotalMinutes)
			{
				this.labelRewardWarning.text = Localization.Format("Label_Challenge_24h", new object[]
				{
					BeaconTool.DurationIndicator.SecondsToString(timeSpan, BeaconTool.DurationIndicator.TimeType.Min)
				});
			}
			else
			{
				this.labelRewardWarning.text = Localization.Format("Label_Challenge_24h", new object[]
				{
					BeaconTool.DurationIndicator.SecondsToString(timeSpan, BeaconTool.DurationIndicator.TimeType.Default)
				});
			}
		}
		else
		{
			// Once time runs out, the timer stops and the challenge list is requested again so the
			// list popup can refresh.
			base.CancelInvoke("_UpdateTimer");
			WAS_GET_CHALLENGE_LIST wAS_GET_CHALLENGE_LIST = new WAS_GET_CHALLENGE_LIST();
			wAS_GET_CHALLENGE_LIST.resWasDataSuccessFn += delegate(WASPacketBase _packet)
			{
				PopupManager.UpdateData<ChallengeListPopup>(null, null);
			};
			wAS_GET_CHALLENGE_LIST.Send(true);
		}
	}
}
