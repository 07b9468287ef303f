using UnityEngine;


public class ProgramTestGameController : MonoBehaviour {

	// Use this for initialization
	private void Awake() {

	}

	public Transform carParent;
	private int newPosX = 0;
	private int newPosZ = 0;

	private const int SIZE = 10;
	private void _CreateCar(int x, int z) {
		GameObject GO_pre = Resources.Load ("Prefab/Car/Morgan") as GameObject;
		GameObject CarNew = (GameObject)Instantiate (GO_pre);

		CarNew.transform.parent = carParent;
		// This sets a world-space position, so the -5 offset does not depend on where carParent
		// sits.
		CarNew.transform.position = new Vector3 (x - 5, 0, z - 5);
	} // func : _CreateCar

	private void _CreateCharacter(int x, int z) {
		GameObject GO_pre = Resources.Load ("Prefab/Character/Roberto") as GameObject;
		GameObject CharNew = (GameObject)Instantiate (GO_pre);

		CharNew.transform.parent = carParent;
		CharNew.transform.position = new Vector3 (x - 5, 0, z - 5);
	} // func : _CreateCharacter

	void OnGUI () {
		if (GUI.Button (new Rect (0, 0, 100, 100), "차 생성")) {
			// Both buttons share these counters, so cars and characters fill one grid. x runs 1 to
			// 11 before wrapping to the next row, giving world x from -4 to 6.
			if (newPosX > SIZE) {
				newPosX = 0;
				newPosZ++;
			} // if : x that out size is true

			newPosX++;
			_CreateCar (newPosX, newPosZ);
		} // if : user push Create Car Button
		if (GUI.Button (new Rect(100, 0, 100, 100), "캐릭터 생성")) {
			if (newPosX > SIZE) {
				newPosX = 0;
				newPosZ++;
			} // if : x that out size is true

			newPosX++;
			_CreateCharacter (newPosX, newPosZ);
		} // if : user push Create Character Button
	} // func : OnGUI
} // class : ProgramTestGameController
