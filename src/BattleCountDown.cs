/*
 * Loads a countdown prefab picked by the user player's shooter when a battle scene loads, and
 * shows it later from a coroutine. OnLoaded_Battle must run before StartCountDown. It sets
 * _loadedCountDown only for the listed battle types, only when a user player exists and only when
 * the prefab loads. In every other case StartCountDown ends at once without waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Singleton;

[System.Serializable]
public class CountDownElement
{
    public string characterName;
    public GameObject spineObject;
}

public class BattleCountDown : MonoBehaviour
{
    public float timePerStep;
    private GameObject _loadedCountDown;

    public void OnLoaded_Battle()
    {
        // Each listed battle type falls through to the loading code below. Any other type returns,
        // and no prefab is loaded.
        switch (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetNowBattleType())
        {
            case MafiaPacket.BattleType.PVP_User:
            case MafiaPacket.BattleType.PVP_AI:
            case MafiaPacket.BattleType.PVP_FamilyBattle:
            case MafiaPacket.BattleType.PVP_Friendlybattle:
            case MafiaPacket.BattleType.Normal_AI:
            case MafiaPacket.BattleType.PVP_Challenge:
            case MafiaPacket.BattleType.PVP_AI_Test:
            case MafiaPacket.BattleType.PVP_CoOp:
                break;

            default:
                return;
        }

        var player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
        if (player != null)
        {
            // The asset name is built from the name of the player's first shooter, so shooters[0]
            // must exist.
            GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("ui__battle", string.Format("CountDown_{0}", player.playerInfo.shooters[0].shooterBaseInfo.name), LoadedAssetType.UI);
            if (prefab != null)
            {
                _loadedCountDown = PluginUtil.Instantiate(prefab, transform);
                // The object stays hidden until StartCountDown turns it on.
                _loadedCountDown.SetActive(false);
            }
        }
    }

    public IEnumerator StartCountDown(MAFIA.Player player)
    {
        if (_loadedCountDown != null)
        {
            _loadedCountDown.SetActive(true);

            // The coroutine waits one timePerStep after showing the countdown. It does not hide
            // the countdown again.
            yield return new WaitForSeconds(timePerStep);
        }
    }
}
