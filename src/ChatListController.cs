/*
 * Keeps a scrolling family chat list on screen while using at most 15 row objects (ChatBinder),
 * filling them from ChatManager's linked message list. _InitMessages waits for the chat server,
 * then binds the newest visible messages. UpdateMovement, called from the panel's clip-move
 * callback, moves rows from the end that scrolled out of view to the other end and binds them to
 * the next older or newer message. AddLastMessage, RemoveMessage and _UpdateMessagePosition slide
 * the stack by moving only the bottom row. The other rows are anchored to their neighbours.
 * Donation requests are tracked by chat index to drive the up and down navigator buttons, the
 * navigation coroutines and the new-donation badge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MafiaDebug;
using MAFIA.Chat;

public class ChatListController : MonoBehaviour
{
	public GameObject chatBinderPrefab = null;
	public GameObject commonChatPrefab = null;
	public GameObject requestDonationPrefab = null;
	public GameObject requestBattlePrefab = null;
	public GameObject systemMessagePrefab = null;
	public GameObject familyPointReward = null;
	public GameObject familyExpReward = null;
	public GameObject userExpReward = null;

	public UIButton scrollDownButton = null;
	public GameObject touchLock = null;

	public UIButton upperDonationNavigator = null;
	public UILabel upperDonationCount = null;

	public UIButton lowerDonationNavigator = null;
	public UILabel lowerDonationCount = null;

	public GameObject donationCapacityInfo = null;
	public GameObject newDonationAlram = null;
	public UILabel newDonationCountLabel = null;

	public UILabel connectingChatServer = null;

	/// <summary>
	/// Cap on live rows. Once it is reached, scrolling and new messages reuse the row at the far
	/// end instead of instantiating one.
	/// </summary>
	const int _maxBinderCount = 15;

	uint _preDonationCountForMe = 0;
	uint _curDonationCountForMe = 0;

	/// <summary>
	/// First is the bottom row (newest message on screen) and the only row moved directly. Each
	/// later node sits above the previous one and is given it as follow anchor, so Last is the
	/// oldest message shown.
	/// </summary>
	LinkedList<ChatBinder> _binderList = new LinkedList<ChatBinder>();

	UIPanel _panel = null;
	/// <summary>
	/// Chat indices of visible donation requests that can still be donated to. They are rebuilt by
	/// _CheckRequestDonationList and only shrunk by _OnUpdateDonation.
	/// </summary>
	List<ulong> _requestDonationIndices = new List<ulong>();
	/// <summary>
	/// Requests that are off screen, split by whether their chat index is below or above every
	/// on-screen row. Rebuilt on each _UpdateDonationNavigator.
	/// </summary>
	List<ulong> _upperDonationIndices = new List<ulong>();
	List<ulong> _lowerDonationIndices = new List<ulong>();

	UIScrollView _scrollView = null;
	/// <summary>
	/// Scroll speed in local units per second for the navigation coroutines, applied with unscaled
	/// frame time.
	/// </summary>
	public float maxNavigationSpeed = 5000.0f;
	/// <summary>
	/// Remaining distance at or below which a navigation coroutine stops.
	/// </summary>
	public float navigationThreshold = 5.0f;
	/// <summary>
	/// Clip offset y from the previous UpdateMovement call. The difference with the new offset is
	/// how much content must be bound. It is reset in OnEnable so the first move after enabling is
	/// measured from zero.
	/// </summary>
	float _preOffsetY = 0.0f;

	MessageContainer _aliveMyRequestDonation = null;

	/// <summary>
	/// Target chat indices for _Coroutine_ScrollUp and _Coroutine_ScrollDown. They are set just
	/// before the coroutine restarts.
	/// </summary>
	ulong _toUpperIndex = 0;
	ulong _toLowwerIndex = 0;

	/// <summary>
	/// Undoes what OnEnable and the donation checks subscribed and destroys every row, so a later
	/// Init rebuilds the list from scratch.
	/// </summary>
	public void OnDisable()
	{
		ChatManager.Instance.updatedMessageCallback -= AddLastMessage;
		RadioStation.OnForgroundApplication -= _OnForgroundApplication;

		scrollDownButton.isEnabled = false;
		upperDonationNavigator.isEnabled = false;
		lowerDonationNavigator.isEnabled = false;

		// Handlers were attached per request in _CheckRequestDonationList, so each current request
		// is visited to detach them.
		Dictionary<ulong, MessageContainer>.Enumerator enumerator = ChatManager.Instance.RequestDonationList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.Value.updateCallback -= _OnUpdateDonation;
		}

		if (_aliveMyRequestDonation != null)
		{
			_aliveMyRequestDonation.updateCallback -= _UpdateMyRequestDonation;
		}

		_ClearBinderList();

		// Deactivation stops a waiting _InitMessages before it can hide the indicator it showed.
		CEO.Instance.ShowLoadingIndicator(false);
	}

	public void OnEnable()
	{
		ChatManager.Instance.updatedMessageCallback += AddLastMessage;
		RadioStation.OnForgroundApplication += _OnForgroundApplication;

		_preOffsetY = 0.0f;

		donationCapacityInfo.SetActive(false);

		scrollDownButton.isEnabled = false;
		upperDonationNavigator.isEnabled = false;
		lowerDonationNavigator.isEnabled = false;

		scrollDownButton.SetState(UIButtonColor.State.Disabled, true);
		upperDonationNavigator.SetState(UIButtonColor.State.Disabled, true);
		lowerDonationNavigator.SetState(UIButtonColor.State.Disabled, true);
	}

	/// <summary>
	/// Releases the pooled UI objects for the prefabs listed here. The row objects themselves are
	/// destroyed in _ClearBinderList.
	/// </summary>
	public void OnDestroy()
	{
		mfObjectPoolManager.Instance.ClearPool(commonChatPrefab);
		mfObjectPoolManager.Instance.ClearPool(requestDonationPrefab);
		mfObjectPoolManager.Instance.ClearPool(systemMessagePrefab);
		mfObjectPoolManager.Instance.ClearPool(requestBattlePrefab);
		mfObjectPoolManager.Instance.ClearPool(familyPointReward);
		mfObjectPoolManager.Instance.ClearPool(familyExpReward);
	}

	/// <summary>
	/// Hooking onClipMove makes every scroll of the panel run OnMove, which is what recycles rows.
	/// </summary>
	public void Awake()
	{
		_panel = NGUITools.FindInParents<UIPanel>(gameObject);
		_panel.onClipMove = OnMove;
		_scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	/// <summary>
	/// Can be called again, as _OnForgroundApplication does. Pools already made are kept by
	/// _LoadResourcePool.
	/// </summary>
	public void Init()
	{
		_LoadResourcePool();
		// Waits for the chat server connection, so rows are not available in the same frame as
		// Init. A load still waiting from an earlier Init is stopped first, so only one fills rows.
		StopCoroutine("_InitMessages");
		StartCoroutine("_InitMessages");
	}

	/// <summary>
	/// One UI pool per message prefab, parented under the panel. The IsAlreadyPool checks keep
	/// repeated Init calls from creating duplicate pools.
	/// </summary>
	void _LoadResourcePool()
	{
		ObjectPoolData commonData = new ObjectPoolData(10, true, 1);
		if (!mfObjectPoolManager.Instance.IsAlreadyPool(commonChatPrefab))
		{
			mfObjectPoolManager.Instance.CreateUIPool(commonChatPrefab, _panel.transform, commonData);
		}

		if (!mfObjectPoolManager.Instance.IsAlreadyPool(requestDonationPrefab))
		{
			mfObjectPoolManager.Instance.CreateUIPool(requestDonationPrefab, _panel.transform, commonData);
		}

		if (!mfObjectPoolManager.Instance.IsAlreadyPool(systemMessagePrefab))
		{
			mfObjectPoolManager.Instance.CreateUIPool(systemMessagePrefab, _panel.transform, commonData);
		}

		if (!mfObjectPoolManager.Instance.IsAlreadyPool(requestBattlePrefab))
		{
			mfObjectPoolManager.Instance.CreateUIPool(requestBattlePrefab, _panel.transform, commonData);
		}

		if (!mfObjectPoolManager.Instance.IsAlreadyPool(familyPointReward))
		{
			mfObjectPoolManager.Instance.CreateUIPool(familyPointReward, _panel.transform, commonData);
		}

		if (!mfObjectPoolManager.Instance.IsAlreadyPool(familyExpReward))
		{
			mfObjectPoolManager.Instance.CreateUIPool(familyExpReward, _panel.transform, commonData);
		}

		if (!mfObjectPoolManager.Instance.IsAlreadyPool(userExpReward))
		{
			mfObjectPoolManager.Instance.CreateUIPool(userExpReward, _panel.transform, commonData);
		}
	}

	/// <summary>
	/// Destroys the row GameObjects without detaching their pooled UI objects first, then empties
	/// the list.
	/// </summary>
	void _ClearBinderList()
	{
		if (_binderList.Count > 0)
		{
			for (LinkedListNode<ChatBinder> node = _binderList.First; node != null; node = node.Next)
			{
				Destroy(node.Value.gameObject);
			}
			_binderList.Clear();
		}
	}

	/// <summary>
	/// Shows a connecting label while waiting, then binds up to _maxBinderCount visible messages
	/// from newest to older. Finally it refreshes the donation state and the buttons. The loading
	/// indicator is shown for the whole wait.
	/// </summary>
	IEnumerator _InitMessages()
	{
		CEO.Instance.ShowLoadingIndicator(true);

		_scrollView.ResetPosition();

		int dotCount = 1;
		while (!ChatServerClient.Instance.IsConnected())
		{
			connectingChatServer.gameObject.SetActive(true);
			connectingChatServer.text = Localization.Get("Lable_ConnectingServer");

			for (int i = 0; i < dotCount; ++i)
			{
				connectingChatServer.text += ".";
			}

			// Dot count cycles 1, 2, 3, 4, 1 with a new step every 0.3 seconds, so the label grows
			// by one dot per step and then restarts.
			if (dotCount > 3)
			{
				dotCount = 1;
			}
			else
			{
				dotCount++;
			}

			yield return new WaitForSeconds(0.3f);
		}
		connectingChatServer.gameObject.SetActive(false);

		// Binding during a ChatManager update could read a list that is still changing, so binding
		// waits a frame at a time until it ends.
		while (ChatManager.Instance.isUpdatingMessage == true)
		{
			yield return null;
		}

		ChatBinder binder = null;

		// Walks backward through messages. Hidden ones are skipped without using up a row, so 15
		// rows may span more than 15 messages.
		LinkedListNode<MessageContainer> messageNode = ChatManager.Instance.GetAvailableLastMessage();
		if (messageNode != null)
		{
			// Stores the newest available index even if that message is hidden, because the stored
			// value comes from the node itself.
			MafiaPlayerPrefs.SetString("LastUpdatedChatIndex", messageNode.Value.Data.chatIndex.ToString());

			int binderCount = 0;
			while (binderCount < _maxBinderCount)
			{
				if (messageNode == null)
					break;

				if (messageNode.Value.Data.visible == true)
				{
					binder = _CreateBinder();
					_AddTopMessage(binder, messageNode);
					binderCount++;
				}

				messageNode = messageNode.Previous;
			}

			yield return null; // To resize by vertical text.

			Vector3[] corners = ClippingCorners();
			ChatBinder lastBinder = _binderList.Last.Value;
			float topMessageLocalPositionY = lastBinder.transform.localPosition.y;

			if (_binderList.Count > 0)
			{
				// The stack started with its bottom row at y 0. If the top row still lies below
				// corners[2] there is too little text to fill the panel, so the root is raised.
				// For example, a top at 300 with corners[2].y at 400 gives a lift of 99.
				if (topMessageLocalPositionY < corners[2].y)	// When the number of messages are small.
				{
					float deltaPos = corners[2].y - topMessageLocalPositionY - 1.0f; // Margin = 1
					ChatBinder firstBinder = _binderList.First.Value;
					firstBinder.transform.localPosition = firstBinder.transform.localPosition + new Vector3(0.0f, deltaPos, 0.0f);
				}
			}

			// Runs after the rows exist, because the navigator counts which donation rows are on
			// screen.
			_CheckRequestDonationList();
			_CheckMyRequestDonation();
			_UpdateScorllDownButton();
			_UpdateDonationNavigator();
		}

		CEO.Instance.ShowLoadingIndicator(false);
	}

	/// <summary>
	/// Rows are parented to this controller, not the panel. The name uses the current count, so
	/// names can repeat after rows are removed.
	/// </summary>
	ChatBinder _CreateBinder()
	{
		GameObject newBinder = Instantiate(chatBinderPrefab) as GameObject;
		newBinder.transform.parent = transform;
		newBinder.name = string.Format("ChatBinder({0})", _binderList.Count + 1);
		PluginUtil.InitLocalTransform(newBinder.transform);

		return newBinder.GetComponent<ChatBinder>();
	}

	/// <summary>
	/// Picks the prefab by chat type, with all three friendly-battle types sharing one. Join
	/// requests and unknown types leave the row with nothing attached. A null node does nothing.
	/// </summary>
	void BindMessage(ChatBinder binder, LinkedListNode<MessageContainer> node)
	{
		if (node != null)
		{
			switch (node.Value.Data.ChatType)
			{
				case CChatType.Message:
					binder.AttachUIObject(commonChatPrefab, node, this, _scrollView);
					break;
				case CChatType.Request_Donation:
					binder.AttachUIObject(requestDonationPrefab, node, this, _scrollView);
					break;
				case CChatType.Request_FriendlyBattle:
				case CChatType.Opened_FriendlyBattle:
				case CChatType.Result_FriendlyBattle:
					binder.AttachUIObject(requestBattlePrefab, node, this, _scrollView);
					break;
				case CChatType.Request_Join_Guild:
					break;
				case CChatType.System:
					binder.AttachUIObject(systemMessagePrefab, node, this, _scrollView);
					break;
				default:
					MafiaDebug.Debug.LogError(" There is no appropriate chat type ");
					break;
			}
		}
	}

	/// <summary>
	/// Animates a row out and closes the gap. If the stack top would then leave empty space under
	/// corners[2], older messages are bound on top first. Rows not in the list are ignored.
	/// </summary>
	public void RemoveMessage(ChatBinder binder)
	{
		if (_binderList.Count <= 0)
		{
			return;
		}

		Vector3[] panelCorners = ClippingCorners();
		LinkedListNode<ChatBinder> node = _binderList.Find(binder);

		if (node == null)
		{
			return;
		}

		float deltaY = binder.GetItemHeight();
		LinkedListNode<ChatBinder> next = node.Next;
		LinkedListNode<ChatBinder> prev = node.Previous;

		if (next != null)
		{
			float addedBinderSize = 0.0f;
			// How far the top row's upper edge is above corners[2]. The deleted height beyond this
			// would uncover empty space.
			float diff = _binderList.Last.Value.transform.localPosition.y - panelCorners[2].y;
			// Adds older visible rows until their heights cover deltaY - diff. For example, deltaY
			// 80 and diff 30 need 50, so two 40-high rows are added and addedBinderSize ends at
			// 80.
			if (diff < deltaY)
			{
				ChatBinder newBinder = null;
				for (LinkedListNode<MessageContainer> mNode = _binderList.Last.Value.attachedNode; mNode.Previous != null && addedBinderSize < (deltaY - diff); mNode = mNode.Previous)
				{
					if (mNode.Previous.Value.Data.visible == true)
					{
						newBinder = _CreateBinder();
						_AddTopMessage(newBinder, mNode.Previous);
						addedBinderSize += newBinder.GetItemHeight();
					}
				}
			}

			// Runs when the pop-in finishes. It captures diff, deltaY and addedBinderSize as
			// computed now.
			binder.PopIn(delegate()
			{
				// Neighbours are read again because scrolling during the animation may have
				// changed the list.
				prev = node.Previous;
				next = node.Next;
				_binderList.Remove(node);

				if (prev != null)
				{
					if (next != null)
					{
						// Re-links the row above the gap to the row below, so the upper part drops
						// into the freed space.
						next.Value.SetFollowAnchor(prev.Value.transform);
					}

					// Fill-in rows that did not cover the full height leave a shortfall. The root
					// is raised by deltaY - addedBinderSize to close it.
					if (diff < deltaY && addedBinderSize < deltaY)
					{
						StartCoroutine(_UpdateMessagePosition(deltaY - addedBinderSize, binder.popInTime));
					}
				}
				else
				{
					// The removed row was the root, so the row above it becomes the new root. With
					// diff 100 and deltaY 80 the stack moves down 80. With diff 30 and added 80 it
					// moves up 50. Otherwise it moves down by diff.
					next.Value.ResetFollowAnchor();

					if (diff > deltaY)
					{
						StartCoroutine(_UpdateMessagePosition(-deltaY, binder.popInTime));
					}
					else if (diff < addedBinderSize)
					{
						StartCoroutine(_UpdateMessagePosition(addedBinderSize - diff, binder.popInTime));
					}
					else
					{
						StartCoroutine(_UpdateMessagePosition(-diff, binder.popInTime));
					}
				}
			});
		}
		else
		{
			// The removed row was the topmost, so only the remaining stack is shifted, by the
			// removed height.
			binder.PopIn(delegate()
			{
				_binderList.Remove(node);

				if (_binderList.Last != null)
				{
					StartCoroutine(_UpdateMessagePosition(deltaY, binder.popInTime));
				}
			});
		}

		// Bounds are recalculated at once, while the pop-in animation is still running.
		_scrollView.ForceCalculateBound();
	}

	/// <summary>
	/// Called by ChatManager after a message update. It appends the new message at the bottom only
	/// if the view was at the bottom. If the newest row is the updated message, it only re-aligns.
	/// </summary>
	public void AddLastMessage()
	{
		LinkedListNode<MessageContainer> lastNode = ChatManager.Instance.LastMessage;
		LinkedListNode<MessageContainer> avaliableLastMessageContainer = ChatManager.Instance.GetAvailableLastMessage();

		// Saved before the null check, so the index is stored even when no message is available to
		// show.
		MafiaPlayerPrefs.SetString("LastUpdatedChatIndex", lastNode.Value.Data.chatIndex.ToString());

		if (avaliableLastMessageContainer == null)
		{
			return;
		}

		Vector3[] panelCorners = ClippingCorners();

		if (0 < _binderList.Count)
		{
			LinkedListNode<ChatBinder> topNode = _binderList.First;
			float panelTop = panelCorners[0].y;
			// binderBottom is the lower edge of the newest row, and binderCenterY is half its
			// height, not a position. diffY is how far that row extends past corners[0].
			float binderBottom = topNode.Value.transform.localPosition.y - topNode.Value.GetItemHeight();
			float binderCenterY = topNode.Value.GetItemHeight() * 0.5f;
			float diffY = panelTop - binderBottom;
			// Finds the next visible message after the one in the bottom row, to test whether the
			// new message directly follows what is shown.
			LinkedListNode<MessageContainer> firstMessageNode = topNode.Value.attachedNode.Next;
			for (; firstMessageNode != null; firstMessageNode = firstMessageNode.Next)
			{
				if (firstMessageNode.Value.Data.visible)
					break;
			}

			// The view counts as at the bottom when no more than half of the newest row is past
			// corners[0]. The same test, reversed, enables the scroll-down button.
			if (avaliableLastMessageContainer == firstMessageNode && binderCenterY >= diffY)
			{
				ChatBinder last = _binderList.Last.Value;

				// At the cap, the topmost row is taken out of the list and reused for the new
				// message.
				if (_binderList.Count < _maxBinderCount)
				{
					last = _CreateBinder();
				}
				else
				{
					last.DetachUIObject();
					_binderList.RemoveLast();
				}

				BindMessage(last, avaliableLastMessageContainer);

				// If the new row fits fully on the corners[0] side of binderBottom, it only pops
				// out. Otherwise the stack is raised.
				if (binderBottom - last.GetItemHeight() > panelTop)
				{
					_PopOutLastMessage(last);
				}
				else
				{
					// Raises the stack so the new row's lower edge meets corners[0]. With panelTop
					// -200, binderBottom -150 and height 80, deltaHeight is 30. The row's bottom
					// moves from -230 to -200.
					float moveHeight = panelTop + last.GetItemHeight();
					float deltaHeight = moveHeight - binderBottom;
					_PopOutLastMessage(last);
					StartCoroutine(_UpdateMessagePosition(deltaHeight, last.popOutTime));
				}
			}
			else if (topNode.Value.chatIndex == lastNode.Value.Data.chatIndex)
			{
				// Same-index case: a plain message that is partly past corners[0], by at most half
				// its height, is slid fully into view at twice the pop speed.
				if (lastNode.Value.Data.ChatType == CChatType.Message && 0.0f < diffY && binderCenterY >= diffY)
				{
					float moveHeight = panelTop + topNode.Value.GetItemHeight();
					float deltaHeight = moveHeight - topNode.Value.transform.localPosition.y;

					StartCoroutine(_UpdateMessagePosition(deltaHeight, topNode.Value.popOutTime * 0.5f));
				}
			}
		}
		else
		{
			// First row of an empty list. _AddBottomMessage puts its upper edge at corners[2].
			ChatBinder last = _CreateBinder();
			_AddBottomMessage(last, avaliableLastMessageContainer);
			last.PopOut();
		}

		_CheckRequestDonationList();
	}

	public void OnMove(UIPanel panel)
	{
		UpdateMovement(panel.clipOffset);
		_UpdateScorllDownButton();
		_UpdateDonationNavigator();
	}

	/// <summary>
	/// Converts the panel's world corners into this transform's local space. NGUI orders
	/// worldCorners bottom-left, top-left, top-right, bottom-right, so corners[0].y is the lower
	/// clip edge and corners[2].y the upper.
	/// </summary>
	Vector3[] ClippingCorners()
	{
		Vector3[] corners = _panel.worldCorners;

		for (int i = 0; i < 4; ++i)
		{
			Vector3 corner = corners[i];
			corner = transform.InverseTransformPoint(corner);
			corners[i] = corner;
		}

		return corners;
	}

	/// <summary>
	/// Binds at least as much content as the panel moved, moving rows from the end that scrolled
	/// out to the end coming into view. A growing offset loads older messages on top. A shrinking
	/// one loads newer messages at the bottom.
	/// </summary>
	public void UpdateMovement(Vector2 offset)
	{
		if (_binderList.Count <= 0)
		{
			return;
		}

		Vector3[] corners = ClippingCorners();
		LinkedListNode<MessageContainer> addedMessage = null;
		// Cleared each call so the scroll view can move past its bounds while rows are still being
		// added. It is set again only when no more messages exist in the scroll direction.
		_scrollView.restrictWithinPanel = false;
		// For example, an offset change from 100 to 260 needs at least 160 units of rows before
		// the loop stops.
		float viewBoundsHeight = Mathf.Abs(offset.y - _preOffsetY);
		float accumulatedHeight = 0.0f;

		if (_preOffsetY < offset.y)
		{
			while (accumulatedHeight <= viewBoundsHeight)
			{
				// The bottom row's upper edge is past corners[0], so that row is fully out of view
				// and can be reused.
				if (corners[0].y > _binderList.First.Value.transform.localPosition.y)
				{
					addedMessage = _binderList.Last.Value.attachedNode;

					for (; addedMessage.Previous != null; addedMessage = addedMessage.Previous)
					{
						if (addedMessage.Previous.Value.Data.visible == true)
							break;
					}

					if (addedMessage != null && addedMessage.Previous != null)
					{
						ChatBinder topBinder = _binderList.First.Value;

						if (_binderList.Count < _maxBinderCount)
						{
							topBinder = _CreateBinder();
						}
						else
						{
							// When a row is reused, the bottom root is detached and removed. The
							// row that was second becomes the root, so it must stop following the
							// removed row.
							topBinder.DetachUIObject();
							_binderList.RemoveFirst();
							_binderList.First.Value.ResetFollowAnchor();
						}

						_AddTopMessage(topBinder, addedMessage.Previous);
						accumulatedHeight += topBinder.GetItemHeight();
					}
					else
					{
						// No older visible message exists, so scrolling is held within the panel
						// to stop at the oldest row.
						_scrollView.restrictWithinPanel = true;
						break;
					}
				}
				else
				{
					break;
				}
			}
		}
		else if (_preOffsetY > offset.y)
		{
			while (accumulatedHeight <= viewBoundsHeight)
			{
				// The top row's lower edge is beyond corners[2], so it is out of view and can be
				// reused for a newer message.
				if (_binderList.Last.Value.transform.localPosition.y - corners[2].y > _binderList.Last.Value.GetItemHeight())
				{
					addedMessage = _binderList.First.Value.attachedNode;

					for (; addedMessage.Next != null; addedMessage = addedMessage.Next)
					{
						if (addedMessage.Next.Value.Data.visible == true)
							break;
					}

					if (addedMessage != null && addedMessage.Next != null)
					{
						ChatBinder bottomBinder = _binderList.Last.Value;

						if (_binderList.Count < _maxBinderCount)
						{
							bottomBinder = _CreateBinder();
						}
						else
						{
							bottomBinder.DetachUIObject();
							_binderList.RemoveLast();
						}

						_AddBottomMessage(bottomBinder, addedMessage.Next);
						accumulatedHeight += bottomBinder.GetItemHeight();
					}
					else
					{
						_scrollView.restrictWithinPanel = true;
						break;
					}
				}
				else
				{
					break;
				}
			}
		}

		// Stored after the loops, so the next call measures only the new movement.
		_preOffsetY = offset.y;
	}

	/// <summary>
	/// Puts the row above the current top row and anchors it to that row. In an empty list its
	/// upper edge goes to the row's own height, with its lower edge at 0.
	/// </summary>
	void _AddTopMessage(ChatBinder binder, LinkedListNode<MessageContainer> node)
	{
		BindMessage(binder, node);

		if (_binderList.Last != null)
		{
			Vector3 lastBinderPosition = _binderList.Last.Value.transform.localPosition;
			lastBinderPosition.y += binder.GetItemHeight();
			binder.transform.localPosition = lastBinderPosition;
			binder.SetFollowAnchor(_binderList.Last.Value.transform);
		}
		else
		{
			binder.transform.localPosition = new Vector3(0.0f, binder.GetItemHeight(), 0.0f);
		}

		_binderList.AddLast(binder);
	}

	/// <summary>
	/// Makes the row the new root beneath the current bottom row and re-anchors the old root to it.
	/// Its position must be set before AddFirst changes First.
	/// </summary>
	void _AddBottomMessage(ChatBinder binder, LinkedListNode<MessageContainer> node)
	{
		BindMessage(binder, node);
		binder.ResetFollowAnchor();
		if (_binderList.First != null)
		{
			Vector3 firstBinderPosition = _binderList.First.Value.transform.localPosition;
			firstBinderPosition.y -= _binderList.First.Value.GetItemHeight();
			binder.transform.localPosition = firstBinderPosition;
			_binderList.First.Value.SetFollowAnchor(binder.transform);
		}
		else
		{
			Vector3[] panelCorners = ClippingCorners();
			binder.transform.localPosition = new Vector3(0, panelCorners[2].y, 0.0f);
		}

		_binderList.AddFirst(binder);
	}

	/// <summary>
	/// Same placement as _AddBottomMessage, but for a row already bound, and it starts the pop-out
	/// animation. The donation navigator is refreshed because a new row is now on screen.
	/// </summary>
	void _PopOutLastMessage(ChatBinder last, System.Action endCallback = null)
	{
		last.PopOut(endCallback);
		last.ResetFollowAnchor();

		if (_binderList.First != null)
		{
			Vector3 firstBinderPosition = _binderList.First.Value.transform.localPosition;
			firstBinderPosition.y -= _binderList.First.Value.GetItemHeight();
			last.transform.localPosition = firstBinderPosition;
			_binderList.First.Value.SetFollowAnchor(last.transform);
		}
		else
		{
			Vector3[] panelCorners = ClippingCorners();
			last.transform.localPosition = new Vector3(0, panelCorners[2].y, 0.0f);
		}

		_binderList.AddFirst(last);
		_UpdateDonationNavigator();
	}

	/// <summary>
	/// Eases only the root row from its current y to y + deltaY with easeOutQuart. Unscaled time
	/// lets it run while the game is paused. The last step clamps ratio to 1, so it ends exactly at
	/// the target.
	/// </summary>
	IEnumerator _UpdateMessagePosition(float deltaY, float animationTime, System.Action endCallback = null)
	{
		float time = 0.0f;
		float ratio = 0.0f;
		float duration = animationTime;

		if (_binderList.First == null)
		{
			yield break;
		}

		ChatBinder bottomChatBinder = _binderList.First.Value;
		Vector3 localPosition = bottomChatBinder.transform.localPosition;

		float startPositionY = localPosition.y;
		float endPositionY = startPositionY + deltaY;

		while (time <= duration)
		{
			time += Time.unscaledDeltaTime;
			ratio = Mathf.Clamp01(time / duration);
			localPosition.y = LeanTween.easeOutQuart(startPositionY, endPositionY, ratio);

			// First is read every frame so that, if the root is replaced during the slide, the new
			// root gets the position.
			if (_binderList.First != null)
			{
				_binderList.First.Value.transform.localPosition = localPosition;
			}

			yield return null;
		}

		if (endCallback != null)
		{
			endCallback();
		}
	}

	/// <summary>
	/// Scrolls to the newest available message, and only when the view is not already at the
	/// bottom.
	/// </summary>
	public void ScrollDown()
	{
		LinkedListNode<MessageContainer> last = ChatManager.Instance.GetAvailableLastMessage();
		if (last != null && _CheckAvailableScrollDown())
		{
			_toLowwerIndex = last.Value.Data.chatIndex;

			StopCoroutine("_Coroutine_ScrollDown");
			StartCoroutine("_Coroutine_ScrollDown");
		}
	}

	void _UpdateScorllDownButton()
	{
		if (_CheckAvailableScrollDown())
		{
			scrollDownButton.isEnabled = true;
		}
		else
		{
			scrollDownButton.isEnabled = false;
		}
	}

	/// <summary>
	/// True when a newer visible message exists beyond the bottom row, or more than half of the
	/// bottom row is past corners[0]. For example, with height 60 and 40 past the edge, 40 &gt; 30
	/// gives true.
	/// </summary>
	bool _CheckAvailableScrollDown()
	{
		LinkedListNode<ChatBinder> first = _binderList.First;

        if(first == null)
        {
            return false;
        }

		LinkedListNode<MessageContainer> next = first.Value.attachedNode.Next;
		for (; next != null; next = next.Next)
		{
			if (next.Value.Data.visible)
				break;
		}

		Vector3[] panelCorners = ClippingCorners();
		float panelTop = panelCorners[0].y;
		float binderBottom = first.Value.transform.localPosition.y;
		float binderCenterY = first.Value.GetItemHeight() * 0.5f;
		float diffY = panelTop - binderBottom + first.Value.GetItemHeight();

		if (next != null || binderCenterY < diffY)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Rebuilds the open-request list and subscribes to each request's updates. Indices are listed
	/// only for visible requests that still accept donations.
	/// </summary>
	void _CheckRequestDonationList()
	{
		_requestDonationIndices.Clear();
		Dictionary<ulong, MessageContainer>.Enumerator enumerator = ChatManager.Instance.RequestDonationList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			// Removed first so a request seen again keeps a single handler for OnDisable to remove.
			enumerator.Current.Value.updateCallback -= _OnUpdateDonation;
			enumerator.Current.Value.updateCallback += _OnUpdateDonation;

			if (_CheckAvailableRequestDonation(enumerator.Current.Value.Data))
			{
				_requestDonationIndices.Add(enumerator.Current.Value.Data.chatIndex);
			}
		}
	}

	/// <summary>
	/// Only removes. An index that becomes available again returns on the next
	/// _CheckRequestDonationList.
	/// </summary>
	void _OnUpdateDonation(MessageData data)
	{
		if (!_CheckAvailableRequestDonation(data))
		{
			_requestDonationIndices.Remove(data.chatIndex);
		}
	}

	/// <summary>
	/// Both counters start at the current received count, so donations received before this point
	/// do not raise the badge.
	/// </summary>
	void _CheckMyRequestDonation()
	{
		_aliveMyRequestDonation = ChatManager.Instance.GetAliveMyRequestDonation(LocalUserData.Instance.account_idx);

		if (_aliveMyRequestDonation != null)
		{
			_aliveMyRequestDonation.updateCallback -= _UpdateMyRequestDonation;
			_aliveMyRequestDonation.updateCallback += _UpdateMyRequestDonation;

			RequestDonation requestMessage = _aliveMyRequestDonation.Data as RequestDonation;
			_preDonationCountForMe = _curDonationCountForMe = requestMessage.recvDonationCount;
		}
	}

	void _UpdateMyRequestDonation(MessageData data)
	{
		if (data is RequestDonation)
		{
			RequestDonation requestMessage = data as RequestDonation;

			if (_preDonationCountForMe < requestMessage.recvDonationCount)
			{
				_curDonationCountForMe = requestMessage.recvDonationCount;
				// The badge shows donations received since the last release. For example, with pre
				// 2 and recvDonationCount 5 it shows 3.
				uint newDonationCount = _curDonationCountForMe - _preDonationCountForMe;
				newDonationCountLabel.text = newDonationCount.ToString();
				newDonationAlram.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Makes the current count the new baseline, so the badge counts only later donations.
	/// </summary>
	public void ReleaseNewDonationIcon()
	{
		newDonationAlram.SetActive(false);
		_preDonationCountForMe = _curDonationCountForMe;
	}

	/// <summary>
	/// On-screen rows are those whose centre lies between the two clip edges. Off-screen open
	/// requests are split by whether their index is below the smallest or above the largest
	/// on-screen index.
	/// </summary>
	void _UpdateDonationNavigator()
	{
		if (_requestDonationIndices.Count == 0)
		{
			upperDonationNavigator.isEnabled = false;
			lowerDonationNavigator.isEnabled = false;
		}

		_upperDonationIndices.Clear();
		_lowerDonationIndices.Clear();

		List<ulong> visibleDonationIndices = new List<ulong>(_requestDonationIndices.Count);
		visibleDonationIndices.AddRange(_requestDonationIndices);

		Vector3[] panelCorners = ClippingCorners();
		float panelTopY = panelCorners[0].y;
		float panelBottomY = panelCorners[2].y;

		float binderCenterY = 0.0f;
		List<ulong> removeMessageIndexList = new List<ulong>();

		LinkedListNode<ChatBinder> node = _binderList.First;
		// Zero marks unset. If no row is on screen, both stay 0, so no request counts as upper and
		// every nonzero index counts as lower.
		ulong firstVisibleBinder = 0;
		ulong lastVisibleBinder = 0;
		for (; node != null; node = node.Next)
		{
			binderCenterY = node.Value.transform.localPosition.y - (node.Value.GetItemHeight() * 0.5f);

			if (binderCenterY >= panelTopY && binderCenterY <= panelBottomY)
			{
				visibleDonationIndices.Remove(node.Value.chatIndex);
				if (firstVisibleBinder == 0)
				{
					firstVisibleBinder = node.Value.chatIndex;
				}

				firstVisibleBinder = System.Math.Min(node.Value.chatIndex, firstVisibleBinder);
				lastVisibleBinder = System.Math.Max(node.Value.chatIndex, lastVisibleBinder);
			}
		}

		// For example, with rows 120 to 130 on screen and requests 100, 125 and 140, 125 is
		// dropped. 100 goes to the upper list and 140 to the lower, so both show 1.
		if (visibleDonationIndices.Count > 0)
		{
			for (int i = 0, count = visibleDonationIndices.Count; i < count; ++i)
			{
				if (firstVisibleBinder > visibleDonationIndices[i])
				{
					_upperDonationIndices.Add(visibleDonationIndices[i]);
				}

				if (lastVisibleBinder < visibleDonationIndices[i])
				{
					_lowerDonationIndices.Add(visibleDonationIndices[i]);
				}
			}
		}

		if (_upperDonationIndices.Count > 0)
		{
			upperDonationNavigator.isEnabled = true;
			upperDonationCount.text = _upperDonationIndices.Count.ToString();
		}
		else
		{
			upperDonationNavigator.isEnabled = false;
		}

		if (_lowerDonationIndices.Count > 0)
		{
			lowerDonationNavigator.isEnabled = true;
			lowerDonationCount.text = _lowerDonationIndices.Count.ToString();
		}
		else
		{
			lowerDonationNavigator.isEnabled = false;
		}
	}

	/// <summary>
	/// Reads the last lower entry, so the list must be non-empty. lowerDonationNavigator is enabled
	/// only when it is.
	/// </summary>
	public void FindLowerRequestDonation()
	{
		_toLowwerIndex = _lowerDonationIndices[_lowerDonationIndices.Count - 1];

		StopCoroutine("_Coroutine_ScrollDown");
		StartCoroutine("_Coroutine_ScrollDown");
	}

	/// <summary>
	/// Moves the view each frame until the target row's lower edge is within navigationThreshold of
	/// corners[0]. It ends early if the message is gone. The touch lock blocks input while moving.
	/// </summary>
	public IEnumerator _Coroutine_ScrollDown()
	{
		_scrollView.DisableSpring();
		touchLock.SetActive(true);

		Vector3 movement = Vector3.zero;
		bool loop = true;

		do
		{
			if (ChatManager.Instance.IsAliveMessage(_toLowwerIndex) == false)
				break;

			// A result of 0 means the target has no row yet.
			movement.y = _CheckRequestMessageInBootom(_toLowwerIndex);

			if (movement.y == 0.0f)
			{
				// With no row for the target, the view moves by one row height so UpdateMovement
				// can bind newer rows.
				movement.y = _binderList.First.Value.GetItemHeight();
			}
			else if (navigationThreshold >= movement.y)
			{
				// Also stops when the value is negative, meaning the target has already passed the
				// edge.
				loop = false;
			}
			else
			{
				// Moves a fixed step of maxNavigationSpeed times frame time, not the remaining
				// distance. At 5000 and 0.016 seconds that is 80 units.
				movement.y = maxNavigationSpeed * Time.unscaledDeltaTime;
			}

			_scrollView.MoveRelative(movement);

			yield return null;
		}
		while (loop);

		touchLock.SetActive(false);
	}

	/// <summary>
	/// Reads the first upper entry. upperDonationNavigator is enabled only when the list is
	/// non-empty.
	/// </summary>
	public void FindUpperRequestDonation()
	{
		_toUpperIndex = _upperDonationIndices[0];

		StopCoroutine("_Coroutine_ScrollUp");
		StartCoroutine("_Coroutine_ScrollUp");
	}

	/// <summary>
	/// Mirror of _Coroutine_ScrollDown for older messages. It moves in the negative direction until
	/// the target's upper edge is within the threshold of corners[2].
	/// </summary>
	public IEnumerator _Coroutine_ScrollUp()
	{
		_scrollView.DisableSpring();
		touchLock.SetActive(true);

		Vector3 movement = Vector3.zero;
		bool loop = true;

		do
		{
			if (ChatManager.Instance.IsAliveMessage(_toUpperIndex) == false)
				break;

			movement.y = _CheckRequestMessageInTop(_toUpperIndex);

			// The target is not bound yet, so the view steps by the top row's height to make
			// UpdateMovement bind older rows.
			if (movement.y == 0.0f)
			{
				movement.y = -_binderList.Last.Value.GetItemHeight();
			}
			else if (-navigationThreshold <= movement.y)
			{
				loop = false;
			}
			else
			{
				movement.y = -maxNavigationSpeed * Time.unscaledDeltaTime;
			}

			_scrollView.MoveRelative(movement);

			yield return null;
		}
		while (loop);

		touchLock.SetActive(false);
	}

	/// <summary>
	/// Distance from corners[0] to the target row's lower edge, searched from the bottom row. It
	/// returns 0 when the index is not shown.
	/// </summary>
	float _CheckRequestMessageInBootom(ulong chatIndex)
	{
		LinkedListNode<ChatBinder> node = _binderList.First;
		float localY = 0.0f;
		Vector3[] panelCorners = ClippingCorners();
		float panelTop = panelCorners[0].y;

		for (; node != null; node = node.Next)
		{
			localY = node.Value.transform.localPosition.y;

			if (node.Value.chatIndex == chatIndex)
			{
				return panelTop - localY + node.Value.GetItemHeight();
			}
		}

		return 0.0f;
	}

	/// <summary>
	/// Distance from the target row's upper edge to corners[2], searched from the top row. A target
	/// above the edge gives a negative value, and 0 means not shown.
	/// </summary>
	float _CheckRequestMessageInTop(ulong chatIndex)
	{
		LinkedListNode<ChatBinder> node = _binderList.Last;
		float localY = 0.0f;
		Vector3[] panelCorners = ClippingCorners();
		float panelBottom = panelCorners[2].y;

		for (; node != null; node = node.Previous)
		{
			localY = node.Value.transform.localPosition.y;

			if (node.Value.chatIndex == chatIndex)
			{
				return panelBottom - localY;
			}
		}

		return 0.0f;
	}

	/// <summary>
	/// Only visible donation requests whose IsDonationable reports Donationable count as open.
	/// </summary>
	bool _CheckAvailableRequestDonation(MessageData data)
	{
		if (!data.visible)
		{
			return false;
		}

		if (data is RequestDonation)
		{
			RequestDonation requestMessage = data as RequestDonation;
			if (requestMessage.IsDonationable() == MAFIA.Family.DonationAvailableType.Donationable)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Moves the panel to the given world position and scales it from half to full size over 0.2
	/// seconds with easeOutBack. Earlier tweens are cancelled first, so repeated calls restart the
	/// pop.
	/// </summary>
	public void ShowDonationCapacity(Vector3 postion)
	{
		donationCapacityInfo.SetActive(true);
		donationCapacityInfo.transform.position = postion;

		Hashtable param = new Hashtable();
		param.Add("ease", LeanTweenType.easeOutBack);
		param.Add("useEstimatedTime", true);
		donationCapacityInfo.transform.localScale = Vector3.one * 0.5f;
		LeanTween.cancel(donationCapacityInfo);
		LeanTween.scale(donationCapacityInfo, Vector3.one, 0.2f, param);
	}

	public void HideDonationCapacity()
	{
		donationCapacityInfo.SetActive(false);
	}

	/// <summary>
	/// Walks from First to Last, so each row is updated after the row it was given as follow
	/// anchor.
	/// </summary>
	public void Update()
	{
		for (LinkedListNode<ChatBinder> node = _binderList.First; node != null; node = node.Next)
		{
			node.Value.UpdatePosition();
		}
	}

	/// <summary>
	/// On return to the foreground, every row is dropped and the buttons are disabled. Then
	/// ChatManager's list is refreshed and Init rebinds the list, restarting _InitMessages.
	/// </summary>
	void _OnForgroundApplication()
	{
		_ClearBinderList();

		scrollDownButton.isEnabled = false;
		upperDonationNavigator.isEnabled = false;
		lowerDonationNavigator.isEnabled = false;

		scrollDownButton.SetState(UIButtonColor.State.Disabled, true);
		upperDonationNavigator.SetState(UIButtonColor.State.Disabled, true);
		lowerDonationNavigator.SetState(UIButtonColor.State.Disabled, true);

		ChatManager.Instance.RefreshMessageList();
		Init();
	}
}
