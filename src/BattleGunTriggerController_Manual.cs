/*
 * Burst trigger: a press loads burstsCount from the current gun stat and each tick fires one shot.
 * The public Detrigger does nothing, so the trigger ends itself through _Detrigger once the burst
 * is spent.
 */
using UnityEngine;
using MAFIA;

public class BattleGunTriggerController_Manual : BattleGunTriggerControllerBase
{
	private bool _checkEndTrigger = false;
	
	public override void Trigger()
	{
		if( ! _CanTrigger() )
		{
			return;
		}
		
		base.Trigger();
		RecoverBurstsCount ();
	}

	public override void Detrigger()
	{
	}
	
	private void _Detrigger()
	{
		base.Detrigger ();
	}
	
	protected override void _EndTrigger()
	{
		base._EndTrigger();
	}

	public override void RecoverBurstsCount()
	{
		_burstsCount = OwnerGun.gunData.NowGunStat.burstsCount;
	}

	protected override void _InitGunData()
	{
		base._InitGunData();
	}
	
	protected override void CallBackTickFn(FireQueueInfo fireInfo)
	{
		_lastShotTime = Time.time;
		
		if( 0 < _burstsCount )
		{
			if(  null != callbackFn )
			{
				callbackFn( fireInfo );
				_burstsCount--;
			}
		}
		
		// The DETRIGGER check stops re-entry: the base Detrigger sets that state before it may run
		// a ticker Update that calls back here.
		if( 0 >= _burstsCount
		   && GUN_TRIGGER_STATE.DETRIGGER != gunTriggerState )
		{
			_Detrigger();
		}			
	}
	
	private bool _CanTrigger()
	{
		bool val = true;
		
		// A press is accepted while a trigger is still active, or after it has ended once the
		// ticker reports ready.
		return ( GUN_TRIGGER_STATE.ENDTRIGGER != gunTriggerState
		        || _ticker.IsReady() == val );
	}	
}
