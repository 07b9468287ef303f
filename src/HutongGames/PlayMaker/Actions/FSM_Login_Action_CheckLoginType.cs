/*
 * Branches on the stored autoLogin preference: true sends AUTO_LOGIN and false sends MANUAL_LOGIN.
 * If the key was never saved, the default of true applies, so a first run goes to auto login.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_CheckLoginType : FsmStateAction
    {


        public override void OnEnter()
        {
            MafiaDebug.Debug.Log("[Platform]", "CheckLoginType entered!");
            _CheckLoginType();
        }

        public override void OnExit()
        {
            MafiaDebug.Debug.Log("[Platform]", " CheckLoginType exited!");
        }

        void _CheckLoginType()
        {
            if (MafiaPlayerPrefs.GetBool("autoLogin", true))
                Fsm.Event("AUTO_LOGIN");
            else
                Fsm.Event("MANUAL_LOGIN");
        }
    }
}
