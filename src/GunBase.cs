/*
 * Base class for battle guns. SetGun loads stats and finds the magazine and effect components
 * under the new gun object, then picks a trigger controller from FireType. PrepareGun then builds
 * the state commander, unpacks the gun, adds skills, fills the magazine and sets AI and recoil
 * data. Trigger and DeTrigger pass input to the trigger controller, while the fire methods are
 * empty hooks for subclasses. Stat properties scale NowGunStat values by multipliers, and any
 * multiplier that is zero or negative counts as 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RAIN.BehaviorTrees;
using MafiaPacket;

/// <summary>
/// Holds an index, charging ratio and time for one entry of _fireQueue.
/// </summary>
public class FireQueueInfo
{
    public int index;
    public float chargingRatio;
    public float time;

    public FireQueueInfo(int _index, float _chargingRatio, float _time)
    {
        index = _index;
        chargingRatio = _chargingRatio;
        time = _time;
    }
}

public class GunBase : BattleObject
{
    public ShooterBase Owner;
    public BattleGunManager OwnerManager;

    public GunControlManager gunController;

    public GunStatNameSpace.GunStat gunStat;
    [SerializeField]
    public cGunInfo gunInfo;

    public GunBaseStat gunData = new GunBaseStat();
    public NoTremor noTremor;

    public BattleGunMagazine magazine;

    /// <summary>
    /// A field left at its default 0 applies no scaling, because the properties below replace
    /// non-positive values with 1.
    /// </summary>
    protected float reloadTimeMultiplier;
    protected float recoilSpeedMultiplier;
    private float accuracyMultiplier;
    private float fireRateMultiplier;

    public GameObject gunDir;
    public BattleGunZoomEffect zoomEffect;
    public BattleGunChargingEffect chargingEffect;
    
    public GunSlot slot;
  

    public BattleGunTriggerControllerBase gunTriggerController;
    /// <summary>
    /// NONE means the type has not been worked out yet; FireType fills it in on first read.
    /// </summary>
    private GUN_FIRE_TYPE _FireType = GUN_FIRE_TYPE.NONE;

    protected float originalReloadSoundPitch = 1f;

    protected Queue<FireQueueInfo> _fireQueue = new Queue<FireQueueInfo>();

    protected ShooterAI _shooterAI;

    public BTAsset swapBTAsset;

	public bool BTBind = false;

    public GunStateCommander gunCommander;
    public GunRecoil recoil;

    /// <summary>
    /// The checks run in order: a burst count of 0 gives AUTO even when charging is possible, and
    /// charging wins over manual types. For example, burstsCount 3, chargingDuration 0 and
    /// zoomRatio 2 give MANUALZOOM. Once set, the value is cached and later stat changes do not
    /// alter it.
    /// </summary>
    public GUN_FIRE_TYPE FireType
    {
        get
        {
            // A negative burst count with no charging matches no branch, leaves the value NONE,
            // and is worked out again on every read.
            if (_FireType == GUN_FIRE_TYPE.NONE)
            {
                if (gunData.NowGunStat.burstsCount == 0)
                {
                    _FireType = GUN_FIRE_TYPE.AUTO;

                }
                else if (IsEnableCharging())
                {
                    _FireType = GUN_FIRE_TYPE.CHARGING;
                }
                else if (gunData.NowGunStat.burstsCount > 0)
                {
                    if (IsEnableZoom())
                    {
                        _FireType = GUN_FIRE_TYPE.MANUALZOOM;
                    }
                    else
                    {
                        _FireType = GUN_FIRE_TYPE.MANUAL;
                    }
                }
            }

            return _FireType;
        }
    }

    public GunReloadType ReloadType
    {
        get
        {
            return gunStat.stat.reloadType;
        }
    }

    public float ReloadAnimationTime
    {
        get
        {
            // Treats reloadFrame as frames at 30 per second; for example, 45 frames give 1.5
            // seconds.
            return (int)gunData.NowGunStat.reloadFrame / 30f;
        }
    }

    public float ReloadTime
    {
        get
        {
            // For example, ReloadTimeSecond 2 with multiplier 0.5 gives 1 second, and with
            // multiplier 0 gives 2 seconds.
            return gunData.NowGunStat.ReloadTimeSecond * (reloadTimeMultiplier > 0f ? reloadTimeMultiplier : 1f);
        }
    }

    public float RecoilSpeed
    {
        get
        {
            return gunData.NowGunStat.decrement * (recoilSpeedMultiplier > 0f ? recoilSpeedMultiplier : 1f);
        }
    }

    public bool IsReloading
    {
        get
        {
            // commander is the gunCommander assigned in PrepareGun.
            return commander.stateData.state == GUN_STATE_NEW.RELOAD;
        }
    }

    public bool IsGunChanging
    {
        get
        {
            return commander.stateData.state == GUN_STATE_NEW.PACK || commander.stateData.state == GUN_STATE_NEW.UNPACK;
        }
    }

    public float Accuracy
    {
        get
        {
            return gunData.NowGunStat.accuracy * (accuracyMultiplier > 0f ? accuracyMultiplier : 1f);
        }
    }

    public float FireRate
    {
        get
        {
            float firerateRatio = 1f;
            if (Owner != null)
            {
                firerateRatio = Owner.shooterAddStat.add_FirerateTimeRatio;
            }

            if (gunData.NowGunStat.fireRate * firerateRatio <= 0)
            {
                return 1f;
            }

            // Turns fireRate, read as shots per minute, into seconds per shot. For example, 600
            // with ratio 1 and no multiplier gives 0.1. The check above returns 1 instead of
            // dividing by zero or a negative number.
            return ((60f / (float)(gunData.NowGunStat.fireRate * (firerateRatio))) * (fireRateMultiplier > 0f ? fireRateMultiplier : 1f));
        }
    }

    public override BattleObjectIdSet GetIDs()
    {
        // Without an Owner, the ids are returned with default values.
        BattleObjectIdSet ids = new BattleObjectIdSet();

        if (Owner != null)
        {
            ids.player_id = Owner.player.playerInfo.playerData.player_id;
            ids.unit_id = Owner.unitBaseInfo.nUnitId;
            ids.gun_id = (int)gunInfo.ID;
        }

        return ids;
    }

    /// <summary>
    /// Empty override: nothing runs on Awake, and the base version is not called.
    /// </summary>
    protected override void Awake()
    {
    }

    public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType()
    {
        return MAFIA.BATTLE_OBJECT_TYPE.GUN;
    }

    public virtual void PrepareGun()
    {
        // The commander type depends on FireType, so it must exist before the unpack command below
        // is sent through it.
        gunCommander = ItemManager.Instance.CreateGunStateCommander(FireType);
        gunCommander.transform.parent = this.transform;
        gunCommander.InitData(this);

        commander = gunCommander;
        GunCommandEx.cmd_Gun_Unpack(this, true);
        
        // Needs Owner to be set, and SetGun to have run earlier so that gunInfo, gunData and
        // magazine are filled.
        skillHolder.OwnerPlayer = Owner.player;
        gunController.PrepareEffectManager();

        if (NorveTorSkillTest.Instance.TestSkill)
        {
            skillHolder.TestCreateGunSkill();
        }
        else
        {
            // When the test flag is set, the test skill replaces every skill listed in gunInfo.
            foreach (var skill in gunInfo.skills)
            {
                skillHolder.AddSkill(skill.Value);
            }
        }

        magazine.ChargeMagazine();
        UpdateGunAIData();

        // Recoil is set last, from the NowGunStat that SetGun loaded.
        recoil.SetRecoilParam(this,gunData.NowGunStat);
    }

    public void UpdateGunAIData()
    {
        if (Owner.AI != null)
        {
			_shooterAI = Owner.AI as ShooterAI;
        }

        // The swap behaviour tree is loaded only when none is cached, so later calls reuse it.
        if (swapBTAsset == null)
        {
            swapBTAsset = ResourceManager.Instance.LoadAsset<BTAsset>(gunInfo.SwapBTName_AssetBundleName, gunInfo.SwapBTName);
        }

        if (gunInfo != null)
        {
            Owner.AI.ResetGunAIData(this);
        }
    }

    public virtual void CreateDualGun()
    {

    }

    public virtual void OnStart()
    {
        if (skillHolder != null)
        {
            skillHolder.SetActive(true);
        }

        if (SEHolder != null)
        {
            // The owner comes from OwnerManager here, not from the Owner field.
            SEHolder.OwnerPlayer = OwnerManager.GetOwner.player;
            SEHolder.SetActive(true);
        }
    }

    public virtual void UpdateFrame(float dt)
    {

    }

    public virtual void Reload_Net()
    {

    }

    public virtual void Reload()
    {
        gunController.Reload();
        // Interrupt releases the trigger after the reload starts, so firing does not continue
        // during the reload.
        Interrupt();
    }

    public void ReloadEnd()
    {
        // Raises the RELOAD event with a value of 0.
        eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.RELOAD, 0f);
    }

    public virtual void SetGun(GameObject newGun, cGunInfo newInfo)
    {
        if (gunStat != null)
        {
            // The stat is copied into the existing gunStat; a null gunStat is skipped rather than
            // created.
            gunStat.stat = newInfo.stat;
        }

        if (newInfo != null)
        {
            gunInfo = newInfo;
        }

        if (gunData != null)
        {
            gunData.InitData(newInfo.stat);
        }

        // Components are looked up only while the field is null, so a later SetGun keeps the
        // components found the first time.
        if (magazine == null)
        {
            magazine = newGun.GetComponentInChildren<BattleGunMagazine>();
            magazine.OwnerGun = this;
        }

		if (zoomEffect == null)
        {
            zoomEffect = newGun.GetComponentInChildren<BattleGunZoomEffect>();

            if (zoomEffect != null)
            {
                zoomEffect.target = this;
            }
		}

        if (chargingEffect == null)
        {
            chargingEffect = newGun.GetComponentInChildren<BattleGunChargingEffect>();
            if (chargingEffect != null)
            {
                chargingEffect.target = this;
            }
        }

		// If the right-hand slot does not accept the gun, it is added as a dual gun instead.
		if (!gunController.AddGun(GunHandType.RightHand, newGun))
        {
            gunController.AddDualGun();
        }

        // The trigger controller is created only once; since FireType is cached, it matches the
        // first stats loaded.
        if (gunTriggerController == null)
        {
            RegistTriggerController();
        }
    }

    /// <summary>
    /// No trigger controller matches a NONE fire type, so the OwnerGun line needs FireType to
    /// be one of the four known types.
    /// </summary>
    public virtual void RegistTriggerController()
    {
        if (FireType == GUN_FIRE_TYPE.CHARGING)
        {
            gunTriggerController = new BattleGunTriggerController_Charging();
        }
        else if (FireType == GUN_FIRE_TYPE.MANUAL)
        {
            gunTriggerController = new BattleGunTriggerController_Manual();
        }
        else if (FireType == GUN_FIRE_TYPE.MANUALZOOM)
        {
            gunTriggerController = new BattleGunTriggerController_ManualZoom();
        }
        else if (FireType == GUN_FIRE_TYPE.AUTO)
        {
            gunTriggerController = new BattleGunTriggerController_Auto();
        }

        gunTriggerController.OwnerGun = this;
    }

    public void InitializeAudioComponents()
    {
        gunController.PrepareAudio();
    }

    public virtual void SwapOut()
    {
        gunController.SwapOut();
    }

    public virtual void UnpackGunkEnd()
    {
        UpdateGunAIData();
    }

    public virtual void Trigger()
    {
        if (gunTriggerController != null)
        {
            gunTriggerController.Trigger();
        }
    }

    public virtual void DeTrigger()
    {
        if (gunTriggerController != null)
        {
            gunTriggerController.Detrigger();
        }
    }

    public virtual void Interrupt()
    {
        // A normal release runs first, then DetriggerForce ends any trigger state that the release
        // left open.
        DeTrigger();
        gunTriggerController.DetriggerForce();
    }

    public virtual void Uncrouch()
    {

    }

    public virtual void ResetFire()
    {
    }

    public virtual void ResetAllButFirst()
    {
    }

    /// <summary>
    /// The base version only normalizes the direction; it gets a copy, since Vector3 is a struct.
    /// </summary>
    public virtual Vector3 GetBulletDirection(Vector3 gunDirection)
    {
        gunDirection.Normalize();
        return gunDirection;

    }

    public virtual Ray GetBulletRay(Vector3 direction)
    {
        // Every bullet ray starts at the muzzle of the gun now in use.
        return new Ray(gunController.GetNowGunMuzzle().position, direction);
    }

    public virtual void AddFireGunInfo(float playTime, float bulletCheckerX, float bulletCheckerY, int shootCountInSameTime = 1, HitBox realHitBox = null, float pinpointDamageRatio = 1f)
    {

    }

    /// <summary>
    /// 총을 발사합니다.
    /// 주의 : 서버에게 데이터를 보내지 않습니다.
    /// </summary>
    public virtual void FireGun(float bulletCheckerX, float bulletCheckerY, int shootCountInSameTime = 1, HitBox realHitBox = null, float pinpointDamageRatio = 1f)
    {
    }

    public virtual void FireGun(Vector3 bulletDir, int shootCountInSameTime = 1, HitBox realHitBox = null, float pinpointDamageRatio = 1f)
    {
    }

    public virtual void FireGun()
    {
    }

    public virtual bool CanFire()
    {
        return true;
    }

    public virtual bool NeedAutoReload()
    {
        return false;
    }

    public void Enable(bool enable)
    {
        gunController.Enable(enable);
        this.gameObject.SetActive(enable);
    }

    public virtual bool IsEnableZoom()
    {
        // Zoom requires a ratio strictly above 1; a ratio of exactly 1 returns false.
        if(1f < gunData.NowGunStat.zoomRatio)
        {
            return true;
        }

        return false;
    }

    public virtual bool IsEnableCharging()
    {
        if (0f < gunData.NowGunStat.chargingDuration)
        {
            return true;
        }
        return false;
    }

    public virtual bool IsEnableManualGun()
    {
        // Uses the same burstsCount > 0 test that FireType applies before choosing a manual type.
        if (0< gunData.NowGunStat.burstsCount)
        {
            return true;
        }
        return false;
    }

    public virtual void PlaySound(int type)
    {
        gunController.PlaySound(type);       
    }

    public void OnEnd()
    {
        // Reverses OnStart by deactivating the skill and SE holders.
        if (skillHolder != null)
        {
            skillHolder.SetActive(false);
        }

        if (SEHolder != null)
        {
            SEHolder.SetActive(false);

        }
    }

    public virtual void SpawnHitEffect(MAFIA.MATERIAL_TYPE materialType, Transform parent, Vector3 pos, Quaternion rot)
    {
        //Do nothing on base gun class
    }
}
