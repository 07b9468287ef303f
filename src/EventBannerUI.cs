/*
 * Drives the event banner carousel. UpdateEvent rebuilds one EventBannerCell per opened event
 * inside an NGUI wrap content, hooks centering to highlight the matching dot, and starts a
 * repeating auto-scroll when there are at least two banners. Dragging stops auto-scroll, and
 * stopping restarts it after the initial delay. Each cell can call ForceUpdateList, which reloads
 * opened events from the master table and rebuilds everything.
 */
using System.Collections.Generic;
using MasterData;
using UnityEngine;

public class EventBannerUI : MonoBehaviour
{
    public   UIScrollView         scrollView;

    public   UIWrapContent        wrapContent;

    public   UICenterOnChild      centerOnChild;

    public   GridBase             dotGrid;

    public   EventBannerCell      cellPrefab;

    MasterEvent[]                 _events;

    List<EventBannerCell>         _banner       = new List<EventBannerCell>();

    [Tooltip("Delay second for auto scroll")]
    public   float                delayStartAutoScroll = 8.0f;

    [Tooltip("Second to scroll again")]
    public   float                intervalAutoScroll   = 5.0f;

    [Tooltip("Strength for scroll to next banner")]
    public   float                autoScrollStrength = 15.0f;

    

    void OnDisable()
    {
        CancelInvoke("_AutoScroll");
    }

    public void UpdateEvent(MasterEvent[] events)
    {
        // An empty array leaves the current banners in place.
        if( 0 >= events.Length )
        {
            return;
        }

        _events = events;

        _banner.Clear();

        // Old cells are removed before new ones are parented, so the wrap content holds only this
        // event set.
        TransformEx.DestroyChild(wrapContent.transform);
        wrapContent.transform.DetachChildren();

        centerOnChild.onCenter = _OnCenter;

        bool isNewUnlcokedChallenge = false;    // 신규 챌린지 모드가 해금 됐는지
        // Challenge banners appear only when the user level reaches the Value of content guide
        // entry 17 under "Tutorial". With no such entry they are always skipped.
        MasterContentsGuide masterGuide = MasterTable.Instance.GetMasterContentGuide("Tutorial", 17);
        if (masterGuide != null)
        {
            isNewUnlcokedChallenge = masterGuide.Value <= LocalUserData.Instance.user_level;
        }

        for (int i = 0, max = _events.Length; i < max; ++i)
        {
            GAME_ZONE_TYPE targetZone = (GAME_ZONE_TYPE)System.Enum.Parse(typeof(GAME_ZONE_TYPE), _events[i].Target);

            if( targetZone == GAME_ZONE_TYPE.ChallengeModeList && !isNewUnlcokedChallenge )
            {
                continue;
            }

            EventBannerCell cell = (EventBannerCell)GameObject.Instantiate(cellPrefab);
            cell.transform.parent = wrapContent.transform;
            PluginUtil.InitLocalTransform(cell.transform);
            // BannerIndex counts only the banners created, so it stays a valid index into the dot
            // list when challenge banners are skipped.
            cell.UpdateUI((uint)_banner.Count, _events[i]);
            cell.transform.localPosition = new Vector3(wrapContent.itemSize * i, 0.0f, 0.0f);
            cell.forceUpdateEventList = ForceUpdateList;
            _banner.Add(cell);
        }

        scrollView.onDragStarted = _OnDragStart;
        scrollView.onStoppedMoving = _OnDragEnd;
        scrollView.ResetPosition();

        wrapContent.SortBasedOnScrollMovement();

        CancelInvoke("_AutoScroll");
        // A single banner has nothing to cycle to, so auto-scroll and dots stay idle.
        if (1 < _banner.Count)
        {
            // The first scroll comes after delayStartAutoScroll seconds (8 by default), then one
            // every intervalAutoScroll seconds (5).
            InvokeRepeating("_AutoScroll", delayStartAutoScroll, intervalAutoScroll);
        }
    }

    void ForceUpdateList()
    {
        MasterEvent[] events = MasterTable.Instance.GetOpenedEvent();
        UpdateEvent(events);
    }

    void _OnCenter(GameObject banner)
    {
        if( 1 < _banner.Count )
        {
            EventBannerCell cell = banner.GetComponent<EventBannerCell>();
            if( null != cell )
            {
                // All dots are off except the centred cell's. For example, 3 banners with the
                // second centred give false, true, false.
                bool[] dotList = _GetNotSelectedDotList(_banner.Count);
                dotList[cell.BannerIndex] = true;
                dotGrid.UpdateCells<bool>(dotList);
            }
        }
    }

    bool[] _GetNotSelectedDotList(int count)
    {
        bool[] dotList = new bool[count];
        for( int i = 0; i < count; ++i )
        {
            dotList[i] = false;
        }
        return dotList;
    }

    void _OnDragStart()
    {
        CancelInvoke("_AutoScroll");
    }

    void _OnDragEnd()
    {
        CancelInvoke("_AutoScroll");

        if (1 < _banner.Count)
        {
            InvokeRepeating("_AutoScroll", delayStartAutoScroll, intervalAutoScroll);
        }
    }

    void _AutoScroll()
    {
        // Skipped while the user drags. Otherwise the panel springs one itemSize to the left,
        // advancing to the next banner.
        if( !scrollView.isDragging )
        {
            Vector3 center = scrollView.transform.localPosition;
            center.x -= wrapContent.itemSize;

            SpringPanel panel = SpringPanel.Begin(scrollView.gameObject, center, autoScrollStrength);

            // Banner taps stay off while the spring runs. They come back when it finishes, and
            // recentering then updates the dots through _OnCenter.
            _EnableBannerCollider(false);

            panel.onFinished = () =>
            {
                _EnableBannerCollider(true);

                scrollView.ForceCalculateBound();
                centerOnChild.Recenter();
            };
        }
    }

    void _EnableBannerCollider(bool enable)
    {
        for( int i = 0, max = _banner.Count; i < max; ++i )
        {
            _banner[i].collider.enabled = enable;
        }
    }
}
