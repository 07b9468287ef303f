/*
 * Shows both player names of an opened friendly battle; any other message type leaves the labels
 * unchanged.
 */
using MAFIA.Chat;
using UnityEngine;

public class OpenedFriendlyBattleUI : MonoBehaviour
{
	public UILabel user1NickLabel;
	public UILabel user2NickLabel;

	public void UpdateUI(MessageData data)
	{
		if (data is OpenedFriendlyBattle)
		{
			OpenedFriendlyBattle openedData = data as OpenedFriendlyBattle;
			user1NickLabel.text = openedData.userName;
			user2NickLabel.text = openedData.oppenentName;
		}
	}
}
