using UnityEngine;

/// <summary>
/// Holds no state or per-frame logic yet.
/// </summary>
public class BattleMapManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
