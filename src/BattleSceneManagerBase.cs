/*
 * Drives one battle scene through its lifecycle by reacting to the duel events that RadioStation
 * broadcasts: load start, loaded, load end, start and end. Init must run first, because it creates
 * the input controller that the later hooks call. Subclasses override the virtual hooks to add
 * mode-specific steps around the base calls. The _loaded flag is cleared at load start and set at
 * the end of the load-end coroutine, and the end-of-battle coroutine waits on it. The cutscene FSM
 * built at load start plays the start, play and end cutscenes, and the end cutscene's callback
 * leads to OnResult_Battle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using UnityEngine;

using MafiaPacket;
using MasterData;
using Singleton;
using Debug = MafiaDebug.Debug;

public abstract class BattleSceneManagerBase : MonoBehaviour
{
	public MasterMapInfo mapInfo = null;
	public LoadingInfo loadingInfo = null;
	public float timer = 0.0f;
	/// <summary>
	/// Subclasses set Loading and BattleStart, and this class sets Duel, ReadyToGo and End; IsReady
	/// and EndBattle read it.
	/// </summary>
	public MAFIA.BattleState battleState = MAFIA.BattleState.None;
	public MafiaPacket.BattleType battleType = BattleType.NONE;
	public InGameUI inGameUI = null;

	protected NetControllerBase netController = null;
	public InputControllerBase battleShooterContoller = null; // 조종하는 ShooterBase Controller
	public BattlePlayerController battlePlayerController = new BattlePlayerController();
	public CarPathManager carPathManager = null; //path

	public BattleEarSoundController earSoundController = null;

	public FunctionHandler<MAFIA.BATTLE_EVENT, System.Object> eventCallbackHandler = new FunctionHandler<MAFIA.BATTLE_EVENT, System.Object>();

	public BattleStartParam battle_start_param = null;
	/// <summary>
	/// Set from the winner team id when the battle ends; subclasses read it to decide whether to
	/// show the win celebration.
	/// </summary>
	protected bool _userwin = false;
	protected BattleCutSceneFSM _cutSceneFsm = null;
	/// <summary>
	/// Cleared at load start and set once the load-end step finishes; the end-of-battle coroutine
	/// waits on it, so a result that arrives during loading is held until the scene is ready.
	/// </summary>
	protected bool _loaded = false;
	protected BattleEndInfo _battleResultInfo = null;
	private MAFIA.Player _cameraPlayer = null;

	protected BattleSceneManagerBase(){}

	public NetControllerBase GetNetController()
	{
		return netController;
	}

	public BattleCutSceneFSM GetCutSceneFsm()
	{
		return _cutSceneFsm;
	}

	/// <summary>
	/// The base version ignores writes and always reads false; subclasses can override it to keep a
	/// real lock state.
	/// </summary>
	public virtual bool skillButtonLock
	{
		get { return false; }
		set { }
	}

	/// <summary>
	/// Subscriptions are made here and removed in OnDisable, so the manager only receives duel
	/// events while it is enabled; both exit methods set enabled to false, which stops further
	/// events.
	/// </summary>
	public virtual void OnEnable()
	{
		Debug.Log ("[LoadEnd]", "BattleSceneManagerBase.OnEnable");
		RadioStation.OnDuelLoadStart	+= OnLoadStart_Battle;
		RadioStation.OnDuelLoaded 		+= OnLoaded_Battle;
		RadioStation.OnDuelLoadEnd		+= OnLoadEnd_Battle;
		RadioStation.OnDuelStart		+= StartBattle;
		RadioStation.OnDuelEnd			+= OnEnd_Battle;

	}

	public virtual void OnDisable()
	{
		Debug.Log ("[LoadEnd]", "BattleSceneManagerBase.OnDisable");
		RadioStation.OnDuelLoadStart	-= OnLoadStart_Battle;
		RadioStation.OnDuelLoaded 		-= OnLoaded_Battle;
		RadioStation.OnDuelLoadEnd		-= OnLoadEnd_Battle;
		RadioStation.OnDuelStart		-= StartBattle;
		RadioStation.OnDuelEnd			-= OnEnd_Battle;
	}
	/// <summary>
	/// Creates a child GameObject that holds a UserInputController and stores it as
	/// battleShooterContoller; the load, start and end hooks call into it, so Init must run before
	/// the first duel event.
	/// </summary>
	public virtual void Init(System.Object sendData)
	{
		GameObject inputControllerGO = new GameObject();
		battleShooterContoller = inputControllerGO.AddComponent<UserInputController>();
		inputControllerGO.transform.parent = transform;
		inputControllerGO.name = battleShooterContoller.name;
	}

	public virtual void Release()
	{
	}

	public virtual void OnLoadStart_Battle()
	{
		// Reset so that a result arriving during this load waits for the new load-end step rather
		// than the flag left by a previous battle.
		_loaded = false;
		Singleton<CEO>.Instance.ActivateSystemAsset(true);
		Singleton<BattleParticleManager>.Instance.Prepare();
		// The cutscene FSM is built only when mapInfo is set, and later steps call _cutSceneFsm
		// directly, so mapInfo must be assigned before load start.
		_PrepareCutsceneData();
	}

	public virtual void OnLoaded_Battle()
	{
		// Players are prepared from the loader and taken through ready and start before the camera
		// targets the local player, which needs that player to exist.
		Singleton<BattlePlayerManager>.Instance.PreparePlayersFromLoader();
		Singleton<BattlePlayerManager>.Instance.OnReady();
		Singleton<BattlePlayerManager>.Instance.OnStart();
		_PrepareCutSceneCamera();
		
		inGameUI.OnLoaded_Battle ();
		battleShooterContoller.OnLoaded_Battle ();
	}
	
	public virtual void OnLoadEnd_Battle()
	{
		Debug.Log ("[LoadEnd]", "BattleSceneManagerBase._LoadedEndStep()");
		StartCoroutine (_LoadedEndStep ());
		_PreLoadPoolObject ();
	}
	
	/// <summary>
	/// Runs after load end. A null user player is logged, and the step waits until the user player
	/// exists before GetMainShooter is called.
	/// </summary>
	private IEnumerator _LoadedEndStep()
	{
		MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		
		if (player == null) 
		{
			Debug.Log ("[LoadEnd]", "player is null");
		}
		
		while (player == null)
		{
			yield return null;
			player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		}
		
		ShooterBase userShooter = player.GetMainShooter ();
		battleShooterContoller.SetControlledShooter (userShooter, true);
		
		// Map background music is skipped while a tutorial is playing.
		if (!Singleton<TutorialManager>.Instance.isPlaying) {
			Singleton<SoundManager>.Instance.BGM.PlayMapBGM (mapInfo.BGM_TBGM_Name);
		}
		
		inGameUI.OnLoadEnd_Battle ();

		// TEST OPTION
		if (Singleton<CEO>.Instance.debugMode && Singleton<CEO>.Instance.debugOption_TestMode) {
			PopupManager.Open<BattleOptionPopup>(null, null);
		}

		_cutSceneFsm.PlayStartCutscene( player, Singleton<BattlePlayerManager>.Instance.GetAnyEnemyPlayer() );
		
		MafiaAnswer.LogBattleFlow("Load End");
		Singleton<CEO>.Instance.SetMultiTouch(true);
		// Set only after the start cutscene has been launched; this releases any end-of-battle
		// coroutine that is waiting.
		_loaded = true;

		yield return null;

		Singleton<mfSceneManager>.Instance.EnableLoadingObject (false);
	}

	private void _PreLoadPoolObject ()
	{
	}

	public void StartBattle()
	{
		// Runs the two start phases in sequence: OnStartAfter_Battle begins only after
		// OnStart_Battle and its nested coroutines finish, so subclasses set BattleStart before
		// Duel is set.
		StartCoroutine( StartStep() );
	}

	private IEnumerator StartStep()
	{
		yield return StartCoroutine (OnStart_Battle ());
		yield return StartCoroutine (OnStartAfter_Battle ());
	}

	public virtual IEnumerator OnStart_Battle()
	{
		Singleton<GameManager>.Instance.OnStart_Battle ();
		yield return null;
	}

	/// <summary>
	/// The UI start step is awaited, so players, the input controller and the Duel state change all
	/// happen after it completes.
	/// </summary>
	public virtual IEnumerator OnStartAfter_Battle(){
		Singleton<GameManager>.Instance.OnStartAfter_Battle ();
		yield return StartCoroutine( inGameUI.OnStartAfter_Battle() );
		Singleton<BattlePlayerManager>.Instance.OnStartBattle ();
		battleShooterContoller.OnStart_Battle ();
		battleState = MAFIA.BattleState.Duel;

		// Only time-limited battles start the countdown, and _CheckEndGame is hooked as the
		// timeout callback before the timer starts.
		if (battle_start_param != null && battle_start_param.is_time_limited) {
			Singleton<GameManager>.Instance.inGameUI.pveController.timerUI.OnEndTime = _CheckEndGame;
			Singleton<GameManager>.Instance.inGameUI.pveController.StartTimer(battle_start_param.battle_time); 
		}


		// The ear sound controller is prepared with the head bone of the user player's main
		// shooter, so the user player must exist by this point.
		if (Singleton<GameManager>.Instance.earSoundController != null) {
			MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
			Transform playerHead = player.GetMainShooter().mafiaAnimator.headBone;
			Singleton<GameManager>.Instance.earSoundController.Prepare(playerHead);
		}
		

		// The counter is read, incremented before it is stored, and saved: a stored 4 becomes 5,
		// and a missing key starts from 0 and stores 1.
		int playerCount = MafiaPlayerPrefs.GetInt("PvP_Played_Count", 0);
		MafiaPlayerPrefs.SetInt ("PvP_Played_Count", ++playerCount);

		MAFIA.Player player2 = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		_cutSceneFsm.PlayPlayCutscene( player2, Singleton<BattlePlayerManager>.Instance.GetAnyEnemyPlayer() );
		
		// Path triggers are enabled only while the duel runs; OnEnd_Battle turns them back off.
		if (Singleton<PathManagerGetter>.Instance.pathManager != null) {
			Singleton<PathManagerGetter>.Instance.pathManager.enableTrigger = true;
		}
		
		yield return null;
	}

	public virtual void OnEnd_Battle(System.Object data)
	{
		if (Singleton<PathManagerGetter>.Instance.pathManager != null) {
			Singleton<PathManagerGetter>.Instance.pathManager.enableTrigger = false;
		}


		Singleton<BattlePlayerManager>.Instance.OnEndBattle ();
		battleShooterContoller.OnEnd_Battle ();
	}

	/// <summary>
	/// Reached from the end cutscene callback or from _Coroutine_GameEndTimeScale; it closes the
	/// debug option popup that load end opened under the same debug flags.
	/// </summary>
	public virtual void OnResult_Battle()
	{
		inGameUI.OnEnd_Battle ();
		if (Singleton<CEO>.Instance.debugMode && Singleton<CEO>.Instance.debugOption_TestMode) {
			PopupManager.Close<BattleOptionPopup>();
		}
	}

	/// <summary>
	/// timer accumulates the dt passed in by the caller; subclasses reset it to 0 at battle start.
	/// </summary>
	public virtual void GameUpdate( float dt )
	{
		timer += dt;
	}

	public virtual void GameFixedUpdate( float dt ) {}

	#region [ Cut scene ]	
	
	protected void _PrepareCutsceneData()
	{
		if(mapInfo != null)
		{
			_cutSceneFsm = BattleCutSceneFSM.CreateBattleCutSceneFSM();
			_cutSceneFsm.transform.parent =transform;
			_cutSceneFsm.CreateFsm( mapInfo );
		}
	}	
	
	#endregion

	private void _PreparePlayerCamera()
	{
	}

	private void _PrepareCutSceneCamera()
	{
		// Both the stored player and the camera target come from GetMyPlayer, so it must return a
		// player by the loaded step.
		_cameraPlayer = Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
		Singleton<GameManager>.Instance.cameraManager.SetMainCameraFollowingTarget( Singleton<BattlePlayerManager>.Instance.GetMyPlayer().cameraPostionTransform );
	}
	
	protected void SetDefalutContolledShooter()
	{
	}
	
	/// <summary>
	/// Slows time for duration, restores it, then waits out the rest of showResultTime before
	/// showing results. For example, duration 1 and showResultTime 3 give waits of 1 then 2, while
	/// duration 4 and showResultTime 3 clamp the second wait to 0.
	/// </summary>
	protected IEnumerator _Coroutine_GameEndTimeScale(float duration, float showResultTime)
	{
		float showResultTimeFromDead = Mathf.Max(0, showResultTime-duration);

		Singleton<TimeManager>.Instance.SetTimeScale(0.2f, 0.5f);
		yield return new WaitForSeconds(duration);

		Singleton<TimeManager>.Instance.ResetTimeScale();
		yield return new WaitForSeconds(showResultTimeFromDead);
		OnResult_Battle();
	}

	public void ReadyToGo()
	{
		battleState = MAFIA.BattleState.ReadyToGo;
		this.netController.Req_BS_Ready ();
	}

	public void SendLoadEnd()
	{
		netController.Req_Load_End ();
	}

	/// <summary>
	/// True during Loading, LoadEnd, ReadyToGo and BattleStart; false for None, Duel, End and any
	/// other state.
	/// </summary>
	public bool IsReady()
	{
		return (battleState == MAFIA.BattleState.Loading || battleState == MAFIA.BattleState.LoadEnd || 
		        battleState == MAFIA.BattleState.ReadyToGo || battleState == MAFIA.BattleState.BattleStart);
	}

	public void SendEndPacket()
	{
		// Cleared before the end-match request; ShowResult in the subclasses polls this flag and
		// opens the result popup only once it is true.
		Singleton<GameManager>.Instance.recievedGameResult = false;
		this.netController.Req_Was_EndMatch();
	}

	/// <summary>
	/// Time, multi-touch and time scale are reset, and pending invokes and coroutines are stopped
	/// and the component disabled, all before the quit and the scene load, so no battle coroutine
	/// keeps running into the lobby.
	/// </summary>
	public virtual void ExitGameToLobby(GAME_ZONE_TYPE zone)
	{
		Singleton<CEO>.Instance.ActivateSystemAsset(false);
		Singleton<TimeManager>.Instance.ResetTime ();
		Singleton<CEO>.Instance.SetMultiTouch(false);
		// battle scene manage clear
		Singleton<TimeManager>.Instance.ResetTimeScale ();
		CancelInvoke ();
		StopAllCoroutines ();
		enabled = false;
		Singleton<CEO>.Instance.OnQuitDuel();
		Singleton<CEO>.Instance.LoadAgitScenes (zone);
	}

	/// <summary>
	/// Unlike ExitGameToLobby, this also clears HP gauges, pooled objects, car paths and battle
	/// players before loading the login scene, and it leaves system assets as they are.
	/// </summary>
	public void ExitGameToLogin()
	{
		Singleton<TimeManager>.Instance.ResetTime ();
		Singleton<CEO>.Instance.SetMultiTouch(false);
		Singleton<HPGaugeManager>.Instance.Clear();
		Singleton<mfObjectPoolManager> .Instance.ClearAll();
		if (Singleton<GameManager>.Instance.carPathManager != null)
			Singleton<GameManager>.Instance.carPathManager.Clear();
		Singleton<BattlePlayerManager>.Instance.OnQuitBattle();
		Singleton<TimeManager>.Instance.ResetTimeScale ();
		CancelInvoke ();
		StopAllCoroutines ();
		enabled = false;
		Singleton<CEO>.Instance.OnQuitDuel();
		Singleton<CEO>.Instance.LoadLoginScene();
	}

	private void _ExitBattleSceneManager()
	{
	}
	
	/// <summary>
	/// Timeout handler that unhooks itself first, so it runs once per timer start, then sends a
	/// time-up check with a friendly player's id; if no such player is found, nothing is sent.
	/// </summary>
	private void _CheckEndGame()
	{
		Singleton<GameManager>.Instance.inGameUI.pveController.timerUI.OnEndTime = null;
		MAFIA.Player bluePlayer = Singleton<BattlePlayerManager>.Instance.GetAnyPlayer( MAFIA.BATTLE_TEAM.FRIENDLY, true, 0 );
	
		if( bluePlayer != null )
		{
			Singleton<BattleServerClient>.Instance.sendPacketHandler.SendCheckTimeUp( bluePlayer.playerInfo.playerData.player_id );
		}
	}
	/// <summary>
	/// Removes itself from the FSM's end callback so each subscription fires only once, then shows
	/// the result.
	/// </summary>
	public void OnEndCutscene()
	{
		if( _cutSceneFsm != null )
		{
			_cutSceneFsm.endCallBack_EndFsm -= OnEndCutscene;
		}
		OnResult_Battle();
	}

	#region [ End Battle ]	
	
	//베틀 엔드
	protected virtual void EndBattle( object data )
	{
		if (battleState == MAFIA.BattleState.End)
			return;
		
		StartCoroutine(_EndBattleStartCoroutine(data));
	}
	
	protected IEnumerator _EndBattleStartCoroutine(object data)
	{

		// Waits for the load-end step, so the user player, the cutscene FSM and the input
		// controller are ready before end cutscenes play.
		while (!_loaded)
			yield return null;

		battleState 				= MAFIA.BattleState.End;

		if (carPathManager != null)
			carPathManager.PathEnable(false);
		
		// Data that is not a BattleEndInfo gives null here.
		_battleResultInfo = data as BattleEndInfo;


		MAFIA.Player userPlayer = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		MAFIA.Player enemyPlayer = Singleton<BattlePlayerManager>.Instance.GetAnyEnemyPlayer(true);
		MAFIA.Player winPlayer = null, loserPlayer = null;


		// With no user player, the end cutscene is skipped and the result is shown directly.
		if (userPlayer == null) {
			OnEndCutscene();
			yield break;
		}
		
		// AI is switched off on both sides before the end cutscene plays.
		if (userPlayer != null)
			userPlayer.EnableAI(false);
		
		if (enemyPlayer != null)
			enemyPlayer.EnableAI(false);

		yield return null;

		// The user wins when their team number equals the winner team id in the end info.
		_userwin = userPlayer.playerInfo.playerData.teamNum == _battleResultInfo.winner_team_id;

		// normal end
		if (_battleResultInfo.EndState == 0) {
			if (_userwin) {
				winPlayer 		= userPlayer;
				loserPlayer 	= (Singleton<BattlePlayerManager>.Instance.deadPlayer == null) ? enemyPlayer : Singleton<BattlePlayerManager>.Instance.deadPlayer;
				_cutSceneFsm.PlayEndCutscene( _battleResultInfo, winPlayer, loserPlayer, MAFIA.BATTLE_END_TYPE.WIN );
				_cutSceneFsm.endCallBack_EndFsm += OnEndCutscene;
			}
			else {
				winPlayer 		= enemyPlayer;
				loserPlayer 	= (Singleton<BattlePlayerManager>.Instance.deadPlayer == null) ? userPlayer : Singleton<BattlePlayerManager>.Instance.deadPlayer;
				_cutSceneFsm.PlayEndCutscene( _battleResultInfo, winPlayer, loserPlayer, MAFIA.BATTLE_END_TYPE.LOSE );
				_cutSceneFsm.endCallBack_EndFsm += OnEndCutscene;
			}
		}
		// runaway end
		else if (_battleResultInfo.EndState == 1) {
			if (_userwin) {
				winPlayer 		= userPlayer;
				loserPlayer 	= enemyPlayer;
			}
			else {
				winPlayer 		= enemyPlayer;
				loserPlayer 	= userPlayer;
			}
			_cutSceneFsm.PlayEndCutscene( _battleResultInfo, winPlayer, loserPlayer, MAFIA.BATTLE_END_TYPE.RUNAWAY );
			_cutSceneFsm.endCallBack_EndFsm += OnEndCutscene;
		}
		// disconnect delay end
		else if (_battleResultInfo.EndState == 2) {
			if (_userwin) {
				winPlayer 		= userPlayer;
				loserPlayer 	= enemyPlayer;
			}
			else {
				winPlayer 		= enemyPlayer;
				loserPlayer 	= userPlayer;
			}
			_cutSceneFsm.PlayEndCutscene( _battleResultInfo, winPlayer, loserPlayer, MAFIA.BATTLE_END_TYPE.DISCONNECT_DELAY );
			_cutSceneFsm.endCallBack_EndFsm += OnEndCutscene;
		}
		else {
			// For any other EndState no end cutscene plays and OnEndCutscene is not subscribed, so
			// OnResult_Battle is not reached from here.
			Debug.LogError("Invalid battleResult!");
		}

		// The battle log records 1 for a win and 0 otherwise, and the main driver's log, if there
		// is one, is merged into the shooter's.
		userPlayer.GetMainShooter().battleLog.battle_result = _userwin?1:0;
		if(userPlayer.GetMainDriver() != null)
			userPlayer.GetMainShooter().battleLog.Add(userPlayer.GetMainDriver().battleLog);
			
	}
	
	#endregion

	protected virtual void SetCarPosition()
	{
	}
}
