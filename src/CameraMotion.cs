/*
 * Orbits the camera around the "Chase" object and fires projectiles on quick clicks. On levels at
 * or below zero, Start sends the camera looping through the Pivot objects with iTween, and
 * LateUpdate only keeps it facing the target. In game, LateUpdate turns mouse drags into yaw and
 * pitch, smooths them, and places the camera distance units behind the target. It also writes the
 * pose into the static cam_position and cam_rotation. The zoom and strafe methods change distance
 * and the target's position, which LateUpdate reads on the next frame.
 */
using UnityEngine;

public class CameraMotion : MonoBehaviour {

	public static Vector3 cam_position;
	public static Quaternion cam_rotation;

	private GameObject target;
	private Vector3 ini_pos;

	public GameObject projectilePrefab;
	public AudioClip s_laser;

	// The distance in the x-z plane to the target
	public static float distance = 10.0f;

	// The closest the camera can zoom in
	public static float distanceMin = 10.0f;
	// The farthest the camera can zoom out
	public static float distanceMax = 100.0f;
	/// <summary>
	/// When false, LateUpdate skips mouse input but still positions the camera.
	/// </summary>
	public bool enabled = true;
    float xSpeed = 100F;
    float ySpeed = 200F;

    /// <summary>
    /// Pitch limits in degrees, applied to y after each smoothing step.
    /// </summary>
    float yMinLimit = 10;
    float yMaxLimit = 45;

    float smoothTime = 0.1f;

	float x;
	float y;
	
	float xSmooth;
	float ySmooth;
	float xVelocity = 0f;
	float yVelocity = 0f;

	float ts_touch;
	/// <summary>
	/// On the first in-game frame smoothTime is set to 0, so the smoothed angles jump to x and y
	/// instead of easing from zero.
	/// </summary>
	bool first_frame = true;
	Vector3 posSmooth = Vector3.zero;

	/// <summary>
	/// Vector3.zero means no drag is in progress; the first held frame records the press and skips
	/// rotation.
	/// </summary>
	Vector3 dragStart = Vector3.zero;

	float time_shoot = 0.15f;
	
	void Start ()
	{
		ini_pos = transform.position;

		if(GameCore.current_level<=0){

			Vector3[] arr_path;
			string list = string.Empty;
			float time_iTween = 80;
			bool orienttopath = false;

			// Level -1 runs the same path more slowly (120 s instead of 80) and turns the camera
			// along it.
			if(GameCore.current_level == -1){
				list = "Pivot01,Pivot02,Pivot03,Pivot04";
				time_iTween = 120;
				orienttopath = true;
			}
			else if(GameCore.current_level == 0){
				list = "Pivot01,Pivot02,Pivot03,Pivot04";
			}

			if(list != null){
				string[] path_entries = list.Split(',');
				// One extra slot repeats the first point to close the loop, e.g. 4 pivots give 5
				// points with arr_path[4] = arr_path[0]. A pivot that is not found leaves
				// Vector3.zero in its slot.
				arr_path = new Vector3[path_entries.Length+1];
				for (int id=0; id<path_entries.Length; id++)
				{
					GameObject found = GameObject.Find(path_entries[id]);
					if (found != null)
					{
						arr_path[id] = found.transform.position;
					}
				}

				if (arr_path.Length >= 2){
					arr_path[path_entries.Length] = arr_path[0];
					gameObject.transform.position = arr_path[0];	
				}
				iTween.MoveTo(gameObject, iTween.Hash("path",arr_path, "time",time_iTween, "easetype",iTween.EaseType.linear, "looptype",iTween.LoopType.loop, "orienttopath",orienttopath));
			}
		}
		
		// Initial yaw comes from eulerAngles.y and pitch from eulerAngles.x.
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		target = GameObject.Find("Chase");
		
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}


	void shoot(){

		if(!GameCore.can_shoot()) return;

		GetComponent<AudioSource>().PlayOneShot(s_laser);

		// The projectile spawns 2 units along the ray through the cursor and is pushed along that
		// ray with a force of 110.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float offset = 2.00f;
		GameObject projectile = (GameObject)Instantiate(projectilePrefab, gameObject.transform.position + offset*ray.direction, gameObject.transform.rotation);

		projectile.GetComponent<Rigidbody>().AddForce(ray.direction * 110);

		GameCore.notify_shoot();

		GameCore.debug("Position: (" + cam_position.x + " , " + cam_position.y + " , " + cam_position.z + ")\n");
		GameCore.debug("Rotation: (" + cam_rotation.x + " , " + cam_rotation.y + " , " + cam_rotation.z + " , " + cam_rotation.w + ")\n");

	}

	/// <summary>
	/// Zoom moves in steps of 5 clamped to the range; e.g. distance 12 becomes 7, then is clamped
	/// to 10.
	/// </summary>
	public void zoom_in(){
		distance-= 5f;
		if(distance < distanceMin)
			distance = distanceMin;
	}
	public void zoom_out(){
		distance += 5f;
		if(distance > distanceMax)
			distance = distanceMax;
	}
	public bool can_zoom_in(){
		return distance > distanceMin;
	}
	public bool can_zoom_out(){
		return distance < distanceMax;
	}

	private Vector3 GetWorldPosAtViewportPoint(float vx, float vy){
		Vector3 vp = new Vector3(vx, vy, 0f);
		Ray ray = GetComponent<Camera>().ViewportPointToRay(vp);
		// Horizontal plane through the origin; the result is where the viewport ray meets y = 0.
		Plane xy = new Plane(Vector3.up, Vector3.zero);

		float distance;
		xy.Raycast(ray, out distance);
		Debug.Log("distance to ground:" + distance);
		return ray.GetPoint(distance);
	}

	/// <summary>
	/// Restarts drag detection and moves the press time to zero, so a release no longer falls
	/// within time_shoot of it.
	/// </summary>
	public void cancel_last_click(){
		dragStart = Vector3.zero;
		ts_touch = 0.0f;
	}

	public void strafe_right(){
		Vector3 strafe_pos = target.transform.position + 5.0f*target.transform.right;
		// A move of 5 units over 1 s happens only if the destination stays within distanceMax of
		// the camera's start position.
		if(Vector3.Distance(strafe_pos, ini_pos) <= distanceMax){
			iTween.MoveTo(target, strafe_pos, 1.0f);
		}
	}
	public void strafe_left(){
		Vector3 strafe_pos = target.transform.position - 5.0f*target.transform.right;
		if(Vector3.Distance(strafe_pos, ini_pos) <= distanceMax){
			iTween.MoveTo(target, strafe_pos, 1.0f);
		}
	}
	public void strafe_forward(){
		Vector3 f = target.transform.forward;
		// Flattening keeps the move horizontal. f is not renormalized, so at 45° pitch the step is
		// about 3.5 units instead of 5.
		f.y = 0.0f;
		Vector3 strafe_pos = target.transform.position + 5.0f*f;
		if(Vector3.Distance(strafe_pos, ini_pos) <= distanceMax){
			iTween.MoveTo(target, strafe_pos, 1.0f);
		}
	}
	public void strafe_backward(){
		Vector3 f = target.transform.forward;
		f.y = 0.0f;
		Vector3 strafe_pos = target.transform.position - 5.0f*f;
		if(Vector3.Distance(strafe_pos, ini_pos) <= distanceMax){
			iTween.MoveTo(target, strafe_pos, 1.0f);
		}
	}

	void LateUpdate ()
	{

		if(GameCore.current_level<=0 && target){

			transform.LookAt(target.transform);

		}
		else if(GameCore.is_ingame() && target){



			if(first_frame){
				first_frame = false;
				smoothTime = 0.0f;
			}

			// Input
			if(enabled){

				if(Input.GetMouseButtonDown(0)){
					ts_touch = Time.time;
				}

				if(Input.GetMouseButtonUp(0) && Time.time-ts_touch<=time_shoot){
					shoot();
				}

				if(Input.GetMouseButton(0)){
					
					if(dragStart == Vector3.zero){
						dragStart = Input.mousePosition;
					}
					else{
						// Scaling gives 4 degrees per axis unit horizontally and 2 vertically,
						// each capped at ±10 per frame.
						float mouse_x = Input.GetAxis("Mouse X") * xSpeed * 0.04f;
						float mouse_y = Input.GetAxis("Mouse Y") * ySpeed * 0.01f;
						if(mouse_x > 10.0f)
							mouse_x = 10.0f;
						if(mouse_y > 10.0f)
							mouse_y = 10.0f;
						if(mouse_x < -10.0f)
							mouse_x = -10.0f;
						if(mouse_y < -10.0f)
							mouse_y = -10.0f;
					x += mouse_x;
					y -= mouse_y;
					}

				}
				else{
					dragStart = Vector3.zero;
				}
			}

			// Smoothing runs before y is clamped, so the clamp takes effect on the next frame.
			xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
			ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);
			
			if(y < yMinLimit)
				y = yMinLimit;
			if(y > yMaxLimit)
				y = yMaxLimit;

			Quaternion rotation = Quaternion.Euler(ySmooth, xSmooth, 0);

			posSmooth = target.transform.position;

			cam_rotation = rotation;
			// For example, with identity rotation, distance 10 and the target at the origin, the
			// camera sits at (0, 0, -10).
			cam_position = rotation * new Vector3(0.0f, 0.0f, -distance) + posSmooth;

				transform.rotation = cam_rotation;
				transform.position = cam_position;	
				smoothTime = 0.1f;
			
			// The target shares the camera's rotation, so the strafe directions follow the view.
			target.transform.rotation = rotation;

		}
	}
	
	/// <summary>
	/// Wraps the angle by at most one turn, then clamps it to [min, max].
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp (angle, min, max);
	}
}
