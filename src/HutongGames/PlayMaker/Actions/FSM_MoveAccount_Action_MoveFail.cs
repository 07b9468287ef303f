/*
 * Failure end state for the account move: it logs and deactivates the move-account FSM's object
 * through EndMoveAccount, without touching saved preferences or platform logins.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_MoveFail : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            _InitData();
        }

        private void _InitData()
        {
            Debug.Log("[Platform]", " FSM_MoveAccount_Action_MoveFail!");

            Singleton.Singleton<PlatformController>.Instance.EndMoveAccount();

        }
    }
}
