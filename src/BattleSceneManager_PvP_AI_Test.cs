/*
 * Test PvP battle against AI on a fixed map. It skips the base loading start and instead looks up
 * map 3 and sets the Loading state. Every player is placed on numbered track zones rather than
 * direction paths, and the camera is flipped when the local user is at the front.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleSceneManager_PvP_AI_Test : BattleSceneManager_PvP_Base
{
    public override void Init(object sendData)
    {
        base.Init(sendData);

        GameObject _child = new GameObject(typeof(NetController_PVP_AI_Test).Name);
        this.netController = _child.AddComponent<NetController_PVP_AI_Test>();
        this.netController.transform.parent = transform;
        this.netController.OwnerManager = this;
    }

    /// <summary>
    /// Neither the base OnLoadStart_Battle nor player resource loading runs here.
    /// </summary>
    public override void OnLoadStart_Battle()
    {
        Singleton.Singleton<CSVManager>.Instance.mapTable.GetInfo(3, out mapInfo);
        battleState = MAFIA.BattleState.Loading;
    }

    //플레이어 달리는 위치 선정
    protected override void SetCarPosition()
    {
        MAFIA.Player _myPlayer = Singleton.Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
        //내가 어느 방향인지 판별하여 스폰위치 설정.
        bool backMode = Singleton.Singleton<GameManager>.Instance.IsLocalUserBack();

        int pointNum = 0;
        //내가 뒤쪽 인덱스인지 앞쪽 인덱스인지 미리 알아낸 후 두 인덱스중 자신의 인덱스를 내 인덱스로 부여한다.

        int offset = -2;
        MAFIA.TRACK_POSITION_ZONE startPosValue = MAFIA.TRACK_POSITION_ZONE.F_01;    

        // In front mode, pointNum starts at 0 and steps by -2. With two allies and two enemies,
        // the allies get zones 0 and -2 and the enemies -4 and -6, each cast straight to the enum.
        // Back mode starts at B_01's value and steps by +2.
        if (backMode)
        {
            startPosValue = MAFIA.TRACK_POSITION_ZONE.B_01;
            pointNum = (int)startPosValue;
            offset = 2;
        }

        List<MAFIA.Player> _myPlayers = Singleton.Singleton<BattlePlayerManager>.Instance.GetPlayers(_myPlayer.playerInfo.playerData.team);
        for (int i = 0; i < _myPlayers.Count; i++)
        {
            _myPlayers[i].tracker.runner.SetTrackPosition((MAFIA.TRACK_POSITION_ZONE)pointNum);
            
            pointNum += offset;
        }

        List<MAFIA.Player> _enemyPlayers = Singleton.Singleton<BattlePlayerManager>.Instance.GetOtherTeamPlayers(_myPlayer.playerInfo.playerData.team);
        for (int i = 0; i < _enemyPlayers.Count; i++)
        {
            _enemyPlayers[i].tracker.runner.SetTrackPosition((MAFIA.TRACK_POSITION_ZONE)pointNum);

            pointNum += offset;
        }

        if (backMode == false)
        {
            _myPlayer.cameraPostionTransform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            Singleton.Singleton<GameManager>.Instance.cameraManager.SetXInvertCamera();
        }
    }
}
