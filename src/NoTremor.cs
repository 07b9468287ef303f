/*
 * Each physics step, sets local rotation from the target's, with x and z negated and y set to
 * minus the runner's drift angle.
 */
using UnityEngine;

public class NoTremor : MonoBehaviour
{
    public Tracker target;

    void FixedUpdate()
    {
        if (target == null || target.runner == null) return;

        Vector3 angle = target.transform.rotation.eulerAngles;
        angle.x = -angle.x;
        angle.y = -target.runner.currentDriftAngle;
        angle.z = -angle.z;

        transform.localEulerAngles = angle;
    }
}
