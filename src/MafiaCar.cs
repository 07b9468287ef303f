/*
 * Drives a battle car's visuals and damage response. Init gathers child colliders into hit boxes,
 * state parts, pinpoints, tires and four hidden boom effects, and Start then sets hit box HP,
 * freezes part rigidbodies and, only for the local player's car, loads the engine sound. Each
 * frame, Update toggles tire drift effects and steers and spins the wheels from the tracker's
 * runner; a spin past the flick-flack angle hands control to Explosion instead. DamagedCar steps
 * through three malfunction levels using thresholds that SetHPGauge stores, so SetHPGauge must run
 * before any damage arrives. OnDie runs the death cleanup in EndFlickFlack, either directly or
 * after an animator callback.
 */
using UnityEngine;

using System.Collections.Generic;

using MafiaDebug;
using MAFIA;
using MafiaPacket;

public class MafiaCar : UnitCar
{
	/// <summary>
	/// Cast from the info passed to SetInfo; Init reads its maxHP, SetHPGauge its malfunction
	/// points and _InitSound its sound index.
	/// </summary>
	public cCarInfo		carInfo;

	/// <summary>
	/// Main driver of the tracker's player, cached in Start; _WheelUpdate passes it the tire angle
	/// when it is set.
	/// </summary>
	private Driver playerDriver;
	/// <summary>
	/// Found by the child name "Pinpoint_F" in Init, which also starts its vibration; Explosion
	/// ends it.
	/// </summary>
	public CarPinpoint pinpoint_front;
	public CarPinpoint pinpoint_back;

	/// <summary>
	/// Material that ChangeMaterialNotResearched puts into every material slot of every child
	/// renderer.
	/// </summary>
	public Material notResearchedMaterial;

	/// <summary>
	/// Filled from carInfo.stat in SetInfo; reaching the first damage level lowers its
	/// add_mobility.
	/// </summary>
	public CarBaseStat carStat = new CarBaseStat();

	public MafiaTriggerEvent.TriggerEventActivator triggerEventActivator;

	// 차량이 폭발하면 차 불타는 이펙트 불러오는데 쓰임
	public GameObject carFirePivot;
	public GameObject flameEffect;
	/// <summary>
	/// Copy of flameEffect created under carFirePivot on reaching Damaged3; DamagedCar shows it
	/// only while hp is at or below zero, and EndFlickFlack hides it.
	/// </summary>
	GameObject _flameEffect;

	/// <summary>
	/// Filled in Init with every child StateParts; the list is only appended, so a second Init
	/// would list each part twice.
	/// </summary>
	public List<StateParts> partsList = new List<StateParts>();

	/// <summary>
	/// Limit in degrees on front tire steering in _WheelUpdate, also passed to the driver.
	/// </summary>
	public float maxWheelAngle = 35;

	public GameObject shadowProjector;

	public MafiaCarAnimator carAnimator;

	/// <summary>
	/// Makes Update reset the body's local transform once, on its first frame that has a tracker.
	/// </summary>
	bool firstFrame = true;

	/// <summary>
	/// Animator hash of the TrigShaking parameter, computed in Awake.
	/// </summary>
	protected int _trigShake;

	/// <summary>
	/// Highest malfunction level reached; DamagedCar only raises it, because each branch requires
	/// the current level to be below the one it sets.
	/// </summary>
	private DamagedLevel _curDamageLevel = DamagedLevel.NonDamaged;
	public DamagedLevel StateCarDamage {
		get {
			return _curDamageLevel;
		}
		set {
			_curDamageLevel = value;
		}
	}

	/// <summary>
	/// HP thresholds appended by SetHPGauge in the order MalfunctionPoint1, MalfunctionPoint2, then
	/// 0, and read by DamagedCar as indices 0, 1 and 2; DamagedCar needs them filled first.
	/// </summary>
	List<float> _damageLevels = new List<float>();
	float oldHP = -1.0f;

	//차량 파괴시 출력 효과
	GameObject crash1BoomEffect;
	/// <summary>
	/// The three crash effects are hidden copies of BaseCar's prefabs made in Init; DamagedCar
	/// detaches the one for the level reached and makes it follow carModel.
	/// </summary>
	GameObject crash2BoomEffect;
	GameObject crash3BoomEffect;
	/// <summary>
	/// Hidden copy of the end boom prefab, detached and shown by Explosion.
	/// </summary>
	GameObject endBoomEffect;

	// 움직이는 차량 바스라지는 이펙트와 튕겨 나오는 파츠 사운드 시간이 똑같음.
	private const float autoDestoryTime = 10.0f;

	/// <summary>
	/// Every child collider, collected in Init; ChangeLayer later sets the trigger flag on each
	/// one.
	/// </summary>
	Collider[] _colliders;

	/// <summary>
	/// Created once by _InitSound; StopEngineSound does nothing while it is null.
	/// </summary>
	EngineSoundController3 soundController;

	/// <summary>
	/// True when the tracker's owner has the local user's player id; it reads tracker.owner, so
	/// callers check the tracker first.
	/// </summary>
	private bool IsPlayerCar
	{
		get
		{
			return this.tracker.owner.playerInfo.playerData.player_id == Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.player_id;
		}
	}
    
    /// <summary>
    /// Set by Explosion and FlickFlack; while it is true, _WheelUpdate and UpdateTireEffect return
    /// early, so the wheels and drift effects freeze.
    /// </summary>
    protected bool disableWheelUpdate;
    public bool DisableWheelUpdate {
        get {
            return disableWheelUpdate;
        }
        set {
            disableWheelUpdate = value;
        }
    }

	/// <summary>
	/// PlayMaker FSM on this object, which DamagedCar sends Boom, BreakWindow and Boom2 events.
	/// </summary>
	PlayMakerFSM fsmCarBrokenState;

	/// <summary>
	/// Caches the FSM and the shaking hash, and falls back to a child MafiaCarAnimator, before
	/// base.Awake runs.
	/// </summary>
	protected override void Awake()
	{
		fsmCarBrokenState = GetComponent<PlayMakerFSM>();

		_trigShake = Animator.StringToHash("TrigShaking");

		if(null == carAnimator){
			carAnimator = GetComponentInChildren<MafiaCarAnimator>();
		}
		base.Awake();
	}

	/// <summary>
	/// Expects a cCarInfo: the cast gives null for any other info, and carInfo.stat is read right
	/// after.
	/// </summary>
	public override void SetInfo(cUnitBaseInfo info)
	{
		base.SetInfo(info);
		carInfo = info as cCarInfo;
		carStat.InitData(carInfo.stat);
	}

	public override BATTLE_OBJECT_TYPE GetBattleObjectType()
	{
		return BATTLE_OBJECT_TYPE.CAR;
	}

	/// <summary>
	/// Front pinpoint for a back runner, back pinpoint otherwise; GetPinpointDamageRatio picks the
	/// same way.
	/// </summary>
	public override Transform GetTargetCoreTranform ()
	{
		return (tracker.runner.isBackRunner) ? pinpoint_front.transform : pinpoint_back.transform;
	}

	/// <summary>
	/// Runs only the base Init, skipping this class's hit box, part, pinpoint, effect and tire
	/// setup.
	/// </summary>
	public void InitStand()
	{
		base.Init ();
	}

	/// <summary>
	/// Adds a HitBox to each child collider that lacks one and resets every child StateParts, but
	/// unlike Init it sets no defense type or owner and adds nothing to hitBoxes.
	/// </summary>
	public void CreateHitBox()
	{
         Collider[] cols = GetComponentsInChildren<Collider>();
         Collider col = null;

        for (int i = 0; i < cols.Length; ++i)
        {
            col = cols[i];

            bool b_tire_part = 0 == string.Compare("Tire", 0, col.name, 0, "Tire".Length, true);
            HitBoxDefenseType other = col.GetComponent<HitBoxDefenseType>();

            HitBox hitbox = col.gameObject.GetComponent<HitBox>();
            if (hitbox == null)
            {
                hitbox = col.gameObject.AddComponent<HitBox>();
            }
        }

		StateParts [] stateParts = GetComponentsInChildren<StateParts>();
		for(int i = 0; i < stateParts.Length; i++){
		    stateParts[i].InitData();
		}

	}
    
    /// <summary>
    /// Builds the lists and effects that Start, SetHPGauge, damage handling and wheel updates later
    /// rely on.
    /// </summary>
    public override void Init()
    {
        base.Init();

		_colliders = GetComponentsInChildren<Collider>();

        // The body's own collider is made non-trigger so it collides solidly.
        Collider col1 = body.GetComponent<Collider>();
        if (col1 != null)
        {
            col1.isTrigger = false;
        }

        Collider col = null;

        for (int i = 0; i < _colliders.Length; ++i)
        {
            col = _colliders[i];

            HitBoxDefenseType other = col.GetComponent<HitBoxDefenseType>();

            HitBox hitbox = col.gameObject.GetComponent<HitBox>();
            if (hitbox == null)
            {
                hitbox = col.gameObject.AddComponent<HitBox>();
            }

            // A HitBoxDefenseType on the same collider supplies the defense type; any other
            // collider counts as car body.
            if (other != null)
            {
                hitbox.defenseType = other.defenseType;
            }
            else
            {
                hitbox.defenseType = MafiaPacket.DefenseTypeEnum.DefCarBody;
            }

            hitbox.car = this;
            hitbox.Owner = this;
            hitBoxes.Add(hitbox);
        }

		StateParts [] stateParts = GetComponentsInChildren<StateParts>();
		for(int i = 0; i < stateParts.Length; i++){
			partsList.Add(stateParts[i]);
		    stateParts[i].InitData();
		}

        // Health must exist before maxHP is copied from carInfo; _InitHitBox later copies this
        // maxHP into each hit box.
        CreateHealthSystem();
        health.maxHP = carInfo.maxHP;

		CarPinpoint [] carPinpoints = GetComponentsInChildren<CarPinpoint>();
		for(int i = 0; i < carPinpoints.Length; i++)
		{
			// Pinpoints are matched by exact object name; other names are ignored, and a missing
			// one keeps whatever the field already held.
			if(carPinpoints[i].name == "Pinpoint_F"){
				pinpoint_front = carPinpoints[i];
				pinpoint_front.StartVibration();
			}
			else if(carPinpoints[i].name == "Pinpoint_B"){
				pinpoint_back = carPinpoints[i];
			}
		}

		// Each boom effect is made at the car's pose, hidden and parented to the car, so it moves
		// with the car until DamagedCar or Explosion detaches it.
		endBoomEffect = (GameObject)Object.Instantiate(BaseCar.endBoomEff, transform.position, transform.rotation);
		endBoomEffect.SetActive (false);
		endBoomEffect.transform.parent = transform;

		crash1BoomEffect = (GameObject)Object.Instantiate(BaseCar.crash1BoomEff, transform.position, transform.rotation);
		crash1BoomEffect.SetActive (false);
		crash1BoomEffect.transform.parent = transform;

		crash2BoomEffect = (GameObject)Object.Instantiate(BaseCar.crash2BoomEff, transform.position, transform.rotation);
		crash2BoomEffect.SetActive (false);
		crash2BoomEffect.transform.parent = transform;

		crash3BoomEffect = (GameObject)Object.Instantiate(BaseCar.crash3BoomEff, transform.position, transform.rotation);
		crash3BoomEffect.SetActive (false);
		crash3BoomEffect.transform.parent = transform;

		TireEffect [] tireEffects = GetComponentsInChildren<TireEffect>();
		for(int i = 0; i < tireEffects.Length; i++)
		{
			tireEffects[i].Owner = this;

			// Every tire goes into tires and also into tires_front or tires_back by its frontTire
			// flag; only front tires steer.
			if(tireEffects[i].frontTire)
			{
				tires_front.Add(tireEffects[i]);
			}
			else 
			{
				tires_back.Add(tireEffects[i]);
			}
			tires.Add(tireEffects[i]);
		}
	}

    /// <summary>
    /// Creates the engine sound at most once; it does nothing when the controller already exists or
    /// carInfo is unset. The loaded car sound prefab is instantiated under the car and given
    /// carInfo.SoundIdx.
    /// </summary>
    public void _InitSound()
    {
        if (null == soundController && null != carInfo)
	    {
            GameObject gg = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("car", "Sound", LoadedAssetType.Any);

            GameObject g = (GameObject)Object.Instantiate(gg);
            g.transform.parent = transform;

            soundController = g.GetComponent<EngineSoundController3>();
            soundController.Init(this, carInfo.SoundIdx);
	    }
    }

	/// <summary>
	/// Gives each hit box the car's full maxHP and a ratio of 1; it reads health, so Init must have
	/// run.
	/// </summary>
	void _InitHitBox()
	{
		for(int i = 0; i < hitBoxes.Count; i++)
		{
			hitBoxes[i].maxHP = health.maxHP;
			hitBoxes[i].ratio = 1.0f;
		}
	}

	/// <summary>
	/// Makes each child rigidbody except the body's kinematic and gravity-free, so the parts ride
	/// with the car until StartPartsPhysics releases them.
	/// </summary>
	void _InitParts()
	{
		Rigidbody [] rgs = GetComponentsInChildren<Rigidbody>();
		for(int i = 0; i < rgs.Length; i++)
		{
			if(rgs[i].transform == body){
				continue;
			}
			
			rgs[i].isKinematic = true;
			rgs[i].useGravity = false;
		}
	}

	public override void OnStart()
	{
		base.OnStart();

		PluginUtil.InitLocalTransform(body);

		wheelRotation = 0.0f;
	}

	public override void OnStartBattle()
	{
		base.OnStartBattle();
	}

	public override void OnEndBattle()
	{
		base.OnEndBattle();
		StopEngineSound();
	}

	/// <summary>
	/// Runs the setup that needs Init's results, then links to the tracker's player: the trigger
	/// activator is owned by the player's object and the main driver is cached for wheel angles.
	/// </summary>
	void Start()
	{
		_InitHitBox();
		_InitParts();

		if(tracker)
		{
			player = tracker.GetComponent<Player>();

			if(triggerEventActivator)
			{
				triggerEventActivator.owner = player.gameObject;
			}

			playerDriver = player.GetMainDriver() as Driver;
		}

		if(tracker && IsPlayerCar)
		{
			_InitSound();
		}
	}

	/// <summary>
	/// Stores the three thresholds that DamagedCar tests and marks both malfunction points on the
	/// gauge, which must be a MafiaHPGaugeCar. Each call appends, and DamagedCar reads only the
	/// first three entries.
	/// </summary>
	public override void SetHPGauge(MafiaHPGauge gauge, bool isLocal)
	{
		base.SetHPGauge(gauge, isLocal);

		if(null != carInfo)
		{
			_damageLevels.Add(carInfo.MalfunctionPoint1);
			_damageLevels.Add(carInfo.MalfunctionPoint2);
			_damageLevels.Add(0);

			MafiaHPGaugeCar gaugeCar = health.hpGauge as MafiaHPGaugeCar;
			gaugeCar.SetMalfunctionPoint(0, carInfo.MalfunctionPoint1);
			gaugeCar.SetMalfunctionPoint(1, carInfo.MalfunctionPoint2);
		}
		else
		{
			MafiaDebug.Debug.LogError("Not Setting Damage Level");
		}
	}

	/// <summary>
	/// Only the five named loose parts are released: they turn dynamic and fall under gravity, and
	/// they must have a rigidbody. Any other object stays or becomes kinematic and may lack one.
	/// </summary>
	public override void StartPartsPhysics(GameObject g)
	{
		Rigidbody rb = g.GetComponent<Rigidbody>();

		switch(g.name){
		case "Bonnet":
		case "Trunk":
		case "SpareTire":
		case "Bumper_F":
		case "Bumper_B":
			{
				rb.isKinematic = false;
				rb.useGravity = true;
			}
			break;
		default:
            if (null != rb)
            {
                rb.isKinematic = true;
                rb.useGravity = false;
            }
			break;
		}
	}

	/// <summary>
	/// Replaces every material slot on every child renderer with notResearchedMaterial and keeps
	/// each renderer's slot count.
	/// </summary>
	public void ChangeMaterialNotResearched()
	{
		Renderer [] renderers = GetComponentsInChildren<Renderer>();
		
		if(null != renderers) 
		{
			foreach(Renderer r in renderers)
			{
				Material [] mats = new Material[r.materials.Length];
				
				for(int i = 0; i < mats.Length; i++)
				{
					mats[i] = notResearchedMaterial;
				}
				
				r.materials = mats;
			}		
		}
	}

	void _UpdateCar()
	{
		UpdateTireEffect();
	}

	/// <summary>
	/// Tests the deepest level first, so a single big hit runs only the branch for the lowest
	/// threshold it crosses. With thresholds 600, 300 and 0, hp falling from 800 to 250 runs only
	/// the Damaged2 branch, and the Damaged1 effects and mobility cut never happen.
	/// </summary>
	public void DamagedCar(float hp)
	{
		if(_curDamageLevel < DamagedLevel.Damaged3 && hp <= _damageLevels[2])
		{
			MafiaDebug.Debug.Log("[DamageCar]", " CAR HP :" + hp + " LEVEL :" +_curDamageLevel);
			// effect 생성
			if(null != BaseCar.crash2BoomEff)
			{
				crash3BoomEffect.SetActive(true);
				crash3BoomEffect.transform.position = transform.position;
				crash3BoomEffect.transform.rotation = transform.rotation;
				// Unparenting stops the effect from moving with the car's transform; the
				// PositionFollow added next makes it track carModel instead.
				crash3BoomEffect.transform.parent = null;
				
				PositionFollow follow = crash3BoomEffect.AddComponent<PositionFollow>();
				follow.target = carModel;
				follow.damping = 0.0f;
			}

			if(null != flameEffect)
			{
				_flameEffect = Instantiate(flameEffect) as GameObject;
				_flameEffect.transform.parent = carFirePivot.transform;
				_flameEffect.transform.localPosition = Vector3.zero;
				_flameEffect.transform.localRotation = Quaternion.identity;
			}
			else
			{
				MafiaDebug.Debug.LogError("There is no flame effect in mafia car!!");
			}

			fsmCarBrokenState.SendEvent("Boom2");

			// The controlled car plays a camera animation; any other car shakes and shows the
			// damage level UI at its position.
			if(player.playerInfo.playerData.controlledTarget)
			{
				Singleton.Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation(CameraAnimation.GrenadeBoom);
			}
			else{
				PlayShaking();
				Singleton.Singleton<GameManager>.Instance.inGameUI.damageDisplay.ShowCarDamageLevelUI(this.transform, DamagedLevel.Damaged3);
			}
			
			_curDamageLevel = DamagedLevel.Damaged3;

			eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE03, 2002.0f);

			if(player.playerInfo.playerData.controlledTarget)
			{
				Singleton.Singleton<NativeManager>.Instance.Viberate(NativeManager.VIBRATE_TYPE.CAR_DAMAGED_LEVEL_03);
			}
		}
		else if(_curDamageLevel < DamagedLevel.Damaged2 && hp <= _damageLevels[1])
		{
			MafiaDebug.Debug.Log("[DamageCar]", " CAR HP :" + hp + " LEVEL :" +_curDamageLevel);
			// effect 생성
            if(null != BaseCar.crash1BoomEff) 
			{
				crash2BoomEffect.SetActive(true);
				crash2BoomEffect.transform.position = transform.position;
				crash2BoomEffect.transform.rotation = transform.rotation;
				crash2BoomEffect.transform.parent = null;
				
				PositionFollow follow = crash2BoomEffect.AddComponent<PositionFollow>();
				follow.target = carModel;
				follow.damping = 0.0f;
			}

			// At Damaged2 every listed part breaks; null entries are skipped.
			for(int i = 0; i < partsList.Count; i++) 
			{
				if(partsList[i])
				{
					partsList[i].BreakParts();
				}
			}

			if(player.playerInfo.playerData.controlledTarget)
			{
				Singleton.Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation(CameraAnimation.GrenadeBoom);
			}
			else{
				PlayShaking();
				Singleton.Singleton<GameManager>.Instance.inGameUI.damageDisplay.ShowCarDamageLevelUI(this.transform, DamagedLevel.Damaged2);
			}
			
			if(null != fsmCarBrokenState)
			{
				fsmCarBrokenState.SendEvent("Boom");
			}
			
			if(null != fsmCarBrokenState)
			{
				fsmCarBrokenState.SendEvent("BreakWindow");
			}
			

			_curDamageLevel = DamagedLevel.Damaged2;
			eventCallbackHandler.CallEvent(BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE02, 2001.0f);

			if(player.playerInfo.playerData.controlledTarget)
			{
				Singleton.Singleton<NativeManager>.Instance.Viberate(NativeManager.VIBRATE_TYPE.CAR_DAMAGED_LEVEL_02);
			}
		}
		else if(_curDamageLevel < DamagedLevel.Damaged1 && hp <= _damageLevels[0])
		{
			MafiaDebug.Debug.Log("[DamageCar]", " CAR HP :" + hp + " LEVEL :" +_curDamageLevel);
			// effect 생성
            if (null != BaseCar.crash1BoomEff)
			{
				crash1BoomEffect.SetActive(true);
				crash1BoomEffect.transform.position = transform.position;
				crash1BoomEffect.transform.rotation = transform.rotation;
				crash1BoomEffect.transform.parent = null;

				PositionFollow follow = crash1BoomEffect.AddComponent<PositionFollow>();
				follow.target = carModel;
				follow.damping = 0.0f;
			}

			// Damaged1 takes half the original mobility, reduced by carDamage1MobilityReduleRatio:
			// with mobility 80 and a ratio of 0.2, effectMobility is 40 and add_mobility drops by
			// 40 - 8 = 32.
			float effectMobility = (float)carStat.OriginCarStat.mobility * 0.5f;
			
			carStat.add_mobility -= effectMobility - effectMobility * carStat.optionStat.carDamage1MobilityReduleRatio;

			if (player.playerInfo.playerData.controlledTarget) {
				Singleton.Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation (CameraAnimation.GrenadeBoom);
			} else {
				PlayShaking ();
				Singleton.Singleton<GameManager>.Instance.inGameUI.damageDisplay.ShowCarDamageLevelUI (this.transform, DamagedLevel.Damaged1);
			}
			
			_curDamageLevel = DamagedLevel.Damaged1;
			eventCallbackHandler.CallEvent (BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE01, 2000.0f);

			if (player.playerInfo.playerData.controlledTarget) {
				Singleton.Singleton<NativeManager>.Instance.Viberate (NativeManager.VIBRATE_TYPE.CAR_DAMAGED_LEVEL_01);
			}
		}

		// Once created at Damaged3, the flame shows only while hp is at or below zero and hides
		// again if hp rises above it.
		if(null != _flameEffect)
		{
			if(hp <= 0.0f)
			{
				_flameEffect.SetActive(true);
			}
			else
			{
				_flameEffect.SetActive(false);
			}
		}

		oldHP = hp;
	}

	/// <summary>
	/// Makes the body rigidbody interpolated with continuous collision detection, stops wheel
	/// updates, and sets the tracker to movement-track-only with the runner's frame move disabled,
	/// all before the base explosion runs. It then shows the end boom, breaks each active
	/// headlight, ends pinpoint vibration, disables the animator and this component, and schedules
	/// ChangeLayer for 0.2 seconds later.
	/// </summary>
	public override void Explosion()
	{
		bodyRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		bodyRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;

		disableWheelUpdate = true;

		if(tracker != null)
		{
			tracker.trackBehaviour.movementTrackOnly = true;
			if(tracker.runner != null) {
			    tracker.runner.DisableFrameMove();
			}
		}

		base.Explosion();

		if(null != endBoomEffect)
		{
			endBoomEffect.SetActive(true);
			endBoomEffect.transform.position = transform.position;
			endBoomEffect.transform.rotation = transform.rotation;
			endBoomEffect.transform.parent = null;
		}

		// 헤드라이트 파괴
		for(int i = 0; i < headlightList.Count; i++) 
		{
			if(!headlightList[i].gameObject.activeSelf)
			{
				continue;
			}

			headlightList[i].Broken();
		}

		if(pinpoint_front) 
		{
			pinpoint_front.EndVibration();
		}

		if(null != carAnimator)
		{
			carAnimator.enabled = false;
		}

		// A disabled component gets no Update calls, so wheels and tire effects stop.
		this.enabled = false;

		Invoke("ChangeLayer", 0.2f);
	}

	/// <summary>
	/// Every collider collected in Init becomes a trigger if it is on the BulletBoard layer and
	/// solid otherwise.
	/// </summary>
	void ChangeLayer()
	{
		for(int i = 0; i < _colliders.Length; i++) 
		{
			if(_colliders[i].gameObject.layer == LayerMask.NameToLayer("BulletBoard")) 
			{
				_colliders[i].isTrigger = true;
			}
			else 
			{
				_colliders[i].isTrigger = false;
			}
		}
	}
	
	/// <summary>
	/// Deactivates each listed part's object; the entries must be non-null.
	/// </summary>
	void HideParts()
	{
		for(int i = 0; i < partsList.Count; i++)
		{
			partsList[i].gameObject.SetActive(false);
		}
	}

	// 차량 연출 함수. explosion과는 다름.
	public void FlickFlack()
	{
		// Reached from _WheelUpdate when a spin passes flickFlackStartAngle. It clears the
		// tracker's movement behaviour and frame move, which assumes the tracker has a runner,
		// then runs Explosion.
		disableWheelUpdate = true;
 
		Vector3 velocity = Vector3.zero; 
		
		if(null != tracker)
		{
			tracker.SetBehaviour(BATTLE_TRACK_MOVEMENT_TYPE.NONE);
			tracker.runner.DisableFrameMove();

            velocity = tracker.runner.velocity;
		}
		
		// 연출을 위해서 Explosion 을 강제로 수정함.
		Explosion();
	}

	void _ExplosionCar(Vector3 velocity)
	{
		bodyRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		bodyRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;

		bodyRigidbody.isKinematic = false;
		bodyRigidbody.useGravity = true;
		bodyRigidbody.velocity = velocity;
		bodyRigidbody.drag = 0.2f;
		bodyRigidbody.angularDrag = 0.1f;

        if (tracker != null)
        {
           bodyRigidbody.angularVelocity = tracker.angularVel;
        }

		float force = Random.Range(Singleton.Singleton<GlobalValue>.Instance.flckForceMin, Singleton.Singleton<GlobalValue>.Instance.flckForceMax);
		float torque = Random.Range(Singleton.Singleton<GlobalValue>.Instance.flckTorqueMin, Singleton.Singleton<GlobalValue>.Instance.flckTorqueMax);

		Vector3 dir = velocity;
		dir.y = Random.Range(3f, 4f);
		dir.Normalize();
		
		bodyRigidbody.AddForce(dir * force, ForceMode.Impulse);

        float driftangle = 0f;
        if (tracker != null)
        {
            driftangle = tracker.runner.currentDriftAngle;
        }

		float dd = driftangle < 0f ? -1f : 1f;
		dir = Random.onUnitSphere;
		dir += (transform.forward + transform.right * 0.75f) * Random.Range(2f, 3f) * dd;
		dir.Normalize();
		
		bodyRigidbody.AddTorque(dir * torque, ForceMode.Impulse);

		for(int i = 0; i < tires.Count; i++)
		{ 
			DeadTire(tires[i]);
			tires[i].transform.parent = body;
		}

		for(int i = 0; i < partsList.Count; i++) 
		{
			partsList[i].BreakParts();
		}
		
		if(pinpoint_front) 
		{
			pinpoint_front.EndVibration();
		}
	}

	/// <summary>
	/// Does nothing beyond the base update until a tracker is set; after that, the tire effects
	/// update before the wheels turn.
	/// </summary>
	public override void Update()
	{
		base.Update();

		if(tracker == null) {
			return;
		}

		_UpdateCar();		
		_WheelUpdate(Time.deltaTime);

		if(firstFrame)
		{
			PluginUtil.InitLocalTransform(body);
			firstFrame = false;
		}
	}

	void LateUpdate()
	{
	}

	/// <summary>
	/// The override has no body, so the base FixedUpdate never runs for cars.
	/// </summary>
	public override void FixedUpdate()
	{
	}

	/// <summary>
	/// Motorcycle lean: the drift angle times -3, clamped to ±45 degrees, so a drift of 20 gives
	/// -60 and then -45; other car types get 0.
	/// </summary>
	public float forwardRot = 0;
	/// <summary>
	/// Does nothing without a tracker runner or once wheel updates are disabled, and hands over to
	/// FlickFlack when a spin passes the flick-flack angle.
	/// </summary>
	protected virtual void _WheelUpdate(float dt)
	{
		if(tracker == null || tracker.runner == null) {
			return;
		}

		if(disableWheelUpdate) { 
			return;
		}

        if (tracker.runner.isSpin && Mathf.Abs(tracker.runner.currentDriftAngle) >= tracker.runner.flickFlackStartAngle) {
			
		    FlickFlack();
		    return;
		}

		for(int i = 0; i < bufferBodyAngle.Length - 1; i++) {
			bufferBodyAngle[i+1] = bufferBodyAngle[i];
		}

		if(preVelocity != Vector3.zero) {
			bufferBodyAngle[bufferBodyAngle.Length - 1].x = tracker.runner.velocity.magnitude - preVelocity.magnitude;
		}
		preVelocity = tracker.runner.velocity;
		
		float angle = tracker.headAngle;
		
		// Slot 0's y holds the current head angle, which UpdateTireEffect compares against 2
		// degrees to start the drift effects.
		bufferBodyAngle[0].y = angle;

			if(carType == CarType.Motocycle)
			{
				forwardRot = tracker.runner.currentDriftAngle * -3f;
			}
			else
			{
				forwardRot = 0f;
			}

			forwardRot = Mathf.Clamp(forwardRot, -45f, 45f);

		Vector3 pos = Vector3.zero;
		float s = Time.time / 0.175f;
		
		float remainingRate = 1f;
		
		if(health.maxHP > 0f)
		{
			remainingRate = health.currentHP / health.maxHP;		
		}
		
		pos.y = Mathf.Sin(s * Mathf.PI * 2f) * (1.1f - remainingRate) * 0.001f;
		
		pos.y *= Mathf.FloorToInt(s) % 3 == 2 ? 0.5f : 1f;
		
		// Passing false makes the overload record this angle and speed, so a later coasting call
		// can reuse them.
		_WheelUpdate(dt, angle, false);
	}

	float lastWheelAngle;
	float lastWheelRotationSpeed;
	/// <summary>
	/// With useLastWheelAngle, the wheels coast: the recorded angle is reused and the spin per call
	/// shrinks by dt × timeScale × 0.02 until it reaches zero, which disables this component.
	/// Otherwise the spin per call is runner speed × autoDestoryTime, so a speed of 3 adds 30
	/// degrees each call.
	/// </summary>
	public void _WheelUpdate(float dt, float angle, bool useLastWheelAngle=false)
	{
		if(useLastWheelAngle)
		{ 
			angle = lastWheelAngle;
			lastWheelRotationSpeed -= dt * Time.timeScale * 0.02f;

			if(lastWheelRotationSpeed <= 0.0f){
				this.enabled = false;
			}
		}
		else
		{
			lastWheelAngle = angle;
			lastWheelRotationSpeed = tracker.runner.velocity.magnitude * autoDestoryTime;
		}

		wheelRotation += lastWheelRotationSpeed;

		// Only 360 is subtracted per call, so a step above a full turn can leave wheelRotation
		// over 360; AngleAxis accepts any angle.
		if(wheelRotation >= 360f)
		{
			wheelRotation -= 360f;
		}

		// 스핀시 -방향으로 꺽지 않으면 타이어가 꼬임.
		float tireAngle = Mathf.Clamp(angle * 5f, -maxWheelAngle, maxWheelAngle) *  (tracker.runner.isSpin ? -1 : 1);

		// Local 로 계산
		for(int i = 0; i < tires_front.Count; i++) 
		{
				// Steering goes on each front tire's parent and rolling on the tire itself, so the
				// two don't overwrite each other. The steer angle is five times the head angle,
				// clamped to maxWheelAngle and flipped during a spin; a head angle of 4 gives 20,
				// and 10 gives 35 with the default limit.
				tires_front[i].transform.parent.localRotation = Quaternion.AngleAxis(tireAngle, Vector3.up);
			
			tires_front[i].transform.localRotation = Quaternion.AngleAxis(wheelRotation, Vector3.right);
		}
		
		for(int i = 0; i < tires_back.Count; i++) 
		{
			tires_back[i].transform.localRotation = Quaternion.AngleAxis(wheelRotation, Vector3.right);
		}

		// The driver receives the same clamped tire angle together with the limit.
		if(playerDriver != null)
		{
			playerDriver.SetWheelAngle(tireAngle, maxWheelAngle);
		}
	}

	/// <summary>
	/// Acts only for a live car that the local user does not own: each active, non-null headlight
	/// gets the hit point and 0.1 to check for breaking.
	/// </summary>
	public void CarPartHitted(HitBox hitbox, Vector3 point, float pinpointDamageRatio)
	{
		if(!tracker.owner.playerInfo.playerData.localUser &&
		   !health.dead)
		{
            bool hitted = false;

			for(int i = 0; i < tires.Count; i++)
			{
				if(tires[i].gameObject == hitbox.gameObject)
				{
					hitted = true;
					break;
				}
			}

			for(int i = 0; i < headlightList.Count; i++) 
			{
				if(null == headlightList[i] || !headlightList[i].gameObject.activeSelf)
				{
					continue;
				}

				headlightList[i].CheckBroken(point, 0.1f);
			}
		}
	}

	/// <summary>
	/// Spreads splash damage to every other listed part; the part on the hit box's own transform
	/// and null entries are skipped, and nothing is applied when maxHp is not positive.
	/// </summary>
	public void OnSplashDamage(HitBox hitbox, float damage, float maxHp)
	{
		for(int i = 0; i < partsList.Count; i++)
		{
			if(null == partsList[i] || partsList[i].transform == hitbox.transform)
			{
				continue;
			}

			if(maxHp > 0f)
			{
                partsList[i].Damage(damage, maxHp);
			}
		}
	}

	/// <summary>
	/// A null tracker only clears the link. Otherwise the parts get the tracker's runner, the tires
	/// show run effects, and both the tracker and body rigidbodies turn kinematic and gravity-free.
	/// </summary>
	public void SetTracker(Tracker t)
	{
		tracker = t;
		
		if(tracker == null) {
			return;
		}

		for(int i = 0; i < partsList.Count; i++)
		{
			partsList[i].runner = tracker.runner;
		}
		
		for(int i = 0; i < tires.Count; i++) 
		{
			tires[i].ShowRunEffect(true);
		}

		tracker.trackerRigidbody.isKinematic = true;
		tracker.trackerRigidbody.useGravity = false;

		if(null != bodyRigidbody)
		{ 
			bodyRigidbody.isKinematic = true;
			bodyRigidbody.useGravity = false;
		}
	}

	float grenadeBoomRatio = 0f;

	/// <summary>
	/// A ratio at or below zero is ignored. The delay shrinks as the ratio grows, from 0.15 s near
	/// 0 to 0.1 s at 1; a ratio of 0.5 gives 0.125 s.
	/// </summary>
	public void ReserveAddForceByGrenadeBoom(float ratio)
	{
		if(ratio <= 0f)
		{
			return;
		}

		grenadeBoomRatio = ratio;
		
		Invoke("AddForceByGrenadeBoom", (0.1f + ((1f - grenadeBoomRatio) * 0.05f)));

	}

	void AddForceByGrenadeBoom()
	{
		for(int i = 0; i < partsList.Count; i++)
		{
			// 후방수류탄으로 인해 트렁크 파츠의 경우는 계산하지 않음.
			if(tracker.runner.isBackRunner && 
			   (partsList[i].name == "Trunk" || partsList[i].name == "Bumper_B")) {
				continue;
			}

			if(!tracker.runner.isBackRunner && 
			   (partsList[i].name == "Bonnet" || partsList[i].name == "Bumper_F")) {
				continue;
			}
		}
	}

	/// <summary>
	/// Returns 0 unless both pinpoints exist and 1 for a hit on a tire; otherwise it asks the
	/// pinpoint that GetTargetCoreTranform would pick for this runner.
	/// </summary>
	public float GetPinpointDamageRatio(Ray r, RaycastHit h, HitBox hitbox)
	{
		if(pinpoint_front == null || pinpoint_back == null)
		{
			return 0f;
		}

		for(int i = 0; i < tires.Count; i++)
		{
			if(tires[i].gameObject == hitbox.gameObject)
			{
				return 1.0f;
			}
		}

		return (tracker.runner.isBackRunner) ? pinpoint_front.GetRatio(r) : pinpoint_back.GetRatio(r);
	}

    /// <summary>
    /// Tires drift while the head angle exceeds 2 degrees either way and turn off their drift sound
    /// otherwise; nothing runs once wheel updates are disabled.
    /// </summary>
    private void UpdateTireEffect()
    {
        if (disableWheelUpdate)
        {
            return;
        }

		if(Mathf.Abs(bufferBodyAngle[0].y) > 2f)
		{ 	
			for(int i = 0; i < tires.Count; i++) 
			{
				tires[i].Drift();
			}
		}
		else
		{
			for(int i = 0; i < tires.Count; i++)
			{
				tires[i].DriftSoundOff();
			}
		}

		if(carType == CarType.Sidecar)
		{
			// 사이드카의 바퀴와 코어 오프셋이 틀리기 때문에 달리고 있을때 도로에 부딪히는 듯한 느낌을 없애주기 위해 추가함.
            // 뒷바퀴는 오프셋 서로간에 서로 같음.
			for(int i = 0; i < tires_front.Count; i++)
			{
                tires_front[i].UpdateEffPosition();
			}
		}
	}

	void DeadTire(TireEffect te)
	{
		te.DriftEnd();
		te.ShowRunEffect(false);
	}

	/// <summary>
	/// The body is empty, so the base Die never runs for cars; death is handled by OnDie.
	/// </summary>
	public override void Die() { }

	/// <summary>
	/// With an animator, it plays the flick-flack with a random value between 0 and 1 and defers
	/// cleanup to the animator's explosion callback; without one, cleanup runs at once.
	/// </summary>
	public override void OnDie()
	{
		if(null != carAnimator)
		{
			carAnimator.PlayFlickFlack(UnityEngine.Random.Range(0f, 1));
			carAnimator.explosionCallback += EndFlickFlack;
		}
		else
		{
			EndFlickFlack();
		}
	}

	void EndFlickFlack()
	{
		// Without an animator the death cleanup below runs directly. With one, it runs through the
		// animator's callback. The handler is removed first so it runs only once.
		if(null != carAnimator && null != carAnimator.explosionCallback) 
		{
			carAnimator.explosionCallback -= EndFlickFlack;
		}
		else if(null != carAnimator)
		{
			return;
		}
		
		base.OnDie();

		HideShadow();
	
		StopEngineSound();

		if(null != _flameEffect)
		{
			_flameEffect.SetActive(false);
		}
	}

	/// <summary>
	/// Also called when the battle ends; cars that Start never gave an engine sound skip the stop.
	/// </summary>
	public void StopEngineSound()
	{
		if(this.soundController != null)
		{
			soundController.Stop();
		}
	}

	public override void Disable()
	{
		base.Disable();
	}

	/// <summary>
	/// shadowProjector must be assigned, since it is used without a check.
	/// </summary>
	protected void HideShadow()
	{
		shadowProjector.SetActive(false);
	}

	protected void ShowShadow()
	{
		shadowProjector.SetActive(true);
	}
	
	/// <summary>
	/// DamagedCar uses it for cars the player doesn't control; without an animator nothing plays.
	/// </summary>
	public void PlayShaking()
	{
		if(null != carAnimator)
		{
			carAnimator.PlayShaking();
		}
	}
	
	/// <summary>
	/// Re-enables the animator that Explosion turned off; nothing here clears disableWheelUpdate.
	/// </summary>
	public override void ResetExplosion()
	{
		base.ResetExplosion();
		if(carAnimator != null)
		{
			carAnimator.enabled = true;
		}
	}
}
