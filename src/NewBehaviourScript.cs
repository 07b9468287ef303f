/*
 * Component whose Start and Update hooks are empty, so it has no effect.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	
	void Start () {
	}
	
	void Update () {
	}
}
