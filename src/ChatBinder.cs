/*
 * Binds one linked-list message node to a pooled chat view and keeps the layout widget sized to
 * it. AttachUIObject spawns the view, subscribes UpdateChat to the node's update callback and sets
 * the widget size. UpdateChat resizes the widget after each change and asks the controller to
 * remove the message once it is no longer visible. PopOut scales the view up, and PopIn scales it
 * down and then destroys the binder. An optional follow anchor keeps this object at a fixed offset
 * from another transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MAFIA.Chat;
using MafiaDebug;

public class ChatBinder : MonoBehaviour
{
    /// <summary>
    /// Gap added to the view height when sizing the widget; for example, a 40-high background gives
    /// a widget height of 50.
    /// </summary>
    public int messageSpace = 10;

    public ulong chatIndex;

    public UIWidget widget;

    private Transform _followTarget;

    private Vector3 _relativePosition = Vector3.zero;

    private ChatListController _owner;

    private BaseChatUI _UIObject;

    private mfObjectPoolElement _poolElement;

    public System.Collections.Generic.LinkedListNode<MessageContainer> attachedNode;

    public LeanTweenType popOut = LeanTweenType.easeSpring;
    public float popOutTime = 0.3f;

    public LeanTweenType popIn = LeanTweenType.easeInOutQuart;
    public float popInTime = 0.2f;

    public void OnDisable()
    {
        if( null != attachedNode)
        {
            // Unsubscribing stops a disabled binder from still reacting to node updates.
            attachedNode.Value.updateCallback -= UpdateChat;
        }

        StopAllCoroutines();
    }

    public void AttachUIObject(GameObject prefab, LinkedListNode<MessageContainer> node, ChatListController controller, UIScrollView scrollView)
    {
        _owner = controller;

        attachedNode = node;

        // Node updates go to UpdateChat until DetachUIObject or OnDisable removes the handler.
        attachedNode.Value.updateCallback += UpdateChat;

        chatIndex = attachedNode.Value.Data.chatIndex;

        mfObjectPoolElement poolElement = Singleton.Singleton<mfObjectPoolManager>.Instance.Spawn(prefab);

        if (null != poolElement)
        {
            _poolElement = poolElement;
            _poolElement.transform.parent = this.transform;

            PluginUtil.InitLocalTransform(_poolElement.transform);

            _UIObject = _poolElement.GetComponent<BaseChatUI>();
            _UIObject.owner = controller;

            // The view is filled before the widget is sized, so the height read below already
            // reflects this message.
            _UIObject.UpdateMessage(attachedNode.Value.Data);
            _UIObject.updateData = UpdateChat;

            widget.width = _UIObject.GetItemWidth();
            widget.height = _UIObject.GetItemHeight() + messageSpace;
        }
        else
        {
            MafiaDebug.Debug.LogError("Can't bind chat UI object");
        }
    }

    /// <summary>
    /// Resizes after every update because new content can change the background height.
    /// </summary>
    public void UpdateChat(MessageData data)
    {
        _UIObject.UpdateMessage(data);
        widget.height = _UIObject.GetItemHeight() + messageSpace;

        // A message marked invisible asks the owning controller to remove this binder.
        if( !data.visible)
        {
            _owner.RemoveMessage(this);
        }
    }

    public void DetachUIObject()
    {
        if( null != attachedNode)
        {
            attachedNode.Value.updateCallback -= UpdateChat;
            attachedNode = null;
        }

        // Returns the element to its pool and hides it, so it can be reused.
        if (null != _poolElement)
        {
            _poolElement.Despawn();
            _poolElement.gameObject.SetActive(false);
            _poolElement = null;
        }

        _UIObject = null;
    }

    public int GetItemHeight()
    {
        // Reports 0 while no view is attached, so a detached binder takes no space in layout.
        if (null != _UIObject) return widget.height;

        return 0;
    }

    public void PopOut(System.Action endCallback = null)
    {
        StartCoroutine(_Coroutine_PopOut(endCallback));
    }

    public void PopIn(System.Action endCallback = null)
    {
        StartCoroutine(_Coroutine_PopIn(endCallback));
    }

    IEnumerator _Coroutine_PopIn(System.Action endCallback)
    {
        float passedTime = 0f;

        float scaleFactor = 0f;

        LeanTween.DelFunc tweenFunction = Util.GetEasingFunction(popIn);


		Vector3 relativePosition = _relativePosition;


		// Unscaled time keeps the animation running even when Time.timeScale is zero. Scale eases
		// from 1 to 0.
		while (passedTime < popInTime)
        {
            passedTime += Time.unscaledDeltaTime;

            scaleFactor = tweenFunction(1f, 0f, Mathf.Clamp01(passedTime / popInTime));

            _UIObject.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1f);

            if (null != _followTarget)
            {
                // With a follow target, the offset shrinks by the same factor, so the item slides
                // toward the anchor as it shrinks.
                _relativePosition = relativePosition * Mathf.Clamp01(scaleFactor);
            }

            yield return null;
        }

        // The callback runs before DestroySelf, while the view is still attached.
        if (null != endCallback) endCallback();

        _UIObject.transform.localScale = Vector3.zero;

        DestroySelf();
    }

    IEnumerator _Coroutine_PopOut(System.Action endCallback )
    {
        float passedTime = 0f;

        float scaleFactor = 0f;

        LeanTween.DelFunc tweenFunction = Util.GetEasingFunction(this.popOut);



        while (passedTime < this.popOutTime)
        {
            passedTime += Time.unscaledDeltaTime;

            scaleFactor = tweenFunction(0f, 1f, Mathf.Clamp01(passedTime / this.popOutTime));

            _UIObject.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);

            yield return null;
        }

        // Forces the final scale to exactly one, whatever the last eased value was.
        _UIObject.transform.localScale = Vector3.one;

        if (null != endCallback) endCallback();
    }

    public void DestroySelf()
    {
        // Detaches first so the pooled view is despawned before this object is destroyed.
        if( null != _UIObject) DetachUIObject();

        gameObject.SetActive(false);

        Object.Destroy(gameObject);
    }

    public void SetFollowAnchor(Transform target)
    {
        _followTarget = target;

        // Stores the offset from the target in local space. For example, this object at (0,-50)
        // and the target at (0,-20) give an offset of (0,-30).
        _relativePosition = transform.localPosition - target.localPosition;
    }

    public void ResetFollowAnchor()
    {
        _followTarget = null;

        _relativePosition = Vector3.zero;
    }

    public void UpdatePosition()
    {
        // Does nothing unless a follow target has been set.
        if (null != _followTarget)
        {
            transform.localPosition = _followTarget.localPosition + _relativePosition;
        }
    }
}
