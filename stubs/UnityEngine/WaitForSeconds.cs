// Stand-in for Unity's engine (UnityEngine): WaitForSeconds, resumes a coroutine after scaled time passes.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}
}
