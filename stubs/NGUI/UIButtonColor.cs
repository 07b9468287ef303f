// Stand-in for NGUI: UIButtonColor, a button's state (normal, hover, pressed, disabled) and the colour its target widget takes.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	// Called with the new state whenever the state changes.
	public System.Action<State> stateChangeCallBack;

	protected State mState = State.Normal;
	protected Color mDefaultColor = Color.white;
	protected UIWidget mWidget;
	bool mInitDone;

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	// The target widget may be added after the button, so it is looked for until found.
	protected void Init()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		if (mWidget != null) return;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	public virtual void SetState(State state, bool instant)
	{
		Init();
		if (mState == state) return;
		mState = state;
		UpdateColor();
		if (stateChangeCallBack != null) stateChangeCallBack(state);
	}

	void UpdateColor()
	{
		if (mWidget == null) return;
		switch (mState)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}

	protected virtual void Awake()
	{
		Init();
	}

	protected virtual void OnEnable()
	{
		Init();
	}

	protected virtual void OnDisable()
	{
		if (mInitDone) SetState(State.Normal, true);
	}
}
