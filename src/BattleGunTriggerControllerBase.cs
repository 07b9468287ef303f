/*
 * Paces a battle gun's shots with a ticker built from the owner gun's fire rate. Trigger arms the
 * ticker. Update advances it by dt and rebuilds it if FireRate changed while it runs. Each tick
 * calls CallBackTickFn, which forwards a FireQueueInfo to callbackFn. Detrigger gives the ticker
 * one zero-length Update if none ran since Trigger, then stops and resets it. Subclasses override
 * the tick callback and burst counting.
 */
using UnityEngine;
using MAFIA;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleGunTriggerControllerBase 
{
	public GunBase OwnerGun;
	public GUN_TRIGGER_STATE gunTriggerState = GUN_TRIGGER_STATE.ENDTRIGGER;
	public System.Action<FireQueueInfo> callbackFn;
	
	protected const float BULLET_BATCH_PROCESSTIME = 0.2f;
	protected ObscuredInt _burstsCount = 0;
	protected float _lastShotTime;
	protected MAFIA.mfTickerEx _ticker = new mfTickerEx();
	protected bool _dirtyTriggerUpdate = false;
	float _oldFirerate = 0;

	public void ReFirerateTime()
	{
		_ticker.RecalcurateTickTime( OwnerGun.FireRate );
	}
	
	public void ResetTimer()
	{
		_InitGunData();
		_ticker.StartTimer();
	}

	public virtual void Trigger()
	{
		gunTriggerState = GUN_TRIGGER_STATE.TRIGGER;
		
		_InitGunData();
		_ticker.StartTimer();
		_dirtyTriggerUpdate = false;
	}

	public virtual void Detrigger()
	{
		gunTriggerState = GUN_TRIGGER_STATE.DETRIGGER;
		
		// If no Update ran since Trigger, this zero-time Update gives the ticker one update before
		// it is stopped.
		if( ! _dirtyTriggerUpdate )
		{
			Update( 0f );
		}
		_EndTrigger();

	}

	public void DetriggerForce()
	{
		gunTriggerState = GUN_TRIGGER_STATE.DETRIGGER;
		_EndTrigger();
	}

	protected virtual void _EndTrigger()
	{
		gunTriggerState = GUN_TRIGGER_STATE.ENDTRIGGER;
		_ResetTicker();
	}

	public virtual void Reset()
	{
		Detrigger();
	}
	
	public virtual void Update( float dt )
	{
		_dirtyTriggerUpdate = true;

		if( _ticker != null )
		{				
			// Compared against the rate cached by _InitGunData; a change while the ticker is
			// running rebuilds it with the new rate.
			if (_oldFirerate != OwnerGun.FireRate && _ticker.IsStop() == false) 
			{
				_InitGunData();
				_ticker.StartTimer();			
			}
			_ticker.Update( dt );
		}
	}

	public virtual void RecoverBurstsCount()
	{
	}
	
	protected virtual void _InitGunData()
	{
		_oldFirerate = OwnerGun.FireRate;
		_ticker.Init( _oldFirerate, BULLET_BATCH_PROCESSTIME, true );
		_ticker.SetCallBack(new System.Action<FireQueueInfo>(CallBackTickFn), new System.Action<FireQueueInfo>(CallBackTickFn));
	}
	
	protected void _ResetTicker()
	{
		_ticker.ResetTimer();
		_ticker.StopTimer();
	}
	
	protected virtual void CallBackTickFn(FireQueueInfo fireInfo)
	{		
		if (null != callbackFn)
		{
			callbackFn(fireInfo);
		}
		
		_lastShotTime = Time.time;
	}
	
	public bool CanFire()
	{
		return _ticker.IsReady();
	}

	public void FireTimeReset()
	{
		_lastShotTime = 0f;
		_ticker.ResetReadyTime();
	}
}
