using UnityEngine;

/// <summary>
/// Has no state, and both Unity callbacks do nothing.
/// </summary>
public class MemberLevelUpMessage : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
	
    }
}
