/*
 * A PlayMaker state action that, on entry, reads the Shooter's animator and sends one of three
 * events based on hideToStandRatio.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class DriverShootEndState : FsmStateAction
    {
        public FsmEvent                 hide;
        public FsmEvent                 stand;
        public FsmEvent                 busy;

        MafiaShooterBaseAnimator        _shooterAnimator;

        #region PUBLIC METHODS
        public DriverShootEndState()
        {
        }

        public override void OnEnter()
        {
            // The animator is looked up through the "Shooter" FSM variable once and then cached
            // for later entries.
            if (null == _shooterAnimator)
            {
                FsmGameObject shooterObj = Fsm.Variables.FindFsmGameObject("Shooter");
                if (null != shooterObj)
                {
                    Shooter shooter = shooterObj.Value.GetComponent<Shooter>();
                    _shooterAnimator = shooter.mafiaAnimator as MafiaShooterBaseAnimator;
                }
            }

            if (null != _shooterAnimator)
            {
                // A ratio of 0 or less sends hide, 1 or more sends stand, and anything in between,
                // such as 0.4, sends busy; with no animator, no event is sent.
                if (0 >= _shooterAnimator.hideToStandRatio)
                {
                    Fsm.Event(hide);
                }
                else if (1 <= _shooterAnimator.hideToStandRatio)
                {
                    Fsm.Event(stand);
                }
                else
                {
                    Fsm.Event(busy);
                }
            }
        }
        #endregion
    }
}
