/*
 * Automatic fire: each press loads a burst count large enough to act as unlimited. Every tick
 * fires through callbackFn and decrements the count, and the trigger detriggers once the count
 * reaches zero.
 */
using UnityEngine;
using MAFIA;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleGunTriggerController_Auto : BattleGunTriggerControllerBase
{
	public override void Trigger()
	{
		base.Trigger();
		RecoverBurstsCount();
	}
	
	public override void Detrigger()
	{
		base.Detrigger();
		_EndTrigger();
	}
	
	protected override void _EndTrigger()
	{
		base._EndTrigger();
	}

	public override void RecoverBurstsCount()
	{
		_burstsCount = 9999; //자동총은 카운트 9999로 쏜다.
	}

	protected override void _InitGunData()
	{
		base._InitGunData();
	}
	
	protected override void CallBackTickFn(FireQueueInfo fireInfo)
	{
		_lastShotTime = Time.time;
		
		// With no callback set, the count is not decremented.
		if( 0 < _burstsCount )
		{
			if( null != callbackFn )
			{
				callbackFn( fireInfo );
				_burstsCount--;
			}
		}
		
		if( 0 >= _burstsCount ) //버스트 조건을 만족하면 디트리거 호출
		{
			Detrigger();
		}
	}
}
