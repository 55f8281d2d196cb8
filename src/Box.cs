/*
 * Handles what happens when this box hits something. A robot it touches is destroyed with a sound
 * and an explosion effect. The box removes itself when it touches anything whose name starts with
 * "Universe".
 */
using UnityEngine;

public class Box : MonoBehaviour {
	public GameObject robotExplosion;
	public AudioClip s_robot_explosion;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.name.StartsWith("Robot")){
			GameObject.Find ("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_robot_explosion);
			// GameCore is told the robot's name before Destroy, while the robot object still
			// exists.
			GameCore.notify_robot_destroyed(col.gameObject.name);
			Instantiate(robotExplosion, col.gameObject.transform.position, col.gameObject.transform.rotation);
			Destroy(col.gameObject);
		}else if (col.gameObject.name.StartsWith("Universe")){
			Destroy(gameObject);
		}
	}
}
