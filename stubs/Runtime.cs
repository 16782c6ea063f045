// Unity engine stand-in: time, input, screen, application, player prefs and the console log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Set by the host for one frame at a time (Host.Tap, Host.TapScreen, Host.Touch).
	public static class Input
	{
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Application
	{
		// The folder of the game's data: the build output that holds Resources/ and Xml/.
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.pendingScene = name; }
	}

	// Kept as key=value lines in PlayerPrefs.txt in the current folder, read on first use and
	// written on each change.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int split = line.IndexOf('=');
							if (split > 0) values[line.Substring(0, split)] = line.Substring(split + 1);
						}
				}
				return values;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) { Values[key] = value; Save(); }

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { values = new Dictionary<string, string>(); Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
