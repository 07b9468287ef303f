/*
 * Spawns pooled shell casings at ejecterParent. ReadyPool creates a pool of 6 with increasement
 * enabled for the current prefab once, and UpdateEffect swaps the prefab. CreateShell places a
 * spawned shell at the ejecter with its rotation and returns it after five seconds.
 */
using Singleton;
using UnityEngine;

public class ShellEjecter : MonoBehaviour
{
	public Transform ejecterParent;
	public GameObject bulletPrefab;

	public void ReadyPool()
	{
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

	public void CreateShell(Vector3 velocity)
	{
		mfObjectPoolElement shell = Singleton.Singleton<mfObjectPoolManager>.Instance.Spawn(bulletPrefab);
		if (shell == null)
		{
			return;
		}
		shell.Despawn(5f);
		shell.transform.position = ejecterParent.position;
		// Forces a uniform 0.012 scale on every spawn, whatever scale the prefab has.
		shell.transform.localScale = Vector3.one * 0.012f;
		shell.transform.rotation = base.transform.rotation;
	}
}
