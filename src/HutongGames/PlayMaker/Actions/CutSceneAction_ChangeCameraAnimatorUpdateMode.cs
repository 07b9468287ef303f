/*
 * A PlayMaker action that finds the camera of the chosen type through the game's camera manager
 * and sets its Animator's update mode to animatorMode. It does nothing when the camera has no
 * Animator, and it finishes at once.
 */
using UnityEngine;
using MAFIA;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CutScene")]
    [Tooltip("Camera의 component중 animator의 updateType을 바꿉니다.")]
    public class CutSceneAction_ChangeCameraAnimatorUpdateMode : FsmStateAction
    {
        public InGameCameraManager.CAMERA_TYPE cameraType;
        public AnimatorUpdateMode animatorMode;
        
        private Camera _camera;
        private Animator _cameraAnimator;

        void _InitData()
        {
            _camera = Singleton<GameManager>.Instance.cameraManager.GetCamera(cameraType);
            // If no camera is found, _cameraAnimator keeps the value from an earlier entry, and
            // that Animator is the one changed.
            if(_camera!= null)
            {
                _cameraAnimator = _camera.GetComponent<Animator>();
            }
        }

        void _SetAnimatorUpdateMode()
        {
            if(_cameraAnimator != null)
            {
                _cameraAnimator.updateMode = animatorMode;
            }
        }

        public override void OnEnter()
        {
            _InitData();
            _SetAnimatorUpdateMode();
            Finish();
        }
    }
}
