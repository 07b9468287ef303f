/*
 * Plays a camera animation when the skill starts, but only if the owning shooter is controlled on
 * this client, then ends the state at once.
 */
using UnityEngine;

public class SkillAction_CameraAnimation : SkillActionBase
{
	public CameraAnimation camaraAnimation;	
	
	ShooterBase myShooter;
	
	public override void OnStartState()
	{
		_SetPaketData();
		_SetShooter();
		_RunCameraEffect();
		_OnEndState();
	}

	void _SetShooter()
	{
		myShooter = BattleObject.GetOwnerShooter(OwnerBehaviour.OwnerObj);
	}
	
	void _RunCameraEffect()
	{
		// A missing shooter or one controlled by another player skips the animation; the state
		// still ends.
		if( myShooter != null && myShooter.player.playerInfo.playerData.controlledTarget == true )
		{
			Singleton.Singleton<GameManager>.Instance.cameraManager.PlayCameraAnimation(camaraAnimation);
		}
	}
	
	void _OnEndState()
	{
		EndState(null);		
	}
}
