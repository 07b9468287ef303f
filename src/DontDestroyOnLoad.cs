using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour 
{
	// Use this for initialization
	void Start()
	{
		// Passing the component keeps its whole GameObject across scene loads. This applies only
		// to a root object.
		DontDestroyOnLoad(this);
	}
}
