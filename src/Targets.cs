using UnityEngine;

public class Targets : MonoBehaviour
{
	
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}

		public enum version
		{
				/// <summary>
				/// The version enum has a single value, paid.
				/// </summary>
				paid,
		}
}
