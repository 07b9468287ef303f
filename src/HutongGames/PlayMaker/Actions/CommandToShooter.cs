/*
 * Sends one command to the main shooter of the user's player or of an enemy player: release the
 * selected gun's trigger, crouch, or stand. The shooter is looked up once and cached, and the
 * action finishes right after the command.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("")]
    public class CommandToShooter : FsmStateAction
    {
        public enum CMD_SHOOTER
        {
            DETRIGGER,
            CROUCH,
            UNCROUCH,
        }

        public MAFIA.BATTLE_TEAM        targetShooter;
        public CMD_SHOOTER              command         = CMD_SHOOTER.DETRIGGER;

        /// <summary>
        /// Cached after the first successful lookup; it stays null when no player is found, and
        /// then commands are skipped.
        /// </summary>
        private ShooterBase             _Shooter        = null;

        private void _InitData()
        {
            // A shooter cached on an earlier entry is reused without a new lookup.
            if (_Shooter != null)
                return;

            MAFIA.Player _player = null;
            if (targetShooter == MAFIA.BATTLE_TEAM.FRIENDLY)
            {
                _player = BattlePlayerManager.Instance.GetUserPlayer();
            }
            else if (targetShooter == MAFIA.BATTLE_TEAM.ENEMY)
            {
                _player = BattlePlayerManager.Instance.GetAnyEnemyPlayer(false);
            }

            if (_player != null)
            {
                _Shooter = _player.GetMainShooter();
            }
        }

        private void _Command()
        {
            if (_Shooter == null)
                return;

            switch (command)
            {
                case CMD_SHOOTER.DETRIGGER:     GunCommandEx.cmd_Gun_Detrigger(_Shooter.gunManager.selectedGun, false);          break;
                // Crouch is sent only from STAND and stand only from CROUCH, so a shooter
                // mid-transition or in another state gets no posture command.
                case CMD_SHOOTER.CROUCH:        if (_Shooter.commander.stateData.state == SHOOTER_STATE.STAND) ShooterCommandEx.cmd_Shooter_Crouch(_Shooter, false);        break;
                case CMD_SHOOTER.UNCROUCH:      if (_Shooter.commander.stateData.state == SHOOTER_STATE.CROUCH) ShooterCommandEx.cmd_Shooter_Stand(_Shooter, false);        break;
            }
        }

        public override void OnEnter()
        {
            _InitData();

            _Command();

            Finish();
        }
    }
}
