/*
 * Slides an icon in a straight line from FromPos to ToPos over arriveTime seconds after Start,
 * then hides it.
 */
using UnityEngine;

public class RobberyCarIconUI : MonoBehaviour {

	public Transform ToPos;
	public Transform FromPos;
	[Range(0, 1)]
	public float posisionRatio;
	public float arriveTime;
	public bool startMove = false;
	public GameObject icon;

	float nowTime = 0f;

	public void Start () {
		startMove = true;
		nowTime = 0f;
		icon.SetActive (true);
	} 
	
	// Update is called once per frame
	void Update () {
		if (startMove) {
			float ratio = nowTime / arriveTime;
			if(ratio > 1f){
				ratio = 1f;
				startMove = false;
				icon.SetActive(false);
			}
			// With arriveTime 4, after 1 second the icon sits a quarter of the way to ToPos.
			Vector3 newPosition = ToPos.position * ratio + FromPos.position * (1 - ratio);
			icon.transform.position = newPosition;
			nowTime += Time.deltaTime;
		}
	}
}
