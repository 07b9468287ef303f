// Stand-in for NGUI: UIButton, which runs its onClick list when it gets the OnClick message while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	bool mEnabled = true;

	// Without a collider the button keeps its own enabled flag.
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col != null ? col.enabled : mEnabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			mEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	void SetSprite(string sp)
	{
		Init();
		UISprite sprite = mWidget as UISprite;
		if (sprite != null && !string.IsNullOrEmpty(sp)) sprite.spriteName = sp;
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (mState == State.Normal) SetSprite(mNormalSprite);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (!isEnabled) SetState(State.Disabled, true);
	}

	/// <summary>
	/// Any click runs onClick here. NGUI skips clicks made with the right or middle mouse button.
	/// </summary>
	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}
