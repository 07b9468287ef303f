/*
 * Asks the battle server client to send the exit-battle packet, then fires done if it is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("인게임에 대한 종료이벤트를 호출해줍니다.")]
    public class InGameExit : FsmStateAction
    {
        FsmEvent done;

        public override void OnEnter()
        {
            // A failure while sending is logged and swallowed, so the done event still fires.
            try
            {
                Singleton<BattleServerClient>.Instance.sendPacketHandler.SendExitBattle();
            }
            catch(System.Exception e)
            {
                Debug.LogError(e.Message);
            }
			
			if (null != done)
            {
                Fsm.Event(done);
            }
        }
    }
}
