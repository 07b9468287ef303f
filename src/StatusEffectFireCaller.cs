/*
 * Sends an owning status effect's follow-up effects to the battle server as one StatusEffectFire
 * packet. Callers clear targets, fill targets and nextSEIDs, set SendNet, then call Send, which
 * does nothing while SendNet is false. Each send rebuilds the sender header and the target list
 * from OwnerSE in _InitData. The delete list is passed along without being filled here.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;
using Singleton;

 
public class StatusEffectFireCaller
{
    public bool SendNet = false;
    public mfStatusEffectBase OwnerSE;
    public List<BattleObject> targets = new List<BattleObject>();
    public List<NEXT_SE_SLOT> nextSEIDs = new List<NEXT_SE_SLOT>();
    
    /// <summary>
    /// _sender is replaced on every _InitData, while _target is reused across sends and cleared
    /// first.
    /// </summary>
    MafiaPacket.StatusEffectTarget _sender = new MafiaPacket.StatusEffectTarget();
    MafiaPacket.StatusEffectTargetInfos _target = new MafiaPacket.StatusEffectTargetInfos();
    MafiaPacket.StatusEffectTargetInfos _target_delete = new MafiaPacket.StatusEffectTargetInfos();

    /// <summary>
    /// Only the targets are cleared. The packet list _target is rebuilt on each send.
    /// </summary>
    public void ClearData()
    {
        targets.Clear();
    }
    public void Send()
    {
        if (SendNet == false)
            return;

        _InitData();

        Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire(
             _sender.player_id,
             _sender.unit_id,
             _sender.gun_idx,
             _sender.statueEffectId,
             _target,
             _target_delete
         );
    }

    void _InitData()
    {
        _target.StatusEffectTarget_list.Clear();
        _target.unit_count_ = 0;
        if (OwnerSE == null)
        {
            // With no owner, the sender header is converted from null and the list stays empty, so
            // the packet carries a count of zero.
            _sender = mfStatusEffectBase.GetConvertData(null, 0);
            return;
        }

        _sender = mfStatusEffectBase.GetConvertData(OwnerSE.OwnerSEHolder.OwnerBattleObject, (int)OwnerSE.getId);

        // The outer loop runs over slots and the inner over targets, so 2 slots and 3 targets give
        // up to 6 entries, grouped slot by slot.
        for (int i = 0; i < nextSEIDs.Count; ++i)
        {
            BattleObject targetObject = null;
            for (int j = 0; j < targets.Count; ++j)
            {
                 targetObject = targets[j];
                MafiaPacket.StatusEffectTarget target = mfStatusEffectBase.GetConvertData(targetObject, mfStatusEffectBase.GetNextSEId(nextSEIDs[i], OwnerSE));
                if(target != null)
                {
                    // Null conversions and entries whose resolved effect id is zero or below are
                    // left out.
                    if(target.statueEffectId <= 0)
                    {
                        continue;
                    }
                    _target.StatusEffectTarget_list.Add(target);
                }
            }
        }
        // Keeps the count equal to the list size for the packet.
        _target.unit_count_ = _target.StatusEffectTarget_list.Count;
    }
}
