/*
 * Fires a copy of the bullet prefab every fireRate seconds. Each RayBullet gets its muzzle, target
 * and start transforms, plus how far the start transform has moved since the previous shot.
 */
using UnityEngine;
using System.Collections;

public class TestFireController : MonoBehaviour {
	public GameObject bullet;
	public Transform muzzle;
	public Transform target;
	public Vector3 targetAddPos;
	public Transform start;
	public Transform startMuzzle;
	public Vector3 startAddPos;
	public float fireRate = 0.1f;

	private Vector3 _gunMovement = Vector3.zero;
	public RayBullet.MOVEMENT_TYPE fireType = RayBullet.MOVEMENT_TYPE.FOWARD_MOVE;
	void Awake()
	{
		_gunMovement = start.position;
		StartCoroutine (_Fire ());
	}

	IEnumerator _Fire()
	{
		yield return new WaitForSeconds (fireRate);
		_FireBullet();
		// Each run starts a new coroutine, so shots continue indefinitely.
		StartCoroutine (_Fire ());
	}

	void _FireBullet()
	{
		GameObject bul = GameObject.Instantiate(bullet);
		bul.SetActive (true);
		RayBullet ray = bul.GetComponent<RayBullet> ();
		BulletFireData data = new BulletFireData();

		data.muzzleTransform = muzzle;
		data.targetTransform = target;
		data.targetLocalAddPos = targetAddPos;
		data.startTransform = start;
		data.startLocalAddPos = start.InverseTransformPoint(startMuzzle.position);
		ray.InitData (data);
		// E.g. if start moves from (0,0,0) to (1,0,0) between shots, (1,0,0) is passed on; the
		// baseline is then reset.
		_gunMovement = start.position - _gunMovement;
		ray.Fire(fireType, _gunMovement);
		_gunMovement = start.position;
	}
}
