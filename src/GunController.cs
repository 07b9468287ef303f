/*
 * Drives one physical gun model: its animator, muzzle flash, bullet and shell ejecters, sounds,
 * and the physics when the gun is knocked loose. Awake resolves missing child components and
 * applies the NORMAL effect; UpdateEffect pushes the effect that BattleGunBulletEffectManager
 * selects into the three emitters. InitAudioComponent must run before sounds can play, and
 * SetGunObjectParent must run before HandGun(true) so the gun has a parent to return to. BlowUpGun
 * adds a Rigidbody on first use and afterwards only toggles its physics.
 */
using System;
using System.Collections.Generic;
using GunStatNameSpace;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(MyGunAnimator))]
public class GunController : MonoBehaviour
{
	[HideInInspector]
	public BattleObjectEffectManager effectManager;

	[HideInInspector]
	public BattleGunBulletEffectManager bulletEffectManager;

	[HideInInspector]
	public MuzzleEimitter muzzleEimitter;

	[HideInInspector]
	public BulletEjecter bulletEjecter;

	[HideInInspector]
	public ShellEjecter shellEjecter;

	[HideInInspector]
	public MyGunAnimator myGunAnimator;

	[HideInInspector]
	public AudioSource audio;

	private Transform effectParent;

	/// <summary>
	/// Recorded by SetGunObjectParent and restored by HandGun(true).
	/// </summary>
	private Transform gunObjectParent;

	private GunStat gunStat;

	/// <summary>
	/// Stays null until the first BlowUpGun call with enable true.
	/// </summary>
	private Rigidbody gunRigidBody;

	public GameObject objectMovingGunPart;

	public List<GunSoundList> gunSounds = new List<GunSoundList>();

	public GameObject GetMovingGunPart()
	{
		return objectMovingGunPart;
	}

	private void Awake()
	{
		if (bulletEffectManager == null)
		{
			// InitPrefabPool runs only when the manager is found here, not when it was already
			// assigned.
			bulletEffectManager = GetComponentInChildren<BattleGunBulletEffectManager>();
			bulletEffectManager.InitPrefabPool();
		}
		if (muzzleEimitter == null)
		{
			muzzleEimitter = GetComponentInChildren<MuzzleEimitter>();
		}
		if (bulletEjecter == null)
		{
			bulletEjecter = GetComponentInChildren<BulletEjecter>();
		}
		if (shellEjecter == null)
		{
			shellEjecter = GetComponentInChildren<ShellEjecter>();
		}
		if (myGunAnimator == null)
		{
			myGunAnimator = GetComponentInChildren<MyGunAnimator>();
		}
		if (gunStat == null)
		{
			gunStat = GetComponent<GunStat>();
		}
		// Runs last because it needs bulletEffectManager and all three emitters resolved.
		UpdateEffect(BULLET_TYPE.NORMAL);
	}

	public void UpdateEffect(BULLET_TYPE bulletType)
	{
		// Select comes first because the three GetEffect calls below read the effect just
		// selected.
		bulletEffectManager.SelectEffect(bulletType);
		muzzleEimitter.UpdateEffect(bulletEffectManager.GetEffect().eimitterEffect);
		bulletEjecter.UpdateEffect(bulletEffectManager.GetEffect().bullet.gameObject);
		shellEjecter.UpdateEffect(bulletEffectManager.GetEffect().shell);
	}

	public void EjectShell(Vector3 velocity)
	{
		if (shellEjecter != null)
		{
			shellEjecter.CreateShell(velocity);
		}
	}

	public BulletBase EjectBullet(BulletFireData bulletTargetData)
	{
		if (bulletEjecter != null)
		{
			return bulletEjecter.CreateBullet(bulletTargetData);
		}
		return null;
	}

	public void EmitMuzzle()
	{
		if (muzzleEimitter != null)
		{
			muzzleEimitter.Emit();
		}
	}

	public void FireTrigger()
	{
		if (myGunAnimator != null)
		{
			myGunAnimator.Fire();
		}
		// 0 is the int value of GunSoundList.SoundType.Fire.
		PlaySound(0);
	}

	public void Reload()
	{
		if (myGunAnimator != null)
		{
			myGunAnimator.Reload();
		}
	}

	public void ReloadLoopEnd()
	{
		if (myGunAnimator != null)
		{
			myGunAnimator.ReloadLoopEnd();
		}
	}

	public void SwapOut()
	{
		if (myGunAnimator != null)
		{
			myGunAnimator.SwapOut();
		}
	}

	public void SetGunObjectParent(Transform parent)
	{
		gunObjectParent = parent;
		// Snaps the gun to the new parent through InitLocalTransform and forces unit local scale.
		base.transform.parent = parent;
		PluginUtil.InitLocalTransform(base.transform);
		base.transform.localScale = Vector3.one;
	}

	public void SetEffectParent(Transform parent)
	{
		effectParent = parent;
	}

	public void AdjustAudioTime()
	{
		if (audio.clip != null)
		{
			// Seeks to 80% of the clip, e.g. 1.6 s into a 2 s clip.
			audio.time = audio.clip.length * 0.8f;
		}
	}

	public void InitAudioComponent()
	{
		audio = GetComponent<AudioSource>();
		// audio stays null until this runs, and PlaySound does nothing while it is null.
		audio.time = 0f;
	}

	public void Enable(bool bEnable)
	{
		base.gameObject.SetActive(bEnable);
		if (objectMovingGunPart != null)
		{
			objectMovingGunPart.SetActive(bEnable);
		}
	}

	public GunStat GetGunStat()
	{
		return gunStat;
	}

	public void HandGun(bool hand)
	{
		if (!hand)
		{
			base.transform.parent = null;
			return;
		}
		base.transform.parent = gunObjectParent;
		PluginUtil.InitLocalTransform(base.transform);
		// Freezes physics so a gun that was thrown follows the hand again.
		if (gunRigidBody != null)
		{
			gunRigidBody.isKinematic = true;
			gunRigidBody.detectCollisions = false;
		}
	}

	public void BlowUpGun(Vector3 AddVelocity, bool enable = true)
	{
		// enable true detaches the gun; enable false reattaches it.
		HandGun(!enable);
		if (enable)
		{
			if (gunRigidBody == null)
			{
				// Only the call that creates the body applies AddVelocity, the upward impulse and
				// the spin about the up axis. Later launches reuse the body and only re-enable
				// physics.
				gunRigidBody = base.gameObject.AddComponent<Rigidbody>();
				gunRigidBody.drag = 0.01f;
				gunRigidBody.interpolation = RigidbodyInterpolation.Interpolate;
				gunRigidBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
				gunRigidBody.velocity = AddVelocity;
				gunRigidBody.AddForce(Vector3.up * 2f, ForceMode.Impulse);
				gunRigidBody.AddTorque(Vector3.up * 30f, ForceMode.Impulse);
				gunRigidBody.gameObject.layer = LayerMask.NameToLayer("Mother");
				gunRigidBody.isKinematic = false;
				gunRigidBody.detectCollisions = true;
			}
			else
			{
				gunRigidBody.isKinematic = false;
				gunRigidBody.detectCollisions = true;
			}
			if (null != objectMovingGunPart)
			{
				// Moves the moving part under the gun so it flies with it.
				objectMovingGunPart.transform.parent = base.transform;
			}
		}
		else if (gunRigidBody != null)
		{
			gunRigidBody.isKinematic = true;
			gunRigidBody.detectCollisions = false;
		}
	}

	public AudioClip GetSound(GunSoundList.SoundType type)
	{
		GunSoundList gunSoundList = gunSounds.Find((GunSoundList o) => o.type == type);
		if (gunSoundList != null)
		{
			if (1 < gunSoundList.sounds.Length)
			{
				// Int Random.Range excludes the upper bound, so any index from 0 to Length-1 can
				// be chosen.
				return gunSoundList.sounds[UnityEngine.Random.Range(0, gunSoundList.sounds.Length)];
			}
			return gunSoundList.sounds[0];
		}
		return null;
	}

	public void PlaySound(int type)
	{
		if (null != audio)
		{
			// Matches the entry by the enum's int value; the first entry of that type is used.
			GunSoundList gunSoundList = gunSounds.Find((GunSoundList o) => (int)o.type == type);
			if (gunSoundList == null)
			{
				Debug.LogError(string.Format("총기 사운드 작업이 되지 않은듯 합니다. 없는 SoundType: {0} / 해당총기 : {1}", type.ToString(), gunStat.stat.gunActionPrefab));
				return;
			}
			AudioClip audioClip = gunSoundList.GetRandomSound();
			// A per-entry speaker, when set, plays the clip instead of the gun's own AudioSource.
			if (gunSoundList.speaker != null)
			{
				if (null != audioClip)
				{
					gunSoundList.speaker.PlayOneShot(audioClip);
				}
			}
			else if (null != audioClip)
			{
				audio.PlayOneShot(audioClip);
			}
		}
	}
}
