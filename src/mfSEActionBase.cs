/*
 * Base for status-effect actions: Start, Update and End move state through ENTER, UPDATE and EXIT,
 * and EXIT is also the initial value.
 */
using UnityEngine;

[System.Serializable]
public class mfSEActionBase
{
	[SerializeField]
	public sSEActionInfo data;
	public mfStatusEffectBase OwnerSE;
	public enum STATE
	{
		ENTER,
		UPDATE,
		EXIT,
	}
	public STATE state = STATE.EXIT;

	public virtual void Start()
	{
		state = STATE.ENTER;
	}

    public virtual void Update(float dt)
    {
		state = STATE.UPDATE;
	}

	public virtual void End()
	{
		state = STATE.EXIT;
	}
}
