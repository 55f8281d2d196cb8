/*
 * Moves an object around a closed loop through scene objects named in path, separated by commas.
 * Their positions are collected once at Start, the first is repeated at the end, and iTween loops
 * linearly over the path every time seconds. For example, "A,B,C" gives the points A, B, C, A.
 */
using UnityEngine;

public class PlatformMotion1 : MonoBehaviour {

	private string[] pivot_ids;
	private Vector3[] positions;

	public float timeExplode = 3.0f;
	public	float time = 1.0f;  			
	public	string path = string.Empty;
	public	bool  oriented = true;  

	// Use this for initialization
	void Start () 
	{
		// An empty path starts no motion and leaves the object where it is.
		if (path != null && path.Length > 0) 
		{
			pivot_ids = path.Split(',');
			// One extra slot holds the repeated first point that closes the loop.
			positions = new Vector3 [pivot_ids.Length + 1];
			for (int i = 0; i < pivot_ids.Length; i++) 
			{
				// Names are used exactly as split, so a space after a comma becomes part of the
				// name that Find looks for.
				positions [i] = GameObject.Find (pivot_ids [i]).transform.position;
			}
			if (positions.Length >= 2) 
			{
				positions[pivot_ids.Length] = positions[0];
				gameObject.transform.position = positions[0];
			}
			iTween.MoveTo (gameObject,iTween.Hash ("path",positions, "time",time,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop,"orienttopath",oriented));
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
