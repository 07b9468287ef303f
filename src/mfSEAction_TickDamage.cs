/*
 * Creates a status-effect action that holds its owning effect and action data, with an Update
 * override that leaves the per-frame step empty.
 */
using UnityEngine;

public class mfSEAction_TickDamage : mfSEActionBase
{
    public Unit target;
	private float damage;

	public static mfSEActionBase Create(mfStatusEffectBase se, sSEActionInfo data)
	{
		return new mfSEAction_TickDamage()
		{
			OwnerSE = se,
			data = data
		};
	}

	public override void Update(float dt)
	{
	}
}
