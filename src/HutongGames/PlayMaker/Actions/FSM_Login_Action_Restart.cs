/*
 * Restarts the game through CEO as soon as the state is entered and logs entry and exit. It never
 * calls Finish.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_Restart : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "FSM_Login_Action_Restart entered!");
            CEO.Instance.RestartGame();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", "FSM_Login_Action_Restart exited!");
        }
    }
}
