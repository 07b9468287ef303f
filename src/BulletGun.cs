/*
 * Runs a hitscan gun along two paths. Trigger pulls are queued by CallbackTrigger_Fire, and each
 * UpdateFrame drains them through ProcessDamage, which raycasts every pellet, builds damage
 * packets for damagePreprocessor and stores a timed shell in preHitInfos. UpdateFireGun later
 * resolves shells whose time has come by applying hits, effects and projectiles, and _FireGun then
 * handles ammo, events and animation. Records added through AddFireGunInfo are replayed by
 * _fireNetInfo into FireGun, which raycasts from the muzzle and applies hit and damage itself for
 * a non-local owner. ResetFire, ResetAllButFirst and Interrupt clear the shared queues.
 */
using MafiaPacket;
using MAFIA;
using MafiaDebug;
using System.Collections.Generic;
using UnityEngine;
using Singleton;
using Debug = MafiaDebug.Debug;

/// <summary>
/// 총, 첫 개발시 LeopardGun 파생에서 다른 건도 있을 수 있어 인터페이스 분리
/// </summary>
public class BulletGun : GunBase
{
    /// <summary>
    /// One recorded hit: when the shot was fired, which hitbox it struck, the raycast result and
    /// ray, and the headshot flag. The constructor fills every field except isDone, which keeps its
    /// default false.
    /// </summary>
    public class PreHitInfo
    {
        public float            shotTime;                           // 발사 시간
        public HitBox           hitBox;                             // 발사에 의해 명중된 오브젝트
        public RaycastHit       hitInfo = new RaycastHit();         // 레이캐스트 히트 정보
        public Ray              bulletRay = new Ray();              // 총알이 날아가는 레이
        public bool             isHeadShot;                         // 헤드샷 판별
        public bool             isDone;

        public PreHitInfo ( float time, HitBox hb, RaycastHit rc, Ray r, bool h )
        {
            shotTime    = time;
            hitBox      = hb;
            hitInfo     = rc;                           
            bulletRay   = r;                              
            isHeadShot  = h;                                
        }
    }
    
    public static int   BULLET_DIV_COUNT = 1;
    private const float MUZZLE_BULLET_DIFF_LIMIT = 45.0f;
    /// <summary>
    /// Base term of GetBulletForce; the other term shrinks as the pellet count grows.
    /// </summary>
    protected const float preprocessTimeGap      = 0.2f;
    
    public GameObject   bullet;
    /// <summary>
    /// Last computed shot direction. ProcessDamage and the FireGun overloads write it; the
    /// parameterless FireGun reads it, and it is the push direction whenever damage is applied.
    /// </summary>
    public Vector3      bulletDirection;
    public bool         shootOnLateUpdate;                                  // 같은 발사 시점에서 여러 총알에게 데미지를 처리해야 하는 경우에 켜줌
    /// <summary>
    /// Set true by FireGun and _FireGun whenever shootOnLateUpdate is on; nothing here sets it back
    /// to false.
    /// </summary>
    public bool         shootProjectileOnLateUpdate = false;                // 총알의 임팩트는 쉘로 처리해서 observer moveContinue하는동안 모든 총알이 연결되도록 수정
    /// <summary>
    /// Shells waiting to be resolved. ProcessDamage adds one per trigger pull, and UpdateFireGun
    /// removes them in order once their shot time is reached. Its count also stops ProcessDamage
    /// from spending rounds that are already committed.
    /// </summary>
    public GunPreHitInfo    preHitInfos         = new GunPreHitInfo();
    /// <summary>
    /// Collects one BulletUnit per pellet from ProcessDamage, plus the used-round count.
    /// UpdateFrame asks it to send them after the fire queue has been processed.
    /// </summary>
    public DamagePreprocessor   damagePreprocessor  = new DamagePreprocessor();

    protected ShellHitInfo bulletHitInfo = new ShellHitInfo();          // 리플레이 시 Delayed 된걸 명중 처리하기 위한 데모
    /// <summary>
    /// Pellet rays of the most recent ProcessDamage call, cleared when that call starts.
    /// </summary>
    private List<Ray> _bulletHits = new List<Ray>();

    /// <summary>
    /// Prefab prepared in OnStart for hit sounds; while it is null, _SpawnHitSound does nothing.
    /// </summary>
    private SoundEffectSet _effectSet = null;
    /// <summary>
    /// Network fire records for this gun. OnStart sets its callback to FireGun, and _PlayFire calls
    /// its Update every frame.
    /// </summary>
    private fireNetInfo    _fireNetInfo = new fireNetInfo();
    private bool           _dirtyFixedUpdate;

    /// <summary>
    /// Reports a shot as still in progress while any of the three stages holds work: net records
    /// not yet replayed, trigger pulls not yet processed, or shells not yet resolved.
    /// </summary>
    public bool IsDoingFireAction()
    {
        if (  !_fireNetInfo.IsEmpty()
           || 0 < _fireQueue.Count
           || 0 < preHitInfos.shellHitlInfos.Count
           )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Routes trigger events into this gun's fire queue. Base registration runs first, so the
    /// controller exists before its callback and owner are set.
    /// </summary>
    public override void RegistTriggerController()
    {
        base.RegistTriggerController();

        gunTriggerController.callbackFn = CallbackTrigger_Fire;
        gunTriggerController.OwnerGun = this;
    }

    /// <summary>
    /// Wires the net replay callback and the skill holder's owner before base.OnStart. After the
    /// base start it prepares the gun's prefab pool and the hit-sound prefab.
    /// </summary>
    public override void OnStart()
    {
        _fireNetInfo.callback = FireGun;

        if ( skillHolder != null )
            skillHolder.OwnerPlayer = Owner.player;
        base.OnStart();

        gunStat.InitPrefabPool();

        _effectSet = SoundEffectSet.PreparePrefab();
    }

    /// <summary>
    /// Adds a second gun to the controller, prepares audio, and attaches this gun's ID to the owner
    /// manager.
    /// </summary>
    public override void CreateDualGun()
    {
        gunController.AddDualGun();
        gunController.PrepareAudio();
        OwnerManager.AttachGun(gunInfo.ID);
    }

    /// <summary>
    /// Auto reload is requested only by an owner that sends to the network, and only when the
    /// magazine is empty and no net fire records are waiting. While records are pending it returns
    /// false.
    /// </summary>
    public override bool NeedAutoReload()
    {
        if ( !Owner.NeedSendNet() )
        {
            return false;
        }

        if ( magazine.GetCurMagazineSize() <= 0 && _fireNetInfo.IsEmpty() )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs the three fire stages in a fixed order each frame. Every queued trigger pull becomes a
    /// shell through ProcessDamage, due shells are resolved by UpdateFireGun, then net records are
    /// replayed. callNum is 0 only for the frame's first pull, which makes ProcessDamage restart
    /// the magazine peek index before this frame's pulls.
    /// </summary>
    private void _PlayFire()
    {
        int callNum = 0;
        while(0 < _fireQueue.Count)
        {
            ProcessDamage(_fireQueue.Dequeue(), callNum++ );
        }

        //Fire Or Don'tFire
        if ( 0 < preHitInfos.shellHitlInfos.Count )
        {
            UpdateFireGun();
        }

        _fireNetInfo.Update();
    }

    /// <summary>
    /// The trigger controller updates first, so pulls it produces this frame are processed by
    /// _PlayFire in the same frame. Damage packets built by ProcessDamage are sent last.
    /// </summary>
    public override void UpdateFrame(float dt)
    {
        if(gunTriggerController != null)
            gunTriggerController.Update(dt);

        _PlayFire();

        if ( damagePreprocessor != null )
            damagePreprocessor.SendDamagePacket(Owner);
    }
    
    private void LateUpdate()
    {
        if ( Owner.gunManager.selectedGun == null ||
            Owner.gunManager.selectedGun.gunController == null ||
            Owner.gunManager.selectedGun.gunController.GetNowGunMuzzle() == null
           )
        {
            return;
        }

        MafiaDebug.Debug.DrawLine(Owner.gunManager.selectedGun.gunController.GetNowGunMuzzle().position, Owner.gunManager.selectedGun.gunController.GetNowGunMuzzle().position + Owner.gunManager.aimDirection * 1000.0f, UnityEngine.Color.red);
    }

    /// <summary>
    /// Resolves shells from preHitInfos in queue order and stops at the first one whose shot time
    /// is still later than Time.time. A shell made at time 5.2 waits until the clock reaches 5.2,
    /// and every later shell waits behind it. Each resolved shot is copied to bulletHitInfo,
    /// applied or shown as a miss effect, turned into a projectile, and requeued into a fresh shell
    /// that _FireGun consumes.
    /// </summary>
    public void UpdateFireGun()
    {
        Player followPlayer = null;
        ShooterBase mainShooter = null;
        if ( Owner.AI && OwnerManager.aimTarget != null )
        {
            followPlayer    = OwnerManager.aimTarget.player;
            mainShooter     = followPlayer.GetMainShooter();
        }

        ShotHitInfo shotInfo = null;
        while ( 0 < preHitInfos.shellHitlInfos.Count )
        {
            ShellHitInfo shellInfo = new ShellHitInfo();
            ShellHitInfo peekInfo  = preHitInfos.PeekShellHitInfo();
            // An empty peek, or a shell still in the future, ends the loop for this frame.
            if( peekInfo == null || peekInfo.shotTime > UnityEngine.Time.time )
               break;

            preHitInfos.DeQueueShellHitInfo();
            while ( 0 < peekInfo.shotHitInfos.Count )
            {
                shotInfo = peekInfo.DeQueueHitInfo();
                bulletHitInfo.AddShotHitInfo(shotInfo);
                shotInfo.UpdateRay();

                RaycastHit hitInfo;
                Vector3 targetPos = Vector3.zero;
                // A shot that struck a hitbox gets its damage and hit effect through
                // HitProcessNew, which casts the stored ray again. The crosshair hit alarm shows
                // only for a local user who is not the driver.
                if( null != shotInfo.hitBox )
                {
                    HitProcessNew(shotInfo.bulletRay, shotInfo.hitBox);
                    hitInfo            = shotInfo.hitInfo;

                    if (  Owner.player.playerInfo.playerData.localUser
                          && Owner.characterType != CharType.Driver
                       )
                    {
                        Singleton<GameManager>.Instance.inGameUI.crosshairUI.HitAlram(shotInfo.defenceType);
                    }

                    targetPos = hitInfo.point;
                }
                else
                {
                    // Misses only spawn a surface effect. If that ray hits nothing within 100
                    // units, the returned hit has no collider and the tracer target is placed
                    // 10000 units along the ray.
                    hitInfo = SpawnHitEffect(shotInfo.bulletRay);
                    if( hitInfo.collider == null )
                        targetPos = shotInfo.bulletRay.origin + shotInfo.bulletRay.direction * 10000.0f;
                    else
                        targetPos = hitInfo.point;
                }

                // Debug trace of each resolved shot's ray and the point the tracer aims at.
                Debug.Log("[BulletGun]", string.Format("===== FireGun ======"));
                Debug.Log("[BulletGun]", string.Format("shotInfo.bulletRay: {0} / {1} / {2} || {3} / {4} / {5}", 
                                                    shotInfo.bulletRay.origin.x,
                                                    shotInfo.bulletRay.origin.y,
                                                    shotInfo.bulletRay.origin.z,
                                                    shotInfo.bulletRay.direction.x,
                                                    shotInfo.bulletRay.direction.y,
                                                    shotInfo.bulletRay.direction.z  ));
                Debug.Log("[BulletGun]", string.Format("hitPos: {0} / {1} / {2}", 
                                                    targetPos.x, 
                                                    targetPos.y, 
                                                    targetPos.z ));

                ////////////////////////
                BulletFireData bulletFireData = new BulletFireData();
                // The start is stored as a world position and also as the muzzle position in the
                // player's local space.
                bulletFireData.gun                          = this;
                bulletFireData.muzzleTransform              = gunController.GetNowGunMuzzle();
                bulletFireData.startTransform               = Owner.player.transform;
                bulletFireData.startLocalAddPos             = Owner.player.transform.InverseTransformPoint(bulletFireData.muzzleTransform.position);
                bulletFireData.startWorldPos                = this.gunController.GetNowGunMuzzle().position;

                // With a collider, the end point is also stored in that collider's local space
                // together with its normal. Without one, only the world end point is kept and the
                // local point and normal are zero.
                if ( null != hitInfo.collider )
                {
                    bulletFireData.targetTransform          = hitInfo.collider.transform;
                    bulletFireData.targetLocalAddPos        = hitInfo.collider.transform.InverseTransformPoint(targetPos);
                    bulletFireData.targetWorldPos           = targetPos;
                    bulletFireData.hitNormal                = hitInfo.normal;
                    bulletFireData.hitCollider              = hitInfo.collider;
                }
                else
                {
                    bulletFireData.targetTransform          = null;
                    bulletFireData.targetLocalAddPos        = Vector3.zero;
                    bulletFireData.targetWorldPos           = targetPos;
                    bulletFireData.hitNormal                = Vector3.zero;
                    bulletFireData.hitCollider              = null;
                }

                // The projectile is created before the shot is requeued, and the same data is kept
                // on the shot along with its end point.
                CreateProjectile(bulletFireData);
                shotInfo.bulletFireData = bulletFireData;
                shotInfo.hitPos         = targetPos;
                shellInfo.shotHitInfos.Enqueue(shotInfo);
                ////////////////////////
            }

            // _FireGun pops a round and plays the shoot animation only when this index equals 1.
            shellInfo.index++;
            this.bulletHitInfo.isDone  = true;
            // Ammo use, hit events and the shoot animation run only for owners that the battle
            // player manager marks as sending to the network. Input and recoil below run for every
            // owner.
            if ( Singleton<BattlePlayerManager>.Instance.NeedSendNet(Owner.player) )
            {
                _FireGun(shellInfo);
            }
            
            Owner.inputController.OnFire();

            recoil.IncreseRecoil();

            Debug.Log("[BulletInfo]", string.Format("OnFire: {0}", peekInfo.index));

            if ( OwnerManager.GetOwner.player.playerInfo.playerData.controlledTarget )
            {
                Debug.Log("[FireInfo]", "[FireInfo] Fire!!!!");
            }
        }
    }

    /// <summary>
    /// After the base reload, tells the battle server that this owner reloaded.
    /// </summary>
    public override void Reload_Net()
    {
        base.Reload_Net();

        Singleton<BattleServerClient>.Instance.sendPacketHandler.SendReload(Owner, false);
    }

    public override void Reload()
    {
        base.Reload();
    }

    /// <summary>
    /// Without an animator no projectile is made. Otherwise the active controller ejects the
    /// tracer, and the device vibrates when the owner's player is the controlled target.
    /// </summary>
    public void CreateProjectile( BulletFireData bulletTargetData )
    {
        if(Owner.mafiaAnimator == null)
        {
            return;
        }
        
        gunController.NowController.EjectBullet(bulletTargetData);
				
        if ( OwnerManager.GetOwner.player.playerInfo.playerData.controlledTarget )
        {
            Singleton<NativeManager>.Instance.Viberate(NativeManager.VIBRATE_TYPE.FIRE);
        }
    }

    /// <summary>
    /// gunStat is refreshed from the new controller after the base has swapped the gun.
    /// </summary>
    public override void SetGun(GameObject newGun, cGunInfo newInfo)
    {
        base.SetGun(newGun, newInfo);

        gunStat = gunController.GetGunStat();
    }

    /// <summary>
    /// Push applied with damage: 9 × (0.2 + 0.8 / pellets), cut to a tenth once the battle has
    /// ended. One pellet gives 9 × 1.0 = 9; eight pellets give 9 × (0.2 + 0.1) = 2.7, or 0.27 after
    /// the end. The pellet count is cast to int before the division.
    /// </summary>
    public float GetBulletForce()
    {
        float endScale = Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.battleState == BattleState.End ? 0.1f : 1.0f;
        return 9.0f * ( preprocessTimeGap + 0.8f / (int)gunData.NowGunStat.bulletCountAtOnce ) * endScale;
    }

    /// <summary>
    /// Full reset that drops every pending shell, replay shot and net record, and restores recoil
    /// to its start.
    /// </summary>
    public override void ResetFire()
    {
        base.ResetFire();

        preHitInfos.Clear();
        bulletHitInfo.Clear();

        recoil.InitRecoil();

        _fireNetInfo.Clear();
    }

    /// <summary>
    /// Calls ClearAllButFirst on the shell queue, the replay record and the net records after the
    /// base reset. Unlike ResetFire, it leaves recoil alone.
    /// </summary>
    public override void ResetAllButFirst()
    {
        base.ResetAllButFirst();
        preHitInfos.ClearAllButFirst();
        bulletHitInfo.ClearAllButFirst();

        _fireNetInfo.ClearAllButFirst();
    }

    /// <summary>
    /// Only the loaded count decides here; with a finite magazine, ProcessDamage also subtracts the
    /// shells still pending.
    /// </summary>
    public override bool CanFire()
    {
        // 자동 재장전 문구를 강제로 넣었기 때문에 아래 재장전 속도에 따른 체크는 제외
        if (0 < magazine.GetCurMagazineSize() )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Trigger controller callback. Pulls are only queued here and are processed in the next
    /// _PlayFire; the time is logged in round-trip format.
    /// </summary>
    protected void CallbackTrigger_Fire(FireQueueInfo fireInfo)
    {
        _fireQueue.Enqueue(fireInfo);
        Debug.Log("[Fire]", " BulletGun - CallbackTrigger_Fire :" + fireInfo.time.ToString("R"));
    }				
	
    /// <summary>
    /// Aim probe that fills the refs without firing. A null aim target clears all outputs. With a
    /// bullet board, outhitPos gets the board-local x and y of the ray hit and outhitBox gets the
    /// board. A target-layer hit whose hitbox is found replaces these with the hitbox and world hit
    /// point and updates the target. When nothing is hit, hitted keeps the caller's value.
    /// </summary>
    public void TestFireAim(ref Unit target, ref bool hitted, ref GameObject outhitBox, ref Vector3 outhitPos)
    {
        target = OwnerManager.aimTarget;
        if(target == null)
        {
            hitted = false;
            outhitBox = null;
            outhitPos = Vector3.zero;
            return;
        }

        Player  followPlayer    = target.player;
        Vector3 worldHitPos     = Vector3.zero;

        Ray bulltetRay = CreateBulletRay();
        
        if(followPlayer.bulletBoard != null)
        {
            // The board is turned to face the shooter before the ray test, so its local x and y
            // measure the offset across the shooter's line of sight.
            followPlayer.bulletBoard.LookAt(Owner.player.transform);
				
            RaycastHit boardHit;
            followPlayer.bulletBoard.GetComponent<Collider>().Raycast(bulltetRay, out boardHit, 100);
            
            worldHitPos     = followPlayer.bulletBoard.transform.InverseTransformPoint(boardHit.point);
            outhitPos.x     = worldHitPos.x;
            outhitPos.y     = worldHitPos.y;
            outhitBox       = followPlayer.bulletBoard.gameObject;
        }

        RaycastHit hitInfo;
        if(Owner.hitChecker.FindHittedObj(bulltetRay, out hitInfo, 
                                       PluginUtil.GetLayerMask(Owner.targetLayerName), out HitBox hitbox ))
        {
            // Hitbox lookup falls back from the checker result to the collider, then to the
            // collider's parent.
            if(hitbox == null)
            {
                hitbox   = hitInfo.collider.GetComponent<HitBox>();
            }
            
            if(hitbox == null && null != hitInfo.collider.transform.parent)
            {
                hitbox    = hitInfo.collider.transform.parent.GetComponent<HitBox>();
            }
            
            if(hitbox != null)
            {
                target      = hitbox.Owner;
                hitted      = true;
                outhitBox   = hitbox.gameObject;
                outhitPos   = hitInfo.point;
                UpdateTarget(hitbox.Owner, hitInfo.point);
            }
            else
            {
                hitted      = false;
                outhitBox   = followPlayer.bulletBoard.gameObject;
            }
        }
    }

    /// <summary>
    /// Turns one trigger pull into a shell of pellet hits. It checks ammo, casts one ray per pellet
    /// with random spread when there is more than one pellet, and classifies what each ray hit. It
    /// queues a BulletUnit damage packet per pellet, then stores the shell in preHitInfos with the
    /// pull's time so UpdateFireGun resolves it later.
    /// </summary>
    protected virtual void ProcessDamage( FireQueueInfo fireInfo, int callNum)
    {
        // An AI owner without an aim target does not fire.
        if ( Owner.AI && OwnerManager.aimTarget == null )
        {
            return;
        }

        // 무한탄 체크
        if(0 == (int)gunData.NowGunStat.infiniteMagazine && magazine.GetCurMagazineSize() - preHitInfos.shellHitlInfos.Count <= 0)
        {
            return;
        }

        // The first pull of the frame resets the peek index, so PeekNextBullet for this frame's
        // pulls starts from that reset.
        if (callNum == 0)
        {
            magazine.ResetPeekIndex();
        }

        // With an infinite magazine, the current round is peeked and always treated as normal
        // damage. A null bullet ends the pull with nothing queued.
        BattleGunBulletInfo bulletInfo = 0 == (int)gunData.NowGunStat.infiniteMagazine ?
                                         magazine.PeekNextBullet() : new BattleGunBulletInfo(magazine.PeekBullet().index, BULLET_DAMAGE_TYPE.NORMAL);
        if ( null == bulletInfo )
        {
            return;
        }

        _bulletHits.Clear();

        Player  followPlayer    = OwnerManager.aimTarget.player;

        // Packet shot time is the pull index times the fire rate; index 3 at 0.1 gives 0.3.
        float   playTime        = fireInfo.index * FireRate;
        Vector3 worldHitPos     = Vector3.zero;
        Vector2 localHitPos     = Vector2.zero;
        
        bool          hasAil    = false;
        Vector2       randSpiralSpreadPos = Vector2.zero;

        // yFOV divides the camera field of view by its aspect; 60 at 16:9 gives about 33.75.
        float aspect    = Singleton<GameManager>.Instance.cameraManager.MainGameCamera.aspect;
        float FOV       = Singleton<GameManager>.Instance.cameraManager.MainGameCamera.fieldOfView;
        float yFOV      = FOV / aspect;

        float moveX     = 0.0f;
        float moveY     = 0.0f;
        MafiaPacket.DefenseTypeEnum p_defType   = DefenseTypeEnum.DefInitial;

        Ray bulltetRay, bulletShotRay;
        // Both rays start as the recoil ray. bulletShotRay stays fixed as the spread centre, while
        // bulltetRay is replaced for each pellet.
        bulltetRay = bulletShotRay = CreateBulletRay();
        bulletDirection = GetBulletDirection(bulltetRay.direction);

        // Horizontal axis across the shot, used to tilt pellets up or down.
        Vector3 oRight = Vector3.Cross(bulletDirection, Vector3.up);
        Vector3 hitLocalPos;
        Vector3 directionToTarget = Vector3.zero;
        ResetTarget();

        ShellHitInfo shellInfo = new ShellHitInfo();
        shellInfo.shotTime = fireInfo.time;

        bool isFindedFollowingPlayer = false;
        for (int i = 0; i < (int)gunData.NowGunStat.bulletCountAtOnce; i++)
        {
            hasAil          = false;
            localHitPos     = Vector2.zero;
            p_defType       = DefenseTypeEnum.DefInitial;

            // Spread applies only to multi-pellet guns. A random point in a circle of
            // maxSpreadRadius is scaled to degrees; the screen size cancels out, leaving x / 640 ×
            // FOV and y / 360 × yFOV. With x = 32 and FOV 60, that is 3 degrees of yaw about world
            // up, and the pitch is then applied about oRight.
            if ( 1 < (int)gunData.NowGunStat.bulletCountAtOnce )
            {
                randSpiralSpreadPos = Random.insideUnitCircle * (float)gunData.NowGunStat.maxSpreadRadius;
                moveX = ((randSpiralSpreadPos.x * Screen.width / 1280.0f) / (Screen.width * 0.5f)) * FOV;
                moveY = ((randSpiralSpreadPos.y * Screen.height / 720.0f) / (Screen.height * 0.5f)) * yFOV;

                bulltetRay = new Ray(bulletShotRay.origin,
                                     Quaternion.AngleAxis(moveY, oRight) *
                                     (Quaternion.AngleAxis(moveX, Vector3.up) * bulletDirection));
            }

            RaycastHit hitInfo;
            // The target's bullet board is turned toward the shooter only once per pull, so every
            // pellet is measured against the same board orientation. The board-local x and y of
            // each hit go into the packet as the bullet checker.
            if (followPlayer.bulletBoard != null)
            {
                if(!isFindedFollowingPlayer)
                    followPlayer.bulletBoard.LookAt(Owner.player.transform);
                isFindedFollowingPlayer = true;

                followPlayer.bulletBoard.GetComponent<Collider>().Raycast(bulltetRay, out hitInfo, 100);

                hitLocalPos     = followPlayer.bulletBoard.transform.InverseTransformPoint(hitInfo.point);
                localHitPos.x   = hitLocalPos.x;
                localHitPos.y   = hitLocalPos.y;
            }

            Debug.DrawLine(bulltetRay.origin, bulltetRay.origin + bulltetRay.direction * 1000.0f);

            bool      bCritical = false;
            HitBox  _hitbox;
            // The rays test the owner's target layer plus Hitable. Any hit raises HIT_ALL, and a
            // hitbox found on the result, the collider or its parent becomes the aim target.
            if (Owner.hitChecker.FindHittedObj(bulltetRay, out hitInfo,
                                        PluginUtil.GetLayerMask(Owner.targetLayerName, "Hitable"), out _hitbox))
            {
                eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_ALL, 0.0f);

                if (_hitbox == null)
                    _hitbox = hitInfo.collider.GetComponent<HitBox>();
                if (_hitbox == null && null != hitInfo.collider.transform.parent)
                    _hitbox = hitInfo.collider.transform.parent.GetComponent<HitBox>();

                if (_hitbox != null)
                {
                    UpdateTarget(_hitbox.Owner, hitInfo.point);
                    hasAil = true;
                }

                Debug.Log("[Error]", "hb : " + _hitbox);
                // Defense type for the packet. A critical body part on a car or shooter is sent as
                // plain body with the critical flag, a driver is always sent as driver, and gold
                // trucks and props are sent as car body. Other object types keep DefInitial.
                if (_hitbox != null && _hitbox.health)
                {
                    Debug.Log("[Error]", "health");
                    switch (_hitbox.health.OwnerUnit.GetBattleObjectType())
                    {
                        case BATTLE_OBJECT_TYPE.CAR:
                            if ( _hitbox.defenseType == MafiaPacket.DefenseTypeEnum.DefCriticalBody )
                            {
                                p_defType = MafiaPacket.DefenseTypeEnum.DefCarBody;
                                bCritical = true;
                            }
                            else
                                p_defType = _hitbox.defenseType;
                            break;
                        case BATTLE_OBJECT_TYPE.SHOOTER:
                            if ( _hitbox.defenseType == MafiaPacket.DefenseTypeEnum.DefCriticalBody )
                            {
                                p_defType = MafiaPacket.DefenseTypeEnum.DefShooterBody;
                                bCritical = true;
                            }
                            else
                                p_defType = _hitbox.defenseType;
                            break;
                        case BATTLE_OBJECT_TYPE.DRIVER:
                            p_defType = MafiaPacket.DefenseTypeEnum.DefDriver;
                            break;
                        case BATTLE_OBJECT_TYPE.GOLDTRUCK:
                        case BATTLE_OBJECT_TYPE.UNITPROP:
                        case BATTLE_OBJECT_TYPE.PROPBOX:
                            p_defType = MafiaPacket.DefenseTypeEnum.DefCarBody;
                            break;
                    }
                }
            }
            
            MafiaPacket.BulletUnit _unitInfo = new MafiaPacket.BulletUnit();
            _unitInfo.shot_time = playTime;
            // The target offset is the hit point minus the unit's position, turned into the unit's
            // local space so it is relative to the unit rather than the world. Without a hitbox,
            // the current aim target is used with the same hit point; with neither, the ids and
            // offset stay at their defaults.
            if ( _hitbox != null && hasAil )
            {
                _unitInfo.player_id   = _hitbox.health.OwnerUnit.player.playerInfo.playerData.player_id;
                _unitInfo.unit_id     = _hitbox.health.OwnerUnit.unitBaseInfo.nUnitId;
                directionToTarget     = hitInfo.point - _hitbox.health.OwnerUnit.transform.position;
                directionToTarget     = _hitbox.health.OwnerUnit.transform.InverseTransformVector(directionToTarget);
                _unitInfo.target_x    = directionToTarget.x;
                _unitInfo.target_y    = directionToTarget.y;
                _unitInfo.target_z    = directionToTarget.z;
            }
            else
            {
                Unit aimTarget = OwnerManager.aimTarget;
                if (aimTarget != null)
                {
                    _unitInfo.player_id     = aimTarget.player.playerInfo.playerData.player_id;
                    _unitInfo.unit_id       = aimTarget.unitBaseInfo.nUnitId;
                    directionToTarget       = hitInfo.point - aimTarget.transform.position;
                    directionToTarget       = aimTarget.transform.InverseTransformVector(directionToTarget);
                    _unitInfo.target_x      = directionToTarget.x;
                    _unitInfo.target_y      = directionToTarget.y;
                    _unitInfo.target_z      = directionToTarget.z;
                }
            }
            
            _unitInfo.bullet_checker_x  = localHitPos.x;
            _unitInfo.bullet_checker_y  = localHitPos.y;
            // Bullet index counts rounds from the start of the magazine; size 30 with 28 left
            // gives 3.
            _unitInfo.bullet_index      = (int)gunInfo.stat.magazineSize - magazine.GetCurMagazineSize() + 1;
            _unitInfo.defense_type      = (int)p_defType;                               // Parameta / BulletUnit.cs작성
            _unitInfo.attack_type       = (int)AttackTypeEnum.AtkNormal;                // Parameta / BulletUnit.cs작성
            _unitInfo.fChargingTimeRate = fireInfo.chargingRatio;                      // 차지율 정보

            // A critical hit location forces the flag; otherwise the round's damage type decides.
            if ( bCritical )
                _unitInfo.bCritical     = true;
            else
                _unitInfo.bCritical     = bulletInfo.bulletDamageType == BULLET_DAMAGE_TYPE.STATUSEFFECT_CRITICAL ? true : false;

            Debug.Log("[BulletInfo]", string.Format("bulletInfo : {0}", bulletInfo.index));

            // Every pellet gets its own packet and its own entry in the shell. shellInfo.index
            // ends as the last pellet's bullet index.
            damagePreprocessor.Add(_unitInfo);

            shellInfo.AddShotHitInfo( _hitbox, hitInfo, bulltetRay, 
                                      p_defType, followPlayer, this, localHitPos);
            shellInfo.index            = _unitInfo.bullet_index;
            _bulletHits.Add(bulltetRay);                
        }

        if (eventCallbackHandler != null)
        {
            eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.FIRE, 0.0f);
        }

        // Used rounds are reported once per pull with the gun's per-pull usage, whatever the
        // pellet count.
        damagePreprocessor.AddUsedBulletCount(1, (int)gunData.NowGunStat.usageBulletCountAtOnce, gunInfo.ID);

        preHitInfos.AddShellHitInfo(shellInfo);
    }

    /// <summary>
    /// The shot ray comes from recoil, so recoil state shapes every ProcessDamage and TestFireAim
    /// ray.
    /// </summary>
    public Ray CreateBulletRay()
    {
        return this.recoil.GetRecoilRay();
    }

    public override Ray GetBulletRay(Vector3 direction)
    {
        return new Ray(GetFireStartPosition(), direction);
    }

    /// <summary>
    /// While the owner's input control flag is set, the ray starts at the hit checker; otherwise it
    /// starts at the current muzzle.
    /// </summary>
    public Vector3 GetFireStartPosition()
    {
        if ( Owner.inputController.inputControll )
        {
            return Owner.hitChecker.transform.position;
        }

        return gunController.GetNowGunMuzzle().position;
    }

    /// <summary>
    /// Applies one hit. The given ratio is scaled by the hitbox's pinpoint ratio for this ray, then
    /// hit reaction, damage with push and a surface effect run only for a local user. The effect
    /// material comes from the collider's MaterialType and falls back to the hitbox's own.
    /// </summary>
    private void HitProcess(HitBox hb, Ray bulltetRay, RaycastHit h, float damageRatio)
    {
        damageRatio *= hb.GetPinpointDamageRatio(bulltetRay, h);

        // 로컬 처리를 해줘야되나 이펙트를 사운드를 바로 처리를해줘야 퍼포먼스가 쬐끔이라도 올라갑니다;
        if (  Owner.player.playerInfo.playerData.localUser )
        {
            hb.OnHitted(h, EFFECT_ACTION_TYPE.FIRE_GUN, damageRatio);
            hb.OnDamage((float)gunData.NowGunStat.damage, bulletDirection * GetBulletForce(), h.point);

            MaterialType materialType         = h.collider.gameObject.GetComponent<MaterialType>();
            MATERIAL_TYPE defenseMaterialType = hb.materialType;
            if( materialType != null )
                defenseMaterialType           = materialType.materialType;
            SpawnHitEffect(defenseMaterialType, hb.transform, h.point, Quaternion.LookRotation(h.normal));
        }
    }

    /// <summary>
    /// Casts the stored ray again up to 100 units on floor, Hitable and target layers. The given
    /// hitbox is damaged only if that ray hits something, and the damage point and effect come from
    /// the new hit, which may be a different collider from the hitbox. Surfaces without
    /// MaterialType use DEFAULT.
    /// </summary>
    private void HitProcessNew(Ray bulletRay, HitBox hb)
    {
        if(Physics.Raycast(bulletRay, out RaycastHit hitInfo, 100.0f, PluginUtil.GetLayerMask("Floor", "Hitable", Owner.targetLayerName )) )
        {
            if( hb != null )
            {
                float damageRatio = 1.0f;
                damageRatio *= hb.GetPinpointDamageRatio(bulletRay, hitInfo);

                hb.OnHitted(hitInfo, EFFECT_ACTION_TYPE.FIRE_GUN, damageRatio);
                hb.OnDamage((float)gunData.NowGunStat.damage, bulletDirection * GetBulletForce(), hitInfo.point);
            }

            MaterialType materialType         = hitInfo.collider.GetComponent<MaterialType>();
            if( materialType != null )
                SpawnHitEffect(materialType.materialType, hitInfo.collider.transform, hitInfo.point, Quaternion.LookRotation(hitInfo.normal));
            else
                SpawnHitEffect(MATERIAL_TYPE.DEFAULT, hitInfo.collider.transform, hitInfo.point, Quaternion.LookRotation(hitInfo.normal));
        }
    }

    /// <summary>
    /// Miss path that spawns a surface effect where the ray meets floor or Hitable within 100
    /// units, then returns the raycast result. On a miss the result is default with a null
    /// collider, which UpdateFireGun checks.
    /// </summary>
    private RaycastHit SpawnHitEffect(Ray bulletRay)
    {
        if(Physics.Raycast(bulletRay, out RaycastHit hitInfo, 100.0f, PluginUtil.GetLayerMask("Floor", "Hitable" )) )
        {
            MaterialType materialType         = hitInfo.collider.GetComponent<MaterialType>();
            if( materialType != null )
                SpawnHitEffect(materialType.materialType, hitInfo.collider.transform, hitInfo.point, Quaternion.LookRotation(hitInfo.normal));
            else
                SpawnHitEffect(MATERIAL_TYPE.DEFAULT, hitInfo.collider.transform, hitInfo.point, Quaternion.LookRotation(hitInfo.normal));
        }

        return hitInfo;
    }

    /// <summary>
    /// Picks a random pooled effect for the active controller's bullet material and the surface
    /// material, parents it to the hit transform, and despawns it after 3 seconds. The hit sound
    /// follows even when no effect could be spawned. When the gun owner is not a driver and the
    /// parent carries a hitbox, that unit's emitter starts for the hit defense type unless its
    /// player is the controlled target.
    /// </summary>
    public override void SpawnHitEffect(MATERIAL_TYPE materialType, Transform parent, Vector3 pos, Quaternion rot)
    {
        BULLET_MATERIAL_TYPE b_type = this.gunController.NowController.bulletEffectManager.GetEffect().bulletMaterialType;
        
        GameObject prefab = Singleton<BattleGunEffectManager>.Instance.RandomFind(b_type, materialType);
        
        // 이펙트를 파편처럼 사용
        mfObjectPoolElement effect = Singleton<mfObjectPoolManager>.Instance.Spawn( prefab );
        if ( effect != null )
        {
            effect.transform.parent   = parent;
            effect.transform.position = pos;
            effect.transform.rotation = rot;
            SoundEffectSet effectSet  = effect.gameObject.GetComponent<SoundEffectSet>();
            effect.Despawn(3.0f);
        }

        _SpawnHitSound(EFFECT_ACTION_TYPE.FIRE_GUN, materialType, parent, pos, rot);

        if ( OwnerManager.GetOwner.characterType != CharType.Driver )   // 운전자는 EMITTER가 없으므로 예외처리
        {
            HitBox hib          = parent.GetComponent<HitBox>();
            if ( hib != null )
            {
                var owner      = hib.health.OwnerUnit;
            
                if ( owner != null && owner.emitter != null && !owner.player.playerInfo.playerData.controlledTarget )
                {
                    owner.emitter.StartEmitNew(hib.defenseType);
                }
            }
        }
    }

    /// <summary>
    /// Pooled hit sound that tries the material-specific sound and falls back to DEFAULT when
    /// PlayEffect returns false. It returns to the pool after 1 second.
    /// </summary>
    private void _SpawnHitSound(EFFECT_ACTION_TYPE actionType, MATERIAL_TYPE materialType, Transform parent, Vector3 pos, Quaternion rot)
    {
        if ( _effectSet == null )
        {
            return;
        }

        mfObjectPoolElement effect = Singleton<mfObjectPoolManager>.Instance.Spawn(_effectSet.gameObject);
        if ( effect == null )
        {
            return;
        }

        effect.transform.parent   = parent;
        effect.transform.position = pos;
        effect.transform.rotation = rot;
        SoundEffectSet effectSet  = effect.gameObject.GetComponent<SoundEffectSet>();
        if ( effectSet != null && !effectSet.PlayEffect(actionType, materialType) )
        {
            effectSet.PlayEffect(actionType, MATERIAL_TYPE.DEFAULT);
        }
        effect.Despawn(1.0f);
    }

    /// <summary>
    /// Queues one network fire record, which _fireNetInfo replays through its callback during a
    /// later _PlayFire.
    /// </summary>
    public override void AddFireGunInfo(float playTime, float bulletCheckerX, float bulletCheckerY, int shootCountInSameTime = 1, HitBox realHitBox = null, float pinpointDamageRatio = 1.0f)
    {
        _fireNetInfo.Add(playTime, bulletCheckerX, bulletCheckerY, shootCountInSameTime, realHitBox, pinpointDamageRatio);
    }
    
    /// <summary>
    /// Replays a shot aimed at a bullet-board point; only owners with AI and an aim target proceed.
    /// The board is turned to face this shooter, the stored board-local x and y are turned back
    /// into a world point, and the direction runs from the muzzle to that point. Without a board,
    /// the muzzle's forward is used.
    /// </summary>
    public override void FireGun(float bulletCheckerX, float bulletCheckerY, int shootCountInSameTime = 1, HitBox realHitBox = null, float pinpointDamageRatio = 1.0f)
    {
        Player followPlayer = null;
        if ( Owner.AI && OwnerManager.aimTarget != null )
        {
            followPlayer = OwnerManager.aimTarget.player;
        }
        
        if ( followPlayer == null )
        {
            return;
        }

        if ( followPlayer.bulletBoard != null && gunController.GetNowGunMuzzle() != null )
        {
            Vector3 localChecker   = Vector3.zero;
            localChecker.x         = bulletCheckerX;
            localChecker.y         = bulletCheckerY;

            followPlayer.bulletBoard.LookAt(Owner.player.transform);

            Vector3 worldChecker   = followPlayer.bulletBoard.transform.TransformPoint(localChecker);
            bulletDirection        = worldChecker - gunController.GetNowGunMuzzle().position;

            FireGun( bulletDirection, shootCountInSameTime, realHitBox, pinpointDamageRatio );
        }
        else if( gunController.GetNowGunMuzzle() != null )
        {
            bulletDirection = gunController.GetNowGunMuzzle().forward;
            FireGun( bulletDirection, shootCountInSameTime, realHitBox, pinpointDamageRatio );
        }
    }

    /// <summary>
    /// Applies one shot along bulletDir. A finite magazine loses a round only when
    /// shootCountInSameTime is 1. For a non-local owner the shot is resolved here: a raycast from
    /// the muzzle on target, floor and Hitable layers, a hit reaction on the found hitbox, a
    /// tracer, and fire events. Animation runs only when shootCountInSameTime is 1.
    /// </summary>
    public override void FireGun(Vector3 bulletDir, int shootCountInSameTime = 1, HitBox realHitBox = null, float pinpointDamageRatio = 1.0f)
    {
        if ( Owner.AI != null )
        {
            Owner.AI.AddEvent(AI_EVENT_TYPE.SHOOT, 1);
        }

        if ( 0 == (int)gunData.NowGunStat.infiniteMagazine && shootCountInSameTime == 1 )
        {
            magazine.PopBullet();
        }

        HitBox      hb          = null;
        Vector3     worldHit    = Vector3.zero;
        Collider    curCollider = null;
        
        if ( !Owner.player.playerInfo.playerData.localUser )        // 다른 사람
        {
            RaycastHit hitInfo;
            Ray bulltetRay = new Ray(gunController.GetNowGunMuzzle().position, bulletDir);

            bool hasHit = false;
            if (Owner.hitChecker.FindHittedObj( bulltetRay, out hitInfo,
                                                PluginUtil.GetLayerMask(Owner.targetLayerName, "Floor", "Hitable")
                                                , out hb ))
            {
                curCollider = hitInfo.collider;
                worldHit    = hitInfo.point;
                hasHit      = true;

                // 슈터가 숨어있으면 hasHit = false
                if ( hb != null && hb.health != null )
                {
                    Unit owner     = hb.health.OwnerUnit;
                    if ( owner != null && owner.commander.stateData.state == SHOOTER_STATE.CROUCH )
                    {
                        hasHit     = false;
                    }
                }
            }

            ResetTarget();
            // Falls back to the hit collider, then its parent, when the checker returned no
            // hitbox.
            if ( hb == null && hitInfo.collider != null )
            {
                hb = hitInfo.collider.GetComponent<HitBox>();
                if ( hb == null && null != hitInfo.collider.transform.parent )
                {
                    hb = hitInfo.collider.transform.parent.GetComponent<HitBox>();
                }
            }
            if( hb != null )
            {
                UpdateTarget(hb.Owner, hitInfo.point);

                hb.OnHitted(hitInfo, EFFECT_ACTION_TYPE.FIRE_GUN);
                // When provided, realHitBox takes the damage in place of the hitbox this ray
                // found; the hit reaction still plays on the found one.
                if( realHitBox != null )
                { 
                    realHitBox.OnDamage((float)gunData.NowGunStat.damage, bulletDir * GetBulletForce(), hitInfo.point);
                }
                else
                { 
                    hb.OnDamage((float)gunData.NowGunStat.damage, bulletDir * GetBulletForce(), hitInfo.point);
                }
            }

            BulletFireData bulletFireData = new BulletFireData();
            bulletFireData.gun                          = this;
            bulletFireData.muzzleTransform              = gunController.GetNowGunMuzzle();
            bulletFireData.startTransform               = Owner.player.transform;
            bulletFireData.startLocalAddPos             = Owner.player.transform.InverseTransformPoint(bulletFireData.muzzleTransform.position);
            bulletFireData.startWorldPos                = this.gunController.GetNowGunMuzzle().position;

            if ( null != curCollider )
            {
                bulletFireData.targetTransform          = curCollider.transform;
                bulletFireData.targetLocalAddPos        = curCollider.transform.InverseTransformPoint(worldHit);
                bulletFireData.targetWorldPos           = worldHit;
                bulletFireData.hitNormal                = hitInfo.normal;
                bulletFireData.hitCollider              = hitInfo.collider;
            }
            else
            {
                bulletFireData.targetTransform          = null;
                bulletFireData.targetLocalAddPos        = Vector3.zero;
                // With no collider, the tracer end point is 10000 units along the shot from the
                // muzzle.
                bulletFireData.targetWorldPos           = this.gunController.GetNowGunMuzzle().transform.position + bulletDir * 10000.0f;
                bulletFireData.hitNormal                = Vector3.zero;
                bulletFireData.hitCollider              = null;
            }

            CreateProjectile(bulletFireData);
            _CallFireEventCallbackFn(hb);

            // The ear sound plays only when the owner's player is not the controlled target.
            if ( Singleton<GameManager>.Instance.earSoundController != null && !Owner.player.playerInfo.playerData.controlledTarget )
            {
                Singleton<GameManager>.Instance.earSoundController.PlayEarSound(bulltetRay);
            }
        }

        // 애니메이션 처리.
        if ( shootCountInSameTime == 1 )
        {
            // A right-hand gun passes true to the shoot animation and a left-hand gun passes
            // false; FireTrigger gets the owner's current velocity.
            if(gunController.NowControledGunType== GunHandType.RightHand)
            {
                Owner.mafiaAnimator.Shoot(true);
            }
            else
            {
                Owner.mafiaAnimator.Shoot(false);
            }
            
            gunController.FireTrigger(Owner.velcoityChecker.velocity);
        }

        // When shots are handled on late update, the bullet type is left unchanged and
        // shootProjectileOnLateUpdate is raised instead.
        if (!shootOnLateUpdate)         
        {
            /// shootOnLateUpdate값이 false일 수도 있으면, 다른 쪽에는 처리 안 함.
            gunController.SetBulletType(BULLET_TYPE.NORMAL);            
        }
        else
        {
            shootProjectileOnLateUpdate = true;
        }
    }
    

    /// <summary>
    /// Local counterpart of FireGun's non-local branch, run on a shell that UpdateFireGun has
    /// already applied. It pops a round when the shell index is 1 with a finite magazine, and
    /// raises fire events and the ear sound for each shot while draining the shell. It then plays
    /// the animation and updates the bullet type the same way FireGun does.
    /// </summary>
    private void _FireGun( ShellHitInfo shellInfo)
    {
        if ( Owner.AI != null )
        {
            Owner.AI.AddEvent(AI_EVENT_TYPE.SHOOT, 1);
        }

        if ( 0 == (int)gunData.NowGunStat.infiniteMagazine && shellInfo.index == 1 )
        {
            magazine.PopBullet();
        }

        ResetTarget();
        while(0 != shellInfo.shotHitInfos.Count)
        {
            ShotHitInfo shotHitInfo = shellInfo.shotHitInfos.Dequeue();

            _CallFireEventCallbackFn(shotHitInfo.hitBox);

            if ( Singleton<GameManager>.Instance.earSoundController != null && !Owner.player.playerInfo.playerData.controlledTarget )
            {
                Singleton<GameManager>.Instance.earSoundController.PlayEarSound(shotHitInfo.bulletRay);
            }
        }

        // 애니메이션 처리.
        if ( shellInfo.index == 1 )
        {
            if(gunController.NowControledGunType== GunHandType.RightHand)
            {
                Owner.mafiaAnimator.Shoot(true);
            }
            else
            {
                Owner.mafiaAnimator.Shoot(false);
            }
            
            gunController.FireTrigger(Owner.velcoityChecker.velocity);
        }

        if (!shootOnLateUpdate)         
        {
            /// shootOnLateUpdate값이 false일 수도 있으면, 다른 쪽에는 처리 안 함.
            gunController.SetBulletType(BULLET_TYPE.NORMAL);            
        }
        else
        {
            shootProjectileOnLateUpdate = true;
        }
    }

    /// <summary>
    /// Fires again as a single shot along the last stored bulletDirection.
    /// </summary>
    public override void FireGun()
    {
        FireGun(bulletDirection, 1, null);
    }
    
    /// <summary>
    /// Pressing the trigger disables recoil's detrigger mode, and DeTrigger enables it again on
    /// release.
    /// </summary>
    public override void Trigger()
    {
        base.Trigger();

        if(null != recoil)
            recoil.EnableDetrigger(false);
    }

    public override void DeTrigger()
    {
        base.DeTrigger();

        if(null != recoil)
            recoil.EnableDetrigger(true);
    }

    protected void ResetTarget()
    {
        // 공격때 요원에 명중시 Owner.aimTarget에 넣어주고 있어 지워줌
        OwnerManager.attackingTarget         = null;
    }

    /// <summary>
    /// Makes the hit unit the aim target and stores the hit point. attackingTarget is non-null only
    /// during the forced SE update and is cleared again before returning.
    /// </summary>
    protected void UpdateTarget(Unit target, Vector3 hitPos)
    {
        OwnerManager.attackingTarget         = target;
        OwnerManager.aimTarget               = OwnerManager.attackingTarget;
        OwnerManager.lastTargetPoint         = hitPos;

        // To show crosshair even you hitting bulletBoard directly
        if ( Owner.player.SEManager != null )
        {
            Owner.player.SEManager.ForceSEUpdate();
        }
        
        OwnerManager.attackingTarget         = null;
    }

    /// <summary>
    /// Stops pending fire by dropping queued pulls, unresolved shells and replay shots. Net records
    /// and queued damage packets are kept.
    /// </summary>
    public override void Interrupt()
    {
        base.Interrupt();
        
        _fireQueue.Clear();
        preHitInfos.shellHitlInfos.Clear();
        bulletHitInfo.shotHitInfos.Clear();
    }

    /// <summary>
    /// Raises hit events for the unit owning the hitbox while it still has HP above 0. Skill damage
    /// is scaled by what was hit: with damage 40, a car engine gives 40, other car parts 20, any
    /// shooter part 80, and other unit types 40. A null hitbox raises nothing.
    /// </summary>
    protected void _CallFireEventCallbackFn(HitBox hb)
    {
        if ( hb != null )
        {
            Unit hitTarget     = hb.Owner;
            bool isHitSuccess  = (hb.health.currentHP > 0);
            switch(hitTarget.GetBattleObjectType())
            {
                case BATTLE_OBJECT_TYPE.CAR:
                {
                    if( hitTarget.health.currentHP > 0 )
                    {
                        eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_CAR, hitTarget.unitBaseInfo.nUnitId);       
                        eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_ALL, hitTarget.unitBaseInfo.nUnitId);     
                        
                        if ( hb.defenseType == MafiaPacket.DefenseTypeEnum.DefCarEngine )
                        {
                            eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_ENGINE, hitTarget.unitBaseInfo.nUnitId);        
                            eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, gunData.NowGunStat.damage);
                        }
                        else
                        {
                            eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, 0.5f * (float)gunData.NowGunStat.damage);
                        }
                    }
                    break;
                }
                case BATTLE_OBJECT_TYPE.SHOOTER:
                {
                    if( hitTarget.health.currentHP > 0 )
                    {
                        eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_SHOOTER, hitTarget.unitBaseInfo.nUnitId);   
                        eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_ALL, hitTarget.unitBaseInfo.nUnitId);     
                        if ( hb.defenseType == MafiaPacket.DefenseTypeEnum.DefShooterHead )
                        {
                            eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_HEAD, hitTarget.unitBaseInfo.nUnitId);           
                            eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, 2.0f * (float)gunData.NowGunStat.damage);
                        }
                        else
                        {
                            eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, 2.0f * (float)gunData.NowGunStat.damage);
                        }
                    }
                    break;
                }
                default:
                {
                    if( hitTarget.health.currentHP > 0 )
                        eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.HIT_DAMAGE_FOR_SKILL, gunData.NowGunStat.damage);
                    break;
                }
            }
        }
    }
}
