/*
 * Plays one set of tweens to switch on and another to switch off, tracking the state so Toggle can
 * alternate between them. Any request is ignored while any tween in either set is enabled.
 */
using UnityEngine;

public class TweenToggle : MonoBehaviour
{
	public UITweener[] tween0N;
	public UITweener[] tweenOFF;

	private bool _toggleOnOff = false;

	private bool _IsMoving
	{
		get
		{
			for(int i = 0; i < tween0N.Length; i++)
			{
				if (tween0N[i].enabled)
					return true;
			}

			for(int i = 0; i < tweenOFF.Length; i++)
			{
				if (tweenOFF[i].enabled)
					return true;
			}

			return false;
		}
	}

	void Awake()
	{
		// All tweens are disabled at start so _IsMoving reads false until a toggle plays them.
		for(int i = 0; i < tween0N.Length; i++)
			tween0N[i].enabled = false;

		for(int i = 0; i < tweenOFF.Length; i++)
			tweenOFF[i].enabled = false;
	}

	void OnDisable()
	{
		// Being disabled while on rewinds the on-tweens to their start and records the state as
		// off.
		if (_toggleOnOff)
			ToggleReset();
	}

	private void ToggleReset()
	{
		for (int i=0; i<tween0N.Length; i++)
		{
			tween0N[i].ResetToBeginning();
		}
		_toggleOnOff = false;
		return;
	}

	public void ToggleON()
	{
		if (_IsMoving) 
			return;

		for(int i=0; i<tween0N.Length; i++)
		{
			tween0N[i].ResetToBeginning();
			tween0N[i].PlayForward();	
		}
		_toggleOnOff = true;
		return;
	}

	public void ToggleOFF()
	{
		if (_IsMoving)
			return;

		for(int i=0; i<tweenOFF.Length; i++)
		{
			tweenOFF[i].ResetToBeginning();
			tweenOFF[i].PlayForward();
		}
		_toggleOnOff = false;
		return;
	}

	public void Toggle()
	{
		if(_toggleOnOff)
		{
			ToggleOFF();
		}
		else
		{
			ToggleON();
		}
		return;
	}
}
