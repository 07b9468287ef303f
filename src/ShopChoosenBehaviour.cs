/*
 * When the Animator leaves the state this behaviour is attached to, it looks for a MercenaryStand
 * on the Animator's object or its parents and clears its mercenary. If there is no stand, nothing
 * happens.
 */
using UnityEngine;

public class ShopChoosenBehaviour : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{		
		MercenaryStand mercenaryStand = animator.gameObject.GetComponentInParent<MercenaryStand>();
		if (mercenaryStand != null)
		{
			mercenaryStand.ClearMercenary();
		}
	}
}
