/*
 * Flies a pooled projectile from one point to another along a tweened arc, then spawns an
 * explosion effect and reports completion. Fire parents two anchor transforms to the source and
 * target so the path follows them, sets flyTime from distance and speed, and starts the tween.
 * While started, Update copies the tween's value to this object each frame. When the tween calls
 * back, _OnArrived despawns the projectile, spawns the explosion, returns the anchors to this
 * object and invokes endCallBack.
 */
using UnityEngine;
using System.Collections;
using MAFIA;
using Singleton;

public class SkillProjectile : MonoBehaviour {
	public Unit targetUnit;

	public Transform startTransform;
	public Transform targetTransform;

	public float height = 0f;			// 발사체가 이동하는 중간 높이

	public GameObject projectilePrefab;	// 움직이는 발사체
	public GameObject expolsionPrefab;	// 도착하는 위치에서 표시되는 이펙트

	mfObjectPoolElement projectileObj;

	public float speed = 1.0f;
	public float flyTime = 1.0f;		// 발사체가 최종 타겟까지 도착하는 시간

	public LeanTweenType moveType = LeanTweenType.linear;

	public float explosionSize = 1f;

	bool started;

	public System.Action<SkillProjectile> endCallBack;	// 이펙트까지 끝난 후에 호출. 즉 dead 시간

	public AimThrowTarget targetData;

	public TweenVector3_Sin tween = new TweenVector3_Sin();

	public bool explosionWorldPos = true;

	void Start () {
	
	}

	public virtual void Fire(Transform from, Vector3 fromPos, Transform to, Vector3 toPos) {
		_FireProjectile(from, fromPos, to, toPos);
	}

	/// <summary>
	/// Same as Fire but one frame later, for subclasses that start it as a coroutine.
	/// </summary>
	protected IEnumerator _Fire(Transform from, Vector3 fromPos, Transform to, Vector3 toPos) {
		yield return null;
		_FireProjectile(from, fromPos, to, toPos);
	}

	void _FireProjectile(Transform from, Vector3 fromPos, Transform to, Vector3 toPos) {
					// 발사 위치 기준 잡기
		startTransform.parent = from;
		targetTransform.parent = to;
		
		startTransform.position = fromPos;
		targetTransform.position = toPos;
		transform.position = startTransform.position;


		// The projectile is spawned after both anchors are placed, so its first LookAt faces the
		// final target point.
		_StartMove();

		float dist = (targetTransform.position - startTransform.position).magnitude;

		// A positive speed overrides flyTime: 10 units at speed 5 gives 2 seconds. A speed of 0 or
		// below keeps the configured flyTime.
		if(speed > 0) {
			flyTime = dist / speed;
		}

		tween.Start(flyTime, startTransform, targetTransform, height, moveType);
		tween.callBack = _OnArrived;
		started = true;
	}

	/// <summary>
	/// Any projectile left from an earlier fire is despawned first, so one shot shows one
	/// projectile.
	/// </summary>
	void _StartMove() {
		if(projectileObj != null) {
			projectileObj.Despawn();
		}
		projectileObj = Singleton<mfObjectPoolManager>.Instance.Spawn(projectilePrefab);
		if(projectileObj != null) {
			projectileObj.transform.parent = transform;
			projectileObj.transform.InitPosRotLocalTransform();
			projectileObj.transform.LookAt(targetTransform.position);
		}
	}

	void _EndMove() {
		if(projectileObj != null) {
			projectileObj.Despawn();
			projectileObj = null;
		}
		mfObjectPoolElement expl = Singleton<mfObjectPoolManager>.Instance.Spawn(expolsionPrefab);
		if(expl != null) {
			// With explosionWorldPos set, the effect is attached to whatever the target anchor was
			// attached to; otherwise it stays under this object.
			if(explosionWorldPos) {
				expl.transform.parent = targetTransform.parent;
			}
			else {
				expl.transform.parent = transform;
			}
			expl.transform.InitPosRotLocalTransform();
			expl.transform.position = targetTransform.transform.position;
		}

		transform.position = tween.GetValue();
		started = false;
	}

	protected virtual void _OnArrived() {
		_EndMove();
		// The anchors are pulled back under this object, so they stop following the source and
		// target after the shot.
		startTransform.parent = transform;
		targetTransform.parent = transform;

		
		if(endCallBack != null) {
			endCallBack(this);
		}
	}

	public void Update() {
		if(started) {
			transform.position = tween.GetValue();
			if(projectileObj != null) {
				projectileObj.transform.LookAt(targetTransform.position);
			}
		}
	}
}
