// Replacement for the iTween plugin, written from the game's calls alone: moves an object along
// straight legs at constant speed, stepped each frame by Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { loop }

	Vector3[] points;
	float time, elapsed, length;
	bool loop, orient, running;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// From where the object is to the position, in that many seconds, then stops.
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Begin(target, new Vector3[] { target.transform.position, position }, time, false, false);
	}

	// "path" is walked in "time" seconds; "looptype" loop starts again from the first point.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Begin(target, (Vector3[])args["path"], Convert.ToSingle(args["time"]), args["looptype"] is LoopType, args["orienttopath"] is bool orient && orient);
	}

	static void Begin(GameObject target, Vector3[] path, float time, bool loop, bool orient)
	{
		iTween tween = target.GetComponent<iTween>();
		if (!tween)
			tween = target.AddComponent<iTween>();
		tween.points = path;
		tween.time = time;
		tween.loop = loop;
		tween.orient = orient;
		tween.elapsed = 0;
		tween.running = true;
		tween.length = 0;
		for (int i = 1; i < path.Length; i++)
			tween.length += Vector3.Distance(path[i - 1], path[i]);
	}

	void Update()
	{
		if (!running)
			return;
		elapsed += Time.deltaTime;
		if (elapsed >= time) {
			if (loop)
				elapsed %= time;
			else {
				elapsed = time;
				running = false;
			}
		}
		float along = length * elapsed / time;
		for (int i = 1; i < points.Length; i++) {
			Vector3 leg = points[i] - points[i - 1];
			if (along <= leg.magnitude || i == points.Length - 1) {
				transform.position = points[i - 1] + leg * (leg.magnitude > 0 ? Math.Min(along / leg.magnitude, 1) : 1);
				if (orient && leg.magnitude > 0)
					transform.rotation = Quaternion.LookRotation(leg);
				return;
			}
			along -= leg.magnitude;
		}
	}
}
