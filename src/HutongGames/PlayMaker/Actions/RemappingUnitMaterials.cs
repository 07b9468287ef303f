/*
 * PlayMaker action that, on entering, resolves the owner target and refreshes its cached Unit
 * component through UpdateCache. It then finishes in the same call, so it never runs per frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Rendering)]
	[Tooltip("Remapping Unit Materials!")]
	public class RemappingUnitMaterials : ComponentAction<Unit>
	{
		[RequiredField]
		[CheckForComponent(typeof(Unit))]
		public FsmOwnerDefault gameObject;

		public override void Reset()
		{
			gameObject = null;
		}
		
		public override void OnEnter()
		{
			_ResetUnitEmitter();
			Finish();
		}

		void _ResetUnitEmitter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (!UpdateCache(go))
				return;

		}
	}
}
