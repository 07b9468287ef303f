/*
 * Reloads the shooter's selected gun and reports RUNNING until the magazine reaches a chosen
 * fraction. The first tick on which the gun is idle starts a smart reload and picks the target
 * fraction. Later idle ticks return SUCCESS once the magazine ratio reaches that target, which
 * also clears the reload flag so a new reload can start.
 */
using UnityEngine;

[RAIN.Action.RAINAction("Shooter/Reload")]
public class ShooterReloadBulletAction : RAIN.Action.RAINAction
{
	/// <summary>
	/// Kept across ticks, so a tick that matches neither branch, such as one where the gun is busy,
	/// returns the previous result.
	/// </summary>
	RAIN.Action.RAINAction.ActionResult ret = ActionResult.FAILURE;

    bool _init;
    ShooterBase _shooterBase;

    bool _reload;
    float _reloadBulletAmount;

    public ShooterReloadBulletAction()
    {

    }

    public override RAIN.Action.RAINAction.ActionResult Execute(RAIN.Core.AI ai)
    {
        if (!_init)
        {
            _InitData(ai);
        }

        if (!_reload && _shooterBase.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.IDLE)
        {
            _reload = true;
            GunCommandEx.cmd_Gun_Reload_Smart(_shooterBase.gunManager.selectedGun, false);

            // A magazine more than half full aims for a full load; otherwise the target is drawn
            // between 0.6 and 1. For example, a magazine at 0.3 might have to reach 0.8.
            if( _shooterBase.gunManager.selectedGun.magazine.GetMagazineRatio() > 0.5f )
            {
                _reloadBulletAmount = 1.0f;
            }
            else
            {
                _reloadBulletAmount = UnityEngine.Random.Range(0.6f, 1f);
            }

            ret = ActionResult.RUNNING;
        }
        else if (_reload && _shooterBase.gunManager.selectedGun.commander.stateData.state == GUN_STATE_NEW.IDLE)
        {

            // If the gun is idle but still below target, the node stays RUNNING and issues no new
            // reload.
            if( _reloadBulletAmount <= _shooterBase.gunManager.selectedGun.magazine.GetMagazineRatio() )
            {
                _reload = false;

                ret = ActionResult.SUCCESS;

                _reloadBulletAmount = 0f;

            }
        }

        return ret;
    }

    void _InitData(RAIN.Core.AI ai)
    {
        _init = true;
        _shooterBase = ai.Body.GetComponent<ShooterBase>();
    }
}
