/*
 * Drives car runners and tracked objects along one named car path, and keeps a battle-time clock
 * that can be compared with the server's. Awake registers this manager with GameManager, keys the
 * static trackers and inspector runners into dictionaries, and loads the path. Players are added
 * later through CreatePathRunner and then InitPathRunner, which expects player.tracker.runner to
 * already hold a runner. Each Update measures real elapsed time, scales it, advances passedTime
 * and steps every active runner and tracker by the same dt. Runner order along the track is shared
 * with runners through one TrackPositionZoneManager, and waypoint enter and exit events are
 * tracked per player object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MafiaPacket;
using MAFIA;
using Nettention.Proud;
using Singleton;


/// <summary>
/// Remembers which waypoint a player object is currently inside, so UpdateRunnerWayPoint fires exit
/// and enter events only when that changes.
/// </summary>
public class RunnerWaypoint
{
	public GameObject player;
	public MafiaCarWaypoint waypoint;

	public RunnerWaypoint(GameObject r, MafiaCarWaypoint w)
	{
		player = r;
		waypoint = w;
	}
}

public class CarPathManager : MonoBehaviour
{
	public CarPathRunner managerRunner;
	
	public List<Tracker> staticBoid;
	/// <summary>
	/// Next key for boids. It only increases, so keys stay unique for the life of this manager even
	/// after removals.
	/// </summary>
	int nUID = 0;
	
	const float fDistanceRatio = 1.0f;

	float _oldTime;
	float fDistanceRatioNow = fDistanceRatio;

	public CarPath path = null;

	public List<CarPathRunner> customRunners = new List<CarPathRunner>();
	public Dictionary<int, Tracker> boids = new Dictionary<int, Tracker>();
	public Dictionary<int, CarPathRunner> pathRunners = new Dictionary<int, CarPathRunner>();

	public TrackPositionZoneManager trackPosManager = new TrackPositionZoneManager();

	public List<RunnerWaypoint> runnerWaypoint = null;

	public float startTime = 0;
	public float passedTime = 0;
	/// <summary>
	/// When true, passedTime stops advancing, but runners and trackers still receive dt every
	/// frame.
	/// </summary>
	public bool moveStop = false;

	public string selectGamePathName;
	
	/// <summary>
	/// Server time captured at the last reset or sync. SyncTime measures drift from this baseline
	/// plus passedTime.
	/// </summary>
	float _serverTime;
	float _serverDiffTime;

	void Awake() {
		GameManager.Instance.carPathManager = this;

		// Static trackers are keyed first, so they take the lowest boid ids, starting at 0.
		for(int i = 0; i < staticBoid.Count; i++) {
		      _AddBoid(staticBoid[i]);
		}

		fDistanceRatioNow = fDistanceRatio;

		_AddCustomRunner();

		path = Singleton<PathManagerGetter>.Instance.pathManager.GetPathByName(GameManager.Instance.willLoadCarPathName);

		if (path == null)
			Debug.LogError ("Cant find pathName!");

		runnerWaypoint = new List<RunnerWaypoint> ();

		ResetServerTime();
	}

	/// <summary>
	/// Drift is how far the server clock has moved past the baseline beyond what local passedTime
	/// accounts for. A positive value means local time is behind.
	/// </summary>
	void SyncTime() {			// 정상적으로 sync 요청에 대해 response 받으면 호출되는 delegate 함수
		_serverDiffTime = Singleton<BattleServerClient>.Instance.Time - _serverTime - passedTime;
	}

	/// <summary>
	/// Turns drift into a speed multiplier limited to 0.9 to 1.1. A drift of 150 gives 1 + 0.05 =
	/// 1.05, while 600 would give 0.2 and is clamped to 1.1.
	/// </summary>
	public float GetDiffRatio() {
		return 1 + Mathf.Clamp(_serverDiffTime / 3000, -0.1f, 0.1f);
	}

	public void OnDisable() {
		Singleton<BattleServerClient>.Instance.RcvSynchronizeServerTimeDelegate -= SyncTime;
	}

	public void OnEnable() {
		Singleton<BattleServerClient>.Instance.RcvSynchronizeServerTimeDelegate += SyncTime;
	}

	void Disable() {
		GameManager.Instance.carPathManager = null;
		runnerWaypoint.Clear ();
	}


	/// <summary>
	/// Restarts the local clock from zero at the current server time. Update measures its next dt
	/// from the _oldTime set here.
	/// </summary>
	public void ResetServerTime() {
		_serverTime = Singleton<BattleServerClient>.Instance.Time;
		_oldTime = Time.realtimeSinceStartup;
		passedTime = 0;
	}

	/// <summary>
	/// Aligns passedTime with a server start time given in milliseconds. Integer division drops the
	/// sub-second part first, so a start of 12345 ms is treated as 12 s.
	/// </summary>
	public void SyncCarPathTime(UInt64 serverStartTime) {
		_serverTime = Singleton<BattleServerClient>.Instance.Time;
		_oldTime = Time.realtimeSinceStartup;

		// /1000을 한 이유: 밀리 세크라서 초로 변경해서 저장.
		passedTime = _serverTime - (float)(serverStartTime / (UInt64)1000);
	}

	void FixedUpdate() {
	}

	#region MonoBehaviour functions
	void Update () {
		float trackSpeed = BattleTestOptionManager.Instance.trackSpeed;
		// Uses real time rather than Time.deltaTime, then multiplies by the test track speed and
		// timeScale. For example, 0.02 s of real time at trackSpeed 1.5 and timeScale 1 gives a dt
		// of 0.03.
		float dt = (Time.realtimeSinceStartup - _oldTime) * trackSpeed;
		_oldTime = Time.realtimeSinceStartup;

		dt *= Time.timeScale;
		if(moveStop == false) {
			passedTime += dt;
		}

		{
			foreach(KeyValuePair< int,CarPathRunner> runner in pathRunners)
			{	
				// Inactive runners and trackers are skipped but stay registered.
				if(runner.Value.gameObject.activeSelf)
				runner.Value.FrameMove(dt);
			}
			
			foreach(KeyValuePair< int,Tracker> tracker in boids ) {
				if(tracker.Value.gameObject.activeSelf)
					tracker.Value.FrameMove(dt);
			}
		}
	}
	#endregion

	// remove single car in car list.
	void _EraseMe(Tracker me)
	{
		if(me == null)
			return;
		
		// Removes the tracker's runner from every registry it may be in: the custom runner list,
		// the boid table by value, the runner table by value, and the zone manager. Each table
		// lookup stops at its first match.
		customRunners.Remove( me.runner );

		foreach (KeyValuePair<int, Tracker> tracker in boids) {
			if(tracker.Value == me) {
				boids.Remove(tracker.Key);
				break;
			}
		}

		foreach (KeyValuePair<int, CarPathRunner> pathRunner in pathRunners) {
			if(pathRunner.Value == me.runner) {
				pathRunners.Remove(pathRunner.Key);
				break;
			}
		}

		trackPosManager.RemovePlayerPosition(me.runner.ownerPlayer);
		

		// The runner is deactivated rather than destroyed.
		if(me.runner) {
			me.runner.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Empties the trackers and waypoint memberships but leaves pathRunners and customRunners in
	/// place.
	/// </summary>
	public void Clear() {
		staticBoid.Clear();
		boids.Clear();
		runnerWaypoint.Clear();
	}

	public void EndTracker(Tracker obj) {
		_EraseMe(obj);
	}



	public void AddBoid(Tracker obj) {
		_AddBoid(obj);
	}

	public void EraseBoid(Tracker obj) {
		_EraseBoid(obj);
	}


	/// <summary>
	/// Unlike _EraseMe, this only drops the tracker from the static list and the boid table. Its
	/// runner keeps running and keeps its zone entry.
	/// </summary>
	void _EraseBoid(Tracker obj) {
		for(var i = 0; i < staticBoid.Count; i++) {
			if(staticBoid[i] == obj) {
				staticBoid.Remove(staticBoid[i]);
				break;
			}
		}

		foreach (KeyValuePair<int, Tracker> tracker in boids) {
			if(tracker.Value == obj) {
				boids.Remove(tracker.Key);
				return;
			}
		}

		return;
	}
	
	/// <summary>
	/// Inspector runners get ids 0, 1, 2 in list order. Player runners are keyed by player_id in
	/// the same dictionary, so a player_id matching one of these ids makes Dictionary.Add throw.
	/// </summary>
	void _AddCustomRunner()
	{
		int nIndex = 0;
		for( int i=0; i < customRunners.Count; ++i )
		{
			_AddPathRunner(nIndex++, customRunners[i]);
		}
	}


	/// <summary>
	/// Adding a tracker that is already present does nothing, so calling AddBoid twice leaves one
	/// entry.
	/// </summary>
	void _AddBoid(Tracker obj) {
		if(boids.ContainsValue(obj)) { 
			return;
		}

		boids.Add(nUID, obj);

		nUID ++;

	}

	/// <summary>
	/// A runner that belongs to the controlled target becomes the single manager runner, and any
	/// previous one loses the flag. If several qualify, only the last one added keeps it.
	/// </summary>
	void _AddPathRunner(int pathRunnerId, CarPathRunner runner)
	{
		pathRunners.Add(pathRunnerId, runner);
		runner.OwnerTrackPosManager = trackPosManager;

		if (runner.ownerPlayer.playerInfo.playerData.controlledTarget) {
			if (managerRunner != null)
				managerRunner.managerRunner = false;

			managerRunner = runner;
			managerRunner.managerRunner = true;
		}
	}

	/// <summary>
	/// Builds an inactive runner under this manager. It stays off until InitPathRunner binds it to
	/// a player and enables it.
	/// </summary>
	public CarPathRunner CreatePathRunner(Player player) {
		GameObject tmpObject = new GameObject ();
		CarPathRunner runner = tmpObject.AddComponent<CarPathRunner>();
		runner.carPathManager = this;
		runner.transform.parent = this.transform;
		runner.gameObject.SetActive(false);
		return runner;
	}

	public void ChangeNamePathRunner(Player player) {
		string runnerObj = string.Format("{0}{1}", "CarPathRunner", player.playerInfo.playerData.player_id.ToString());
		player.tracker.runner.gameObject.name = runnerObj;
	}


	/// <summary>
	/// Order matters here: ownerPlayer is set before _AddPathRunner, because _AddPathRunner reads
	/// the owner's data to decide the manager runner.
	/// </summary>
	public void InitPathRunner(Player player) {
		player.tracker.runner.ownerPlayer = player;
		
		_AddPathRunner (player.playerInfo.playerData.player_id, player.tracker.runner);
		
		player.tracker.runner.isLocalPlayer = player.tracker.runner.ownerPlayer.playerInfo.playerData.localUser;
		
		player.tracker.runner.gameObject.SetActive(true);
		_AddBoid (player.tracker);
		
	}

	/// <summary>
	/// The indexer throws KeyNotFoundException for an unknown id.
	/// </summary>
	public CarPathRunner GetPathRunner(int userId) {
		return pathRunners[userId];
	}

	/// <summary>
	/// Forward runners appear at F_01 at once. Back runners appear at B_MAX and then glide to B_01
	/// over 3 seconds.
	/// </summary>
	public void SetDirPathRunner(int playerId, bool back) {
		CarPathRunner runner = pathRunners[playerId];

		const TRACK_POSITION_ZONE enterZone = TRACK_POSITION_ZONE.F_01;
		const TRACK_POSITION_ZONE exitZone = TRACK_POSITION_ZONE.B_MAX;

		TRACK_POSITION_ZONE trackPositionZone = back ? exitZone : enterZone;

		runner.SetTrackPosition(trackPositionZone);
		
		if(back) {
			runner.MoveToTrackPosition(TRACK_POSITION_ZONE.B_01, 3f);
		}
	}

	float GetTimePosition(bool back) {
		return 0.3f * (back ? -1 : 1);
	}

	/// <summary>
	/// The first call for a player object only fires OnEnter. A later call with a different
	/// waypoint fires OnExit on the old one before OnEnter on the new one. Passing the same
	/// waypoint again does nothing.
	/// </summary>
	public void UpdateRunnerWayPoint(GameObject player, MafiaCarWaypoint waypoint) {

		// 프리뷰할 때 트리거 체크 하지 않도록 처리.
		if(Singleton<PathManagerGetter>.Instance.pathManager != null && Singleton<PathManagerGetter>.Instance.pathManager.enableTrigger == false) {
			return;
		}

		RunnerWaypoint runnerWaypointObj = runnerWaypoint.Find(x => x.player == player);
		if (runnerWaypointObj == null) {
			waypoint.OnEnter (player);
			runnerWaypoint.Add(new RunnerWaypoint(player, waypoint));

		} else {
			if (runnerWaypointObj.waypoint != waypoint) {
				runnerWaypointObj.waypoint.OnExit(player);
				waypoint.OnEnter (player);
				runnerWaypointObj.waypoint = waypoint;
			}
		}

	}

	public void PathEnable(bool value) {
		path.gameObject.SetActive(value);
	}

	/// <summary>
	/// Mirrors every runner across the centre by negating its zone index. For example, a runner in
	/// the zone with value 3 moves to -3 over the given time.
	/// </summary>
	public void SwapZonePosition(float time) {
		foreach(KeyValuePair< int,CarPathRunner> runner in pathRunners)
		{	
			int nowWaveZone = (int)runner.Value.trackPosZone.nowZone;

			int changeWave = Mathf.CeilToInt(nowWaveZone * -1);
			
			runner.Value.MoveToTrackPosition( (TRACK_POSITION_ZONE)changeWave, time);
		}
	}

}
