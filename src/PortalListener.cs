/*
 * Moves its object through portals. Each frame it checks every object tagged Portal, found once at
 * Start, and on coming within 2 units of one teleports to that portal's exit. Its velocity is
 * turned by the exit's rotation. It remembers the exit's name, so it is not sent back until it has
 * left every portal.
 */
using UnityEngine;

public class PortalListener : MonoBehaviour {
	private GameObject[] portals;
	/// <summary>
	/// "none" marks that no exit is being blocked. Because the check uses StartsWith, a portal
	/// whose name begins with the stored exit name is also skipped.
	/// </summary>
	private string exit_portal = "none";

	// Use this for initialization
	void Start () {
		// Portals created after Start are not in this array.
		portals = GameObject.FindGameObjectsWithTag ("Portal");
	}
	
	// Update is called once per frame
	void Update () {
		
		bool inPortal = false;
		
		for (int i=0; i<portals.Length; i++) {
			if (Vector3.Distance(gameObject.transform.position, portals[i].transform.position) < 2){
								
				inPortal = true;
				
				if(!portals[i].name.StartsWith(exit_portal)){
					
					Portal portal = portals[i].GetComponent<Portal>();

					if(portal.exit != null){
						
						gameObject.transform.position = portal.exit.transform.position;

						Vector3 speed = gameObject.GetComponent<Rigidbody>().velocity;
						Vector3 exit_angles = portal.exit.transform.rotation.eulerAngles;
						
						// The velocity is rotated by the exit's absolute rotation, not by its
						// rotation relative to the entry portal. An exit yaw of 90 turns a
						// velocity of (0,0,5) into (5,0,0).
						gameObject.GetComponent<Rigidbody>().velocity = Quaternion.Euler(exit_angles.x,exit_angles.y,exit_angles.z) * speed; 
						
						exit_portal = portal.exit.name;
						// The break limits the object to one teleport per frame.
						break;
					}
				}
			}
		}
		
		// Being away from every portal clears the blocked exit, so the same portals work again
		// next time.
		if(!inPortal){
			exit_portal = "none";			
		}
	}
}
