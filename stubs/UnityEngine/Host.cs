// Stand-in for the Unity engine, not the engine: the scene and the frame loop, and the one
// host-side class (Host) through which the start and the tests play the engine's host part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
		internal static readonly List<MonoBehaviour> pendingEnable = new List<MonoBehaviour>();
		internal static int deferring;
		internal static string levelToLoad;

		// OnEnable waits while a scene or a copy is being built, so that all its objects exist.
		internal static void Enable(MonoBehaviour b)
		{
			if (deferring > 0)
				pendingEnable.Add(b);
			else
				b.Enable();
		}

		internal static void EndDeferring()
		{
			if (--deferring > 0)
				return;
			MonoBehaviour[] waiting = pendingEnable.ToArray();
			pendingEnable.Clear();
			foreach (MonoBehaviour b in waiting)
				b.Enable();
		}

		// Takes the object's children with it.
		internal static void DestroyNow(GameObject g)
		{
			if (g.destroyed)
				return;
			foreach (Transform child in g.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour b && b.enabledCalled) {
					b.Send("OnDisable");
					b.Send("OnDestroy");
				}
			g.destroyed = true;
			objects.Remove(g);
			g.transform.parent = null;
		}
	}

	public static class Host
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		public static string sceneName { get; private set; }
		public static bool quitRequested { get { return Application.quitRequested; } }
		public static IReadOnlyList<GameObject> objects { get { return Scene.objects.ToArray(); } }
		public static IReadOnlyList<string> guiCalls { get { return GUI.calls; } }
		public static List<string> sounds { get { return AudioSource.played; } }
		public static List<string> log { get { return Debug.lines; } }

		public static void AddScene(string name, Action build) { builders[name] = build; }

		// A prefab lives outside the scene: it is not updated nor found, and outlives scene changes.
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		public static void SetPrefsFile(string path) { PlayerPrefs.Open(path); }

		// Empties the scene and the engine's state, as at the start of a new process.
		public static void Reset()
		{
			Scene.objects.Clear();
			Scene.pendingDestroy.Clear();
			Scene.pendingEnable.Clear();
			Scene.levelToLoad = null;
			Physics.contacts.Clear();
			builders.Clear();
			Time.Reset();
			Input.NextFrame(false, Vector3.zero, new KeyCode[0]);
			Screen.SetResolution(1280, 720, true);
			GUI.BeginFrame();
			AudioSource.played.Clear();
			Debug.lines.Clear();
			Application.quitRequested = false;
			PlayerPrefs.Open(null);
		}

		// Every scene object is destroyed, then the scene's builder fills the new scene.
		public static void LoadScene(string name)
		{
			Scene.levelToLoad = null;
			if (!builders.ContainsKey(name)) {
				Debug.LogError("The host has no scene called '" + name + "'; the current scene stays.");
				return;
			}
			foreach (GameObject g in Scene.objects.ToArray())
				Scene.DestroyNow(g);
			Physics.contacts.Clear();
			sceneName = name;
			Scene.deferring++;
			builders[name]();
			Scene.EndDeferring();
		}

		public static void Step() { Step(false, Input.mousePosition); }

		// One frame, in the engine's order.
		public static void Step(bool mouseButton, Vector3 mousePosition, params KeyCode[] keys)
		{
			Input.NextFrame(mouseButton, mousePosition, keys);
			Time.Advance();
			Each("Start");
			if (Time.deltaTime > 0)
				Physics.Step(Time.deltaTime);
			Each("Update");
			Each("LateUpdate");
			GUI.BeginFrame();
			Each("OnGUI");
			while (Scene.pendingDestroy.Count > 0) {
				GameObject[] doomed = Scene.pendingDestroy.ToArray();
				Scene.pendingDestroy.Clear();
				foreach (GameObject g in doomed)
					Scene.DestroyNow(g);
			}
			if (Scene.levelToLoad != null)
				LoadScene(Scene.levelToLoad);
		}

		static void Each(string message)
		{
			foreach (GameObject g in Scene.objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b && !g.destroyed)
						b.Call(message);
		}
	}
}
