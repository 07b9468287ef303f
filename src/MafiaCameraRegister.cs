/*
 * On Awake, registers its object with MafiaCameraManager: as a MafiaCameraBase under its type for
 * CustomCamera, otherwise its Camera under the object's name.
 */
using UnityEngine;

public class MafiaCameraRegister : MonoBehaviour {
	
	public MafiaCameraType cameraType;
	
	void Awake() {
		if (cameraType == MafiaCameraType.CustomCamera)
		{
			MafiaCameraBase camType = GetComponent<MafiaCameraBase>();
			if (null != camType)
			{
				MafiaCameraManager.Instance.RegisterCamera(camType.type, camType);
			}
		}
		else
		{
			Camera cam = GetComponent<Camera>();
			if (null != cam)
			{
				MafiaCameraManager.Instance.RegisterCamera(gameObject.name, cam);
			}
		}
	}

}
