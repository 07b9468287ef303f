/*
 * Car unit built on Unit. Awake finds the rigidbody and makes a centre target if needed; Init
 * finds the Body transform, adds headlight controllers to lens flares and fetches the car audio.
 * Targeting returns the core hit box or the car model. On death the car explodes: helper colliders
 * are switched off and the rest turn solid. Ragdolls and the explosion rigidbody are pushed from a
 * point under the car using the runner's velocity, and Deactivate undoes this through
 * ResetExplosion.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UnitCar : Unit
{
	#region MafiaBase
	public GameObject MafiaBaseCarPrefab;
	private MafiaCarBase baseCar;
	public MafiaCarBase BaseCar
	{
		// Instantiated under this transform on first access and reused while the reference is set.
		get
		{
			if(baseCar == null)
			{
				GameObject tmpBase = GameObject.Instantiate(MafiaBaseCarPrefab);
				tmpBase.transform.parent = transform;
				baseCar = tmpBase.GetComponent<MafiaCarBase>();
			}

			return baseCar;
		}
	}


	#endregion


	#region CarBase Abstract Method
	protected override void Awake()
	{
		base.Awake ();

		bodyRigidbody = GetComponentInChildren<Rigidbody>();
		// The created target object is placed 0.3 units above the model, or above the root if no
		// model is set, and is used as centerTarget.
		if (centerTarget == null)
		{
			GameObject target = new GameObject();
			target.transform.parent = transform;
			centerTarget = target.transform;

			if (carModel != null)
			{
				Vector3 targetCenterPosition = carModel.position;
				targetCenterPosition.y += 0.3f;
				target.transform.position = targetCenterPosition;
			}
			else
			{
				Vector3 targetCenterPosition = transform.position;
				targetCenterPosition.y += 0.3f;
				target.transform.position = targetCenterPosition;
			}
		}
	}

	public override void SetInfo(cUnitBaseInfo info)
	{
		base.SetInfo(info);
	}
	#endregion


	public override void OnStart()
	{
		base.OnStart();
	}
	public override void OnStartBattle()
	{
		base.OnStartBattle();
	}
	public override void OnEndBattle()
	{
		base.OnEndBattle();
	}
	public override Transform GetTargetCoreTranform()
	{
		// Falls back to the Body transform found in Init when health has no core hit box.
		HitBox coreHitBox = health.GetCoreHitBox();
		if (coreHitBox != null)
			return coreHitBox.transform;

		return body;
	}
	public override Transform GetTargetTranform(MAFIA.UNIT_TRANSFORM_TYPE type)
	{
		Transform targetTransform = null;
		// Types other than core and body return null.
		switch(type)
		{
			case MAFIA.UNIT_TRANSFORM_TYPE.UNIT_CORE:
				targetTransform = GetTargetCoreTranform();
				break;
			case MAFIA.UNIT_TRANSFORM_TYPE.UNIT_BODY:
				targetTransform = carModel;
				break;
		}
		return targetTransform;
	}

	public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType()
	{
		return MAFIA.BATTLE_OBJECT_TYPE.CAR;
	}

    //Tire
    protected List<TireEffect> tires = new List<TireEffect>();
    protected List<TireEffect> tires_front = new List<TireEffect>();
    protected List<TireEffect> tires_back = new List<TireEffect>();

    //Headlight
    protected List<HeadlightController> headlightList = new List<HeadlightController>();

    public override void Init()
    {
        base.Init();
        body = PluginUtil.FindRecursive(transform, "Body");

        //Headlight Control
		LensFlare[] lensFlare = GetComponentsInChildren<LensFlare>();
		for (int i = 0; i < lensFlare.Length; i++)
		{
			HeadlightController controller = null;
			controller = lensFlare[i].gameObject.GetComponent<HeadlightController>();
			// Only controllers added here go into headlightList; lens flares that already carried
			// one are left out.
			if(controller == null)
			{
				controller = lensFlare[i].gameObject.AddComponent<HeadlightController>();
				headlightList.Add(controller);
			}
		}

		for (int i = 0; i < bufferBodyAngle.Length; i++)
			bufferBodyAngle[i] = new Vector2();

		carAudio = gameObject.GetComponent<MafiaCarAudio>();
	}



	public UnitCar.CarType carType;
	public Tracker tracker;

	public Transform centerTarget;
	public Transform carModel;
	public Transform body;
	public Rigidbody bodyRigidbody;

	protected Vector2[] bufferBodyAngle = new Vector2[5];
	protected Vector2 minBodyAngle = new Vector2(-2f, -4f);
	protected Vector2 maxBodyAngle = new Vector2(0.2f, 4f);
	protected Vector2 bodyAngleFactor = new Vector2(1.5f, 1.25f);
	protected Vector3 preVelocity = Vector3.zero;

	protected List<HitBox> hitBoxes = new List<HitBox>();

	private MafiaCarAudio carAudio;

	public MAFIA.MATERIAL_TYPE groundMaterial;

	public virtual void StartPartsPhysics(GameObject g) { }

	protected Collider[] colliders;
	protected RagdollCharacter[] ragdollShooters;
	protected float wheelRotation;


	public void SetCulling(bool controlledUnit)
	{
		TurnOffIfItIsTooCloseToCamera[] tooCloseCulling = GetComponentsInChildren<TurnOffIfItIsTooCloseToCamera>();
		for (int i = 0; i < tooCloseCulling.Length; i++)
		{
			// Each culling component also gets its renderer switched back on, whatever its state
			// was before.
			tooCloseCulling[i].SetControlletUnit = controlledUnit;
			tooCloseCulling[i].GetComponent<Renderer>().enabled = true;
		}
	}



	public override void Update()
	{
		base.Update();
	}
	/// <summary>
	/// Empty overrides: neither this nor Die below calls the base version, so that base logic does
	/// not run for cars.
	/// </summary>
	public override void FixedUpdate()
	{
	}
	public override void Die()
	{
	}

	public override void OnDie()
	{
		// Explodes and silences the car before the base death handling runs.
		Explosion();
		SoundOff();

        base.OnDie();
    }
	public override void Disable()
	{
		SoundOff();
		base.Disable();
	}
	public void SoundOff()
	{
		if(carAudio != null)
		{
			carAudio.SoundOff(2);
		}
	}

	public virtual void Explosion()
	{
		Vector3 dieVelocity = Vector3.zero;

		// Velocity stays zero when there is no tracker or runner, so the parts are then pushed
		// only by the blast.
		if (tracker != null && tracker.runner != null)
			dieVelocity = tracker.runner.velocity;


		// The blast centre is 3 units below the car with up to 1 unit of random horizontal offset,
		// so the blast comes from underneath.
		Vector3 explosionPosition = transform.position;
		explosionPosition.y -= 3;
		explosionPosition.x += UnityEngine.Random.Range(-1f, 1f);
		explosionPosition.z += UnityEngine.Random.Range(-1f, 1f);

		ForceMode forceMode = ForceMode.Impulse;

		// Cached so ResetExplosion can reactivate the objects switched off here; this lookup skips
		// inactive children.
		colliders = GetComponentsInChildren<Collider>();
		for (int i = 0; i < colliders.Length; ++i)
		{
			// BulletBoard and Ignore Raycast colliders are made triggers and their objects
			// deactivated. Every other collider becomes solid so the parts can collide.
			if (colliders[i].gameObject.layer == LayerMask.NameToLayer("BulletBoard") || colliders[i].gameObject.layer == LayerMask.NameToLayer("Ignore Raycast"))
			{
				colliders[i].isTrigger = true;
				colliders[i].gameObject.SetActive(false);
			}
			else
				colliders[i].isTrigger = false;
		}


		ragdollShooters = GetComponentsInChildren<RagdollCharacter>();
		for (int i = 0; i < ragdollShooters.Length; ++i)
		{
			// Ragdolls get the blast force times explosionRagdollForceRation and 1.5 times the car
			// velocity. With the defaults the force is 40 × 1.5 = 60.
			ragdollShooters[i].Expolsion(explosionForce * explosionRagdollForceRation, explosionPosition, explosionForceRadius, dieVelocity * 1.5f, 1, forceMode);
		}
		if (explosionRigidBody != null)
		{
			explosionRigidBody.Expolsion(true, explosionForce, explosionPosition, explosionForceRadius, dieVelocity, 1, forceMode);
		}
	}

	public virtual void ResetExplosion()
	{
		// Objects deactivated by Explosion are reactivated first, because the fresh lookup below
		// only finds colliders on active objects.
		if (colliders != null)
		{
			for (int i = 0; i < colliders.Length; ++i)
			{
				if (colliders[i] != null && (colliders[i].gameObject.layer == LayerMask.NameToLayer("BulletBoard") || colliders[i].gameObject.layer == LayerMask.NameToLayer("Ignore Raycast")))
					colliders[i].gameObject.SetActive(true);
			}
		}
		colliders = GetComponentsInChildren<Collider>();
		for (int i = 0; i < colliders.Length; ++i)
		{
			// Every collider returns to being a trigger, including those that were solid during
			// the explosion.
			colliders[i].isTrigger = true;
		}

		if (explosionRigidBody != null)
		{
			explosionRigidBody.SetActivate(true, false);
		}

		// Does nothing before the first Explosion, as the ragdoll list is only filled there.
		if (ragdollShooters != null)
		{
			for (int i = 0; ragdollShooters != null && i < ragdollShooters.Length; ++i)
				ragdollShooters[i].SetActivateRagdoll(false);
		}
	}

	public enum CarType
	{
		Normal = 0,
		Sidecar = 1,
		Motocycle = 2,
	}

	public float explosionForce = 40;
	public float explosionForceRadius = 5;
	public float explosionRagdollForceRation = 1.5f;
	public ExplosionRigidBody explosionRigidBody;


	public override void Deactivate()
	{
		ResetExplosion();

	}

}
