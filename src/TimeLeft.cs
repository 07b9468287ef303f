/*
 * Counts a TimeSpan down in whole seconds using frame time and shows it on a label as
 * minutes:seconds. SetTime gives the starting value, and StartTime shows the label and begins the
 * count.
 */
using UnityEngine;
using System;

public class TimeLeft : MonoBehaviour {

	public UILabel durationLabel;
	public Action OnTimeEnd;
    public Action OnTimeUpdate;


    TimeSpan timeSpan;

	bool start;
	float nowTime;

	public void StartTime()
	{
		durationLabel.gameObject.SetActive(true);

		start = true;
	}

    public void SetTime(TimeSpan time)
    {
        timeSpan = time;        
    }

	void Update () {
		
		if(start)
		{
            // Once the time reaches zero, the end callback runs on every frame, because start is
            // never cleared.
            if(timeSpan.TotalSeconds <= 0)
            {
                if (OnTimeEnd != null)
                {
                    OnTimeEnd();
                }

                timeSpan = new System.TimeSpan(0, 0, 0);
            }
            else
            {
                if (nowTime > 1f)
                {
                    // Subtracting one second keeps the leftover fraction, so time is not lost
                    // between ticks.
                    nowTime -= 1;

                    timeSpan = timeSpan.Subtract(new System.TimeSpan(0, 0, 1));
                }

                if (OnTimeUpdate != null)
                {
                    OnTimeUpdate();
                }
            }

            // Minutes leaves out hours, so 1:05:30 shows as 05:30.
            durationLabel.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
            
			nowTime += Time.deltaTime;
		}
	}
}
