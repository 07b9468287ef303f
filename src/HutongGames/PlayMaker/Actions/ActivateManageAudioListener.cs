/*
 * PlayMaker state action that, on entering its state, passes the required activate flag to the
 * SoundManager singleton's UpdateManagerListener and raises no event afterward.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("Manage Audio Listener를 조정합니다.")]
    public class ActivateManageAudioListener : FsmStateAction
    {
        [RequiredField]
        public FsmBool activate;

        

        public override void OnEnter()
        {
            Singleton.Singleton<SoundManager>.Instance.UpdateManagerListener(activate.Value);
            
        }
    }
}
