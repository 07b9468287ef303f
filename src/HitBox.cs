/*
 * Damageable piece of a unit, such as a car part or a character collider, with its own durability
 * and physical reactions to hits. OnDamage and OnSplashDamage lower currentHP. After a direct hit,
 * _UpdateHP spawns the dead effect when HP crosses from positive to zero. Hits and pinpoint ratios
 * for car parts are delegated to the owning MafiaCar. When a duel loads, the box makes sure object
 * pools exist for the gun-fire particles that match its material.
 */
using UnityEngine;
using System.Collections;
using MafiaPacket;
using Singleton;

public class HitBox : MonoBehaviour {

	/// <summary>
	/// Sent as a byte in GetPinPointInfo, so only values 0–255 keep their value.
	/// </summary>
	public int index;

	// HIT BOX는 내구도를 HP로 가지고 있다.
	// 0이 되면 파괴되며 무용지물
	public float maxHP;
	public float currentHP;
	/// <summary>
	/// oldHP stays 0 until the first _UpdateHP, so a first hit never triggers the dead effect; only
	/// later drops from positive HP to zero do.
	/// </summary>
	float oldHP;

	public MAFIA.MATERIAL_TYPE materialType = MAFIA.MATERIAL_TYPE.DEFAULT;

	/// <summary>
	/// Example: 20 damage with ratio 1.5 removes 30 HP in OnDamage; OnSplashDamage ignores ratio.
	/// </summary>
	public float ratio = 1.0f;		// hp 리미터에 관한 계수(자동차 기준 10%인 HitBox는 10배 만큼의 HP를 더 가진다.)

	public GameObject deadEff;

	// 만일 HP기반의 히트 박스라면 HealthSystem에 의해 관리됨.
	public HealthSystem health;

	public DefenseTypeEnum defenseType;

	// Custom data
	public MafiaCar car;

	public Unit Owner;

	Vector3 reservedForce = Vector3.zero;
	int reactionStep = 0;					// 모든 행동(공격)에 대한 결과는 단계화 된다(차량)
	/// <summary>
	/// While reactionStep is 0, splash damage floors a bumper at 25% of maxHP (0.5 × 0.5) and a
	/// trunk or bonnet at 17.5% (0.7 × 0.25).
	/// </summary>
	const float BUMPER_NEXT_STEP_HP = 0.5f;
	const float TRUNK_BONNET_NEXT_STEP_HP = 0.7f;

	/// <summary>
	/// Subscribed only while enabled, so a disabled box gets no duel event and leaves no handler on
	/// the static event.
	/// </summary>
	void OnEnable()
	{
		RadioStation.OnDuelLoaded += OnDuelStart;
	}

	void OnDisable()
	{
		RadioStation.OnDuelLoaded -= OnDuelStart;
	}

	void Start () 
	{
		currentHP = maxHP;

		rigidbody = GetComponent<Rigidbody>(); // cache body

		reactionStep = 0;

		// material이 없을 시 default material
		MaterialType material = GetComponent<MaterialType>();
		// Without a MaterialType component the serialized default is kept.
		if (material != null)
            materialType = material.materialType;
	}

	void OnDuelStart()
	{
		// tmp Particle table
		var particleTable = Singleton<BattleParticleManager>.Instance.Get(MAFIA.EFFECT_ACTION_TYPE.FIRE_GUN, materialType);
		// Each matching particle prefab gets a pool of 15 the first time; prefabs already pooled
		// are skipped, so boxes sharing a material create one pool.
		if (particleTable == null || particleTable.objs == null) return;
		for (int k = 0; k < particleTable.objs.Count; k++)
		{
			GameObject particleEff = particleTable.objs[k].particle;
			if (((null != particleEff) && Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(particleEff) == false))
			{
				ObjectPoolData objPool = new ObjectPoolData();
				objPool.initSize = 15;
				Singleton<mfObjectPoolManager>.Instance.CreatePool(particleEff, objPool);
			}
		}
	}

	/// <summary>
	/// Walks upward and stops at the first HitBox, so a renderer under a nested HitBox belongs to
	/// that inner box; with none above, the result is false.
	/// </summary>
	bool IsMyRenderer(Renderer r)
	{
		for (var t = r.transform; t; t = t.parent)
		{
			HitBox hitBox = t.GetComponent<HitBox>();
			if (hitBox != null)
				return hitBox == this;
		}
		return false;
	}

	public void OnHitted(RaycastHit h, MAFIA.EFFECT_ACTION_TYPE actionType, float pinpointDamageRatio = 1.0f)
	{
		if (car)
		{
			car.CarPartHitted(this, h.point, pinpointDamageRatio);
		}
	}

	public float GetPinpointDamageRatio(Ray r, RaycastHit h)
	{
		// Pinpoint scaling applies only to car-owned boxes that have a HealthSystem; anything else
		// takes 1.0.
		if (health && health.OwnerUnit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.CAR && car != null)
			return car.GetPinpointDamageRatio(r, h, this);
		else
			return 1.0f;
	}

	public void OnDamage(float damage, Vector3 force, Vector3 hitPos)
	{
		// 0이하는 무시
		if (damage <= 0.0f)
			return;

		// hp시스템에서는 데미지를 감소시킨다.
		if (maxHP > 0) {
			// Damage is scaled by ratio and clamped at zero; a box with maxHP 0 or less loses no
			// HP but can still be pushed.
			currentHP = Mathf.Max(0f, currentHP - damage * ratio);

			// 데미지 스프라이트를 표시한다.
			if (stateParts != null)
				stateParts.Damage(damage, maxHP);
		}


		// 대상에 따른 물리 변화를 가한다
		if (rigidbody && force != Vector3.zero && currentHP > 0f) {
			// force를 먹이면 붙어있는 Joint로부터 분리되어 날라가게 된다. 주의!!
			rigidbody.AddForceAtPosition (force, hitPos, ForceMode.Impulse);
		}

		_UpdateHP();
	}

	/// <summary>
	/// Skips inactive boxes and boxes without HP, ignores ratio, and does not call _UpdateHP.
	/// </summary>
	public void OnSplashDamage(float damage)
	{
		if (!isActiveAndEnabled) return;

		// 0이하는 무시
		if (damage <= 0.0f)
			return;

		// hp시스템에서는 데미지를 감소시킨다.
		{
			if (maxHP <= 0)
				return;

			currentHP = Mathf.Max(0f, currentHP - damage);

			// Example: a bumper with maxHP 100 at step 0 that takes 90 splash would drop to 10,
			// but is raised back to 25.
			switch (name)
			{
				case "Bumper_B":
				case "Bumper_F":
					if (reactionStep == 0)
						currentHP = Mathf.Max(maxHP * BUMPER_NEXT_STEP_HP * 0.5f, currentHP); 
					break;

				case "Trunk":
				case "Bonnet":
					if (reactionStep == 0)
						currentHP = Mathf.Max(maxHP * TRUNK_BONNET_NEXT_STEP_HP * 0.25f, currentHP);
					break;
			}
		}
	}

	/// <summary>
	/// The ratio itself is used as damage with no force, then the part is launched upward with
	/// 15–20 times the ratio.
	/// </summary>
	void AddForceToPartByGrenadeBoom(float damageRatio)
	{
		float damage = damageRatio;
		
        OnDamage(damage,
            Vector3.zero,
            Vector3.zero);

        // 파편을 튀게 만든다.
        if (rigidbody)
        {
			AddForceToPart(UnityEngine.Random.Range(15.0f, 20.0f) * damageRatio, false);
		}
	}

	void AddForceToPart(float force, bool broken)
	{
		// HitBox가 파괴될 상황일 시, 해당 hitbox는 unit의 히트리스트에서 삭제한다.
		Owner.health.hitBoxes.Remove(this);

        if (rigidbody == null)
            rigidbody = GetComponent<Rigidbody>();

		// 붙어있던것을 강제로 떨어지게 한 후 티오프 상태로 만든다.
		if (broken)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.drag = 0.2f;
			rigidbody.angularDrag = 0.1f;

			Collider col = GetComponent<Collider>();
			if (col != null)
				col.isTrigger = false;
		}

		if (force != 0.0f) {
			// A reserved force is only raised to the larger of its size and half the new force,
			// pointing straight up; a broken part with nothing reserved gets the full upward force
			// and turns kinematic.
			if (reservedForce != Vector3.zero) {
				reservedForce = ( Vector3.up * Mathf.Max(reservedForce.magnitude, force * 0.5f) );
			} else if (broken) {
				reservedForce = ( Vector3.up * force );
				rigidbody.isKinematic = true;
				reservedCounter = 0;
			} else {
				// Loose, unbroken car parts also spin, biased toward the car's right side.
				if (car)
				{
					Vector3 randVec = UnityEngine.Random.onUnitSphere;
					randVec += car.transform.right * UnityEngine.Random.Range(2.5f, 4.5f);
					randVec.Normalize();

					rigidbody.AddTorque(randVec * UnityEngine.Random.Range(35f, 50f), ForceMode.Impulse);
				}

				rigidbody.AddForce( Vector3.up * force, ForceMode.Impulse );
			}
		}
	}
	int reservedCounter = 0;
	[SerializeField] const float AUTO_DESTORY_TIME = 5f;

	Rigidbody rigidbody;

	[HideInInspector] public StateParts stateParts;
	/// <summary>
	/// Deactivates obj after the delay rather than destroying it.
	/// </summary>
	void _Despawn (GameObject obj, float seconds) {
		StartCoroutine (DoDespawnAfterSeconds (obj, seconds));
	}
	IEnumerator DoDespawnAfterSeconds(GameObject obj, float seconds) {
		yield return new WaitForSeconds (seconds);
		obj.SetActive (false);
	}

	void _UpdateHP()
	{
		if (oldHP > 0f && currentHP <= 0f)
		{
			// 터지는 이펙트
			if (deadEff != null)
			{
				GameObject explosion = GameObject.Instantiate(deadEff, transform.position, 
					Quaternion.identity) as GameObject;
				
				// Unparented so it does not move with the part's hierarchy; PositionFollow targets
				// this transform instead.
				explosion.transform.parent = null;

				PositionFollow follow = explosion.AddComponent<PositionFollow>();
				follow.target = transform;
				follow.damping = 0f;
			}
		}
		
		oldHP = currentHP;
	}

	public VSHitBoxInfo GetPinPointInfo() {
		// Reports maxHP, not current HP.
		return new VSHitBoxInfo(){ m_hp = maxHP, m_index = (byte)index, m_ratio = ratio };
	}
}
