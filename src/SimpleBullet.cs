/*
 * Flies a bullet in a straight line. SetBulletTarget places it at the start point and fixes a unit
 * direction toward the target. Update then moves it each frame and grows its children to full
 * length. SetMyBulletSize derives size values from gun stats and sets the starting length.
 */
using UnityEngine;

public class SimpleBullet : BulletBase
{
	public float speed = 200f;
	public Vector3 gunVelocity;

	float bulletSize;
	float lengthRatio;
	float maxLengthRatio;

	public AudioClip[] bulletSound;

	AudioSource audio;
	Vector3 targetForward;

	/// <summary>
	/// Puts the AudioSource, if there is one, into the effect volume group.
	/// </summary>
	void Awake()
	{
		audio = GetComponent<AudioSource>();

		if(audio) {
			Singleton<SoundManager>.Instance.SetGroup(MAFIA.SOUND_CATEGORY.effect_vol, ref audio);
		}
	}

	public void OnEnable()
	{
		// Picks a random clip on each activation; it only assigns the clip and does not play it.
		if(bulletSound == null || audio == null) return;
		int randomIndex = Random.Range(0, bulletSound.Length);
		audio.clip = bulletSound[randomIndex];
	}

	void Update()
	{
		Vector3 circleMove = Vector3.Slerp(cameraDistanceNow, cameraDistance, 0.3f);
		// Adds only the change in the blended camera offset each frame, so the total shift
		// approaches cameraDistance. gunVelocity is added every frame without deltaTime scaling.
		transform.position += targetForward * speed * Time.deltaTime + gunVelocity + circleMove - cameraDistanceNow;
		cameraDistanceNow = circleMove;

		if(audio) {
			audio.pitch = Time.timeScale;
		}

		if(lengthRatio < 1f) {
			// Starting from the 0.5 set by SetBulletSize, adding deltaTime/0.05 reaches 1 after
			// 0.025 s.
			UpdateBulletLength(Mathf.Min(1f, lengthRatio + Time.deltaTime / 0.05f));
		}
	}

	void SetEnemyBulletSize(GunStatNameSpace.GunStat gun)
	{
		SetBulletSize(gun, 0.6f);
	}

	public void SetMyBulletSize(GunStatNameSpace.GunStat gun)
	{
		SetBulletSize(gun, 1f);
	}

	void SetBulletSize(GunStatNameSpace.GunStat gun, float adjustMaxLengthRatio)
	{
		// With 6 bullets per shot and fireRate 0.2, this gives 1 - 0.2 - (5 - 3) × 0.06 = 0.68.
		bulletSize = Mathf.Clamp(1f - ((int)gun.stat.bulletCountAtOnce - 1) * 0.04f - Mathf.Max(0f, (1f / (float)gun.stat.fireRate) - 3f) * 0.06f, 0.25f, 1f);
		maxLengthRatio = Mathf.Clamp(1f - ((int)gun.stat.bulletCountAtOnce - 1) * 0.03f, 0.25f, 1f) * adjustMaxLengthRatio;
		UpdateBulletLength(0.5f);
	}

	void UpdateBulletLength(float ratio)
	{
		lengthRatio = ratio;
		// Children get a local z of 0.3 × (1 - ratio): 0.15 at ratio 0.5 and 0 at full length.
		Vector3 lp = new Vector3(0f, 0f, (1f - lengthRatio) * 0.3f);
		for(int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).localPosition = lp;
		}
	}
		

	public override void SetBulletTarget(BulletFireData bulletTargetData)
	{
		base.SetBulletTarget(bulletTargetData);
		transform.position = bulletTargetData.startWorldPos;
		transform.LookAt(bulletTargetData.targetWorldPos);
		targetForward = bulletTargetData.targetWorldPos - bulletTargetData.startWorldPos;
		targetForward.Normalize();
	}
}
