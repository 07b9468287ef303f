/*
 * Holds a shooter's guns keyed by slot, tracks which one is selected, and keeps the aim target and
 * aim direction used when firing. Guns are built by CreateGun and registered per slot by
 * CreateGuns. Init then prepares them and selects Slot1. SetGunSlot disables the old gun before
 * enabling the new one, so a gun must already be selected when it runs. Each frame, Update picks a
 * target from the owner's AI sensor and, while a skill lock is on, re-aims at the target's core.
 * Trigger, sound and reload-delay calls are forwarded to the selected gun.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MafiaDebug;
/// <summary>
/// 게임중 GunController가 관리하는 객체이다
/// 게임 관련 동작은 모두 컨트롤러가 관리한다
/// 모든 건은 이것으로 관리됨
/// </summary>
public class BattleGunManager : MonoBehaviour
{
	/// <summary>
	/// Set by SetOwner. Init, aiming, attaching and blow-up all read it, so it must be set before
	/// they run.
	/// </summary>
	private ShooterBase	Owner = null;                         

	public Dictionary<GunSlot, GunBase> guns = new Dictionary<GunSlot, GunBase>();

    public int GunCount
    {
        get
        {
            return guns.Count;
        }
    }
    public GunBase selectedGunBase = null;
    public GunBase selectedGun
    {
        get
        {
            return selectedGunBase;
        }
    }

    public Vector3 aimDirection = Vector3.right;
    public Vector3 aimTargetPos = Vector3.zero;
    public float aimDirctionUpdateTime;

    public Unit aimTarget
    {
        get
        {
            return _lastTarget;
        }
        set
        {
            // Switching targets moves the UNIT_EVENT_START subscription from the old unit to the
            // new one, so only the current target can clear itself through _OnTargetDie. A null or
            // already dead unit leaves no target.
            if (_lastTarget != value)
            {
                if (_lastTarget != null)
                    _lastTarget.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.UNIT_EVENT_START, _OnTargetDie);
				
                if ( value != null && value.player.IsDead() == false )
                {
                    value.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.UNIT_EVENT_START, _OnTargetDie);
                    _lastTarget = value;
                }
                else
                    _lastTarget = null;
            }
        }
    }

	#region LOCKAIM_ON_SKILL
    bool lockTargetAim = false;
	#endregion
	
	#region GUN_CONTROLER
	private	GunSlot					curSlot = GunSlot.Slot1;          
	#endregion  
	
	#region PROPERTY_GUN
	public GunBase					GetGun(int id)
	{
		// Returns the first gun whose ID matches. The int id is compared as a long against the
		// unsigned ID, so a negative id never matches.
		foreach (KeyValuePair<GunSlot, GunBase> pair in guns)
			if (id == (long)pair.Value.gunInfo.ID)
				return pair.Value;
		return null;
	}

    public GunBase GetOtherGun(int id)
    {

        // Returns the first gun, in dictionary order, whose ID differs from id, so with more than
        // two guns the result depends on that order. Returns null when every gun has that ID.
        foreach (KeyValuePair<GunSlot, GunBase> pair in guns)
            if (id != (long)pair.Value.gunInfo.ID)
                return pair.Value;
        return null;
    }

    public GunBase GetGun(GunSlot slot)
    {
        if (guns.ContainsKey(slot))
            return guns[slot];
        return null;
    }

    public GunBase GetNextGun()
    {
        // Returns null here, or ID 0 in GetNextGunId, when the next slot holds no gun.
        GunSlot nextSlot = GetNexGuntSlot;
        if (guns.ContainsKey(nextSlot))
            return guns[nextSlot];
        return null;
    }
    public uint GetNextGunId()
    {
        GunSlot nextSlot = GetNexGuntSlot;
        if (guns.ContainsKey(nextSlot))
            return guns[nextSlot].gunInfo.ID;
        return 0;
    }
	#endregion

	#region SLOT_PROPERTY
	public void					SetGunSlot(GunSlot slot)
	{
		// Unknown slots are ignored. selectedGunBase must already be set, because the previous gun
		// is disabled before the new one is looked up and enabled. The swap UI is notified only
		// when it has been assigned.
		if (guns.ContainsKey(slot) == true)
		{
			curSlot = slot;

			selectedGunBase.Enable(false);
			selectedGunBase = guns[curSlot];
			selectedGunBase.Enable(true);
			if (gunSwapUI != null)
				gunSwapUI.ChangeEnd(slot);
		}
	}

    public GunSlot GetNextSlot(GunSlot slot)
    {
        // Wraps to Slot1 once the slot's numeric value plus one exceeds the number of guns;
        // otherwise steps to the next enum value.
        if ((int)slot + 1 > guns.Count)
            return GunSlot.Slot1;
        else
            return (GunSlot)((int)slot + 1);
    }
	public GunSlot					GetNowGunSlot
	{
		get
		{ 
			return curSlot;
		}
	}
	
	public GunSlot					GetNexGuntSlot
	{
		get
		{
			// Toggles only between Slot1 and Slot2; with a single gun, or from any other slot, it
			// returns Slot1.
			if (curSlot == GunSlot.Slot1 && GunCount > 1)
				return GunSlot.Slot2;
			else
				return GunSlot.Slot1;
		}
	}
	#endregion


	public void	ChangeGuntSlot()
	{
		SetGunSlot(GetNexGuntSlot);
		// Runs after the switch, so SwapOut is called on the newly selected gun.
		selectedGun.SwapOut();                  
	}
	
	public void 		AttachGun(uint gunIdx)
	{
		bool find = false;
		// Selects the gun with the matching ID and makes its slot current without enabling it. If
		// no gun matches, nothing changes and nothing is attached.
		foreach (KeyValuePair<GunSlot, GunBase> p in guns)
		{
			if (p.Value.gunInfo.ID == gunIdx)
			{						
				selectedGunBase = p.Value;
				curSlot = p.Value.gunInfo.slot;
				find = true;
				break;
			}
		}
		
		if (find == true)
			_AttachGun(selectedGunBase);
	}
	#region  PROPERTY_TARGET

	public ShooterBase GetOwner
	{
		get
		{
			return Owner;
		}
	}

	public GameObject			SkillFsm;    
	#endregion

	#region INIT_UPDATE_END
	private void 	Awake()
	{
        // Child object created once per manager and parented under it.
        SkillFsm = new GameObject("SkillFsm");
        SkillFsm.transform.parent = gameObject.transform;
	}
	
    void OnDisable()
    {
    }
	// Initialize
	public void Init()
	{
        // Order matters: guns are prepared and their pools preloaded, aim is set from any existing
        // target, and then Slot1 is selected, which needs a gun already selected.
        PrepareGuns();
        InitAim();
		//Change to default 
		SetGunSlot(GunSlot.Slot1);
	}

	public void SetOwner(ShooterBase owner)
    {
        Owner = owner;
    }

	public void	FixedUpdate()
	{
	}
	
	//FrameUpdate
	public void	Update()
	{
        // Target acquisition runs every frame before the skill lock, so the lock aims at the
        // target picked this frame.
        TargetAim();
		if (lockTargetAim)
			_LockTargetAim();
	}
    /// <summary>
    /// aiController 생겼을 때 불러준다 100프로 초기화
    /// </summary>
    public void InitAim()
	{
		//이 값이 null이라는 소리는 그건 시작 안했다는 소리라서 타겟팅 할 필요가 없다
        if (Owner.AI != null && aimTarget != null)
        {
            // The direction runs from muzzle to target and is not normalized.
            if (selectedGun != null)
                aimDirection = aimTarget.transform.position - selectedGun.gunController.GetNowGunMuzzle().transform.position;
        }
    }
    public void Ready()
    {
        if (selectedGun != null)
        {
            // Only the selected gun gets AI data and is put into idle; every gun, including that
            // one, then gets OnStart.
            selectedGun.UpdateGunAIData();
            selectedGun.cmd_Gun_Idle(true);

        }
        foreach (KeyValuePair<GunSlot, GunBase> p in guns)
        {
            p.Value.OnStart();
        }
    }
    public void PrepareGuns()
    {
        foreach (KeyValuePair<GunSlot, GunBase> p in guns)
        {
            p.Value.PrepareGun();
        }
        PreLoadPoolData();

    }
	#endregion

    public GunBase	CreateGun(cGunInfo info, ShooterBase owener)
	{
		GameObject		gun = null;
        // The item manager returns the gun component and, through the out parameter, its
        // GameObject; both are then wired to this manager and owner.
        BulletGun battleGun = Singleton.Singleton<ItemManager>.Instance.CreateBattleGun(info, out gun);
        battleGun.OwnerManager = this;
        battleGun.Owner = owener;
        battleGun.noTremor = owener.player.gameObject.GetComponentInChildren<NoTremor>();

		battleGun.SetGun(gun, info);

		battleGun.gunController.AddGun(GunHandType.RightHand, gun);		
		battleGun.gunController.AddDualGun();
        battleGun.InitializeAudioComponents();
        battleGun.transform.parent = transform;

        // When the owner's animator has a weapon part bone and the gun has a moving part, that
        // part is reparented to the bone and its local transform is reset, so it moves with the
        // bone rather than with the gun.
        if (owener.mafiaAnimator.weaponPartBone && gun.GetComponent<GunController>().GetMovingGunPart() != null)
        {
            gun.GetComponent<GunController>().GetMovingGunPart().transform.parent = owener.mafiaAnimator.weaponPartBone;
            PluginUtil.InitLocalTransform(gun.GetComponent<GunController>().GetMovingGunPart().transform);
        }

		battleGun.gunStat.name = "MyGun";
		
		return battleGun;
	}
	public void	CreateGuns(List<cGunInfo> gunInfos, ShooterBase owner)
	{
		// A second gun for a slot already taken is logged and not registered.
		for (int i = 0; i < gunInfos.Count; ++i)
			_AddGun(gunInfos[i].slot, CreateGun(gunInfos[i], owner));
	}
	void	_AddGun(GunSlot slot, GunBase Gun)
	{
		if (guns.ContainsKey(slot) == false)
		{
			// Registered guns start disabled; SetGunSlot enables the chosen one.
			Gun.slot = slot;
			guns.Add(slot, Gun);
			Gun.Enable(false);
		}
		else
			MafiaDebug.Debug.Log("[Gun]", "Already has same slot");
	}
	void _AttachGun(GunBase gun)
	{
        // Hand sockets are looked up by name under this manager only when the owner has none yet,
        // and are reused after that.
        if (Owner.weaponSocket[GunHandType.RightHand] == null) Owner.weaponSocket[GunHandType.RightHand] = PluginUtil.FindRecursive(transform, "Dummy_WeaponHandR");
        if (Owner.weaponSocket[GunHandType.LeftHand] == null) Owner.weaponSocket[GunHandType.LeftHand] = PluginUtil.FindRecursive(transform, "Dummy_WeaponHandL");

        gun.gunController.Hand(GunHandType.RightHand, Owner.weaponSocket[GunHandType.RightHand]);
        gun.gunController.Hand(GunHandType.LeftHand, Owner.weaponSocket[GunHandType.LeftHand]);

        // Animator sound events go to PlaySound, which forwards them to whichever gun is selected
        // when the sound plays.
        Owner.mafiaAnimator.playSoundCallback = PlaySound;

	}

	#region EVENT_TRIGGER

	public void					Trigger()
	{
		if (selectedGun != null)
			selectedGun.Trigger();
	}
	public void					Detrigger()
	{
		if (selectedGun != null)
			selectedGun.DeTrigger();
	}
    public void ThrowGun()
	{
        if (selectedGun == null)
            return;
        selectedGun.gunController.ThrowGun();
	}
    public void BlowUpGun(bool enable)
    {
        if (selectedGun == null)
            return;
        if (enable)
            selectedGun.gunController.BlowUpGun(Owner.player.tracker.runner.velocity);
        else
            selectedGun.gunController.ResetBlowUpGun();
    }
	#endregion
	#region AIM
    /// <summary>
    /// 어이머티스트에 의해 값이 조정된다
    /// </summary>
    public void SetAimDirection(Vector3 bulletCheckerPos)
    {
        if (aimTarget == null || aimTarget.player.bulletBoard == null)
            return;

        // The checker position is local to the target's bullet board. Storing it lets
        // SetLastAimDirection re-aim at the same spot after the target moves.
        _lastAimBulletCheckerPos = bulletCheckerPos;
        
        Vector3 targetPos = aimTarget.player.bulletBoard.transform.TransformPoint(bulletCheckerPos);
        // Unnormalized vector from the current muzzle to that point; selectedGun must be set here.
        aimDirection = targetPos - selectedGun.gunController.GetNowGunMuzzle().position;
    }
	/// <summary>
	/// 어이머티스트에 의해 값이 조정된다 (다른 곳에서 collimation gun controller가 아닌 곳에서 호출될 경우에 gun muzzle을 재정의 해야한다)
	/// </summary>
    public void SetLastAimDirection()
    {
        if (aimTarget == null || aimTarget.player.bulletBoard == null)
            return;

        // Reuses the point stored by the last SetAimDirection, transformed with the target's
        // current pose.
        Vector3 targetPos = aimTarget.player.bulletBoard.transform.TransformPoint(_lastAimBulletCheckerPos);

        aimDirection = targetPos - selectedGun.gunController.GetNowGunMuzzle().position;
    }

    #endregion
	
    public Unit _lastTarget = null;        
    public Vector3 lastTargetPoint;
	#region LOCK_AIM
    // 배틀 컴포에서 각 스킬의 이벤트로 이 함수를 호출하여
    // 스킬이 발사중인 시간에서만 조준을 굳힘(사격중지 불가)
    public void LockTargetAim(bool bLock)
    {
        lockTargetAim = bLock;
    }


    public void _LockTargetAim()
    {
        // Aims at the target core; skipped while there is no target, and selectedGun is used
        // without a null check while the lock is on.
        if (aimTarget == null)
            return;
        aimDirection = aimTarget.GetTargetCoreTranform().position - selectedGun.gunController.GetNowGunMuzzle().position;
    }
    public Unit attackingTarget = null;
	public void TargetAim()
	{
		//기존 타겟이 죽었으면 새로 타겟팅
		if (aimTarget == null)
            aimTarget = Owner.AI.sensor.GetTarget();

        if (aimTarget != null)
        {
			//그 사이 타겟이 죽었을 수 있으니 성공적으로 타겟팅이 되었는지 확인한다
            if (aimTarget.player.IsDead())
                aimTarget = null;
        }
	}
	#endregion
	
	#region STOP_PAUSE_END
	//End
	public void End()
	{
		if (selectedGun != null)
			selectedGun.cmd_Gun_Detrigger(true);
	}
	#endregion
	
	BattleGunSwapUIController gunSwapUI;
    public void SetGunSwapUI(BattleGunSwapUIController swapUI)
    {
        gunSwapUI = swapUI;
    }


	public void PlaySound(int type)
	{
		// selectedGun is read at call time, so sounds follow gun switches.
		selectedGun.gunController.PlaySound( type );
	}

	// 게임을 종료하면 총들은 끝낼수 있는 모든 동작 중지, 자원반납
	// 본격적인 총 개체를 없애는 일은 '리스트' RulerManager 쪽의 동작으로 한다
	public void OnEndBattle()
	{
        foreach (KeyValuePair<GunSlot, GunBase> p in guns)
        { 
            p.Value.OnEnd();
        }
	}
	private void _OnTargetDie(object param)
	{
		// Clears the field directly; on the next Update, TargetAim asks the sensor for a new
		// target.
		_lastTarget = null;
	}
	public void PreLoadPoolData()
	{ 
		foreach (KeyValuePair<GunSlot, GunBase> p in guns)
		{ 
			// Guns without a gun controller are skipped.
			if (p.Value.gunController != null) 
				p.Value.gunController.PreloadPoolObject();
		}
	}

    #region Reload
    Coroutine _hideReloadCoroutine = null;
    Vector3 _lastAimBulletCheckerPos;

    public void StopHideReload()
    {
        if (_hideReloadCoroutine != null)
        {
            StopCoroutine(_hideReloadCoroutine);
            _hideReloadCoroutine = null;
        }
    }
    public Coroutine HideReloadCallback(GunBase targetGun, System.Action<GunBase> reloadCallback)
    {
        // Only one hidden-reload wait runs at a time; starting a new one cancels the pending
        // callback of the previous one.
        StopHideReload();
        // The coroutine runs on this manager, so StopHideReload or disabling this object cancels
        // it.
        _hideReloadCoroutine = StartCoroutine(targetGun.OwnerManager._HideReloadCallback(targetGun, reloadCallback));
        return _hideReloadCoroutine;
    }
    private IEnumerator _HideReloadCallback(GunBase targetGun, System.Action<GunBase> reloadCallback)
    {
        if (targetGun == null)
        {
            yield break;
        }

        // in battle type2
        float reloadCallbackTime = targetGun.ReloadTime;
        // Guns that reload by adding single rounds wait ReloadTime for each round of a full
        // magazine; 0.5 s with 6 rounds waits 3 s.
        if (targetGun.gunStat.stat.reloadType == GunReloadType.Add_Bullet)
        {
            reloadCallbackTime *= (int)targetGun.gunData.NowGunStat.magazineSize;
        }

        yield return new WaitForSeconds(reloadCallbackTime);

        if (reloadCallback != null)
        {
            // The callback is skipped when it is null.
            reloadCallback(targetGun);
        }
    }
    #endregion

}
