/*
 * Estimates velocity from positions fed once per physics step: the first call yields zero, and
 * later calls divide the displacement by Time.fixedDeltaTime.
 */
using UnityEngine;

// 오브젝트의 속력을 측정해줌. 
public class VelocityChecker
{
    private bool bFirst = true;
    public Vector3 velocity;
    public Vector3 lastPos;
    
    public void FixedUpdate(Vector3 nowPos)
    {
        if (bFirst == true)
        {
            velocity = Vector3.zero;
            bFirst = false;
        }
        else
        {
            velocity = nowPos - lastPos;
            velocity /= Time.fixedDeltaTime;
        }
        lastPos = nowPos;
    }
}
