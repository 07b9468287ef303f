/*
 * Common base for unit AIs. CreateAI builds an AI from a prefab chosen by type number; Init fills
 * in default data and a sensor and sets up a 0.1 s tick timer that calls _UpdateTickAIData, and
 * Ready starts the sensor and timer. Each frame advances the sensor and timer by frame time, and
 * each physics step updates aim through the targetter. Subclasses create richer data before
 * calling Init so its null checks keep them, and use _AddData and _SetData to keep values in 0–1.
 */
using UnityEngine;
using RAIN.Core;
using MafiaDebug;
using MAFIA;

/// <summary>
/// unit AI.
/// Shooter, Car 등등.
/// </summary>
public class UnitAI : AIBase 
{
	public UnitAISensor		sensor;

	[HideInInspector]
	public UnitAIData		AIData;
	[HideInInspector]
	public UnitAIPersonalData	AIPersonalData;
	
	protected mfTicker		callbackTimer = null;	// AI쥐어짜기 텀 0.1초마다
	public	Unit			OwnerUnit;
	/// <summary>
	/// Subclasses use this fixed step, not measured time, in per-tick formulas, and Init uses it as
	/// the timer interval.
	/// </summary>
	protected const float			tickDeltaTime = 0.1f;
	protected HealthSystem ownerHealth;

	public AITargetter targetter;
	
	protected override void Awake()
	{
		base.Awake();

		sensor = null;
		AIData = null;
		AIPersonalData = null;

		callbackTimer = null;
		OwnerUnit = null;
		ownerHealth = null;

		targetter = null;
	}
	
	public virtual void SetOwner(Unit owner)
	{
		// A null owner is ignored and the previous owner is kept.
		if (owner == null) {
			return;
		}

		OwnerUnit = owner;
	}

	public override void UpdataBTreeBinder()
	{

	}

	public static AIBase CreateAI(int AITypeNum, string BehaviourTreePrefab = null)
	{
		// The integer is cast without a range check; values with no matching case reach the
		// default assert.
		UNIT_AI_TYPE AIType = (UNIT_AI_TYPE)AITypeNum;
		UnitAI newAI = null;
		
		switch (AIType) {
		case UNIT_AI_TYPE.NONE: {
			// NONE loads the prefab name given by the caller; every other case uses the enum
			// member's name as the prefab name under battle__ai.
			string  AIPrefabName = BehaviourTreePrefab;
			GameObject AIprefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", AIPrefabName, LoadedAssetType.PREFAB);
			AIprefab = Instantiate(AIprefab) as GameObject;	
			// An AI component already on the prefab is reused and one is added only when missing;
			// AIObj is then taken from the prefab's AIRig.
			newAI = AIprefab.GetComponent<ShooterAI>();
			if (newAI == null) {
				newAI = AIprefab.AddComponent<ShooterAI>();
			}
			newAI.AIObj = AIprefab.GetComponent<AIRig>();
		}break;
		case UNIT_AI_TYPE.EMPTY_AI: {
			string  prefabName = AIType.ToString();
			GameObject prefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", prefabName, LoadedAssetType.PREFAB);
			prefab = Instantiate(prefab) as GameObject;	
			newAI = prefab.GetComponent<EmptyAI>();
			if (newAI == null) {
				newAI = prefab.AddComponent<EmptyAI>();
			}
			newAI.AIObj = prefab.GetComponent<AIRig>();
		}break;
		case UNIT_AI_TYPE.SHOOTER_AI_NORMAL:
				{
			string AIPrefabName;
			AIPrefabName = AIType.ToString();
			GameObject AIprefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", AIPrefabName, LoadedAssetType.PREFAB);
			AIprefab = Instantiate(AIprefab) as GameObject;	
			newAI = AIprefab.GetComponent<ShooterAI>();
			if (newAI == null) {
				newAI = AIprefab.AddComponent<ShooterAI>();
			}
			newAI.AIObj = AIprefab.GetComponent<AIRig>();
		}break;
		case UNIT_AI_TYPE.CAR_AI_NORMAL: {
			string AIPrefabName;
			AIPrefabName = AIType.ToString();
			GameObject AIprefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", AIPrefabName, LoadedAssetType.PREFAB);
			AIprefab = Instantiate(AIprefab) as GameObject;	
			newAI = AIprefab.GetComponent<CarAI>();
			if (newAI == null) {
				newAI = AIprefab.AddComponent<CarAI>();
			}
			newAI.AIObj = AIprefab.GetComponent<AIRig>();
		}break;
		case UNIT_AI_TYPE.DRIVER_AI_NORMAL: {
			string AIPrefabName = AIType.ToString();
			GameObject AIprefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", AIPrefabName, LoadedAssetType.PREFAB);
			AIprefab = Instantiate(AIprefab) as GameObject;	
			newAI = AIprefab.GetComponent<DriverAI>();
			if (newAI == null) {
				newAI = AIprefab.AddComponent<DriverAI>();
			}
			newAI.AIObj = AIprefab.GetComponent<AIRig>();
		}break;
		case UNIT_AI_TYPE.DRIVER_USER_AI_NORMAL: {
			string AIPrefabName;
			AIPrefabName = AIType.ToString();
			GameObject AIprefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", AIPrefabName, LoadedAssetType.PREFAB);
			AIprefab = Instantiate(AIprefab) as GameObject;	
			newAI = AIprefab.GetComponent<DriverAI>();
			if (newAI == null) {
				newAI = AIprefab.AddComponent<DriverAI>();
			}
			newAI.AIObj = AIprefab.GetComponent<AIRig>();
		}break;
		case UNIT_AI_TYPE.SHOOTER_AI_TUTORIAL: {
			string  prefabName = AIType.ToString();
			GameObject prefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", prefabName, LoadedAssetType.PREFAB);
			prefab = Instantiate(prefab) as GameObject;
			newAI = prefab.GetComponent<ShooterAI>();
			if (newAI == null) {
				newAI = prefab.AddComponent<ShooterAI>();
			}
			newAI.AIObj = prefab.GetComponent<AIRig>();
		}break;
		case UNIT_AI_TYPE.BOSS_AI_AREA01: {
			string  prefabName = AIType.ToString();
			GameObject prefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__ai", prefabName, LoadedAssetType.PREFAB);
			prefab = Instantiate(prefab) as GameObject;
			newAI = prefab.GetComponent<ShooterAI>();
			if (newAI == null) {
				newAI = prefab.AddComponent<ShooterAI>();
			}
			newAI.AIObj = prefab.GetComponent<AIRig>();
		}break;
		default:
			PluginUtil.Assert(false, "Cant Create Unit AI!!!!!!");
			break;
		}

		// Each created AI is returned with Enable(false) already applied.
		newAI.Enable(false);
		
		return newAI;
	}

	public virtual void ResetGunAIData(GunBase gun)
	{

	}


	public virtual void AddEvent(AI_EVENT_TYPE type, float amount)
	{
		
	}
	
	protected virtual void _UpdateTickAIData()
	{
		
	}
	
	public override void Init()
	{
		if (AIData == null) {
			AIData = new UnitAIData();
		}
		
		if (AIPersonalData == null) {
			AIPersonalData = new UnitAIPersonalData();
		}
		
		if (sensor == null) {
			sensor = new UnitAISensor(this);
		}

		// The timer is created once but re-initialised on every Init; it is not started here,
		// Ready does that.
		if (callbackTimer == null) {
			callbackTimer = new mfTicker();
		}

		callbackTimer.Init(tickDeltaTime);
		callbackTimer.SetCallBack(_UpdateTickAIData);

		// AIObj must already be set, as CreateAI does; a body without a HealthSystem leaves
		// ownerHealth null, and the shooter danger update then skips its work.
		ownerHealth = AIObj.AI.Body.GetComponent<HealthSystem>();

		_EnableEventAIManager(true);
	}
	
	protected override void _RunAIEvent(object eventType)
	{
		
	}
	
	public override void Ready()
	{
		// Ready must follow Init, which creates the sensor and timer used here.
		sensor.Init();
		callbackTimer.StartTimer();
		
	}
	
	protected override void Update()
	{
		// The null checks let Update run harmlessly before Init.
		if(sensor != null)
			sensor.Update(Time.deltaTime);

		if (callbackTimer != null) {
			callbackTimer.Update(Time.deltaTime);
		}
	}

	void FixedUpdate()
	{
		// Aim runs on the physics step, separately from the 0.1 s data tick.
		if (targetter != null) {
			targetter.UpdateAim();
		}
	}

	public override void BroadcastEvent(AI_EVENT_TYPE type, float value)
	{
		base.BroadcastEvent(type, value);

		// After the base broadcast, the event is passed to the AI of each unit in the sensor's
		// target list.
		for (int i = 0; i < sensor.targets.Count; ++i) {
			sensor.targets[i].AI.ReceiveEvent(type, value);
		}
	}

	public override void ReceiveEvent(AI_EVENT_TYPE type, float value)
	{
		base.ReceiveEvent(type, value);
	}
	
	/// <summary>
	/// Adds then clamps to 0–1; for example 0.97 + 0.05 gives 1, and 0.03 - 0.05 gives 0.
	/// </summary>
	protected void _AddData(ref float data, float value)
	{
		data += value;
		data = Mathf.Clamp(data, 0f, 1f);
	}
	
	/// <summary>
	/// Clamps the assigned value to 0–1, so a danger of 1.2 is stored as 1.
	/// </summary>
	protected void _SetData(ref float data, float value)
	{
		data = value;
		data = Mathf.Clamp(data, 0f, 1f);
	}

}
