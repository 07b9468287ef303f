/*
 * Fills one chat bubble's labels from a CommonChat and returns how much taller the message label
 * grew, which CommonChatUI adds to its background height.
 */
using MAFIA.Chat;
using UnityEngine;

public class CommonChatElement : MonoBehaviour
{
	public UILabel nick;
	public UILabel grade;
	public SentTimeUI sentTime;
	public UILabel message;

	/// <summary> 메시지 업데이트 </summary>
	public int SetMessage(CommonChat chat, bool isMyMessage = false)
	{
		if (isMyMessage == true)
		{
			nick.text = Localization.Get("Label_Family_You");
		}
		else
		{
			nick.text = chat.userName;
		}

		var member = LocalUserData.it.GetMyFamilyMemberInfo(chat.userIndex);
		if (member != null)
		{
			grade.text = member.LocalGrade;
		}
		else
		{
			grade.text = string.Empty;
		}

		sentTime.SetSentTime(chat.sentTime);
		message.text = chat.chatMessage;
		// The extra height beyond one line; a label 60 tall with font size 20 returns 40.
		return message.height - message.fontSize;
	}
}
