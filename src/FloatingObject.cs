/*
 * At start, sets up an iTween path that loops up, down and up again around the start point, so the
 * object bobs by amplitude every time seconds. For example, amplitude 0.3 at y 5 moves between 5.3
 * and 4.7.
 */
using UnityEngine;

public class FloatingObject : MonoBehaviour {

	public float amplitude = 0.3f;				
	public	float time = 2.0f;  			
	
	// Use this for initialization
	void Start () 
	{
		bool orientedToPath = false;
		Vector3[] loopPositions = new Vector3[3];
		loopPositions[0] = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y + amplitude, gameObject.transform.position.z);
		loopPositions[1] = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y - amplitude, gameObject.transform.position.z);
		// Repeating the first point makes the path end where it began, so each loop restarts
		// without a jump.
		loopPositions[2] = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y + amplitude, gameObject.transform.position.z);
		iTween.MoveTo (gameObject,iTween.Hash ("path",loopPositions, "time",time,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop,"orienttopath",orientedToPath));
		
		// Snapping to the top point puts the object where the path begins.
		gameObject.transform.position = loopPositions [0];
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
