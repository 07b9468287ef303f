/*
 * Sets up the emoji UI once the battle has loaded. In PvP it builds each side's emoji list from
 * the character ID of the player's first shooter and sorts it by ID. The user gets a display and
 * the picker; the first enemy gets only a display. PvE mode and the emoticon option keep the
 * picker hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using MasterData;
using MAFIA;

public class EmojiManager : MonoBehaviour
{
    public EmojiButton emojiButton;

    public Emoji userEmoji;

    public Emoji enemyEmoji;

    public bool isPVEMode;

    public void OnLoaded_Battle()
    {
        // The picker starts hidden; ShowUI later decides whether it appears.
        emojiButton.ShowUI(false);

        if (!isPVEMode)
        {
            Player player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();

            if (player != null)
            {
                List<MasterEmoji> list = Singleton<CSVManager>.Instance.emojiTable.GetEmojiList(player.playerInfo.shooters[0].shooterBaseInfo.characterID);
                // Sorting by ID gives both clients the same index for each emoji, so an index sent
                // over the network plays the matching effect.
                list.Sort((MasterEmoji x, MasterEmoji y) => { return x.ID.CompareTo(y.ID); });
                userEmoji.Init(player, list);
                emojiButton.SetUserPlayer(player, list);
            }

            Player enemy = Singleton<BattlePlayerManager>.Instance.GetFirstEnemyPlayer();

            if (enemy != null)
            {
                List<MasterEmoji> list = Singleton<CSVManager>.Instance.emojiTable.GetEmojiList(enemy.playerInfo.shooters[0].shooterBaseInfo.characterID);
                list.Sort((MasterEmoji x, MasterEmoji y) => { return x.ID.CompareTo(y.ID); });
                enemyEmoji.Init(enemy, list);
            }
        }
    }

    public void ShowUI(bool show)
    {
        // Showing needs both PvP mode and the player's emoticon option; otherwise it is forced
        // hidden.
        if(!isPVEMode && Singleton<Option>.Instance.enableEmoticon)
        {
            emojiButton.ShowUI(show);
        }
        else
        {
            emojiButton.ShowUI(false);
        }
    }
}
