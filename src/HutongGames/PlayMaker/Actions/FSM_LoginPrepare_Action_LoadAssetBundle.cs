/*
 * Asset bundle step: logs the CDN start and end around the state and sets the title state to
 * CheckAssetBundle. It then waits one frame and waits again for the asset bundle controller's
 * update check. Finish runs only after that nested coroutine has ended.
 */
using HutongGames.PlayMaker.Actions;
using MAFIA;
using Singleton;
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Prepare Event")]
    public class FSM_LoginPrepare_Action_LoadAssetBundle : FsmStateAction
    {
        public override void OnEnter()
        {
            MafiaAnswer.Log("Login Flow", "CDN Start");
            //assetbundle
            StartCoroutine(_LoadAssetBundle());
        }

        public override void OnExit()
        {
            MafiaAnswer.Log("Login Flow", "CDN End");
        }

        IEnumerator _LoadAssetBundle()
        {
            CEO.Instance.mainTitleState = MailTiltleState.CheckAssetBundle;

            yield return null;

            yield return StartCoroutine(AssetBundleController.Instance.CheckAssetBundleUpdate());

            Finish();
        }
    }
}
