/*
 * Serializable data records for status effects and skill charging. Each has a protected copy
 * constructor and a virtual Clone so that derived classes can chain copies. Fields are copied by
 * plain assignment, so action and the three condition fields are shared between copies only if
 * their types are classes.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Status-effect definition: ids, descriptions, icon source, buff type, effect prefab names, a
/// behaviour class name, an action, three conditions and five nextSEId values.
/// </summary>
[Serializable]
public class cSatausEffectInfo
{
    public uint     SEId;
    public uint     SkillId;
    public uint     StatusEffectGroupID;  // SeGroup
    public string   desc;
    public string   descShort;
    public bool     CrossHairIndicator;
    public string   icon_AssetBundleName;
    public string   icon;
    public MAFIA.StatusEffectBuffType buffType = MAFIA.StatusEffectBuffType.NONE;

    public string EffectPrefab01;	//시전
    public string EffectPrefab02;	//시전
    public string EffectPrefab03;	//시전

    public string ActionEffectPrefab01;	//발동
    public string ActionEffectPrefab02;
    public string ActionEffectPrefab03;

    [SerializeField]
    public string   statusEffectBehaviourName;  // this value stands for class name of inherited class from cStatusEffectBehaviour
    public sSEActionInfo action;
    public sSEConditionInfo startCondition;
    public sSEConditionInfo updateCondition;
    public sSEConditionInfo endCondition;

    /// <summary>
    /// ObscuredInt from the Anti-Cheat Toolkit keeps these ids obscured in memory and converts
    /// implicitly to int.
    /// </summary>
    public ObscuredInt      nextSEId01;
    public ObscuredInt      nextSEId02;
    public ObscuredInt      nextSEId03;
    public ObscuredInt      nextSEId04;
    public ObscuredInt      nextSEId05;

    /// <summary>
    /// Leaves every field at its declared default, for example buffType NONE.
    /// </summary>
    public cSatausEffectInfo()
    {

    }
    // copy constructor.
    // Derived copy constructor can use this constructor.
    protected cSatausEffectInfo(cSatausEffectInfo that)
    {
        // Copies each declared field; a field added to the class must be added here too, or clones
        // will lose it.
        SEId = that.SEId;
        SkillId = that.SkillId;
        StatusEffectGroupID = that.StatusEffectGroupID;
        desc = that.desc;
        descShort = that.descShort;
        CrossHairIndicator = that.CrossHairIndicator;
        icon_AssetBundleName = that.icon_AssetBundleName;
        icon = that.icon;
        buffType = that.buffType;

        EffectPrefab01 = that.EffectPrefab01;
        EffectPrefab02 = that.EffectPrefab02;
        EffectPrefab03 = that.EffectPrefab03;

        ActionEffectPrefab01 = that.ActionEffectPrefab01;
        ActionEffectPrefab02 = that.ActionEffectPrefab02;
        ActionEffectPrefab03 = that.ActionEffectPrefab03;

        statusEffectBehaviourName = that.statusEffectBehaviourName;

        action = that.action;
        startCondition = that.startCondition;
        updateCondition = that.updateCondition;
        endCondition = that.endCondition;

        nextSEId01 = that.nextSEId01;
        nextSEId02 = that.nextSEId02;
        nextSEId03 = that.nextSEId03;
        nextSEId04 = that.nextSEId04;
        nextSEId05 = that.nextSEId05;
    }
    // virtual clone method.
    // every derived class should
    // declare clone method with new keyword.
    public virtual cSatausEffectInfo Clone()
    {
        // A derived Clone declared with new hides this one, so a call through a cSatausEffectInfo
        // reference still runs this method and returns the base type.
        return new cSatausEffectInfo(this);
    }
}

/// <summary>
/// Skill charging rule: an id; condition, activation type, target and method enums that all default
/// to NONE; and an obscured charge amount.
/// </summary>
[Serializable]
public class cSkillChargingInfo
{
    public uint                         skillChargingId;
    public MAFIA.SKILL_CHARGE_CONDITION chargeCondition         = MAFIA.SKILL_CHARGE_CONDITION.NONE;
    public MAFIA.SKILL_CHARGE_ACTIVATION_TYPE activateType      = MAFIA.SKILL_CHARGE_ACTIVATION_TYPE.NONE;
    public MAFIA.SKILL_CHARGE_TARGET    chargeTarget            = MAFIA.SKILL_CHARGE_TARGET.NONE;
    public MAFIA.SKILL_CHARGE_METHOD    chargeMethod            = MAFIA.SKILL_CHARGE_METHOD.NONE;
    public ObscuredFloat                ChargeValue;

    public cSkillChargingInfo()
    {

    }
    // copy constructor.
    // Derived copy constructor can use this constructor.
    protected cSkillChargingInfo(cSkillChargingInfo that)
    {
        // Same field-by-field copy; new fields must be added here too.
        skillChargingId = that.skillChargingId;
        chargeCondition = that.chargeCondition;
        activateType = that.activateType;
        chargeTarget = that.chargeTarget;
        chargeMethod = that.chargeMethod;
        ChargeValue = that.ChargeValue;
    }
    // virtual clone method.
    // every derived class should
    // declare clone method with new keyword.
    public virtual cSkillChargingInfo Clone()
    {
        return new cSkillChargingInfo(this);
    }
}
