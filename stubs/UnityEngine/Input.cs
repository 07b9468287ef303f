// Stand-in for Unity's engine (UnityEngine): input, screen, device and platform services; no input arrives, the screen is a fixed 1280x720 desktop display.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		LeftControl = 306
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// Every member here reports no input: zero mouse position and acceleration, no touches, and
	/// false or 0 for any key, button or axis, whereas Unity reports the devices' live state.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static bool GetKey(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyDown(string name)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280x720 and 96 dpi, where Unity reports the real window size and
		/// display dpi.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }

		public static Resolution currentResolution
		{
			get
			{
				Resolution resolution = new Resolution();
				resolution.width = width;
				resolution.height = height;
				return resolution;
			}
		}
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public sealed class SystemInfo
	{
		static string s_DeviceModel;
		static string s_DeviceUniqueIdentifier;

		public static DeviceType deviceType { get { return DeviceType.Desktop; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		public static string deviceModel
		{
			get
			{
				if (s_DeviceModel == null)
				{
					string model = ReadFirstLine("/sys/class/dmi/id/product_name");
					s_DeviceModel = string.IsNullOrEmpty(model) ? Environment.MachineName : model;
				}
				return s_DeviceModel;
			}
		}

		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceUniqueIdentifier == null)
				{
					string id = ReadFirstLine("/etc/machine-id");
					if (string.IsNullOrEmpty(id))
					{
						id = ReadFirstLine("/var/lib/dbus/machine-id");
					}
					if (string.IsNullOrEmpty(id))
					{
						using (System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create())
						{
							byte[] hash = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
							id = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
						}
					}
					s_DeviceUniqueIdentifier = id;
				}
				return s_DeviceUniqueIdentifier;
			}
		}

		static string ReadFirstLine(string path)
		{
			try
			{
				if (!File.Exists(path))
				{
					return null;
				}
				using (StreamReader reader = new StreamReader(path))
				{
					string line = reader.ReadLine();
					return line != null ? line.Trim() : null;
				}
			}
			catch (IOException)
			{
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				return null;
			}
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	public class TouchScreenKeyboard
	{
		TouchScreenKeyboard(string text)
		{
			this.text = text;
		}

		public string text { get; set; }
		/// <summary>
		/// Never true here; in Unity it becomes true when the user finishes typing.
		/// </summary>
		public bool done { get { return false; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return new TouchScreenKeyboard(text ?? string.Empty);
		}
	}

	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className)
		{
		}

		/// <summary>
		/// Calls nothing here; Unity calls the named static Java method on Android.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
		}
	}
}
