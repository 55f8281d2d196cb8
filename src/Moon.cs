using UnityEngine;

public class Moon : MonoBehaviour {
	public GameObject planet;
	public float	  speed;        

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits the planet around the world vertical axis, in degrees per second.
		transform.RotateAround(planet.transform.position,Vector3.up,speed * Time.deltaTime);
	}
}
