/*
 * Facebook variant of the move-platform step: sets TargetPlatform to the localized Facebook label,
 * creates a temporary Facebook platform and logs into it, then hands the result to the shared
 * _OnSuccessLogin check.
 */
using MafiaDebug;
using UnityEngine;
using MasterData;
using HutongGames.PlayMaker;
using Debug = MafiaDebug.Debug;

namespace HutongGames.PlayMaker.Actions
{
     [ActionCategory ("Move Account Event")]
    public class FSM_MoveAccount_Action_MoveFaceBook : FSM_MoveAccount_Action_MovePlatform
    {
        // Code that runs on entering the state.
        public override void OnEnter()
        {
            Debug.Log("[Platform]", " MoveFaceBook Start!");

            _LoginPlatform();
        }

        // Code that runs when exiting the state.
        public override void OnExit()
        {
            Debug.Log("[Platform]", " MoveFaceBook End!");
        }

        /// <summary>
        /// This override does not call base._LoginPlatform, so the loading indicator is not turned
        /// on here, though _OnSuccessLogin still turns it off.
        /// </summary>
        protected override void _LoginPlatform()
        {
            FsmString targetPlatform = Fsm.Variables.GetFsmString("TargetPlatform");
            targetPlatform.Value = Localization.Get("Label_Platform_Facebook");
            Singleton.Singleton<PlatformManager>.Instance.CreateTempPlatform(WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK);
            Singleton.Singleton<PlatformManager>.Instance.GetMoveTargetPlatform.Login4Platform(this._OnSuccessLogin);
        }
    }
}
