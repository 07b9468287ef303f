/*
 * Abstract base for a chat message view that sizes itself from its background sprite and can send
 * updated message data back through an optional callback.
 */
using UnityEngine;


public abstract class BaseChatUI : MonoBehaviour
{
	public enum MessageTarget
	{
		User = 0,
		Other = 1,
	}

	public UISprite background;

	[HideInInspector]
	public ChatListController	owner;

    public System.Action<MAFIA.Chat.MessageData> updateData;

	public virtual int GetItemHeight()
	{
		return background.height;
	}

	public virtual int GetItemWidth()
	{
		return background.width;
	}

    /// <summary>
    /// Does nothing when no callback is assigned.
    /// </summary>
    protected virtual void _UpdateData(MAFIA.Chat.MessageData message)
    {
        if (null != updateData) updateData(message);
    }

    public abstract void UpdateMessage( MAFIA.Chat.MessageData message );
}
