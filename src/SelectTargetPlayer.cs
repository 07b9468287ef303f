/*
 * Each frame, keeps the player's selected target in step with its shooter's aim target, and moves
 * the camera and UI when the target changes. The shooter is fetched from myPlayer if it was not
 * set. A dead aim target is cleared. When the target changes, the camera aims at the new one,
 * fading if it is more than 10 units away, and the in-game UI and focus markers are updated.
 * selectedTargetOld holds the previous frame's target for these comparisons.
 */
using UnityEngine;
using MAFIA;

public class SelectTargetPlayer : MonoBehaviour
{
    public MAFIA.Player myPlayer;
    public ShooterBase fireShooter;
    
    int targetLayer;

    MAFIA.Player _selectedTarget;

    MAFIA.Player selectedTarget
    {
        set
        {
            _selectedTarget = value;
        }

        get
        {
            return _selectedTarget;
        }
    }

    MAFIA.Player selectedTargetOld;

    bool _enable = false;

	// Use this for initialization
	void Awake () 
    {
        // Loads the layer mask from "SelectTargetLayer" and turns selection on for every new
        // instance.
        targetLayer = PluginUtil.GetLayerMask("SelectTargetLayer");

        _enable = true;
	}
    
    public void SetEnable(bool enable)
    {
        _enable = enable;
    }
	
    public void SetInitData(Unit unit)
    {
        myPlayer = unit.player;
        // fireShooter becomes null if the unit is not a ShooterBase; _SetTarget then fetches the
        // main shooter from myPlayer on the next Update.
        fireShooter = unit as ShooterBase;
    }
	// Update is called once per frame
	public void Update ()
    {
        if(!_enable)
        {
            return;
        }

        // Runs first because _SelectTarget dereferences fireShooter without checking it.
        _SetTarget();
        
        _SelectTarget();
	}

    void _SelectTarget()
    {
        // 에임타겟이 없으면 다시 선정

        if(fireShooter.gunManager.aimTarget != null)
        {
            if(fireShooter.gunManager.aimTarget.player.IsDead())
            {
                fireShooter.gunManager.aimTarget = null;
            }
        }

        // As a result of these two blocks, a live aim target always becomes the selection, and
        // when the gun has no aim target the previous selection is kept.
        if (selectedTarget == null)
        {
            if(fireShooter.gunManager.aimTarget == null)
            {
                selectedTarget = null;
            }
            else
            {
                selectedTarget = fireShooter.gunManager.aimTarget.player;
            }
        }

        if(fireShooter.gunManager.aimTarget != null)
        {
            selectedTarget = fireShooter.gunManager.aimTarget.player;
        }

        // 현재 지정된 타겟과 비교해서 다를경우 카메라 변경
        if (selectedTarget != selectedTargetOld)
        {
            if (selectedTarget != null)
            {
                bool fade = false;
                if (selectedTargetOld != null)
                {
                    // Compares squared distance with 100, so the camera fades when the targets are
                    // more than 10 units apart, e.g. 12 units gives 144 > 100.
                    fade = (selectedTarget.transform.position - selectedTargetOld.transform.position).sqrMagnitude > 100 ? true : false;
                }

                GameManager.Instance.cameraManager.SetAimTarget(selectedTarget.cameraTargetedTransform,fade);
            }

            // The in-game UI is told only while a battle scene manager exists, including when the
            // target changes to null.
            if (null != GameManager.Instance.battleSceneManagerHolder.GetManager)
            {
                GameManager.Instance.inGameUI.ChangeUserTarget(selectedTarget);
            }
        }

        // Gives the main camera a look-at target only when it has none, so an existing look-at
        // target is never replaced here.
        if (selectedTarget != null && GameManager.Instance.cameraManager != null && GameManager.Instance.cameraManager.MainCameraTransformController != null && GameManager.Instance.cameraManager.MainCameraTransformController.movementController != null && GameManager.Instance.cameraManager.MainCameraTransformController.movementController.lookAtTarget == null)
        {
            GameManager.Instance.cameraManager.MainCameraTransformController.movementController.SetLookAtTarget(selectedTarget.cameraTargetedTransform,false, 3);
        }
        

        _UpdateUI();
        // Must come after _UpdateUI, which compares the old and new targets to decide which focus
        // markers to toggle.
        selectedTargetOld = selectedTarget;
    }

    void _SetTarget()
    {
        if(fireShooter != null)
        {
            return;
        }

        fireShooter = myPlayer.GetMainShooter();
    }

    void _SetAITarget()
    {
        if (selectedTarget == null)
            return;
        
        fireShooter.AI.sensor.ResetPlayerTarget(
            selectedTarget,
            fireShooter.gunManager.aimTarget
            );
    }
    
    void _SetCameraTarget()
    {
        if (selectedTargetOld != selectedTarget)
        {
            GameManager.Instance.cameraManager.SetAimTarget(selectedTarget.transform, false);
        }
    }

    void _UpdateUI()
    {
        if (selectedTargetOld != selectedTarget)
        {
            if (selectedTargetOld != null && selectedTargetOld.focusUI != null)
            {
                selectedTargetOld.focusUI.SelectTarget(false);
            }

            if (selectedTarget != null && selectedTarget.focusUI != null)
            {
                selectedTarget.focusUI.SelectTarget(true);
            }
        }
    }
}
