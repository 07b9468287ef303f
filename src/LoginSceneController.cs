using UnityEngine;
using Singleton;

public class LoginSceneController : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Singleton<PlatformController>.Instance.StartLoginPrepare();
	}
}
