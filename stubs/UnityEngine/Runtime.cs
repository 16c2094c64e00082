// Stand-in for the Unity engine: Time, PlayerPrefs, Input, GUI, Application, Screen, SleepTimeout,
// RenderSettings, AudioListener, Debug, Resources and Social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow, realNow;
		internal static bool inFixedStep;
		internal static float scale = 1f, frameDelta;
		public const float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
		// Inside FixedUpdate this is the fixed step, as in Unity.
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta * scale; } }
		/// <summary>
		/// Returns the same value as deltaTime with no smoothing, unlike Unity, which smooths it
		/// over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return frameDelta; } }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return scale; } set { scale = value; } }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		// Host setting: where Save keeps the values (the example's working folder); none in tests.
		public static string FilePath;
		// Host view of every stored value.
		public static IReadOnlyDictionary<string, object> All { get { return values; } }

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }

		// One "key<TAB>type<TAB>value" line each.
		public static void Save()
		{
			if (FilePath == null) return;
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static void Load()
		{
			values.Clear();
			if (FilePath == null || !File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split('\t');
				if (f.Length < 3) continue;
				values[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture) : f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
			}
		}
	}

	public enum KeyCode { None, LeftArrow, RightArrow, UpArrow, DownArrow, Escape, Space }

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Vector3 tilt = new Vector3(0, 0, -1);
		internal static Vector2? click;
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static Vector3 acceleration { get { return tilt; } }
	}

	public static class GUI
	{
		// True in the frame the host's click falls inside the rect.
		public static bool Button(Rect position, string text) { return Input.click.HasValue && position.Contains(Input.click.Value); }
		/// <summary>
		/// Draws nothing, unlike Unity's GUI.Box, which draws a box with the text.
		/// </summary>
		public static void Box(Rect position, string text) { }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		internal static string levelToLoad;
		internal static bool quitRequested;
		/// <summary>
		/// Always LinuxPlayer, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// The scene changes at the end of the frame.
		public static void LoadLevel(string name) { levelToLoad = name; }
		/// <summary>
		/// Only logs the address, while Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 whatever the display, unlike Unity, which reports the real screen
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class RenderSettings { public static float haloStrength; }
	public static class AudioListener { public static float volume = 1f; }

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogError(object message) { Engine.Output("Error: " + message); }
		/// <summary>
		/// Writes a text line to the host output instead of drawing in the Scene view as Unity
		/// does.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { Engine.Output("DrawLine " + start + " " + end); }
	}

	/// <summary>
	/// Unity's Resources.Load gives null for a path with no asset; this stub gives a placeholder
	/// object instead.
	/// </summary>
	public static class Resources
	{
		// The prefab the host registered under the path, else a blank placeholder named after
		// the path's last part (missing art).
		public static Object Load(string path) { return Engine.Prefab(path); }
	}

	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		string userName { get; }
		string id { get; }
		bool underage { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
