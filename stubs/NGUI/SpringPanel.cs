// Stand-in for NGUI: SpringPanel, which eases a scroll panel to a target position over the frames and then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;

	protected void Update()
	{
		if (mPanel == null) mPanel = GetComponent<UIPanel>();

		Transform trans = transform;
		Vector3 before = trans.localPosition;
		Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, RealTime.deltaTime));
		bool done = false;
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			done = true;
		}
		trans.localPosition = after;

		// Unlike NGUI, no scroll view is told of the move, so its scrollbars are not updated.
		if (mPanel != null)
		{
			Vector3 moved = after - before;
			Vector2 co = mPanel.clipOffset;
			co.x -= moved.x;
			co.y -= moved.y;
			mPanel.clipOffset = co;
		}

		if (done && onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
