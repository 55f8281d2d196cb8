/*
 * Handles a projectile's impact: it always spawns a hit effect and removes itself, then reacts by
 * the name prefix of what it struck. A RobotEasy target is destroyed outright with a sound, an
 * explosion and a notification to GameCore. RobotHard, boxes and other props only get a sound
 * through the AudioSource on GameCoreObject.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

	public GameObject shootExplosion;
	public GameObject robotExplosion;

	public AudioClip s_box_hit;
	public AudioClip s_object_hit;
	public AudioClip s_robot_damage;
	public AudioClip s_robot_explosion;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision col)
	{
		Instantiate(shootExplosion, transform.position, transform.rotation);
		// Destroy is deferred to the end of the frame, so the checks below still run after this
		// call.
		Destroy(gameObject);

		// Prefixes are tested in order and only the first match acts; names matching none get only
		// the hit effect.
		if(col.gameObject.name.StartsWith("RobotEasy"))
		{
			GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_robot_explosion);
			GameCore.notify_robot_destroyed(col.gameObject.name);
			// The explosion appears at the projectile's position, not the robot's.
			Instantiate(robotExplosion, transform.position, transform.rotation);
			Destroy(col.gameObject);
		}
		else if(col.gameObject.name.StartsWith("Box"))
		{
			GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_box_hit);
		}
		else if(col.gameObject.name.StartsWith("Falling"))
		{
			GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_object_hit);
		}
		else if(col.gameObject.name.StartsWith("Ball"))
		{
			GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_object_hit);
		}
		else if(col.gameObject.name.StartsWith("Asteroid"))
		{
			GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_object_hit);
		}
		else if(col.gameObject.name.StartsWith("Comet"))
		{
			GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_object_hit);
		}
		else if(col.gameObject.name.StartsWith("RobotHard"))
		{
			GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_robot_damage);
		}
	}
}
