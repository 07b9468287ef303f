/*
 * Connects the PvP HP display to battle players. On load it binds the user's player and, in PvP
 * battles, the first enemy. ChangeEnemyHpTarget later points the enemy bar at another player.
 */
using UnityEngine;
using MAFIA;
using Singleton;

public class BattleHpUIController : MonoBehaviour
{
    public BattlePvpHPManager pvpHP;

	void Awake ()
    {
	
	}

    public void OnLoaded_Battle()
    {
        if ( pvpHP != null)
        {
            pvpHP.OnLoaded_Battle();
            pvpHP.SetControlledPlayer(Singleton<BattlePlayerManager>.Instance.GetUserPlayer());
        }


        // The enemy player is bound only when the current battle is a PvP battle.
        if( Singleton<GameManager>.Instance.battleSceneManagerHolder.IsPvpBattle())
        {
            pvpHP.SetEnemyPlayer(Singleton<BattlePlayerManager>.Instance.GetFirstEnemyPlayer());
        }
    }

    public void ShowUI(bool show)
    {
        this.pvpHP.gameObject.SetActive(show);
    }

    public void ChangeEnemyHpTarget(Player target)
    {
        if(this.pvpHP != null)
        {
            this.pvpHP.SetEnemyPlayer(target);
        }
    }
}
