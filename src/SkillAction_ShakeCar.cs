using UnityEngine;
using System.Collections.Generic;
using MafiaPacket;
using CodeStage.AntiCheat.ObscuredTypes;
using MAFIA;

/// <summary>
/// 차량 흔들림.
/// </summary>
public class SkillAction_ShakeCar : SkillStateBase
{
    /// <summary>
    /// 스킬 상태 시작.
    /// </summary>
    public override void OnStartState()
    {
        _SetPaketData();

        _ShakeCar();

        //흔들림은 끌나는 타입이면 바로 종료 (시간제어는 차량쪽에서 하므로)
        if (nextState_success != null)
        {
            // Car shaking times itself, so the state can end right after starting it.
            EndState();
        }
    }
    
    /// <summary>
    /// 흔들림 함수.
    /// </summary>
    protected void _ShakeCar()
    {
        //패킷에 설정되어있는 모든 타겟들을 반복한다.
        List<Unit>  targets = new List<Unit>();
        for (int i = 0; i < packetData.targets.Count; i++)
        {
            Unit target = Singleton<BattlePlayerManager>.Instance.GetUnit(packetData.targets[i].unitId);
            // Each packet target is expanded to its related car units, so one unit can contribute
            // several entries.
            Unit[] tempUnits = _GetTarget(target, SKILL_TARGET_TYPE.CAR);
            for (int j = 0; j < tempUnits.Length; j++)
            {
                targets.Add(tempUnits[j]);
            }
        }
        
        for (int i = 0; i < targets.Count; i++)
        {
            // Only car objects shake; other unit types gathered here are skipped.
            if (targets[i].GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.CAR)
            {
                MafiaCar car = targets[i] as MafiaCar;
                if (car != null)
                {
                    //유저는 자기차량이 흔들리는건 연출상 삭제.
                    if(!car.player.playerInfo.playerData.controlledTarget)
                        car.PlayShaking();
                }
            }
        }
    }
}
