/*
 * Adds a stand/crouch blend value to the base animator. The value is kept in 0..1 and mirrored
 * into the HideToIdleTransition float.
 */
using UnityEngine;

public class MafiaShooterBaseAnimator : MafiaBaseAnimator 
{
    public float _hideToStandRatio;
    protected int hideToIdleTransition;

    public float hideToStandRatio { get { return _hideToStandRatio; } }

    public override void Awake()
	{
		base.Awake();
		hideToIdleTransition = Animator.StringToHash ("HideToIdleTransition");
    }

    public void SetStandCrouchValue(float ratio)
    {
        // Out-of-range input is clamped first: 1.4 is stored as 1 and -0.2 as 0.
        _hideToStandRatio = Mathf.Clamp01(ratio);
		animator.SetFloat(hideToIdleTransition, _hideToStandRatio);
    }
}
