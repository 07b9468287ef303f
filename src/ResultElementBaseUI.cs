/*
 * One step of a result sequence. EndElement calls the nextElement callback, and OnClickNextStep
 * sends "Click" to the step's PlayMaker FSM.
 */
using System;

public class ResultElementBaseUI : GameResultBaseUI
{
	public Action nextElement;
	public PlayMakerFSM fsm;

	public virtual void EndElement()
	{

		if (null != nextElement)
			nextElement();
	}

	public virtual void End()
	{
		gameObject.SetActive(false);
	}

	public virtual void OnClickNextStep()
	{
		if(null != fsm)
			fsm.SendEvent("Click");
	}
}
