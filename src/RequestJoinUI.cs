/*
 * Shows a request to join the family in chat: the applicant's name with a localized title, their
 * fame and their message. ShowProfile opens the applicant's profile.
 */
using UnityEngine;
using MAFIA.Chat;

public class RequestJoinUI : BaseChatUI
{
    public UILabel			info;
    public UILabel			fame;
    public UILabel			requestMessage;

    private RequestJoinGuild    _curData;

    private bool                _waitingForWASResponse = false;

    public override void UpdateMessage(MessageData message)
    {
        if ((message is RequestJoinGuild))
        {
            _curData = (RequestJoinGuild)message;

            // The localized title is added after the name, not formatted around it.
            info.text = _curData.userName + Localization.Get("Family_Request_Join_Title");
            fame.text = _curData.fame.ToString();
            requestMessage.text = _curData.joinMessage;
        }
        else
            MafiaDebug.Debug.LogError("Can't set message data");
    }

    public void ShowProfile()
    {
        if (_curData != null)
            PopupManager.Open<UserProfilePopup>(_curData.userIndex);
    }
}
