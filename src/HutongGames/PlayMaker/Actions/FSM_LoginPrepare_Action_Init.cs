/*
 * First login-prepare step: writes the start of the login scene to the debug log and the
 * MafiaAnswer log, then finishes on the same frame.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_Init : FsmStateAction
    {
        public override void OnEnter()
        {
            _InitData();
            Finish();
        }

        void _InitData()
        {
            MafiaDebug.Debug.Log("[Platform]", " LoginSceneController Start");

            MafiaAnswer.Log("Login Flow", "Login Scene Start");
        }
    }
}
