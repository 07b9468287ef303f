/*
 * Finds the user's skill with group ID 1 and applies isLock to the throw skill button through the
 * tutorial actions; then, on each update, fires finished once that skill reports it can be used.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("스킬버튼에 대하여 조절해줍니다. lock상태가 있다면 enable/disable해줍니다.")]
    public class ControlToThrowSkillButton : FsmStateAction
    {
        public FsmBool isLock;
        public FsmEvent finished;

        public mfSkillBase throwSkill;

        void _SetThrowSkill()
        {
            var player = BattlePlayerManager.Instance.GetUserPlayer();
            if (player == null || player.skillManager == null || player.skillManager.nowSkills == null)
                return;

            // If several skills have group ID 1, the last one enumerated wins; with none,
            // throwSkill keeps its previous value.
            foreach (var pair in player.skillManager.nowSkills)
            {
                if (pair.Value == null || pair.Value.skillData == null)
                    continue;

                if(pair.Value.skillData.skillGroupID == 1u)
                {
                    throwSkill = pair.Value;
                }
            }
        }

        public override void OnEnter()
        {
            _SetThrowSkill();
            TutorialActions.instance.SetThrowSkillButton(isLock.Value);
        }

        public override void OnUpdate()
        {
            if (finished == null)
                return;

            // A null throwSkill also fires finished, so the state does not wait when no matching
            // skill was found.
            if(throwSkill == null || throwSkill.CanUse(true) == true) //true입력은 로딩각을 뜻한다.
            {
                Fsm.Event(finished);
            }
        }
    }
}
