/*
 * PlayMaker action that copies the FSM string variable into an NGUI label's text on entering. With
 * no label it finishes at once; otherwise it does not call Finish itself.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom Event")]
	public class SetNGUIString : FsmStateAction
	{
		[RequiredField]
		public UILabel nguiLabel;

		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmString stringVariable;          

		public override void Reset()
		{
			nguiLabel = null;
			stringVariable = null;
		}
		
		public override void OnEnter()
		{
			if(nguiLabel == null)
			{
				Finish();
				return;
			}
			nguiLabel.text = stringVariable.Value;
		}
	}
}
