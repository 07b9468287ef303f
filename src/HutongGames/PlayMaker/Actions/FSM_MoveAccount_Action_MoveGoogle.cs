/*
 * Google variant of the move-platform step: sets TargetPlatform to the localized Google label,
 * creates a temporary Google platform through PlatformManager and logs into the returned instance.
 * The login result goes to the shared _OnSuccessLogin check. OnEnter and OnExit only add log lines
 * around this.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_MoveGoogle : FSM_MoveAccount_Action_MovePlatform
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            Debug.Log("[Platform]", " MoveGoogle Start!");

            _LoginPlatform();
        }

        // Code that runs when exiting the state.
        public override void OnExit()
        {
            Debug.Log("[Platform]", " MoveGoogle End!");
        }

        protected override void _LoginPlatform()
        {
            FsmString targetPlatform = Fsm.Variables.GetFsmString("TargetPlatform");
            targetPlatform.Value = Localization.Get("Label_Platform_Google");
            BasePlatform tempPlatform = Singleton.Singleton<PlatformManager>.Instance.CreateTempPlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);
            // base._LoginPlatform is not called, so the loading indicator is not shown at the
            // start.
            tempPlatform.Login4Platform(this._OnSuccessLogin);
        }
    }
}
