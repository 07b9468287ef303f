/*
 * Co-op battle built on the PvP base. It initialises the battle player controller during loading,
 * spawns a wave as soon as loading completes, and updates that controller every frame after the
 * base update. The start direction comes from the map, the local player takes the start zone
 * directly, and every other player, on either team, is placed as friendly through the track
 * position manager's Wave.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleSceneManager_PvP_CoOp : BattleSceneManager_PvP_Base
{
    public override void Init(object sendData)
    {
        base.Init(sendData);

        GameObject _child = new GameObject(typeof(NetController_PVP_CoOp).Name);
        this.netController = _child.AddComponent<NetController_PVP_CoOp>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }

    public override void OnLoadStart_Battle()
    {
        _LoadResources();
        battleState = MAFIA.BattleState.Loading;
        battlePlayerController.Init();
        base.OnLoadStart_Battle();
    }

    public override void OnLoaded_Battle()
    {
        battlePlayerController.WaveImmediately();

        SetCarPosition();

        _SetAI();

        base.OnLoaded_Battle();
    }

    public override void GameUpdate(float dt)
    {
        base.GameUpdate(dt);
        battlePlayerController.Update(dt);
    }

    //플레이어 달리는 위치 선정
    protected override void SetCarPosition()
    {
        MAFIA.Player _myPlayer = Singleton.Singleton<BattlePlayerManager>.Instance.GetMyPlayer();

        // Any map start direction other than FRONT counts as back mode.
        bool backMode = mapInfo.StartDirectionType == MAFIA.MAP_START_DIRECTION.FRONT ? false : true;

        //내가 뒤쪽 인덱스인지 앞쪽 인덱스인지 미리 알아낸 후 두 인덱스중 자신의 인덱스를 내 인덱스로 부여한다.
        int pointNum = 0;
        
        // A front start puts the local player on B_01, and a back start puts it on F_01.
        MAFIA.TRACK_POSITION_ZONE startPosValue = MAFIA.TRACK_POSITION_ZONE.B_01;

        if (backMode) 
        {
            startPosValue = MAFIA.TRACK_POSITION_ZONE.F_01;
        }

        pointNum = (int)startPosValue * -1;

        List<MAFIA.Player> _myPlayers = Singleton.Singleton<BattlePlayerManager>.Instance.GetPlayers(_myPlayer.playerInfo.playerData.team);
        // Team members are ordered with Util.SortControllPlayer before placement. Only the local
        // player gets startPosValue; each teammate is placed through Wave.
        _myPlayers.Sort(Util.SortControllPlayer);

        for (int i = 0; i < _myPlayers.Count; i++)
        {
            if (_myPlayer == _myPlayers[i])
            {
                // NETCODE - startPosValue
                _myPlayers[i].tracker.runner.SetTrackPosition(startPosValue);
            }
            else
            {
                Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.Wave(_myPlayers[i], MAFIA.BATTLE_TEAM.FRIENDLY, 1, true);
            }
        }

        // Other-team players are also placed with BATTLE_TEAM.FRIENDLY, the same call used for
        // teammates.
        List<MAFIA.Player> _otherPlayers = Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(_myPlayer.playerInfo.playerData.team);
        for (int i = 0; i < _otherPlayers.Count; i++)
        {
            Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.carPathManager.trackPosManager.Wave(_otherPlayers[i], MAFIA.BATTLE_TEAM.FRIENDLY, 1, true);
        }

        if (backMode == false)
        {
            _myPlayer.cameraPostionTransform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

            Singleton.Singleton<GameManager>.Instance.cameraManager.SetXInvertCamera();
        }
    }

    /// <summary>
    /// This override is empty, so co-op results leave the gold box flag alone.
    /// </summary>
    protected override void TriggerCheck()
    {
    }
}
