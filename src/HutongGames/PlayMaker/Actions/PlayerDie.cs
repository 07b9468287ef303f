/*
 * Calls OnDie on the user's player if there is one, then fires finished; with no user player it
 * only fires the event.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("플레이어를 DIE시킵니다.( 차량 폭파 )")]

    public class PlayerDie : FsmStateAction
    {
        public FsmEvent finished;

        public override void OnEnter()
        {
            MAFIA.Player user = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
            if(null != user)
            {
                user.OnDie();
            }

            if(null != finished)
            {
                Fsm.Event(finished);
            }
        }
    }
}
