/*
 * Routes the controlled player and the enemy player to their own HP panel and status-effect icon
 * panel. It also forwards the battle-loaded notice to both icon panels. Any unassigned reference
 * is skipped.
 */
using UnityEngine;

public class BattlePvpHPManager : MonoBehaviour
{
    public BattlePlayerHPUI userHP;

    public BattlePlayerHPUI enemyHP;

    public StatusEffectIconManager userStatusEffectUI;

    public StatusEffectIconManager enemyStatusEffectUI;

    public void OnLoaded_Battle()
    {
        if (userStatusEffectUI != null)
            userStatusEffectUI.OnLoadEnd_Battle();
        if (enemyStatusEffectUI != null)
            enemyStatusEffectUI.OnLoadEnd_Battle();
    }

    public void SetControlledPlayer(MAFIA.Player player)
    {
        if (userHP != null)
            userHP.SetPlayer(player);

        if (userStatusEffectUI != null)
            userStatusEffectUI.SetPlayer(player);
    }

    public void SetEnemyPlayer(MAFIA.Player enemy)
    {
        if (enemyHP != null)
            enemyHP.SetPlayer(enemy);

        if (enemyStatusEffectUI != null)
            enemyStatusEffectUI.SetPlayer(enemy);
    }
}
