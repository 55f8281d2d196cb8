/*
 * Keeps an object fixed relative to a named reference object, following that object's movement and
 * its turning about the vertical axis since Start. Each frame starts from the object's initial
 * pose, so the offsets are totals since Start and do not build up. With release_on_shoot set, a
 * hit from a shot drops the link and turns gravity on.
 */
using UnityEngine;

public class ReferenceSystem : MonoBehaviour {
	public	string	reference_system;
	public	bool  release_on_shoot;

	private GameObject ref_system;
	private Vector3 newPos;
	private Quaternion newRot;
	private Vector3 ref_system_ini_pos = Vector3.zero;
	private float ref_system_ini_yaw;
	private Vector3 ref_dif_pos;
	private Quaternion ref_dif_rot;
	private Vector3 ini_pos;
	private Quaternion ini_rot;

	// Use this for initialization
	void Start () {
		ini_pos = transform.position;
		ini_rot = transform.rotation;
		
		// With an empty name, ref_system stays null and Update leaves the object alone.
		if (reference_system != null && reference_system.Length > 0) {
			ref_system = GameObject.Find (reference_system);
			ref_system_ini_pos = ref_system.transform.position;
			ref_system_ini_yaw = ref_system.transform.rotation.eulerAngles.y;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (ref_system != null) {

			// Resetting to the initial pose first keeps the yaw difference from being applied
			// again on top of the previous frame's rotation.
			transform.position = ini_pos;
			transform.rotation = ini_rot;
			
			ref_dif_pos = ref_system.transform.position - ref_system_ini_pos;
			// If the reference moved from (0,0,0) to (3,0,0), the object sits at its initial
			// position plus (3,0,0).
			transform.position = ini_pos + ref_dif_pos;

			// Only the reference object's change of yaw since Start carries over; its pitch and roll are ignored.
			transform.RotateAround(ref_system.transform.position,Vector3.up,ref_system.transform.rotation.eulerAngles.y - ref_system_ini_yaw);

		}
	}

	void OnCollisionEnter(Collision col)
	{
		if (release_on_shoot && col.gameObject.name.StartsWith ("Shoot")) {
			// With ref_system cleared, Update stops moving the object and physics takes over.
			ref_system = null;
			GetComponent<Rigidbody>().useGravity = true;
			// Each further shot hit adds the suffix again, because this branch depends only on
			// release_on_shoot.
			name = name + "- Released";
		}
	}
}
