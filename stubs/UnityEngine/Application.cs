// Stand-in for Unity's engine (UnityEngine): Application, the player's settings and folders (under the system temp folder).
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Application
	{
		static int s_targetFrameRate = -1;

		internal static void ResetSettings()
		{
			s_targetFrameRate = -1;
		}

		static string Folder(string name)
		{
			string path = Path.Combine(Path.GetTempPath(), "unity-engine-standin", name).Replace('\\', '/');
			Directory.CreateDirectory(path);
			return path;
		}

		public static string dataPath
		{
			get { return Folder("Data"); }
		}

		public static string persistentDataPath
		{
			get { return Folder("persistent"); }
		}

		public static string temporaryCachePath
		{
			get { return Folder("cache"); }
		}

		public static RuntimePlatform platform
		{
			// Fixed here, unlike Unity, which reports the platform the player actually runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static string version
		{
			get { return "1.0"; }
		}

		public static string identifier
		{
			get { return "com.Company.ProductName"; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static int targetFrameRate
		{
			get { return s_targetFrameRate; }
			set { s_targetFrameRate = value; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void OpenURL(string url)
		{
			// Only logs the address, where Unity opens it.
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}
}
