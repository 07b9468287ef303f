// Stand-in for Unity's engine (UnityEngine): Time, the clock Engine.Step advances by a fixed step each frame.
namespace UnityEngine
{
	public static class Time
	{
		static float s_timeScale = 1f;
		static float s_fixedDeltaTime = 0.02f;
		static float s_maximumDeltaTime = 0.3333333f;
		static float s_maximumParticleDeltaTime = 0.03f;

		internal static void ResetSettings()
		{
			s_timeScale = 1f;
			s_fixedDeltaTime = 0.02f;
			s_maximumDeltaTime = 0.3333333f;
			s_maximumParticleDeltaTime = 0.03f;
		}

		public static float time
		{
			get { return (float)(Engine.s_inFixedStep ? Engine.s_fixedTime : Engine.s_time); }
		}

		public static float deltaTime
		{
			get { return Engine.s_inFixedStep ? s_fixedDeltaTime : Engine.s_deltaTime; }
		}

		public static float unscaledTime
		{
			get { return (float)Engine.s_unscaledTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return Engine.s_unscaledDeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			// This returns the same value as unscaledTime, so it only advances as Engine.Step
			// runs. In Unity it follows the real clock.
			get { return (float)Engine.s_unscaledTime; }
		}

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		public static float fixedDeltaTime
		{
			get { return s_fixedDeltaTime; }
			set { s_fixedDeltaTime = value < 0.0001f ? 0.0001f : value; }
		}

		public static float maximumDeltaTime
		{
			get { return s_maximumDeltaTime; }
			set { s_maximumDeltaTime = value; }
		}

		public static float maximumParticleDeltaTime
		{
			get { return s_maximumParticleDeltaTime; }
			set { s_maximumParticleDeltaTime = value; }
		}
	}
}
