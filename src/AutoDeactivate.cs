using UnityEngine;

/// <summary>
/// Deactivates its GameObject activeTime seconds after this component is enabled.
/// </summary>
public class AutoDeactivate : MonoBehaviour
{
	public float activeTime = 1.0f;

	float _elapsed;

	void OnEnable()
	{
		_elapsed = 0f;
	}

	void Update()
	{
		_elapsed += Time.deltaTime;
		if (_elapsed >= activeTime)
		{
			gameObject.SetActive(false);
		}
	}
}
