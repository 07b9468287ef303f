/*
 * RAIN action that switches the shooter to its next gun across ticks. It returns RUNNING after
 * issuing the pack command and SUCCESS once the selected gun is idle again.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Action;

[RAINAction("Shooter/SwapGun")]
public class ShooterSwapAction : RAINAction
{

    private bool _init = false;
    ShooterBase _shooterBase;
    private bool swap;
    private ActionResult ret = ActionResult.FAILURE;

    
    public ShooterSwapAction() : base()
    {
    }


    public override ActionResult Execute(AI ai)
    {
        if (_init == false)
        {
            _InitData(ai);
        }

        // swap records that the pack command was issued, so the next idle state ends the action
        // instead of requesting yet another gun.
        if (swap == false)
        {
            if (_shooterBase.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.IDLE)
            {
                swap = true;
                var gunID = _shooterBase.gunManager.GetNextGunId();
                GunCommandEx.cmd_Gun_Pack(_shooterBase.gunManager.selectedGun, gunID, false);
                ret = ActionResult.RUNNING;
            }
        }
        else
        {
            if (_shooterBase.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.IDLE)
            {
                swap = false;
                ret = ActionResult.SUCCESS;
            }
        }
        // ret persists between ticks: a tick with a busy gun returns the last result, which is
        // FAILURE before the first swap.
        return ret;
    }

    void _InitData(AI ai)
    {
        _init = true;
        _shooterBase = ai.Body.GetComponent<ShooterBase>();
    }
}
