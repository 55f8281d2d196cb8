/*
 * Runs a barrel through two states, Normal and then Burning. A hit from a shot or from another
 * barrel's explosion sets it burning: it spawns a flame and a light as children, renames itself
 * and starts a timer. When the timer passes timeExplode, destroy_barrel plays a sound, spawns an
 * explosion and removes the barrel. A falling wall triggers destroy_barrel at once, whatever the
 * state.
 */
using UnityEngine;

public class FlameBarrel : MonoBehaviour {
	public float timeExplode = 0.0f;
	public GameObject flameEffect;
	public GameObject flameLight;
	public GameObject barrelExplosion;
	public AudioClip s_barrel_explosion;
	
	private BarrelStatus barrel_status;
	/// <summary>
	/// Time.time of the last state change; Update measures the burning time from this value.
	/// </summary>
	private float ts_status_changed;
	
	// Use this for initialization
	void Start () {
		barrel_status = BarrelStatus.Normal;
		ts_status_changed = Time.time;
	}
	
	void destroy_barrel(){
		
		GameObject.Find ("GameCoreObject").GetComponent<AudioSource>().PlayOneShot(s_barrel_explosion);
		Vector3 barrelExplosionPos = new Vector3 (transform.position.x, transform.position.y + 2.0f, transform.position.z);
		Instantiate(barrelExplosion, barrelExplosionPos, this.transform.rotation);
		Destroy(gameObject);
		
	}
	
	// Update is called once per frame
	void Update () {
		// A timeExplode of zero or less turns off the delayed explosion. For example, with
		// timeExplode 3 and ignition at Time.time 10, the barrel explodes on the first frame after
		// 13.
		if (timeExplode>0.0f && barrel_status == BarrelStatus.Burning && (Time.time - ts_status_changed) > timeExplode) {
			destroy_barrel();
		}
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		if ((col.gameObject.name.StartsWith ("Shoot")) 
			|| col.gameObject.name.StartsWith ("BarrelExplosion"))
		{
			// Only the first ignition counts, so later hits while burning neither restart the
			// timer nor add more flames.
			if(barrel_status == BarrelStatus.Normal){
				Vector3 posEffect = new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z);
				GameObject flame =  Instantiate (flameEffect, posEffect, this.transform.rotation) as GameObject;
				// As a child, the flame follows the barrel and is destroyed along with it.
				flame.transform.parent = gameObject.transform;
				
				GameObject lightEffect =  Instantiate (flameLight, posEffect, this.transform.rotation) as GameObject;
				lightEffect.transform.parent = gameObject.transform;
				name = "BurningBarrel";
				barrel_status = BarrelStatus.Burning;
				ts_status_changed = Time.time;
			}
		}
		else if(col.gameObject.name.StartsWith ("FallingWall")){
			destroy_barrel();
		}
	}
}
