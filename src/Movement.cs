using UnityEngine;

public class Movement : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Vector3 pos = new Vector3(10,10,100);
		// Moves once to a fixed world point over 10 seconds.
		iTween.MoveTo(gameObject, pos, 10);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
