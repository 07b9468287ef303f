// Stand-in for Unity's engine (UnityEngine): Debug, log calls written to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(kind == null ? text : kind + ": " + text);
		}

		public static void Log(object message)
		{
			Write(null, message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Write(null, string.Format(format, args));
		}

		public static void LogWarning(object message)
		{
			Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Write("Error", message);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			Write("Error", string.Format(format, args));
		}

		public static void LogException(Exception exception)
		{
			Write("Exception", exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		/// <summary>
		/// Does nothing, unlike Unity, where it pauses the editor.
		/// </summary>
		public static void Break()
		{
		}
	}
}
