/*
 * Counts repeated starts of the owning status effect on the same holder and sends follow-up
 * effects to the owner at configured counts. OnEnter resets the count to 1, turns off the owner's
 * overlapRenewal, caches the sender ids and listens for START_SE on the owner's holder; OnExit
 * stops listening. Each START_SE carrying the same effect id raises the count. A rule whose
 * overlapCount equals the new value triggers one packet listing its next effects.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System;
using UnityEngine;
using MAFIA;
using Singleton;

[Serializable]
public class CallNextSE_OverlapData
{
    /// <summary>
    /// Compared for equality with the running count, so a rule fires only on the start that reaches
    /// exactly this value.
    /// </summary>
    public int overlapCount;
    public List<NEXT_SE_SLOT> nextSEIDs = new List<NEXT_SE_SLOT>();

    }

public class mfSEActionBehaviour_CallNextSE_Overlap : mfSEActionBehaviourBase {

    Unit _OwnerUnit;
    BattleObject _OwnerBattleObj;
    MafiaPacket.StatusEffectTarget myInfo = new MafiaPacket.StatusEffectTarget();

    public List<CallNextSE_OverlapData> SEId = new List<CallNextSE_OverlapData>();

    /// <summary>
    /// ObscuredInt from the anti-cheat library keeps this count obscured in memory.
    /// </summary>
    public ObscuredInt nowOverlapCount = 0;

    public override void OnEnter()
    {
        base.OnEnter();
        _Init();
        _SetCallback();
    }

    public override void OnExit()
    {
        base.OnExit();
        _RemoveCallBack();
    }

    void _Init()
    {
        // The entering effect counts as the first stack, so a rule with overlapCount 2 fires on
        // the first repeated start.
        nowOverlapCount = 1;
        _OwnerSE.overlapRenewal = false;

        _OwnerBattleObj = _OwnerSE.OwnerSEHolder.OwnerBattleObject;
        _OwnerUnit = BattleObject.GetUnit(_OwnerBattleObj);
        if (_OwnerBattleObj.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            GunBase myGun = _OwnerBattleObj as GunBase;
            myInfo.gun_idx = (int)myGun.gunInfo.ID;
        }
        myInfo.player_id = _OwnerUnit.player.playerInfo.playerData.player_id;
        myInfo.unit_id = _OwnerUnit.unitBaseInfo.nUnitId;
    }

    void _SetCallback()
    {
        if (_OwnerBattleObj == null)
            return;

        // Guarded against a missing owner object here and in _RemoveCallBack.
        _OwnerBattleObj.SEHolder.eventCallbackHandler.AddEvent(STATUSEFFECT_EVENT_TYPE.START_SE, _StartSE);
    }

    void _RemoveCallBack()
    {
        if (_OwnerBattleObj == null)
            return;

        _OwnerBattleObj.SEHolder.eventCallbackHandler.EraseEvent(STATUSEFFECT_EVENT_TYPE.START_SE, _StartSE);
    }

    void _StartSE(object value)
    {
        mfStatusEffectBase seBase = (mfStatusEffectBase)value;
        // Starts of other effects on the same holder are ignored; a match is by effect id.
        if (seBase != null && seBase.info.SEId == _OwnerSE.info.SEId)
        {
            ++nowOverlapCount;

            // For example, from 1, two repeated starts give 2 then 3, and a rule with overlapCount
            // 3 fires only on the second.
            CallNextSE_OverlapData data = SEId.Find(o => o.overlapCount == (int)nowOverlapCount);
            if (data != null)
            {
                _SendStausEffect(data);
            }
        }
    }

    List<MafiaPacket.StatusEffectTarget> _GetTargetInfos(CallNextSE_OverlapData data)
    {
        List<MafiaPacket.StatusEffectTarget> targets = new List<MafiaPacket.StatusEffectTarget>();

        for (int i = 0; i < data.nextSEIDs.Count; ++i)
        {
            int nextSEId = _GetNextSEId(data.nextSEIDs[i]);
            if (nextSEId <= 0) continue;

            MafiaPacket.StatusEffectTarget target = new MafiaPacket.StatusEffectTarget();

            // Targets are always the owner: gun ids when the owner is a gun, otherwise the cached
            // owner unit with gun index 0.
            if (_OwnerSE.OwnerSEHolder.OwnerBattleObject.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
            {
                GunBase go = BattleObject.GetGun(_OwnerSE.OwnerSEHolder.OwnerBattleObject);
                target.player_id = go.Owner.player.playerInfo.playerData.player_id;
                target.unit_id = go.Owner.unitBaseInfo.nUnitId;

                target.gun_idx = (int)go.gunInfo.ID;
                target.statueEffectId = nextSEId;
            }
            else
            {
                target.player_id = _OwnerUnit.player.playerInfo.playerData.player_id;
                target.unit_id = _OwnerUnit.unitBaseInfo.nUnitId;

                target.gun_idx = (int)0;
                target.statueEffectId = nextSEId;
            }

            targets.Add(target);
        }

        return targets;
    }

    void _SendStausEffect(CallNextSE_OverlapData SEData)
    {
        // Only AUTO and MANUAL controllers send.
        if (controllerType != SKILL_CONTROLLER_TYPE.AUTO && controllerType != SKILL_CONTROLLER_TYPE.MANUAL)
            return;

        MafiaPacket.StatusEffectTargetInfos stargetInfos = new MafiaPacket.StatusEffectTargetInfos();
        MafiaPacket.StatusEffectTargetInfos dtargetInfos = new MafiaPacket.StatusEffectTargetInfos();

        List<MafiaPacket.StatusEffectTarget> targets = _GetTargetInfos(SEData);

        for (int i = 0; i < targets.Count; ++i)
        {
            stargetInfos.StatusEffectTarget_list.Add(targets[i]);
        }

        stargetInfos.unit_count_ = stargetInfos.StatusEffectTarget_list.Count;

        // Sends with the cached sender ids and the owning effect's id; the delete list stays
        // empty.
        Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire(
            myInfo.player_id,
            myInfo.unit_id,
            myInfo.gun_idx,
            (int)_OwnerSE.info.SEId,
            stargetInfos,
            dtargetInfos
        );
    }
}
