using BeaconTool;
using MAFIA.Chat;
using System;
using UnityEngine;

/// <summary>
/// Chat tab badge. A pending donation request shows the plain dot, which takes priority; otherwise
/// the unread chat count is shown.
/// </summary>
public class ChatTabRedDot : FamilyRedDot
{
    /// <summary>
    /// Subscribes on enable and unsubscribes on disable, so a hidden badge receives no message
    /// callbacks.
    /// </summary>
    public virtual void OnEnable()
    {
        ChatManager.Instance.updatedMessageCallback += _CheckNewMessage;
        _EnableDot(false);
        _SetNewCount(0);
        _CheckRequestDonation();    // 조건 만족할때까지는 invoke pending.
    }
    public virtual void OnDisable()
    {
        ChatManager.Instance.updatedMessageCallback -= _CheckNewMessage;
        // Drops the pending _ShowRedDot timer, which would otherwise fire while the badge is
        // hidden.
        CancelInvoke();
    }
    /// <summary>
    /// If the request time has passed, the dot shows now; otherwise a timer shows it when the
    /// remaining time runs out.
    /// </summary>
    protected void _CheckRequestDonation()
    {
        TimeSpan t = Util.GetTimeDiffFromServer(LocalUserData.Instance.family_donation_request_datetime);
        if (0 >= t.TotalSeconds)
        {
            _EnableDot(true);
        }
        else
        {
            Invoke("_ShowRedDot", (float)t.TotalSeconds);
        }
    }
    protected void _CheckNewMessage()
    {
        _SetNewCount(_CheckNewMessageCount());
    }
    /// <summary>
    /// With no saved index, every message counts. With one, counting starts from the saved index,
    /// or from the last available message if the oldest held message is already newer. Zero means
    /// all messages are seen.
    /// </summary>
    protected int _CheckNewMessageCount()
    {
        int result = ChatManager.Instance.MessageCount;
        if (MafiaPlayerPrefs.HasKey("LastUpdatedChatIndex"))
        {
            string lastChatIdxStr = MafiaPlayerPrefs.GetString("LastUpdatedChatIndex");
            // Convert.ToUInt64 throws on a stored value that is not numeric.
            ulong lastChatIdx = Convert.ToUInt64(lastChatIdxStr);
            var firstNode = ChatManager.Instance.FirstMessage;
            var availableNode = ChatManager.Instance.GetAvailableLastMessage();
            if ((null != firstNode) && (null != availableNode))
            {
                if (firstNode.Value.Data.chatIndex > lastChatIdx)
                {
                    result = ChatManager.Instance.GetMessageCountFrom(availableNode.Value.Data.chatIndex);
                }
                else if (availableNode.Value.Data.chatIndex > lastChatIdx)
                {
                    result = ChatManager.Instance.GetMessageCountFrom(lastChatIdx);
                }
                else
                {
                    result = 0;
                }
            }
        }
        return result;
    }
}
