// Stand-in for NGUI: UIWidget, a rectangle with colour, size, pivot and depth that its panel would draw.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Texture mTexture;
	[SerializeField] protected Material mMat;
	[SerializeField] protected Shader mShader;

	public bool autoResizeBoxCollider = false;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	UIPanel mPanel;
	internal UIDrawCall mDrawCall;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			return mPanel;
		}
	}

	public UIDrawCall drawCall
	{
		get
		{
			if (mPanel != null) mPanel.BuildDrawCalls();
			return mDrawCall;
		}
	}

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth == value) return;
			mDepth = value;
			if (mPanel != null) mPanel.SortWidgets();
		}
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			// NGUI ignores a width set under BasedOnHeight and raises widths below the widget's
			// minimum; here any value goes through.
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
				SetDimensions(value, Mathf.RoundToInt(value / aspectRatio));
			else
				SetDimensions(value, mHeight);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			// Likewise, NGUI ignores a height set under BasedOnWidth; here it goes through.
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				SetDimensions(Mathf.RoundToInt(value * aspectRatio), value);
			else
				SetDimensions(mWidth, value);
		}
	}

	public virtual Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set
		{
			if (mTexture == value) return;
			mTexture = value;
			MarkAsChanged();
		}
	}

	public virtual Material material
	{
		get { return mMat; }
		set
		{
			if (mMat == value) return;
			mMat = value;
			MarkAsChanged();
		}
	}

	public virtual Shader shader
	{
		get
		{
			if (mMat != null) return mMat.shader;
			// In NGUI only UITexture falls back to this shader; a plain widget without a material
			// gives null there.
			if (mShader == null) mShader = Shader.Find("Unlit/Transparent Colored");
			return mShader;
		}
	}

	public void SetDimensions(int w, int h)
	{
		// NGUI's version also reapplies keepAspectRatio and, under Free, stores the new width over
		// height in aspectRatio; here both stay as given.
		mWidth = w;
		mHeight = h;
		if (autoResizeBoxCollider) ResizeCollider();
	}

	void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector3[] c = localCorners;
		box.center = Vector3.Lerp(c[0], c[2], 0.5f);
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 offset = NGUIMath.GetPivotOffset(mPivot);
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[]
			{
				new Vector3(x0, y0, 0f),
				new Vector3(x0, y1, 0f),
				new Vector3(x1, y1, 0f),
				new Vector3(x1, y0, 0f),
			};
		}
	}

	public Vector3 localCenter
	{
		get
		{
			Vector3[] c = localCorners;
			return Vector3.Lerp(c[0], c[2], 0.5f);
		}
	}

	public Bounds CalculateBounds(Transform relativeParent)
	{
		Vector3[] corners = worldCorners;
		Bounds b = new Bounds(relativeParent.InverseTransformPoint(corners[0]), Vector3.zero);
		for (int i = 1; i < 4; ++i) b.Encapsulate(relativeParent.InverseTransformPoint(corners[i]));
		return b;
	}

	protected override void OnAnchor()
	{
		Vector3 pos = cachedTransform.localPosition;
		Vector2 offset = NGUIMath.GetPivotOffset(mPivot);
		float left = pos.x - offset.x * mWidth;
		float bottom = pos.y - offset.y * mHeight;
		float right = left + mWidth;
		float top = bottom + mHeight;

		if (leftAnchor.target != null)
		{
			Vector4 r = GetTargetRect(leftAnchor.target);
			left = AnchorValue(leftAnchor, r.x, r.z);
		}
		if (rightAnchor.target != null)
		{
			Vector4 r = GetTargetRect(rightAnchor.target);
			right = AnchorValue(rightAnchor, r.x, r.z);
		}
		if (bottomAnchor.target != null)
		{
			Vector4 r = GetTargetRect(bottomAnchor.target);
			bottom = AnchorValue(bottomAnchor, r.y, r.w);
		}
		if (topAnchor.target != null)
		{
			Vector4 r = GetTargetRect(topAnchor.target);
			top = AnchorValue(topAnchor, r.y, r.w);
		}

		int w = Mathf.RoundToInt(right - left);
		int h = Mathf.RoundToInt(top - bottom);
		cachedTransform.localPosition = new Vector3(left + offset.x * w, bottom + offset.y * h, pos.z);
		SetDimensions(w, h);
	}

	protected void MarkAsChanged()
	{
		if (mPanel != null) mPanel.SetDirty();
	}

	// Called when the widget may have moved under another panel.
	internal void ParentHasChanged()
	{
		UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
		if (p == mPanel) return;
		if (mPanel != null) mPanel.RemoveWidget(this);
		mPanel = p;
		if (mPanel != null && enabled && gameObject.activeInHierarchy) mPanel.AddWidget(this);
	}

	protected void Start()
	{
		ParentHasChanged();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (mPanel != null) mPanel.AddWidget(this);
	}

	protected override void OnDisable()
	{
		if (mPanel != null) mPanel.RemoveWidget(this);
		base.OnDisable();
	}

	protected override void OnUpdate()
	{
		if (isAnchored) OnAnchor();
	}
}
