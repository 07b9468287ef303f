/*
 * Shows one family system event in chat: a member joined, a join was refused, a kick, a member
 * left, a promotion or a demotion. Each event type sets its own background colour and localized
 * sentence.
 */
using UnityEngine;
using MAFIA.Chat;
using MAFIA.Family;

public class SystemMessageUI : BaseChatUI
{
    public Color		joined;
    public Color		refuse;
    public Color		kick;
    public Color		left;
    public Color		promote;
    public Color		demote;

    public UILabel		content;

    public SystemMessage _curData;

    public override void UpdateMessage(MessageData message)
    {
        if ((message is SystemMessage))
        {
            _curData = (SystemMessage)message;

            // Chat types not listed here leave the background and text from before.
            switch ((MAFIA.Chat.WASChatType)_curData.WASChatType)
            {
                case MAFIA.Chat.WASChatType.Joined_Family:
                    background.color = joined;
                    content.text = message.userName + Localization.Get("Family_Joined");
                    break;

                case MAFIA.Chat.WASChatType.Refuse_Join:
                    background.color = refuse;
                    content.text = message.userName + Localization.Get("Family_Refused");
                    break;

                case MAFIA.Chat.WASChatType.Kick:
                    background.color = kick;
					// When the acting member's nickname is known, the longer "extend" text names
					// them too.
					if(string.IsNullOrEmpty(_curData.fromUserNickName))
						content.text = Localization.Format("Family_Kick", message.userName);
					else
						content.text = Localization.Format("Family_Kick_extend", message.userName, _curData.fromUserNickName);
                    break;

                case MAFIA.Chat.WASChatType.Left:
                    background.color = left;
                    content.text = Localization.Format("Family_Left", message.userName);
                    break;

                case MAFIA.Chat.WASChatType.Promote:
                    background.color = promote;

					if(string.IsNullOrEmpty(_curData.fromUserNickName))
						content.text = Localization.Format("Family_Promote", message.userName);
					else
					{
						// The grade text key is built from the FamilyGrade enum name. For example,
						// a grade named Leader looks up "Label_Family_Leader".
						string toGradeLocKey = string.Format("Label_Family_{0}", ((FamilyGrade)_curData.toGrade).ToString());
						content.text = Localization.Format("Family_Promote_extend", message.userName, _curData.fromUserNickName, Localization.Get(toGradeLocKey));
					}
                    break;

                case MAFIA.Chat.WASChatType.Demote:
                    background.color = demote;
					
					// The short form is also used when the member demoted themselves, which shows
					// as a sender nickname equal to the message's own user name.
					if(string.IsNullOrEmpty(_curData.fromUserNickName) || string.Equals(_curData.fromUserNickName, _curData.userName))
						content.text = Localization.Format("Family_Demote", message.userName);
					else
					{
						string toGradeLocKey = string.Format("Label_Family_{0}", ((FamilyGrade)_curData.toGrade).ToString());
						content.text = Localization.Format("Family_Demote_extend", message.userName, _curData.fromUserNickName, Localization.Get(toGradeLocKey));
					}
                    break;
            }
        }
        else
            MafiaDebug.Debug.LogError("Can't set message data");
    }

}
