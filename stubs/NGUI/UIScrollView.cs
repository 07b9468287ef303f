// Stand-in for NGUI: UIScrollView, which moves its panel's content against the clip region (no drag input comes).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// NGUI's movement also has Unrestricted and Custom, which may move on both axes; here each
	/// method moves one axis only.
	/// </summary>
	public enum Movement
	{
		Horizontal,
		Vertical,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragStarted;
	public OnDragNotification onStoppedMoving;

	UIPanel mPanel;
	Bounds mBounds;
	bool mCalculatedBounds;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	// Nothing presses or drags without an input device.
	public bool isDragging
	{
		get { return false; }
	}

	Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds) ForceCalculateBound();
			return mBounds;
		}
	}

	public void ForceCalculateBound()
	{
		mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		mCalculatedBounds = true;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
	}

	// Puts the view at x (0 left .. 1 right) and y (0 top .. 1 bottom) of the content.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		DisableSpring();

		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		// NGUI widens this range by the panel's soft-clip border and, when updateScrollbars is
		// true, moves the scroll bars; this stub does neither.
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		bool h = movement == Movement.Horizontal;

		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (h) pos.x += clip.x - ox;
			else pos.y += clip.y - oy;
			transform.localPosition = pos;
		}

		if (h) clip.x = ox;
		else clip.y = oy;
		Vector4 cr = panel.baseClipRegion;
		panel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
	}

	public void ResetPosition()
	{
		if (!NGUITools.GetActive(gameObject)) return;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	// Moves the content back inside the view (or the view inside content larger than it).
	public bool RestrictWithinBounds(bool instant)
	{
		if (panel == null) return false;
		Bounds b = bounds;
		Vector4 clip = panel.finalClipRegion;
		Vector3 offset = Vector3.zero;
		if (movement == Movement.Horizontal)
			offset.x = ConstrainAxis(b.min.x, b.max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f);
		else
			offset.y = ConstrainAxis(b.min.y, b.max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f);

		if (offset.sqrMagnitude <= 0.1f) return false;
		if (instant)
		{
			MoveRelative(offset);
		}
		else
		{
			Vector3 pos = transform.localPosition + offset;
			pos.x = Mathf.Round(pos.x);
			pos.y = Mathf.Round(pos.y);
			SpringPanel.Begin(gameObject, pos, 13f);
		}
		return true;
	}

	static float ConstrainAxis(float contentMin, float contentMax, float viewMin, float viewMax)
	{
		if (contentMax - contentMin <= viewMax - viewMin)
		{
			if (contentMin < viewMin) return viewMin - contentMin;
			if (contentMax > viewMax) return viewMax - contentMax;
		}
		else
		{
			if (contentMin > viewMin) return viewMin - contentMin;
			if (contentMax < viewMax) return viewMax - contentMax;
		}
		return 0f;
	}

	protected void LateUpdate()
	{
		mCalculatedBounds = false;
	}
}
