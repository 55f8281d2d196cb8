using UnityEngine;

public class Portal : MonoBehaviour {
	/// <summary>
	/// The destination that PortalListener sends objects to; when it is null, the portal does
	/// nothing.
	/// </summary>
	public GameObject exit;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
