/*
 * On enter, sends one StatusEffectFire packet that lists each configured next status effect for
 * the owner itself. The sender ids come from the owner unit, plus the gun id when the owning
 * battle object is a gun. Every target entry repeats those ids with its own effect id.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;
using Singleton;

public class mfSEActionBehaviour_CallNextSE : mfSEActionBehaviourBase {

    public List<NEXT_SE_SLOT> nextSEIDs = new List<NEXT_SE_SLOT>();

    /// <summary>
    /// Reused across enters; gun_idx keeps its previous value when the owner is not a gun.
    /// </summary>
    MafiaPacket.StatusEffectTarget SETarget = new MafiaPacket.StatusEffectTarget();
    
    public override void OnEnter()
    {
        base.OnEnter();
        _SendStausEffect();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    
    void _SendStausEffect()
    {
        // Only AUTO and MANUAL controllers send; any other type returns before building the
        // packet.
        if (controllerType != SKILL_CONTROLLER_TYPE.AUTO && controllerType != SKILL_CONTROLLER_TYPE.MANUAL)
            return;

        BattleObject myBattleObj = _OwnerSE.OwnerSEHolder.OwnerBattleObject;
        Unit owner = BattleObject.GetUnit(myBattleObj);
        
        if (myBattleObj.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            GunBase myGun = myBattleObj as GunBase;
            SETarget.gun_idx = (int)myGun.gunInfo.ID;
        }
        SETarget.player_id = owner.player.playerInfo.playerData.player_id;
        SETarget.unit_id = owner.unitBaseInfo.nUnitId;

        MafiaPacket.StatusEffectTargetInfos targetInfos = new MafiaPacket.StatusEffectTargetInfos();
        MafiaPacket.StatusEffectTargetInfos targetInfo_deleted = new MafiaPacket.StatusEffectTargetInfos();
        for (int i = 0; i < nextSEIDs.Count; ++i)
        {
            int seId = _GetNextSEId(nextSEIDs[i]);
            // Slots that resolve to zero are skipped; if none remain, the packet still goes out
            // with an empty list.
            if (seId == 0) continue;
            
            MafiaPacket.StatusEffectTarget SEInfo = new MafiaPacket.StatusEffectTarget();
            SEInfo.player_id = SETarget.player_id;
            SEInfo.unit_id = SETarget.unit_id;
            SEInfo.gun_idx = SETarget.gun_idx;
            SEInfo.statueEffectId = seId;

            targetInfos.StatusEffectTarget_list.Add(SEInfo);
        }

        targetInfos.unit_count_ = targetInfos.StatusEffectTarget_list.Count;
        
        // The packet's own effect id is the owning effect's, the list carries the next effects,
        // and the delete list is sent empty.
        Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire(
            SETarget.player_id,
            SETarget.unit_id,
            SETarget.gun_idx,
            (int)_OwnerSE.info.SEId,
            targetInfos,
            targetInfo_deleted
        );
    }
}
