/*
 * Shows the most recent visible chat message in a single label, listening to the chat manager's
 * last-message event only while enabled. System messages are built from localized text by their
 * subtype, while user messages get inline color tags for the nickname and the text.
 */
using UnityEngine;
using MAFIA.Chat;

public class FamilyChatViewer : MonoBehaviour
{
    public UILabel chatLabel;
    public Color nickNameColor;
    public Color messageColor;

    void OnEnable()
    {
        // Hidden until the first qualifying message arrives.
        chatLabel.gameObject.SetActive(false);
        ChatManager.Instance.updateLastMessage += UpdateChat;
    }

    void OnDisable()
    {
        // Unsubscribing here mirrors OnEnable, so a disabled viewer receives no updates.
        ChatManager.Instance.updateLastMessage -= UpdateChat;
    }

    public void UpdateChat(MessageData data)
    {
        if(data.visible)
        {
            if(data.ChatType == CChatType.System)
            {
                chatLabel.color = messageColor;
                chatLabel.text = _BuildSystemMessage(data);
                // Deactivating then reactivating makes the label's components run OnDisable and
                // OnEnable again, restarting anything they start on enable.
                chatLabel.gameObject.SetActive(false);
                chatLabel.gameObject.SetActive(true);
            }
            else if(data.ChatType == CChatType.Message)
            {
                chatLabel.color = Color.white;
                chatLabel.text = _BuildCommonMessage(data);
                chatLabel.gameObject.SetActive(false);
                chatLabel.gameObject.SetActive(true);
            }
        }
    }

    string _BuildCommonMessage(MessageData message)
    {
        var commonMessage = message as CommonChat;
        // ToHtmlStringRGB gives six hex digits without '#', so a red nickname color yields text
        // beginning "[FF0000]".
        return string.Format("[{0}]{1} : [{2}]{3}", ColorUtility.ToHtmlStringRGB(nickNameColor), commonMessage.userName, ColorUtility.ToHtmlStringRGB(messageColor), commonMessage.chatMessage);
    }

    string _BuildSystemMessage(MessageData message)
    {
        var systemMessage = message as SystemMessage;
        switch(systemMessage.WASChatType)
        {
            case WASChatType.Joined_Family: return string.Format("{0}{1}", message.userName, Localization.Get("Family_Joined"));
            case WASChatType.Refuse_Join: return string.Format("{0}{1}", message.userName, Localization.Get("Family_Refused"));
            case WASChatType.Kick: return Localization.Format("Family_Kick", message.userName);
            case WASChatType.Left: return Localization.Format("Family_Left", message.userName);
            case WASChatType.Promote: return Localization.Format("Family_Promote", message.userName);
            case WASChatType.Demote: return Localization.Format("Family_Demote", message.userName);
            // Unhandled subtypes return an empty string, so the label is shown blank.
            default: return string.Empty;
        }
    }
}
