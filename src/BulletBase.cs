/*
 * Holds per-shot firing data and the base bullet that stores it. SetBulletTarget must run before a
 * subclass moves the bullet, because it fills _targetData and the camera offset fields that the
 * subclasses read.
 */
using UnityEngine;

public class BulletFireData{
	public GunBase gun = null;
	public Transform muzzleTransform = null;
	public Transform startTransform = null;
	public Vector3 startLocalAddPos = new Vector3();
	public Vector3 startWorldPos = new Vector3();
	public Transform targetTransform = null;
	public Vector3 targetLocalAddPos = new Vector3();
	public Vector3 targetWorldPos = new Vector3();
	public Collider hitCollider = null;
	public Vector3 hitNormal = new Vector3();
}

public class BulletBase : MonoBehaviour
{
	protected BulletFireData _targetData = null;

	protected Vector3 cameraDistance;
	protected Vector3 cameraDistanceNow = Vector3.zero;

	/// <summary>
	/// cameraDistance is the camera position minus the muzzle position only when the owning
	/// player's controlledTarget flag is set and there is no target transform. Adding that offset
	/// to a point at the muzzle lands on the camera; in every other case the offset is zero. gun
	/// and its Owner chain must be non-null.
	/// </summary>
	public virtual void SetBulletTarget(BulletFireData bulletTargetData) {
		_targetData = bulletTargetData;
		if(bulletTargetData.gun.Owner.player.playerInfo.playerData.controlledTarget && _targetData.targetTransform == null) {
			cameraDistance = Singleton<GameManager>.Instance.cameraManager.MainGameCamera.transform.position - bulletTargetData.muzzleTransform.position;
		} else {
			cameraDistance = Vector3.zero;
		}
		cameraDistanceNow = Vector3.zero;
	}
}
