using UnityEngine;

public class Comet : MonoBehaviour {
	public GameObject pivot;	
	public float	  speed;        

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits the pivot around the world vertical axis at a speed in degrees per second.
		transform.RotateAround(pivot.transform.position,Vector3.up,speed * Time.deltaTime);
	}
}
