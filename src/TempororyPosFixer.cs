/*
 * Every physics step, puts the object at offset when its local Y angle is between 100 and 220
 * degrees, and at -offset otherwise.
 */
using UnityEngine;

public class TempororyPosFixer : MonoBehaviour
{
    public Vector3 offset;

    void FixedUpdate()
    {
        float angle = Mathf.Abs(transform.localEulerAngles.y);

        if (angle > 100f && angle < 220f)
        {
            transform.localPosition = offset;
        }
        else
        {
            transform.localPosition = -offset;
        }
    }
}
