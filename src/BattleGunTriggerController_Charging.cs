/*
 * Charging trigger that fires once, on release, instead of on ticks. Trigger records the press
 * time; Detrigger stops the ticker and sends one FireQueueInfo that carries the charge fraction.
 */
using UnityEngine;
using MAFIA;

public class BattleGunTriggerController_Charging : BattleGunTriggerControllerBase
{
	protected float _chagingStartTime;

	public override void Trigger()
	{
		gunTriggerState = GUN_TRIGGER_STATE.TRIGGER;
		
		RecoverBurstsCount();
		
		_chagingStartTime = Time.time;
	}

	
	public override void Detrigger()
	{
		gunTriggerState = GUN_TRIGGER_STATE.DETRIGGER;
		
		_EndTrigger();
		
		float deltaTime = Time.time - _chagingStartTime;
		// Held 0.5 s with a chargingDuration of 2, this gives 0.25; holding longer than the
		// duration clamps it to 1.
		float normalTime = Mathf.Clamp01( deltaTime / ( float )OwnerGun.gunData.NowGunStat.chargingDuration );
		
		CallBackTickFn( new FireQueueInfo( 0, normalTime, Time.time ) );
	}

	protected override void _EndTrigger()
	{
		base._EndTrigger();
	}
	
	public override void RecoverBurstsCount()
	{
		_burstsCount = 1;
	}

	protected override void _InitGunData()
	{		
		_ResetTicker();
	}
	
	protected override void CallBackTickFn(FireQueueInfo fireInfo)
	{			
		_lastShotTime = Time.time;
		
		if( null != callbackFn )
		{
			callbackFn( fireInfo );
		}
	}
}
