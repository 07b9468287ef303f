/*
 * Shows a screen effect while the status effect lasts, only for the controlled-target player
 * unless the check is off; exit hides it only if enter showed it.
 */
using UnityEngine;
using Singleton;

public class mfSEActionBehaviour_ScreenEffect : mfSEActionBehaviourBase {
	public BaseScreenEffect effectPrefab;
	private bool show;
	public bool checkControlledTarget = true;

	#region Overrides
	// Use this for initialization
	public override void OnEnter () {
		base.OnEnter ();
		show = false;
		//check player is me
		if ((checkControlledTarget && _OwnerSE.OwnerSEHolder.OwnerPlayer.playerInfo.playerData.controlledTarget)
				|| !checkControlledTarget) {
			show = true;			
		}
		//show
		if (show) {
            Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Show(effectPrefab.gameObject);
		}
    }

	public override void OnExit () {
		base.OnExit ();
		//hide
		if (show) {
            // Hide is keyed by the prefab's name, while Show was given its game object.
            Singleton<GameManager>.Instance.inGameUI.screenEffectManager.Hide(effectPrefab.name);
		}
	}
	#endregion Overrides

	#region BehaviourMethod
	#endregion BehaviourMethod
}
