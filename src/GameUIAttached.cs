using UnityEngine;

public class GameUIAttached:MonoBehaviour {
	public Transform ui;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Places ui at this object's screen position every frame. Camera.main is looked up on each
		// call.
		ui.localPosition = Camera.main.WorldToScreenPoint(transform.position); 
	}
}
