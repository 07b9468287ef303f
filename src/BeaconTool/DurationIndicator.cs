/*
 * Shows a countdown in a UILabel. Once started, UpdateDuration runs every second through
 * InvokeRepeating: it reads the time left until endTime, formats it and raises OnTimeUpdate. When
 * no time remains, it hides its own game object and raises OnTimeEnd. Callers set the target with
 * SetTime and begin with StartTime, while SetDuration shows a fixed span and stops the repeats.
 * The static SecondsToString prints the largest nonzero unit plus at most the next one, as the
 * TimeType flags allow.
 */
using System;
using System.Text;
using UnityEngine;

namespace BeaconTool
{
	public class DurationIndicator : MonoBehaviour
	{
		public UILabel durationLabel;

		public bool autoUpdate;

		public MAFIA.VoidDefault OnTimeEnd;
		public MAFIA.VoidDefault OnTimeUpdate;

		public Func<TimeSpan, TimeType, string> customTimeToString;
		/// <summary>
		/// UpdateDuration formats through this, so a non-null customTimeToString replaces the
		/// built-in formatter there; SetDuration always uses the static one.
		/// </summary>
		protected virtual Func<TimeSpan, TimeType, string> TimeToString
		{
			get
			{
				if (customTimeToString != null)
				{
					return customTimeToString;
				}

				return SecondsToString;
			}
		}

		protected TimeType curType;

		protected DateTime endTime;
		protected TimeSpan timeSpan;

		/// <summary>
		/// Day is 0 and adds no bit, so Default and HourMinSecond both equal 7; Remain (8) wraps
		/// the result in the Label_Left_Time format.
		/// </summary>
		public enum TimeType
		{
			Day		= 0,
			Hour	= 1,
			Min		= 1 << 1,
			Second	= 1 << 2,
			Remain	= 1 << 3,
			Short_Color = 1 << 4,

			Default		= Day | Hour | Min | Second,
			HourMinSecond = Hour | Min | Second
		}

		public virtual void OnEnable()
		{
			if (autoUpdate)
			{
				Reset();
			}
		}

		public virtual void OnDisable()
		{
			Stop();
		}

		public void Stop()
		{
			CancelInvoke("UpdateDuration");
		}

		/// <summary>
		/// Stop runs first so that calling Reset again does not stack a second repeating update.
		/// </summary>
		public void Reset()
		{
			Stop();

			InvokeRepeating("UpdateDuration", 0, 1);
		}

		/// <summary>
		/// UpdateDuration reads endTime on every tick, so call SetTime before this; activating an
		/// inactive object already runs OnEnable and Reset, and the explicit Reset here restarts
		/// the repeat once more.
		/// </summary>
		public virtual void StartTime(TimeType type = TimeType.Default)
		{
			curType = type;
			autoUpdate = true;

			gameObject.SetActive(true);

			Reset();
		}

		public void SetTime(DateTime time)
		{
			endTime = time;
		}

		public void SetDuration(TimeSpan span)
		{
			durationLabel.text = SecondsToString(span, curType);

			// CancelInvoke without a name cancels every pending Invoke on this component, not only
			// UpdateDuration.
			CancelInvoke();
		}

		public static string SecondsToString(int seconds)
		{
			TimeSpan span = new TimeSpan(0, 0 ,0, seconds);
			return SecondsToString(span, TimeType.Default);
		}

		public virtual void UpdateDuration()
		{
			// 업뎃중..
			if(autoUpdate)
			{
				timeSpan = Util.GetTimeDiffFromServer(endTime);
			}
			else
			{
				// Without autoUpdate the repeat is cancelled, but this tick still formats the last
				// stored timeSpan once.
				CancelInvoke();
			}
			
			if(0 < timeSpan.TotalSeconds)
			{
				durationLabel.text = TimeToString(timeSpan, curType);

				if (OnTimeUpdate != null)
				{
					OnTimeUpdate();
				}
			}
			else
			{
				// Deactivating the object makes Unity call OnDisable, which calls Stop, so no
				// further ticks follow.
				gameObject.SetActive(false);

				if (OnTimeEnd != null)
				{
					OnTimeEnd();
				}
			}
		}

		/// <summary>
		/// Example with Default: 1 day 3 h 20 min gives the day count plus " 3" hours, and the
		/// minutes are dropped. Under a minute with the Second bit set, it prints at least 1
		/// second. Without that bit the result is empty, and the Remain wrapper is skipped.
		/// </summary>
		public static string SecondsToString(TimeSpan span, TimeType curType = TimeType.Default)
		{
			StringBuilder builder = new StringBuilder();

			if (span.Days > 0)
			{
				builder.AppendFormat("{0}{1}", span.Days, Localization.Get("CODE_DAY"));

				if ((curType & TimeType.Hour) == TimeType.Hour)
				{
					AddHour(span.Hours, ref builder);
				}
			}
			else if (span.Hours > 0)
			{
				builder.AppendFormat("{0}{1}", span.Hours, Localization.Get("CODE_HOUR"));

				if ((curType & TimeType.Min) == TimeType.Min)
				{
					AddMin(span.Minutes, ref builder);
				}
			}
			else if (span.Minutes > 0)
			{
				builder.AppendFormat("{0}{1}", span.Minutes, Localization.Get("CODE_MIN"));

				if ((curType & TimeType.Second) == TimeType.Second)
				{
					AddSec(span.Seconds, ref builder);
				}
			}
			else if ((curType & TimeType.Second) == TimeType.Second)
			{
				builder.AppendFormat("{0}{1}", span.Seconds < 1 ? 1 : span.Seconds, Localization.Get("CODE_SEC"));
			}

			if(0 < builder.Length && (curType & TimeType.Remain) == TimeType.Remain)
			{
				return Localization.Format("Label_Left_Time", builder.ToString());
			}

			return builder.ToString();
		}

		public static void AddHour(int hour, ref StringBuilder timeBuilder)
		{
			if (0 < hour)
			{
				timeBuilder.AppendFormat(" {0}{1}", hour, Localization.Get("CODE_HOUR"));
			}
		}

		public static void AddMin(int min, ref StringBuilder timeBuilder)
		{
			if (0 < min)
			{
				timeBuilder.AppendFormat(" {0}{1}", min, Localization.Get("CODE_MIN"));
			}
		}

		public static void AddSec(int sec, ref StringBuilder timeBuilder)
		{
			if (0 < sec)
			{
				timeBuilder.AppendFormat(" {0}{1}", sec < 1 ? 1 : sec, Localization.Get("CODE_SEC"));
			}
		}
	}
}
