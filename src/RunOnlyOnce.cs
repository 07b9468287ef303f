using UnityEngine;

/// <summary>
/// The static flag is shared by every instance, so only the first one enabled in the process stays
/// active.
/// </summary>
public class RunOnlyOnce : MonoBehaviour {

	static bool run = false;

	void OnEnable () {
		if (run)
			gameObject.SetActive(false);
		run = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
