using UnityEngine;

public class GUIScreens : MonoBehaviour {

	/// <summary>
	/// One value per screen state; each Confirm entry guards the single action named beside it.
	/// </summary>
	public enum screen{
		Logo, // To be displayed once in the beginning of the game
		Menu,
		Level_selection,
		Ingame,
		Paused,
		Confirm_restart, // To restart the current level
		Confirm_menu, // To go back to the menu
		Confirm_quit, // To quit the game
		Credits,
		Loading,
		Completed,
		Failed,
		Tip,
		Confirm_atomic,
		Cinematic,
		Stars,
		Debug_screen
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
