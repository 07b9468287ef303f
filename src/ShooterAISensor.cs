/*
 * Sensor that reselects its target on a timer: the first selection comes after a random 0.5–1 s,
 * and each selection re-arms the ticker for a random 0–0.5 s, so shooters retarget at staggered
 * times.
 */
using UnityEngine;
using MAFIA;
using MafiaDebug;

public class ShooterAISensor : UnitAISensor
{
	mfTicker ticker = new mfTicker();
	
	public ShooterAISensor(AIBase Owner) : base(Owner)
	{
	}

	public override void Init()
	{
		ticker.Init(Random.Range(0.5f, 1.0f));
		ticker.StartTimer();
		ticker.SetCallBack(_TargetUpdate);
	}

	void _TargetUpdate()
	{
		_SelectTarget_Temp();
		ticker.Init(Random.Range(0.0f, 0.5f));
		ticker.StartTimer();
	}
	
	public override void Update(float dt)
	{
		base.Update(dt);
		
		if (ticker != null) {
			ticker.Update(dt);
		}
	}
	
	protected override void _UpdateTarget()
	{
		_SelectTarget_Temp();
	}
}
