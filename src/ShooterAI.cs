/*
 * Shooter AI that turns the shooter's configured personality into 0–1 values and updates them on
 * the fixed AI tick. Init copies the configuration into personal data and prepares the
 * behaviour-tree binder, and ResetGunAIData rescales fire, stance and aggression values whenever a
 * gun is attached. Each tick recomputes danger from health and recent damage, then pushes
 * crouch_stand up while crouched and down while standing, tracks reload urgency and decays damage
 * and chaos. Damage and stance events arrive through AddEvent, optionally delayed by a coroutine.
 */
using UnityEngine;
using System.Collections;
using MAFIA;
using MafiaDebug;

public class ShooterAI : ShooterBaseAI
{
	Shooter	OwnerShooter;
	public ShooterAIData			shooterAIData;
	public ShooterAIPersonalData	shooterAIPersonalData;

	public CustomAIController  customAIController;

	/// <summary>
	/// Scale applied to incoming damage amounts before they are added to the damaged value.
	/// </summary>
	const float dangerRatio = 10f;

	public BTBinder_ShooterAI behaviorTreeBinder = new BTBinder_ShooterAI();

	AI_EVENT_TYPE state = AI_EVENT_TYPE.CROUCH;

	protected override void Awake()
	{
		base.Awake();

		OwnerShooter = null;
		shooterAIData = null;
		shooterAIPersonalData = null;
		customAIController = null;
	}

	public override void SetOwner(Unit owner)
	{
		base.SetOwner(owner);
		// Null when the owner is not a Shooter; Init and the tick updates read through it, so
		// SetOwner with a Shooter must come before Init.
		OwnerShooter = owner as Shooter;
	}

	public override void Init()
	{
		// Shooter data objects are created before base.Init, whose own null checks would otherwise
		// fill these slots with the more generic types.
		if (AIData == null) {
			AIData = new ShooterAIData();
		}

		if (AIPersonalData == null) {
			AIPersonalData = new ShooterAIPersonalData();
		}

		if (sensor == null) {
			sensor = new ShooterAISensor(this);
		}

		if (shooterAIData == null) {
			shooterAIData = AIData as ShooterAIData;
		}
		
		if (shooterAIPersonalData == null) {
			shooterAIPersonalData = AIPersonalData as ShooterAIPersonalData;
		}

		base.Init();

		// Configuration is copied after base.Init; _SetFireAIData later recomputes crouch, stand
		// and aggression from the same configuration, not from these copies.
		cShooterAIInfo cInfo = OwnerShooter.shooterInfo.shooterBaseInfo.AIInfo;
		shooterAIPersonalData.sensitivity = cInfo.Sensitivity;
		shooterAIPersonalData.crouchFrequencyTime = cInfo.CrouchFrequencyTime;
		shooterAIPersonalData.standFrequencyTime = cInfo.CrouchFrequencyTime;
		shooterAIPersonalData.aggressiveness = cInfo.Aggresiveness;
		shooterAIPersonalData.accuracy = cInfo.Accuracy;
		shooterAIPersonalData.aimSpeed = cInfo.AimSpeed;
		shooterAIPersonalData.targetCoreRate = cInfo.CoreTargetRate;
		shooterAIPersonalData.careful = cInfo.Careful;

		behaviorTreeBinder.InitAssets(this);

		customAIController = gameObject.AddComponent<CustomAIController>();
	}

	protected override void _RunAIEvent(object eventType)
	{
		SkillEventData skillEvent = eventType as SkillEventData;

		// Events that are not skill events, or whose skill belongs to this unit's own player, are
		// ignored.
		if (skillEvent == null || skillEvent.ownerSkill.OwnerShooter.OwnerPlayer.playerInfo.playerData.player_id ==
		    OwnerUnit.OwnerPlayer.playerInfo.playerData.player_id) {
			return;
		}

		if (eventManager == null == false && skillEvent != null) {

			// The second argument is true when the skill's owner is on a different team and false
			// for teammates.
			eventManager.Event(skillEvent.eventType , skillEvent.ownerSkill.OwnerShooter.OwnerPlayer.playerInfo.playerData.teamNum !=
			    OwnerUnit.OwnerPlayer.playerInfo.playerData.teamNum);
		}
	}

	public override void UpdataBTreeBinder()
	{
		behaviorTreeBinder.ResetSkillData(OwnerUnit.player);
	}

	public override void ResetGunAIData(GunBase gun)
	{
		// Personal data is rescaled from the gun's AI info first, then the gun is handed to the
		// behaviour-tree binder.
		_SetFireAIData(gun.gunInfo.gunAI);
		
		behaviorTreeBinder.AttachGunAIData(gun);
	}

	void _SetFireAIData(cGunAIInfo info)
	{
		// With the test flag set, fireTermSecMin and fireTermSecMax become 9999 s while crouch,
		// stand and aggression keep their current values.
		if (Singleton.Singleton<NorveTorSkillTest>.Instance.stupidAI) {
			shooterAIPersonalData.fireTermSecMin = 9999.0f;
			shooterAIPersonalData.fireTermSecMax = 9999.0f;
		}
		else {
			cShooterAIInfo shooterAIInfo = OwnerShooter.shooterInfo.shooterBaseInfo.AIInfo;

			float crouch = shooterAIPersonalData.crouchFrequencyTime;
			float stand = shooterAIPersonalData.standFrequencyTime;
			float crouchMinRatio = info.CrouchFreMinRatio;
			float crouchMaxRatio = info.CrouchFreMaxRatio;
			float standMaxTime = ShooterAIPersonalData.CROUCH_FREQ_TIME_MAX;
			// Simplifies to (maxRatio - minRatio) * CrouchFrequencyTime + minRatio *
			// CROUCH_FREQ_TIME_MAX; for example ratios 0.5 and 1.5 with a configured time of 2
			// give 2 + 0.5 * CROUCH_FREQ_TIME_MAX. The value read above is replaced, so repeated
			// gun changes do not compound.
			crouch = (crouchMaxRatio * standMaxTime - crouchMinRatio * standMaxTime) 
				* shooterAIInfo.CrouchFrequencyTime / standMaxTime + standMaxTime * crouchMinRatio;

			stand = (crouchMaxRatio * standMaxTime - crouchMinRatio * standMaxTime) 
				* shooterAIInfo.CrouchFrequencyTime / standMaxTime + standMaxTime * crouchMinRatio;

			float aggressive = shooterAIPersonalData.aggressiveness;
			float aggressiveMinRatio = info.AggressiveMinRatio;
			float aggressiveMaxRatio = info.AggressiveMaxRatio;
			float aggressiveMax = ShooterAIPersonalData.AGGRESSIVE_MAX;
			// Same mapping for aggression: (maxRatio - minRatio) * Aggresiveness + minRatio *
			// AGGRESSIVE_MAX.
			aggressive = (aggressiveMaxRatio * aggressiveMax - aggressiveMinRatio * aggressiveMax)
				* shooterAIInfo.Aggresiveness / aggressiveMax + aggressiveMax * aggressiveMinRatio;

			shooterAIPersonalData.fireTermSecMin = info.FireTermSecMin;
			shooterAIPersonalData.fireTermSecMax = info.FireTermSecMax;
			shooterAIPersonalData.fireSequentialMin = info.FireSequentialMin;
			shooterAIPersonalData.fireSequentialMax = info.FireSequentialMax;
			shooterAIPersonalData.crouchFrequencyTime = crouch;
			shooterAIPersonalData.standFrequencyTime = stand;
			shooterAIPersonalData.aggressiveness = aggressive;
		}
	}

	public override void Ready()
	{
		base.Ready();

		// After the base class starts the sensor and tick timer, one aim update runs so aiming
		// does not wait for the first FixedUpdate.
		if (targetter != null) {
			targetter.UpdateAim(false);
		}
	}

	protected override void _UpdateTickAIData()
	{
		// Sensitivity is doubled here, so the default 0.5 acts as a factor of 1 in the stance
		// formulas.
		float sensitivity = shooterAIPersonalData.sensitivity * 2;
		// Danger is updated first because the stance step reads it.
		_Update_Danger();
		_Update_StandCrouch(sensitivity);
		_Update_Reload();

		// Damaged and chaos decay by 0.05 per 0.1 s tick, so a value of 1 fades to 0 in 20 ticks,
		// about 2 s.
		_AddData(ref shooterAIData.damaged, -0.05f);
		_AddData(ref shooterAIData.chaos, -0.05f);
	}

	void _Update_Chaos()
	{
		float rateRandom = Random.Range(0f, 1f);
		if (shooterAIPersonalData.phycho >= rateRandom) {
			shooterAIData.chaos = rateRandom;
		}
	}

	void _Update_Danger()
	{
		if (ownerHealth != null) {
			float danger = 0f;

			// With a maxHP of zero the division is skipped and danger keeps its previous value.
			if (ownerHealth.maxHP > 0f) {
				// Example: maxHP 100, currentHP 50, damaged 0.1, recoveryMaxHP 80 and a danger
				// ratio of 1 give (0.5 + 0.4 + 0.3) * 0.2 = 0.24.
				danger = 1.0f - (ownerHealth.currentHP / ownerHealth.maxHP);
				danger += shooterAIData.damaged * 4.0f;
				float dangerHP = Mathf.Clamp((ownerHealth.recoveryMaxHP - ownerHealth.currentHP) / ownerHealth.maxHP, 0f, 1f);
				danger += dangerHP * shooterAIPersonalData.recoveryHPDangerRatio;
				danger *= 0.2f;
				_SetData(ref shooterAIData.danger, danger);
			}
		}
	}

	void _Update_StandCrouch(float sensitivity)
	{
		bool isStand = false;
		// Only STAND and STANDING count as standing; CROUCH, CROUCHING and any other state are
		// handled as crouched.
		if (OwnerShooter.commander.stateData.state == SHOOTER_STATE.CROUCH) {
			isStand = false;
		}
		else if (OwnerShooter.commander.stateData.state == SHOOTER_STATE.STAND) {
			isStand = true;
		}
		else if (OwnerShooter.commander.stateData.state == SHOOTER_STATE.CROUCHING) {
			isStand = false;
		}
		else if (OwnerShooter.commander.stateData.state == SHOOTER_STATE.STANDING) {
			isStand = true;
		}

		if (isStand == false) {
			float valueStand = 0f;
			valueStand = shooterAIPersonalData.aggressiveness;
			// Example: aggressiveness 0.5, danger 0.2, doubled sensitivity 1 and chaos 0 give 0.5
			// + 0.8 * 0.5 * 1 = 0.9; with crouch_standTime 2 that adds 0.9 * 0.1 / 2 = 0.045 per
			// tick.
			valueStand += (1f - shooterAIData.danger) * valueStand * sensitivity;

			valueStand += shooterAIData.chaos;
			_AddData(ref shooterAIData.crouch_stand, valueStand * tickDeltaTime / shooterAIData.crouch_standTime);
		}
		else if (isStand == true) {
			// While standing, low aggression and high danger push crouch_stand down instead,
			// scaled the same way by tick length and crouch_standTime.
			float valueCrouch = 1f - shooterAIPersonalData.aggressiveness;
			valueCrouch += shooterAIData.danger * valueCrouch * sensitivity;
			valueCrouch += shooterAIData.chaos;
			
			_AddData(ref shooterAIData.crouch_stand, -valueCrouch * tickDeltaTime / shooterAIData.crouch_standTime);
		}
	}

	void _Update_Reload()
	{
		float magazineRatio = OwnerShooter.gunManager.selectedGun.magazine.GetMagazineRatio();
		if (magazineRatio <= shooterAIPersonalData.reloadBulletRatioStart) {
			// This adds tickDeltaTime * (1 - magazineRatio). Example: ratio 0.2 adds 0.08 per tick
			// until it is capped at 1.
			shooterAIData.reload += tickDeltaTime * (1f - magazineRatio);
			if (shooterAIData.reload > 1f) {
				shooterAIData.reload = 1f;
			}
		}
		else {
			shooterAIData.reload = 0f;
		}
	}

	public override void AddEvent(AI_EVENT_TYPE type, float amount)
	{
		// Unity cannot start a coroutine on an inactive GameObject, so events are dropped while it
		// is inactive.
		if(gameObject.activeSelf == false)
			return;

		StartCoroutine(_AddData(type, amount, 0.0f));
	}

	public void AddEvent(AI_EVENT_TYPE type, float amount, float time)
	{
		if(gameObject.activeSelf == false)
			return;
		
		StartCoroutine(_AddData(type, amount, time));
	}

	IEnumerator _AddData(AI_EVENT_TYPE type, float amount, float time)
	{
		// The switch runs only after this wait, so even with zero delay the effect is applied
		// after AddEvent has returned.
		yield return new WaitForSeconds(time);

		switch (type) {
		case AI_EVENT_TYPE.DAMEGE:
		{
			float damage = amount;
			// Example: amount 0.02 with sensitivity 0.5 adds 0.02 * 10 * 0.5 = 0.1 to damaged,
			// clamped to 1.
			_AddData(ref shooterAIData.damaged, damage * dangerRatio * shooterAIPersonalData.sensitivity);
		} break;
		case AI_EVENT_TYPE.STAND:
		{
			state = AI_EVENT_TYPE.STAND;
			// The integer Range excludes 1000, so the factor runs from 0 to 0.999;
			// crouch_standTime becomes that fraction of the frequency time, and smaller values
			// make each tick's stance change larger.
			float randomTimes = Random.Range(0, 1000);
			randomTimes *= 0.001f;
			shooterAIData.crouch_standTime = shooterAIPersonalData.standFrequencyTime * randomTimes;
		} break;
		case AI_EVENT_TYPE.CROUCH:
		{
			state = AI_EVENT_TYPE.CROUCH;
			float randomTimes = Random.Range(0, 1000);
			randomTimes *= 0.001f;
			shooterAIData.crouch_standTime = shooterAIPersonalData.crouchFrequencyTime * randomTimes;
		} break;
		case AI_EVENT_TYPE.SHOOT:
		{

		}break;
		case AI_EVENT_TYPE.SKILL:
		{

		}break;
		}
	}

	void OnDestroy()
	{
		// Stops any delayed event coroutines that are still waiting.
		StopAllCoroutines();
	}
}
