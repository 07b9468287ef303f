// Stand-in for NGUI: UICamera, the camera that would turn touches into NGUI messages; no input device exists, so no event comes.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
	}

	// Set only while an event is being sent.
	public static MouseOrTouch currentTouch = null;
	public static int currentTouchID = -100;
	public static Camera currentCamera = null;

	public int eventReceiverMask = -1;
	public bool allowMultiTouch = true;
	public float mouseDragThreshold = 4f;
	public float touchDragThreshold = 40f;

	static readonly List<UICamera> mList = new List<UICamera>();

	// The first enabled UI camera.
	public static UICamera eventHandler
	{
		get { return mList.Count > 0 ? mList[0] : null; }
	}

	protected void OnEnable()
	{
		mList.Add(this);
	}

	protected void OnDisable()
	{
		mList.Remove(this);
	}
}
