/*
 * Pre-battle scene that holds the player and opponent stands. Several steps go to a PlayMaker FSM
 * as named events: Cancel, Ready and FriendlyReady. Init shows the scene with the player's stand
 * and hides the opponent stand until EnemySpotted or TutorialEnemySpotted fills it.
 */
using UnityEngine;

public class ReadyForBattleBase : CameraRenderObject {
	public PlayMakerFSM FSM;

	public ReadyForBattleStand myStand;
	public ReadyForBattleStand opponentStand;

	public UITweener cameraShakerTween;

	private Vector3 _initialCameraLocalPosition = Vector3.zero;

	public void Awake() {
		_initialCameraLocalPosition = camera.transform.localPosition;
	}

	public virtual void Init() {
		gameObject.SetActive(true);
		
		if (myStand != null) {
			myStand.UpdateStand(false);
		}

		if (opponentStand != null) {
			opponentStand.gameObject.SetActive(false);
		}
	}

	public void Cancel() {
		FSM.SendEvent("Cancel");

		if (opponentStand != null) {
			opponentStand.gameObject.SetActive(false);
		}
	}
	
	public void TutorialEnemySpotted() {
		if(opponentStand != null)
			opponentStand.UpdateStandToJack();
	}

	public void EnemySpotted() {
		if (opponentStand != null) {
			opponentStand.UpdateStand(true);
		}
	}

	/// <summary>
	/// Every state other than PVP sends FriendlyReady.
	/// </summary>
	public void SearchForPVP(DefsEnum.BATTLE_POPUP_STATE state = DefsEnum.BATTLE_POPUP_STATE.PVP) {
		if (state == DefsEnum.BATTLE_POPUP_STATE.PVP) {
			FSM.SendEvent("Ready");
		}
		else {
			FSM.SendEvent("FriendlyReady");
		}
		
		if (myStand != null) {
			myStand.TrigSearchAnimation();
		}
	}

	public void ShakeCamera() {
		if (cameraShakerTween != null) {
			cameraShakerTween.enabled = true;
			// The tween is reset before it plays, so a repeated shake starts from the beginning.
			cameraShakerTween.ResetToBeginning();
			cameraShakerTween.PlayForward();
		}
	}
}
