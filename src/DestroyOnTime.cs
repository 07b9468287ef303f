/*
 * Destroys its game object lifeTime seconds after Start, scheduled through Invoke by method name.
 */
using UnityEngine;

public class DestroyOnTime : MonoBehaviour
{
	public float lifeTime = 2.0f;

	void Start()
	{
		Invoke("Destroy", lifeTime);
	}

	void Destroy()
	{
		DestroyObject(this.gameObject);
	}
}
