/*
 * Sends follow-up status effects when the owner's car reports damage-state events. OnEnter caches
 * the car and sender ids, then registers _DamageCarLevel on the car's event handler; OnExit
 * unregisters it, and the two must stay paired or the handler keeps firing. Each event maps to a
 * damage level and picks the first matching CarDamageNextSEData. It then collects battle objects
 * of that rule's type on that rule's team and sends one packet pairing every resolved next effect
 * with every object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MAFIA;
using Singleton;

/// <summary>
/// One damage-level rule: which kind of object, on which team, receives which next effects.
/// </summary>
[Serializable]
public class CarDamageNextSEData
{
    public STATUSEFFECT_TARGET targetType;
    /// <summary>
    /// The default NonDamaged matches events whose type is none of the three damage states handled
    /// in _DamageCarLevel.
    /// </summary>
    public DamagedLevel damageLevel = DamagedLevel.NonDamaged;
    public BATTLE_TEAM targetTeam = BATTLE_TEAM.FRIENDLY;
    public List<NEXT_SE_SLOT> nextSEID = new List<NEXT_SE_SLOT>();
}

public class mfSEActionBehaviour_CallNextSE_CarDamage : mfSEActionBehaviourBase
{	
    MafiaCar _myCar;
    public List<CarDamageNextSEData> carDamageSEId = new List<CarDamageNextSEData>();
    /// <summary>
    /// Sender ids filled by _Init and reused by every send.
    /// </summary>
    MafiaPacket.StatusEffectTarget myInfo = new MafiaPacket.StatusEffectTarget();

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
        // If any link in the owner chain is null, _Init returns and leaves _myCar and myInfo
        // unchanged.
        if (_OwnerSE == null || _OwnerSE.OwnerSEHolder == null || _OwnerSE.OwnerSEHolder.OwnerPlayer == null)
            return;

        _myCar = _OwnerSE.OwnerSEHolder.OwnerPlayer.GetCar();
        BattleObject myBattleObj = _OwnerSE.OwnerSEHolder.OwnerBattleObject;

        if (myBattleObj.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            GunBase myGun = myBattleObj as GunBase;
            myInfo.gun_idx = (int)myGun.gunInfo.ID;
        }
        myInfo.player_id = _myCar.player.playerInfo.playerData.player_id;
        myInfo.unit_id = _myCar.unitBaseInfo.nUnitId;
    }

    void _SetCallback()
    {
        //차량 데미지
        for (int i = 2000; i < 2002; i++)
            _myCar.eventCallbackHandler.AddEvent((BATTLE_EVENT_TYPE)i, _DamageCarLevel);
    }
    void _RemoveCallBack()
    {
        //차량 데미지
        for (int i = 2000; i < 2002; i++)
            _myCar.eventCallbackHandler.EraseEvent((BATTLE_EVENT_TYPE)i, _DamageCarLevel);
    }
    void _DamageCarLevel(object value)
    {
        // The payload is converted to an int and read as the event type, so the level comes from
        // the value passed, not from which registration fired.
        int value_int = Convert.ToInt32(value);
        BATTLE_EVENT_TYPE type = (BATTLE_EVENT_TYPE)value_int;
        
        DamagedLevel damageLevel = DamagedLevel.NonDamaged;
        
        switch(type)
        {
        case BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE01:
                damageLevel = DamagedLevel.Damaged1;
            break;

        case BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE02:
            damageLevel = DamagedLevel.Damaged2;
            break;

        case BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE03:
            damageLevel = DamagedLevel.Damaged3;
            break;

        default:
            break;
        }

        // Find returns the first rule with this level, so later rules with the same level are
        // never used.
        CarDamageNextSEData data = carDamageSEId.Find( o => o.damageLevel == damageLevel);
        if (data != null)
        {
            _SendStausEffect(data);
        }
    }

    List<MafiaPacket.StatusEffectTarget> _GetTargetInfos(CarDamageNextSEData damageSEId)
    {
        List<MafiaPacket.StatusEffectTarget> targets = new List<MafiaPacket.StatusEffectTarget>(); 
        
        // Target types other than SHOOTER, GUN and CAR stay NONE.
        BATTLE_OBJECT_TYPE targetBOT = BATTLE_OBJECT_TYPE.NONE;
        if (damageSEId.targetType == STATUSEFFECT_TARGET.SHOOTER)
            targetBOT = BATTLE_OBJECT_TYPE.SHOOTER;
        else if (damageSEId.targetType == STATUSEFFECT_TARGET.GUN)
            targetBOT = BATTLE_OBJECT_TYPE.GUN;
        else if (damageSEId.targetType == STATUSEFFECT_TARGET.CAR)
            targetBOT = BATTLE_OBJECT_TYPE.CAR;
        
        int targetTeamNum = Singleton<BattlePlayerManager>.Instance.GetTeamNum(_myCar, damageSEId.targetTeam);
        // Fetches objects of the chosen type on the team number resolved relative to the car.
        var targetsBo = Singleton<BattlePlayerManager>.Instance.GetBattleObject(true, targetTeamNum, targetBOT);

        for (int i = 0; i < damageSEId.nextSEID.Count; ++i)
        {
            int nextSEId = _GetNextSEId(damageSEId.nextSEID[i]);
            if (nextSEId <= 0) continue;

            for (int j = 0; j < targetsBo.Count; ++j)
            {
                MafiaPacket.StatusEffectTarget target = new MafiaPacket.StatusEffectTarget();

                // A gun target takes its owner's ids plus the gun id; any other object uses its
                // unit ids with gun index 0.
                if (targetsBo[j].GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
                {
                    GunBase go = BattleObject.GetGun(targetsBo[j]);
                    target.player_id = go.Owner.player.playerInfo.playerData.player_id;
                    target.unit_id = go.Owner.unitBaseInfo.nUnitId;

                    target.gun_idx = (int)go.gunInfo.ID;
                    target.statueEffectId = nextSEId;
                }
                else
                {
                    Unit go = BattleObject.GetUnit(targetsBo[j]);
                    target.player_id = go.player.playerInfo.playerData.player_id;
                    target.unit_id = go.unitBaseInfo.nUnitId;

                    target.gun_idx = (int)0;
                    target.statueEffectId = nextSEId;
                }

                // The result holds effective slots times objects entries; for example, 2 slots and
                // 4 objects give 8.
                targets.Add(target);
            }
        }

        return targets;
    }

    void _SendStausEffect(CarDamageNextSEData damageSEId)
    {
        // Only AUTO and MANUAL controllers send.
        if (controllerType != SKILL_CONTROLLER_TYPE.AUTO && controllerType != SKILL_CONTROLLER_TYPE.MANUAL)
            return;

        MafiaPacket.StatusEffectTargetInfos targetInfos = new MafiaPacket.StatusEffectTargetInfos();
        MafiaPacket.StatusEffectTargetInfos targetInfo_deleted = new MafiaPacket.StatusEffectTargetInfos();

        List<MafiaPacket.StatusEffectTarget> targetInfo = _GetTargetInfos(damageSEId);
        for(int i = 0; i < targetInfo.Count; ++i)
        {
            targetInfos.StatusEffectTarget_list.Add(targetInfo[i]);
        }

        targetInfos.unit_count_ = targetInfos.StatusEffectTarget_list.Count;

        // Uses the sender ids cached at enter and the owning effect's id; the delete list stays
        // empty.
        Singleton<BattleServerClient>.Instance.sendPacketHandler.StatusEffectFire(
            myInfo.player_id,
            myInfo.unit_id,
            myInfo.gun_idx,
            (int)_OwnerSE.info.SEId,
            targetInfos,
            targetInfo_deleted
        );
    }
}
