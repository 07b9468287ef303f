/*
 * Forwards reward mode, amount and game-time calls to an earned-amount widget and a time widget,
 * and skips any widget that is not assigned.
 */
using UnityEngine;
using System;

public class RobberyInfoUI : MonoBehaviour {
	public RobberyImportIconUI earnedLabel;

	public TimeLeft timeLabel;

	void Awake()
	{
	}

	void addValue()
	{
		AddImportValue(10);
		Invoke("addValue", 0.05f);
	}

	public void SetMode (MAFIA.ROBBERY_REWARD_TYPE mode)
	{
		if(earnedLabel != null)
			earnedLabel.SetMode (mode);
	}

	public void SetImportValue (float importValue)
	{
		if(earnedLabel != null)
			earnedLabel.SetImport (importValue);
	}

	public void AddImportValue (float importValue)
	{
		if(earnedLabel != null)
			earnedLabel.AddImport (importValue);
	}

	public void SetGameTime (TimeSpan time)
	{
		if(timeLabel != null)
			timeLabel.SetTime (time);
	}

	/// <summary>
	/// Only forwards the call; the timing behaviour belongs to TimeLeft.
	/// </summary>
	public void StartTime ()
	{
		if(timeLabel != null)
			timeLabel.StartTime ();
	}
}
