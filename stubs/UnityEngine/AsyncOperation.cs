// Stand-in for Unity's engine (UnityEngine): AsyncOperation, a background load a coroutine can wait on.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float m_progress;
		internal bool m_isDone;
		bool m_allowSceneActivation = true;

		public bool isDone
		{
			get { return m_isDone; }
		}

		public float progress
		{
			get { return m_progress; }
		}

		public bool allowSceneActivation
		{
			get { return m_allowSceneActivation; }
			set { m_allowSceneActivation = value; }
		}

		internal void Complete()
		{
			m_progress = 1f;
			m_isDone = true;
		}
	}
}
