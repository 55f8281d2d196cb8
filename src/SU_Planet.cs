using UnityEngine;

public class SU_Planet : MonoBehaviour 
{
    //Rotation of the planet per second
    public Vector3 planetRotation;
    
    /// <summary>
    /// Cached so the transform is not looked up every frame.
    /// </summary>
    private Transform _cacheTransform;
    
    // Use this for initialization
    private void Start () 
    {
        _cacheTransform = this.transform;
    }
	
	// Update is called once per frame
	private void Update () 
    {
        if(_cacheTransform != null)
		    _cacheTransform.Rotate(planetRotation*Time.deltaTime);
	}
}
