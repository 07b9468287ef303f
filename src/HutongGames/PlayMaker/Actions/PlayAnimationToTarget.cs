/*
 * Asks the tutorial actions to switch the animation of the chosen character part on the given
 * battle team when the state is entered; it sends no event.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 타겟의 특정 파츠의 애니메이션을 실행합니다.")]
    public class PlayAnimationToTarget : FsmStateAction
    {
		public MAFIA.BATTLE_TEAM target;
		public MAFIA.CharType type;
		public MafiaAnimationType id;
        public override void OnEnter()
        {
			TutorialActions.instance.ChangeTargetAnimation(target, type, id);
		}
    }
}
