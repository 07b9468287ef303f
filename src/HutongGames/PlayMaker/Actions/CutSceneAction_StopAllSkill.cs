/*
 * PlayMaker action that cancels skills in progress through BattlePlayerManager on entry and
 * finishes at once; enemyOnly, true by default, is passed through unchanged.
 */
using UnityEngine;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CutScene")]
	[Tooltip("모든유저들에게 현재 진행중인 스킬은 캔슬 한다.")]
	public class CutSceneAction_StopAllSkill : FsmStateAction 
	{
		public bool enemyOnly = true;

		public CutSceneAction_StopAllSkill()
		{
		}

		public override void OnEnter()
		{
			_StopAllSkills();
			Finish();
		}

		private void _StopAllSkills()
		{
			Singleton<BattlePlayerManager>.Instance.StopAllSkills(enemyOnly);
		}
	}
}
