/*
 * Drives a time label and a slider gauge from the remaining time held by the base indicator. Each
 * UpdateDuration call refreshes the remaining time, then either fires the end callback and stops
 * further updates or redraws the text and gauge. SetTotalTime must be called before updates,
 * because it scales the gauge.
 */
using UnityEngine;
using System;

namespace BeaconTool
{
    public class SliderDurationIndcator : DurationIndicator
    {
        public UISlider timeSlider;

        public enum GaugeType
        {
            Accumulating,
            Decline,
        }

        public GaugeType type;

        public bool disableUpdate;

        /// <summary>
        /// Full length of the countdown. The slider fraction is the remaining or elapsed time
        /// divided by this value.
        /// </summary>
        System.TimeSpan _totalTime; 

        public void SetTotalTime(System.TimeSpan time)
        {
            _totalTime = time;
        }

        public override void StartTime(TimeType type = TimeType.Default)
        {
            base.StartTime(type);

            // Clearing the flag lets an indicator that has already ended run again.
            disableUpdate = false;
        }

        public override void UpdateDuration()
        {
            if (disableUpdate)
            {
                return;
            }

            if (autoUpdate)
            {
                timeSpan = Util.GetTimeDiffFromServer(endTime);
            }
            else
            {
                // Without auto update, timeSpan keeps whatever value it already has, and any
                // pending Invoke calls on this component are cancelled.
                CancelInvoke();
            }

            if (timeSpan.TotalSeconds < 1)
            {
                if (OnTimeEnd != null)
                {
                    OnTimeEnd();

                    // Set only when a handler exists, so without one every later call reaches this
                    // branch again.
                    disableUpdate = true;
                }
            }
            else
            {
                durationLabel.text = TimeToString(timeSpan, curType);

                // With a total of 100s and 25s left, Accumulating shows 0.75 (elapsed share) and
                // Decline shows 0.25 (remaining share).
                if (type == GaugeType.Accumulating)
                {
                    timeSlider.value = Mathf.Clamp01((float)((_totalTime.TotalSeconds - timeSpan.TotalSeconds) / _totalTime.TotalSeconds));
                }
                else
                {
                    timeSlider.value = Mathf.Clamp01((float)(timeSpan.TotalSeconds / _totalTime.TotalSeconds));
                }

                if (OnTimeUpdate != null)
                {
                    OnTimeUpdate();
                }
            }
        }
    }
}
