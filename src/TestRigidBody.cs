/*
 * On start, puts every Rigidbody on this object and its children to sleep.
 */
using UnityEngine;

public class TestRigidBody : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var rigidBodys = GetComponentsInChildren<Rigidbody> ();
		if (rigidBodys != null && rigidBodys.Length > 0) {
			for(int i=0;i<rigidBodys.Length;++i)
			{
				rigidBodys[i].Sleep();
			}
		}
	}
	
}
