/*
 * Provides several countdown helpers that fire callbacks when a set interval passes. mfTickerEx,
 * mfTicker, mfTimer and mfTimer_Obscured advance only by the dt passed to Update. mfGolbalTimer
 * and its obscured twin compare against Unity's Time.realtimeSinceStartup, and mfRealTimTimer
 * compares against Util.GetServerTime. Each one is driven by its owner: configure it with Init or
 * SetGoalTime, attach callbacks, call StartTimer, then call Update or UpdateSecond every frame.
 * Stopped timers ignore Update, except that mfTickerEx still drains its readyTime gate.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace MAFIA
{
	/// <summary>
	/// A repeating ticker driven by Update(dt), with an optional immediate first tick. Each
	/// callback receives a FireQueueInfo whose time is when that tick came due. After any tick,
	/// evaluation is held off until tickTime more of dt has passed.
	/// </summary>
	public class mfTickerEx
	{
		/// <summary>
		/// This value goes into the next FireQueueInfo and is set back to 0 after every first-tick
		/// or tick callback, so each value a caller sets reaches exactly one callback.
		/// </summary>
		public float addInfo = 0f;
		/// <summary>
		/// forceTickFirst is the public switch and _forceTickFirst is a one-shot latch.
		/// EnableForceFirstTick rearms the latch and the first tick clears it, and the immediate
		/// first tick needs both to be true.
		/// </summary>
		public bool forceTickFirst = false;

		private bool _forceTickFirst = false;
		/// <summary>
		/// Holds accumulated dt since the last tick. Inside a catch-up chain it temporarily
		/// includes precallTime, and it can end slightly negative when a tick fires early.
		/// </summary>
		private float nowTime = 0f;
		private float tickTime = 0f;
		private float precallTime = 0f;

		private bool once = false;
		private bool stop = true;

		private Action<FireQueueInfo> fn_firstTick;
		private Action<FireQueueInfo> fn_Tick;

		/// <summary>
		/// Step is 0 between ticks. It is 1 only inside a _CalculateNowTime chain after precallTime
		/// has been added to nowTime, and it is set back to 0, with precallTime removed, before the
		/// chain unwinds.
		/// </summary>
		private int step = 0;
		/// <summary>
		/// Acts as a countdown gate: _CalculateNowTime runs only when it is at or below 0, and
		/// every tick resets it to tickTime. It starts at 0, so the first running Update is
		/// evaluated.
		/// </summary>
		private float readyTime = 0f;

		/// <summary>
		/// Gives each callback its index. It is reset to 0 on every evaluated Update, so it numbers
		/// the callbacks fired within that one call (0, 1, 2 during a catch-up).
		/// </summary>
		private int tickCallbackCount = 0;

		public mfTickerEx() {

		}

		/// <summary>
		/// Clears the gate so the next Update with a positive dt evaluates at once. Init leaves
		/// readyTime untouched, so call this to drop a pending wait.
		/// </summary>
		public void ResetReadyTime()
		{
			readyTime = 0f;
		}
		/// <summary>
		/// Only shortens the pending wait: with readyTime 0.8 and newTick 0.5 it becomes 0.5, while
		/// newTick 1.2 leaves it at 0.8. tickTime itself does not change.
		/// </summary>
		public void RecalcurateTickTime(float newTick)
		{ 
			if (readyTime > newTick)
			{
				readyTime = newTick;
			}
		}
		public bool IsStop()
		{
			return stop;
		}

		public bool IsReady()
		{
			return (readyTime <= 0f);
		}

		public float GetNowTime()
		{
			return nowTime;
		}

		/// <summary>
		/// Both callbacks are invoked without a null check, so set them before the timer can fire.
		/// fn_firstTick is only invoked when the forced first tick is enabled.
		/// </summary>
		public void SetCallBack(Action<FireQueueInfo> firstTick, Action<FireQueueInfo> tick)
        {
            fn_firstTick = firstTick;
            fn_Tick = tick;
        }

        public void SetGoalTime(float tickTimeSec, float precallTimeSec)
		{
			tickTime = tickTimeSec;
			precallTime = precallTimeSec;
		}

		/// <summary>
		/// Rearms the forced first tick and restarts counting from step 0. It keeps the running
		/// state and readyTime as they are.
		/// </summary>
		public void Init(float tickTimeSec, float precallTimeSec, bool firstCheck = false)
		{
			EnableForceFirstTick(firstCheck);
			SetGoalTime(tickTimeSec, precallTimeSec);
			nowTime = 0f;
			ResetTimer();
		}

		public void EnableForceFirstTick(bool enable)
		{
			forceTickFirst = enable;
			_forceTickFirst = forceTickFirst;
		}
		public void StartTimer()
		{
			stop = false;
		}

		public void StopTimer()
		{
			stop = true;
		}

		public void ResetTimer()
		{
			nowTime = 0f;
			step = 0;
		}

		public void Update(float dt)
		{
			// readyTime is drained before the stop check, so time spent stopped still counts
			// toward the gate.
			readyTime -= dt;

			if (stop)
				return;

			nowTime = nowTime + dt;

			if (IsReady())
			{
				tickCallbackCount = 0;
				_CalculateNowTime();
			}
		}

		/// <summary>
		/// Fires due ticks and recurses until none are due. Example with tickTime 1, precallTime
		/// 0.2 and nowTime 2.5: step 0 fires with Time.time - 1.5 and leaves nowTime at 1.7. The
		/// recursion fires with Time.time - 0.5 and leaves 0.7. The next level finds nothing due,
		/// subtracts precallTime and ends at 0.5 with step 0.
		/// </summary>
		void _CalculateNowTime()
		{
			// The forced first tick fires at once with the current time, resets nowTime and sets
			// the gate to tickTime. The regular check below then normally finds nothing due.
			if (forceTickFirst && _forceTickFirst)
			{
				readyTime = tickTime;
				fn_firstTick(new FireQueueInfo(tickCallbackCount++, addInfo, Time.time));
				addInfo = 0;
				nowTime = 0f;
				_forceTickFirst = false;				
			}


			bool callback = false;
			if (step == 0 && nowTime > tickTime)
			{
				callback = true;

				// Adding precallTime keeps the reported time, Time.time + precallTime - nowTime,
				// equal to the due time. It also lets later ticks in the same chain pass the
				// nowTime > tickTime test up to precallTime early.
				nowTime = nowTime - tickTime;
				nowTime = nowTime + precallTime;
				step = 1;

			}
			else if (step == 1 && nowTime > tickTime)
			{
				callback = true;

				nowTime = nowTime - tickTime;

			}
			
			if(callback)
			{
				readyTime = tickTime;
				fn_Tick(new FireQueueInfo(tickCallbackCount++, addInfo, Time.time + precallTime - nowTime));
				addInfo = 0;
				
				if (once)
				{
					ResetTimer();
					StopTimer();
					
				}
				else
				{
					_CalculateNowTime();
				}
			}
			

			// Removes the precallTime added at step 0, so nowTime is again plain overshoot. A tick
			// that fired early leaves it negative, which delays the next tick by that amount.
			if (step == 1)
			{
				callback = false;
				nowTime = nowTime - precallTime;
				step = 0;
			}
		}
	}

	/// <summary>
	/// A repeating ticker that calls fn each time accumulated dt exceeds goalTime. It carries the
	/// remainder forward, so a long frame produces several calls.
	/// </summary>
	public class mfTicker
	{
		private float nowTime = 0f;
		private float goalTime = 0f;

		private bool once = false;
		private bool stop = true;

		private Action fn;

		public mfTicker()
		{

		}

		public float GetNowTime()
		{
			return nowTime;
		}

		public void SetCallBack(Action function)
		{
			fn = function;
		}

		public void Init(float goalTimeSec)
		{
			nowTime = 0f;
			goalTime = goalTimeSec;
			ResetTimer();
		}

		public void StartTimer()
		{
			stop = false;
		}

		public void StopTimer()
		{
			stop = true;
		}

		public void ResetTimer()
		{
			nowTime = 0f;
		}

		public void Update(float dt)
		{
			if (stop)
				return;

			nowTime = nowTime + dt;

			_CalculateNowTime();
		}

		/// <summary>
		/// Recurses once per elapsed period: with goalTime 1 and nowTime 2.5 it calls fn twice and
		/// leaves 0.5. fn is invoked without a null check.
		/// </summary>
		void _CalculateNowTime()
		{
			if (nowTime > goalTime)
			{
				fn();

				if (once)
				{
					ResetTimer();
					StopTimer();
				}
				else
				{
					nowTime = nowTime - goalTime;
					_CalculateNowTime();
				}
			}
		}

	}

	/// <summary>
	/// Counts down against Time.realtimeSinceStartup, so it ignores Time.timeScale and any caller's
	/// dt. Init only stores the duration, which StartTimer reads to set targetTime.
	/// </summary>
	public class mfGolbalTimer
	{
		private bool puase = false;
		private float goalTime = 0f;
		private float targetTime = 0f;
		private float startTime = 0f;
		private float pauseTime = 0f;

		private bool everyCallback = false;
		private bool stop = true;

		private Action fn;

		public mfGolbalTimer()
		{

		}

		public bool IsStart()
		{
			return !stop;
		}

		/// <summary>
		/// The result is clamped to 0..goalTime, so it reads 0 after expiry and never exceeds the
		/// configured duration, even if targetTime was moved later by a negative ReduceTime.
		/// </summary>
		public float GetRemainTime()
		{
			return Mathf.Clamp(targetTime - Time.realtimeSinceStartup, 0f, goalTime);
		}

		public void Off()
		{
			StopTimer();
			ResetCallback();
		}

		public void ResetCallback()
		{
			fn = null;
		}

		/// <summary>
		/// Adds to a multicast delegate, so repeated calls stack handlers. ResetCallback or Off
		/// removes all of them.
		/// </summary>
		public void SetCallBack(Action function)
		{
			fn += function;
		}

		public void CallBackFnEveyTick()
		{
			everyCallback = true;
		}

		/// <summary>
		/// Moves the deadline earlier without touching goalTime. Reducing it past the current time
		/// makes the next Update fire.
		/// </summary>
		public void ReduceTime(float time)
		{
			targetTime -= time;
		}

		public void Init(float goalTimeSec)
		{
			goalTime = goalTimeSec;
		}

		public void StartTimer()
		{
			stop = false;
			startTime = Time.realtimeSinceStartup;
			targetTime = startTime + goalTime;
		}

		public void StopTimer()
		{
			stop = true;
		}

		/// <summary>
		/// Stores the time left so Resume can rebuild targetTime from the current real time,
		/// leaving the paused span out of the countdown.
		/// </summary>
		public void Pause()
		{
			puase = true;
			pauseTime = targetTime - Time.realtimeSinceStartup;
		}

		public void Resume()
		{
			puase = false;
			targetTime = Time.realtimeSinceStartup + pauseTime;
		}

		public void Update()
		{
			if (stop || puase)
				return;

			if (Time.realtimeSinceStartup > targetTime)
			{
				if (!everyCallback)
				{
					StopTimer();
					if (fn != null)
					{
						// One-shot mode clears the callbacks before firing so a later StartTimer
						// won't rerun them unless set again.
						Action callback = fn;
						fn = null;
						callback();
					}
				}
				else
				{
					if (fn != null)
					{
						fn();
					}
					// Advancing from the old targetTime rather than from now keeps ticks on a
					// fixed schedule. If several periods were missed, the recursive Update fires
					// once per missed period.
					targetTime = targetTime + goalTime;
					if (Time.realtimeSinceStartup > targetTime)
					{
						Update();
					}
				}
			}
		}

	}

	/// <summary>
	/// Behaves the same as mfGolbalTimer, with its state held in the anti-cheat library's obscured
	/// types, and adds UpdateTimer for changing the duration while running.
	/// </summary>
	public class mfGolbalTimer_Obscured
	{
		private Action fn;
		private ObscuredBool stop = true;
		private ObscuredBool puase = false;
		private ObscuredFloat goalTime = 0f;
		private ObscuredFloat targetTime = 0f;
		private ObscuredFloat startTime = 0f;
		private ObscuredFloat pauseTime = 0f;

		private ObscuredBool everyCallback = false;

		public mfGolbalTimer_Obscured()
		{

		}

		public bool IsStart()
		{
			return !stop;
		}

		public float GetRemainTime()
		{
			return Mathf.Clamp(targetTime - Time.realtimeSinceStartup, 0f, goalTime);
		}

		public void Off()
		{
			StopTimer();
			ResetCallback();
		}

		public void ResetCallback()
		{
			fn = null;
		}

		public void SetCallBack(Action function)
		{
			fn += function;
		}

		public void CallBackFnEveyTick()
		{
			everyCallback = true;
		}

		public void ReduceTime(float time)
		{
			targetTime = (float)targetTime - time;
		}

		public void Init(float goalTimeSec)
		{
			goalTime = goalTimeSec;
		}

		public void StartTimer()
		{
			stop = false;
			startTime = Time.realtimeSinceStartup;
			targetTime = (float)startTime + (float)goalTime;
		}

		/// <summary>
		/// Changes goalTime but keeps the current remaining time, clamped to 0..new goal. With 10 s
		/// left and a new goal of 5, 5 s remain; a deadline already passed gives 0, so the next
		/// Update fires. The running state is unchanged.
		/// </summary>
		public void UpdateTimer(float goalTimeSec)
		{
			Init(goalTimeSec);
			startTime = Time.realtimeSinceStartup;
			float diff = (float)targetTime - (float)startTime;
			if ( (float)goalTime < diff)
			{
				diff = goalTime;
			}
			else if (diff < 0)
			{
				diff = 0;
			}
			targetTime = (float)startTime + diff;
		}

		public void StopTimer()
		{
			stop = true;
		}

		public void Pause()
		{
			puase = true;
			pauseTime = (float)targetTime - Time.realtimeSinceStartup;
		}

		public void Resume()
		{
			puase = false;
			targetTime = Time.realtimeSinceStartup + (float)pauseTime;
		}

		public void Update()
		{
			if (stop || puase)
				return;

			if (Time.realtimeSinceStartup > (float)targetTime)
			{
				if (!everyCallback)
				{
					StopTimer();
					if (fn != null)
					{
						System.Action callback = fn;
						fn = null;
						callback();
					}
				}
				else
				{
					if (fn != null)
					{
						fn();
					}
					targetTime = (float)targetTime + (float)goalTime;
					if (Time.realtimeSinceStartup > (float)targetTime)
					{
						Update();
					}
				}
			}
		}
	}

	/// <summary>
	/// A dt-driven timer that fires at most once per Update. On expiry nowTime resets to 0,
	/// dropping any overshoot, and then fn runs.
	/// </summary>
	public class mfTimer
	{
		private float nowTime = 0f;
		private float goalTime = 0f;
		
		private bool everyCallback = false;
		private bool stop = true;

		private Action fn;

		public mfTimer()
		{

		}

		/// <summary>
		/// Returns goalTime - nowTime, so it reports the full duration before any time has
		/// accumulated.
		/// </summary>
		public float GetRemainTime()
		{
			return goalTime - nowTime;
		}

		/// <summary>
		/// The guard for goalTime &lt;= 0 avoids dividing by zero. For example, nowTime 1.5 and
		/// goalTime 3 give 0.5.
		/// </summary>
		public float GetArrivalRatio()
		{
			if (goalTime <= 0)
				return 0;

			return nowTime / goalTime;
		}

		public void Off()
		{
			StopTimer();
			ResetTimer();
			ResetCallback();
		}

		public void ResetCallback()
		{
			fn = null;
		}

		public void SetCallBack(Action function)
		{
			fn += function;
		}

		public void CallBackFnEveyTick()
		{
			everyCallback = true;
		}

		public void Init(float goalTimeSec)
		{
			nowTime = 0f;
			goalTime = goalTimeSec;
			ResetTimer();
		}

		public void StartTimer()
		{
			stop = false;
		}

		public void StopTimer()
		{
			stop = true;
		}

		public void ResetTimer()
		{
			nowTime = 0f;
		}

		public void Update(float dt)
		{
			if (stop)
				return;

			nowTime += dt;
			if (nowTime > goalTime)
			{
				ResetTimer();
				if (fn!=null)
				{
					fn();
				}
				// Without everyCallback the handlers are dropped after firing, but the timer keeps
				// running and wrapping with no callback until it is stopped or given new
				// callbacks.
				if (!everyCallback)
				{ 
					fn = null;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same logic as mfTimer, with its fields held in obscured types.
	/// </summary>
	public class mfTimer_Obscured
	{
		private Action fn;
		private ObscuredBool stop = true;
		private ObscuredFloat nowTime = 0f;
		private ObscuredFloat goalTime = 0f;

		private ObscuredBool everyCallback = false;

		public mfTimer_Obscured()
		{

		}

		public float GetRemainTime()
		{
			return goalTime - nowTime;
		}

		public float GetArrivalRatio()
		{
			if (goalTime <= 0)
				return 0;

			return nowTime / goalTime;
		}

		public void Off()
		{
			StopTimer();
			ResetTimer();
			ResetCallback();
		}

		public void ResetCallback()
		{
			fn = null;
		}

		public void SetCallBack(Action function)
		{
			fn += function;
		}

		public void CallBackFnEveyTick()
		{
			everyCallback = true;
		}

		public void Init(float goalTimeSec)
		{
			nowTime = 0f;
			goalTime = goalTimeSec;
			ResetTimer();
		}

		public void StartTimer()
		{
			stop = false;
		}

		public void StopTimer()
		{
			stop = true;
		}

		public void ResetTimer()
		{
			nowTime = 0f;
		}

		public void Update(float dt)
		{
			if (stop)
				return;

			nowTime = nowTime + dt;
			if (nowTime > goalTime)
			{
				ResetTimer();
				if (fn != null)
				{
					fn();
				}
				if (!everyCallback)
				{
					fn = null;
				}
			}
		}
	}

	/// <summary>
	/// A one-shot timer measured against Util.GetServerTime rather than frame time. SetCallBack
	/// replaces the handler instead of adding to it.
	/// </summary>
	public class mfRealTimTimer
	{
		private DateTime goalTime;
		private Action fn;
		private bool stop = true;

		public mfRealTimTimer()
		{

		}

		public void ResetCallback()
		{
			fn = null;
		}

		public void SetCallBack(Action function)
		{
			fn = function;
		}

		/// <summary>
		/// The deadline is fixed when Init is called, so seconds that pass between Init and
		/// StartTimer count toward it.
		/// </summary>
		public void Init(float goalTimeSec)
		{
			goalTime = Util.GetServerTime().AddSeconds(goalTimeSec);
		}

		public void StartTimer()
		{
			stop = false;
		}

		public void StopTimer()
		{
			stop = true;
		}
		
		public void UpdateSecond()
		{
			if (stop)
				return;

			TimeSpan diff = goalTime - Util.GetServerTime();
			// The timer stops only after a handler has run. If fn is null at the deadline, the
			// timer stays running and keeps checking on each call.
			if (0.0 >= diff.TotalSeconds)
			{
				if (fn != null)
				{
					fn();
					fn = null;
					stop = true;
				}
			}
		}
	}
}
