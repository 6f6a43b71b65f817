// Stand-in for the Unity engine and the device: Input, Screen, Time, Application, SystemInfo and Debug; the host sets the input, screen size and data folder, and Engine.step advances time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		FaceUp,
		FaceDown,
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation,
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	/// <summary>The host sets what is held now (s_mouseButtons, s_keys); Engine.step works out what went down or up this frame.</summary>
	public static class Input
	{
		/// <summary>Mouse buttons held now (0 left, 1 right, 2 middle); set by the host.</summary>
		public static bool[] s_mouseButtons = new bool[3];
		/// <summary>Keys held now; set by the host.</summary>
		public static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

		private static bool[] s_mouseBefore = new bool[3];
		private static bool[] s_mouseNow = new bool[3];
		private static HashSet<KeyCode> s_keysBefore = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_keysNow = new HashSet<KeyCode>();

		/// <summary>Takes the host's state as this frame's; the last frame's is kept to find changes.</summary>
		internal static void latch()
		{
			Array.Copy(s_mouseNow, s_mouseBefore, 3);
			Array.Copy(s_mouseButtons, s_mouseNow, 3);
			s_keysBefore = s_keysNow;
			s_keysNow = new HashSet<KeyCode>(s_keys);
		}

		public static bool GetMouseButton(int p_button) { return s_mouseNow[p_button]; }

		public static bool GetMouseButtonDown(int p_button) { return s_mouseNow[p_button] && !s_mouseBefore[p_button]; }

		public static bool GetMouseButtonUp(int p_button) { return !s_mouseNow[p_button] && s_mouseBefore[p_button]; }

		public static bool GetKeyUp(KeyCode p_key) { return !s_keysNow.Contains(p_key) && s_keysBefore.Contains(p_key); }
	}

	public static class Screen
	{
		/// <summary>Pixels; set by the host.</summary>
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class Time
	{
		/// <summary>Seconds of the last frame; set by Engine.step.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Seconds since the start; advanced by Engine.step.</summary>
		public static float time { get; internal set; }
	}

	public static class Application
	{
		private static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");

		/// <summary>Set by the host after Quit.</summary>
		public static bool s_quit;

		/// <summary>The folder the host names (default a folder in the temp folder); made when read.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(s_persistentDataPath);
				return s_persistentDataPath;
			}
			set { s_persistentDataPath = value; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>Sets s_quit; the host ends its loop when it sees it.</summary>
		public static void Quit()
		{
			s_quit = true;
		}
	}

	public static class SystemInfo
	{
		/// <summary>Setting GAME_DEVICE_ID, or a hex SHA-1 of the machine and user names.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = System.Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
				if (!string.IsNullOrEmpty(id))
				{
					return id;
				}
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(System.Environment.MachineName + "/" + System.Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Debug
	{
		/// <summary>Where logs go; standard error unless the host sets another writer.</summary>
		public static TextWriter s_log = Console.Error;

		public static void Log(object p_message)
		{
			s_log.WriteLine(p_message);
		}
	}
}
