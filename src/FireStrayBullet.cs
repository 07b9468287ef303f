/*
 * Builds and plays a stray-bullet shot. MakeTargetData runs the shooter's aim test and packs the
 * actor id, target id, hit flag, hitbox index and hit position into a BP_FIRE_STRAYBULLET record.
 * FireStart stores such a record, and _Fire turns it back into live objects through _InitData
 * before handing the car, muzzle and target to the projectile. On a hit, the position is kept
 * relative to the hit hitbox so it can be rebuilt wherever that unit now stands; on a miss, it is
 * re-aimed by a raycast. When the projectile ends it calls Explosion, which subclasses override.
 */
using UnityEngine;
using System.Collections;
using MAFIA;
using Singleton;

public class FireStrayBullet : MonoBehaviour
{
    public BP_FIRE_STRAYBULLET data;
    public SkillProjectile projectile;
    
    /// <summary>
    /// These fields are filled by _InitData from data, then read by _Fire and by subclasses in
    /// Explosion.
    /// </summary>
    protected ShooterBase _actorShooter;
    protected BulletGun _actorGun;
    protected Unit _actorCar;
    protected Unit _targetUnit;
    protected GameObject _targetHit;

    Coroutine fireCoroutine;
    public static BP_FIRE_STRAYBULLET MakeTargetData(ShooterBase fireShooter)
    {
        BP_FIRE_STRAYBULLET targetData = new BP_FIRE_STRAYBULLET();

        bool hitted = false;
        GameObject hitPointingThing = null;
        Vector3 hittedPosition = Vector3.zero;
        Vector2 mousepos = Vector2.zero;

        // The selected gun must be a BulletGun; the as-cast yields null otherwise.
        BulletGun mygun = fireShooter.gunManager.selectedGun as BulletGun;
        Unit myTarget = fireShooter.gunManager.aimTarget;

        // All four values are passed by ref so the aim test can overwrite them, and the target id
        // stored below is read only after this call.
        mygun.TestFireAim(ref myTarget, ref hitted, ref hitPointingThing, ref hittedPosition);
        
        targetData.actiorUnitId = fireShooter.unitBaseInfo.nUnitId;
        targetData.targetUnitId = myTarget.unitBaseInfo.nUnitId;
        targetData.hitted = hitted;
        if(hitted)
        {
            HitBox hittedHitbox = hitPointingThing.GetComponent<HitBox>();
            targetData.targetHitboxIndex = hittedHitbox.index;
            // Turning the world hit point into hitbox-local space lets _InitData rebuild it from
            // the same hitbox index. For example, a point 0.2 units above the hitbox origin stays
            // 0.2 above it after the unit moves.
            targetData.hitLocalPosition.FromVector3(hitPointingThing.transform.InverseTransformPoint(hittedPosition));
        }
        else
        {
            // On a miss the vector is stored as returned, without any space conversion.
            targetData.hitLocalPosition.FromVector3(hittedPosition);
        }

        return targetData;
    }

    void _InitData()
    {
        // Resolves both ids back to units; the actor has to be a ShooterBase for the gun and car
        // lookups that follow.
        Unit a = Singleton<BattlePlayerManager>.Instance.GetUnit(data.actiorUnitId);
        _actorShooter = a as ShooterBase;
        _actorGun = _actorShooter.gunManager.selectedGun as BulletGun;
        _actorCar = _actorShooter.player.GetCar();
        _targetUnit = Singleton<BattlePlayerManager>.Instance.GetUnit(data.targetUnitId);

        if (data.hitted)
        {
            _targetHit = _targetUnit.health.GetHitBox(data.targetHitboxIndex).gameObject;
            // This reverses the conversion in MakeTargetData and overwrites data.hitLocalPosition,
            // so from here on the field holds a world position.
            data.hitLocalPosition.FromVector3(_targetHit.transform.TransformPoint(data.hitLocalPosition.ToVector3()));
        }
        else
        {
            _targetHit = _targetUnit.player.bulletBoard.gameObject;
            Vector3 targetPos = data.hitLocalPosition.ToVector3();
            // Direction from the gun muzzle to the stored point, read in the target's bullet-board
            // space.
            Vector3 targetDir = _targetHit.transform.TransformPoint(targetPos) - _actorGun.gunController.NowController.myGunAnimator.muzzle.transform.position;
            targetDir.Normalize();
            RaycastHit hitObject;
            Ray checkHitObjectRay = _actorGun.CreateBulletRay();
            // Casts the gun's bullet ray up to 100 units against the Floor and Hitable layers. On
            // contact, targetDir stops being a direction and holds the contact point.
            if (Physics.Raycast(checkHitObjectRay, out hitObject, 100f, PluginUtil.GetLayerMask("Floor", "Hitable", string.Empty, string.Empty)))
            {
                targetDir = hitObject.point;
            }
            else
            {
                // With no contact, the unit direction is scaled to 30 and offset from the muzzle.
                // For example, a muzzle at (0,1,0) aiming (0,0,1) ends at (0,1,30).
                targetDir = targetDir * 30;
                targetDir += _actorGun.gunController.NowController.myGunAnimator.muzzle.transform.position;
            }
            // The end point is already in world space, so the players root becomes the target
            // transform and the vector is passed through as toPos.
            _targetHit = Singleton<GameManager>.Instance.inGameFolders.playersRoot.gameObject;
            data.hitLocalPosition.FromVector3(targetDir);
        }
    }

    public void FireStart(BP_FIRE_STRAYBULLET strayBulletData)
    {
        data = strayBulletData;

        // Stops any pending coroutine before this call fires immediately.
        if (fireCoroutine != null)
        {
            StopCoroutine(fireCoroutine);
        }

        _Fire();
    }

    IEnumerator _FireCoroutine()
    {
        // Waits one physics step, then fires.
        yield return new WaitForFixedUpdate();
        _Fire();
    }

    void _Fire()
    {
        _InitData();

        // from is the actor's car, fromPos is the muzzle's world position, and toPos is whatever
        // _InitData left in hitLocalPosition.
        Fire(_actorCar.transform, _actorGun.gunController.NowController.myGunAnimator.muzzle.transform.position, _targetHit.transform, data.hitLocalPosition.ToVector3());
    }

    public void Fire(Transform from, Vector3 fromPos, Transform to, Vector3 toPos)
    {
        // The callback is set before activating and firing, so Explosion receives the projectile
        // when it ends.
        projectile.endCallBack = Explosion;
        projectile.gameObject.SetActive(true);
        projectile.Fire(from, fromPos, to, toPos);
    }

    /// <summary>
    /// Does nothing in this class; FireStrayBulletSE overrides it.
    /// </summary>
    virtual public void Explosion(SkillProjectile projectile)
    {
    }
}
