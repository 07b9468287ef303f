/*
 * Binds a car HP gauge, a main-shooter HP gauge and a name label to one player. SetPlayer first
 * clears the gauge links held by the previous player's health objects, so that player's damage
 * stops moving these gauges. It then hands the gauges to the new player's car and main shooter.
 */
using MAFIA;
using UnityEngine;

public class BattlePlayerHPUI : MonoBehaviour
{
    public Player hpPlayer;

    public MafiaHPGauge shooterHPGauge;
    public MafiaHPGauge carHPGauge;
    public UILabel Name;

    public void SetPlayer(Player hpTargetPlayer)
    {
        _ResetPlayerData();
        hpPlayer = hpTargetPlayer;
        _SetPlayerData(hpPlayer);
    }

    private void _ResetPlayerData()
    {
        if (hpPlayer == null)
            return;

        // The car's gauge is cleared unconditionally; the shooter's is cleared only when a main
        // shooter exists.
        hpPlayer.carSet.mafiaCar.health.hpGauge = null;
        ShooterBase main = hpPlayer.GetMainShooter();
        if (main != null)
        {
            main.health.hpGauge = null;
        }
    }

    private void _SetPlayerData(Player hpPlayer)
    {
        if (hpPlayer == null)
        {
            return;
        }

        ShooterBase main = hpPlayer.GetMainShooter();
        if (main == null)
        {
            // Without a main shooter nothing is bound: the car gauge and name label keep their
            // previous contents.
            return;
        }

        MafiaCar Car = hpPlayer.carSet.mafiaCar;
        Car.SetHPGauge(carHPGauge, hpPlayer.playerInfo.playerData.localUser);
        main.SetHPGauge(shooterHPGauge, hpPlayer.playerInfo.playerData.localUser);
        Name.text = hpPlayer.playerInfo.playerData.playerName;
    }
}
