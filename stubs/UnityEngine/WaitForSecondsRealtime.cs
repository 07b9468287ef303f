// Stand-in for Unity's engine (UnityEngine): WaitForSecondsRealtime, resumes a coroutine after unscaled time passes.
namespace UnityEngine
{
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_seconds;
		float m_waitUntil = -1f;

		public WaitForSecondsRealtime(float time)
		{
			m_seconds = time;
		}

		public override bool keepWaiting
		{
			get
			{
				if (m_waitUntil < 0f)
					m_waitUntil = Time.realtimeSinceStartup + m_seconds;
				if (Time.realtimeSinceStartup < m_waitUntil)
					return true;
				m_waitUntil = -1f;
				return false;
			}
		}
	}
}
