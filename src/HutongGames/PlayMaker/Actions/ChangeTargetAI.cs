/*
 * Hands the chosen team, character type and AI type to the shared tutorial actions so that
 * target's AI changes on state entry.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("해당 타겟의 AI를 조절합니다.")]
    public class ChangeTargetAI : FsmStateAction
    {
        public MAFIA.BATTLE_TEAM target;
        public MAFIA.CharType type;
        public MAFIA.UNIT_AI_TYPE id;

        public override void OnEnter()
        {
            TutorialActions.instance.ChangeTargetAI(target, type, id);
        }
    }
}
