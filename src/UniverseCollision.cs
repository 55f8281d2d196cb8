using UnityEngine;

public class UniverseCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		// Anything that touches the edge is removed, whatever its type.
		Destroy(col.gameObject);
	}
}
