/*
 * Runs one skill that belongs to a gun or a shooter. Setup loads its behaviour tree asset and
 * behaviour prefab, builds a state commander and a charge-based cooler, and subscribes to shooter
 * and gun state changes to keep a combined "can use" flag. RunSkill hands ACTIVE work to the
 * behaviour, whose end callbacks spend a charge, refresh the button and reset the charge action;
 * passive types end at once and request status effects. Start and end are reported to the battle
 * server as packets with player, unit, gun and skill ids. Cooldown is cut by hit events and, each
 * frame, by the cool-reduce ratio.
 */
using UnityEngine;
using System.Collections.Generic;

using MAFIA;
using CodeStage.AntiCheat.ObscuredTypes;
using MafiaDebug;
using Singleton;

public class mfSkillBase : MonoBehaviour
{
    /// <summary>
    /// Filled by SetKeyId from the owner battle object and skillData.
    /// </summary>
    public mfSkillKeyId skillKeyId;

    /// <summary>
    /// Static skill definition: use condition, cool type, charges, behaviour name, bundle names and
    /// status effects all come from here.
    /// </summary>
    [SerializeField]
    public cSkillInfo skillData = new cSkillInfo();

    /// <summary>
    /// Supplies OwnerPlayer for the controller type and for the button check, so it must be set
    /// before InitSkillBehaviour and InitSkillBtn.
    /// </summary>
    public mfSkillHolder OwnerSkillHolder = null;

    public SkillBehaviour skillBehaviour = null;

    /// <summary>
    /// Its OwnerBattleObject decides whether the skill is gun-owned (gun id sent) or unit-owned
    /// (gun id 0).
    /// </summary>
    public mfStatusEffectHolder OwnerSEHolder = null;

    public RAIN.BehaviorTrees.BTAsset skillBTAsset = null;

    public bool BTBind = false;

    /// <summary>
    /// Invoked first in OnEndReqSkillCallback, before any charge is spent.
    /// </summary>
    public System.Action endReqCallback;

    public System.Action endCompleteCallback;

    BaseSkillButton _skillBtn = null;

    public ShooterBase OwnerShooter = null;

    public GunBase OwnerGun = null;

    /// <summary>
    /// Cached result of _CheckSkillUsage, read by CanUse and NeedCancleSkill.
    /// </summary>
    bool _canUseSkill = true;
    bool _AbleGunState = true;
    bool _needCancleSkill = false;

    /// <summary>
    /// Starts as a prefab reference; InitSkillBtn replaces it with a child instance.
    /// </summary>
    public SkillStateCommander commander = null;

    /// <summary>
    /// Built in InitSkillBtn only when not already assigned, sized to skillData.maxChargeCount.
    /// </summary>
    public SkillCooler coolTimer = null;

    public mfSkillAddStat addSkillStat = new mfSkillAddStat();

    /// <summary>
    /// Makes PrepareSkill run once, so state handlers are not subscribed twice and passive effects
    /// are not requested twice.
    /// </summary>
    bool _prepared = false;

    public bool customSkillFlag = false;

    public SkillChargeAction chargeAction = new SkillChargeAction();

    public BaseSkillButton GetSkillIButton
    {
        get { return _skillBtn; }
    }

    /// <summary>
    /// Example: coolTime 10 with coolTimeRatio 0.8 gives 8.
    /// </summary>
    public float MaxSkillCoolTime
    {
        get
        {
            return addSkillStat.coolTimeRatio * skillData.coolTime;
        }
    }

    /// <summary>
    /// Removes the same hit handler OnEnable adds, so disable/enable cycles do not stack
    /// subscriptions.
    /// </summary>
    private void OnDisable()
    {
        if (OwnerGun != null && skillData.skillCoolType == SKILL_COOL_TYPE.HIT_CHARGE_OWNERGUN)
        {
            OwnerGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, ReduceCoolTime_OwnerGunType);
        }

        if(chargeAction != null)
        {
            chargeAction.OnDisable();
        }
    }

    /// <summary>
    /// If OwnerGun is still null here, no hit handler is added on this enable.
    /// </summary>
    private void OnEnable()
    {
        if (OwnerGun != null && skillData.skillCoolType == SKILL_COOL_TYPE.HIT_CHARGE_OWNERGUN)
        {
            OwnerGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, ReduceCoolTime_OwnerGunType);
        }

        if (chargeAction != null)
        {
            chargeAction.OwnerSkill = this;
            chargeAction.OnEnable();
        }
    }

    /// <summary>
    /// gunId is 0 for non-gun owners; UnitId keeps its old value when no unit is found.
    /// </summary>
    public void SetKeyId()
    {
        Unit unit = BattleObject.GetUnit(OwnerSEHolder.OwnerBattleObject);

        if (OwnerSEHolder.OwnerBattleObject.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN)
        {
            GunBase ownerGun = OwnerSEHolder.OwnerBattleObject as GunBase;
            skillKeyId.gunId = ownerGun.gunInfo.ID;
        }
        else
        {
            skillKeyId.gunId = 0;
        }

        if (unit != null)
        {
            skillKeyId.UnitId = unit.unitBaseInfo.nUnitId;
        }
        skillKeyId.skillId = (int)skillData.skillId;
    }
    
	/// <summary>
	/// Both checks are reset to true first, so a source that gets no subscription never blocks use.
	/// Each forced callback runs the handler at once, so the flags reflect the current state and
	/// not just the next change.
	/// </summary>
	void _SetCallBacks()
    {
        _shooterStateCheck = true;
        _gunStateCheck = true;

        // Shooter state matters only for these three conditions.
        if (skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_ALL_GUN_ALL
        || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_SIT_GUN_IDLE
        || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_STAND_GUN_IDLE)
        {
            if (OwnerShooter != null)
            {
                OwnerShooter.commander.stateData.ChangeStateCallback += _OnChangeShooterState;
                OwnerShooter.commander.stateData.CallForceStateChangeCallBack();
            }
        }

        // Gun state matters for these four conditions.
        if (skillData.conditionToUse == SKILL_USE_CONDITION.NONE
            || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_SIT_GUN_IDLE
            || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_STAND_GUN_IDLE
            || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_ALL_GUN_IDLE)
        {
            if (OwnerGun != null)
            {
                OwnerGun.commander.stateData.ChangeStateCallback += _OnChangeGunState;
                OwnerGun.commander.stateData.CallForceStateChangeCallBack();
            }
            else if(OwnerShooter != null)
            {
                // Without a single owner gun, every gun of the shooter is watched, but only the
                // selected gun's current state is pushed right away.
                foreach(KeyValuePair<GunSlot, GunBase> pair in OwnerShooter.gunManager.guns)
                {
                    if(pair.Value != null)
                    {
                        pair.Value.commander.stateData.ChangeStateCallback += _OnChangeGunState;

                        if(OwnerShooter.gunManager.selectedGun == pair.Value)
                        {
                            pair.Value.commander.stateData.CallForceStateChangeCallBack();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same condition sets as _SetCallBacks, so each handler added there is removed here;
    /// called from OnDestroy.
    /// </summary>
    void _RemoveCallBacks()
    {
        if (skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_ALL_GUN_ALL
        || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_SIT_GUN_IDLE
        || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_STAND_GUN_IDLE)
        {
            if (OwnerShooter != null)
            {
                OwnerShooter.commander.stateData.ChangeStateCallback -= _OnChangeShooterState;
            }
        }

        if (skillData.conditionToUse == SKILL_USE_CONDITION.NONE
            || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_SIT_GUN_IDLE
            || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_STAND_GUN_IDLE
            || skillData.conditionToUse == SKILL_USE_CONDITION.SHOOTER_ALL_GUN_IDLE)
        {
            if (OwnerGun != null)
            {
                OwnerGun.commander.stateData.ChangeStateCallback -= _OnChangeGunState;
            }
            else if(OwnerShooter != null)
            {
                foreach(KeyValuePair<GunSlot, GunBase> pair in OwnerShooter.gunManager.guns)
                {
                    if(pair.Value != null)
                    {
                        pair.Value.commander.stateData.ChangeStateCallback -= _OnChangeGunState;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Default true so an unwatched source, or a custom check never set, does not block the skill.
    /// </summary>
    bool _shooterStateCheck = true;
    bool _gunStateCheck = true;
    bool _shooterStateCancleCheck = true;
    bool _customCheck = true;
    
    /// <summary>
    /// The new value has effect only at the next _CheckSkillUsage, e.g. via UpdateSkillUsage.
    /// </summary>
    public bool EnableCustomCheck
    {
        set { _customCheck = value; }
    }

    /// <summary>
    /// The flag starts false and each case sets it back when the state fits. Example:
    /// SHOOTER_SIT_GUN_IDLE with state STAND leaves it false, so _canUseSkill becomes false. In the
    /// default case the flag stays false, so the recompute keeps _canUseSkill false.
    /// </summary>
    void _OnChangeShooterState(STATE_BASE shooterState)
    {
        _shooterStateCheck = false;

        switch (skillData.conditionToUse)
        {
            case SKILL_USE_CONDITION.SHOOTER_ALL_GUN_IDLE:
            case SKILL_USE_CONDITION.SHOOTER_ALL_GUN_ALL:
                _shooterStateCheck = true;
                break;
            case SKILL_USE_CONDITION.NONE:
                if (shooterState != SHOOTER_STATE.CROUCHING || shooterState != SHOOTER_STATE.STANDING)
                {
                    _shooterStateCheck = true;
                }
                break;
            case SKILL_USE_CONDITION.SHOOTER_SIT_GUN_IDLE:
                if (shooterState == SHOOTER_STATE.CROUCH)
                {
                    _shooterStateCheck = true;
                }
                break;
            case SKILL_USE_CONDITION.SHOOTER_STAND_GUN_IDLE:
                if (shooterState == SHOOTER_STATE.STAND)
                {
                    _shooterStateCheck = true;
                }
                break;
            default:
                _canUseSkill = false;
                break;
        }

        _CheckSkillUsage();
    }

    /// <summary>
    /// For idle-type conditions the gun counts as ready in IDLE, IDLE_SKILL or FIRE; any other
    /// condition leaves the flag false.
    /// </summary>
    void _OnChangeGunState(STATE_BASE gunState)
    {
        _gunStateCheck = false;

        switch (skillData.conditionToUse)
        {
            case SKILL_USE_CONDITION.SHOOTER_ALL_GUN_ALL:
                _gunStateCheck = true;
                break;
            case SKILL_USE_CONDITION.NONE:
            case SKILL_USE_CONDITION.SHOOTER_SIT_GUN_IDLE:
            case SKILL_USE_CONDITION.SHOOTER_STAND_GUN_IDLE:
            case SKILL_USE_CONDITION.SHOOTER_ALL_GUN_IDLE:
                if (gunState == GUN_STATE_NEW.IDLE || gunState == GUN_STATE_NEW.IDLE_SKILL || gunState == GUN_STATE_NEW.FIRE)
                {
                    _gunStateCheck = true;
                }
                break;
            default:
                break;
        }

        _CheckSkillUsage();
    }

    public void UpdateSkillUsage()
    {
        _CheckSkillUsage();
    }

    /// <summary>
    /// All three checks must hold; one false check blocks the skill.
    /// </summary>
    void _CheckSkillUsage()
    {
        _canUseSkill = _gunStateCheck == true && _shooterStateCheck == true && _customCheck == true;
    }

    /// <summary>
    /// An inactive object or a failed check gives false. With checkState the commander must also be
    /// READY or COOLREADY; passing false skips the commander and only tests activity and the flags.
    /// </summary>
    public bool CanUse(bool checkState = true)
    {
        if (gameObject.activeInHierarchy == true && _canUseSkill == true)
        {
            if (checkState == true)
            {
                if (commander.stateData.state == SKILL_STATE.READY || commander.stateData.state == SKILL_STATE.COOLREADY)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
        return false;
    }

    public bool NeedCancleSkill()
    {
        return !_canUseSkill;
    }

    /// <summary>
    /// An empty behaviourName skips the behaviour. The prefab is turned off before Instantiate so
    /// the copy starts inactive and runs Awake/OnEnable only at SetActive(true), after its owner
    /// references and controller type are set; the prefab's own active state is then put back.
    /// </summary>
    public void InitSkillBehaviour()
    {
        if (skillData.behaviourName.Length > 0)
        {
            GameObject obj = Singleton<ItemManager>.Instance.CreateSkillBehaviourPrefab(skillData.behaviourName);

            bool preActiveStatus = obj.activeSelf;
            if (preActiveStatus) obj.SetActive(false);

            skillBehaviour = (Instantiate(obj) as GameObject).GetComponent<SkillBehaviour>();
            skillBehaviour.transform.parent = transform;

            skillBehaviour.OwnerSkill = this;
            skillBehaviour.OwnerHolder = OwnerSkillHolder;

            skillBehaviour.controllerType = OwnerSkillHolder.OwnerPlayer.skillManager.controllerType;

            skillBehaviour.SetOwnerObj();
            skillBehaviour.gameObject.SetActive(true);

            if (preActiveStatus) obj.SetActive(preActiveStatus);
        }

        // Falls back to the shooter that owns the status-effect holder's battle object.
        if(OwnerShooter == null)
        {
            OwnerShooter = BattleObject.GetOwnerShooter(OwnerSkillHolder.SEHolder.OwnerBattleObject);
        }
    }

    /// <summary>
    /// The BT is loaded from the asset bundle only when none is assigned; a failed load is logged
    /// and setup goes on with a null asset.
    /// </summary>
    public void InitData()
    {
        if (skillBTAsset == null)
        {
            // 스킬의 BT 어셋이 Null일 경우 BT를 로드합니다.
            skillBTAsset = Singleton<ResourceManager>.Instance.LoadAsset<RAIN.BehaviorTrees.BTAsset>(skillData.Skill_AssetBundleName, skillData.SkillBTName, LoadedAssetType.BundleAsset);

            if (skillBTAsset == null)
            {
                MafiaDebug.Debug.LogErrorFormat
                (
                    "Can't Load Skill BT {0}",
                    skillData.SkillBTName
                );
            }
        }

        if(OwnerGun == null)
        {
            // Stays null when the owner battle object is not a gun.
            OwnerGun = OwnerSEHolder.OwnerBattleObject as GunBase;
        }

        if (OwnerGun != null)
        {
            // The commander is moved under the owner manager's SkillFsm object.
            commander.transform.parent = OwnerGun.OwnerManager.SkillFsm.transform;
        }

        if(chargeAction != null)
        {
            chargeAction.OwnerSkill = this;
            chargeAction.Init();
        }
    }

    /// <summary>
    /// Only the controlled-target player's skills register a button, so for other players _skillBtn
    /// stays null and every button use here is null-guarded.
    /// </summary>
    public void InitSkillBtn()
    {
        if(OwnerSkillHolder.OwnerPlayer.playerInfo.playerData.controlledTarget)
        {
            _skillBtn = Singleton<GameManager>.Instance.inGameUI.skillButtonManager.RegisterSkillButton((uint)skillData.skillId);
        }

        // Replaces the prefab reference with a child instance, kept inactive until PrepareSkill or
        // OnStartBattle turns it on.
        commander = Instantiate(commander) as SkillStateCommander;
        commander.transform.parent = transform;

        commander.InitData(this);
        commander.gameObject.SetActive(false);

        if (coolTimer == null)
        {
            coolTimer = new SkillCooler(this, (int)skillData.maxChargeCount);

            // HIT_CHARGE cooling calls SetSpeedCharge(false); every other cool type calls
            // SetSpeedCharge(true).
            if (skillData.skillCoolType == SKILL_COOL_TYPE.HIT_CHARGE)
            {
                coolTimer.SetSpeedCharge(false);
            }
            else
            {
                coolTimer.SetSpeedCharge(true);
            }
        }

        // Hides the button until EnableSkill(true).
        EnableSkill(false);
    }

    public void PrepareSkill()
    {
        if (_prepared == true)
        {
            return;
        }

        _prepared = true;

        _SetCallBacks();

        // Passive types request their status effects as soon as the skill is prepared.
        if (skillData.skillType == SKILL_ACTION_TYPE.PASSIVE || skillData.skillType == SKILL_ACTION_TYPE.PASSIVE_ACTIVE)
        {
            AddStatusEffect();
        }

        if (commander != null)
            commander.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only reports the start to the server; the skill is not run here. Returns false when a gun
    /// owner fails the cast or no unit is found, and sends gun id 0 for unit owners.
    /// </summary>
    public bool StartSkill_Net()
    {
        int unitGunID = 0;

        Unit unit = null;

        if (OwnerSEHolder.OwnerBattleObject.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            GunBase ownerGun = OwnerSEHolder.OwnerBattleObject as GunBase;

            if (ownerGun == null)
            {
                return false;
            }

            unitGunID = (int)ownerGun.gunInfo.ID;

            unit = ownerGun.OwnerManager.GetOwner;
        }
        else
        {
            unit = OwnerSEHolder.OwnerBattleObject as Unit;
        }

        if(unit == null)
        {
            return false;
        }

        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSkillStart
        (
            unit.player.playerInfo.playerData.player_id,
            unit.unitBaseInfo.nUnitId,
            unitGunID,
            (int)skillData.skillId
        );

        return true;
    }

    /// <summary>
    /// Unhooks state handlers and releases the charge action; the null assignment keeps OnDisable
    /// and OnEndSkillCallback from reaching it afterwards.
    /// </summary>
    public void OnDestroy()
    {
        _RemoveCallBacks();
        
        if(chargeAction != null)
        {
            chargeAction.Release();
            chargeAction = null;
        }
    }

    /// <summary>
    /// ACTIVE starts the behaviour and, without one, does nothing. PASSIVE_ACTIVE starts the
    /// behaviour or, without one, ends at once with a spent charge, then requests effects. PASSIVE
    /// always ends at once and requests effects. Returns true in every case.
    /// </summary>
    public bool RunSkill()
    {

        if (skillData.skillType == SKILL_ACTION_TYPE.ACTIVE)
        {
            if(skillBehaviour)
            {
                skillBehaviour.endReqCallback += OnEndReqSkillCallback;
                skillBehaviour.endCompleteCallback += OnEndSkillCallback;
                skillBehaviour.StartBehaviour();
            }
        }
        if (skillData.skillType == SKILL_ACTION_TYPE.PASSIVE_ACTIVE)
        {
            if(skillBehaviour)
            {
                skillBehaviour.endReqCallback += OnEndReqSkillCallback;
                skillBehaviour.endCompleteCallback += OnEndSkillCallback;
                skillBehaviour.StartBehaviour();
            }
            else
            {
                OnEndReqSkillCallback(false);
                OnEndSkillCallback();
            }

            AddStatusEffect();
        }
        if (skillData.skillType == SKILL_ACTION_TYPE.PASSIVE)
        {
            OnEndReqSkillCallback(false);
            OnEndSkillCallback();
            AddStatusEffect();
        }

        return true;
    }

    /// <summary>
    /// Mirrors StartSkill_Net and also sends the behaviour's endValue, or 0 when there is no
    /// behaviour.
    /// </summary>
    public bool EndSkill_Net()
    {
        int unitGunID = 0;

        Unit unit = null;

        if (OwnerSEHolder.OwnerBattleObject.GetBattleObjectType() == BATTLE_OBJECT_TYPE.GUN)
        {
            GunBase ownerGun = OwnerSEHolder.OwnerBattleObject as GunBase;

            if (ownerGun == null)
            {
                return false;
            }

            unitGunID = (int)ownerGun.gunInfo.ID;

            unit = ownerGun.OwnerManager.GetOwner;
        }
        else
        {
            unit = OwnerSEHolder.OwnerBattleObject as Unit;
        }

        if (unit == null)
        {
            return false;
        }

        float value = (float)((skillBehaviour == null) ? (ObscuredFloat)0.0f : skillBehaviour.endValue);

        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendEndSkill
        (
            unit.player.playerInfo.playerData.player_id,
            unit.unitBaseInfo.nUnitId,
            unitGunID,
            (int)skillData.skillId,
            value
        );

        return true;
    }

    /// <summary>
    /// The outside callback runs first. A cancel (true) skips charge spending and the button
    /// refresh, while FireCustomAction still runs. The charge is spent before the button reads the
    /// count, so it shows the count after use, e.g. 2 then 1.
    /// </summary>
    public void OnEndReqSkillCallback(bool cancle)
    {
        if(endReqCallback != null)
            endReqCallback();

        if (coolTimer != null)
        {
            if(cancle == false)
                coolTimer.ReduceChargeCount();
        }

        if(_skillBtn != null)
        {
            if(cancle == false)
            {
                _skillBtn.SetSkillCount(coolTimer.GetNowChargeCount);
                _skillBtn.Reset();
            }
        }

        if (skillBehaviour)
            skillBehaviour.FireCustomAction();
    }

    /// <summary>
    /// Invokes the outside completion callback, then clears the charge action's value.
    /// </summary>
    public void OnEndSkillCallback()
    {
        if(endCompleteCallback != null)
            endCompleteCallback();

        if(chargeAction != null)
        {
            chargeAction.ResetValue();
        }
    }

    public void EndSkill()
    {
        skillBehaviour.EndBehaviour();
    }

    /// <summary>
    /// For HIT_CHARGE, each of the shooter's guns reports hits to ReduceCoolTime_HitCharge. Then
    /// the commander is switched on and cooling starts from coolTime scaled by coolTimeRatio;
    /// coolTimer must already exist from InitSkillBtn.
    /// </summary>
    public void OnStartBattle()
    {
        if(skillData.skillCoolType == SKILL_COOL_TYPE.HIT_CHARGE)
        {
            if (OwnerShooter != null)
            {
                foreach(KeyValuePair<GunSlot, GunBase> pair in OwnerShooter.gunManager.guns)
                {
                    GunBase gun = pair.Value;

                    if (gun != null)
                    {
                        gun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, ReduceCoolTime_HitCharge);
                    }
                }
            }
        }

        commander.gameObject.SetActive(true);
        coolTimer.StartCool(skillData.coolTime, addSkillStat.coolTimeRatio);
    }
    
    /// <summary>
    /// Requests each listed effect by SEId, but only when BattlePlayerManager says this owner's
    /// player needs to send over the network.
    /// </summary>
    private void AddStatusEffect()
    {
        if (!Singleton<BattlePlayerManager>.Instance.NeedSendNet(OwnerSEHolder.OwnerPlayer)) return;

        if (OwnerSEHolder != null)
        {
            foreach (KeyValuePair<uint, cSatausEffectInfo> pair in skillData.statusEffectInfos)
            {
                Singleton<BattlePlayerManager>.Instance.AddReqStatusEffect_Net(OwnerSEHolder, pair.Value.SEId);
            }
        }
    }
    
    /// <summary>
    /// Ends every status effect listed in skillData on the owner's holder.
    /// </summary>
    private void EndStatusEffect()
    {
        if (OwnerSEHolder != null)
        {
            foreach (KeyValuePair<uint, cSatausEffectInfo> pair in skillData.statusEffectInfos)
            {
                Singleton<BattlePlayerManager>.Instance.EndStatusEffect(OwnerSEHolder, pair.Value.SEId);
            }
        }
    }

    /// <summary>
    /// Without in-game UI nothing happens, not even the cool command. Enabling runs the cool
    /// command, then shows the button at skillData.BTNPosition; disabling only hides it.
    /// </summary>
    public void EnableSkill(bool enable)
    {
        if(Singleton<GameManager>.Instance.inGameUI == null || Singleton<GameManager>.Instance.inGameUI.skillButtonManager == null)
        {
            return;
        }

        if(enable == true)
        {
            SkillCommandEx.cmd_Skill_Cool(this, false);

            if(_skillBtn != null)
            {
                Singleton<GameManager>.Instance.inGameUI.skillButtonManager.Show((SkillButtonManager.Button_Position)skillData.BTNPosition, _skillBtn);
            }
        }
        else
        {
            if(_skillBtn != null)
            {
                Singleton<GameManager>.Instance.inGameUI.skillButtonManager.Hide(_skillBtn);
            }
        }
    }

    public void CancleSkill()
    {
        if (skillBehaviour != null)
        {
            skillBehaviour.CancleBehaviour();
        }
    }

    /// <summary>
    /// Both stats of the selected gun are cast to float before dividing, e.g. 3 and 6 take 0.5 off
    /// the remaining cooldown.
    /// </summary>
    private void ReduceCoolTime_HitCharge(object damage)
    {
        ReduceSkillCoolTime((float)OwnerShooter.gunManager.selectedGun.gunData.NowGunStat.reduceCoolMagicNum / (float)OwnerShooter.gunManager.selectedGun.gunData.NowGunStat.fireRate);
    }

    public void ReduceCoolTime_OwnerGunType(object damage)
    {
        ReduceSkillCoolTime((float)OwnerShooter.gunManager.selectedGun.gunData.NowGunStat.reduceCoolMagicNum / (float)OwnerShooter.gunManager.selectedGun.gunData.NowGunStat.fireRate);
    }
    
    /// <summary>
    /// Blinks the gauge when a button exists, then passes the time to the cooler.
    /// </summary>
    public void ReduceSkillCoolTime(float time)
    {
        float remainTime = time;

        if (_skillBtn != null)
        {
            _skillBtn.BlinkCoolGauge();
        }

        coolTimer.ReduceTime(remainTime);
    }

    /// <summary>
    /// Restarts the cooldown with the current ratio and shows elapsed time against the maximum,
    /// e.g. max 8 and remain 5 show 3 of 8.
    /// </summary>
    public void ResetSkillMaxCoolTime()
    {
        coolTimer.ResetStartTime(skillData.coolTime, addSkillStat.coolTimeRatio);

        if(_skillBtn != null)
        {
            _skillBtn.BlinkCoolGauge();
            _skillBtn.SetCoolTime(MaxSkillCoolTime - coolTimer.RemainTime, MaxSkillCoolTime);
        }
    }

    /// <summary>
    /// Extra cooling beyond the cooler's own timing, e.g. ratio 0.5 removes half a second for each
    /// second played; a ratio of 0 skips this.
    /// </summary>
    void Update()
    {
        if (addSkillStat.coolReduceRatio != 0.0f)
        {
            coolTimer.ReduceTime(Time.deltaTime * addSkillStat.coolReduceRatio);
        }
    }
}
