// Stand-in for NGUI: UIPanel, which collects its widgets by depth into draw calls and clips them to a region.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	[System.NonSerialized] public List<UIWidget> widgets = new List<UIWidget>();
	public int startingRenderQueue = 3000;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4();
	[SerializeField] Vector2 mClipOffset = new Vector2();

	readonly List<UIDrawCall> mDrawCalls = new List<UIDrawCall>();
	bool mRebuild = true;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Matrix4x4 worldToLocal
	{
		get { return cachedTransform.worldToLocalMatrix; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	bool isClipped
	{
		// Clipping here follows from a positive clip size alone; NGUI's panel has its own clipping
		// mode, so a sized region can still be unclipped there.
		get { return mClipRange.z > 0f && mClipRange.w > 0f; }
	}

	// Centre and size of the visible region in the panel's own space.
	public Vector4 finalClipRegion
	{
		get
		{
			if (!isClipped) return new Vector4(mClipOffset.x, mClipOffset.y, Screen.width, Screen.height);
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	public Vector2 GetViewSize()
	{
		Vector4 r = finalClipRegion;
		return new Vector2(r.z, r.w);
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - 0.5f * r.z;
			float y0 = r.y - 0.5f * r.w;
			float x1 = x0 + r.z;
			float y1 = y0 + r.w;
			return new Vector3[]
			{
				new Vector3(x0, y0, 0f),
				new Vector3(x0, y1, 0f),
				new Vector3(x1, y1, 0f),
				new Vector3(x1, y0, 0f),
			};
		}
	}

	internal void AddWidget(UIWidget w)
	{
		if (widgets.Contains(w)) return;
		widgets.Add(w);
		SortWidgets();
	}

	internal void RemoveWidget(UIWidget w)
	{
		if (!widgets.Remove(w)) return;
		w.mDrawCall = null;
		mRebuild = true;
	}

	internal void SetDirty()
	{
		mRebuild = true;
	}

	// Stable sort by depth, so widgets of equal depth keep the order they came in.
	internal void SortWidgets()
	{
		// NGUI's sort breaks depth ties by material so that like widgets batch; here ties keep
		// insertion order and can split draw calls.
		for (int i = 1; i < widgets.Count; ++i)
		{
			UIWidget w = widgets[i];
			int j = i - 1;
			while (j >= 0 && widgets[j].depth > w.depth)
			{
				widgets[j + 1] = widgets[j];
				--j;
			}
			widgets[j + 1] = w;
		}
		mRebuild = true;
	}

	// Neighbouring widgets with the same material (or texture) share one draw call.
	internal void BuildDrawCalls()
	{
		if (!mRebuild) return;
		mRebuild = false;
		mDrawCalls.Clear();
		UIDrawCall dc = null;
		Object key = null;

		for (int i = 0; i < widgets.Count; ++i)
		{
			UIWidget w = widgets[i];
			Object k = w.material != null ? (Object)w.material : w.mainTexture;
			if (dc == null || k != key)
			{
				dc = new UIDrawCall();
				dc.baseMaterial = w.material;
				dc.renderQueue = startingRenderQueue + mDrawCalls.Count;
				mDrawCalls.Add(dc);
				key = k;
			}
			w.mDrawCall = dc;
		}
	}
}
