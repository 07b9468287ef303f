/*
 * PlayMaker state actions that drive the shooter's UserCameraController. Each one finds the
 * controller, and where it needs them the Shooter or the shooter camera, through named FSM
 * GameObject variables and caches the components, so later entries of the same action skip the
 * lookup. Some set position and field of view once on entry. Others ease them each frame: by the
 * animator's hide-to-stand ratio, by elapsed real time toward the selected gun's zoom values, or
 * toward a target that follows the shooter's yaw. Easing uses a LeanTween function called as
 * (from, to, ratio).
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Game Camera")]
	public class ShooterBusyState : FsmStateAction {
		public FsmVector3 hidePosition;
		public FsmVector3 standPosition;
		public FsmFloat hideFov;	// standFov가 늘어났을때 hideFov와 같아지듯..
		public FsmFloat standFov;
		public FsmEvent hideEnd;
		public FsmEvent standEnd;
		public FsmFloat hideCameraXAnagle = 6.5f;
		public FsmFloat standCameraXAnagle = 0.0f;
		public LeanTweenType easeType = LeanTweenType.easeOutQuart;

		// Cache variable
		MafiaShooterBaseAnimator _shooterAnimator = null;
		UserCameraController _shooterCameraController = null;
		LeanTween.DelFunc _easingFunc = null;

		public override void OnEnter() {
			if(null == _shooterAnimator)
			{
				FsmGameObject fgoShooter = base.Fsm.Variables.FindFsmGameObject("Shooter");
				if( null != fgoShooter){
					Shooter shooter = fgoShooter.Value.GetComponent<Shooter>();
					// The as-cast gives null when mafiaAnimator is some other animator type, and
					// OnUpdate then does nothing.
					_shooterAnimator = shooter.mafiaAnimator as MafiaShooterBaseAnimator;
				}
			}

			if(null == _shooterCameraController)
			{
				FsmGameObject fgoShooterCameraController = base.Fsm.Variables.FindFsmGameObject("UserCameraController");
				if( null != fgoShooterCameraController){
					_shooterCameraController = fgoShooterCameraController.Value.GetComponent<UserCameraController>();
				}
			}

			// Resolved on every entry so a changed easeType takes effect, while the cached
			// components are looked up only while still null.
			_easingFunc = Util.GetEasingFunction(easeType);
		}

		// Code that runs every frame.
		public override void OnUpdate() {
			if(null != _shooterAnimator && null != _shooterCameraController)
			{
				// Ratio 0 gives the hide values and 1 the stand values; for example, 0.5 with
				// linear easing puts each coordinate midway between the two.
				float ratio = _shooterAnimator.hideToStandRatio;

				float px = _easingFunc(hidePosition.Value.x, standPosition.Value.x, ratio);
				float py = _easingFunc(hidePosition.Value.y, standPosition.Value.y, ratio);
				float pz = _easingFunc(hidePosition.Value.z, standPosition.Value.z, ratio);

				_shooterCameraController.SetPosition(new Vector3(px, py, pz));
				_shooterCameraController.SetFOV(_easingFunc(hideFov.Value, standFov.Value, ratio));
				// Pitch uses a plain Lerp rather than the easing function, and assigning the whole
				// Euler vector also resets yaw and roll to zero.
				_shooterCameraController.transform.localEulerAngles = Vector3.right * Mathf.Lerp(hideCameraXAnagle.Value, standCameraXAnagle.Value, ratio);

				// The events are checked after the pose is applied, so the frame that reaches an
				// end still shows the end pose; while the ratio is strictly between 0 and 1 no
				// event is sent.
				if (1.0f <= _shooterAnimator.hideToStandRatio)
				{
					base.Fsm.Event(standEnd);
				}
				else if (0.0f >= _shooterAnimator.hideToStandRatio)
				{
					base.Fsm.Event(hideEnd);
				}
			}
		}
	}

	/// <summary>
	/// Applies a fixed position and FOV once on entry and has no per-frame work.
	/// </summary>
	public class CameraParameterAction : FsmStateAction {
		public FsmVector3 position;
		public FsmFloat fov;
		
		// Cache variable
		protected UserCameraController _shooterCameraController = null;

		public override void OnEnter() {
			if(null == _shooterCameraController)
			{
				FsmGameObject fgoShooterCameraController = base.Fsm.Variables.FindFsmGameObject("UserCameraController");
				if( null != fgoShooterCameraController){
					_shooterCameraController = fgoShooterCameraController.Value.GetComponent<UserCameraController>();
				}
			}

			if(null != _shooterCameraController)
			{
				_shooterCameraController.SetPosition(position.Value);
				_shooterCameraController.SetFOV(fov.Value);
			}
		}
	}

	public class HideCameraParameterAction : CameraParameterAction {
		public FsmFloat hideCameraAngleX = 6.5f;

		public override void OnEnter()
		{
			base.OnEnter();

			if(null != _shooterCameraController)
			{
				// Runs after the base sets position and FOV, and only when the base found the
				// controller; the pitch replaces the whole local rotation.
				_shooterCameraController.transform.localEulerAngles = Vector3.right * hideCameraAngleX.Value;
			}
    	}
	}

	public class ZoomCameraParameterAction : FsmStateAction {
		public FsmVector3 position;
		// Cache variable
		protected UserCameraController _shooterCameraController = null;
		protected Shooter _shooter = null;

		public override void OnEnter() {
			if(null == _shooter)
			{
				FsmGameObject fgoShooter = base.Fsm.Variables.FindFsmGameObject("Shooter");
				if( null != fgoShooter){
					_shooter = fgoShooter.Value.GetComponent<Shooter>();
				}
			}

			if(null == _shooterCameraController)
			{
				FsmGameObject fgoShooterCameraController = base.Fsm.Variables.FindFsmGameObject("UserCameraController");
				if( null != fgoShooterCameraController){
					_shooterCameraController = fgoShooterCameraController.Value.GetComponent<UserCameraController>();
				}
			}

			if(null != _shooter && null != _shooterCameraController)
			{
				_shooterCameraController.SetPosition(position.Value);
				// The selected gun's zoomRatio stat is used directly as the field of view.
				_shooterCameraController.SetFOV((float)_shooter.gunManager.selectedGun.gunStat.stat.zoomRatio);
			}
		}
	}

	/// <summary>
	/// Eases the FOV from fromFov to the selected gun's zoomRatio over its zoomTime, measured in
	/// real time, then finishes the action.
	/// </summary>
	public class StandToZoomAction : FsmStateAction {
		public FsmFloat fromFov;
		public LeanTweenType easeType = LeanTweenType.easeOutQuart;

		// Cache variable
		protected UserCameraController _shooterCameraController = null;
		protected Shooter _shooter = null;
		protected float _toFov = 0.0f;
		protected float _duration = 0.0f;
		protected float _startTime = 0.0f;
		LeanTween.DelFunc _easingFunc = null;

		public override void OnEnter() {
			if(null == _shooter)
			{
				FsmGameObject fgoShooter = base.Fsm.Variables.FindFsmGameObject("Shooter");
				if( null != fgoShooter){
					_shooter = fgoShooter.Value.GetComponent<Shooter>();
				}
			}

			if(null == _shooterCameraController)
			{
				FsmGameObject fgoShooterCameraController = base.Fsm.Variables.FindFsmGameObject("UserCameraController");
				if( null != fgoShooterCameraController){
					_shooterCameraController = fgoShooterCameraController.Value.GetComponent<UserCameraController>();
				}
			}

			if(null != _shooter && null != _shooterCameraController)
			{
				_shooterCameraController.SetFOV(fromFov.Value);
				// With a zoomTime of zero the first OnUpdate skips the tween, sets the final FOV
				// and finishes.
				_duration = (float)_shooter.gunManager.selectedGun.gunStat.stat.zoomTime;
				_toFov = (float)_shooter.gunManager.selectedGun.gunStat.stat.zoomRatio;
			}
			
			_easingFunc = Util.GetEasingFunction(easeType);
					// Returns the actual elapsed time since the game started (RO).
			_startTime = FsmTime.RealtimeSinceStartup;
		}
		
		public override void OnUpdate() {

			// Example: with a zoomTime of 0.3, an update 0.15 s after entry gives progress 0.5.
			float elapsedTime = FsmTime.RealtimeSinceStartup - _startTime;
			if(elapsedTime < _duration)
			{
				float progress = Mathf.Clamp01(elapsedTime / _duration );
				if(null != _shooter)
				{
					// The target is read from the gun each frame rather than from _toFov, so a gun
					// change during the tween retargets it.
					_shooterCameraController.SetFOV(_easingFunc(fromFov.Value, (float)_shooter.gunManager.selectedGun.gunStat.stat.zoomRatio, progress));
				}
			}
			else
			{
				if(null != _shooter)
				{
					_shooterCameraController.SetFOV((float)_shooter.gunManager.selectedGun.gunStat.stat.zoomRatio);
				}
				
				Finish();
				return;
			}
		}
	}

	/// <summary>
	/// Moves the camera toward a position that depends on the shooter's yaw. It eases from the pose
	/// it had on entry over interpolatingDuration, then follows the target directly.
	/// </summary>
	public class DriverShootStartState : FsmStateAction {
		public FsmVector3 frontPosition = new Vector3(-0.3f, 0.25f, -0.2f);
		public FsmVector3 backPosition = new Vector3(0.0f, 0.25f, -0.2f);
		public FsmFloat fov = 55.0f;
		public FsmFloat interpolatingDuration = 0.2f;
		public LeanTweenType easaType = LeanTweenType.linear;
		// Cache variable
		protected UserCameraController _shooterCameraController = null;
		protected Camera _shooterCamera = null;
		protected Shooter _shooter = null;
		
		/// <summary>
		/// Start pose captured in OnEnter; the ease always starts from here while the target _to is
		/// recomputed every frame.
		/// </summary>
		protected Vector3 _formPosition = Vector3.zero;
		private Vector3 _to = Vector3.zero;
		protected float _fromFov = 0.0f;
		protected float _startTime = 0.0f;
		LeanTween.DelFunc _easeFunction = null;

		public override void OnEnter()
		{
			if(null == _shooter)
			{
				FsmGameObject fgoShooter = base.Fsm.Variables.FindFsmGameObject("Shooter");
				if( null != fgoShooter){
					_shooter = fgoShooter.Value.GetComponent<Shooter>();
				}
			}

			if(null == _shooterCameraController)
			{
				FsmGameObject fgoShooterCameraController = base.Fsm.Variables.FindFsmGameObject("UserCameraController");
				if( null != fgoShooterCameraController){
					_shooterCameraController = fgoShooterCameraController.Value.GetComponent<UserCameraController>();
				}
			}

			if(null == _shooterCamera)
			{
				FsmGameObject fgoShooterCamera = base.Fsm.Variables.FindFsmGameObject("ShooterCamera");
				if( null != fgoShooterCamera){
					_shooterCamera = fgoShooterCamera.Value.GetComponent<Camera>();
				}
			}

			// If the controller or camera is missing, the start pose or FOV keeps its previous
			// value, which is zero on first use.
			if(null != _shooterCameraController)
			{
				this._formPosition = _shooterCameraController.transform.localPosition;
			}

			if(null != _shooterCamera)
			{
				this._fromFov = _shooterCamera.fieldOfView;
			}
			// Returns the actual elapsed time since the game started (RO).
			_startTime = Time.realtimeSinceStartup;
			_easeFunction = Util.GetEasingFunction(easaType);
		}
		
		public override void OnUpdate() {
			
			if(null != _shooter && null != _shooterCameraController)
			{
				// The target is front at yaw 0, back at 180 and front again near 360. Yaw 90 gives
				// y 90 and Lerp(front, back, 0.5); yaw 270 also gives y 90 but Lerp(back, front,
				// 0.5), so both halves meet at 180 without a jump.
				float y = _shooter.transform.localEulerAngles.y % 180.0f;

				if(_shooter.transform.localEulerAngles.y < 180.0f)
				{
					_to = Vector3.Lerp(frontPosition.Value, backPosition.Value, y / 180.0f);
				}
				else
				{
					_to = Vector3.Lerp(backPosition.Value , frontPosition.Value, y / 180.0f);
				}

				// Time.realtimeSinceStartup is not affected by Time.timeScale, so the blend takes
				// interpolatingDuration seconds of real time even when the game is slowed.
				if(Time.realtimeSinceStartup - _startTime < interpolatingDuration.Value)
				{
					float progress = Mathf.Clamp01((Time.realtimeSinceStartup - _startTime) / interpolatingDuration.Value);
					float resultX = _easeFunction (_formPosition.x, _to.x, progress);
					float resultY = _easeFunction (_formPosition.y, _to.y, progress);
					float resultZ = _easeFunction (_formPosition.z, _to.z, progress);
					_shooterCameraController.SetPosition(new Vector3 (resultX, resultY, resultZ));
					_shooterCameraController.SetFOV(_easeFunction(_fromFov, fov.Value, progress));
				}
				else
				{
					// After the blend the camera is set to the target every frame, so it keeps
					// tracking the shooter's yaw.
					_shooterCameraController.SetPosition(_to);
					_shooterCameraController.SetFOV(fov.Value);
				}
			}
		}
	}
}
