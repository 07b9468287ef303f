/*
 * Coordinates the per-hand gun controllers of one GunBase, stored by hand type, and passes most
 * calls on to every filled slot. AddGun registers controllers, and AddDualGun clones the
 * right-hand controller into the left slot for dual-fire guns. Firing goes only to the hand in
 * nowControlType; for dual-fire guns it then flips to the other hand, so shots alternate right,
 * left, right. Hidden reload depends on GlobalValue's obscured flag and refills the magazine
 * through a callback registered on the owner's manager.
 */
using System;
using GunStatNameSpace;
using Singleton;
using UnityEngine;

public class GunControlManager : MonoBehaviour
{
	public GunBase OwnerGun;

	/// <summary>
	/// The hand that fires next and whose muzzle and sound are used; it starts on the right hand
	/// and changes only in _SelectNextHand.
	/// </summary>
	private int nowControlType = GunHandType.RightHand;

	/// <summary>
	/// Slots without a gun stay null, so every loop below skips nulls.
	/// </summary>
	private GunController[] controllers = new GunController[GunHandType.MAX_COUNT];

	public GunController NowController
	{
		get
		{
			return controllers[nowControlType];
		}
	}

	public int NowControledGunType
	{
		get
		{
			return nowControlType;
		}
	}

	/// <summary>
	/// Pools each controller's current muzzle, bullet and shell prefabs. The ejecters' UpdateEffect
	/// only swaps the prefab reference and creates no pool, so effects chosen later by
	/// SetBulletType are pooled only when this runs again.
	/// </summary>
	public void PreloadPoolObject()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].muzzleEimitter.ReadyPool();
				controllers[i].bulletEjecter.ReadyPool();
				controllers[i].shellEjecter.ReadyPool();
			}
		}
	}

	public void EnableMovingGunPart(bool enable)
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				GameObject movingGunPart = controllers[i].GetMovingGunPart();
				if (movingGunPart != null)
				{
					movingGunPart.SetActive(enable);
				}
			}
		}
	}

	public GunStat GetGunStat()
	{
		// Only the right-hand slot is read; returns null when no gun was added there.
		if (controllers[GunHandType.RightHand] != null)
		{
			return controllers[GunHandType.RightHand].GetGunStat();
		}
		return null;
	}

	public void SetBulletType(BULLET_TYPE bulletType)
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].UpdateEffect(bulletType);
			}
		}
	}

	public void Hand(int handType, Transform parent)
	{
		if (controllers[handType] != null)
		{
			controllers[handType].SetGunObjectParent(parent);
		}
	}

	public void PrepareAudio()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].InitAudioComponent();
			}
		}
	}

	public void PrepareEffectManager()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				OwnerGun.effectManager.AddManager(controllers[i].GetComponent<BattleObjectEffectManager>());
			}
		}
	}

	public bool AddGun(int handType, GameObject gun)
	{
		// A slot is filled once. A second gun for an occupied hand is refused with false, and the
		// existing controller is kept.
		if (controllers[handType] == null)
		{
			controllers[handType] = gun.GetComponent<GunController>();
			return true;
		}
		return false;
	}

	public void AddDualGun()
	{
		if (OwnerGun.gunData.NowGunStat.gunHandType == GunHandFireType.DualFire)
		{
			// The left controller is cloned from the right one only on the first call; later calls
			// just reactivate it. The right slot must already be filled.
			if (controllers[GunHandType.LeftHand] == null)
			{
				controllers[GunHandType.LeftHand] = UnityEngine.Object.Instantiate(controllers[GunHandType.RightHand]);
			}
			else
			{
				controllers[GunHandType.LeftHand].gameObject.SetActive(true);
			}
		}
	}

	public void ThrowGun()
	{
		if (controllers[nowControlType] != null)
		{
			// Only the current hand's gun is detached from its parent.
			controllers[nowControlType].HandGun(false);
		}
	}

	public void BlowUpGun(Vector3 AddVelocity)
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].BlowUpGun(AddVelocity);
			}
		}
	}

	public void ResetBlowUpGun()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				// Passing enable false puts each gun back under its stored parent and makes its
				// rigidbody kinematic again.
				controllers[i].BlowUpGun(Vector3.zero, false);
			}
		}
	}

	public void AddSEEffect(BulletGunEffect effect)
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].bulletEffectManager.AddSEEffect(effect);
			}
		}
	}

	public void EraseSEEffect()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].bulletEffectManager.EraseSEEffect();
			}
		}
	}

	public Transform GetNowGunMuzzle()
	{
		if (controllers[nowControlType] != null)
		{
			return controllers[nowControlType].muzzleEimitter.transform;
		}
		return null;
	}

	public void Enable(bool enable)
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].Enable(enable);
			}
		}
	}

	public void Reload()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].Reload();
			}
		}
	}

	public void ReloadLoopEnd()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].ReloadLoopEnd();
			}
		}
	}

	public void SwapOut()
	{
		for (int i = 0; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				controllers[i].SwapOut();
			}
		}
	}

	public void FireTrigger(Vector3 velocity)
	{
		// Fires before switching hands, so the shot, flash and shell come from the current hand.
		// With DualFire, a call while RightHand is current fires the right gun and leaves LeftHand
		// current.
		_FireTrigger(nowControlType, velocity);
		_SelectNextHand();
	}

	/// <summary>
	/// Precondition: the slot for handType holds a controller.
	/// </summary>
	private void _FireTrigger(int handType, Vector3 velocity)
	{
		controllers[handType].FireTrigger();
		controllers[handType].EmitMuzzle();
		controllers[handType].EjectShell(velocity);
	}

	private void _SelectNextHand()
	{
		// For non-dual guns nowControlType never leaves RightHand, so only the right gun fires.
		if (OwnerGun.gunData.NowGunStat.gunHandType != GunHandFireType.DualFire)
		{
			return;
		}
		if (nowControlType == GunHandType.RightHand)
		{
			nowControlType = GunHandType.LeftHand;
		}
		else if (nowControlType == GunHandType.LeftHand)
		{
			nowControlType = GunHandType.RightHand;
		}
	}

	public void PlaySound(int type)
	{
		controllers[nowControlType].PlaySound(type);
	}

	public void StartHideReload()
	{
		// Reads the obscured copy set by ConvertSafeVar, not the plain ingame_hidereload field.
		if (!Singleton.Singleton<GlobalValue>.Instance.safe_ingame_hidereload)
		{
			return;
		}
		OwnerGun.OwnerManager.HideReloadCallback(OwnerGun, _OnHideReload);
	}

	private void _OnHideReload(GunBase targetGun)
	{
		// Only owners for which NeedSendNet is true send the packet and refill; for all others the
		// callback does nothing.
		if (targetGun != null && Singleton.Singleton<BattlePlayerManager>.Instance.NeedSendNet(targetGun.Owner.player))
		{
			// Sends the target gun's full magazine size before refilling it locally.
			Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendHideReload(targetGun.Owner, targetGun.magazine.GetMaxMagazineSize());
			targetGun.magazine.ChangeMagazine();
		}
	}
}
