/*
 * Takes a gun's bullets from a shared object pool. ReadyPool creates a pool for the current prefab
 * once, and UpdateEffect swaps which prefab is used. CreateBullet spawns an instance, schedules
 * its return after ten seconds and hands it the fire data.
 */
using Singleton;
using UnityEngine;

public class BulletEjecter : MonoBehaviour
{
	public Transform muzzle;
	public GameObject bulletPrefab;

	public void ReadyPool()
	{
		// The pool starts at 6 with increasement enabled; a prefab that is already pooled gets no
		// second pool, so repeated calls add nothing.
		if (null != bulletPrefab && !Singleton.Singleton<mfObjectPoolManager>.Instance.IsAlreadyPool(bulletPrefab))
		{
			ObjectPoolData objectPoolData = new ObjectPoolData();
			objectPoolData.initSize = 6;
			objectPoolData.increasement = true;
			Singleton.Singleton<mfObjectPoolManager>.Instance.CreatePool(bulletPrefab, objectPoolData);
		}
	}

	public void UpdateEffect(GameObject bullet)
	{
		if (bulletPrefab != bullet)
		{
			bulletPrefab = bullet;
		}
	}

	public BulletBase CreateBullet(BulletFireData targetData)
	{
		mfObjectPoolElement mfObjectPoolElement = Singleton.Singleton<mfObjectPoolManager>.Instance.Spawn(bulletPrefab);
		if (mfObjectPoolElement == null)
		{
			return null;
		}
		// The return is scheduled before the component check, so a spawned object without
		// BulletBase is still returned to the pool while the method returns null.
		mfObjectPoolElement.Despawn(10f);
		BulletBase component = mfObjectPoolElement.gameObject.GetComponent<BulletBase>();
		if (component != null)
		{
			component.SetBulletTarget(targetData);
		}
		return component;
	}
}
