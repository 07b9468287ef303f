/*
 * Looks up one player on the team chosen by ExcutePlayer, makes its Shooter00 crouch through its
 * input controller if it is standing, then hides the in-game crosshair.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("슈터를 강제로 앉힙니다.")]
    public class CallCommandToShooter : FsmStateAction
    {
        public FsmBool ExcutePlayer = true;
        public override void OnEnter()
        {
            MAFIA.Player _player = BattlePlayerManager.Instance.GetAnyPlayer(ExcutePlayer.Value ? MAFIA.BATTLE_TEAM.FRIENDLY : MAFIA.BATTLE_TEAM.ENEMY, true, 0);

            if (_player != null)
            {
                ShooterBase _shooter = _player.GetShooter(MAFIA.CharType.Shooter00);
                // Only a standing shooter gets the crouch press, so one already crouched or
                // mid-transition is left alone; the crosshair is hidden either way.
                if (_shooter.commander.stateData.state == SHOOTER_STATE.STAND)
                {
                    _shooter.inputController.CrouchPressed();
                }
                GameManager.Instance.inGameUI.crosshairUI.AimOff();
            }
        }
    }
}
