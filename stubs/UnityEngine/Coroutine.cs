// Stand-in for Unity's engine (UnityEngine): Coroutine, a running coroutine as Engine's frame loop steps it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal Engine.Wait m_wait;
		internal object m_waitOn;
		internal int m_waitFrame;
		internal int m_waitTick;
		internal double m_waitUntil;

		internal Coroutine()
		{
		}
	}
}
