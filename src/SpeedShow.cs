using UnityEngine;

public class SpeedShow : MonoBehaviour
{
    [Range(0,100)]public float speed;

    Vector3 _oldPos;

    // Use this for initialization
    void Start ()
    {
        _oldPos = transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The start position is never updated, so this is the distance from the start, not a
        // per-frame speed.
        speed = (transform.position - _oldPos).magnitude;
    }
}
