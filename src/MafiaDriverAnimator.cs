/*
 * Animator for a seated rider: Crouch and Uncrouch fire sit and stand triggers, and the
 * handle-turn and left/right ratios go straight to float parameters. SetBack records the wanted
 * IsBack value. Update writes it back on every frame the Animator's bool differs, so the last
 * requested value persists.
 */
using UnityEngine;

public class MafiaDriverAnimator : MafiaShooterBaseAnimator
{
    public Transform Dummy_WeaponHandR;
    public Transform Dummy_WeaponHandL;

    protected int trigStand;
    protected int trigSit;
    protected int isBack;
    protected int LRRatio;
    protected int riderTurnRatio;

    public bool isCrouch = false;

    bool tempBack = false;

    int LRRatioID = Animator.StringToHash("LRRatio");

    public override void Awake()
    {
        base.Awake();
        trigStand = Animator.StringToHash("TrigStand");
        trigSit = Animator.StringToHash("TrigSit");        
        isBack = Animator.StringToHash("IsBack");
        riderTurnRatio = Animator.StringToHash("RiderTurnRatio");
    }

    public void SetHandleTurnRatio(float ratio)
    {
        animator.SetFloat(riderTurnRatio, ratio);
    }

    public void SetLRRatio(float ratio)
    {
        animator.SetFloat(LRRatioID, ratio);
    }

	public override void SetBack (bool Back)
	{
		if(animator == null)
		{
			return;
		}

		tempBack = Back;
        animator.SetBool(isBack, tempBack);
    }

    private void Update()
    {
        bool currentBack = animator.GetBool(isBack);
        if (tempBack != currentBack)
        {
            animator.SetBool(isBack, tempBack);
        }
    }

    public override void Crouch()
    {
		if(animator == null)
		{
			return;
		}

        // Unlike the character animator, no busy flag is set here, so IsBusy stays false.
        animator.SetTrigger(trigSit);
    }

    public override void Uncrouch()
    {
		if(animator == null)
		{
			return;
		}

        animator.SetTrigger(trigStand);
    }
}
