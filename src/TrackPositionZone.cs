/*
 * Models each runner's place on the track as a tweened zone position plus tweened left and right
 * lane bounds, and keeps a shared record of which zone each player occupies. A TrackPositionZone
 * must be stepped through Update(dt) for its tweens to move. Set calls change targets, and the
 * getters read the current tweened values offset by AddPos. TrackPositionZoneManager picks wave
 * entry and arrival zones relative to the players already on the track, and pushes occupants one
 * zone outward, farthest first, to clear the arrival zone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MAFIA;
using Singleton;

public class TrackPositionZone
{
	public bool dirty = false;

	public float zoneLengh = 0.1f;
	float zoneInitLengh = 0.1f;

	float zoneInitLeft = -1f;
	float zoneInitRight = 1f;
	float zoneLeft = -1f;
	float zoneRight = 1f;

	public TRACK_POSITION_ZONE nowZone = 0;
	float zonePos = 0;

	public System.Action completeMove_ZonePos;
	public System.Action completeMove_ZoneLeft;
	public System.Action completeMove_ZoneRight;

	ToTweenValue zonePosTween = new ToTweenValue();
	ToTweenValue zoneLeftTween = new ToTweenValue();
	ToTweenValue zoneRightTween = new ToTweenValue();



	/// <summary>
	/// Per-runner offset in zone units. y shifts along the track by half a zone length per unit,
	/// and x moves across the lane between the current bounds.
	/// </summary>
	public Vector2 AddPos = Vector2.zero;

	public TrackPositionZone() {
		Init();
	}

	/// <summary>
	/// Snaps the bounds to -1 and 1 with zero tween time.
	/// </summary>
	public void Init() {
		ResetLeft(0);
		ResetRight(0);
		dirty = false;
	}

	public void Update(float dt) {
		zonePosTween.Update(dt);
		zoneLeftTween.Update(dt);
		zoneRightTween.Update(dt);
		// The tweened values overwrite the fields here, so targets written by the Set calls only
		// show until the next Update.
		zonePos = zonePosTween.GetValue();
		zoneLeft = zoneLeftTween.GetValue();
		zoneRight = zoneRightTween.GetValue();
	}

	public void SetPos(MAFIA.TRACK_POSITION_ZONE targetZone, float time) {
		dirty = true;
		nowZone = targetZone;
		float zone = (int)nowZone;

		// F_09 and B_MAX are placed far beyond the regular zones, at plus and minus 20 zone
		// lengths, which is 2.0 and -2.0.
		if(nowZone == MAFIA.TRACK_POSITION_ZONE.F_09) {
			zone = 20;
		}
		else if(nowZone == MAFIA.TRACK_POSITION_ZONE.B_MAX) {
			zone = -20;
		}

		// Regular zones sit at their index times 0.1, so the zone with value 3 targets 0.3.
		zonePos = zone * zoneInitLengh;
		zonePosTween.Start(time, zonePos, TWEEN_TYPE.EASE_IN_OUT);

		// A null completion action leaves the tween's previous callback in place.
		if(completeMove_ZonePos != null)
			zonePosTween.callBack = completeMove_ZonePos;
	}

	public void ResetLeft(float time) {
		SetLeft(zoneInitLeft, time);
	}

	public void ResetRight(float time) {
		SetRight(zoneInitRight, time);
	}

	public void SetLeft(float targetValue, float time) {
		zoneLeft = targetValue;
		zoneLeftTween.Start(time, targetValue, TWEEN_TYPE.EASE_IN_OUT);
		if(completeMove_ZoneLeft != null)
			zoneLeftTween.callBack = completeMove_ZoneLeft;
	}

	public void SetRight(float targetValue, float time) {
		zoneRight = targetValue;
		zoneRightTween.Start(time, targetValue, TWEEN_TYPE.EASE_IN_OUT);
		if(completeMove_ZoneRight != null)
			zoneRightTween.callBack = completeMove_ZoneRight;
	}

	

	public float GetTrackTimePosition() {
		// With zonePos 0.3, zoneLengh 0.1 and AddPos.y 1, this returns 0.3 + 0.05 = 0.35.
		float addPos_TimeOffset = zoneLengh * 0.5f;
		float addPos_Time = addPos_TimeOffset * AddPos.y;
		return addPos_Time + zonePos;
	}



	/// <summary>
	/// Maps AddPos.x from the initial range -1 to 1 onto the current left-to-right bounds. With
	/// bounds 0 to 1, x values of -1, 0 and 1 give 0, 0.5 and 1.
	/// </summary>
	public float GetTrackLeftRight() {
		float zoneDist = (zoneRight - zoneLeft);
		float totalDist = (zoneInitRight - zoneInitLeft);
		float zoneRatio = zoneDist / totalDist;

		float zoneAddDist = zoneRatio * AddPos.x;

		zoneAddDist += zoneLeft - zoneRatio * zoneInitLeft;

		return zoneAddDist;
	}

	public float GetPosX() {
		return zonePos;
	}

	public float GetPos() {
		return zonePos;
	}

	public float GetLeft() {
		return zoneLeft;
	}

	public float GetRight() {
		return zoneRight;
	}

	public bool IsArrivedZonePos() {
		return zonePosTween.Arrived();
	}
}

public class TrackPositionZoneManager
{
	public float arriveWaveTime = 5f;

	/// <summary>
	/// Each player appears at most once. SetPosition removes any old entry before adding, because
	/// Dictionary.Add throws on a repeated key.
	/// </summary>
	public Dictionary<Player, MAFIA.TRACK_POSITION_ZONE> zonePlayers = new Dictionary<Player, MAFIA.TRACK_POSITION_ZONE>();

	public TrackPositionZoneManager() {

	}

	public void SetPosition(Player player, MAFIA.TRACK_POSITION_ZONE zone) {
		RemovePlayerPosition(player);
		_RegistPlayerPosition(player, zone);
	}

	public void RemovePlayerPosition(Player player) {
		if(zonePlayers.ContainsKey(player)) {
			zonePlayers.Remove(player);
		}
	}

	void _RegistPlayerPosition(Player player, MAFIA.TRACK_POSITION_ZONE zone) {
		zonePlayers.Add(player, zone);
	}

	Player[] _GetPlayers(MAFIA.TRACK_POSITION_ZONE zone) {
		List<Player> list = new List<Player>();

		foreach(var obj in zonePlayers) {
			if(obj.Value == zone) {
				list.Add(obj.Key);
			}
		}

		return list.ToArray();
	}

	/// <summary>
	/// Lowest occupied zone, but never above CENTER: if no player is below it, CENTER is returned.
	/// </summary>
	MAFIA.TRACK_POSITION_ZONE _GetBottomZone() {
		MAFIA.TRACK_POSITION_ZONE max = MAFIA.TRACK_POSITION_ZONE.CENTER;

		foreach(var obj in zonePlayers) {
			if((int)obj.Value < (int)max) {
				max = obj.Value;
			}
		}

		return max;
	}

	/// <summary>
	/// Highest occupied zone, but never below CENTER: if no player is above it, CENTER is returned.
	/// </summary>
	MAFIA.TRACK_POSITION_ZONE _GetTopZone() {
		MAFIA.TRACK_POSITION_ZONE max = MAFIA.TRACK_POSITION_ZONE.CENTER;
		
		foreach(var obj in zonePlayers) {
			if((int)obj.Value > (int)max) {
				max = obj.Value;
			}
		}
		
		return max;
	}

	/// <summary>
	/// The player first snaps to the far end on its side and is dropped from the record, then
	/// glides just past the outermost occupied zone, for example to 4 when the top zone is 3.
	/// </summary>
	public void Wave(Player player) {
		bool backPos = player.isBackPos;

		if(backPos == false) {
			MAFIA.TRACK_POSITION_ZONE max = _GetTopZone();

			player.tracker.runner.MoveToTrackPosition(TRACK_POSITION_ZONE.F_09, 0);
			RemovePlayerPosition(player);
			player.tracker.runner.MoveToTrackPosition((TRACK_POSITION_ZONE)((int)max + 1), arriveWaveTime);
		}
		else {
			MAFIA.TRACK_POSITION_ZONE min = _GetBottomZone();
			
			player.tracker.runner.MoveToTrackPosition(TRACK_POSITION_ZONE.B_MAX, 0);
			RemovePlayerPosition(player);
			player.tracker.runner.MoveToTrackPosition((TRACK_POSITION_ZONE)((int)min - 1), arriveWaveTime);

		}


	}

	public void Wave(Player player, MAFIA.BATTLE_TEAM dir, int zoneIndex, bool pushOtherPlayer, System.Action OnCompleteWave = null) {
		TRACK_POSITION_ZONE startZone = TRACK_POSITION_ZONE.F_09;
		TRACK_POSITION_ZONE endZone = TRACK_POSITION_ZONE.CENTER;
		int front = 1;
		int direction = 1;
		int index = zoneIndex;

		// Signs are set from the local player's view. Being at the back flips both signs, a player
		// on another team flips both again, and an ENEMY direction flips only the entry side.
		Player mainPlayer = Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
		if (mainPlayer != null) {
			if (mainPlayer.isBackPos == true) {
				front = -1;
				direction = -1;
			}

			if (mainPlayer.playerInfo.playerData.teamNum != player.playerInfo.playerData.teamNum) {
				direction *= -1;
				front *= -1;
			}

			if (dir == MAFIA.BATTLE_TEAM.ENEMY) {
				direction *= -1;
			}
		}

		// Example: the local player is at the back, on the same team, with an ENEMY direction and
		// zoneIndex 2. That gives direction 1 and front -1, so the player enters at 9 and lands at
		// -2. With no local player, both signs stay 1.
		startZone = (MAFIA.TRACK_POSITION_ZONE)(direction * 9);
		endZone = (MAFIA.TRACK_POSITION_ZONE)(zoneIndex *front);

		player.tracker.runner.MoveToTrackPosition(startZone, 0);
		// Removing the player before pushing keeps it from being pushed out of its own target
		// zone.
		RemovePlayerPosition(player);

		PushOtherPlayer(endZone);

		player.tracker.runner.MoveToTrackPosition(endZone, arriveWaveTime, OnCompleteWave);
	}

	/// <summary>
	/// Recursively clears a zone outward: zones valued 0 or more push upward, and negative ones
	/// push downward. The next zone is cleared first, so if zones 2 and 3 are occupied and 4 is
	/// empty, the occupants of 3 move to 4 before those of 2 move to 3. The recursion stops at the
	/// first zone with nobody recorded.
	/// </summary>
	public void PushOtherPlayer(MAFIA.TRACK_POSITION_ZONE zone) {
		Player[] players = _GetPlayers(zone);

		if(players.Length <= 0) {
			return;
		}

		int dir = 1;

		if((int)zone < 0) {
			dir *= -1;
		}

		MAFIA.TRACK_POSITION_ZONE nextZone = (MAFIA.TRACK_POSITION_ZONE)((int)zone + dir);

		PushOtherPlayer(nextZone);

		for(int i = 0; i < players.Length; i++) {
			players[i].tracker.runner.MoveToTrackPosition(nextZone, arriveWaveTime);
		}
	}
}
