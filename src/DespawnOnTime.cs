/*
 * On every enable, asks the pool element on the same object to despawn after lifeTime seconds, and
 * does nothing without one.
 */
using UnityEngine;

public class DespawnOnTime : MonoBehaviour
{
	public float lifeTime = 1.0f;

	void OnEnable()
	{
		mfObjectPoolElement item = GetComponent<mfObjectPoolElement>();
		if(null != item)
		{
			item.Despawn(lifeTime);
		}
	}
}
