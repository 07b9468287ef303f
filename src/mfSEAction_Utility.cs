/*
 * Applies one utility effect, picked by actionValue2 of the action data, to a battle object's gun,
 * player or shooter. Create reads the four action values: the first chooses plain or percentage
 * values, the third and fourth are parameters whose meaning depends on the type. Start calls
 * _SetData(false) to apply the effect, End calls _SetData(true) to undo it, and Update does
 * nothing here. Some types subscribe handlers to the gun's event callbacks and unsubscribe on End,
 * some add to skill cooldown stats and later subtract the same amount, and some act once and erase
 * their owning status effect.
 */
using UnityEngine;
using System;
using Singleton;

public class mfSEAction_Utility : mfSEActionBase
{
    public BattleObject targetObject;
    public GunBase targetGun;
    public MAFIA.Player targetPlayer;

    /// <summary>
    /// Taken from actionValue1; decides in _Conv whether AddedValue3 is a plain number or a
    /// percentage.
    /// </summary>
    MAFIA.ValueDataType valueType;
    MAFIA.UTILITY_TYPE targetUtilType;

    bool Changed;
    /// <summary>
    /// Several branches overwrite AddedValue3 with its converted value at Start, so the undo at End
    /// removes exactly what was added.
    /// </summary>
    float AddedValue3;
    float AddedValue4;

    /// <summary>
    /// Magazine size change made at Start, kept so End can subtract the same amount.
    /// </summary>
    int tempValue;

    /// <summary>
    /// Skills changed at Start, kept so the undo applies to the set captured then rather than a
    /// fresh lookup.
    /// </summary>
    mfSkillBase[] controlledSkills;

    /// <summary>
    /// Action values arrive as floats and are cast through int to pick the enums; gun and player
    /// are resolved from obj once here.
    /// </summary>
    public static mfSEActionBase Create(mfStatusEffectBase se, sSEActionInfo data, BattleObject obj)
    {
        mfSEAction_Utility p = new mfSEAction_Utility
        {
            OwnerSE = se,
            targetObject = obj,
            data = data,
            valueType = (MAFIA.ValueDataType)(int)data.actionValue1,
            targetUtilType = (MAFIA.UTILITY_TYPE)(int)data.actionValue2,
            AddedValue3 = data.actionValue3,
            AddedValue4 = data.actionValue4,
            targetGun = BattleObject.GetGun(obj),
            targetPlayer = BattleObject.GetUnit(obj).player
        };

        return p;
    }

    #region

    void _SetAddData_Start()
    {
        _SetData(false);
    }

    void _SetAddData_End()
    {
        _SetData(true);
    }

    /// <summary>
    /// Percent of a base, e.g. base 200 and percent 15 give 30.
    /// </summary>
    float _ToAddValue(float originData, float percent)
    {
        return (originData * percent * 0.01f);
    }

    /// <summary>
    /// VALUE and unknown types return the value as given; PERCENTAGE returns that share of
    /// originData. Callers pass 100 as the base, so 25 yields 25 either way.
    /// </summary>
    float _Conv(float originData, float value)
    {
        switch (valueType)
        {
            case MAFIA.ValueDataType.VALUE:
                return value;
            case MAFIA.ValueDataType.PERCENTAGE:
                return _ToAddValue(originData, value);
            default:
                return value;
        }
    }

    #endregion

    private void _SetData(bool Reset)
    {
        // Without a gun no type is applied or undone, including types that do not use the gun.
        if (targetGun == null)
        {
            return;
        }

        switch (targetUtilType)
        {
            // These four types differ only in the gun event that triggers _CoolDownSkillGroup.
            case MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLSEC_SKILLGROUP_HITSHOOTER:
                if (false == Reset)
                {
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_SHOOTER, _CoolDownSkillGroup);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.HIT_SHOOTER, _CoolDownSkillGroup);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLSEC_SKILLGROUP_HITSHOOTERHEAD:
                if (false == Reset)
                {
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_HEAD, _CoolDownSkillGroup);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.HIT_HEAD, _CoolDownSkillGroup);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLSEC_SKILLGROUP_HITCAR:
                if (false == Reset)
                {
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_CAR, _CoolDownSkillGroup);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.HIT_CAR, _CoolDownSkillGroup);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLSEC_SKILLGROUP_HITCARENGINE:
                if (false == Reset)
                {
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_ENGINE, _CoolDownSkillGroup);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.HIT_ENGINE, _CoolDownSkillGroup);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLRATIO_SKILLGROUP:
                if (false == Reset)
                {
                    // The converted value is stored back so _SubCoolDownRatio later subtracts the
                    // same amount.
                    AddedValue3 = _Conv(100f, AddedValue3);
                    _AddCoolDownRatio(AddedValue3, (uint)AddedValue4);
                    Changed = true;
                }
                else
                {
                    _SubCoolDownRatio(AddedValue3, (uint)AddedValue4);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLRATIO_SKILLTYPE:
                if (false == Reset)
                {
                    AddedValue3 = _Conv(100f, AddedValue3);
                    _AddCoolDownRatioBySkillType(AddedValue3, (uint)AddedValue4);
                    Changed = true;
                }
                else
                {
                    _SubCoolDownRatioBySkillType(AddedValue3, (uint)AddedValue4);
                    Changed = false;
                }
                break;
            // Applies nothing itself; starting it just erases the owning status effect.
            case MAFIA.UTILITY_TYPE.REMOVE_HPREGEN:
                if (false == Reset)
                {
                    if (OwnerSE != null)
                    {
                        OwnerSE.EraseMe();
                    }
                }
                break;
            case MAFIA.UTILITY_TYPE.REMOVE_BUFFS:
                if (false == Reset)
                {
                    // AddedValue3 names the buff type whose status effects are deleted from the
                    // target player.
                    MAFIA.StatusEffectBuffType buffDesc = (MAFIA.StatusEffectBuffType)Enum.ToObject(typeof(MAFIA.StatusEffectBuffType), (int)AddedValue3);
                    if(targetPlayer != null)
                    {
                        targetPlayer.SEManager.DeleteStatusEffects(buffDesc);
                    }

                    if (OwnerSE != null)
                    {
                        OwnerSE.EraseMe();
                    }
                }
                break;
            case MAFIA.UTILITY_TYPE.KNOCKBACK:
                if (false == Reset)
                {
                    Shooter target = BattleObject.GetShooter(targetObject);
                    if (target != null)
                    {
                        // The camera animation plays only when the knocked-back player is the
                        // controlled one.
                        target.OnKnockBack();
                        if(target.player.playerInfo.playerData.controlledTarget)
                        {
                            Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation(CameraAnimation.KnockBack_statusEffect);
                        }
                    }

                    if (OwnerSE != null)
                    {
                        OwnerSE.EraseMe();
                    }
                }
                break;
            case MAFIA.UTILITY_TYPE.DAMAGE:
                if (false == Reset)
                {
                    // Knockback happens only when AddedValue4 is exactly 1; the owning status
                    // effect is erased on both Start and End.
                    if (AddedValue4 == 1f)
                    {
                        Shooter target = BattleObject.GetShooter(targetObject);
                        if (target != null)
                        {
                            target.OnKnockBack();
                            if (target.player.playerInfo.playerData.controlledTarget)
                            {
                                Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation(CameraAnimation.KnockBack_statusEffect);
                            }
                        }

                        if (OwnerSE != null)
                        {
                            OwnerSE.EraseMe();
                        }
                    }
                }

                if (OwnerSE != null)
                {
                    OwnerSE.EraseMe();
                }
                break;
            case MAFIA.UTILITY_TYPE.RELOAD_POWERBULLET_GAPCOUNT:
                if (false == Reset)
                {
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.RELOAD, _SetPowerbullet);
                    // Applies the critical bullets at once and again on every reload, unlike
                    // RELOAD_ONLY_POWERBULLET_GAPCOUNT, which waits for the next reload.
                    _SetPowerbullet(AddedValue3);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.RELOAD, _SetPowerbullet);
                    Changed = false;
                }
                break;

            case MAFIA.UTILITY_TYPE.RELOAD_ONLY_POWERBULLET_GAPCOUNT:
                if (false == Reset)
                {
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.RELOAD, _SetPowerbullet);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.RELOAD, _SetPowerbullet);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.FIRE_STRAY_BULLET:
                if (false == Reset)
                {
                    // Each shot of the gun may spawn a stray bullet through _FireStrayBullet.
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.FIRE, _FireStrayBullet);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.FIRE, _FireStrayBullet);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.MAGAZINE_TO_ZERO:
                if (false == Reset)
                {
                    // A one-time effect; End only clears the Changed flag.
                    targetGun.magazine.ClearMagazine();
                    if (targetGun.Owner.player.playerInfo.playerData.controlledTarget)
                    {
                        Singleton<GameManager>.Instance.inGameUI.fireUI.UpdateUI();
                    }
                    Changed = true;
                }
                else
                {
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.FIRE_CHAIN_OBJECT:
                if (false == Reset)
                {
                    targetGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.FIRE, _FireChainObj);
                    Changed = true;
                }
                else
                {
                    targetGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.FIRE, _FireChainObj);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.RESET_RECOIL:
                if (false == Reset)
                {
                    targetGun.recoil.ResetRecoil();
                    Changed = true;
                }
                else
                {
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.REDUCE_SKILL_COOLTIMEMAX_RATIO:
                if (false == Reset)
                {
                    AddedValue3 = _Conv(100f, AddedValue3);
                    // Negated on Start and passed as-is on End, e.g. 20 subtracts 20 from
                    // coolTimeRatio and End adds 20 back.
                    _SetCoolTimeMaxRatio(-AddedValue3, (uint)AddedValue4);
                    Changed = true;
                }
                else
                {
                    _SetCoolTimeMaxRatio(AddedValue3, (uint)AddedValue4);
                    Changed = false;
                }
                break;
            case MAFIA.UTILITY_TYPE.ADJUST_CRITICAL_MAGAZINE_SIZE:
                if (false == Reset)
                {
                    int criticalSize = (int)AddedValue3;
                    int magazineSize = (int)AddedValue4;
                    tempValue = 0;
                    if (magazineSize > 0)
                    {
                        // AddedValue4 is a target magazine size, turned into a delta, e.g. target
                        // 40 with a current size of 30 stores 10 and adds 10.
                        tempValue = magazineSize - (int)targetGun.gunData.NowGunStat.magazineSize;
                        targetGun.gunData.add_magazineSize += tempValue;
                    }
                    if (criticalSize > 0)
                    {
                        targetGun.magazine.ChangeCriMagazineAll(criticalSize);
                    }
                    Changed = true;
                }
                else
                {
                    if (tempValue != 0)
                    {
                        var test1 = false;
                        // Fullness is read before the size shrinks, and ChangeMagazine is called
                        // only if the magazine was full.
                        if (targetGun.magazine.IsFull())
                        {
                            test1 = true;
                        }

                        targetGun.gunData.add_magazineSize -= tempValue;
                        if (test1)
                        {
                            targetGun.magazine.ChangeMagazine();
                        }
                    }
                    Changed = false;
                }

                // Runs on both Start and End so the controlled player's bullet gauge matches the
                // new magazine.
                if (targetGun.Owner.player.playerInfo.playerData.controlledTarget)
                {
                    Singleton<GameManager>.Instance.inGameUI.fireUI.ArrangeBulletGuage(targetGun.slot);
                    Singleton<GameManager>.Instance.inGameUI.fireUI.UpdateUI();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs only where the gun owner's actions are sent over the network; AddedValue3 acts as a
    /// chance from 0 to 1 and AddedValue4 picks the prefab, e.g. 3 gives FIRE_STRAYBULLET_3.
    /// </summary>
    void _FireStrayBullet(object value)
    {
        if(targetGun != null && Singleton<BattlePlayerManager>.Instance.NeedSendNet(targetGun.Owner.player))
        {
            float seRatio = AddedValue3;
            if(seRatio >= UnityEngine.Random.Range(0F, 1F))
            { 
                MAFIA.Player myPlayer = Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
                // The packet is built from the local player's main shooter, not from targetGun's
                // owner.
                BP_FIRE_STRAYBULLET strayBulletData = (BP_FIRE_STRAYBULLET)FireStrayBullet.MakeTargetData(myPlayer.GetMainShooter());
                strayBulletData.strayBulletPrefabName = "FIRE_STRAYBULLET_";
                strayBulletData.strayBulletPrefabName += AddedValue4;

                FireStrayBulletSE fireStrayBullet = (FireStrayBulletSE)strayBulletData.FireNet();
                if (fireStrayBullet != null)
                {
                    fireStrayBullet.explosionScript = new StatusEffectFireCaller();
                    fireStrayBullet.explosionScript.OwnerSE = this.OwnerSE;
                }
            }
        }
    }

    /// <summary>
    /// Same chance and prefab naming as _FireStrayBullet, but spawns a chain object.
    /// </summary>
    void _FireChainObj(object value)
    {
        if (targetGun != null && Singleton<BattlePlayerManager>.Instance.NeedSendNet(targetGun.Owner.player))
        {
            float seRatio = AddedValue3;
            if (seRatio >= UnityEngine.Random.Range(0F, 1F))
            {
                MAFIA.Player myPlayer = Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
                BP_FIRE_CHAIN_OBJECT strayBulletData = (BP_FIRE_CHAIN_OBJECT)FireChainStrayBullet.MakeTargetData(myPlayer.GetMainShooter());
                strayBulletData.strayBulletPrefabName = "FIRE_CHAIN_OBJECT_";
                strayBulletData.strayBulletPrefabName += AddedValue4;

                var firechainStray = strayBulletData.FireNet() as FireChainStrayBulletSE;
                if (firechainStray != null)
                {
                    // Registering first gives the object an IdSet, which is then written into the
                    // packet and used by later move and end packets.
                    firechainStray.RegistBattleSmartObjectBase();
                    strayBulletData.smartObjectID = firechainStray.IdSet;
                    firechainStray.explosionScript = new StatusEffectFireCaller();
                    firechainStray.explosionScript.OwnerSE = this.OwnerSE;
                }
            }
        }
    }

    #region

    void _SetPowerbullet(object gap)
    {
        if (targetGun != null && targetGun.magazine != null)
        {
            // Converts AddedValue3 critical bullets in the magazine, then refreshes the fire UI
            // for the controlled player.
            targetGun.magazine.ChangeCriMagazine((int)AddedValue3);
        }
        if(targetGun.Owner.player.playerInfo.playerData.controlledTarget)
        {
            Singleton<GameManager>.Instance.inGameUI.fireUI.UpdateUI();
        }
    }

    void _CoolDownSkillGroup(object value)
    {
        // Cuts the cooldown of every skill in group AddedValue4 by AddedValue3 each time the
        // subscribed event fires.
        mfSkillBase[] targetSkills = targetPlayer.skillManager.GetSkills((uint)AddedValue4);

        for (int i = 0; i < targetSkills.Length; i++)
        {
            targetSkills[i].ReduceSkillCoolTime(AddedValue3);
        }
    }

    void _AddCoolDownRatio(float ratio, uint groupId)
    {
        if (targetUtilType == MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLRATIO_SKILLGROUP)
        {
            // Stores the group so _SubCoolDownRatio can undo on the same skills.
            controlledSkills = targetPlayer.skillManager.GetSkills(groupId);
            if (controlledSkills != null)
            {
                for (int i = 0; i < controlledSkills.Length; i++)
                {
                    controlledSkills[i].addSkillStat.coolReduceRatio += ratio;
                }
            }
        }
    }

    void _SetCoolTimeMaxRatio(float ratio, uint groupId)
    {
        if (targetUtilType == MAFIA.UTILITY_TYPE.REDUCE_SKILL_COOLTIMEMAX_RATIO)
        {
            controlledSkills = targetPlayer.skillManager.GetSkills(groupId);
            if (controlledSkills != null)
            {
                for (int i = 0; i < controlledSkills.Length; i++)
                {
                    // Only skills whose owning battle object is this action's target change, and
                    // their maximum cooldown is recomputed from the new ratio.
                    if(targetObject == controlledSkills[i].OwnerSEHolder.OwnerBattleObject)
                    {
                        controlledSkills[i].addSkillStat.coolTimeRatio += ratio;
                        controlledSkills[i].ResetSkillMaxCoolTime();
                    }
                }
            }
        }
    }

    void _SubCoolDownRatio(float ratio, uint groupId)
    {
        if (targetUtilType == MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLRATIO_SKILLGROUP)
        {
            if (controlledSkills != null)
            {
                for (int i = 0; i < controlledSkills.Length; i++)
                {
                    controlledSkills[i].addSkillStat.coolReduceRatio -= ratio;
                }
            }
        }

        // Dropped after the undo so a later Start captures a fresh set.
        controlledSkills = null;
    }

    void _AddCoolDownRatioBySkillType(float ratio, uint skillType)
    {
        if (targetUtilType == MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLRATIO_SKILLTYPE)
        {
            // A skill type of 0 selects every skill of the player.
            if (skillType == 0)
            {
                controlledSkills = targetPlayer.skillManager.GetAllSkills();
            }
            else
            {
                controlledSkills = targetPlayer.skillManager.GetSkillsBySkillType(skillType);
            }

            if(controlledSkills != null)
            {
                for (int i = 0; i < controlledSkills.Length; i++)
                {
                    controlledSkills[i].addSkillStat.coolReduceRatio += ratio;
                }
            }
        }
    }

    void _SubCoolDownRatioBySkillType(float ratio, uint skillType)
    {
        if (targetUtilType == MAFIA.UTILITY_TYPE.ADJUST_SKILLCOOLRATIO_SKILLTYPE)
        {
            if (controlledSkills != null)
            {
                for (int i = 0; i < controlledSkills.Length; i++)
                {
                    controlledSkills[i].addSkillStat.coolReduceRatio -= ratio;
                }
            }
        }
    }

    void _SetAddData_Update()
    {
    }

    #endregion
    
    public override void Start()
    {
        base.Start();

        // Applies the effect after the base start logic.
        _SetAddData_Start();
    }

    public override void Update(float dt)
    {
        base.Update(dt);

        _SetAddData_Update();
    }

    public override void End()
    {
        base.End();

        // Undoes the effect after the base end logic.
        _SetAddData_End();
    }
}
