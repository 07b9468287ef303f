/*
 * Uses the same burst logic as the manual trigger, with press and release swapped. Trigger only
 * marks the state ended, and Detrigger starts the burst through _Trigger, so shots begin on
 * release. Once burstsCount is spent, the burst ends through the base Detrigger.
 */
using UnityEngine;
using MAFIA;


public class BattleGunTriggerController_ManualZoom : BattleGunTriggerControllerBase
{
	private bool _checkEndTrigger = false;
	
	public override void Trigger()
	{
		gunTriggerState = GUN_TRIGGER_STATE.ENDTRIGGER;
	}

	public override void Detrigger()
	{
		_Trigger();
	}

	private void _Trigger()
	{
		if( ! _CanTrigger() ) 
		{
			return;
		}
	
		base.Trigger();
		RecoverBurstsCount ();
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
		
		if( 0 >= _burstsCount
		   && GUN_TRIGGER_STATE.DETRIGGER != gunTriggerState )
		{
			_Detrigger();
		}			
	}
	
	private bool _CanTrigger()
	{
		bool val = true;
		
		// Because Trigger sets ENDTRIGGER, a release after a press starts a burst only when the
		// ticker is ready.
		return ( GUN_TRIGGER_STATE.ENDTRIGGER != gunTriggerState
		        || _ticker.IsReady() == val );
	}	
}
