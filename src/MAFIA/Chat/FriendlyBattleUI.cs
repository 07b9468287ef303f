/*
 * Holds chat constants and a bubble that shows one of three friendly-battle views, request, opened
 * or result, chosen by the message's chat type through an ObjectSelector. It remembers the last
 * view and pops the bubble in with a scale tween when the view changes, but not on first display.
 */
using System.Collections;
using MAFIA.Chat;
using UnityEngine;

namespace MAFIA.Chat
{
	public class DefsChat
	{
		public const int unreadMaxMessageCount = 99;				//최대 메시지 갯수(그 이상은 일정 갯수 삭제후 유지)
		public const string string_lastUpdatedChatIndex = "LastUpdatedChatIndex";
	}
}

public class FriendlyBattleUI : BaseChatUI
{
	public enum FriendlyBattleType
	{
		None = -1,
		Request = 0,
		Opened = 1,
		Result = 2,
	}

	public ObjectSelector selector;

	private FriendlyBattleType _prev = FriendlyBattleType.None;

	public override void UpdateMessage(MessageData message)
	{
		FriendlyBattleType now = FriendlyBattleType.None;

		switch (message.ChatType)
		{
		case CChatType.Request_FriendlyBattle:
			RequestFriendlyBattleUI requestUI = selector.Select<RequestFriendlyBattleUI>((int)FriendlyBattleType.Request);
			requestUI.UpdateUI(message as RequestFriendlyBattle);
			now = FriendlyBattleType.Request;
			break;
		case CChatType.Opened_FriendlyBattle:
			OpenedFriendlyBattleUI openedUI = selector.Select<OpenedFriendlyBattleUI>((int)FriendlyBattleType.Opened);
			openedUI.UpdateUI(message);
			now = FriendlyBattleType.Opened;
			break;
		case CChatType.Result_FriendlyBattle:
			ResultFriendlyBattleUI resultUI = selector.Select<ResultFriendlyBattleUI>((int)FriendlyBattleType.Result);
			resultUI.UpdateUI(message);
			now = FriendlyBattleType.Result;
			break;
		default:
			break;
		}

		// No tween when the previous state is None, so the first message and any message after an
		// unmatched type appear without it. Request then Opened animates; Request then Request
		// does not.
		if(_prev != FriendlyBattleType.None && _prev != now)
		{
			_OnChangeState();
		}

		_prev = now;
	}

	// 상태가 변경될 경우 애니메이션을 보여준다.
	private void _OnChangeState()
	{
		// Scaling from zero to one over 0.3 s with easeOutBack overshoots a little before
		// settling.
		transform.localScale = Vector3.zero;
		
		Hashtable hash = new Hashtable();
		hash.Add("ease", LeanTweenType.easeOutBack);
		hash.Add("useEstimatedTime", true);

		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.one, 0.3f, hash);
	}
}
