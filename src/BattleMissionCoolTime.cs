/*
 * Shows or hides the league PvP mission cooldown timer whenever this object is enabled. The timer
 * appears only when a mission exists and today's rewards are used up. When it runs out, it calls
 * the linked BattleMissionInfo to fetch a new mission.
 */
using UnityEngine;
using MasterData;

public class BattleMissionCoolTime : MonoBehaviour
{
	public BattleMissionInfo battleMission;
	public Cooltimer cooltimer;

	void OnEnable()
	{
		_UpdateCooltime();
	}

	void _UpdateCooltime()
	{
		if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission == null)
		{
			cooltimer.gameObject.SetActive(false);
			return;
		}

		if (Singleton.Singleton<LocalUserData>.Instance.league_pvp_mission.reward_count < 
			Singleton.Singleton<GlobalValue>.Instance.league_pvp_mission_count_per_day)
		{
			cooltimer.gameObject.SetActive(false);
			return;
		}

		cooltimer.gameObject.SetActive(true);
		cooltimer.StartCoolTime(Util.GetServerContentsResetTime(1), battleMission.GetNewBattleMission);
	}
}
