// Stand-in for NGUI: UIRect, the base of widgets and panels, with its four edge anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	Transform mTrans;

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null) mTrans = transform;
			return mTrans;
		}
	}

	public abstract float alpha { get; set; }
	public abstract Vector3[] localCorners { get; }
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] corners = localCorners;
			Transform t = cachedTransform;
			for (int i = 0; i < 4; ++i) corners[i] = t.TransformPoint(corners[i]);
			return corners;
		}
	}

	protected bool isAnchored
	{
		get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
	}

	// Anchor targets are read afresh each time, so resetting them is applying them.
	public void ResetAnchors()
	{
		UpdateAnchors();
	}

	public void UpdateAnchors()
	{
		if (isAnchored) OnAnchor();
	}

	protected virtual void OnAnchor() { }

	// The side of a target's rectangle, in the space of this rect's parent: left, bottom, right, top.
	protected Vector4 GetTargetRect(Transform target)
	{
		UIRect rect = target.GetComponent<UIRect>();
		Vector3[] corners = rect != null ? rect.worldCorners : new Vector3[] { target.position, target.position, target.position, target.position };
		Transform parent = cachedTransform.parent;
		Vector3 bl = parent != null ? parent.InverseTransformPoint(corners[0]) : corners[0];
		Vector3 tr = parent != null ? parent.InverseTransformPoint(corners[2]) : corners[2];
		return new Vector4(bl.x, bl.y, tr.x, tr.y);
	}

	protected static float AnchorValue(AnchorPoint point, float from, float to)
	{
		return Mathf.Lerp(from, to, point.relative) + point.absolute;
	}

	protected virtual void Awake() { }
	protected virtual void OnEnable() { }
	protected virtual void OnDisable() { }
	protected virtual void OnUpdate() { }

	protected void Update()
	{
		OnUpdate();
	}
}
