/*
 * Runs an aimed throw skill across clients. The aiming client asks the gun which unit, hitbox and
 * point it aims at, packs them into string variables and relays them. Each receiver rebuilds the
 * target on its own objects and launches a pooled projectile. Each throw's aim lives in its own
 * AimThrowTarget, which rides on the projectile, so the explosion callback reads the data of the
 * projectile that landed rather than shared fields. _SetIds runs first on every path so the SE and
 * damage entries match the current skill and charge, and the explosion turns the target player's
 * units into skill-fire entries.
 */
using UnityEngine;
using System.Collections.Generic;
using MafiaPacket;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using Singleton;
using System.Globalization;




/// <summary>
/// One throw's aim result. It is built by _SearchHitBox, _Unpacket or _TestSearchHitBox, completed
/// by _ConvertHitBox and carried on the projectile to _GetExplosionTargets. _unitId, _hitted,
/// _hitBoxIndex and the position cross the network; _hitBox and _targetUnit are resolved on each
/// client.
/// </summary>
public class AimThrowTarget
{
  public AimThrowTarget() { }

  public int _unitId;
  /// <summary>
  /// Picks the space of _hitBoxLocalPos: a struck hitbox when true, the target player's bullet
  /// board when false.
  /// </summary>
  public bool _hitted;
  public int _hitBoxIndex;
  public Unit _targetUnit;
  public GameObject _hitBox;
  /// <summary>
  /// Holds hitbox-local coordinates on a hit. On a miss it holds the sent vector, and after _Fire
  /// it holds the landing point in the space of _hitBox.
  /// </summary>
  public Vector3 _hitBoxLocalPos = Vector3.zero;
}

public class SkillAction_AimThrow : SkillControllerBase
{
  [HideInInspector]
  public Thrower thrower;

  /// <summary>
  /// Aims, builds the bullet ray and supplies the owner car; _RunTest replaces it with testGun.
  /// </summary>
  private BulletGun _gun;

  /// <summary>
  /// Pooled prototype for each throw; the explosion size is read from the spawned projectile, not
  /// from this field.
  /// </summary>
  public SkillProjectile projectilePrefab;

  // 스킬 슬롯
  public MAFIA.SKILL_SE_SLOT_NUM SESlotNum01;
  public MAFIA.SKILL_SE_SLOT_NUM SESlotNum02;
  public MAFIA.SKILL_SE_SLOT_NUM SESlotNum03;

  /// <summary>
  /// Its id goes only into the first _SEIds entry, beside the SE id from SESlotNum01.
  /// </summary>
  public MAFIA.SKILL_DAMAGE_SLOT_NUM damageSlotNum;
  protected int _statusEffectId;
  protected int _damageId;

  /// <summary>
  /// Spawn point of each projectile and origin of the miss direction in _Fire.
  /// </summary>
  public Transform muzzleTransform;

  private Vector2 _hitBoard;

  /// <summary>
  /// Inspector values that _TestSearchHitBox copies into a target.
  /// </summary>
  public BulletGun testGun;
  public bool testHitted;
  public GameObject testHitBox;
  public Vector3 testHitLocalPos;
  public Vector2 testHitBoard;

  /// <summary>
  /// Objects whose SkillStateBase is started after each explosion.
  /// </summary>
  public GameObject[] runAfterObjects;
  #region protected

  /// <summary>
  /// One entry per SE or damage id, rebuilt by _SetIds and expanded once per hit unit in
  /// _GetSETarget.
  /// </summary>
  protected List<SkillFireData> _SEIds = new List<SkillFireData>();

  #endregion

  #region private

  /// <summary>
  /// Example: damage 0, SE01 7, SE02 0, SE03 9 gives two entries, {SE 7, damage 0} and {SE 9}, both
  /// with the current charge ratio. If damage and SE01 are both 0, no first entry is made even when
  /// a later slot is set.
  /// </summary>
  protected void _SetIds()
  {
    _SetPaketData();

    // Cleared first so ids from an earlier run do not leak into the next throw.
    _SEIds.Clear();

    int damageId = ( int )OwnerBehaviour.OwnerSkill.skillData.GetId( this.damageSlotNum );
    int SEId = ( int )OwnerBehaviour.OwnerSkill.skillData.GetId( this.SESlotNum01 );
    if ( SEId > 0 || damageId > 0 )
    {
      SkillFireData skillFireData = new SkillFireData();
      skillFireData.SEId = SEId;
      skillFireData.damageId = damageId;
      skillFireData.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
      _SEIds.Add( skillFireData );
    }

    SEId = ( int )OwnerBehaviour.OwnerSkill.skillData.GetId( this.SESlotNum02 );
    if ( SEId > 0 )
    {
      SkillFireData skillFireData = new SkillFireData();
      skillFireData.SEId = SEId;
      skillFireData.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
      _SEIds.Add( skillFireData );
    }

    SEId = ( int )OwnerBehaviour.OwnerSkill.skillData.GetId( this.SESlotNum03 );
    if ( SEId > 0 )
    {
      SkillFireData skillFireData = new SkillFireData();
      skillFireData.SEId = SEId;
      skillFireData.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
      _SEIds.Add( skillFireData );
    }
  }

  /// <summary>
  /// The throw is only aimed and relayed here; the projectile is spawned only in RecvPacket.
  /// </summary>
  protected override void _RunManual()
  {
    _SetIds();
    _SetGunMuzzle();
    _SearchHitBox();
  }

  protected override void _RunAuto()
  {
    _SetIds();
    _SetGunMuzzle();
    _SearchHitBox();
  }
  /// <summary>
  /// The receiving side makes no aim of its own and selects the ready state; the aim arrives
  /// through RecvPacket.
  /// </summary>
  protected override void _RunReceiver()
  {
    _SetIds();
    _SetGunMuzzle();
    SelectReadyState();
  }
  /// <summary>
  /// Skips the packet: the test target goes straight to _Fire.
  /// </summary>
  protected override void _RunTest()
  {
    _SetIds();
    _SetGunMuzzle();
    _Fire( _TestSearchHitBox() );
  }

  /// <summary>
  /// The muzzle is resolved only once; an assigned muzzleTransform skips the muzzle lookup, and _gun
  /// is looked up in either case.
  /// </summary>
  private void _SetGunMuzzle()
  {
    _gun = BattleObject.GetGun( OwnerBehaviour.OwnerObj ) as BulletGun;
    if ( muzzleTransform == null )
    {
      muzzleTransform = _gun.gunController.NowController.myGunAnimator.muzzle.transform;
    }
  }

  /// <summary>
  /// 터겟 히트박스를 찾습니다.
  /// </summary>
  private void _SearchHitBox()
  {
    // A new target per aim, so a later throw does not overwrite the data held by a projectile
    // still in flight.
    AimThrowTarget target = new AimThrowTarget();

    bool hitted = false;
    GameObject hitBox = null;
    Vector3 vec = Vector3.zero;
    Vector2 board = Vector3.zero;
    _gun.TestFireAim( ref target._targetUnit, ref hitted, ref hitBox, ref vec );

    // With no unit aimed at, the skill is cancelled and nothing is sent.
    if ( target._targetUnit == null )
    {
      CancleSkill();
      return;
    }

    target._unitId = target._targetUnit.unitBaseInfo.nUnitId;
    target._hitted = hitted;
    target._hitBox = hitBox;
    // The index is sent because the hitbox object cannot cross the network, and the point is made
    // relative to that hitbox so each client can place it on its own copy.
    if ( target._hitted )
    {
      HitBox hb = target._hitBox.GetComponent<HitBox>();
      target._hitBoxIndex = hb.index;
      target._hitBoxLocalPos = hitBox.transform.InverseTransformPoint( vec );
    }
    else
    {
      // On a miss the vector is sent unchanged; the receiver reads it in the bullet board's space.
      target._hitBoxLocalPos = vec;
    }
    _SendPacket( target );
  }

  /// <summary>
  /// Only the hit flag, hitbox and point are set; _unitId stays 0 and _targetUnit stays null.
  /// </summary>
  private AimThrowTarget _TestSearchHitBox()
  {
    _gun = testGun;

    var target = new AimThrowTarget()
    {
      _hitted = this.testHitted,
      _hitBox = this.testHitBox,
      _hitBoxLocalPos = this.testHitLocalPos
    };

    return target;
  }
  /// <summary>
  /// An index missing from health.hitBoxesDictionary leaves _hitBox unchanged, which is null for a
  /// target from _Unpacket, so _Fire spawns nothing and only ends the state.
  /// </summary>
  private void _ConvertHitBox( ref AimThrowTarget targetData )
  {
    Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit( targetData._unitId );
    HealthSystem health = unit.health;
    if ( targetData._hitted )
    {
      if ( health.hitBoxesDictionary.ContainsKey( targetData._hitBoxIndex ) )
      {
        HitBox hb = health.hitBoxesDictionary[targetData._hitBoxIndex];
        targetData._hitBox = hb.gameObject;
      }
      else
      {
      }
    }
    else
    {
      targetData._hitBox = unit.player.bulletBoard.gameObject;
    }
  }

  private void _Fire( AimThrowTarget targetData )
  {
    // Without a prefab, gun, gun owner, owner player or muzzle no projectile is spawned, but _End
    // still runs.
    if ( projectilePrefab != null && _gun != null && _gun.Owner != null && muzzleTransform != null && _gun.Owner.player != null )
    {
      Unit owner = _gun.Owner.player.GetCar();

      // Miss path: the gun's bullet ray is cast up to 100 units against Floor and Hitable, and its
      // hit point becomes the landing point; otherwise the point lies 30 units from the muzzle
      // toward the aim. Example: muzzle (2,0,0), aim (2,0,5), no ray hit: dir becomes (0,0,1),
      // then (0,0,30), then (2,0,30).
      if ( targetData._hitted == false && targetData._hitBox != null )
      {
        Vector3 dir = targetData._hitBox.transform.TransformPoint( targetData._hitBoxLocalPos ) - muzzleTransform.position;
        dir.Normalize();

        RaycastHit rayHit;
        Ray ray = _gun.CreateBulletRay();
        if ( Physics.Raycast( ray, out rayHit, 100.0f, PluginUtil.GetLayerMask( "Floor", "Hitable" ) ) )
        {
          dir = rayHit.point;
        }
        else
        {
          dir *= 30.0f;
          dir += muzzleTransform.position;
        }

        // The world landing point is stored in the bullet board's local space, and explosion
        // targeting then transforms it back through the bullet board.
        targetData._hitBoxLocalPos = targetData._hitBox.transform.InverseTransformPoint( dir );

        mfObjectPoolElement bullet = Singleton<mfObjectPoolManager>.Instance.Spawn( projectilePrefab.gameObject );
        if ( bullet != null )
        {
          SkillProjectile proj = bullet.GetComponent<SkillProjectile>();

          proj.endCallBack = _OnExplosion;
          // The target travels with the projectile so _OnExplosion gets this throw's data back
          // through its argument.
          proj.targetData = targetData;
          proj.Fire( owner.transform, muzzleTransform.position, null, dir );
          bullet.Despawn( 5.0f );
        }
      }
      else if ( targetData._hitBox != null )
      {
        mfObjectPoolElement bullet = Singleton<mfObjectPoolManager>.Instance.Spawn( projectilePrefab.gameObject );
        if ( bullet != null )
        {
          SkillProjectile proj = bullet.GetComponent<SkillProjectile>();
          proj.targetUnit = targetData._targetUnit;
          // Hit path: the stored local point is turned into world space on this client's hitbox,
          // and the hitbox transform is passed along with it.
          Vector3 target = targetData._hitBox.transform.TransformPoint( targetData._hitBoxLocalPos );

          proj.targetData = targetData;
          proj.Fire( owner.transform, muzzleTransform.position, targetData._hitBox.transform, target );
          proj.endCallBack = _OnExplosion;

          bullet.Despawn( 5.0f );
        }
      }
    }

    _End();
  }

  /// <summary>
  /// packetData.targets holds the exploded unit ids only while _SendSE and _RunAfterObjs run, and
  /// it is cleared before and after. When targeting returns null nothing is added and _SendSE
  /// returns, but the after-objects still start.
  /// </summary>
  protected virtual void _OnExplosion( SkillProjectile projectile )
  {
    Unit[] units = _GetExplosionTargets( projectile );

    packetData.targets.Clear();

    for ( int i = 0; units != null && i < units.Length; i++ )
    {
      SkillTargetInfo targetInfo = new SkillTargetInfo();
      targetInfo.unitId = units[i].unitBaseInfo.nUnitId;
      targetInfo.gunId = 0;
      packetData.targets.Add( targetInfo );
    }

    _SendSE( units );

    _RunAfterObjs();

    packetData.targets.Clear();

  }

  private void _End()
  {
    EndState();
  }

  private void _SendPacket( AimThrowTarget targetData )
  {
    SkillRelayDataInfos info = _CreatePacket( targetData );
    if ( info != null )
    {
      SendPacket( info );
    }
  }

  /// <summary>
  /// Order matters: _Unpacket builds the target from packetData.variables, _ConvertHitBox needs its
  /// _unitId to find the local unit, and _Fire needs the converted _hitBox.
  /// </summary>
  public override void RecvPacket( SkillRelayDataInfos data )
  {
    AimThrowTarget targetData = _Unpacket();
    _ConvertHitBox( ref targetData );

    _Fire( targetData );
  }

  /// <summary>
  /// Floats use the invariant culture, so 1.5 is written as "1.5" on every locale and _Unpacket
  /// parses it back the same way.
  /// </summary>
  private SkillRelayDataInfos _CreatePacket( AimThrowTarget targetData )
  {
    return SkillDataConvertor.CreateStringPacket(
      new List<SkillDataConvertor.StringSet>()
      {
        new SkillDataConvertor.StringSet( _AimThrow_unitId, targetData._unitId.ToString() ),
        new SkillDataConvertor.StringSet( _AimThrow_Hitted, targetData._hitted.ToString() ),
        new SkillDataConvertor.StringSet( _AimThrow_boxId, targetData._hitBoxIndex.ToString() ),
        new SkillDataConvertor.StringSet( _AimThrow_Hitpos_x, targetData._hitBoxLocalPos.x.ToString( CultureInfo.InvariantCulture ) ),
        new SkillDataConvertor.StringSet( _AimThrow_Hitpos_y, targetData._hitBoxLocalPos.y.ToString( CultureInfo.InvariantCulture ) ),
        new SkillDataConvertor.StringSet( _AimThrow_Hitpos_z, targetData._hitBoxLocalPos.z.ToString( CultureInfo.InvariantCulture ) ),
      }
      );
  }
  /// <summary>
  /// Convert.ToBoolean accepts the "True"/"False" text from bool.ToString; _hitBox stays null here
  /// and is filled by _ConvertHitBox.
  /// </summary>
  private AimThrowTarget _Unpacket()
  {
    AimThrowTarget targetData = new AimThrowTarget();

    targetData._unitId = System.Convert.ToInt32( packetData.variables[_AimThrow_unitId] );
    targetData._hitted = System.Convert.ToBoolean( packetData.variables[_AimThrow_Hitted] );
    targetData._hitBoxIndex = System.Convert.ToInt32( packetData.variables[_AimThrow_boxId] );
    targetData._hitBoxLocalPos.x = System.Convert.ToSingle( packetData.variables[_AimThrow_Hitpos_x], CultureInfo.InvariantCulture );
    targetData._hitBoxLocalPos.y = System.Convert.ToSingle( packetData.variables[_AimThrow_Hitpos_y], CultureInfo.InvariantCulture );
    targetData._hitBoxLocalPos.z = System.Convert.ToSingle( packetData.variables[_AimThrow_Hitpos_z], CultureInfo.InvariantCulture );

    targetData._targetUnit = Singleton<BattlePlayerManager>.Instance.GetUnit( targetData._unitId );

    return targetData;
  }

  /// <summary>
  /// Uses the projectile's own target and size, so throws that land near the same time explode at
  /// their own points.
  /// </summary>
  protected Unit[] _GetExplosionTargets( SkillProjectile projectile )
  {
    if ( projectile.targetData._hitBox == null || projectile.targetData._targetUnit == null )
    {
      MafiaDebug.Debug.LogError( " AimThrow  Cannot find HitBox!! " );
      return null;
    }

    Vector3 hitPos = projectile.targetData._hitBox.transform.TransformPoint( projectile.targetData._hitBoxLocalPos );
    float range = projectile.explosionSize;

    MAFIA.Player player = projectile.targetData._targetUnit.player;
    int playerId = player.playerInfo.playerData.player_id;

    // Radius is half of explosionSize: a size of 6 checks a radius of 3 around the hit point.
    Collider[] cols = Physics.OverlapSphere( hitPos, range * 0.5f );

    List<Unit> units = new List<Unit>();
    if ( cols != null )
    {
      for ( int i = 0; i < cols.Length; i++ )
      {
        HitBox hitbox = cols[i].GetComponent<HitBox>();

        // The first collider whose HitBox belongs to the target's player stops the scan, and that
        // player's whole unitList is returned, including units outside the sphere.
        if ( hitbox != null && hitbox.Owner.player.playerInfo.playerData.player_id == playerId )
        {
          units.AddRange( hitbox.Owner.player.unitList );
          break;
        }
      }
    }

    // With no match the array is empty rather than null, so _SendSE still sends a skill-fire
    // packet with no targets.
    return units.ToArray();
  }

  /// <summary>
  /// One SkillTarget per _SEIds entry for the unit; a player with 3 units and 2 entries yields 6
  /// targets.
  /// </summary>
  private List<MafiaPacket.SkillTarget> _GetSETarget( Unit unit )
  {
    List<SkillTarget> targets = new List<SkillTarget>();
    for ( int i = 0; i < _SEIds.Count; i++ )
    {
      MafiaPacket.SkillTarget target = new MafiaPacket.SkillTarget();
      target.player_id_ = unit.player.playerInfo.playerData.player_id;
      target.unit_id_ = unit.unitBaseInfo.nUnitId;
      target.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
      target.gun_id_ = 0;

      target.nDamageId_ = _SEIds[i].damageId;
      target.fDamage_Percent_ = _SEIds[i].damageRatio;
      target.nSeid_ = _SEIds[i].SEId;

      targets.Add( target );
    }

    return targets;
  }

  //============================================================================================================================================
  private void _SendSE( Unit[] targetUnits )
  {
    if ( targetUnits == null )
      return;

    // The sender is the owner object's unit; the gun id is set only when the owner object is a
    // gun, and stays 0 otherwise.
    Unit unit = BattleObject.GetUnit( OwnerBehaviour.OwnerObj );

    int gunId = 0;
    if ( OwnerBehaviour.OwnerObj.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN )
    {
      GunBase gun = BattleObject.GetGun( OwnerBehaviour.OwnerObj );
      if ( gun != null )
      {
        gunId = (int)gun.gunInfo.ID;
      }
    }

    SkillTargetInfos info = new SkillTargetInfos();
    info.SkillTarget_list = new List<SkillTarget>();
    for ( int i = 0; i < targetUnits.Length; i++ )
    {
      info.SkillTarget_list.AddRange( _GetSETarget( targetUnits[i] ) );
    }

    float skillDamageRatio = 1.0f;
    if ( packetData.variables.ContainsKey( SkillBehaviourPacketPlayer.skillFireDamageRatio ) )
    {
      skillDamageRatio = System.Convert.ToSingle( packetData.variables[SkillBehaviourPacketPlayer.skillFireDamageRatio] );
    }
    // Counts SkillTarget entries, not units.
    info.unit_count_ = info.SkillTarget_list.Count;

    Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSkillFire( unit.player.playerInfo.playerData.player_id, unit.unitBaseInfo.nUnitId, gunId, (int)OwnerBehaviour.OwnerSkill.skillData.skillId, 0, info );
  }

  //============================================================================================================================================
  protected void _RunAfterObjs()
  {
    if ( runAfterObjects != null )
    {
      for ( int i = 0; i < runAfterObjects.Length; i++ )
      {
        SkillStateBase stateBase = runAfterObjects[i].GetComponent<SkillStateBase>();
        if ( stateBase != null )
        {
          stateBase.OnStartState();
        }
      }
    }
  }
  #endregion


  /// <summary>
  /// Variable keys shared by _CreatePacket and _Unpacket; sender and receiver must use the same
  /// strings.
  /// </summary>
  static string _AimThrow_unitId = "AimThrow_unitId";
  static string _AimThrow_Hitted = "AimThrow_Hitted";
  static string _AimThrow_boxId = "AimThrow_boxId";
  static string _AimThrow_Hitpos_x = "AimThrow_Hitpos_x";
  static string _AimThrow_Hitpos_y = "AimThrow_Hitpos_y";
  static string _AimThrow_Hitpos_z = "AimThrow_Hitpos_z";
}
