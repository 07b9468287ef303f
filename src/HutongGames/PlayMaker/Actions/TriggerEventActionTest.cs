/*
 * Handles each FSM GameObject variable whose name starts with targetStartName. Every Rigidbody
 * under it is woken, has gravity turned on, is pushed away from the activator by force, and moves
 * to the layer named layerName.
 */
using UnityEngine;
using System;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Trigger Event")]
	public class TriggerEventActionTest : FsmStateAction
	{                      
		[RequiredField]
		public string targetStartName;
		[RequiredField]
		public string layerName;		
		[RequiredField]
		public float force;

		public override void OnEnter()
		{
			FsmGameObject fObj = Fsm.Variables.GetFsmGameObject("activator");
			
			NamedVariable[] vars = Fsm.Variables.GameObjectVariables;

			for(int i = 0;i < vars.Length;i++)
			{
				// The prefix match is case-sensitive; an empty prefix matches every GameObject
				// variable, the activator included.
				if(vars[i].Name.StartsWith(targetStartName))
				{
					FsmGameObject targetVars = Fsm.Variables.GetFsmGameObject(vars[i].Name);
					_Force(targetVars.Value, fObj.Value);
				}
			}

			Finish();
		}

		void _Force(GameObject target, GameObject activator)
		{
			Rigidbody[] rigidbodies = target.GetComponentsInChildren<Rigidbody>();
			if(rigidbodies != null && rigidbodies.Length > 0)
			{
				int layer = LayerMask.NameToLayer(layerName);
				for(int i = 0;i < rigidbodies.Length;i++)
				{
					rigidbodies[i].WakeUp();
					rigidbodies[i].useGravity = true;

					Vector3 dir = rigidbodies[i].transform.position - activator.transform.position;
					// A body sitting exactly at the activator's position normalizes to a zero
					// vector and gets no push.
					dir.Normalize();
					rigidbodies[i].AddForce(dir * force);
					rigidbodies[i].gameObject.layer = layer;
				}
			}
		}
	}
}
