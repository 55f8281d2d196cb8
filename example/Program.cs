// The start: plays the engine's host part through the engine stand-in. It builds the scenes in
// code, runs frames of 0.02 s, takes typed commands and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	static Vector3 mouse;

	static void Main(string[] args)
	{
		Host.Reset();
		Screen.SetResolution(1280, 720, true);
		Host.SetPrefsFile(args.Length > 0 ? args[0] : "playerprefs.txt");
		Host.AddScene("level0", () => Build(false));
		Host.AddScene("level-1", () => Build(false));
		for (int i = 1; i <= 100; i++)
			Host.AddScene("level" + i, () => Build(true));
		Host.LoadScene("level0");
		Frames(2);
		Print();
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			if (line.Trim().Length == 0)
				continue;
			if (Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
				Print();
			else
				Console.WriteLine("Not understood: " + line.Trim() + " (commands: click X Y, drag X Y DX DY, key NAME, wait SECONDS, quit)");
		}
	}

	static bool Run(string[] words)
	{
		if (words[0] == "key" && words.Length == 2 && Array.IndexOf(Enum.GetNames(typeof(KeyCode)), words[1]) >= 0) {
			Host.Step(false, mouse, Enum.Parse<KeyCode>(words[1]));
			Frames(1);
			return true;
		}
		float[] n = new float[words.Length - 1];
		for (int i = 0; i < n.Length; i++)
			if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
				return false;
		if (words[0] == "click" && n.Length == 2) {
			Press(n[0], n[1]);
		} else if (words[0] == "drag" && n.Length == 4) {
			Press(n[0], n[1]);
			for (int i = 1; i <= 10; i++)
				Press(n[0] + n[2] * i / 10, n[1] + n[3] * i / 10);
		} else if (words[0] == "wait" && n.Length == 1 && n[0] >= 0) {
			Frames((int)Math.Round(n[0] / 0.02f));
			return true;
		} else {
			return false;
		}
		Host.Step(false, mouse);
		Frames(2);
		return true;
	}

	// Screen pixels from the top left, as the GUI's rects; the engine's mouse counts from the bottom left.
	static void Press(float x, float y)
	{
		mouse = new Vector3(x, Screen.height - y, 0);
		Host.Step(true, mouse);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Step(false, mouse);
	}

	static void Print()
	{
		Console.WriteLine(FormattableString.Invariant($"== time {Time.time:F2} scene {Host.sceneName}"));
		Camera cam = Camera.main;
		foreach (GameObject g in Host.objects) {
			Vector3 p = cam ? cam.WorldToScreenPoint(g.transform.position) : Vector3.zero;
			Console.WriteLine("object " + g.name + " " + g.transform.position + (p.z > 0 ? FormattableString.Invariant($" screen {p.x:0},{Screen.height - p.y:0}") : ""));
		}
		foreach (string call in Host.guiCalls)
			Console.WriteLine("gui " + call);
		Console.WriteLine("sounds " + string.Join(", ", Host.sounds));
		foreach (string line in Host.log)
			Console.WriteLine("log " + line);
		Host.sounds.Clear();
		Host.log.Clear();
	}

	// Every scene has the game's core, the camera, its target and path, and the joystick; playable ones add two robots.
	static void Build(bool playable)
	{
		Make("GameCoreObject", Vector3.zero, typeof(GameCore), typeof(AudioSource), typeof(HUDFPS));
		GameObject cam = Make("Main Camera", new Vector3(0, 3.5f, -19.7f), typeof(Camera), typeof(CameraMotion), typeof(AudioSource));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(10, 0, 0);
		Make("Chase", Vector3.zero);
		Make("Pivot01", new Vector3(30, 10, 0));
		Make("Pivot02", new Vector3(0, 10, 30));
		Make("Pivot03", new Vector3(-30, 10, 0));
		Make("Pivot04", new Vector3(0, 10, -30));
		Make("EasyJoystick", Vector3.zero);
		for (int i = 1; playable && i <= 2; i++) {
			GameObject robot = Make("RobotEasy0" + i, new Vector3(i == 1 ? -4 : 4, 0, 0), typeof(RobotSmoothMotion), typeof(SphereCollider));
			robot.tag = "Robot";
			robot.GetComponent<SphereCollider>().radius = 1;
		}
	}

	static GameObject Make(string name, Vector3 position, params Type[] components)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		foreach (Type type in components)
			Fill(g.AddComponent(type));
		return g;
	}

	// Missing art is a blank placeholder named after the field.
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue(c) != null)
				continue;
			if (f.FieldType == typeof(Texture2D))
				f.SetValue(c, new Texture2D(1, 1) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Material))
				f.SetValue(c, new Material { name = f.Name });
			else if (f.FieldType == typeof(GUISkin))
				f.SetValue(c, new GUISkin { name = f.Name });
			else if (f.FieldType == typeof(GameObject))
				f.SetValue(c, Prefab(f.Name));
		}
	}

	static GameObject Prefab(string field)
	{
		if (prefabs.ContainsKey(field))
			return prefabs[field];
		GameObject prefab = Host.Prefab(field == "projectilePrefab" ? "Shoot" : field);
		prefabs[field] = prefab;
		if (field == "projectilePrefab") {
			// The shot: pushed with a force of 110, this mass makes it fly about 20 units a second.
			Fill(prefab.AddComponent<Shoot>());
			Rigidbody body = prefab.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.mass = 110 * 0.02f / 20;
			prefab.AddComponent<SphereCollider>().radius = 0.25f;
		}
		return prefab;
	}
}
