/*
 * Extension helpers for NGUI widgets and scroll views. ResetAspect refits a widget to its
 * texture's aspect ratio, keeping one side and deriving the other. AutoScrollToTarget and
 * InitScrollPosition both turn a cell index into a clip offset, using the child UIGrid's cell size
 * and clamping the index so the last page stays full. AutoScrollToTarget springs the panel to that
 * offset. InitScrollPosition jumps there at once by moving the scroll view and adjusting the clip
 * offset. Only horizontal and vertical movement are handled.
 */
using BeaconTool;
using MafiaDebug;
using UnityEngine;

public static class NGUIExtension
{
    // This function should be called only for dynamic textures
    public static void ResetAspect( this UIWidget widget,
        UIWidget.AspectRatioSource type = UIWidget.AspectRatioSource.BasedOnHeight )
    {
        // The current size is read first; one side is kept and the other is recomputed below.
        int width = widget.width;
        int height = widget.height;
        

        // Float division, so a 256x128 texture gives 2.0. The widget must have a mainTexture.
        widget.aspectRatio = widget.mainTexture.width / ( float )widget.mainTexture.height;
        widget.keepAspectRatio = type;

        // This is also very important
        if ( widget.keepAspectRatio == UIWidget.AspectRatioSource.BasedOnWidth )
        {
            // Keeping width: width 200 at ratio 2 gives height 100.
            height = Mathf.RoundToInt( width / widget.aspectRatio );
        }
        else if ( widget.keepAspectRatio == UIWidget.AspectRatioSource.BasedOnHeight )
        {
            // Keeping height: height 100 at ratio 2 gives width 200.
            width = Mathf.RoundToInt( height * widget.aspectRatio );
        }

        // Any other mode writes the size back unchanged.
        widget.SetDimensions( width, height );
    }

    public static SpringPanel AutoScrollToTarget( this UIScrollView sv, int idx, UIScrollView.Movement type, SpringPanel.OnFinished onFinished = null )
    {
        // Other movement types are refused with a log message and a null result.
        if ( type != UIScrollView.Movement.Horizontal && type != UIScrollView.Movement.Vertical )
        {
            MafiaDebug.Debug.Log( "Not Support" );
            return null;
        }

        // Only the first UIGrid under the view is used. If there is none, null is returned.
        var grid = sv.GetComponentInChildren<UIGrid>();
        if ( null == grid ) return null;

        // The clip region's z and w are the visible width and height.
        float window = type == UIScrollView.Movement.Horizontal ? sv.panel.finalClipRegion.z : sv.panel.finalClipRegion.w;
        float unit = type == UIScrollView.Movement.Horizontal ? grid.cellWidth : grid.cellHeight;

        int total = grid.transform.childCount;

        // This is the furthest index that still fills the window. For example, 10 cells of 100 in
        // a 300-wide window give 7. With 2 cells in that window it is -1, and every larger index
        // clamps to it.
        int maxIdx = Mathf.RoundToInt( total - window / unit );

        // An index past the limit becomes the limit, e.g. 9 with limit 7 becomes 7.
        idx = idx > maxIdx ? maxIdx : idx;

        Vector3 cop = sv.panel.clipOffset;

        if ( type == UIScrollView.Movement.Horizontal )
        {
            // The offset is the negated index times the cell size; for example, index 3 with cells
            // 100 wide gives -300.
            cop.x = -1 * idx * unit;
        }
        else if ( type == UIScrollView.Movement.Vertical )
        {
            cop.y = -1 * idx * unit;
        }

        // Springs toward the offset at strength 5. The caller's onFinished runs when the spring
        // completes.
        SpringPanel spView = SpringPanel.Begin( sv.gameObject, cop, 5f );
        spView.onFinished = onFinished;

        return spView;
    }

    public static void InitScrollPosition( this UIScrollView sv, int idx, UIScrollView.Movement type )
    {
        // Same limits and clamping as AutoScrollToTarget, but the position is set immediately with
        // no animation.
        if ( type != UIScrollView.Movement.Horizontal && type != UIScrollView.Movement.Vertical )
        {
            MafiaDebug.Debug.Log( "Not Support" );
            return;
        }

        var grid = sv.GetComponentInChildren<UIGrid>();
        if ( null == grid ) return;

        float window = type == UIScrollView.Movement.Horizontal ? sv.panel.finalClipRegion.z : sv.panel.finalClipRegion.w;
        float unit = type == UIScrollView.Movement.Horizontal ? grid.cellWidth : grid.cellHeight;

        int total = grid.transform.childCount;

        int maxIdx = Mathf.RoundToInt( total - window / unit );

        idx = idx > maxIdx ? maxIdx : idx;

        Vector3 cop = sv.panel.clipOffset;

        if ( type == UIScrollView.Movement.Horizontal )
        {
            cop.x = -1 * idx * unit;
        }
        else if ( type == UIScrollView.Movement.Vertical )
        {
            cop.y = -1 * idx * unit;
        }

        //panel.drag movement return // Panel.ConstrainTargetToBounds 참조
        sv.transform.localPosition = cop;
        Vector3 pos = cop;
        // relativity reset
        Vector2 clipSoftness = sv.panel.clipOffset;
        // Subtracting the new position from the clip offset moves the clip window with the
        // content. For example, x -300 raises the clip offset x by 300.
        clipSoftness.x -= pos.x;
        clipSoftness.y -= pos.y;
        sv.panel.clipOffset = clipSoftness;
    }
}
