/*
 * Shows a friendly battle result. The owner is on the first row and the opponent on the second,
 * and each row's selector shows a win or a loss.
 */
using UnityEngine;
using MAFIA.Chat;

public class ResultFriendlyBattleUI : MonoBehaviour
{
    public UILabel			user1NickLabel;
    public UILabel			user2NickLabel;
    public ObjectSelector	user1ResultSelector;
    public ObjectSelector	user2ResultSelector;

    private const int _win = 0;
    private const int _lose = 1;

    public void UpdateUI(MessageData data)
    {
        if (!(data is ResultFriendlyBattle))
            return;

        ResultFriendlyBattle result = data as ResultFriendlyBattle;

        user1NickLabel.text = result.userName;
        user2NickLabel.text = result.oppenentName;

        // The two rows always show opposite results, chosen by isOwnerWin alone.
        if (result.isOwnerWin)
        {
            user1ResultSelector.Select(_win);
            user2ResultSelector.Select(_lose);
        }
        else
        {
            user1ResultSelector.Select(_lose);
            user2ResultSelector.Select(_win);
        }
    }
}
