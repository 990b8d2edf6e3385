// Stand-in for the Unity engine's services: time, prefs, resources, application, log, input, and the device's
// Android plugin bridge. What the device would do is only printed and kept for the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
		public static int frameCount;
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	/// <summary>
	/// In memory; Save also writes the file the host named, one `key<TAB>i|s<TAB>value` line each.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		internal static string s_File;

		public static int GetInt(string key, int defaultValue = 0) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { s_Values[key] = value; }

		public static void Save()
		{
			if (s_File != null)
				File.WriteAllLines(s_File, s_Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}

		internal static void Load(string file)
		{
			s_File = file;
			if (File.Exists(file))
				foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
					s_Values[f[0]] = f[1] == "i" ? (object)int.Parse(f[2]) : f[2];
		}
	}

	/// <summary>
	/// Assets the host added under a path, else Resources/&lt;path&gt;.txt beside the program as a TextAsset.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (s_Assets.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public enum SystemLanguage { English, Spanish, Unknown }

	public static class Application
	{
		public static int targetFrameRate;

		public static SystemLanguage systemLanguage
		{
			get
			{
				string code = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				return code == "en" ? SystemLanguage.English : code == "es" ? SystemLanguage.Spanish : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevelAdditive(string name) { Host.Load(Host.s_Levels[name]); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] s_Touches = new Touch[0];
		public static Touch[] touches { get { return s_Touches; } }
	}

	/// <summary>
	/// Device stand-in for Android's Java bridge: each static call is printed and kept in Calls ([0] is the method).
	/// </summary>
	public class AndroidJavaClass
	{
		public static readonly List<object[]> Calls = new List<object[]>();
		readonly string m_ClassName;

		public AndroidJavaClass(string className) { m_ClassName = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			Calls.Add(new object[] { methodName }.Concat(args).ToArray());
			Debug.Log("[Android] " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
