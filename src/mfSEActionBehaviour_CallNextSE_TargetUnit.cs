/*
 * On enter, sends one packet that applies each configured next status effect to every battle
 * object of the chosen type on the chosen team, with the team resolved relative to the owner unit.
 * _Init caches the owner's sender ids first, _GetTargetInfos pairs each resolved effect with each
 * object, and _SendStausEffect wraps the list with the owning effect's id. Nothing is sent on
 * exit.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;
using Singleton;

public class mfSEActionBehaviour_CallNextSE_TargetUnit : mfSEActionBehaviourBase {

    Unit _OwnerUnit;

    /// <summary>
    /// Team relative to the owner, turned into a team number by GetTeamNum.
    /// </summary>
    public BATTLE_TEAM targetTeam;
    public STATUSEFFECT_TARGET targetType;

    public List<NEXT_SE_SLOT> nextSEIDs = new List<NEXT_SE_SLOT>();

    /// <summary>
    /// Reused across enters; gun_idx keeps its previous value when the owner is not a gun.
    /// </summary>
    MafiaPacket.StatusEffectTarget myInfo = new MafiaPacket.StatusEffectTarget();
    
    public override void OnEnter()
    {
        base.OnEnter();
        _Init();
        _SendStausEffect();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    void _Init()
    {
        BattleObject myBattleObj = _OwnerSE.OwnerSEHolder.OwnerBattleObject;
        _OwnerUnit = BattleObject.GetUnit(myBattleObj);
        if (myBattleObj.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            GunBase myGun = myBattleObj as GunBase;
            myInfo.gun_idx = (int)myGun.gunInfo.ID;
        }
        myInfo.player_id = _OwnerUnit.player.playerInfo.playerData.player_id;
        myInfo.unit_id = _OwnerUnit.unitBaseInfo.nUnitId;
    }

    List<MafiaPacket.StatusEffectTarget> _GetTargetInfos()
    {
        List<MafiaPacket.StatusEffectTarget> targets = new List<MafiaPacket.StatusEffectTarget>();

        // Target types other than SHOOTER, GUN and CAR stay NONE.
        BATTLE_OBJECT_TYPE targetBOT = BATTLE_OBJECT_TYPE.NONE;
        if (targetType == STATUSEFFECT_TARGET.SHOOTER) targetBOT = BATTLE_OBJECT_TYPE.SHOOTER;
        else if (targetType == STATUSEFFECT_TARGET.GUN) targetBOT = BATTLE_OBJECT_TYPE.GUN;
        else if (targetType == STATUSEFFECT_TARGET.CAR) targetBOT = BATTLE_OBJECT_TYPE.CAR;

        int targetTeamNum = Singleton<BattlePlayerManager>.Instance.GetTeamNum(_OwnerUnit, targetTeam);
        var targetsBO = Singleton<BattlePlayerManager>.Instance.GetBattleObject(true, targetTeamNum, targetBOT);

        for (int i = 0; i < nextSEIDs.Count; ++i)
        {
            int nextSEId = _GetNextSEId(nextSEIDs[i]);
            // Slots resolving to zero or below are skipped, so they add no entries.
            if (nextSEId <= 0) continue;

            for (int j = 0; j < targetsBO.Count; ++j)
            {
                MafiaPacket.StatusEffectTarget target = new MafiaPacket.StatusEffectTarget();

                // A gun target takes its owner's ids plus the gun id; any other object uses its
                // unit ids with gun index 0.
                if (targetsBO[j].GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
                {
                    GunBase go = BattleObject.GetGun(targetsBO[j]);
                    target.player_id = go.Owner.player.playerInfo.playerData.player_id;
                    target.unit_id = go.Owner.unitBaseInfo.nUnitId;

                    target.gun_idx = (int)go.gunInfo.ID;
                    target.statueEffectId = nextSEId;
                }
                else
                {
                    Unit go = BattleObject.GetUnit(targetsBO[j]);
                    target.player_id = go.player.playerInfo.playerData.player_id;
                    target.unit_id = go.unitBaseInfo.nUnitId;

                    target.gun_idx = (int)0;
                    target.statueEffectId = nextSEId;
                }

                // Entries are grouped slot by slot; for example, 2 slots and 3 objects give 6.
                targets.Add(target);
            }
        }

        return targets;
    }

    void _SendStausEffect()
    {
        // Only AUTO and MANUAL controllers send.
        if (controllerType != SKILL_CONTROLLER_TYPE.AUTO && controllerType != SKILL_CONTROLLER_TYPE.MANUAL)
            return;

        MafiaPacket.StatusEffectTargetInfos stargetInfos = new MafiaPacket.StatusEffectTargetInfos();
        MafiaPacket.StatusEffectTargetInfos dtargetInfos = new MafiaPacket.StatusEffectTargetInfos();

        List<MafiaPacket.StatusEffectTarget> targets = _GetTargetInfos();
        for (int i = 0; i < targets.Count; ++i)
        {
            stargetInfos.StatusEffectTarget_list.Add(targets[i]);
        }

        stargetInfos.unit_count_ = stargetInfos.StatusEffectTarget_list.Count;
        
        // The delete list is sent empty.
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
