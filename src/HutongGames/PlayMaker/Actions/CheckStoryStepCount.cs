/*
 * Tests whether the story_step in the scenario manager's progress equals step and fires TRUE or
 * FALSE; unset events are skipped.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("가장 마지막에 한 스탭과 지정 스탭이 동일한지 체크합니다.")]
    public class CheckStoryStepCount : FsmStateAction
    {
        public FsmInt step;

        public FsmEvent TRUE;
        public FsmEvent FALSE;

        public bool CheckAlways = false;

        public override void OnEnter()
        {
            // The entry check runs only in one-shot mode; with CheckAlways set, the first result
            // comes from OnUpdate and repeats every frame.
            if (CheckAlways == false)
            {
                if (IsEqual((uint)step.Value) == true)
                {
                    if (TRUE != null)
                        Fsm.Event(TRUE);
                }
                else
                {
                    if (FALSE != null)
                        Fsm.Event(FALSE);
                }
            }
        }

        public override void OnUpdate()
        {
            if (CheckAlways == false)
                return;

            if (IsEqual((uint)step.Value) == true)
            {
                if (TRUE != null)
                    Fsm.Event(TRUE);
            }
            else
            {
                if (FALSE != null)
                    Fsm.Event(FALSE);
            }
        }

        bool IsEqual(uint step)
        {
             // Exact equality only: being past the step counts as FALSE, e.g. a story_step of 8
             // against a step of 7.
             return ScenarioManager.Instance.PlayInfo.Progress.story_step == step;
        }
    }
}
