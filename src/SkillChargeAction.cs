/*
 * Tracks a skill's charge ratio in the range 0 to 1 and pushes it to the owner skill's button
 * after each change. Init builds charge objects from the owner's skillData.skillChargingInfos,
 * initialises them and resets them. Each object feeds increments back through AddValue. The
 * damage-ratio object subscribes to the battle DAMAGE event and turns the HP lost by a matching
 * unit into charge, scaled by maxHP and ChargeValue. OwnerSkill must be set before Init, and
 * Release removes the subscriptions. OnEnable, OnDisable and Update forward to every object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MAFIA;

public class SkillChargeAction
{
    private mfSkillBase _Owner = null;
    /// <summary>
    /// When true, GetRatio returns the value rounded to two decimals; damage-ratio objects switch
    /// this on in ResetValues.
    /// </summary>
    private bool _retRound = false;
    /// <summary>
    /// Starts at a full 1 until a damage-ratio object's reset sets it to 0, and _FixValue keeps it
    /// between 0 and 1.
    /// </summary>
    private float _value = 1.0f;

    private List<SkillChargeActionObjBase> _actions = new List<SkillChargeActionObjBase>();


    public SkillChargeAction()
    {
    }

    public mfSkillBase OwnerSkill
    {
        get { return _Owner; }
        set { _Owner = value; }
    }

    /// <summary>
    /// Shows the current ratio on the owner skill's button, and does nothing while no owner or
    /// button is set.
    /// </summary>
    private void _UpdateSkillBtn()
    {
        if (_Owner != null)
        {
            if (_Owner.GetSkillIButton != null)
            {
                _Owner.GetSkillIButton.SetChargingRatio(_value);
            }
        }
    }

    /// <summary>
    /// Clamps and then refreshes the button, so every setter leaves the display in sync. Example:
    /// 0.9 plus 0.25 gives 1.15, which is stored as 1.
    /// </summary>
    private void _FixValue()
    {
        if (_value < 0.0f)
        {
            _value = 0.0f;
        }
        else if (_value > 1.0f)
        {
            _value = 1.0f;
        }

        _UpdateSkillBtn();
    }

    /// <summary>
    /// Rebuilds the list from the owner's charging infos, leaving it empty when there is no owner,
    /// skill data or info map. Only REDUCE_HP_RATIO creates an object; other methods add nothing.
    /// </summary>
    private void _CreateChargeActions()
    {
        if (this._actions == null)
        {
            this._actions = new List<SkillChargeActionObjBase>();
        }

        this._actions.Clear();

        if (this._Owner == null)
        {
            return;
        }

        if (this._Owner.skillData == null)
        {
            return;
        }

        if (this._Owner.skillData.skillChargingInfos == null)
        {
            return;
        }

        foreach (KeyValuePair<UInt32, cSkillChargingInfo> kv in this._Owner.skillData.skillChargingInfos)
        {
            SKILL_CHARGE_METHOD method = kv.Value.chargeMethod;

            switch (method)
            {
                case SKILL_CHARGE_METHOD.REDUCE_HP_RATIO:
                    {
                        SkillChargeActionObj_DmgRatio action = SkillChargeActionObj_DmgRatio.CreateSkillChargeActionObj_DmgRatio(this, kv.Value);
                        this._actions.Add(action);
                    }
                    break;
            }
        }
    }

    public void SetRetRound(bool round)
    {
        this._retRound = round;
    }

    public void AddValue(float value)
    {
        this._value += value;
        this._FixValue();
    }

    public void SetValue(float value)
    {
        this._value = value;
        this._FixValue();
    }

    /// <summary>
    /// Each action resets its own values. The button is refreshed afterwards, so it still shows the
    /// ratio when no action exists and the value has not changed.
    /// </summary>
    public void ResetValue()
    {
        this._Reset();
        this._UpdateSkillBtn();
    }

    /// <summary>
    /// The clamp step here also refreshes the button. With rounding on, 0.4567 comes back as 0.46.
    /// </summary>
    public float GetRatio()
    {
        this._FixValue();

        if (this._retRound == true)
        {
            return this._GetRatio_Round(2);
        }
        else
        {
            return this._value;
        }
    }

    /// <summary>
    /// Math.Round on a double, which rounds a midpoint to the even digit by default.
    /// </summary>
    private float _GetRatio_Round(int digits = 2)
    {
        return (float)Math.Round((double)this._value, digits);
    }

    /// <summary>
    /// With no OwnerSkill set, no actions are built. The factory has already initialised each
    /// object, and the flag on the object absorbs the second Init call made here.
    /// </summary>
    public void Init()
    {
        this._CreateChargeActions();

        this._Init();
        this._Reset();
    }

    private void _Init()
    {
        if (this._actions == null)
        {
            return;
        }

        for (int i = 0; i < this._actions.Count; i++)
        {
            this._actions[i].Init();
        }
    }

    private void _Reset()
    {
        if (this._actions == null)
        {
            return;
        }

        for (int i = 0; i < this._actions.Count; i++)
        {
            this._actions[i].ResetValues();
        }
    }

    public void OnEnable()
    {
        if (this._actions == null)
        {
            return;
        }

        for (int i = 0; i < this._actions.Count; i++)
        {
            this._actions[i].OnEnable();
        }
    }

    public void OnDisable()
    {
        if (this._actions == null)
        {
            return;
        }

        for (int i = 0; i < this._actions.Count; i++)
        {
            this._actions[i].OnDisable();
        }
    }

    /// <summary>
    /// The damage-ratio object's Update is empty, because its charge arrives through the event
    /// callback.
    /// </summary>
    public void Update(float dt)
    {
        if (this._actions == null)
        {
            return;
        }
        
        for (int i = 0; i < this._actions.Count; i++)
        {
            this._actions[i].Update(dt);
        }
    }

    /// <summary>
    /// Removes the damage-ratio objects' battle event callbacks; call this before dropping the
    /// instance.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < this._actions.Count; i++)
        {
            this._actions[i].Release();
        }
    }
}

public class SkillChargeActionObjBase
{
    /// <summary>
    /// The factory sets this; AddValue sends increments through it and does nothing while it is
    /// null.
    /// </summary>
    public SkillChargeAction OwnerSkillChargeAction = null;

    public SkillChargeActionObjBase()
    {
    }
    public virtual void Init()
    {
    }

    public virtual void ResetValues()
    {
    }

    public virtual void Release()
    {
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void Update(float dt)
    {
    }

    public void AddValue(float addvalue)
    {
        if (this.OwnerSkillChargeAction != null)
        {
            this.OwnerSkillChargeAction.AddValue(addvalue);
        }
    }
}

public class SkillChargeActionObj_DmgRatio : SkillChargeActionObjBase
{
    public cSkillChargingInfo chargeInfo = null;

    /// <summary>
    /// Stops the damage callback from being registered twice, since Init runs from both the factory
    /// and SkillChargeAction.Init.
    /// </summary>
    private bool _registCallback = false;
    /// <summary>
    /// OnDisable clears this flag. It is checked only when activateType is ACTIVATE; otherwise
    /// damage still charges while disabled.
    /// </summary>
    private bool _enable = true;

    public SkillChargeActionObj_DmgRatio()
    {
    }

    public static SkillChargeActionObj_DmgRatio CreateSkillChargeActionObj_DmgRatio(SkillChargeAction owner, cSkillChargingInfo info)
    {
        SkillChargeActionObj_DmgRatio obj = new SkillChargeActionObj_DmgRatio();
        obj.OwnerSkillChargeAction = owner;
        obj.chargeInfo = info;

        obj.Init();

        return obj;
    }

    public override void Init()
    {
        this._AddEventAttackDamage();
    }

    /// <summary>
    /// Sets the shared ratio to 0 and turns on two-decimal rounding for the owner.
    /// </summary>
    public override void ResetValues()
    {
        OwnerSkillChargeAction.SetValue(0.0f);
        OwnerSkillChargeAction.SetRetRound(true);
    }

    public override void Release()
    {
        this._ErageEventAttackDamage();
    }

    public override void OnEnable()
    {
        this._enable = true;
    }

    public override void OnDisable()
    {
        this._enable = false;
    }

    public override void Update(float dt)
    {
    }

    private void _Damaged(object value)
    {
        if (this.chargeInfo.activateType == SKILL_CHARGE_ACTIVATION_TYPE.ACTIVATE)
        {
            if (this._enable == false)
            {
                return;
            }
        }

        // Payloads that are not an HPInfoUnit are ignored.
        MafiaPacket.HPInfoUnit unit = value as MafiaPacket.HPInfoUnit;
        MafiaPacket.DamageTypeUnit dtUnit = null;
        
        if (unit == null)
        {
            return;
        }

        Unit targetUnit;
        targetUnit = BattlePlayerManager.Instance.GetUnit(unit.unit_info.unit_id);

        // lastAttackId stays -1 in this method, so the attacker lookup below runs for any actor id
        // other than -1.
        int lastAttackId = -1;
        Unit lastAttacker = null;

        // ME_DAMAGE_GUN charges when a unit of a different player than the owner shooter's takes
        // gun damage. ENEMY_DAMAGED_GUN below charges when a unit of the owner's own player does.
        if (this.chargeInfo.chargeCondition == SKILL_CHARGE_CONDITION.ME_DAMAGE_GUN)
        {
            if (targetUnit != null)
            {
                if (targetUnit.player.playerInfo.playerData.player_id != this.OwnerSkillChargeAction.OwnerSkill.OwnerShooter.player.playerInfo.playerData.player_id)
                {
                    if (unit.damage_type_list.Count > 0)
                    {
                        // Only the last damage entry is read. It must carry a nonzero gun id, and
                        // hits whose attacker is a DRIVER unit are skipped.
                        dtUnit = unit.damage_type_list[unit.damage_type_list.Count - 1];

                        if (dtUnit.attack_gun_id != 0)
                        {
                            if (lastAttackId != dtUnit.attack_actor_id)
                            {
                                lastAttacker = BattlePlayerManager.Instance.GetUnit(dtUnit.attack_actor_id);
                                
                                if (lastAttacker != null && lastAttacker.GetBattleObjectType() == BATTLE_OBJECT_TYPE.DRIVER)
                                {
                                    return;
                                }
                            }


                            // The damaged unit's object type must match chargeTarget. HP lost is
                            // currentHP minus the entry's hp: for example, currentHP 800 and entry
                            // hp 700 give 100.
                            if ((targetUnit.GetBattleObjectType() == BATTLE_OBJECT_TYPE.CAR && this.chargeInfo.chargeTarget == SKILL_CHARGE_TARGET.CAR) ||
                                (targetUnit.GetBattleObjectType() == BATTLE_OBJECT_TYPE.DRIVER && this.chargeInfo.chargeTarget == SKILL_CHARGE_TARGET.DRIVER) ||
                                (targetUnit.GetBattleObjectType() == BATTLE_OBJECT_TYPE.SHOOTER && this.chargeInfo.chargeTarget == SKILL_CHARGE_TARGET.SHOOTER))
                            {
                                this._DamageToRatio(targetUnit.health.currentHP - dtUnit.hp
                                    , targetUnit.health.maxHP);
                            }
                        }
                    }
                }
            }
        }
        else if (this.chargeInfo.chargeCondition == SKILL_CHARGE_CONDITION.ENEMY_DAMAGED_GUN)
        {
            if (targetUnit != null)
            {
                if (targetUnit.player.playerInfo.playerData.player_id == this.OwnerSkillChargeAction.OwnerSkill.OwnerShooter.player.playerInfo.playerData.player_id)
                {
                    if (unit.damage_type_list.Count > 0)
                    {
                        dtUnit = unit.damage_type_list[unit.damage_type_list.Count - 1];

                        if (dtUnit.attack_gun_id != 0)
                        {
                            if (lastAttackId != dtUnit.attack_actor_id)
                            {
                                lastAttacker = BattlePlayerManager.Instance.GetUnit(dtUnit.attack_actor_id);

                                if (lastAttacker != null && lastAttacker.GetBattleObjectType() == BATTLE_OBJECT_TYPE.DRIVER)
                                {
                                    return;
                                }
                            }

                            if ((targetUnit.GetBattleObjectType() == BATTLE_OBJECT_TYPE.CAR && this.chargeInfo.chargeTarget == SKILL_CHARGE_TARGET.CAR) ||
                                (targetUnit.GetBattleObjectType() == BATTLE_OBJECT_TYPE.DRIVER && this.chargeInfo.chargeTarget == SKILL_CHARGE_TARGET.DRIVER) ||
                                (targetUnit.GetBattleObjectType() == BATTLE_OBJECT_TYPE.SHOOTER && this.chargeInfo.chargeTarget == SKILL_CHARGE_TARGET.SHOOTER))
                            {
                                this._DamageToRatio(targetUnit.health.currentHP - dtUnit.hp
                                       , targetUnit.health.maxHP);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Negative amounts add nothing. Example: damage 100, maxHp 1000 and ChargeValue 0.5 add 0.05.
    /// Positive damage with maxHp 0 gives infinity, which the clamp turns into a full charge.
    /// </summary>
    private void _DamageToRatio(float damage, float maxHp)
    {
        if (damage < 0.0f)
        {
            return;
        }

        float add = damage / maxHp * (float)this.chargeInfo.ChargeValue;

        OwnerSkillChargeAction.AddValue(add);
    }

    /// <summary>
    /// Registration needs the battle scene manager. If it is absent, nothing is registered and the
    /// flag stays false, so a later Init can try again.
    /// </summary>
    private void _AddEventAttackDamage()
    {
        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
        {
            if (this._registCallback == false)
            {
                this._registCallback = true;
                Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.AddEvent(
                    MAFIA.BATTLE_EVENT.DAMAGE, _Damaged);
            }
        }
    }

    /// <summary>
    /// Removes the callback only when it was added and the manager still exists.
    /// </summary>
    private void _ErageEventAttackDamage()
    {
        if (Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager != null)
        {
            if (this._registCallback == true)
            {
                this._registCallback = false;
                Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.eventCallbackHandler.EraseEvent(
                BATTLE_EVENT.DAMAGE, _Damaged);
            }
        }
    }
}
