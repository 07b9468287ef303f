/*
 * PlayMaker action that starts an animation on the main shooter of the player held in playerData.
 * On entry it follows the chain from player to main shooter to animator. It then either starts the
 * animation by ID or sets a trigger on the underlying Animator, and it finishes at once without
 * waiting for the animation to end.
 */
using UnityEngine;
using Singleton;
using MAFIA;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CutScene")]
	[Tooltip("Player의 MainShooter의 Animation을 재생합니다.")]
	public class CutSceneAction_PlayAnimationPlayer : FsmStateAction 
	{
		public enum ANIMATION_TYPE
		{
			ID = 0,
			TRIGGER_NAME = 1,
		}

		public ANIMATION_TYPE animationType;
		public int animationID;
		public string animationTriggerName;
		public FsmGameObject playerData;

		private Player _player;
		private ShooterBase _mainShooter;
		private MafiaBaseAnimator _animator;

		public CutSceneAction_PlayAnimationPlayer()
		{
		}

		private void _InitData()
		{
			if (playerData != null)
			{
				_player = playerData.Value.GetComponent<Player>();
			}

			// Each missing link in the chain ends the lookup early.
			if (_player == null)
			{
				return;
			}

			_mainShooter = _player.GetMainShooter();

			if (_mainShooter == null)
			{
				return;
			}

			_animator = _mainShooter.mafiaAnimator;
		}

		private void _PlayAnimation()
		{
			if (_animator != null)
			{
				if (animationType == ANIMATION_TYPE.ID)
				{
					_animator.StartAnimationByID(animationID);
				}
				else
				{
					// Trigger mode goes straight to the Unity Animator instead of
					// StartAnimationByID.
					_animator.animator.SetTrigger(animationTriggerName);
				}
			}
		}

		public override void OnEnter()
		{
			_InitData();
			_PlayAnimation();
			Finish();
		}
	}
}
