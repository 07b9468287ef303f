/*
 * Drives a projectile that leaves the shooter's gun muzzle and then hops between players of the
 * target's team. MakeTargetData runs a test aim with the shooter's selected gun and packs the
 * actor, target, hitbox index and hit point into a BP_FIRE_CHAIN_OBJECT. FireStart takes such a
 * packet, turns it back into units and transforms in _FireInitData, and launches the projectile.
 * When the flight ends, Explosion shakes the hit car and, on the side that sends network messages,
 * sends either a move packet naming another player or an end packet once chainCount runs out.
 * MoveNext receives the move packet and fires again from the current target to the next one,
 * updating the shared _targetUnit each hop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Singleton;

public class FireChainStrayBullet : BattleSmartObjectBase
{
    // 초기 데이터
    public BP_FIRE_STRAYBULLET data;

    // 오브젝트
    public SkillProjectile projectile;

    // 주인
    protected ShooterBase _actorShooter;
    protected BulletGun _actorGun;
    protected Unit _actorCar;

    // 타겟
    protected Unit _targetUnit;
    protected GameObject _targetHit;

    // 타겟이 맞은 곳
    protected Vector3 _hitLocal;

    /// <summary>
    /// Hops still allowed; each move packet sent from _NextCheckNet uses one, so with the default
    /// of 1 the projectile jumps to at most one other unit after the first hit.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt chainCount = 1;

    Coroutine fireCoroutine;

    /// <summary>
    /// On a hit the point is stored relative to the hitbox transform, so the receiving side can
    /// rebuild it with TransformPoint on its own copy of that hitbox; on a miss the point is stored
    /// as TestFireAim returned it.
    /// </summary>
    public static BP_FIRE_CHAIN_OBJECT MakeTargetData(ShooterBase fireShooter)
    {
        BP_FIRE_CHAIN_OBJECT data = new BP_FIRE_CHAIN_OBJECT();

        bool hitted = false;
        GameObject hitObject = null;
        Vector3 localPosition = Vector3.zero;

        BulletGun bulletGun = fireShooter.gunManager.selectedGun as BulletGun;
        Unit targetUnit = fireShooter.gunManager.aimTarget;

        // Target, hit flag, hit object and hit point are passed by ref so the test aim can fill
        // them before they are packed.
        bulletGun.TestFireAim(ref targetUnit, ref hitted, ref hitObject, ref localPosition);

        data.actiorUnitId = fireShooter.unitBaseInfo.nUnitId;
        data.targetUnitId = targetUnit.unitBaseInfo.nUnitId;

        data.hitted = hitted;
        if (hitted)
        {
            HitBox hit = hitObject.GetComponent<HitBox>();
            data.targetHitboxIndex = hit.index;
            data.hitLocalPosition.FromVector3(hitObject.transform.InverseTransformPoint(localPosition));
        }
        else
        {
            data.hitLocalPosition.FromVector3(localPosition);
        }

        return data;
    }

    /// <summary>
    /// Turns the packet's ids back into the actor's shooter, gun and car, plus the transform and
    /// point that _Fire aims the projectile at.
    /// </summary>
    void _FireInitData()
    {
        Unit actorUnit = Singleton<BattlePlayerManager>.Instance.GetUnit(data.actiorUnitId);
        _actorShooter = actorUnit as ShooterBase;
        _actorGun = _actorShooter.gunManager.selectedGun as BulletGun;
        _actorCar = _actorShooter.player.GetCar();

        _targetUnit = Singleton<BattlePlayerManager>.Instance.GetUnit(data.targetUnitId);
        if (data.hitted)
        {
            _targetHit = _targetUnit.health.GetHitBox(data.targetHitboxIndex).gameObject;
            // From here _hitLocal holds a world position, not a local one.
            _hitLocal = _targetHit.transform.TransformPoint(data.hitLocalPosition.ToVector3());
        }
        else
        {
            _targetHit = _targetUnit.player.bulletBoard.gameObject;
            _hitLocal = data.hitLocalPosition.ToVector3();

            // On a miss, the direction runs from the gun muzzle toward the stored point taken
            // relative to the target's bulletBoard.
            Vector3 normalVector = _targetHit.transform.TransformPoint(_hitLocal) - _actorGun.gunController.NowController.myGunAnimator.muzzle.transform.position;

            normalVector.Normalize();

            RaycastHit rayHit;
            Ray _bulletRay = _actorGun.CreateBulletRay();
            // The gun's own bullet ray is cast up to 100 units against the Floor and Hitable
            // layers; a hit there becomes the end point.
            if (Physics.Raycast(_bulletRay, out rayHit, 100, PluginUtil.GetLayerMask("Floor", "Hitable", string.Empty, string.Empty)))
            {
                normalVector = rayHit.point;
            }
            else
            {
                // With nothing hit, the end point is 30 units from the muzzle along the direction,
                // e.g. muzzle (0,1,0) and direction (1,0,0) give (30,1,0).
                normalVector *= 30;
                normalVector += _actorGun.gunController.NowController.myGunAnimator.muzzle.transform.position;
            }

            _targetHit = Singleton<GameManager>.Instance.inGameFolders.playersRoot.gameObject;
            
            _hitLocal = normalVector;
        }
    }

    /// <summary>
    /// Set by every _Fire and cleared by the first MoveNext, so only the first hop starts from the
    /// struck hitbox point.
    /// </summary>
    bool firstNext;
    /// <summary>
    /// Any running fire coroutine is stopped before firing at once with the new packet.
    /// </summary>
    public void FireStart(BP_FIRE_CHAIN_OBJECT strayBulletData)
    {
        data = strayBulletData;
        if (fireCoroutine != null)
        {
            StopCoroutine(fireCoroutine);
        }
        _Fire();
    }

    IEnumerator _FireCoroutine()
    {
        yield return new WaitForFixedUpdate();
        _Fire();
    }

    void _Fire()
    {
        firstNext = true;
        _FireInitData();
        Fire(_actorCar.transform, _actorGun.gunController.NowController.myGunAnimator.muzzle.transform.position, _targetHit.transform, _hitLocal);
    }

    public void Fire(Transform from, Vector3 fromPos, Transform to, Vector3 toPos)
    {
        // Explosion is set as the end callback before the projectile is activated, so every flight
        // end, including later hops, comes back here.
        projectile.endCallBack = Explosion;
        projectile.gameObject.SetActive(true);
        projectile.Fire(from, fromPos, to, toPos);
    }

    /// <summary>
    /// Acts only when the first packet recorded a hit and a target is known; only the side for
    /// which NeedSendNet is true picks the next hop.
    /// </summary>
    public virtual void Explosion(SkillProjectile projectile)
    {
        bool needSendNet = Singleton<BattlePlayerManager>.Instance.NeedSendNet(_actorCar.player);

        if (data.hitted)
        {
            if (_targetUnit != null)
            {
                MafiaCar mafiaCar = BattleObject.GetCar(_targetUnit);
                mafiaCar.PlayShaking();

                if (needSendNet)
                {
                    _NextCheckNet(_targetUnit);
                }
            }
        }
    }

    /// <summary>
    /// IdSet lets receivers find this chain object; the target id is that of the unit's car.
    /// </summary>
    public BP_MOVE_CHAIN_OBJECT MakeMoveTargetData(Unit target)
    {
        BP_MOVE_CHAIN_OBJECT moveData = new BP_MOVE_CHAIN_OBJECT()
        {
            smartObjectID = IdSet,
            targetUnitID = BattleObject.GetCar(target).unitBaseInfo.nUnitId
        };

        return moveData;
    }

    void _NextCheckNet(Unit targetUnit)
    {
        // Players of the target's team, with the struck player removed so the chain never picks
        // the unit it just hit.
        List<MAFIA.Player> players = Singleton<BattlePlayerManager>.Instance.GetPlayers(targetUnit.player.playerInfo.playerData.teamNum, true);

        if(players.Contains(targetUnit.player))
        {
            players.Remove(targetUnit.player);
        }

        if (chainCount > 0 && players.Count > 0)
        {
            chainCount--;
            // The integer Random.Range excludes its upper bound and the loop ends on
            // players[randomIndex], e.g. with 3 players and index 2 it picks players[2].
            int randomIndex = Random.Range(0, players.Count);
            MAFIA.Player randomPlayer = null;
            for(int i = 0; i <= randomIndex; i++)
            {
                randomPlayer = players[i];
            }
            if (randomPlayer != null)
            {
                Unit randomTarget = randomPlayer.GetCar();
                _MoveNextNet(randomTarget);
            }
            else
            {
                _End();
            }
        }
        else
        {
            _End();
        }
    }

    void _MoveNextNet(Unit targetUnit)
    {
        BP_MOVE_CHAIN_OBJECT moveData = MakeMoveTargetData(targetUnit);
        moveData.SendMessage();
    }

    /// <summary>
    /// The first hop after a hit starts from the recomputed hitbox point; later hops start from the
    /// previous target's position.
    /// </summary>
    public void MoveNext(BP_MOVE_CHAIN_OBJECT chainData)
    {
        bool needHitReset = false;
        if (firstNext)
        {
            if (data.hitted)
            {
                _targetHit = _targetUnit.health.GetHitBox(data.targetHitboxIndex).gameObject;
                _hitLocal = _targetHit.transform.TransformPoint(data.hitLocalPosition.ToVector3());
                needHitReset = true;
            }

            firstNext = false;
        }

        if(needHitReset)
        {
            Unit targetUnit = Singleton<BattlePlayerManager>.Instance.GetUnit(chainData.targetUnitID);
            _targetUnit = targetUnit;
            Vector3 targetPosition = targetUnit.transform.position;
            // Aim points are raised 0.5 above the unit's origin.
            targetPosition.y += 0.5f;
            projectile.Fire(_targetHit.transform, _hitLocal, targetUnit.transform, targetPosition);
        }
        else
        {
            Unit fromTarget = _targetUnit;
            Unit toTarget = Singleton<BattlePlayerManager>.Instance.GetUnit(chainData.targetUnitID);
            _targetUnit = toTarget;

            Vector3 fromPos = fromTarget.transform.position;
            fromPos.y += 0.5f;

            Vector3 toPos = toTarget.transform.position;
            toPos.y += 0.5f;
            
            projectile.Fire(fromTarget.transform, fromPos, toTarget.transform, toPos);
        }
    }

    /// <summary>
    /// Tells every side, through IdSet, that this chain has finished.
    /// </summary>
    void _End()
    {
        new BP_END_CHAIN_OBJECT() { smartObjectID = IdSet }.SendMessage();
    }
}
