/*
 * Narrows the field of view while the firing state runs. The Shooter, the camera controller and
 * the shooter camera are looked up from FSM variables once each and then cached. Each frame, the
 * FOV moves by fovDecrementSpeed per second, stays between maxFov and the starting FOV, and is
 * passed to the controller's SetFOV.
 */
using UnityEngine;


namespace HutongGames.PlayMaker.Actions
{
    public class ShooterFiringState : FsmStateAction
    {
        /// <summary>
        /// A negative rate shrinks the FOV; it is multiplied by deltaTime, so it is units per
        /// second.
        /// </summary>
        public FsmFloat                 fovDecrementSpeed   = -0.2f;
        public FsmFloat                 maxFov              = 20f;
        protected UserCameraController  _shooterCameraController;

        Shooter     _shooter;
        Camera      _shooterCamera;
        float       _startFov;
        float       _curFov;
        float       _maxFov;

        #region PUBLIC METHODS
        public ShooterFiringState()
        {
        }

        public override void OnEnter()
        {
            if (null == _shooterCameraController)
            {
                FsmGameObject camObj = Fsm.Variables.FindFsmGameObject("UserCameraController");
                if (null != camObj)
                {
                    _shooterCameraController = camObj.Value.GetComponent<UserCameraController>();
                }
            }
            if (null == _shooter)
            {
                FsmGameObject shooterObj = Fsm.Variables.FindFsmGameObject("Shooter");
                if (null != shooterObj)
                {
                    _shooter = shooterObj.Value.GetComponent<Shooter>();
                }
            }
            if (null == _shooterCamera)
            {
                FsmGameObject camObj = Fsm.Variables.FindFsmGameObject("ShooterCamera");
                if (null != camObj)
                {
                    _shooterCamera = camObj.Value.GetComponent<Camera>();
                    // Both values are set only on the first successful lookup, so entering the
                    // state again continues from the last _curFov rather than restarting.
                    _startFov = _curFov = _shooterCamera.fieldOfView;
                }
            }

            if (null != _shooter && null != _shooterCameraController)
            {
                // Updated only when the shooter and the controller are both found; otherwise it
                // keeps its earlier value, which starts at 0.
                _maxFov = maxFov.Value;
            }
        }

        public override void OnUpdate()
        {
            if (null != _shooterCameraController)
            {
                // For example, start 60, rate -0.2 and dt 0.5 give 59.9, and the value never goes
                // below _maxFov (20 by default) or above _startFov.
                _curFov = Mathf.Clamp(_curFov + fovDecrementSpeed.Value * Time.deltaTime,
                                    _maxFov, _startFov);
                _shooterCameraController.SetFOV(_curFov);
            }
        }
        #endregion
    }
}
