/*
 * An entry state that only writes a log line; it calls neither Finish nor Fsm.Event, so the action
 * itself does not end the state.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_MoveAccount : FsmStateAction
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            _InitData();
        }

        private void _InitData()
        {
            Debug.Log("[Platform]", " MoveAccount Start!");
        }
    }
}
