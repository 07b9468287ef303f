/*
 * Turns a character's upper body toward its aim in LateUpdate, after animation has posed the
 * bones. Init fetches the pelvis, spine and weapon bones from MafiaBaseAnimator, and FollowAim
 * switches the work on or off. Each frame the pelvis gets a slowly eased leg angle and the spine
 * takes the rest of the turn toward the target. The spine then rolls about its forward axis for
 * the target's height. When testTarget is set, its position replaces the gun aim as the target.
 */
using UnityEngine;
using MafiaPacket;

public class ShooterAimDirectionRotator :MonoBehaviour {
	private Transform _pelvis;
	private Transform _spine;
	private Transform _weapon;

	public ShooterBase _OwnerShooter;

	public Vector3 aimTargetPosition;
	public Transform testTarget;
	private float _legAngle;
	private float _aimAngle;

	public bool _followAim;

	private MafiaBaseAnimator _mfAnimator;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate() {
		if ( _followAim ) {
			if ( testTarget == null ){
				_SetLookAtLeg();
			} else {
				_SetTestTargetLookAtLeg();
			}
		}
	}

	#region Public Interfaces
	public void Init( ShooterBase ownerShooter ) {
		_OwnerShooter = ownerShooter;


		_mfAnimator = gameObject.GetComponent<MafiaBaseAnimator>();
		if ( _mfAnimator != null ) {
			_pelvis = _mfAnimator.pelvisBone;
			_spine = _mfAnimator.spineBone;
			_weapon = _mfAnimator.weaponBone;
		} 
	}

	public void FollowAim( bool enable ){
		_followAim = enable;
	}
	#endregion

	#region Private Functions
	private void _SetLookAtLeg()
	{
		if (_pelvis == null || _spine == null || _weapon == null || _OwnerShooter == null) {
			return;
		}
		// Skipped for the controlled-target player, so only other shooters are turned here.
		if (_OwnerShooter.OwnerPlayer.playerInfo.playerData.controlledTarget) {
			return;
		}

		// The target point lies 100 units along the gun manager's aim direction, measured from the
		// current muzzle.
		Vector3 targetLocation = _OwnerShooter.gunManager.aimDirection * 100.0f + _OwnerShooter.gunManager.selectedGun.gunController.GetNowGunMuzzle().position;

		Vector3 aimDirection = targetLocation - transform.position;
		aimDirection.y = 0.0f;

		Vector3 myForwardDirection = transform.forward;
		myForwardDirection.y = 0.0f;

		// Eases toward last frame's aim angle by 1 percent per frame, so the legs lag and the rate
		// depends on frame rate. For example, moving from 0 toward 40 gives 0.4.
		_legAngle = Mathf.Lerp (_legAngle, _aimAngle, 0.01f);
		_pelvis.Rotate (Vector3.up, _legAngle, Space.World);

		aimDirection = targetLocation - transform.position;
		aimDirection.y = 0.0f;

		_aimAngle = PluginUtil.AngleDir2 (myForwardDirection, aimDirection, Vector3.up);
		// Rotating the spine by aim minus leg angle makes pelvis and spine together turn by the
		// full aim angle on top of the animated pose.
		_spine.Rotate (Vector3.up, _aimAngle - _legAngle, Space.World);

		Vector3 aimFrontDirection = targetLocation - _OwnerShooter.gunManager.selectedGun.gunController.GetNowGunMuzzle().position;
		Vector3 aimWeaponDirection = aimFrontDirection;
		aimWeaponDirection.y = _weapon.position.y;

		float angle = PluginUtil.AngleDir2 (aimWeaponDirection, aimFrontDirection, _spine.forward);
		// Rotate without a space argument uses Space.Self, so this roll is about the spine's local
		// forward axis.
		_spine.Rotate (Vector3.forward, angle);

	}

	// test code
	void _SetTestTargetLookAtLeg()
	{
		if (_pelvis == null || _spine == null || _weapon == null) {
			// With any bone missing it re-reads the bones through Init, which also sets
			// _OwnerShooter to null, and skips this frame.
			Init( null );
			return;
		}

		Vector3 targetLocation = testTarget.position;

		Vector3 aimDirection = targetLocation - transform.position;
		aimDirection.y = 0.0f;

		Vector3 myForwardDirection = transform.forward;
		myForwardDirection.y = 0.0f;

		_legAngle = Mathf.Lerp (_legAngle, _aimAngle, 0.01f);
		_pelvis.Rotate (Vector3.up, _legAngle, Space.World);

		aimDirection = targetLocation - transform.position;
		aimDirection.y = 0.0f;

		_aimAngle = PluginUtil.AngleDir2 (myForwardDirection, aimDirection, Vector3.up);
		_spine.Rotate (Vector3.up, _aimAngle - _legAngle, Space.World);

		// Unlike the aim path, the height angle here is measured from the character's position,
		// not the muzzle.
		Vector3 aimFrontDirection = targetLocation - transform.position;
		Vector3 aimWeaponDirection = aimFrontDirection;
		aimWeaponDirection.y = _weapon.position.y;

		float angle = PluginUtil.AngleDir2 (aimWeaponDirection, aimFrontDirection, _spine.forward);
		_spine.Rotate (Vector3.forward, angle);
	}
	#endregion
}
