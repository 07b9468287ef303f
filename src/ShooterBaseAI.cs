/*
 * Base for shooter AIs: Init creates shooter data, a timed retargeting sensor and a normal
 * targetter when none exist, while the event, tick and gun hooks are left empty for subclasses.
 */
using UnityEngine;
using MAFIA;

public class ShooterBaseAI : UnitAI
{
	protected ShooterBase OwnerShooterBase;
	[HideInInspector]
	public ShooterBaseAIData			shooterBaseAIData;
	[HideInInspector]
	public ShooterBaseAIPersonalData	shooterBaseAIPersonalData;
	
	protected override void Awake()
	{
		base.Awake();

		OwnerShooterBase = null;
		shooterBaseAIData = null;
		shooterBaseAIPersonalData = null;
	}
	
	public override void SetOwner(Unit owner)
	{
		base.SetOwner(owner);
		OwnerShooterBase = owner as ShooterBase;
	}
	
	public override void Init()
	{
		if (AIData == null) {
			AIData = new ShooterAIData();
		}
		
		if (AIPersonalData == null) {
			AIPersonalData = new ShooterAIPersonalData();
		}
		
		if (sensor == null) {
			sensor = new ShooterAISensor(this);
		}
		
		// An as-cast yields null when the object is not of the target type, which leaves these
		// fields null.
		if (shooterBaseAIData == null) {
			shooterBaseAIData = AIData as ShooterBaseAIData;
		}
		
		if (shooterBaseAIPersonalData == null) {
			shooterBaseAIPersonalData = AIPersonalData as ShooterBaseAIPersonalData;
		}
		
		base.Init();

		// The targetter is created after base.Init and bound to the cast owner, which is null
		// unless SetOwner received a ShooterBase.
		if (targetter == null) {
			targetter = new ShooterAITargetter_normal();
			targetter.Init(OwnerShooterBase);
		}
	}
	
	protected override void _RunAIEvent(object eventType)
	{
		
	}

	public override void UpdataBTreeBinder()
	{

	}

	public override void ResetGunAIData(GunBase gun)
	{
		
	}
	
	public override void Ready()
	{
		base.Ready();
	}
	
	protected override void _UpdateTickAIData()
	{
		
	}
	
	public override void AddEvent(AI_EVENT_TYPE type, float amount)
	{
		
	}
}
