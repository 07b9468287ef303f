/*
 * Each physics step eases the object toward lookAtTarget by a fraction of the remaining angle.
 * Once gameEnd is set and the target is beyond maxTargetingDistance, it eases back to its parent's
 * orientation instead.
 */
using UnityEngine;

public class FixedUpdateLookAtTarget : MonoBehaviour {

    public int level;
    public float rotationSpeed = 8.0f;
    public float backRotationSpeed = 1.0f;
    public Transform lookAtTarget;
    public float maxTargetingDistance = 20.0f;
    public bool gameEnd;
    [HideInInspector]
    public Vector3 targetDir = Vector3.zero;

    private Transform mTrans;

    // Use this for initialization
    void Start () {
        mTrans = transform;
    }
	
	void FixedUpdate () {
        if (null != lookAtTarget)
        {
            Vector3 dir = lookAtTarget.position - mTrans.position;
            float dist = dir.magnitude;

            if (gameEnd && dist > maxTargetingDistance)
            {
                mTrans.localRotation = Quaternion.Slerp(
                        mTrans.localRotation, Quaternion.identity,
                        Mathf.Clamp01(backRotationSpeed * Time.fixedDeltaTime));
            }
            else if (dist > 0.001f)
            {
                Quaternion targetRot = Quaternion.LookRotation(dir);
                mTrans.rotation = Quaternion.Slerp(mTrans.rotation, targetRot,
                        Mathf.Clamp01(rotationSpeed * Time.fixedDeltaTime));
            }
        }
    }
}
