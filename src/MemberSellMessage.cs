using UnityEngine;

public class MemberSellMessage : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
	
    }
}
