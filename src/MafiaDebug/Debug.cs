using UnityEngine;

namespace MafiaDebug
{
	/// <summary>
	/// The game's log. Everything goes through UnityEngine.Debug; a tag or a Type is written in front
	/// of the message so the log can be filtered by it.
	/// </summary>
	public static class Debug
	{
		public enum Type
		{
			Matching,
			DefenceType,
		}

		public static void Log(object message)
		{
			UnityEngine.Debug.Log(message);
		}

		public static void Log(string tag, object message)
		{
			UnityEngine.Debug.Log(string.Format("{0} {1}", tag, message));
		}

		public static void Log(Type type, string message)
		{
			UnityEngine.Debug.Log(string.Format("[{0}] {1}", type, message));
		}

		public static void LogWarning(object message)
		{
			UnityEngine.Debug.LogWarning(message);
		}

		public static void LogError(object message)
		{
			UnityEngine.Debug.LogError(message);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			UnityEngine.Debug.LogErrorFormat(format, args);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
			UnityEngine.Debug.DrawLine(start, end);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			UnityEngine.Debug.DrawLine(start, end, color);
		}

		public static void Break()
		{
			UnityEngine.Debug.Break();
		}
	}
}
