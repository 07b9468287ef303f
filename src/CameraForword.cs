using UnityEngine;

public class CameraForword : MonoBehaviour {
	public Camera camera;
	// Use this for initialization
	void Start () {
		camera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		// Faces the camera but drops roll so the gauge stays upright.
		transform.forward = camera.transform.forward;
        Quaternion rot = transform.rotation;
        rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, 0);
        transform.rotation = rot;
	}
}
