/*
 * PlayMaker action that waits for a player to start and stores that player's GameObject in
 * storePlayer. On entry it subscribes to the wave manager's wave start callback, and each player
 * woken by a wave gets a PLAYER_ONSTART listener that queues it. OnUpdate hands the oldest queued
 * player to storePlayer and finishes. OnExit unsubscribes from the wave callback and removes the
 * listener from the stored player.
 */
using UnityEngine;
using Singleton;
using System.Collections.Generic;
using MAFIA;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CutScene")]
	[Tooltip("새로 생성되는 Player를 저장공간에 저장하여 넘긴다. (스택형태로 저장되는 구조)")]
	public class CutSceneAction_WaitForStartPlayer : FsmStateAction 
	{
		public FsmGameObject storePlayer;

		private BattlePlayerController _battleController;
		private PlayerWaveManager _waveManager;
		/// <summary>
		/// Players are taken first in, first out, one per state entry; the queue is a field, so
		/// players left in it carry over to the next entry.
		/// </summary>
		private Queue<Player> _players = new Queue<Player>();


		public CutSceneAction_WaitForStartPlayer()
		{
		}

		private void _Init()
		{
			if (Singleton<GameManager>.Instance.battleSceneManagerHolder != null
				&& Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
			{
				_battleController = Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battlePlayerController;
				_waveManager = _battleController.GetPlayerWaveManager;
			}
			
			// _RegistCallback checks _waveManager for null itself, so it is called even when the
			// lookup above was skipped.
			_RegistCallback();
		}

		private void _PostInit()
		{
			_UnregistCallback();
		}

		private void _RegistCallback()
		{
			if (_waveManager != null)
			{
				_waveManager.OnWaveStartCallBack += _OnAwakePlayer;
			}
		}

		private void _UnregistCallback()
		{
			if (_waveManager != null)
			{
				_waveManager.OnWaveStartCallBack -= _OnAwakePlayer;
			}

			if (storePlayer.Value == null)
			{
				return;
			}

			Player player = storePlayer.Value.GetComponent<Player>();
			if (player != null)
			{
				// The listener is removed from the stored player only.
				player.eventCallbackHandler.EraseEvent(PLAYER_BATTLE_EVENT.PLAYER_ONSTART, _OnStartPlayer);
			}
		}

		private void _OnAwakePlayer(Player player)
		{
			if (player != null)
			{
				player.eventCallbackHandler.AddEvent(PLAYER_BATTLE_EVENT.PLAYER_ONSTART, _OnStartPlayer);
			}
		}

		private void _OnStartPlayer(object value)
		{
			var player = value as Player;
			// Runs for every woken player that starts, so several players can queue up before
			// OnUpdate takes one.
			_players.Enqueue(player);
		}

		public override void OnEnter()
		{
			_Init();
		}

		public override void OnUpdate()
		{
			if (_players.Count > 0)
			{
				storePlayer.Value = _players.Dequeue().gameObject;
				Finish();
			}
		}

		public override void OnExit()
		{
			_PostInit();
		}
	}
}
