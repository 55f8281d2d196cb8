/*
 * Moves a robot along a looping path through named scene objects, optionally carried and turned by
 * a reference object, and destroys it after burning or on certain hits. Start builds the path and
 * starts an iTween move on a spawned dummy. Update then copies the dummy's pose onto the robot
 * each frame and adds the reference object's shift and yaw since Start. Status goes from Normal to
 * Burning to Destroyed, and destroy_robot runs its effects once.
 */
using UnityEngine;

public class RobotSmoothMotion : MonoBehaviour {

	/// <summary>
	/// Comma-separated names of scene objects, each looked up with GameObject.Find in Start, so
	/// spaces after commas become part of a name.
	/// </summary>
	public string path = string.Empty;
	public bool oriented = true;
	public GameObject robotExplosion;
	public GameObject robotFire;
	/// <summary>
	/// Seconds a robot stays Burning before Update destroys it.
	/// </summary>
	public float timeExplode = 3.0f;
	public AudioClip s_robot_explosion;

	/// <summary>
	/// Prefab spawned as the object iTween really moves; the robot follows it instead of being
	/// tweened itself.
	/// </summary>
	public GameObject dummy;

	public string reference_system;
	private Vector3 ref_system_ini_pos = Vector3.zero;
	private float ref_system_ini_yaw;
	private Vector3 ini_pos;
	private Quaternion ini_rot;

	private Vector3 newPos;
	private Quaternion newRot; 
	private Vector3 ref_dif_pos;
	private Quaternion ref_dif_rot;


	/// <summary>
	/// Duration iTween uses for one full lap of the closed path.
	/// </summary>
	public float time = 1.0f;
	
	private string[] pivot_ids;
	private Vector3[] positions;
	
	private GameObject itween_dummy;
	private GameObject ref_system;

	private RobotStatus robot_status;
	private float ts_status_changed;
	
	// Use this for initialization
	void Start () {
		robot_status = RobotStatus.Normal;
		ts_status_changed = Time.time;
		ini_pos = transform.position;
		ini_rot = transform.rotation;

		if(path != null && path.Length > 0)
		{
			pivot_ids = path.Split(',');
			// One extra slot holds a copy of the first point so the path closes; "A,B,C" gives
			// A,B,C,A.
			positions = new Vector3[pivot_ids.Length+1];
			
			for(int i=0; i<pivot_ids.Length; ++i)
			{
				GameObject pivot_obj = GameObject.Find(pivot_ids[i]);

				if(pivot_obj)
				{
					positions[i] = pivot_obj.transform.position;
				}
				else
				{
					// A missing pivot leaves its slot at Vector3.zero, so the path still passes
					// through the world origin.
					Debug.LogError("No existe el elemento "+pivot_ids[i]+" asignado a la ruta del robot "+gameObject.name);
				}
			}

			if(positions.Length >= 2)
			{
				positions[pivot_ids.Length] = positions[0];
				gameObject.transform.position = positions[0];
			}

			// The dummy starts at the robot's pose, which was just moved to the first path point.
			itween_dummy = Instantiate(dummy, transform.position, transform.rotation) as GameObject;
			
			iTween.MoveTo(itween_dummy,
			              iTween.Hash("path", positions,
			              			"time",time,
			              			"easetype",iTween.EaseType.linear,
			              			"looptype",iTween.LoopType.loop, 
			            			"orienttopath",oriented));
		}

		if(reference_system != null && reference_system.Length > 0)
		{
			ref_system = GameObject.Find(reference_system);
			if(!ref_system)
			{
				Debug.LogError("No existe el sistema de referencia "+reference_system+" asignado al robot "+gameObject.name);
			}
			else
			{
				ref_system_ini_pos = ref_system.transform.position;
				ref_system_ini_yaw = ref_system.transform.rotation.eulerAngles.y;
			}
		}
	}


	// Update is called once per frame
	void Update () {
		if(ref_system != null)
		{
			// Offset of the reference object since Start; it stays zero when there is none.
			ref_dif_pos = ref_system.transform.position - ref_system_ini_pos;
		}

		if(itween_dummy != null)
		{
			transform.position = itween_dummy.transform.position + ref_dif_pos;
			transform.rotation = itween_dummy.transform.rotation;
		}
		else if(ref_system != null)
		{
			// Without a path the robot holds its start pose, shifted by the reference offset.
			transform.position = ini_pos + ref_dif_pos;
			transform.rotation = ini_rot;
		}

		if(ref_system != null)
		{
			// Uses the frame's change of yaw since Start, which is safe only because position and
			// rotation were reset from the dummy or the start pose just above.
			transform.RotateAround(ref_system.transform.position, Vector3.up, ref_system.transform.rotation.eulerAngles.y - ref_system_ini_yaw);            
		}

		// Example: a barrel hit at Time.time 10 with timeExplode 3 explodes on the first frame
		// after 13.
		if((robot_status == RobotStatus.Burning) && ((Time.time - ts_status_changed) > timeExplode))
		{
			destroy_robot();
		}
	}

	void destroy_robot()
	{
		// Destroy only takes effect at the end of the frame, so a second hit in the same frame
		// could call this again; the guard keeps the sound, notification and explosion to one.
		if(robot_status == RobotStatus.Destroyed)
			return;
		robot_status = RobotStatus.Destroyed;
		if(itween_dummy != null)
			Destroy(itween_dummy);
		GameObject.Find("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_robot_explosion);
		GameCore.notify_robot_destroyed(this.name);
		Instantiate(robotExplosion, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.name.StartsWith("BurningBarrel"))
		{
			if(robot_status == RobotStatus.Normal)
			{
				// Only a Normal robot catches fire, so further barrel hits don't restart the
				// timer; the fire is parented so it moves with the robot.
				GameObject new_fire = Instantiate(robotFire, transform.position, transform.rotation) as GameObject;

				robot_status = RobotStatus.Burning;
				ts_status_changed = Time.time;
				new_fire.transform.parent = gameObject.transform;
			}
		}
		else if(col.gameObject.name.StartsWith("BarrelExplosion"))
		{
			destroy_robot();
		}
		else if(col.gameObject.name.StartsWith("Falling"))
		{
			destroy_robot();
		}
		else if(col.gameObject.name.StartsWith("Ball"))
		{
			destroy_robot();
		}
		else if(col.gameObject.name.StartsWith("Asteroid"))
		{
			destroy_robot();
		}
	}
}
