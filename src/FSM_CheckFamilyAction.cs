/*
 * PlayMaker action that, on entering its state, sends noFamilyEvent when the local user has no
 * family and haveFamilyEvent otherwise.
 */
using HutongGames.PlayMaker;
using Singleton;

[ActionCategory("Game Result UI")]
public class FSM_CheckFamilyAction : FsmStateAction
{
	[RequiredField]
	public FsmEvent	noFamilyEvent;
	public FsmEvent haveFamilyEvent;

	public override void OnEnter()
	{
		if(Singleton<LocalUserData>.Instance.family == null)
		{
			Fsm.Event(noFamilyEvent);
		}
		else
		{
			Fsm.Event(haveFamilyEvent);
		}
	}
}
