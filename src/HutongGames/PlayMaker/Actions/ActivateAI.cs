/*
 * PlayMaker state action that, on entering its state, asks the shared TutorialActions instance to
 * switch AI for the chosen team on or off, then fires finished if assigned.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using MAFIA;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("AI를 껏다 켯다 합니다.")]
    public class ActivateAI : FsmStateAction
    {
        public BATTLE_TEAM target;
        
        public FsmBool isActivate;

        public FsmEvent finished;

        public override void OnEnter()
        {
            TutorialActions.instance.ActivateAI(target,isActivate.Value);
            if (finished != null)
                Fsm.Event(finished);
        }
    }
}
