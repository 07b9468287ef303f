/*
 * Runs the PVE battle flow on BattleSceneManagerBase and adds a small holder for local PVE test
 * settings. Each hook adds steps around the base call and switches the PVE modes on.
 * battlePlayerController is initialised at load start, runs an immediate wave once loaded, starts
 * waves after AI is enabled, and is updated every game frame. Cars are placed on track zones
 * chosen from the map's start direction. Once the game result has arrived, the result popup opens
 * without battle history.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using MafiaPacket;
using Singleton;

/// <summary>
/// pve battle 관련 테스트 데이타
/// </summary>
public class PVE_LocalTest_BattleInfo
{
	public uint userPlayerTableId;
	public List<ulong> enemyPlayerId;
	public BattleType PVEBattleType;
}

public class BattleSceneManager_PVE_Base : BattleSceneManagerBase
{
	public BattleSceneManager_PVE_Base( ){}

	public override void Init(System.Object sendData)
	{
		base.Init( sendData );
	}

	public override void Release( )
	{
		base.Release();
	}

	#region  [ Battle Events ]
	public override void OnLoadStart_Battle()
	{
		Singleton<GameManager>.Instance.inGameUI.emojiManager.isPVEMode = true;
		_LoadResources ();
		// The state is set after the player load is requested, and the battle player controller is
		// initialised before the base step resets _loaded and builds the cutscene FSM.
		battleState = MAFIA.BattleState.Loading;
		battlePlayerController.Init();
		base.OnLoadStart_Battle();	
	}
	
	protected void _LoadResources()
	{
		Singleton<BattlePlayerLoader>.Instance.LoadPlayer();
	}

	public override void OnLoaded_Battle()
	{	
		SetCarPosition();
		// The immediate wave runs after car placement and before both _SetAI and the base loaded
		// step.
		battlePlayerController.WaveImmediately();
		_SetAI();

		base.OnLoaded_Battle();
	}
	public override void OnLoadEnd_Battle()
	{
		base.OnLoadEnd_Battle();
	}

	public override void OnEnd_Battle(System.Object data) 
	{
		EndBattle( data );
		base.OnEnd_Battle( data );
	}

	public override IEnumerator OnStart_Battle()
	{
		yield return StartCoroutine( base.OnStart_Battle() );
		timer = 0f;
		battleState = MAFIA.BattleState.BattleStart;
		yield return StartCoroutine( inGameUI.OnStart_Battle() );
	}

	public override IEnumerator OnStartAfter_Battle()
	{
		Singleton<GameManager>.Instance.inGameUI.pveController.SetPVEMode (true);
		yield return StartCoroutine( base.OnStartAfter_Battle() );
		_StartAI();
		// Waves begin only after the base start sequence has finished and AI is enabled.
		battlePlayerController.StartWave();
	}

	public override void GameUpdate( float dt )
	{
		base.GameUpdate(dt);
		// battlePlayerController advances with the same dt, after the base timer update.
		battlePlayerController.Update( dt );
	}

	public override void GameFixedUpdate( float dt )
	{
		base.GameFixedUpdate(dt);
	}

	#endregion

	protected override void EndBattle( object data )
	{
		base.EndBattle( data );
	}
	
	public override void OnResult_Battle()
	{
		base.OnResult_Battle ();
		StartCoroutine (ShowResult ());
	}
	
	#region [ Set Position, Angle ]
	
	protected virtual void _SetAI()
	{
		Singleton<BattlePlayerManager>.Instance.RunFunction( delegate(MAFIA.Player p)
		{
			ShooterBase shooter = p.GetMainShooter();
			if( shooter != null && shooter.gameObject.activeSelf )
			{
				p.RunFunctionAllUnit( delegate (Unit u) {
					Singleton<BattlePlayerManager>.Instance.SetAI(u);
				});
			}
		});
	}
	
	protected virtual void _StartAI()
	{
		Singleton<BattlePlayerManager>.Instance.RunFunction( delegate(MAFIA.Player p)
        {
            p.RunFunctionAllUnit( delegate (Unit u) {
				if (u != null && u.AI != null)
					u.AI.Enable(true);
			});   
        }); 
	}

	protected override void SetCarPosition()
	{
		MAFIA.Player me 		= Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
		// Any start direction other than FRONT counts as the user being at the back.
		bool isLocalUserBack 	= mapInfo.StartDirectionType != MAFIA.MAP_START_DIRECTION.FRONT;
		
		int trackZone = 0;
		MAFIA.TRACK_POSITION_ZONE playerTrackPos = MAFIA.TRACK_POSITION_ZONE.B_01;
		// The default zone is B_01; a user at the back starts at F_01 instead.
		if( isLocalUserBack ) { playerTrackPos = MAFIA.TRACK_POSITION_ZONE.F_01; }
		trackZone = (int)playerTrackPos * -1;
		
		// set my team car position
		List<MAFIA.Player> players = Singleton<BattlePlayerManager>.Instance.GetPlayers(me.playerInfo.playerData.team);
		for (int i = 0; i < players.Count; ++i) {
			// The first player on my team is put straight onto the chosen zone, and the rest are
			// placed through trackPosManager.Wave.
			if( i == 0 ) {	players[i].tracker.runner.SetTrackPosition( playerTrackPos );}
			else {	Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.Wave(players[i], MAFIA.BATTLE_TEAM.FRIENDLY, 1, true ); }
		}
		
		// set other team car position
		List<MAFIA.Player> otherPlayers = Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(me.playerInfo.playerData.team);
		for (int i = 0; i < otherPlayers.Count; ++i) {
			// Other-team players whose track zone is already marked dirty keep it, and the rest
			// are placed through Wave with the arguments shown.
			if( !otherPlayers[i].tracker.runner.trackPosZone.dirty )
				Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.Wave(otherPlayers[i], MAFIA.BATTLE_TEAM.FRIENDLY, 1, true );
		}
		
		// set camera invers
		if( !isLocalUserBack ) {
			me.cameraPostionTransform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
			Singleton<GameManager>.Instance.cameraManager.SetXInvertCamera();	
		}
	}
	
	#endregion

	#region [ Show Result ]

	protected virtual IEnumerator ShowResult()
	{
		MAFIA.Player Me = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		// Indexing [0] needs at least one player on another team; that player's shooters stop
		// crouching after the popup opens.
		MAFIA.Player enemy = Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(Me.playerInfo.playerData.team)[0];
		
		while (!Singleton<GameManager>.Instance.recievedGameResult)
			yield return null;
		
		// pve battle result 는 lose 가 없으므로 null 로..
		PopupManager.Open<GameResultPopup>(new GameResultPopupData(Singleton<NetworkRsvDataHolder>.Instance.battleResult,_battleResultInfo.l_d_info,null));
		
		// Only active shooters of the SHOOTER type on that enemy are told to stop crouching.
		enemy.RunFunctionShooter(MAFIA.SHOOTER_TYPE.SHOOTER, delegate(ShooterBase p) {
			if (p.gameObject.activeSelf)
				ShooterCommandEx.cmd_Shooter_Crouch(p, false);
		});
	}
	#endregion
}
