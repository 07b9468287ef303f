/*
 * Owns the pending BattleWaves of one holder and turns fired waves into players on the track.
 * AddWaveTarget builds a wave from spawn data and routes its callback to Wave, StartWave arms all
 * waves, and Update polls each wave before dropping the ones that fired. Wave wakes or loads the
 * spawned player, starts its battle play, places it on the track and marks VIP targets. Fired
 * waves are collected in removeWaves and taken out only after a polling loop ends, so the waves
 * list is not changed while it is being iterated.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MafiaPacket;
using MAFIA;
using Debug = MafiaDebug.Debug;

public class PlayerWaveManager {
		private bool start = false;

		// manager를 쓰는 홀더쪽에서 특정 조건 사용
		public Action<Player> OnWaveStartCallBack = null;
		public List<BattleWave> waves = new List<BattleWave>();
		public List<BattleWave> removeWaves = new List<BattleWave>();

		/// <summary>
		/// This is true from the moment a wave fires until the end of that pass, so a CHAIN wave
		/// waits while another wave is firing in the same pass.
		/// </summary>
		public bool IsDoingWaveIn() {
			if(removeWaves.Count == 0) {
				return false;
			}
			return true;
		}

		public BattleWave AddWaveTarget(SpawnInfo spawnInfo, bool waveStart = false) {
			// The table lookup may return null, in which case the BattleWave fires on its first
			// Update.
			var spawnTableInfo = Singleton<CSVManager>.Instance.spawnTable.GetInfo((uint)spawnInfo.spawn_table_id);

			var tmpBattleWave = new BattleWave(this, spawnInfo, spawnTableInfo);
			tmpBattleWave.waveCallback = Wave;
			waves.Add(tmpBattleWave);

			return tmpBattleWave;
		}

		public void SortBySpawnTime() {
			// Sorts by ascending waveTime. After StartWave this puts the earliest-due wave first;
			// before it, each waveTime holds only its assigned value, 0 by default.
			waves.Sort(delegate(BattleWave first, BattleWave second) {
				if(first.waveTime > second.waveTime) {
					return 1;
				}
				else if(first.waveTime < second.waveTime) {
					return -1;
				}
				return 0;
			});
		}

		public void StartWave() {
			start = true;
			for(int cnt = 0; cnt < waves.Count; ++cnt) {
				waves[cnt].StartWave();
			}
		}

		public void Wave(BattleWave waveTarget) {
			// The wave is queued for removal first, so it is dropped even if creating the player
			// fails below.
			removeWaves.Add(waveTarget);
			var key = new SpawnInfoId();
			key.spawn_id = (int)waveTarget.spawnInfo.spawned_context_info.spawn_id;
			key.spawn_type = waveTarget.spawnInfo.spawned_context_info.spawn_type;
			bool forceWave = waveTarget.forceWave;

			// The holder's callback gets whatever AwakePlayer returned, which may be null before
			// the fallback load.
			var player = Singleton<BattlePlayerManager>.Instance.AwakePlayer(key, waveTarget.spawnInfo.spawned_context_info.unit_id_info);
			if(OnWaveStartCallBack != null) {
				OnWaveStartCallBack(player);
			}
			if(player == null) {
				// 로딩되지 않아서 사용자를 찾지못해 즉시 로딩하여 생성한다.
				var loaderInfo = new BattlePlayerLoaderInfo();
				loaderInfo.spawnInfo = key;
				loaderInfo.playerInfo = Singleton<CSVManager>.Instance.playerTable.TocPlayerInfo((uint)key.spawn_id);
				loaderInfo.unitIdInfo = waveTarget.spawnInfo.spawned_context_info.unit_id_info;
				loaderInfo.spawnImmeatly = true;

				// The player was not found among the prepared players, so it is loaded now and
				// spawned immediately.
				player = Singleton<BattlePlayerLoader>.Instance.LoadPlayer(loaderInfo);
				if(player == null) {
					Debug.LogError("Cant create player! PlayerWaveManager.Wave");
					return;
				}
			}

			// Each player starts with the track's arrival time; the second argument is true only
			// in a duel.
			player.StartBattlePlay(Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.arriveWaveTime, Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.Duel);

			if(player != null && waveTarget.masterSpawnInfo != null) {
				Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.Wave(player, waveTarget.masterSpawnInfo.WaveDirection, (int)waveTarget.masterSpawnInfo.Position,true );
			}

			if(waveTarget.spawnInfo.is_vip && player != null && player.focusUI != null) {
				player.focusUI.SelectSpecialTarget(true);
			}
		}

		public void Update() {
			for(int cnt = 0; cnt < waves.Count; ++cnt) {
				waves[cnt].Update();
			}
			// Removal waits until after the loop, because removing inside it would shift the
			// indexes and skip the following wave.
			if(removeWaves.Count > 0) {
				for(int cnt = 0; cnt < removeWaves.Count; ++cnt) {
					if(waves.Contains(removeWaves[cnt])) {
						waves.Remove(removeWaves[cnt]);
					}
				}
				removeWaves.Clear();
			}
		}

		public void WaveDelayZero() {
			bool isForceWave = false;
			// Fires every wave whose delay is zero or less.
			for(int cnt = 0; cnt < waves.Count; ++cnt) {
				if(waves[cnt].WaveDelayZero()) {
					isForceWave = true;
				}
			}
			if(isForceWave == false && waves.Count > 0) {
				// 한명도 쏟어지지 않은 경우 강제로 1명은 쏟어부어준다
				waves[0].ForceWave();
				Debug.LogError("첫번째 wave의 Time에 문제가 있습니다.");
			}
			if(removeWaves.Count > 0) {
				for(int cnt = 0; cnt < removeWaves.Count; ++cnt) {
					if(waves.Contains(removeWaves[cnt])) {
						waves.Remove(removeWaves[cnt]);
					}
				}
				removeWaves.Clear();
			}
		}
}
