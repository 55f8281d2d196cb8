/*
 * When an object whose name starts with "Shoot" hits this object, its child markers Crosshair01
 * and Crosshair02 are destroyed.
 */
using UnityEngine;

public class Crosshairs : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.name.StartsWith("Shoot")){
			Transform cross_hair_child1 = this.transform.Find("Crosshair01");
			// Find returns null once a child is gone, so a later hit skips Destroy for that child.
			if(cross_hair_child1 != null){
				Destroy(cross_hair_child1.gameObject);
			}
			Transform cross_hair_child2 = this.transform.Find("Crosshair02");
			if(cross_hair_child2 != null){
				Destroy(cross_hair_child2.gameObject);
			}
		}
	}
}
