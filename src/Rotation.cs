/*
 * Spins the object about its local x, y and z axes at a set number of degrees per second for each
 * axis. Each frame applies the x, y and z rotations in that order, and an axis with speed zero is
 * skipped.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	public float rotationSpeed_X;
	public float rotationSpeed_Y;
	public float rotationSpeed_Z;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if(rotationSpeed_X != 0.0f){
			transform.Rotate(Vector3.right, rotationSpeed_X * Time.deltaTime);
		}
		
		if(rotationSpeed_Y != 0.0f){
			transform.Rotate(Vector3.up, rotationSpeed_Y * Time.deltaTime);
		}
		
		if(rotationSpeed_Z != 0.0f){
			transform.Rotate(Vector3.forward, rotationSpeed_Z * Time.deltaTime);
		}
	}
}
