/*
 * Runs an aimed projectile skill across clients. The aiming client asks the gun which unit, hitbox
 * and point it aims at, stores them in fields and relays them as string variables. Each receiver
 * rebuilds the hitbox from the unit id and index and launches a pooled projectile. The aim state
 * sits in instance fields shared by the aim, unpack, fire and explosion steps, so a later run
 * overwrites the values the explosion will read. When the projectile ends, the units of the
 * targeted player inside the blast get one skill-fire entry per SE or damage entry, and the
 * after-objects are started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MafiaPacket;
using Singleton;

public class SkillAction_AimFireStrayBullet : SkillControllerBase
{
  [HideInInspector]
  public Thrower thrower;

  /// <summary>
  /// Aims, builds the bullet ray and supplies the owner car; _SetGunMuzzle takes it from the owner
  /// object and _RunTest replaces it with testGun.
  /// </summary>
  private BulletGun _gun;

  /// <summary>
  /// Pooled prototype spawned for each shot; its explosionSize also sets the explosion sphere,
  /// whose radius is half that size.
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
  /// Spawn point of each projectile and origin of the miss direction in _FireFixedUpdateTime.
  /// </summary>
  public Transform muzzleTransform;


  // 히트 목표물.
  private int _unitId;
  /// <summary>
  /// Decides how the other aim fields are read: true means _hitBoxIndex names a hitbox of the
  /// target unit and _hitBoxLocalPos is in that hitbox's space; false means the position is read in
  /// the space of the target player's bullet board.
  /// </summary>
  private bool _hitted;
  private GameObject _hitBox;
  private int _hitBoxIndex;
  private Vector3 _hitBoxLocalPos;
  private Vector2 _hitBoard;

  /// <summary>
  /// Filled by TestFireAim when aiming and by _Unpacket when receiving; explosion targeting needs
  /// it to find the target's player.
  /// </summary>
  private Unit _targetUnit;


  /// <summary>
  /// Inspector values that _RunTest uses in place of a real aim.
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
  /// One entry per SE or damage id to apply, rebuilt by _SetIds and expanded once per hit unit in
  /// _GetSkillTarget.
  /// </summary>
  private List<SkillFireData> _SEIds = new List<SkillFireData>();

  #endregion

  #region private

  /// <summary>
  /// Example: damage slot id 12, SE01 0, SE02 5, SE03 0 gives two entries, {SE 0, damage 12} and
  /// {SE 5}, both with the current charge ratio. If damage and SE01 are both 0, no first entry is
  /// made even when SE02 or SE03 is set.
  /// </summary>
  protected void _SetIds()
  {
    _SetPaketData();

    // Cleared first so ids from an earlier run do not carry into the next target list.
    _SEIds.Clear();

    int damageId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(this.damageSlotNum);
    int SEId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(this.SESlotNum01);
    if(SEId > 0 || damageId > 0)
    {
      SkillFireData skillFireData = new SkillFireData();
      skillFireData.SEId = SEId;
      skillFireData.damageId = damageId;
      skillFireData.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
      _SEIds.Add(skillFireData);
    }

    SEId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(this.SESlotNum02);
    if(SEId > 0)
    {
      SkillFireData skillFireData = new SkillFireData();
      skillFireData.SEId = SEId;
      skillFireData.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
      _SEIds.Add(skillFireData);
    }

    SEId = (int)OwnerBehaviour.OwnerSkill.skillData.GetId(this.SESlotNum03);
    if(SEId > 0)
    {
      SkillFireData skillFireData = new SkillFireData();
      skillFireData.SEId = SEId;
      skillFireData.damageRatio = OwnerBehaviour.OwnerSkill.chargeAction.GetRatio();
      _SEIds.Add(skillFireData);
    }
  }

  /// <summary>
  /// The shot is only aimed and relayed here; the projectile is spawned only in RecvPacket.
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
  /// Skips the packet: the inspector test values replace the aim and the projectile is fired at
  /// once.
  /// </summary>
  protected override void _RunTest()
  {
    _SetIds();
    _SetGunMuzzle();
    _TestSearchHitBox();
    _Fire();
  }

  /// <summary>
  /// The gun is looked up on every run; the muzzle is resolved only once, and an assigned
  /// muzzleTransform is kept as it is.
  /// </summary>
  private void _SetGunMuzzle()
  {
    _gun = BattleObject.GetGun(OwnerBehaviour.OwnerObj) as BulletGun;
    if(muzzleTransform == null)
    {
      muzzleTransform = _gun.gunController.NowController.myGunAnimator.muzzle.transform;
    }
  }

  /// <summary>
  /// 터겟 히트박스를 찾습니다.
  /// </summary>
  private void _SearchHitBox()
  {
    _SearchHitBoxFixedUpdateTime();
  }
  IEnumerator _SearchHitBoxFixedUpdateTimeCoroutine()
  {
    yield return new WaitForFixedUpdate();
    _SearchHitBoxFixedUpdateTime();
  }
  private void _SearchHitBoxFixedUpdateTime()
  {
    bool hitted = false;
    GameObject hitBox = null;
    Vector3 vec = Vector3.zero;
    Vector2 board = Vector3.zero;
    // TestFireAim fills the target unit, hit flag, hitbox object and point through its ref
    // arguments.
    _gun.TestFireAim(ref _targetUnit, ref hitted, ref hitBox, ref vec);

    // With no unit aimed at, the skill is cancelled and no packet is sent.
    if(_targetUnit == null)
    {
      CancleSkill();
      return;
    }

    _unitId = _targetUnit.unitBaseInfo.nUnitId;
    _hitted = hitted;
    _hitBox = hitBox;
    // A GameObject cannot travel in the packet, so the hitbox index is sent and the point is
    // stored relative to that hitbox, letting each client place it on its own copy.
    if(_hitted)
    {
      HitBox hb = _hitBox.GetComponent<HitBox>();
      _hitBoxIndex = hb.index;
      _hitBoxLocalPos = hitBox.transform.InverseTransformPoint(vec);
    }
    else
    {
      // On a miss the vector is sent unchanged; the receiver reads it in the bullet board's local
      // space.
      _hitBoxLocalPos = vec;
    }
    _SendPacket();
  }

  private void _TestSearchHitBox()
  {
    _gun = testGun;
    _hitted = this.testHitted;
    _hitBox = this.testHitBox;
    _hitBoxLocalPos = this.testHitLocalPos;
  }
  /// <summary>
  /// Turns the received index back into this client's hitbox through the unit's health dictionary.
  /// An unknown index sets _hitBox to null, so no bullet is spawned and the state only ends.
  /// </summary>
  private void _ConvertHitBox()
  {
    Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(_unitId);
    HealthSystem health = unit.health;
    if(_hitted)
    {
      if(health.hitBoxesDictionary.ContainsKey(_hitBoxIndex))
      {
        HitBox hb = health.hitBoxesDictionary[_hitBoxIndex];
        _hitBox = hb.gameObject;
      }
      else
      {
        _hitBox = null;
      }
    }
    else
    {
      _hitBox = unit.player.bulletBoard.gameObject;
    }
  }

  private void _Fire()
  {
    _FireFixedUpdateTime();
  }
  IEnumerator _FireFixedUpdateTimeCoroutine()
  {
    yield return new WaitForFixedUpdate();
    _FireFixedUpdateTime();
  }
  /// <summary>
  /// Without a prefab, gun, gun owner, owner player or muzzle no bullet is spawned, but _End still
  /// runs, so the state finishes.
  /// </summary>
  private void _FireFixedUpdateTime()
  {
    if(projectilePrefab != null && _gun != null && _gun.Owner != null && muzzleTransform != null && _gun.Owner.player != null)
    {
      Unit owner = _gun.Owner.player.GetCar();

      // Miss path. The gun's bullet ray is cast up to 100 units against Floor and Hitable, and its
      // hit point becomes the landing point; otherwise the point lies 30 units from the muzzle
      // toward the aim. Example: muzzle (0,1,0), aim (0,1,10), no ray hit: dir becomes (0,0,1),
      // then (0,0,30), then (0,1,30).
      if(!_hitted && _hitBox != null)
      {
        Vector3 dir = _hitBox.transform.TransformPoint(_hitBoxLocalPos) - muzzleTransform.position;
        dir.Normalize();

        RaycastHit rayHit;
        Ray ray = _gun.CreateBulletRay();
        if(Physics.Raycast(ray, out rayHit, 100.0f, PluginUtil.GetLayerMask("Floor", "Hitable", string.Empty, string.Empty)))
        {
          dir = rayHit.point;
        }
        else
        {
          dir *= 30.0f;
          dir += muzzleTransform.position;
        }

        // Stores the landing point in _hitBox's space so _GetExplosionTargets, which transforms
        // back through _hitBox, centres the blast there.
        _hitBoxLocalPos = _hitBox.transform.InverseTransformPoint(dir);

        mfObjectPoolElement bullet = Singleton<mfObjectPoolManager>.Instance.Spawn(projectilePrefab.gameObject);
        if(bullet != null)
        {
          SkillProjectile proj = bullet.GetComponent<SkillProjectile>();
          proj.endCallBack = _OnExplosion;
          proj.Fire(owner.transform, muzzleTransform.position, null, dir);
          bullet.Despawn(5.0f);
        }
      }
      else if(_hitBox != null)
      {
        mfObjectPoolElement bullet = Singleton<mfObjectPoolManager>.Instance.Spawn(projectilePrefab.gameObject);
        if(bullet != null)
        {
          SkillProjectile proj = bullet.GetComponent<SkillProjectile>();
          proj.targetUnit = _targetUnit;
          // Hit path: the stored local point is turned back into world space on this client's
          // hitbox, and the hitbox transform is passed along with it.
          Vector3 target = _hitBox.transform.TransformPoint(_hitBoxLocalPos);

          proj.Fire(owner.transform, muzzleTransform.position, _hitBox.transform, target);
          proj.endCallBack = _OnExplosion;

          bullet.Despawn(5.0f);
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
  protected virtual void _OnExplosion(SkillProjectile projectile)
  {
    Unit[] units = _GetExplosionTargets();

    packetData.targets.Clear();

    for(int i = 0; units != null && i < units.Length; i++)
    {
      SkillTargetInfo targetInfo = new SkillTargetInfo();
      targetInfo.unitId = units[i].unitBaseInfo.nUnitId;
      targetInfo.gunId = 0;
      packetData.targets.Add(targetInfo);
    }

    _SendSE(units);

    _RunAfterObjs();

    packetData.targets.Clear();

  }

  private void _End()
  {
    EndState();
  }

  private void _SendPacket()
  {
    SkillRelayDataInfos info = _CreatePacket();
    if(info != null)
    {
      SendPacket(info);
    }
  }

  /// <summary>
  /// Order matters: _Unpacket fills the ids and point, _ConvertHitBox needs _unitId to find the
  /// local unit, and _Fire needs the converted _hitBox. Values are read from packetData.variables,
  /// not from the argument.
  /// </summary>
  public override void RecvPacket(SkillRelayDataInfos data)
  {
    _Unpacket();
    _ConvertHitBox();
    _Fire();
  }

  /// <summary>
  /// Floats use the invariant culture, so 1.5 is written as "1.5" on every locale and _Unpacket
  /// parses it back the same way.
  /// </summary>
  private SkillRelayDataInfos _CreatePacket()
  {
    return SkillDataConvertor.CreateStringPacket(
      new List<SkillDataConvertor.StringSet>()
      {
        new SkillDataConvertor.StringSet(_AimThrow_unitId, _unitId.ToString()),
        new SkillDataConvertor.StringSet(_AimThrow_Hitted, _hitted.ToString()),
        new SkillDataConvertor.StringSet(_AimThrow_boxId, _hitBoxIndex.ToString()),
        new SkillDataConvertor.StringSet(_AimThrow_Hitpos_x, _hitBoxLocalPos.x.ToString(System.Globalization.CultureInfo.InvariantCulture)),
        new SkillDataConvertor.StringSet(_AimThrow_Hitpos_y, _hitBoxLocalPos.y.ToString(System.Globalization.CultureInfo.InvariantCulture)),
        new SkillDataConvertor.StringSet(_AimThrow_Hitpos_z, _hitBoxLocalPos.z.ToString(System.Globalization.CultureInfo.InvariantCulture)),
      }
      );
  }
  /// <summary>
  /// Convert.ToBoolean accepts the "True"/"False" text written by bool.ToString; _targetUnit is
  /// then looked up on this client from the id.
  /// </summary>
  private void _Unpacket()
  {
    _unitId = System.Convert.ToInt32(packetData.variables[_AimThrow_unitId]);
    _hitted = System.Convert.ToBoolean(packetData.variables[_AimThrow_Hitted]);
    _hitBoxIndex = System.Convert.ToInt32(packetData.variables[_AimThrow_boxId]);
    _hitBoxLocalPos.x = System.Convert.ToSingle(packetData.variables[_AimThrow_Hitpos_x], System.Globalization.CultureInfo.InvariantCulture);
    _hitBoxLocalPos.y = System.Convert.ToSingle(packetData.variables[_AimThrow_Hitpos_y], System.Globalization.CultureInfo.InvariantCulture);
    _hitBoxLocalPos.z = System.Convert.ToSingle(packetData.variables[_AimThrow_Hitpos_z], System.Globalization.CultureInfo.InvariantCulture);

    _targetUnit = Singleton<BattlePlayerManager>.Instance.GetUnit(_unitId);
  }

  /// <summary>
  /// Reads the shared aim fields rather than the projectile, so it uses whatever the latest shot
  /// stored.
  /// </summary>
  protected Unit[] _GetExplosionTargets()
  {
    if(_hitBox == null || _targetUnit == null)
    {
      MafiaDebug.Debug.LogError(" AimThrow  Cannot find HitBox!! ");
      return null;
    }

    Vector3 hitPos = _hitBox.transform.TransformPoint(_hitBoxLocalPos);
    float range = projectilePrefab.explosionSize;

    MAFIA.Player player = _targetUnit.player;
    int playerId = player.playerInfo.playerData.player_id;

    // Radius is half of explosionSize: a size of 4 checks a radius of 2 around the hit point.
    Collider[] cols = Physics.OverlapSphere(hitPos, range*0.5f);

    List<Unit> units = new List<Unit>();
    if(cols != null)
    {
      for(int i = 0; i < cols.Length; i++)
      {
        HitBox hitbox = cols[i].GetComponent<HitBox>();

        // Only hitboxes owned by the target unit's player count, and a unit with several hitboxes
        // in range is added once, matched by nUnitId.
        if(hitbox != null && hitbox.Owner.player.playerInfo.playerData.player_id == playerId)
        {
          if((units.Count > 0 && units.Exists(p => p.unitBaseInfo.nUnitId == hitbox.Owner.unitBaseInfo.nUnitId)) == false)
          {
            units.Add(hitbox.Owner);
          }
        }
      }
    }

    // With no match the array is empty rather than null, so _SendSE still sends a skill-fire
    // packet with no targets.
    return units.ToArray();
  }

  /// <summary>
  /// Builds one SkillTarget per _SEIds entry for the unit, each with that entry's damage id, ratio
  /// and SE id; 2 units with 2 entries give 4 targets.
  /// </summary>
  List<MafiaPacket.SkillTarget> _GetSkillTarget(Unit unit)
  {
    List<SkillTarget> targets = new List<SkillTarget>();
    for(int i = 0; i < _SEIds.Count; i++)
    {
      MafiaPacket.SkillTarget target = new MafiaPacket.SkillTarget();
      target.player_id_ = unit.player.playerInfo.playerData.player_id;
      target.unit_id_ = unit.unitBaseInfo.nUnitId;
      target.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
      target.gun_id_ = 0;

      target.nDamageId_ = _SEIds[i].damageId;
      target.fDamage_Percent_ = _SEIds[i].damageRatio;
      target.nSeid_ = _SEIds[i].SEId;

      targets.Add(target);
    }

    return targets;
  }

  //============================================================================================================================================
  private void _SendSE(Unit[] targetUnits)
  {
    if(targetUnits == null)
      return;

    // The sender is the owner object's unit; a gun id is filled in only when the owner object is a
    // gun, and stays 0 otherwise.
    Unit unit = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);

    int gunId = 0;
    if(OwnerBehaviour.OwnerObj.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN)
    {
      GunBase gun = BattleObject.GetGun(OwnerBehaviour.OwnerObj);
      if(gun != null)
      {
        gunId = (int)gun.gunInfo.ID;
      }
    }

    SkillTargetInfos info = new SkillTargetInfos();
    info.SkillTarget_list = new List<SkillTarget>();
    for(int i = 0; i < targetUnits.Length; i++)
    {
      info.SkillTarget_list.AddRange(_GetSkillTarget(targetUnits[i]));
    }

    float skillDamageRatio = 1.0f;
    if(packetData.variables.ContainsKey(SkillBehaviourPacketPlayer.skillFireDamageRatio))
    {
      skillDamageRatio = System.Convert.ToSingle(packetData.variables[SkillBehaviourPacketPlayer.skillFireDamageRatio]);
    }
    // Counts SkillTarget entries, not units: 3 units with 2 entries each give 6.
    info.unit_count_ = info.SkillTarget_list.Count;

    Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSkillFire(unit.player.playerInfo.playerData.player_id, unit.unitBaseInfo.nUnitId, gunId, (int)OwnerBehaviour.OwnerSkill.skillData.skillId, 0, info);
  }

  //============================================================================================================================================
  protected void _RunAfterObjs()
  {
    if(runAfterObjects != null)
    {
      for(int i = 0; i < runAfterObjects.Length; i++)
      {
        SkillStateBase stateBase = runAfterObjects[i].GetComponent<SkillStateBase>();
        if(stateBase != null)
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
