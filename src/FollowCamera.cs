using UnityEngine;

public class FollowCamera : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	
		// When no target is assigned, the object named "Main Camera" is used instead.
		if (!target) {
			target = GameObject.Find ("Main Camera").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = target.transform.position;
	}
}
