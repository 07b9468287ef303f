/*
 * PlayMaker action that, on state entry, calls End on the ResultElementBaseUI of the assigned
 * object, and does nothing when that component is absent.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
[ActionCategory("Game Result UI")]
public class ElementClosingEndAction : FsmStateAction
{
	public FsmGameObject	elementUIObject;

	public ElementClosingEndAction()
	{
	}

	public override void OnEnter()
	{
		global::ResultElementBaseUI result_ui = elementUIObject.Value.GetComponent<global::ResultElementBaseUI>();
		if( null != result_ui )
		{
			result_ui.End();
		}
	}
}
}
