// Stand-in for the Unity engine, not the engine: bodies that move by their velocity, sphere
// colliders that report when they start to overlap (nothing bounces), and the camera's rays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool freezeRotation;

		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		internal Collision(GameObject other) { gameObject = other; }
	}

	internal static class Physics
	{
		internal static readonly HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

		internal static void Step(float dt)
		{
			List<SphereCollider> colliders = new List<SphereCollider>();
			foreach (GameObject g in Scene.objects.ToArray()) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body) {
					if (body.useGravity)
						body.velocity.y -= 9.81f * dt;
					g.transform.position += body.velocity * dt;
				}
				SphereCollider c = g.GetComponent<SphereCollider>();
				if (c)
					colliders.Add(c);
			}
			List<(SphereCollider, SphereCollider)> started = new List<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					var pair = (colliders[i], colliders[j]);
					if (Vector3.Distance(pair.Item1.transform.position, pair.Item2.transform.position) < pair.Item1.radius + pair.Item2.radius) {
						if (contacts.Add(pair))
							started.Add(pair);
					} else {
						contacts.Remove(pair);
					}
				}
			foreach (var (a, b) in started) {
				Report(a.gameObject, b.gameObject);
				Report(b.gameObject, a.gameObject);
			}
		}

		static void Report(GameObject to, GameObject other)
		{
			foreach (Component c in to.components.ToArray())
				if (c is MonoBehaviour b)
					b.Call("OnCollisionEnter", new Collision(other));
		}
	}

	// A perspective camera with a 60 degree vertical field of view.
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera camera = g.GetComponent<Camera>();
					if (camera)
						return camera;
				}
				return null;
			}
		}

		// Pixels from the bottom left, as Input.mousePosition.
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)); }

		public Ray ViewportPointToRay(Vector3 position)
		{
			float tan = (float)System.Math.Tan(30 * Mathf.Deg2Rad);
			Vector3 d = new Vector3((2 * position.x - 1) * tan * Screen.width / Screen.height, (2 * position.y - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		// Pixels from the bottom left; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tan = (float)System.Math.Tan(30 * Mathf.Deg2Rad);
			return new Vector3((p.x / p.z / tan * Screen.height / Screen.width + 1) / 2 * Screen.width, (p.y / p.z / tan + 1) / 2 * Screen.height, p.z);
		}
	}
}
