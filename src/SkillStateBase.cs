/*
 * Provides the base for each step in a skill's state chain, plus a small record of per-hit fire
 * data. Each state is attached to a SkillBehaviour, which receives the state's outgoing packets
 * and is asked for the next state when this one ends or cancels. Subclasses call EndState to
 * finish, optionally overriding nextState_success, and call SelectReadyState to wait for a packet.
 * The _GetTarget overloads turn a team, a battle object, a unit or the recorded packet targets
 * into units or SkillTarget entries with player, unit, gun and skill IDs.
 */
using UnityEngine;
using MAFIA;
using MafiaPacket;
using System.Collections.Generic;

/// <summary>
/// Damage parameters for one hit; the fire-data overloads of _GetTarget copy one of these into
/// every SkillTarget they emit for it.
/// </summary>
public class SkillFireData
{
    public int damageId = 0;
    public float damageRatio = 1f;
    public int SEId = 0;
}

public class SkillStateBase : MonoBehaviour
{

    [HideInInspector]
    public int stepNum = 0;
    /// <summary>
    /// Assigned by the owner rather than the inspector. EndState and SelectReadyState do nothing
    /// while it is null, but members such as SendPacket, CancleSkill and _GetTarget dereference it
    /// directly.
    /// </summary>
    [HideInInspector]
    public SkillBehaviour OwnerBehaviour = null;

    /// <summary>
    /// The state that follows a plain EndState call; a null value is passed on to the owner as is.
    /// </summary>
    public SkillStateBase nextState_success = null;

    /// <summary>
    /// When true, every EndState first triggers the owner's immediate cool-down before moving on.
    /// </summary>
    public bool forceCoolTimeRun = false;

    /// <summary>
    /// Filled lazily from the owner's packet player by _SetPaketData; a value already set is kept.
    /// </summary>
    public SkillBehaviourPacketPlayer packetData = null;
    protected void _SetPaketData()
    {
        if (packetData == null)
        {
            packetData = OwnerBehaviour.packetPlayer;
        }
    }

    /// <summary>
    /// 스킬 사용중지 요청
    /// </summary>
    public void CancleSkill()
    {
        // The subclass OnEndState hook runs first, and only then does the owner cancel the
        // behaviour.
        OnEndState();

        OwnerBehaviour.CancleBehaviour();
    }

    /// <summary>
    /// 상태 종료
    /// </summary>
    public void EndState(SkillStateBase defaultnext = null)
    {
        if (OwnerBehaviour == null)
        {
            // A state not attached to a behaviour ends silently and also skips the cool-down.
            return;
        }

        if (forceCoolTimeRun == true)
        {
            _ImmediatelyCool();
        }

        // The argument overrides nextState_success only when it is non-null, so EndState() and
        // EndState(null) both follow the success link. The slide controller passes nextState_fail
        // this way, and if that field is null it falls back to success too.
        if (defaultnext == null)
        {
            OwnerBehaviour.Next(this, nextState_success);
        }
        else
        {
            OwnerBehaviour.Next(this, defaultnext);
        }
    }

    protected void _ImmediatelyCool()
    {
        if (OwnerBehaviour != null)
        {
            // The flag is set on the owner before its callback runs, so the callback sees it
            // already raised.
            OwnerBehaviour.forceCoolTimeRun = true;
            OwnerBehaviour.CallBackimmediatelyCool();
        }
    }

    /**
     * @brief   스킬 상태가 시작될때 호출됨.
     */
    public virtual void OnStartState()
    {

    }

    public virtual void OnEndState()
    {

    }

    public virtual void OnCancle()
    {
    }

    /// <summary>
    /// Routes through the owner with this state as the sender.
    /// </summary>
    public virtual void SendPacket(SkillRelayDataInfos data)
    {
        OwnerBehaviour.SendPacket(this, data);
    }

    /// <summary>
    /// Ignores packets by default; subclasses override it to end or branch the state.
    /// </summary>
    public virtual void RecvPacket(SkillRelayDataInfos data)
    {

    }


    /// <summary>
    /// Walks every unit of every player the manager returns for the team and keeps units by type.
    /// PLAYER keeps all of them; CAR, SHOOTER and DRIVER keep matching object types;
    /// SELECTED_TARGET keeps none and returns an empty array. For example, two players each owning
    /// a car and a shooter yield 2 units for SHOOTER.
    /// </summary>
    protected Unit[] _GetTarget(BATTLE_TEAM team, SKILL_TARGET_TYPE targetType)
    {
        var players = Singleton.Singleton<BattlePlayerManager>.Instance.GetPlayers(team, true);
        List<Unit> unit = new List<Unit>();

        for (int i = 0; i < players.Count; ++i)
        {
            foreach (var target in players[i].unitList)
            {
                switch (targetType)
                {
                    case SKILL_TARGET_TYPE.SELECTED_TARGET:
                        break;
                    case SKILL_TARGET_TYPE.PLAYER:
                        unit.Add(target);
                        break;
                    case SKILL_TARGET_TYPE.CAR:
                        if (target.GetBattleObjectType() == BATTLE_OBJECT_TYPE.CAR)
                        {
                            unit.Add(target);
                        }
                        break;
                    case SKILL_TARGET_TYPE.SHOOTER:
                        if (target.GetBattleObjectType() == BATTLE_OBJECT_TYPE.SHOOTER)
                        {
                            unit.Add(target);
                        }
                        break;
                    case SKILL_TARGET_TYPE.DRIVER:
                        if (target.GetBattleObjectType() == BATTLE_OBJECT_TYPE.DRIVER)
                        {
                            unit.Add(target);
                        }
                        break;
                }
            }
        }

        return unit.ToArray();
    }

    /// <summary>
    /// Emits the resolved targets once per fire-data entry and copies that entry's damage ID, ratio
    /// and SEId into each one. For example, 2 entries with PLAYER on an owner whose player has 3
    /// units give 6 targets. An empty data list gives an empty array whatever the object.
    /// </summary>
    protected SkillTarget[] _GetTarget(BattleObject battleObject, SKILL_TARGET_TYPE targetType, List<SkillFireData> data)
    {
        List<SkillTarget> target = new List<SkillTarget>();

        for (int i = 0; i < data.Count; ++i)
        {
            switch (targetType)
            {
                // SELECTED_TARGET reads the IDs straight from the object, so it needs a non-null
                // battleObject.
                case SKILL_TARGET_TYPE.SELECTED_TARGET:
                    {
                        SkillTarget eachTarget = new SkillTarget();
                        BattleObjectIdSet IDs = battleObject.GetIDs();
                        eachTarget.player_id_ = IDs.player_id;
                        eachTarget.unit_id_ = IDs.unit_id;
                        eachTarget.gun_id_ = IDs.gun_id;
                        eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
                        eachTarget.nDamageId_ = data[i].damageId;
                        eachTarget.fDamage_Percent_ = data[i].damageRatio;
                        eachTarget.nSeid_ = data[i].SEId;
                        target.Add(eachTarget);
                    }
                    break;
                // PLAYER expands to every unit of the object's owning player; an object with no
                // unit adds nothing.
                case SKILL_TARGET_TYPE.PLAYER:
                    {
                        var own = BattleObject.GetUnit(battleObject);
                        if (own != null)
                        {
                            Player player = own.player;
                            foreach (var unit in player.unitList)
                            {
                                SkillTarget eachTarget = new SkillTarget();
                                BattleObjectIdSet IDs = unit.GetIDs();
                                eachTarget.player_id_ = IDs.player_id;
                                eachTarget.unit_id_ = IDs.unit_id;
                                eachTarget.gun_id_ = IDs.gun_id;
                                eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
                                eachTarget.nDamageId_ = data[i].damageId;
                                eachTarget.fDamage_Percent_ = data[i].damageRatio;
                                eachTarget.nSeid_ = data[i].SEId;
                                target.Add(eachTarget);
                            }
                        }

                    }
                    break;
                // CAR, SHOOTER and DRIVER each resolve the related unit through BattleObject and
                // add at most one target, skipping a null object or an unresolved unit.
                case SKILL_TARGET_TYPE.CAR:
                    {
                        if (battleObject != null)
                        {
                            Unit own = BattleObject.GetCar(battleObject);
                            if (own != null)
                            {
                                SkillTarget eachTarget = new SkillTarget();
                                BattleObjectIdSet IDs = own.GetIDs();
                                eachTarget.player_id_ = IDs.player_id;
                                eachTarget.unit_id_ = IDs.unit_id;
                                eachTarget.gun_id_ = IDs.gun_id;
                                eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
                                eachTarget.nDamageId_ = data[i].damageId;
                                eachTarget.fDamage_Percent_ = data[i].damageRatio;
                                eachTarget.nSeid_ = data[i].SEId;
                                target.Add(eachTarget);
                            }

                        }
                    }
                    break;
                case SKILL_TARGET_TYPE.SHOOTER:
                    {
                        if (battleObject != null)
                        {
                            Unit own = BattleObject.GetShooter(battleObject);
                            if (own != null)
                            {
                                SkillTarget eachTarget = new SkillTarget();
                                BattleObjectIdSet IDs = own.GetIDs();
                                eachTarget.player_id_ = IDs.player_id;
                                eachTarget.unit_id_ = IDs.unit_id;
                                eachTarget.gun_id_ = IDs.gun_id;
                                eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
                                eachTarget.nDamageId_ = data[i].damageId;
                                eachTarget.fDamage_Percent_ = data[i].damageRatio;
                                eachTarget.nSeid_ = data[i].SEId;
                                target.Add(eachTarget);
                            }

                        }
                    }
                    break;
                case SKILL_TARGET_TYPE.DRIVER:
                    {
                        if (battleObject != null)
                        {
                            Unit own = BattleObject.GetDriver(battleObject);
                            if (own != null)
                            {
                                SkillTarget eachTarget = new SkillTarget();
                                BattleObjectIdSet IDs = own.GetIDs();
                                eachTarget.player_id_ = IDs.player_id;
                                eachTarget.unit_id_ = IDs.unit_id;
                                eachTarget.gun_id_ = IDs.gun_id;
                                eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
                                eachTarget.nDamageId_ = data[i].damageId;
                                eachTarget.fDamage_Percent_ = data[i].damageRatio;
                                eachTarget.nSeid_ = data[i].SEId;
                                target.Add(eachTarget);
                            }

                        }
                    }
                    break;

            }
        }

        return target.ToArray();
    }

    /// <summary>
    /// Resolves targets the same way as the fire-data overload but only once, leaving the damage
    /// and SE fields of each SkillTarget unset.
    /// </summary>
    protected SkillTarget[] _GetTarget(BattleObject battleObject, SKILL_TARGET_TYPE targetType)
    {
        List<SkillTarget> target = new List<SkillTarget>();

        switch (targetType)
        {
            case SKILL_TARGET_TYPE.SELECTED_TARGET:
                {
                    SkillTarget eachTarget = new SkillTarget();
                    BattleObjectIdSet IDs = battleObject.GetIDs();
                    eachTarget.player_id_ = IDs.player_id;
                    eachTarget.unit_id_ = IDs.unit_id;
                    eachTarget.gun_id_ = IDs.gun_id;
                    eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
                    target.Add(eachTarget);
                }
                break;
            case SKILL_TARGET_TYPE.PLAYER:
                {
                    var own = BattleObject.GetUnit(battleObject);
                    if (own != null)
                    {
                        Player player = own.player;
                        foreach (var unit in player.unitList)
                        {
                            SkillTarget eachTarget = new SkillTarget();
                            BattleObjectIdSet IDs = unit.GetIDs();
                            eachTarget.player_id_ = IDs.player_id;
                            eachTarget.unit_id_ = IDs.unit_id;
                            eachTarget.gun_id_ = IDs.gun_id;
                            eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;

                            target.Add(eachTarget);
                        }
                    }

                }
                break;
            case SKILL_TARGET_TYPE.CAR:
                {
                    if (battleObject != null)
                    {
                        Unit own = BattleObject.GetCar(battleObject);
                        if (own != null)
                        {
                            SkillTarget eachTarget = new SkillTarget();
                            BattleObjectIdSet IDs = own.GetIDs();
                            eachTarget.player_id_ = IDs.player_id;
                            eachTarget.unit_id_ = IDs.unit_id;
                            eachTarget.gun_id_ = IDs.gun_id;
                            eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;

                            target.Add(eachTarget);
                        }

                    }
                }
                break;
            case SKILL_TARGET_TYPE.SHOOTER:
                {
                    if (battleObject != null)
                    {
                        Unit own = BattleObject.GetShooter(battleObject);
                        if (own != null)
                        {
                            SkillTarget eachTarget = new SkillTarget();
                            BattleObjectIdSet IDs = own.GetIDs();
                            eachTarget.player_id_ = IDs.player_id;
                            eachTarget.unit_id_ = IDs.unit_id;
                            eachTarget.gun_id_ = IDs.gun_id;
                            eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;

                            target.Add(eachTarget);
                        }

                    }
                }
                break;
            case SKILL_TARGET_TYPE.DRIVER:
                {
                    if (battleObject != null)
                    {
                        Unit own = BattleObject.GetDriver(battleObject);
                        if (own != null)
                        {
                            SkillTarget eachTarget = new SkillTarget();
                            BattleObjectIdSet IDs = own.GetIDs();
                            eachTarget.player_id_ = IDs.player_id;
                            eachTarget.unit_id_ = IDs.unit_id;
                            eachTarget.gun_id_ = IDs.gun_id;
                            eachTarget.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;

                            target.Add(eachTarget);
                        }

                    }
                }
                break;

        }

        return target.ToArray();
    }



    /// <summary>
    /// Collects targets for every object recorded in the packet player's targets, in order. With 2
    /// recorded objects, SELECTED_TARGET and one fire-data entry, the list holds 2 targets.
    /// </summary>
    protected SkillTargetInfos _GetTarget(SKILL_TARGET_TYPE targetType, List<SkillFireData> skillFireData)
    {
        SkillTargetInfos target = new SkillTargetInfos();
        target.SkillTarget_list = new List<SkillTarget>();
        // Loads packetData from the owner on first use.
        if (packetData == null)
        {
            _SetPaketData();
        }

        for (int i = 0; i < packetData.targets.Count; i++)
        {
            SkillTarget[] tmp = _GetTarget(packetData.targets[i].battleObject, targetType, skillFireData);
            for (int j = 0; j < tmp.Length; j++)
            {
                target.SkillTarget_list.Add(tmp[j]);
            }
        }
        return target;
    }

    /// <summary>
    /// Unit-based variant that returns units rather than SkillTarget entries; a targetType not
    /// listed below leaves the result null.
    /// </summary>
    protected Unit[] _GetTarget(Unit targetUnit, SKILL_TARGET_TYPE targetType)
    {
        Unit[] targets = null;

        switch (targetType)
        {
            case SKILL_TARGET_TYPE.SELECTED_TARGET:
                targets = new Unit[] { targetUnit };
                break;
            case SKILL_TARGET_TYPE.PLAYER:
                // The array is sized by player.units.Count but filled from unitList, so the two
                // collections must hold the same number of units.
                Player player = targetUnit.player;
                var iter = player.unitList.GetEnumerator();
                targets = new Unit[player.units.Count];
                int i = 0;
                while (iter.MoveNext())
                {
                    targets[i++] = iter.Current;
                }
                break;
            case SKILL_TARGET_TYPE.CAR:
                targets = new Unit[] { BattleObject.GetCar(targetUnit) };
                break;
            case SKILL_TARGET_TYPE.SHOOTER:
                // SHOOTER here resolves through GetMainShooter, whereas the battle-object
                // overloads use GetShooter.
                targets = new Unit[] { BattleObject.GetMainShooter(targetUnit) };
                break;
            case SKILL_TARGET_TYPE.DRIVER:
                targets = new Unit[] { BattleObject.GetDriver(targetUnit) };
                break;
        }

        return targets;
    }

    /// <summary>
    /// Registers this state with the owner as the waiting one; receiver-mode controllers call this,
    /// and their RecvPacket override ends the state.
    /// </summary>
    protected void SelectReadyState()
    {
        if (OwnerBehaviour == null)
        {
            return;
        }

        OwnerBehaviour.SetReadyState(this);
    }

}
