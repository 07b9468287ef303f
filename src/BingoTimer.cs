/*
 * Counts down to the end of the bingo cooldown. Each enable and each bingo update sets the end
 * time to the stored start plus the cooltime plus one second and starts the countdown.
 * UpdateDuration shows the remaining time while it is positive and otherwise fires OnTimeEnd.
 */
using System;
using System.Globalization;
using BeaconTool;
using UnityEngine;

public class BingoTimer : DurationIndicator
{

	public override void OnEnable()
	{
		RadioStation.OnUpdateBingo += _CheckBingo;
		_CheckBingo();
	}

	public override void OnDisable()
	{
		RadioStation.OnUpdateBingo -= _CheckBingo;
		base.OnDisable();
	}

	private void _CheckBingo()
	{
		// Parsed with the invariant culture; a string that does not parse throws FormatException.
		var start = DateTime.Parse(Singleton.Singleton<LocalUserData>.Instance.bingo_start_datetime, CultureInfo.InvariantCulture);
		var endTime = start.AddSeconds(Singleton.Singleton<GlobalValue>.Instance.bingo_cooltime + 1f);
		SetTime(endTime);
		StartTime(DurationIndicator.TimeType.HourMinSecond);
	}

  public override void UpdateDuration()
  {  
  if (autoUpdate)
  {
    // Remaining time is measured against server time; when autoUpdate is off, pending Invoke calls
    // are cancelled instead.
    timeSpan = Util.GetTimeDiffFromServer(endTime);
  }
   else
   {
    CancelInvoke();
   }

  if (timeSpan.TotalSeconds > 0)
  {
   durationLabel.text = TimeToString(timeSpan, curType);
   if(OnTimeUpdate != null) OnTimeUpdate();
  }
  else
  {
      if(OnTimeEnd != null) OnTimeEnd();
  }
  }  
}
