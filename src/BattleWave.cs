/*
 * Represents one scheduled spawn. StartWave arms it and sets its due time, and Update, polled by
 * PlayerWaveManager, uses the spawn table's wave type to decide when it fires. Firing calls
 * waveCallback and then clears it, so whichever path fires first (Update, WaveDelayZero or
 * ForceWave) is the only one that takes effect.
 */
using UnityEngine;
using System;
using MafiaPacket;
using MafiaDebug;
using MAFIA;

public class BattleWave {
		private PlayerWaveManager _manager;

		public bool forceWave = false;
		public float waveTime = 0.0f;
		/// <summary>
		/// Starts true, so the time-based types cannot fire before StartWave; CHAIN does not check
		/// this flag.
		/// </summary>
		bool waved = true;

		public SpawnInfo spawnInfo;
		public MasterData.MasterSpawnInfo masterSpawnInfo;

		public Action<BattleWave> waveCallback = null;

		public BattleWave(PlayerWaveManager manager, SpawnInfo _spawnInfo, MasterData.MasterSpawnInfo _masterSpawnInfo) {
			_manager = manager;

			spawnInfo = _spawnInfo;
			masterSpawnInfo = _masterSpawnInfo;
		}

		public void StartWave() {
			waved = false;
			// For example, StartWave at Time.time 10 with DelayTime 3 gives waveTime 13; without
			// table data the wave is due at once.
			waveTime = Time.time + (masterSpawnInfo != null ? masterSpawnInfo.DelayTime : 0.0f);
		}

		public void Update() {
			bool doWave = false;
			// Without table data the wave fires on its first Update, even before StartWave.
			if(masterSpawnInfo == null) {
				doWave = true;
			}
			else {
				switch(masterSpawnInfo.SpawnWaveType) {
					case SPAWN_WAVE_TYPE.IMMEDIATE:
					if(!waved) {
						doWave = true;
					}
					break;

					case SPAWN_WAVE_TYPE.DELAY:
					if(Time.time >= waveTime && !waved) {
						doWave = true;
					}
					break;

					case SPAWN_WAVE_TYPE.CHAIN:
					// CHAIN fires once no enemy is left and no other wave has fired earlier in the
					// same manager pass.
					if(Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(BATTLE_TEAM.ENEMY) == null
						&& _manager.IsDoingWaveIn() == false) {
						doWave = true;
					}			
					break;

					case SPAWN_WAVE_TYPE.DELAY_CHAIN:
					// DELAY_CHAIN fires at whichever comes first: the field is clear of enemies,
					// or the delay has elapsed.
					if((Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(BATTLE_TEAM.ENEMY) == null
						&& _manager.IsDoingWaveIn() == false)
						|| Time.time >= waveTime) {
						if(waved == false) {
							doWave = true;
						}			
					}
					break;

					default:
					if(Time.time >= waveTime && !waved) {
						doWave = true;
					}
					break;
				}
			}

			if(doWave) {
				waved = true;
				if(waveCallback != null) {
					waveCallback(this);
					waveCallback = null;
				}
			}
		}

		public bool WaveDelayZero() {
			bool doWave = false;
			// forceWave is true only while the callback runs, which lets the callback tell this
			// path apart from a timed wave.
			forceWave = true;
			float tmpSpawnTime = 0.0f;
			if(masterSpawnInfo != null) {
				tmpSpawnTime = masterSpawnInfo.DelayTime;
			}
			// Only waves with no positive delay fire here; the return value is true only when this
			// call fired the wave.
			if(tmpSpawnTime <= 0.0f && waveCallback != null) {
				waveCallback(this);
				waveCallback = null;
				doWave = true;
			}
			forceWave = false;
			return doWave;
		}

		// wave에 모든 조건이 완료되어 있을 경우 강제적으로 Delay되고 있었더라도 웨이브 시켜버림
		public void ForceWave() {
			if(waveCallback != null) {
				waveCallback(this);
				waveCallback = null;
			}
		}
}
