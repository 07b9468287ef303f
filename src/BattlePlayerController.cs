/*
 * Drives one battle's wave flow. Init counts the waves listed in the map's wave ID string, then
 * passes the received wave's spawns to a PlayerWaveManager, which sorts and starts them. Update
 * ticks that manager each frame. StartWave starts the manager again and shows or hides the wave
 * banner, using the battle wave table.
 */
using UnityEngine;
using MafiaPacket;
using MasterData;
using UnityEngine.UI;
using MAFIA;

public class BattlePlayerController
{
    PlayerWaveManager _playerWaveManager = new PlayerWaveManager();
    public PlayerWaveManager GetPlayerWaveManager { get { return _playerWaveManager; } }

    int _maxWaveCount = 0;

    public void Init()
    {
        string battleWaveID = GameManager.Instance.battleSceneManagerHolder.GetManager.mapInfo.Spawn_TBattleWave_ID;
        // Splitting on brackets and commas with empty entries removed counts the listed IDs, e.g.
        // "[101,102,103]" gives three entries, so _maxWaveCount is 3.
        string[] splitStrings = battleWaveID.Split(new string[] { "[", "]", "," }, System.StringSplitOptions.RemoveEmptyEntries);
        if(splitStrings != null)
        {
            _maxWaveCount = splitStrings.Length;
        }
        
        AddInitPlayerInfos(NetworkRsvDataHolder.Instance.waveInfos_New);
    }

    public void WaveImmediately()
    {
        WaveDelayZero();
    }

    MafiaPacket.WaveInfo nowWave = null;
    public void AddInitPlayerInfos(WaveInfo waveinfo)
    {
        _AddWave(waveinfo);
    }

    private void _AddWave(WaveInfo waveinfo)
    {
        nowWave = waveinfo;
        
        // The received list is sorted in place, so spawns are added in Util.SortUserPlayerId order
        // before the manager re-sorts them by spawn time.
        nowWave.spawns.Sort(Util.SortUserPlayerId);
        for (int i = 0; i < waveinfo.spawns.Count; i++)
        {
            _playerWaveManager.AddWaveTarget(waveinfo.spawns[i], false);
        }
        _playerWaveManager.SortBySpawnTime();
        _playerWaveManager.StartWave();
    }

    public void Load()
    {
        
    }

    public void StartWave()
    {
        _playerWaveManager.StartWave();
        _RenderWaveUI();
    }

    public void Update(float dt)
    {
        _playerWaveManager.Update();
    }

    public void WaveDelayZero()
    {
        _playerWaveManager.WaveDelayZero();
    }

    void _RenderWaveUI()
    {
        if (nowWave != null)
        {
            int waveId = nowWave.wave_index;

			// The wave index is cast to uint for the table lookup; an index with no row returns
			// early and leaves the wave UI as it was.
			MasterBattleWaveInfo info = CSVManager.Instance.battleWaveTable.GetInfo((uint)waveId);
			if(info == null)
				return; 

            string waveLocal1 = Localization.Get(info.WaveLocal1);
            string waveLocal2 = Localization.Get(info.WaveLocal2);

            // The banner shows if either localized line is non-empty and carries _maxWaveCount as
            // the total; if both lines are empty it is hidden.
            if (waveLocal1.Length > 0 || waveLocal2.Length > 0)
            {
                GameManager.Instance.inGameUI.pveController.ShowWaveUI(
                    info.WavePlate_RSprite, waveLocal1, waveLocal2.ToString(), _maxWaveCount.ToString(), 2f);
            }
            else
            {
                GameManager.Instance.inGameUI.pveController.HideWaveUI();
            }

        }
    }
}
