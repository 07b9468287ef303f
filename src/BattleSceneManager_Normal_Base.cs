/*
 * Non-PVE battle flow built on BattleSceneManagerBase, where each hook adds its own steps around
 * the base call. It turns the emoji and PVE controller modes off, loads players, places cars by
 * the local user's side and attaches AI. AI is assigned in the loaded step but enabled only after
 * the base start sequence has moved the battle to Duel. When results are shown, it waits for the
 * game result flag before opening the result popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using UnityEngine;

using MafiaPacket;
using Singleton;
using Debug = MafiaDebug.Debug;


public abstract class BattleSceneManager_Normal_Base : BattleSceneManagerBase
{
	protected BattleSceneManager_Normal_Base(){}
	
	public override void Init(System.Object sendData)
	{
		base.Init( sendData );
	}
	
	public override void Release()
	{
		base.Release();
	}
	
	public override void OnLoadStart_Battle()
	{
		Singleton<GameManager>.Instance.inGameUI.emojiManager.isPVEMode = false;
		// The Loading state and the player load come before the base step, which resets _loaded
		// and builds the cutscene FSM.
		_LoadResources();
		base.OnLoadStart_Battle();	
	}
	
	public override void OnLoaded_Battle()
	{
		// Car placement and AI assignment run before the base loaded step prepares players and the
		// camera.
		SetCarPosition();
		_SetAI();
		base.OnLoaded_Battle();
	}
	
	public override void OnLoadEnd_Battle()
	{
		base.OnLoadEnd_Battle();		
	}
	
	public override void OnEnd_Battle(System.Object data)
	{
		Debug.Log ("[BattleEnd], OnEnd_Battle()");
		// EndBattle starts the result coroutine before the base step disables path triggers and
		// notifies players.
		EndBattle(data);
		base.OnEnd_Battle(data);	
	}
	
	public override IEnumerator OnStart_Battle()
	{
		yield return StartCoroutine(base.OnStart_Battle());
		// The timer restarts only after the base start step returns, and the state becomes
		// BattleStart before the UI start coroutine runs.
		timer = 0f;
		battleState = MAFIA.BattleState.BattleStart;
		yield return StartCoroutine(inGameUI.OnStart_Battle());
	}
	
	public override IEnumerator OnStartAfter_Battle()
	{
		Singleton<GameManager>.Instance.inGameUI.pveController.SetPVEMode (false);
		yield return StartCoroutine (base.OnStartAfter_Battle ());
		// AI is enabled only after the base sequence has set Duel and, for timed battles, started
		// the timer.
		_StartAI ();
	}

	public override void GameUpdate( float dt )
	{
		base.GameUpdate(dt);
	}
	
	public override void GameFixedUpdate( float dt )
	{
		base.GameFixedUpdate(dt);
	}

	#region [ Load ]

	protected void _LoadResources()
	{
		battleState		= MAFIA.BattleState.Loading;
		Singleton<BattlePlayerLoader>.Instance.LoadPlayer();
	}
	#endregion

	#region [ Set Player Position ]
	
	protected override void SetCarPosition()
	{
		MAFIA.Player me 		= Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
		// My team runs in the direction this flag gives and the other team runs the opposite way;
		// for example, true for my team gives false for theirs.
		bool isLocalUserBack 	= Singleton<GameManager>.Instance.IsLocalUserBack();
		
		// set my team car position
		List<MAFIA.Player> players = Singleton<BattlePlayerManager>.Instance.GetPlayers(me.playerInfo.playerData.team);
		for (int i = 0; i < players.Count; ++i) {
			carPathManager.SetDirPathRunner(players[i].playerInfo.playerData.player_id, isLocalUserBack);
		}
		
		// set other team car position
		List<MAFIA.Player> otherPlayers = Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(me.playerInfo.playerData.team);
		for (int i = 0; i < otherPlayers.Count; ++i) {
			carPathManager.SetDirPathRunner(otherPlayers[i].playerInfo.playerData.player_id, !isLocalUserBack);
		}
		
		// set camera invers
		if (!isLocalUserBack) {
			me.cameraPostionTransform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
			Singleton<GameManager>.Instance.cameraManager.SetXInvertCamera();	
		}
		
	}
	
	#endregion
	
	#region [ AI ]
	
	protected void _SetAI()
	{
		Singleton<BattlePlayerManager>.Instance.RunFunction( delegate(MAFIA.Player p)
		{
			ShooterBase shooter = p.GetMainShooter();
			// Only players whose main shooter exists and is active get AI attached to their units.
			if( shooter != null && shooter.gameObject.activeSelf )
			{
				p.RunFunctionAllUnit( delegate (Unit u) {
					Singleton<BattlePlayerManager>.Instance.SetAI(u);
				});
			}
		});
	}
	
	protected void _StartAI()
	{
		Singleton<BattlePlayerManager>.Instance.RunFunction( delegate(MAFIA.Player p)
        {
            p.RunFunctionAllUnit( delegate (Unit u) {
				// Units without an AI, such as those skipped in _SetAI, are left unchanged.
				if (u != null && u.AI != null)
					u.AI.Enable(true);
			});   
        }); 
	}
	
	#endregion
	
	#region [ Post ]
	
	public override void OnResult_Battle()
	{
		Debug.Log ("[BattleEnd], OnResult_Battle()");
		
		base.OnResult_Battle ();
		StartCoroutine (ShowResult ());
	}
	
	protected virtual IEnumerator ShowResult()
	{
		Debug.Log ("[BattleEnd], IEnumerator ShowResult()");
		// On a win, the UI is hidden and every shooter is reset before it celebrates, in that
		// order.
		if( _userwin )
		{
			MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
			inGameUI.ShowInGameUI(false);
			player.RunFunctionShooter(MAFIA.SHOOTER_TYPE.ALL, delegate(ShooterBase p) {
				p.Reset();
			});

			player.RunFunctionShooter(MAFIA.SHOOTER_TYPE.ALL, delegate(ShooterBase p) {
				p.celebrate();
			});
		}
	
		MAFIA.Player Me = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		MAFIA.Player enemy = Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(Me.playerInfo.playerData.team)[0];

		Debug.Log ("[BattleEnd], IEnumerator ShowResult() 2");
		// Polls once per frame until GameManager reports that the game result has been received.
		while (!Singleton<GameManager>.Instance.recievedGameResult)
			yield return null;

		// The popup combines the stored network battle result with the l_d_info and battle history
		// from the end info.
		PopupManager.Open<GameResultPopup>(new GameResultPopupData(Singleton<NetworkRsvDataHolder>.Instance.battleResult,_battleResultInfo.l_d_info,_battleResultInfo.BattleHistory_infos));
	}
	
	#endregion
	
	protected override void EndBattle( object data )
	{
		base.EndBattle( data );
	}
}
