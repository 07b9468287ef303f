/*
 * Renders a CommonChat as a speech bubble. It picks the user or other element, then grows the
 * background from its base height by the height that element reports. It mirrors, tints and
 * offsets the bubble by sender. Receiving the same chat index again plays a squash-and-settle
 * scale tween.
 */
using System.Collections;
using MAFIA.Chat;
using MafiaDebug;
using UnityEngine;

public class CommonChatUI : BaseChatUI
{
	public ObjectSelector messageSelector;
	public Color myColor;
	public Color otherColor;
	public float pivotOffsetX = 44.0f;

	public LeanTweenType mumbling = LeanTweenType.easeOutBounce;
	public float mumblingTime = 0.2f;
	
	private int _initBackgroundHeight;
	private CommonChat _curData = null;

	public void Awake()
	{
		// The base height is captured once, so each update starts from it instead of adding to
		// earlier growth.
		_initBackgroundHeight = background.height;
	}

	public override void UpdateMessage(MessageData message)
	{
		if (message is CommonChat)
		{
			// Matching the index already shown means the bubble is being refreshed, so it bounces.
			if( _curData != null && _curData.chatIndex == message.chatIndex)
			{
				_Mumbling();
			}

			_curData = (CommonChat)message;
			background.height = _initBackgroundHeight;

			if (message.IsMyMessage == true)
			{
				var commonChat = messageSelector.Select<CommonChatElement>((int)BaseChatUI.MessageTarget.User);
				background.height += commonChat.SetMessage(_curData, true);

				background.flip = UIBasicSprite.Flip.Horizontally;
				background.color = myColor;
				transform.localPosition = new Vector3(pivotOffsetX, 0.0f, 0.0f);
			}
			else
			{
				var commonChat = messageSelector.Select<CommonChatElement>((int)BaseChatUI.MessageTarget.Other);
				background.height += commonChat.SetMessage(_curData, false);

				background.flip = UIBasicSprite.Flip.Nothing;
				background.color = otherColor;
				transform.localPosition = new Vector3(-pivotOffsetX, 0.0f, 0.0f);
			}
		}
		else
		{
			MafiaDebug.Debug.LogError("Can't set message data");
		}
	}

	/// <summary> 메시지 버블 UI 변경 시 애니메이션용 Mumbling </summary>
	private void _Mumbling()
	{
		Hashtable hash = new Hashtable();
		hash.Add("ease", mumbling);
		hash.Add("useEstimatedTime", true);

		// Starts stretched 1.05 by 1.2 and eases back to one. Cancelling first keeps an earlier
		// tween from fighting this one.
		transform.localScale = new Vector3(1.05f, 1.2f, 1f);
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.one, mumblingTime, hash);
	}
}
