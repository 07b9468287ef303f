/*
 * Drives a ray-style bullet between two helper transforms: from is attached to the start, and to
 * is attached to the target or set at a world point. Fire re-reads _targetData through InitData,
 * then either runs _FireTarget directly or first pushes to far along its forward axis. _FireTarget
 * interpolates at speed while blending in the base camera offset, then hands off to _End, which
 * reclaims the helpers and hides the object after disableTime.
 */
using UnityEngine;
using System.Collections;

//광선형 총알
public class RayBullet : BulletBase
{
	/// <summary>
	/// Fire handles only TOTARGET_MOVE and FOWARD_MOVE; any other value does nothing.
	/// </summary>
	public enum MOVEMENT_TYPE
	{
		NONE = 0,
		TOTARGET_MOVE = 1,
		FOWARD_MOVE = 2,
		MAX_COUNT
	}

	public float speed = 200f;
	public float disableTime = 0.5f;

	public Transform from;
	public Transform to;
	float _toTime;
	float _nowTime;

	Coroutine _FireTargetCoroutine;

	public void InitData(BulletFireData data)
	{
		_targetData = data;
		InitData();
	}

	/// <summary>
	/// Requires _targetData. from resets to the start transform's origin and then takes
	/// startLocalAddPos. to ends at targetWorldPos when there is no target transform, and otherwise
	/// at targetLocalAddPos in the target's local space.
	/// </summary>
	public void InitData()
	{
		//시작 트랜스폼 
		from.parent = _targetData.startTransform;
		PluginUtil.InitLocalTransform(from);
		from.localPosition = _targetData.startLocalAddPos;
		//타겟 트랜스폼
		to.parent = _targetData.targetTransform;
		if(_targetData.targetTransform == null) {
			to.position = _targetData.targetWorldPos;
		}
		else {
			to.position = _targetData.targetTransform.position;
			to.localPosition = _targetData.targetLocalAddPos;
		}

		//시간 초기화
		_toTime = 0;
		_nowTime = 0;
	}

	public void Fire(MOVEMENT_TYPE moveType, Vector3 valocity)
	{
		InitData();

		if(moveType == MOVEMENT_TYPE.TOTARGET_MOVE) {
			// Stopping the earlier run keeps two coroutines from moving the same bullet when it is
			// fired again.
			if(_FireTargetCoroutine != null) StopCoroutine(_FireTargetCoroutine);
			_FireTargetCoroutine = StartCoroutine(_FireTarget());
		}
		else if(moveType == MOVEMENT_TYPE.FOWARD_MOVE) {
			_FireFoward(valocity);
		}
	}


	IEnumerator _FireTarget()
	{
		yield return new WaitForEndOfFrame();

		transform.position = from.position;
		transform.rotation = Quaternion.LookRotation(to.position - _targetData.muzzleTransform.position);

		// Travel time is distance over speed; for example, 100 units at 200 per second takes 0.5
		// s.
		_toTime = (to.position - from.position).magnitude / speed;
		_nowTime = 0;

		bool end = false;
		while(!end) {
			transform.position = Vector3.Lerp(from.position, to.position, _nowTime / _toTime);
			// Slerp clamps t, so the offset reaches cameraDistance after 0.2 s of flight.
			Vector3 circleMove = Vector3.Slerp(cameraDistanceNow, cameraDistance, _nowTime * 5f);
			transform.position = transform.position + circleMove;
			transform.rotation = Quaternion.LookRotation(to.position - _targetData.muzzleTransform.position);

			_nowTime += Time.deltaTime;

			if(_nowTime > _toTime) {
				_nowTime = _toTime;
				end = true;
			}

			yield return null;
		}

		// Snaps to the target plus the full camera offset, since the loop's last frame can stop
		// short of it.
		transform.position = to.position;
		transform.position = transform.position + cameraDistance;
		transform.rotation = Quaternion.LookRotation(to.position - _targetData.muzzleTransform.position);

		_End();
	}



	bool _CheckArrived()
	{
		return !MathUtil.isInShpere(from.position, to.position, transform.position);
	}


	/// <summary>
	/// With forward (0,0,1), speed 200 and zero velocity, to is detached and placed at the world
	/// point (0,0,200000).
	/// </summary>
	void _FireFoward(Vector3 valocity)
	{
		Vector3 target = to.forward;
		target = target * speed;
		target = target + valocity;
		target = target * 1000;

		to.parent = null;
		to.position = target;
		transform.position = from.position;
		transform.LookAt(to.position);
		
		StartCoroutine(_FireTarget());
	}

	void _End()
	{
		// The helpers are parented back under the bullet so they leave the start and target
		// objects before it is hidden.
		from.parent = transform;
		to.parent = transform;

		StartCoroutine(_Disable());
	}

	void _ShowEffect()
	{
		if(_targetData.gun != null && _targetData.hitCollider != null) {
			MaterialType mt = _targetData.hitCollider.GetComponent<MaterialType>();
			MAFIA.MATERIAL_TYPE materialType = MAFIA.MATERIAL_TYPE.DEFAULT;
			if(mt != null) materialType = mt.materialType;

			_targetData.gun.SpawnHitEffect(materialType, _targetData.hitCollider.transform, to.position, Quaternion.LookRotation(_targetData.hitNormal));
		}
	}

	IEnumerator _Disable()
	{
		yield return new WaitForSeconds(disableTime);

		gameObject.SetActive(false);
	}


	public override void SetBulletTarget(BulletFireData bulletTargetData)
	{
		base.SetBulletTarget(bulletTargetData);
		Fire(MOVEMENT_TYPE.TOTARGET_MOVE, Vector3.zero);
	}
}
