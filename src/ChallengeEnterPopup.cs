/*
 * Shows the entry screen for one challenge, chosen by its index. It works out why entry might be
 * blocked and sets up the enter button and its price from that. When the challenge is not yet
 * open, it re-checks itself at the start time. Pressing enter sends a join request. On success,
 * the challenge's cut scene plays once per player before the game zone changes to challenge mode;
 * later entries go straight to the zone.
 */
using System;
using MafiaDebug;
using UnityEngine;

#region MafiaDebug
#endregion

public class ChallengeEnterPopup : PopupBase
{
	public GameObject rewardUIPivot;

	public UIGrid buttonGrid;
	public UILabel labelTitle;
	public UILabel labelDesc;

	public ChallengeRewardUI rewardUI;

	public PrefabNewBuyButton enterButton; 

	private uint _challengeIndex;
	private MasterData.WASObject_ChellengeInfo _curInfo;
	private ChallengeDisableType _disableType;

	#region override

	public override void OnOpenEnter(object data, Action callback)
	{
		// The open data must be the challenge index, stored as a uint.
		_challengeIndex = (uint)data;
		_curInfo = Singleton<LocalUserData>.Instance.GetChallengeInfo(_challengeIndex);
		_UpdateUI(_curInfo);

		base.OnOpenEnter(data, callback);
	}

	private void _ReqEnterChallenge()
	{
		var was = new WAS_JOIN_CHALLENGE();
		was.reqData.challenge_idx = _challengeIndex;

		was.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			// Both result flags are cleared before a new run starts.
			Singleton<CEO>.Instance.IsChallengeWin = false;
			Singleton<CEO>.Instance.IsChallengeLose = false;

			string tempCutScene = null;

			if (_curInfo.IsEvent)
			{
				var tempData = MasterTable.Instance.GetMasterChallengeEvent(_curInfo.challenge_master_id);
				tempCutScene = tempData.CutScene;
			}
			else
			{
				var tempData = MasterTable.Instance.GetMasterChallengeNormal(_curInfo.challenge_master_id);
				tempCutScene = tempData.CutScene;
			}

			if (!string.IsNullOrEmpty(tempCutScene))
			{
				// The flag is stored before the cut scene plays, so it is marked as seen even if
				// it is not watched to the end.
				if (!MafiaPlayerPrefs.GetBool(tempCutScene, false))
				{
					MafiaPlayerPrefs.SetBool(tempCutScene, true);
					// The first callback closes this popup, mutes the music and hides the other
					// popups. The second callback restores them and enters the challenge zone.
					Singleton<ScenarioManager>.Instance.PlayCutScene(tempCutScene,"story__challengeresoucre",
						(x) =>
						{
							Close();

							Singleton<SoundManager>.Instance.BGM.Mute();

							PopupManager.HideAll(new string[]{
								"StoryPopup",
								"FadeInOutPopup"
							} );
						},
						(x) =>
						{
							Singleton<SoundManager>.Instance.BGM.Unmute();
							PopupManager.UnHideAll();
							Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeMode, null, _challengeIndex);
						}, true);
				}
				else
				{
					Close();
					Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeMode
						, null, _challengeIndex);
				}
			}
			else
			{
				Close();
				Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeMode
					, null, _challengeIndex);
			}
		};
		was.Send();
	} // _ReqEnterChallenge

	#endregion

	private void _UpdateUI(MasterData.WASObject_ChellengeInfo info)
	{
		// Reasons are checked in a fixed order and only the first match is kept: league, then try
		// limit, then level, then time window, then whether another challenge is already being
		// played.
		_disableType = ChallengeDisableType.None;

		if (Singleton<LocalUserData>.Instance.league.league_master_id < info.RequireMinLeague)
		{
			_disableType = ChallengeDisableType.Low_League;
		}
		else if (info.limit_count < info.count)
		{
			_disableType = ChallengeDisableType.Limit_Try;
		}
		else if (Singleton<LocalUserData>.Instance.user_level < info.RequireLevel)
		{
			_disableType = ChallengeDisableType.Low_Level;
		}
		else
		{
			var toStart = info.start_datetime - Util.GetServerTime();
			var toEnd = info.end_datetime - Util.GetServerTime();

			if (toStart.TotalSeconds > 0.0)
			{
				_disableType = ChallengeDisableType.Notyet;
				// The UI is rebuilt when the start time arrives; for example, a start 90 seconds
				// away schedules UpdateSelf in 90 seconds.
				Invoke("UpdateSelf", (float)toStart.TotalSeconds);
			}
			else if (toEnd.TotalSeconds < 0.0)
			{
				_disableType = ChallengeDisableType.AreadyEnd;
			}
			else
			{
				var cur = Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();
				if (cur != null)
				{
					_disableType = ChallengeDisableType.Joined_Other;
				}
			}
		}

		enterButton.InitPrefab();
		if (_disableType == ChallengeDisableType.None)
		{
			enterButton.Instance.IsEnabled = true;
			enterButton.Instance.callBack = _ReqEnterChallenge;
			enterButton.Instance.callBackEnd = () =>
			{
				PopupManager.Hide("ChallengeEnterPopup");
			};
		}
		else
		{
			enterButton.Instance.IsEnabled = false;
			// The handler reads _disableType when clicked, so it shows the reason from the latest
			// rebuild.
			enterButton.Instance.callBackDisable = () =>
			{
				ChallengeReadyStatus.ShowDisableInfo(_disableType, _curInfo);
			};
		}

		if (info.IsEvent)
		{
			var event_c = MasterTable.Instance.GetMasterChallengeEvent(info.challenge_master_id);
			labelTitle.text = Localization.Get(event_c.EnterPopupTitle);
			labelDesc.text = Localization.Get(event_c.EnterPopupDesc);

			// While free tries remain, the button shows the challenge's currency with a price of 0
			// instead of the master price.
			if (info.free_count > 0)
			{
				enterButton.Instance.SetPrice((DefsShop.CURRENCY_TYPE)(int)event_c.PriceType, 0);
			}
			else
			{
				enterButton.Instance.SetPrice((DefsShop.CURRENCY_TYPE)(int)event_c.PriceType, event_c.Price);
			}
		}
		else
		{
			var normal_c = MasterTable.Instance.GetMasterChallengeNormal(info.challenge_master_id);
			labelTitle.text = Localization.Get(normal_c.EnterPopupTitle);
			labelDesc.text = Localization.Get(normal_c.EnterPopupDesc);

			if (info.free_count > 0)
			{
				enterButton.Instance.SetPrice((DefsShop.CURRENCY_TYPE)(int)normal_c.PriceType, 0);
			}
			else
			{
				enterButton.Instance.SetPrice((DefsShop.CURRENCY_TYPE)(int)normal_c.PriceType, normal_c.Price);
			}
		}

		buttonGrid.Reposition();

		rewardUI.UpdateUI(info);
	} // _UpdateUI

	public void UpdateSelf()
	{
		// The info is fetched again so that the rebuild uses the current server state; no rebuild
		// happens if the challenge is gone.
		_curInfo = Singleton<LocalUserData>.Instance.GetChallengeInfo(_challengeIndex);
		if (_curInfo != null)
		{
			_UpdateUI(_curInfo);
		}
	}

	public void OnShowHelpPopup()
	{
		PopupManager.Open<ChallengeModeHelpPopup>(_challengeIndex);
	}
} // ChallengeEnterPopup
