/*
 * Plays a pooled muzzle-flash effect at the Muzzle transform. The pool for the current effect is
 * created on Start or through ReadyPool, and UpdateEffect only swaps which prefab is spawned. Emit
 * parents a fresh instance to the muzzle and returns it to the pool after two seconds.
 */
using Singleton;
using UnityEngine;

public class MuzzleEimitter : MonoBehaviour
{
	public GameObject effect;
	public Transform Muzzle;
	public float intencity = 1.2f;

	public void ReadyPool()
	{
		_ReadyPool();
	}

    private void Start()
    {
		_ReadyPool();
	}

	private void _ReadyPool()
	{
		if (null != effect && !Singleton.Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(effect))
		{
			ObjectPoolData objectPoolData = new ObjectPoolData();
			// Starts smaller (2) than the bullet and shell pools (6), with increasement enabled.
			objectPoolData.initSize = 2;
			objectPoolData.increasement = true;
			Singleton.Singleton<mfObjectPoolManager>.Instance.CreatePool(effect, objectPoolData);
		}
	}

	public void UpdateEffect(GameObject muzzleEffect)
	{
		if (effect != muzzleEffect)
		{
			effect = muzzleEffect;
		}
	}

	public void Emit()
	{
		_EmitMuzzle();
	}

	private void _EmitMuzzle()
	{
		mfObjectPoolElement mfObjectPoolElement = Singleton.Singleton<mfObjectPoolManager>.Instance.Spawn(effect);
		if (mfObjectPoolElement == null)
		{
			return;
		}
		mfObjectPoolElement.Despawn(2f);
		// Parented after spawning so the flash follows the muzzle while it plays.
		mfObjectPoolElement.transform.parent = Muzzle;
		mfObjectPoolElement.transform.localPosition = Vector3.zero;
		mfObjectPoolElement.transform.localRotation = Quaternion.identity;
	}
}
