// Stand-in for the Unity engine, not the engine: time, input, screen, application, saved
// preferences, render settings, log and audio, each doing the plain work its callers need.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// One frame is 0.02 game seconds times the time scale.
	public static class Time
	{
		static double now;

		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return 0.02f * timeScale; } }

		internal static void Advance() { now += deltaTime; }
		internal static void Reset() { now = 0; timeScale = 1; }
	}

	public enum KeyCode { S, X, Keypad1, Keypad2, Keypad3, Keypad4 }

	// Set by the host for each frame; only the left mouse button (0) exists.
	public static class Input
	{
		static bool held, wasHeld;
		static Vector3 position, lastPosition;
		static KeyCode[] keys = new KeyCode[0], lastKeys = new KeyCode[0];

		internal static void NextFrame(bool button, Vector3 mouse, KeyCode[] pressed)
		{
			wasHeld = held;
			held = button;
			lastPosition = position;
			position = mouse;
			lastKeys = keys;
			keys = pressed;
		}

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

		// The mouse's move this frame, times 0.1.
		public static float GetAxis(string axisName)
		{
			Vector3 move = position - lastPosition;
			return axisName == "Mouse X" ? move.x * 0.1f : axisName == "Mouse Y" ? move.y * 0.1f : 0;
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum SystemLanguage { English, Spanish }

	public static class Application
	{
		internal static bool quitRequested;

		// The process's language, as LANG sets it.
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG");
				return lang != null && lang.StartsWith("es") ? SystemLanguage.Spanish : SystemLanguage.English;
			}
		}

		// The scene changes at the end of the frame.
		public static void LoadLevel(string name) { Scene.levelToLoad = name; }

		public static void Quit() { quitRequested = true; }

		// There is no renderer: the last frame's recorded GUI calls are written as text.
		public static void CaptureScreenshot(string filename, int superSize) { File.WriteAllLines(filename, GUI.calls); }
	}

	// Kept in a plain text file of key=value lines whose path the host sets, else in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
					if (line.Contains('='))
						values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static string GetString(string key) { return values.TryGetValue(key, out string value) ? value : ""; }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		static void Save()
		{
			if (path != null)
				File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static Material skybox { get; set; }
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();

		public static void Log(object message) { Write(message); }
		public static void LogError(object message) { Write(message); }

		static void Write(object message)
		{
			lines.Add("" + message);
			Console.Error.WriteLine(message);
		}
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume { get; set; }
	}

	// Nothing is heard: played clips are recorded so that the host can show them.
	public class AudioSource : Behaviour
	{
		internal static readonly List<string> played = new List<string>();

		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip)
				played.Add(clip.name);
		}
	}
}
