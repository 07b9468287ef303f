/*
 * A component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class TestPerfCar : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}
}
