/*
 * Unity IK hook that, on each IK pass, either copies an animated IK goal's pose into a target
 * transform or drives that goal toward the target, using the blend weight inherited from IKBase.
 */
using UnityEngine;

public class AttachIK : IKBase
{
	public ATTACH_TYPE attachType;
	public AvatarIKGoal IKGoal;

    protected override void UpdateIK(int layerIndex)
    {
        if( animator )
        {
            // ATTACH_FROME copies the animated IK pose into the target, so the target follows the
            // hand.
            if( attachType == ATTACH_TYPE.ATTACH_FROME ) {
                target.position = animator.GetIKPosition(IKGoal);
                target.rotation = animator.GetIKRotation(IKGoal);
            } else if( attachType == ATTACH_TYPE.ATTACH_TO ) {
                // The weight is faded by IKBase Attach and Detach, so at 0 the animated pose is
                // left untouched.
                animator.SetIKPositionWeight(IKGoal, weight);
                animator.SetIKRotationWeight(IKGoal, weight);

                animator.SetIKPosition(IKGoal, target.position);
                animator.SetIKRotation(IKGoal, target.rotation);           
            }  
        }
    }
}
