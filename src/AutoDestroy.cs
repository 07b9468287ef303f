using UnityEngine;

/// <summary>
/// Destroys its GameObject activeTime seconds after it starts.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
	public float activeTime = 1.0f;

	void Start()
	{
		Destroy(gameObject, activeTime);
	}
}
