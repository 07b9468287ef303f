using UnityEngine;
using Singleton;
using MAFIA;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CutScene")]
	[Tooltip("Player의 MainShooter의 현재 재생중인 애니메이션이 끝날때까지 기다린다.")]
	public class CutSceneAction_WaitNowAnimationPlayer : FsmStateAction 
	{
		public FsmGameObject playerData;

		private Player _player;
		private ShooterBase _mainShooter;
		private MafiaBaseAnimator _animator;

		public CutSceneAction_WaitNowAnimationPlayer()
		{
		}

		private void _InitData()
		{
			if (playerData != null)
			{
				_player = playerData.Value.GetComponent<Player>();
			}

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

		/// <summary>
		/// Reads layer 0 only and compares normalizedTime with one full play of the clip; a looping
		/// state keeps normalizedTime growing, so it ends once that passes one.
		/// </summary>
		private bool _AnimatorIsPlaying()
		{
			return _animator.animator.GetCurrentAnimatorStateInfo(0).normalizedTime <
				1f;
		}

		private void _CheckFinish()
		{
			if (!_AnimatorIsPlaying())
			{
				Finish();
			}
		}

		public override void OnEnter()
		{
			_InitData();
		}

		/// <summary>
		/// Assumes _InitData found an animator; with none, _AnimatorIsPlaying throws every update.
		/// </summary>
		public override void OnUpdate()
		{
			_CheckFinish();
		}
	}
}
