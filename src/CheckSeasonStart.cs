/*
 * Asks the server for the player's last league season and, if that season was played and its
 * reward flag is still zero, pushes a league-start notification. CheckLeagueStart returns early
 * during tutorials, when there is no league data, or when notifications are stopped. It skips the
 * request only when the saved LeagueStart data maps this account to the current season;
 * _CheckLeagueHistory sends the request and reads the reply.
 */
using UnityEngine;
using MasterData;
using static DefsLeague;
using Singleton;

public class CheckSeasonStart : MonoBehaviour
{
	/// <summary>
	/// Not reset per request, so a reply without a last_season entry leaves any earlier value in
	/// place.
	/// </summary>
	private WASObject_LeagueHistory _history = null;

	public void CheckLeagueStart()
	{
		if (Singleton<TutorialManager>.Instance.isPlaying || Singleton<TutorialManager>.Instance.IsForceTutorial)
			return;

		if (Singleton<LocalUserData>.Instance.league == null)
			return;

		if (!Singleton<NotificationManager>.Instance.GetNotificationStop())
		{
			var saveData = GameDataManager.LoadGameData("LeagueStart", false);
			if (saveData != null)
			{
				try
				{
					var historySaveData = (LeagueRewardSaveData)saveData;
					if (historySaveData.saveDic.ContainsKey(Singleton<LocalUserData>.Instance.account_idx))
					{
						if (historySaveData.saveDic[Singleton<LocalUserData>.Instance.account_idx] != Singleton<LocalUserData>.Instance.league.season)
							_CheckLeagueHistory();
					}
					else
					{
						_CheckLeagueHistory();
					}
				}
				catch
				{
					// A save of another type makes the cast throw, and that case also leads to the
					// server check.
					_CheckLeagueHistory();
				}
			}
			else
			{
				_CheckLeagueHistory();
			}
		}
	}

	private void _CheckLeagueHistory()
	{
		WAS_GET_LEAGUE_LAST_SEASON packet = new WAS_GET_LEAGUE_LAST_SEASON();

		packet.resReadWasCustomDataFn += delegate(LitJson.JsonReader _reader, string _str)
		{
			if (_str == "last_season")
				_history = LitJson.JsonMapper.ToObject<WASObject_LeagueHistory>(_reader);
			return WasDataResult.Success;
		};

		packet.resWasDataSuccessFn += delegate(WASPacketBase _packet)
		{
			if (_history == null)
				return;
			
			if (_history.play_count == 0 || _history.get_reward != 0)
				return;

			Singleton.Singleton<NotificationManager>.Instance.PushNotification(new NotificationLeagueStart(_history), null);
		};

		packet.Send(true);
	}
}
