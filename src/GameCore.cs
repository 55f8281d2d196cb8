/*
 * Runs the game's screen flow, level loading, progress saving and win or loss checks from one
 * MonoBehaviour that is created anew in every loaded scene, so the state that must outlive a scene
 * change (current level, screen, shots, stars, timers) is held in static fields. load_level
 * records the target level, resets the per-level timers and loads the scene named "level" plus its
 * number. The new scene's Start then picks the backdrop and first screen from current_level and,
 * on first run, reads star progress and the laser timestamp from PlayerPrefs. OnGUI draws
 * whichever screen screen_id names and changes screen_id, Time.timeScale or the level when buttons
 * are pressed, while Update polls the robot count during play and moves to the Completed or Failed
 * screen. Wins are written back with saveGame, and update_last_unlocked_level turns the stars into
 * the highest selectable level.
 */
using System;
using System.Text;

using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;


public class GameCore : MonoBehaviour {
	
    /// <summary>
    /// Backdrop prefabs; Start instantiates one of them, chosen by which block of 20 levels
    /// current_level falls in.
    /// </summary>
    public GameObject space_scene_1;
	public GameObject space_scene_2;
	public GameObject space_scene_3;
	public GameObject space_scene_4;
	public GameObject space_scene_5;
	public GameObject space_scene_6;
	
	/// <summary>
	/// Menu music is started from OnGUI whenever current_level is 0 or below and the AudioSource is
	/// idle; the other clips are played as one-shot effects.
	/// </summary>
	public AudioClip music_menu;
	public AudioClip sound_press;
	public AudioClip sound_forbidden;
	public AudioClip sound_completed;
	public AudioClip sound_hint;
	public AudioClip sound_atomic;
	
	public Texture2D icon_robot;
	public Texture2D icon_shoots;
	public Texture2D icon_explosion;
	public Texture2D icon_explosion_disabled;
	public Texture2D icon_reload;
	public Texture2D icon_sound_on;
	public Texture2D icon_sound_off;
	
	public Texture2D icon_play;
	public Texture2D icon_pause;
	public Texture2D icon_zoom_in;
	public Texture2D icon_zoom_out;
	public Texture2D icon_zoom_in_disabled;
	public Texture2D icon_zoom_out_disabled;
	public Texture2D icon_ok;
	public Texture2D icon_cancel;
	public Texture2D icon_menu;
	public Texture2D icon_star_on;
	public Texture2D icon_star_off;
	public Texture2D icon_lock;
	public Texture2D icon_forward;
	public Texture2D icon_backward;
	public Texture2D icon_up;
	public Texture2D icon_down;
	public Texture2D icon_help;
	public Texture2D icon_debug;
	
	public Texture2D black_background;
	public Texture2D white_background;
	public Texture2D level_background;
	public Texture2D level_background_locked;
	public Texture2D active_level_background;
	public Texture2D dorlano_logo;
	
	public Material skybox1;
	
	/// <summary>
	/// guiSkin is the skin for the screens; defaultSkin is swapped in only while the debug screen
	/// draws its text buttons.
	/// </summary>
	public GUISkin guiSkin;
	public GUISkin defaultSkin;
	/// <summary>
	/// Prefab spawned at each robot's position by atomic_shoot.
	/// </summary>
	public GameObject atomic_effect;
		
	static string version = "1.3";
	
	/// <summary>
	/// -999 means no level loaded yet, -1 the ending cinematic, 0 the menu scene and
	/// 1..total_levels a playable level; static so it survives scene loads.
	/// </summary>
	public static int current_level = -999;
	/// <summary>
	/// Last positive level passed to load_level; the level selector highlights that tile.
	/// </summary>
	private static int last_current_level = -999;
	
	/// <summary>
	/// First level number of the visible selector page, stepped by 10 (1, 11, 21, ...).
	/// </summary>
	private static int current_selection_level = 1;
	
	private static int total_levels = 100;
	
	/// <summary>
	/// Highest level the player may select; update_last_unlocked_level keeps it between 1 and
	/// total_levels.
	/// </summary>
	private static int last_unlocked_level = 1;
	private int icon_size;
	private bool small_screen;
	private int cursorx;
	private int cursory;
	private int level_aux;
	private int stars_aux;
	private int size_aux;
		
	/// <summary>
	/// Decremented by notify_shoot; Update treats 0 as the end of the level and compares the
	/// leftover count with stars_3 and stars_2.
	/// </summary>
	public static int shoots_remaining = 12;
	
	/// <summary>
	/// Refreshed from the count of objects tagged Robot, in Start and every half second in Update.
	/// </summary>
	private static int robots_remaining = 1;
	
	/// <summary>
	/// Text shown in the Tip screen box, which opens on the OnGUI pass after show_tip becomes true
	/// during play.
	/// </summary>
	public static string current_tip = String.Empty;
	private static string debug_info = String.Empty;
	/// <summary>
	/// Digits appended by the four corner buttons of the credits screen and compared by
	/// check_secret_code; cleared each time Credits is opened from the menu.
	/// </summary>
	private static string secret_code = String.Empty;
	
	private GameObject cam;
	private CameraMotion cam_motion;
	
	private Rect rect_aux;
	
	private bool hide_gui = false;
	
	public static bool debug_mode = false;
	
	private static bool show_logo = false;
	private static float ts_logo = 0f;

	/// <summary>
	/// Time.time when load_level ran; the cinematic times its captions from it.
	/// </summary>
	private static float ts_level = 0f;
	/// <summary>
	/// Star total needed for a gated level, computed in select_level and shown on the Stars screen.
	/// </summary>
	private static int required_stars = 0;
	
	/// <summary>
	/// Screen drawn by OnGUI; screen_id_previous remembers where to return when the debug screen
	/// closes.
	/// </summary>
	private static GUIScreens.screen screen_id = GUIScreens.screen.Menu;
	private static GUIScreens.screen screen_id_previous = GUIScreens.screen.Menu;
	/// <summary>
	/// Time.time when Update first saw no robots or no shots left; 0 means not yet, and the result
	/// is decided 2 seconds after it is set.
	/// </summary>
	private static float ts_finished = 0;
	private static float target_checked_ts = 0f;
	
	/// <summary>
	/// False from load_level until the new scene's Start runs, so Update skips end-of-level checks
	/// in between.
	/// </summary>
	private static bool level_started = false;
	
	public static bool show_tip = false;
	
	/// <summary>
	/// Counts load_level calls; set back to 0 only on the very first load.
	/// </summary>
	private static int loaded_levels = 0;
		
	/// <summary>
	/// Shorthand for the localized form of a UI string.
	/// </summary>
	private static string _t(string text){
		return Localizer.t(text);
	}
		
	/// <summary>
	/// Shot counts that must be left when the level ends to earn 3 and 2 stars; a win below stars_2
	/// gives 1 star.
	/// </summary>
	public static int stars_3 = 0;
	public static int stars_2 = 0;
	
	/// <summary>
	/// Stars earned by the most recent win, drawn on the Completed screen.
	/// </summary>
	public static int completed_stars = 0;
	
	/// <summary>
	/// When true, returning to the menu scene opens the level selector instead of the main menu.
	/// </summary>
	private static bool show_level_selector = false;
	/// <summary>
	/// Moment the laser was last fired, stored as DateTime.ToBinary(); 0 means never, which makes
	/// the laser available.
	/// </summary>
	static long ts_atomic = 0;

	/// <summary>
	/// Time.time of the last robot count in Update; load_level sets it to 0 so the first check on a
	/// new level happens at once.
	/// </summary>
	private static float ts_check_robots = 0;
		
	/// <summary>
	/// Object named Chase, found in OnEnable on playable levels, together with its position at that
	/// moment.
	/// </summary>
	private static GameObject chase;
	private static Vector3 chase_ini_pos;
	
	private static bool ads_inited = false;
	/// <summary>
	/// Time.time of the last interstitial request; load_level asks for another only once at least
	/// 60 seconds have passed.
	/// </summary>
	private static float ts_last_ad = 0;
	
	/// <summary>
	/// Runs in every freshly loaded scene: sets audio, backdrop and lighting, picks the first
	/// screen from current_level, reads saved progress once, and counts robots before marking the
	/// level as started.
	/// </summary>
	private void Start () {
		
		AudioListener.volume = 1;
	
		total_levels = 100;
			
		// On first run, inits ads.
		if(!ads_inited){
			// ads_inited is static, so the ad manager is initialised once per process, not once
			// per scene.
			SA_Singleton<UM_AdManager>.instance.Init();
			
			ads_inited = true;
		}
		
		//choose space scene
		if(current_level < 20) {
			// Levels below 20 (and the menu, -1 and -999) get the first backdrop, 20-39 the
			// second, and so on; level 100 and anything higher get the sixth.
			Instantiate(space_scene_1, transform.position, transform.rotation);
		} else if(current_level < 40) {
			Instantiate(space_scene_2, transform.position, transform.rotation);
		} else if(current_level < 60) {
			Instantiate(space_scene_3, transform.position, transform.rotation);
		} else if(current_level < 80) {
			Instantiate(space_scene_4, transform.position, transform.rotation);
		} else if(current_level < 100) {
			Instantiate(space_scene_5, transform.position, transform.rotation);
		} else {
			Instantiate(space_scene_6, transform.position, transform.rotation);
		}
	
		// Eliminates the joystick if this is not a gameplay level.
		if(!is_level_playable()){
			// Outside levels 1..total_levels the on-screen joystick object is removed from the
			// scene.
			Destroy(GameObject.Find("EasyJoystick"));
		}
		
		RenderSettings.ambientLight = new Color(1f, 1f, 1f, 1f);
		RenderSettings.skybox = skybox1;
		
		// current_level is -999 only before any load; this first scene then loads level0 at once,
		// and the GameCore in that scene runs Start again with current_level 0.
		if(current_level == -999) {
			loaded_levels = 0;
			load_level(0);
		} else if(current_level == -1){
			screen_id = GUIScreens.screen.Cinematic;
		} else if(current_level == 0) {
			// In the menu scene the selector takes precedence over the logo, and the main menu is
			// the fallback.
			if(show_level_selector){
				screen_id = GUIScreens.screen.Level_selection;
			} else if(show_logo) {
				screen_id = GUIScreens.screen.Logo;
				ts_logo = Time.time;
			} else {
				screen_id = GUIScreens.screen.Menu;
			}
		} else{
			screen_id = GUIScreens.screen.Ingame;
		}
		
		// Every scene needs an object named Main Camera with a CameraMotion component, since
		// OnGUI's button handlers call cam_motion.
		cam = GameObject.Find("Main Camera");
		cam_motion = cam.GetComponent<CameraMotion>();
		
		// Loads level progress.
		if(level_stars == null) {
			// level_stars is static and null only at launch or after a debug reset, so progress is
			// read from PlayerPrefs once and then kept in memory across scenes.
			level_stars = new int[total_levels];
			
			for(int i=0; i<total_levels; i++) {
				level_stars[i] = 0;
			}
			
			if(PlayerPrefs.GetString("level_stars") != null) {
				// Saved as comma-separated star counts, index 0 being level 1; an entry that is
				// not a number becomes 0.
				string[] aux = PlayerPrefs.GetString("level_stars").Split(',');
				
				for(int i=0; i<aux.Length; i++) {
					try {
						level_stars[i] = int.Parse(aux[i]);
					} catch(FormatException) {
						level_stars[i] = 0;
					}
					
					// A starred level unlocks the one after it; for example stars at index 4
					// (level 5) make level 6 selectable.
					if(level_stars[i] > 0)
						last_unlocked_level = i + 2;
				}
			}
			
			if(PlayerPrefs.GetString("ts_atomic") != null) {
				try {
					// A stored value that is not a number leaves the laser available (ts_atomic
					// 0).
					ts_atomic = System.Convert.ToInt64(PlayerPrefs.GetString("ts_atomic"));
				} catch(FormatException) {
					ts_atomic = 0;
				}
			}
			
			update_last_unlocked_level();
		}
		
		// Counted here so the HUD shows the right number before Update's first half-second check.
		robots_remaining = GameObject.FindGameObjectsWithTag("Robot").Length;
		
		level_started = true;
	}
	
	/// <summary>
	/// Sets last_unlocked_level to one past the highest level with any stars, then clamps it to
	/// 1..total_levels; stars on level 100 give 101, clamped to 100. With no starred level the
	/// current value is kept and only clamped.
	/// </summary>
	private void update_last_unlocked_level() {
		for(int i=0; i<level_stars.Length; i++)
			if(level_stars[i] > 0)
				last_unlocked_level = i + 2;
		
		if(last_unlocked_level > total_levels)
			last_unlocked_level = total_levels;
		
		if(last_unlocked_level < 1)
			last_unlocked_level = 1;
	}
	
	/// <summary>
	/// Converts a percentage of screen width to pixels, truncated; on a 1280-pixel-wide screen
	/// widthp(5) is 64.
	/// </summary>
	private int widthp(float p) {	
		return (int)(p * Screen.width / 100f);
	}
	
	/// <summary>
	/// Same as widthp, for screen height.
	/// </summary>
	private int heightp(float p) {
		return (int)(p * Screen.height / 100f);
	}
	
	public static bool can_shoot() {
		return shoots_remaining > 0;
	}
	
	/// <summary>
	/// Appends a line to debug_info only while debug_mode is on.
	/// </summary>
	public static void debug(string text) {
		if(GameCore.debug_mode)
			debug_info += text + "\n";
	}
	
	/// <summary>
	/// Joins every entry of level_stars with commas, such as 3,2,0,..., under the key that Start
	/// reads back.
	/// </summary>
	private void saveGame() {	
		string aux = String.Empty;
		
		for(int i=0; i<level_stars.Length; i++) {
			if(i > 0)
				aux += ",";
			
			aux += level_stars[i];
		}
		
		PlayerPrefs.SetString("level_stars", aux);
	}
	
	public static void notify_shoot() {
		shoots_remaining--;
	}

	public static void notify_robot_destroyed(string name) {
	}
	
	/// <summary>
	/// Sets the level, resets the per-level timers and clears level_started before the scene load
	/// is requested, so Update stops judging the old level while the new scene's Start sees the
	/// target level.
	/// </summary>
	public static void load_level(int level) {
		// Loading is shown only when the level being left is 0 or higher; leaving the launch state
		// (-999) or the cinematic (-1) skips it.
		if(current_level >= 0)
			screen_id = GUIScreens.screen.Loading;

		// Undoes any pause from dialogs, tips or the Completed screen, which set timeScale to 0.
		Time.timeScale = 1f;
		
		current_level = level;
		if(level > 0)
			last_current_level = level;
		
		LevelManager.prepare_current_level();
		
		ts_check_robots = 0;
		ts_finished = 0;
		level_started = false;
		ts_level = Time.time;
		
		loaded_levels++;
		// Scenes are found by name, so they must be called level plus the number, such as level0
		// for the menu and level-1 for the cinematic.
		Application.LoadLevel("level" + current_level);
		
		// ADS
		if(Time.time - ts_last_ad >= 60){
			SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
					
			ts_last_ad = Time.time;
		}
	}
	
	public static void reload_level() {
		load_level(current_level);
	}
	
	public static bool is_ingame(){
		return screen_id == GUIScreens.screen.Ingame;
	}
	
	/// <summary>
	/// Decides what a level choice does: 101 (Next after level 100) starts the ending cinematic, a
	/// locked level plays the forbidden sound, a gated level opens the Stars screen, and anything
	/// else loads.
	/// </summary>
	private void select_level(int level) {		
		int stars = total_stars();
		
		if(level == 101){
			level = -1;
			load_level(level);
		}
		else{
			if(level > last_unlocked_level) {
				GetComponent<AudioSource>().PlayOneShot(sound_forbidden);
				return;
			} else {
				// The gate asks for 80% of 3 stars on each earlier level, truncated; for level 21
				// that is 20 * 3 * 0.8 = 48.
				required_stars = (int)((level - 1) * 3 * 0.8f);
				
				// Only levels 11, 21, ..., 91 are gated, and stars is the total over all levels,
				// including those after the target.
				if(level >= 11 && level % 10 == 1 && stars < required_stars){
					screen_id = GUIScreens.screen.Stars;
					
					GetComponent<AudioSource>().PlayOneShot(sound_forbidden);
				} else
					load_level(level);
			}
		}
	}
	
	//ADS
	public bool hasUpgraded() {				
		return true;
	}
	
	public void upgradeFullGame() {
	}

    /// <summary>
    /// Immediate-mode GUI that runs several times per frame, so each branch both draws its screen
    /// and handles its buttons, and a change to screen_id takes effect on the next pass.
    /// </summary>
    private void OnGUI() {
        if(hide_gui)
			return;
		
		GUI.skin = guiSkin;
		GUI.depth = 1;
		
		if(current_level <= 0 && !GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().clip = music_menu;
			GetComponent<AudioSource>().Play();
		}
		
		// Icons are an eighth of the screen width; below 320 pixels wide icon_size drops under 40
		// and small_screen is set.
		icon_size = Screen.width / 8;
		
		if(icon_size < 40)
			small_screen = true;
		else
			small_screen = false;
		
		// Adjusts font size
		int adjusted_font = icon_size - 38;
		
		// Font grows with icon size and is clamped to 14..36; a 480-pixel-wide screen gives icon
		// 60 and font 22, while 800 pixels gives 62, clamped to 36.
		if(adjusted_font < 14)
			adjusted_font = 14;
		else if(adjusted_font > 36)
			adjusted_font = 36;
		
		// GUI.skin is guiSkin here, so these assignments also undo the larger sizes set by the
		// Menu and Credits screens on the previous pass.
		GUI.skin.label.fontSize = adjusted_font;
		GUI.skin.box.fontSize = adjusted_font;
		
		// In all screens
		if(debug_mode && screen_id != GUIScreens.screen.Menu) {
			
			// Debug button in the bottom-right corner on every screen except the main menu while
			// debug_mode is on.
			GUI.DrawTexture(new Rect(Screen.width - icon_size, Screen.height - icon_size, icon_size, icon_size), icon_debug);
			
			if(GUI.Button(new Rect(Screen.width - icon_size, Screen.height - icon_size, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				// Not overwritten while already on the debug screen, so closing it returns to the
				// screen it was opened from.
				if(screen_id != GUIScreens.screen.Debug_screen)
					screen_id_previous = screen_id;
				screen_id = GUIScreens.screen.Debug_screen;
			}
		}
		
		// Checks screen ID
		if(screen_id == GUIScreens.screen.Ingame) {
			// Show next tip
			if(show_tip) {
				// A tip request made during play becomes the Tip screen, which stops time while
				// open.
				GetComponent<AudioSource>().PlayOneShot(sound_hint);
				
				screen_id = GUIScreens.screen.Tip;
				show_tip = false;
			}
			
			// HUD row: robot icon and count, then shot icon and count, left to right; the menu,
			// laser and restart buttons run right to left from the top-right corner.
			cursorx = widthp(5);
			cursory = heightp(5);
			
			// Shows robots left
			GUI.DrawTexture(new Rect(cursorx, cursory, icon_size, icon_size), icon_robot);
			
			cursorx += icon_size/2 + widthp(5);
			cursory = heightp(5);
			
			GUI.Label(new Rect(cursorx, cursory, icon_size, icon_size), String.Empty + robots_remaining);
			
			cursorx += icon_size + widthp(2);
			cursory = heightp(5);
			
			// Shows remaining shoots
			GUI.DrawTexture(new Rect(cursorx, cursory, icon_size, icon_size), icon_shoots);
			
			cursorx += icon_size/2 + widthp(5);
			cursory = heightp(5);
			
			GUI.Label(new Rect(cursorx, cursory, icon_size, icon_size), String.Empty + shoots_remaining);
			
			// Shows menu button
			cursorx = Screen.width;
			cursory = heightp(5);
			
			cursorx -= widthp(2);
			cursorx -= icon_size;
			
			GUI.DrawTexture(new Rect(cursorx, cursory, icon_size, icon_size), icon_menu);
			
			if(GUI.Button(new Rect(cursorx, cursory, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				// Time stays stopped until either answer in Confirm_menu or a level load restores
				// it.
				Time.timeScale = 0f;
				screen_id = GUIScreens.screen.Confirm_menu;
			}
			
			// Atomic shoot
			cursorx -= widthp(2);
			cursorx -= icon_size;
			
			if(can_atomic_shoot()){
				GUI.DrawTexture(new Rect(cursorx, cursory, icon_size, icon_size), icon_explosion);
			}
			else{
				GUI.DrawTexture(new Rect(cursorx, cursory, icon_size, icon_size), icon_explosion_disabled);
			}
			
			// The laser button opens its dialog even when the laser is unavailable; the dialog
			// then shows why.
			if(GUI.Button(new Rect(cursorx, cursory, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				screen_id = GUIScreens.screen.Confirm_atomic;
			}
			
			// Restart level
			cursorx -= widthp(2);
			cursorx -= icon_size;
			
			GUI.DrawTexture(new Rect(cursorx, cursory, icon_size, icon_size), icon_reload);
			
			if(GUI.Button(new Rect(cursorx, cursory, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 0f;
				screen_id = GUIScreens.screen.Confirm_restart;
			}
		} else if(screen_id == GUIScreens.screen.Loading) {
			
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					_t("Loading")
					);
			
		} else if(screen_id == GUIScreens.screen.Paused) {
			
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					_t("Game paused")
					);
			
			// Play icon
			GUI.DrawTexture(new Rect(widthp(50) - icon_size/2, 
			                         heightp(60) - icon_size/2, 
			                         icon_size, icon_size), 
			                icon_play);
			
			if(GUI.Button(new Rect(widthp(50) - icon_size/2, 
			                       heightp(60) - icon_size/2, 
			                       icon_size, icon_size), 
			              String.Empty)) {
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				screen_id = GUIScreens.screen.Ingame;
			}
			
		} else if(screen_id == GUIScreens.screen.Confirm_restart) {
			
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					_t("Restart level?")
					);
			
			// Yes
			GUI.DrawTexture(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), icon_ok);
			
			if(GUI.Button(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				
				reload_level();
			}
			
			// No
			GUI.DrawTexture(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), icon_cancel);
			
			if(GUI.Button(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				screen_id = GUIScreens.screen.Ingame;
			}
			
			cam_motion.cancel_last_click();
			
		} else if(screen_id == GUIScreens.screen.Confirm_atomic) {
			
			// Availability is rechecked every pass; while it holds the dialog offers the shot,
			// otherwise only an OK button with the reason.
			if(can_atomic_shoot()){
				GUI.Box(new Rect(widthp(5), 
				                 heightp(30), 
				                 widthp(90), 
				                 heightp(30)),
						_t("The dark matter laser can\nbe used only once\neach 24 hours.\n\nShoot laser now?")
						);
				
				// Yes
				GUI.DrawTexture(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), icon_ok);
				
				if(GUI.Button(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
					GetComponent<AudioSource>().PlayOneShot(sound_press);
					cam_motion.cancel_last_click();
					
					// This dialog does not stop time, so only screen_id is restored before the
					// shot is fired.
					screen_id = GUIScreens.screen.Ingame;
					
					atomic_shoot();
				}
				
				// No
				GUI.DrawTexture(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), icon_cancel);
				
				if(GUI.Button(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
					GetComponent<AudioSource>().PlayOneShot(sound_press);
					cam_motion.cancel_last_click();
					
					screen_id = GUIScreens.screen.Ingame;
				}
				
				cam_motion.cancel_last_click();
			}else{
				// Sorry
				if(current_level < 80){
					GUI.Box(new Rect(widthp(5), 
				               heightp(30), 
				               widthp(90), 
				               heightp(30)),
						_t("The dark matter laser can\nbe used only once\neach 24 hours.")
						);
				}
				else{
					GUI.Box(new Rect(widthp(5), 
				               heightp(30), 
				               widthp(90), 
				               heightp(30)),
						_t("The magnetic field of the\nnearby star is blocking the laser.")
						);
				}
				

				// Yes
				GUI.DrawTexture(new Rect(widthp(50) - icon_size/2, heightp(60) - icon_size/2, icon_size, icon_size), icon_ok);

				if(GUI.Button(new Rect(widthp(50) - icon_size/2, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
					GetComponent<AudioSource>().PlayOneShot(sound_press);
					cam_motion.cancel_last_click();
					
					screen_id = GUIScreens.screen.Ingame;
				}
				
				cam_motion.cancel_last_click();
			}			
		} else if(screen_id == GUIScreens.screen.Confirm_menu) {
			
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					_t("Exit to main menu?")
					);
			
			// Yes
			GUI.DrawTexture(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), icon_ok);
			
			if(GUI.Button(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;

				// Makes the menu scene open the level selector.
				show_level_selector = true;
				
				load_level(0);
			}
			
			// No
			GUI.DrawTexture(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), icon_cancel);
			
			if(GUI.Button(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				screen_id = GUIScreens.screen.Ingame;
			}
			
			cam_motion.cancel_last_click();
			
		} else if(screen_id == GUIScreens.screen.Cinematic) {
			
			// Seconds since load_level(-1); captions show in 4-second windows at 2-6, 8-12 and
			// 14-18, and after 20 THE END stays up with a menu button.
			float time = Time.time - ts_level;
			
			if(time > 2 && time < 6) {
				
				GUI.Label(new Rect(widthp(20), 
				                   heightp(30), 
				                   widthp(60), 
				                   heightp(50)),
					_t("Congratulations!\nAll robots have been destroyed.")
					);
				
			} else if(time > 8 && time < 12) {
				
				GUI.Label(new Rect(widthp(20), 
				                   heightp(30), 
				                   widthp(60), 
				                   heightp(50)),
					_t("The galaxy is safe again.")
					);
				
			} else if(time > 14 && time < 18) {
				
				GUI.Label(new Rect(widthp(20), 
				                   heightp(30), 
				                   widthp(60), 
				                   heightp(50)),
					_t("Now you can return home as a hero.")
					);
				
			} else if(time > 20) {
				
				GUI.Label(new Rect(widthp(20), 
				                   heightp(30), 
				                   widthp(60), 
				                   heightp(50)),
					_t("THE END")
					);
				
				cursorx = widthp(50) - icon_size/2;
				cursory = heightp(70);
				
				GUI.DrawTexture(new Rect(cursorx, cursory, icon_size, icon_size), icon_menu);
				
				if(GUI.Button(new Rect(cursorx, cursory, icon_size, icon_size), String.Empty)) {
					GetComponent<AudioSource>().PlayOneShot(sound_press);
					cam_motion.cancel_last_click();
					
					Time.timeScale = 1f;
					
					// Leaving the ending opens the main menu rather than the selector.
					show_level_selector = false;
					load_level(0);
				}
				
			}
		} else if(screen_id == GUIScreens.screen.Logo) {
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black_background);
			
			// The logo screen lasts two seconds from ts_logo, which Start sets.
			if(Time.time - ts_logo > 2)
				screen_id = GUIScreens.screen.Menu;
		} else if(screen_id == GUIScreens.screen.Menu) {
			
			// Menu options bar
			GUI.DrawTexture(new Rect(0, heightp(90), Screen.width, heightp(11)), black_background);
			GUI.DrawTexture(new Rect(0, heightp(90) - 1, Screen.width, 1), white_background);
			
			// Three bottom-bar options, each a third of the width; each label is covered by an
			// invisible button with the same rect.
			int play_x = 0;
			int credits_x = widthp(33);
			int quit_x = widthp(66);
			
			int menu_options_width = widthp(33);
			
			cursorx = widthp(0);
			cursory = heightp(90);
			
			rect_aux = new Rect(play_x, cursory, menu_options_width, heightp(10));
			GUI.Label(rect_aux, _t("Play"));
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				show_level_selector = true;
				screen_id = GUIScreens.screen.Level_selection;
			}
			
			rect_aux = new Rect(credits_x, cursory, menu_options_width, heightp(10));
			GUI.Label(rect_aux, _t("Credits"));
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				screen_id = GUIScreens.screen.Credits;
				secret_code = String.Empty;
			}
			
			cursorx += widthp(25);
			
			rect_aux = new Rect(quit_x, cursory, menu_options_width, heightp(10));
			GUI.Label(rect_aux, _t("Quit"));
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				screen_id = GUIScreens.screen.Confirm_quit;
			}
			
			// Title font is set on the shared skin and put back at the top of the next OnGUI pass.
			guiSkin.label.fontSize = Screen.width/5;
			GUI.Label(new Rect(0, heightp(25), Screen.width, heightp(35)), "Deadly Robots");
			
		} else if(screen_id == GUIScreens.screen.Confirm_quit) {
			
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					_t("Do you really\nwant to quit?")
					);
			
			// Yes
			GUI.DrawTexture(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), icon_ok);
			
			if(GUI.Button(new Rect(widthp(50) - icon_size * 2, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				Application.Quit();
			}
			
			// No
			GUI.DrawTexture(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), icon_cancel);
			
			if(GUI.Button(new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				screen_id = GUIScreens.screen.Menu;
			}
			
			cam_motion.cancel_last_click();
			
		} else if(screen_id == GUIScreens.screen.Credits) {
			
			GUI.Label(new Rect(widthp(30), heightp(0), widthp(40), heightp(10)), _t("Credits"));
			
			string credits = "\n";
			credits += _t("Design, programming and testing:\n");
			credits += "Alex Example\n";
			credits += "\n";
			credits += _t("Contributors:\n");
			credits += _t("Nikolai Varga - Music\n");
			credits += _t("Jonas Lindqvist (www.texture-artist.example) - Textures\n");
			credits += _t("Mark Holloway - Barrel model\n");
			credits += "\n";
			credits += "Example Studio S.L.\nCopyright (c) 2014\n";			
			credits += "\n";
			
			// Smaller text so the credits fit; the next pass restores the normal size.
			guiSkin.label.fontSize = icon_size/4;
			guiSkin.box.fontSize = icon_size/4;
			
			GUI.Box(new Rect(widthp(5), heightp(20), widthp(90), heightp(70)), credits);
			
			GUI.DrawTexture(new Rect(widthp(50) - icon_size/2, heightp(90) - icon_size/2, icon_size, icon_size), icon_ok);
			
			if(GUI.Button(new Rect(widthp(50) - icon_size/2, heightp(90) - icon_size/2, icon_size, icon_size), String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				screen_id = GUIScreens.screen.Menu;
			}
			
			int logo_width = Screen.width/8;
			int logo_height = logo_width/2;
			GUI.DrawTexture(new Rect(widthp(72) - logo_width/2, heightp(89) - logo_height, logo_width, logo_height), dorlano_logo);
			
			int secret_button_size = widthp(20);
			
			// Holding X while the credits are shown also turns debug mode on.
			if(Input.GetKey(KeyCode.X)){
				debug_mode = true;
			}
			
			// Invisible corner buttons: top-left adds 1, top-right 2, bottom-left 3, bottom-right
			// 4.
			if(GUI.Button(new Rect(widthp(0), heightp(0), secret_button_size, secret_button_size), String.Empty)){
				secret_code += "1";
				check_secret_code();
			}
			
			if(GUI.Button(new Rect(Screen.width - secret_button_size, heightp(0), secret_button_size, secret_button_size), String.Empty)){
				secret_code += "2";
				check_secret_code();
			}
			
			if(GUI.Button(new Rect(widthp(0), Screen.height - secret_button_size, secret_button_size, secret_button_size), String.Empty)){
				secret_code += "3";
				check_secret_code();
			}
			
			if(GUI.Button(new Rect(Screen.width - secret_button_size, Screen.height - secret_button_size, secret_button_size, secret_button_size), String.Empty)){
				secret_code += "4";
				check_secret_code();
			}
			
			cam_motion.cancel_last_click();
		} else if(screen_id == GUIScreens.screen.Stars) {
			GUI.DrawTexture(new Rect(0, heightp(0), Screen.width, heightp(10)), black_background);
			GUI.DrawTexture(new Rect(0, heightp(10), Screen.width, 1), white_background);
			
			GUI.Label(new Rect(widthp(30), heightp(0), widthp(40), heightp(10)), _t("Not enough stars"));
			
			GUI.Box(new Rect(widthp(20), 
			                 heightp(20), 
			                 widthp(60), 
			                 heightp(70)),
					_t("You need at least ") + required_stars + _t(" stars\nin the previous levels\nto proceed.")
					);
			
			// OK icon
			GUI.DrawTexture(new Rect(widthp(50) - icon_size/2, 
			                         heightp(90) - icon_size/2, 
			                         icon_size, icon_size), 
			                icon_ok);
			
			if(GUI.Button(new Rect(widthp(50) - icon_size/2, 
			                       heightp(90) - icon_size/2, 
			                       icon_size, icon_size), 
			              String.Empty)) {
								
				GetComponent<AudioSource>().PlayOneShot(sound_press);
								
				// The Stars screen is reached from the selector in the menu scene or from Next on
				// the Completed screen, and OK returns to whichever one applies.
				if(current_level == 0){
					screen_id = GUIScreens.screen.Level_selection;
				}
				else{
					screen_id = GUIScreens.screen.Completed;
				}
			}
			
			cam_motion.cancel_last_click();
			
		} else if(screen_id == GUIScreens.screen.Level_selection) {			
			// Five rows of two tiles show levels current_selection_level to
			// current_selection_level + 9; draw_level_select skips numbers past total_levels.
			int level_width = widthp(40);
			int level_margin = widthp(1);
			int level_height = heightp(15);
			
			GUI.Label(new Rect(widthp(20), heightp(0), widthp(60), heightp(10)), _t("Select level"));
			
			cursorx = widthp(10.5f);
			cursory = heightp(10);
			
			// level_aux is a field because draw_level_select reads it as well as its level
			// argument.
			for(level_aux = current_selection_level; level_aux < current_selection_level + 2; level_aux++){
				draw_level_select(level_aux, cursorx, cursory, level_width, level_height);
				cursorx += level_width + level_margin;
			}
			
			cursorx = widthp(10.5f);
			cursory += level_height + heightp(1);
			
			for(level_aux = current_selection_level + 2; level_aux < current_selection_level + 4; level_aux++){
				draw_level_select(level_aux, cursorx, cursory, level_width, level_height);
				cursorx += level_width + level_margin;
			}
			
			cursorx = widthp(10.5f);
			cursory += level_height + heightp(1);
			
			for(level_aux = current_selection_level + 4; level_aux < current_selection_level + 6; level_aux++){
				draw_level_select(level_aux, cursorx, cursory, level_width, level_height);
				cursorx += level_width + level_margin;
			}
			
			cursorx = widthp(10.5f);
			cursory += level_height + heightp(1);
			
			for(level_aux = current_selection_level + 6; level_aux < current_selection_level + 8; level_aux++){
				draw_level_select(level_aux, cursorx, cursory, level_width, level_height);
				cursorx += level_width + level_margin;
			}
			
			cursorx = widthp(10.5f);
			cursory += level_height + heightp(1);

			for(level_aux = current_selection_level + 8; level_aux < current_selection_level + 10; level_aux++){
				draw_level_select(level_aux, cursorx, cursory, level_width, level_height);
				cursorx += level_width + level_margin;
			}
			
			// back icon
			cursory = heightp(60) - icon_size;
			rect_aux = new Rect(widthp(1), cursory, icon_size, icon_size);
			
			// Back is offered only past the first page.
			if(current_selection_level > 1) {
				
				if(GUI.Button(rect_aux, String.Empty)) {
					GetComponent<AudioSource>().PlayOneShot(sound_press);
					
					current_selection_level -= 10;
				}
				
				GUI.DrawTexture(rect_aux, icon_backward);
			}
			
			// forward icon
			cursory = heightp(60) - icon_size;
			rect_aux = new Rect(Screen.width - widthp(1) - icon_size, cursory, icon_size, icon_size);
			
			// Forward is offered while the page's last level is below total_levels; on the page
			// starting at 91 the sum is 100 and the button is hidden.
			if(current_selection_level + 9 < total_levels) {
				
				if(GUI.Button(rect_aux, String.Empty)) {
					GetComponent<AudioSource>().PlayOneShot(sound_press);
					
					current_selection_level += 10;
				}
				
				GUI.DrawTexture(rect_aux, icon_forward);
			}
			
			rect_aux = new Rect(widthp(50) - icon_size/2, Screen.height - icon_size - heightp(1), icon_size, icon_size);
			
			// menu icon
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				show_level_selector = false;
				
				screen_id = GUIScreens.screen.Menu;
			}
			
			GUI.DrawTexture(rect_aux, icon_menu);

			
			// Number of stars
			guiSkin.label.alignment = TextAnchor.MiddleLeft;
			
			// Left alignment set just above applies to this total, drawn beside a star icon at the
			// bottom right.
			int stars_count = total_stars();
			
			if(stars_count >= 0) {
				cursorx = widthp(85);
				
				GUI.Label(new Rect(cursorx, heightp(90), widthp(20), heightp(10)), String.Empty + stars_count);
				GUI.DrawTexture(new Rect(cursorx - heightp(7), heightp(92), heightp(6), heightp(6)), icon_star_on);
			}
			
			// Restores the centre alignment on the shared skin, or every later label would stay
			// left-aligned.
			guiSkin.label.alignment = TextAnchor.MiddleCenter;
			
		} else if(screen_id == GUIScreens.screen.Completed) {
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					String.Empty
					);
			
			GUI.Label(new Rect(widthp(5), 
			                 heightp(33.5f), 
			                 widthp(90), 
			                 heightp(30)),
					_t("Level complete")
					);
			
			// Stars are a row of three squares a tenth of the screen width, filled in order up to
			// completed_stars.
			size_aux = widthp(10);
			
			if(completed_stars == 3) {
				GUI.DrawTexture(new Rect(widthp(35), heightp(35), size_aux, size_aux), icon_star_on);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux, heightp(35), size_aux, size_aux), icon_star_on);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux * 2, heightp(35), size_aux, size_aux), icon_star_on);
			
			} else if(completed_stars == 2) {
				GUI.DrawTexture(new Rect(widthp(35), heightp(35), size_aux, size_aux), icon_star_on);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux, heightp(35), size_aux, size_aux), icon_star_on);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux * 2, heightp(35), size_aux, size_aux), icon_star_off);
			
			} else if(completed_stars == 1) {
				GUI.DrawTexture(new Rect(widthp(35), heightp(35), size_aux, size_aux), icon_star_on);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux, heightp(35), size_aux, size_aux), icon_star_off);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux * 2, heightp(35), size_aux, size_aux), icon_star_off);
				
			} else {
				GUI.DrawTexture(new Rect(widthp(35), heightp(35), size_aux, size_aux), icon_star_off);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux, heightp(35), size_aux, size_aux), icon_star_off);
				GUI.DrawTexture(new Rect(widthp(35) + size_aux * 2, heightp(35), size_aux, size_aux), icon_star_off);
			}
			
			// Reload icon
			rect_aux = new Rect(widthp(50) - icon_size/2, heightp(60) - icon_size/2, icon_size, icon_size);
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				// Time was stopped when the level was won; the reload's load_level also resets it.
				Time.timeScale = 1f;
				reload_level();
			}
			
			GUI.DrawTexture(rect_aux, icon_reload);
			
			// Menu icon
			rect_aux = new Rect(widthp(50) - icon_size*2, heightp(60) - icon_size/2, icon_size, icon_size);
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				load_level(0);
			}
			
			GUI.DrawTexture(rect_aux, icon_menu);
			
			// Next icon
			rect_aux = new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size);
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				// Next goes through select_level, so a locked or gated level is refused and level
				// 100 leads to the ending (101).
				select_level(current_level + 1);
			}
			
			GUI.DrawTexture(rect_aux, icon_forward);
			
		} else if(screen_id == GUIScreens.screen.Failed) {
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					_t("Level failed, try again")
					);
			
			// Reload icon
			rect_aux = new Rect(widthp(50) - icon_size*2, heightp(60) - icon_size/2, icon_size, icon_size);
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				reload_level();
			}
			
			GUI.DrawTexture(rect_aux, icon_reload);
			
			// Menu icon
			rect_aux = new Rect(widthp(50) + icon_size, heightp(60) - icon_size/2, icon_size, icon_size);
			
			if(GUI.Button(rect_aux, String.Empty)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				load_level(0);
			}
			
			GUI.DrawTexture(rect_aux, icon_menu);
			
		} else if(screen_id == GUIScreens.screen.Tip) {
			// Time is stopped on every pass while the tip is open; OK restores it.
			Time.timeScale = 0;
			
			GUI.Box(new Rect(widthp(5), 
			                 heightp(30), 
			                 widthp(90), 
			                 heightp(30)),
					current_tip
					);
			
			// Ok icon
			rect_aux = new Rect(widthp(50) - icon_size/2, heightp(60) - icon_size/2, icon_size, icon_size);
			
			if(GUI.Button(rect_aux, icon_ok)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				screen_id = GUIScreens.screen.Ingame;
			}
			
			GUI.DrawTexture(rect_aux, icon_ok);
		} else if(screen_id == GUIScreens.screen.Debug_screen) {
			GUI.skin = defaultSkin;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black_background);
			// Time is frozen while the debug screen is open; OK restores both time and the
			// previous screen.
			Time.timeScale = 0;
			
			int btn_width = widthp(20);
			int btn_height = heightp(20);
			
			if(GUI.Button(new Rect(btn_width * 0, btn_height * 0, btn_width, btn_height), "Reset Player Prefs")) {
				// Each reset sets level_stars to null so the menu scene's Start rereads progress
				// from PlayerPrefs, with last_unlocked_level starting again from 1.
				PlayerPrefs.DeleteAll();
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				ts_atomic = 0;
				
				last_unlocked_level = 1;
				level_stars = null;
				
				load_level(0);
			}
			
			if(GUI.Button(new Rect(btn_width * 1, btn_height * 0, btn_width, btn_height), "Reset stars")) {
				PlayerPrefs.DeleteKey("level_stars");
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				ts_atomic = 0;
				
				last_unlocked_level = 1;
				level_stars = null;
				
				load_level(0);
			}
			
			if(GUI.Button(new Rect(btn_width * 2, btn_height * 0, btn_width, btn_height), "1 Stars")) {
				// Star-setting buttons fill level_stars, save it, then drop the in-memory copy so
				// Start reloads it and recomputes the unlock.
				for(int i=0; i<level_stars.Length; i++){
					level_stars[i] = 1;	
				}
				saveGame();
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				last_unlocked_level = 1;
				level_stars = null;
				load_level(0);
			}
			
			if(GUI.Button(new Rect(btn_width * 3, btn_height * 0, btn_width, btn_height), "2 Stars")) {
				for(int i=0; i<level_stars.Length; i++){
					level_stars[i] = 2;	
				}
				saveGame();
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				last_unlocked_level = 1;
				level_stars = null;
				load_level(0);
			}
			
			if(GUI.Button(new Rect(btn_width * 4, btn_height * 0, btn_width, btn_height), "3 Stars")) {
				for(int i=0; i<level_stars.Length; i++){
					level_stars[i] = 3;	
				}
				saveGame();
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				last_unlocked_level = 1;
				level_stars = null;
				load_level(0);
			}
			
			if(GUI.Button(new Rect(btn_width * 0, btn_height * 1, btn_width, btn_height), "Ending sequence")) {
				load_level(-1);
			}
			
			if(GUI.Button(new Rect(btn_width * 1, btn_height * 1, btn_width, btn_height), "Reset laser")) {
				ts_atomic = 0;
				// Also saved as 0 so a later Start reads the laser as available.
				PlayerPrefs.SetString("ts_atomic", String.Empty + ts_atomic);
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
			}
			
			if(GUI.Button(new Rect(btn_width * 2, btn_height * 1, btn_width, btn_height), "First 10 levels")) {
				for(int i=0; i<10; i++)
					level_stars[i] = 3;
					
				saveGame();
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				last_unlocked_level = 1;
				level_stars = null;
				load_level(0);
			}
			
			if(GUI.Button(new Rect(btn_width * 3, btn_height * 1, btn_width, btn_height), "Half game, 2 stars")) {
				for(int i=0; i<level_stars.Length; i++) {
					// The first 50 levels get stars and the rest none, so the unlock stops at
					// level 51.
					if(i < total_levels/2)
						level_stars[i] = 2;
					else
						level_stars[i] = 0;
				}
					
				saveGame();
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				last_unlocked_level = 1;
				level_stars = null;
				load_level(0);
			}
			
			if(GUI.Button(new Rect(btn_width * 4, btn_height * 1, btn_width, btn_height), "Half game, 3 stars")) {
				for(int i=0; i<level_stars.Length; i++) {
					if(i < total_levels/2)
						level_stars[i] = 3;
					else
						level_stars[i] = 0;
				}
					
				saveGame();
				
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				
				last_unlocked_level = 1;
				level_stars = null;
				load_level(0);
			}

			GUI.Box(new Rect(btn_width * 0, btn_height * 2, Screen.width, btn_height), "ts_atomic=" + ts_atomic);
			GUI.Box(new Rect(btn_width * 0, btn_height * 3, btn_width * 1, btn_height), "icon=" + icon_size);
			GUI.Box(new Rect(btn_width * 1, btn_height * 3, btn_width * 1, btn_height), "font=" + adjusted_font);
			GUI.Box(new Rect(btn_width * 2, btn_height * 3, btn_width * 1, btn_height), String.Empty + Screen.width + "x" + Screen.height);
			
			// Switches back to the game skin for the icon buttons.
			GUI.skin = guiSkin;
			
			// Ok icon
			if(GUI.Button(new Rect(widthp(50) - icon_size, 
			                       heightp(100) - icon_size, 
			                       icon_size, icon_size), 
			              icon_ok)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				
				Time.timeScale = 1f;
				screen_id = screen_id_previous;
			}
			
			// Exit
			if(GUI.Button(new Rect(widthp(50) + icon_size/2, 
			                       heightp(100) - icon_size, 
			                       icon_size, icon_size), 
			              icon_cancel)) {
				GetComponent<AudioSource>().PlayOneShot(sound_press);
				cam_motion.cancel_last_click();
				 
				Time.timeScale = 1f;
				 
				// Leaving debug mode also reloads progress from PlayerPrefs through the menu
				// scene.
				debug_mode = false;
									 
				last_unlocked_level = 1;
				level_stars = null;
				 
				load_level(0);
			}
		}
	}
	
	/// <summary>
	/// Draws one selector tile: a background by state (last played, locked or normal), the number,
	/// an invisible button that calls select_level, then a lock icon or the level's stars.
	/// </summary>
	private void draw_level_select(int level, int cursorx, int cursory, int level_width, int level_height) {		
		if(level <= total_levels) {
			
			if(level_aux == last_current_level){
				// The background is swapped on the shared box style only for this tile and put
				// back right after drawing.
				guiSkin.box.normal.background = active_level_background;
			}
			else if(level_aux > last_unlocked_level) {
				guiSkin.box.normal.background = level_background_locked;
			}
			else{
				guiSkin.box.normal.background = level_background;
			}
			GUI.Box(new Rect(
				cursorx,
				cursory,
				level_width,
				level_height),
				String.Empty
			);
			
			guiSkin.box.normal.background = level_background;
			GUI.Label(new Rect(
				cursorx,
				cursory - heightp(2),
				level_width,
				level_height),
				String.Empty + level_aux
			);
			
			if(GUI.Button(new Rect(
				cursorx,
				cursory,
				level_width,
				level_height),
				String.Empty)) {
					
				select_level(level_aux);
			}
			
			if(level_aux > last_unlocked_level) {
				GUI.DrawTexture(new Rect(
				cursorx,
				cursory,
				widthp(5),
				widthp(5)),
				icon_lock);
				
			} else {
				// Stars come from level_stars at level - 1, as levels are numbered from 1.
				stars_aux = level_stars[level - 1];
			}
			
			draw_level_stars(stars_aux, cursorx, cursory, level_width, level_height);
		}
	}
	
	/// <summary>
	/// Stars fill the middle 60% of the tile with 20% margins, as three equal squares just below
	/// its vertical middle; a 400-pixel tile gives margin 80 and stars 80 pixels wide.
	/// </summary>
	private void draw_level_stars(int num_stars, int cursorx, int cursory, int level_width, int level_height) {
		int stars_width = 60 * level_width / 100;
		int stars_margin = 20 * level_width / 100;
		int star_width = stars_width / 3;
		
		Texture2D star1, star2, star3;
		
		if(num_stars == 3) {
			star1 = icon_star_on;
			star2 = icon_star_on;
			star3 = icon_star_on;
			
		} else if(num_stars == 2) {
			star1 = icon_star_on;
			star2 = icon_star_on;
			star3 = icon_star_off;
			
		} else if(num_stars == 1) {
			star1 = icon_star_on;
			star2 = icon_star_off;
			star3 = icon_star_off;
			
		} else {
			star1 = icon_star_off;
			star2 = icon_star_off;
			star3 = icon_star_off;
		}
		
		GUI.DrawTexture(new Rect(cursorx + stars_margin, cursory + heightp(1) + level_height/2, star_width, star_width), star1);
		GUI.DrawTexture(new Rect(cursorx + stars_margin + star_width, cursory + heightp(1) + level_height/2, star_width, star_width), star2);
		GUI.DrawTexture(new Rect(cursorx + stars_margin + star_width*2, cursory + heightp(1) + level_height/2, star_width, star_width), star3);
	}
	
	/// <summary>
	/// Runs after each corner press and compares the whole sequence entered since Credits was
	/// opened, so any extra press before the match prevents it.
	/// </summary>
	private void check_secret_code() {
		if(secret_code == "12341234"){
			debug_mode = true;
		}
	}
	
	/// <summary>
	/// Debug mode always allows it; otherwise levels 80 and up never do, a laser never fired
	/// (ts_atomic 0) always does, and a fired one needs more than 24 hours since the stored moment.
	/// </summary>
	private bool can_atomic_shoot()
	{
		if(debug_mode){
			return true;
		}
		
		// Cannot be used once level 80 reached
		if(current_level >= 80) {
			return false;
		}
		
		// Check if atomic attack can be used now
		if(ts_atomic == 0)
			return true;
		
		DateTime now = DateTime.Now;
		// ts_atomic holds DateTime.ToBinary of local time, so FromBinary gives back the firing
		// moment.
		DateTime ts = DateTime.FromBinary(ts_atomic);
		TimeSpan elapsed = now.Subtract(ts);
		
		TimeSpan cooldown = new TimeSpan(24, 0, 0);
		int result = TimeSpan.Compare(elapsed, cooldown);
		
		// Compare is positive only when elapsed exceeds 24 hours; at exactly 24 hours the laser
		// still waits.
		if(result > 0)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Zeroes the shots and removes each Robot-tagged object with an effect in its place; Update
	/// then finds no robots and scores the level with 0 shots left.
	/// </summary>
	private void atomic_shoot() {
		shoots_remaining = 0;
		GameObject[] robots = GameObject.FindGameObjectsWithTag("Robot");
		
		foreach(GameObject go in robots) {
			Instantiate(atomic_effect, go.transform.position, go.transform.rotation);
			
			notify_robot_destroyed(go.name);
			
			Destroy(go);
		}
		
		GetComponent<AudioSource>().PlayOneShot(sound_atomic);
		// The firing moment is kept in memory and in PlayerPrefs so the cooldown holds across
		// restarts.
		ts_atomic = DateTime.Now.ToBinary();
		PlayerPrefs.SetString("ts_atomic", String.Empty + ts_atomic);
	}
	
	/// <summary>
	/// Sums the stars over all levels, for the selector total and the gate in select_level.
	/// </summary>
	private int total_stars() {
		int result = 0;
		
		for(int i=0; i<level_stars.Length; i++) {
			result += level_stars[i];
		}
		
		return result;
	}
		
	/// <summary>
	/// Apart from the screenshot key, acts only on a playable level whose Start has run.
	/// </summary>
	private void Update () {
		// S saves a screenshot at twice the screen resolution, named by Time.time.
		if(Input.GetKeyDown(KeyCode.S))
			Application.CaptureScreenshot("screenshot" + Time.time + ".png", 2);

		// Only playable levels are checked.
		if(current_level <= 0 || current_level > total_levels)
			return;
		
		if(!level_started)
			return;
		
		// Check robots destroyed
		float interval = 0.5f;

		// Counts robots at most every half second; the first time none remain or no shots are
		// left, ts_finished records the moment.
		if(Time.time - ts_check_robots > interval) {
			robots_remaining = GameObject.FindGameObjectsWithTag("Robot").Length;
			
			ts_check_robots = Time.time;
			
			if(robots_remaining <= 0 || shoots_remaining <= 0){
				if(ts_finished == 0){
					ts_finished = Time.time;
				}
			}
		}
		
		if(ts_finished != 0){
			// Two seconds later the latest robot count decides: all gone is a win even with 0
			// shots left, otherwise a loss.
			if(Time.time - ts_finished >= 2){
				ts_finished = 0;
			
				if(robots_remaining == 0){
					GetComponent<AudioSource>().PlayOneShot(sound_completed);
					
					// With stars_3 = 4 and stars_2 = 2, finishing with 3 shots left gives 2 stars
					// and with 1 shot gives 1.
					if(shoots_remaining >= stars_3){
						completed_stars = 3;
					}
					else if(shoots_remaining >= stars_2){
						completed_stars = 2;
					}
					else{
						completed_stars = 1;
					}
					
					// Only a better result replaces the stored stars; progress and unlocks are
					// then saved and refreshed.
					if(level_stars[current_level - 1] < completed_stars) {
						level_stars[current_level - 1] = completed_stars;
					}
					
					saveGame();
					update_last_unlocked_level();
					
					screen_id = GUIScreens.screen.Completed;

					// Time is stopped on a win only; the Failed screen leaves it running.
					Time.timeScale = 0;
				}
				else{
					screen_id = GUIScreens.screen.Failed;
				}
			}
		}
		
		// Keypad keys: 1 hides and 2 shows the GUI, 3 stops and 4 restarts time.
		if(Input.GetKey(KeyCode.Keypad1)) {
			hide_gui = true;
		} else if(Input.GetKey(KeyCode.Keypad2)) {
			hide_gui = false;
		}
		
		if(Input.GetKey(KeyCode.Keypad3)){
			Time.timeScale = 0;
		} else if(Input.GetKey(KeyCode.Keypad4)) {
			Time.timeScale = 1;
		}
	}
	
	static bool is_level_playable() {
		if(current_level >= 1 && current_level <= total_levels)
			return true;
		
		return false;
	}
	
	private void OnEnable(){
		if(is_level_playable()){
			// Every playable scene needs an object named Chase; its position is recorded when this
			// component is enabled.
			chase = GameObject.Find("Chase");
			chase_ini_pos = chase.transform.position;
		}
	}
	
	private void OnDisable(){
		if(is_level_playable()){
		}
	}
	
	private void OnDestroy(){
		if(is_level_playable()){
		}
	}
	
	/// <summary>
	/// Best stars per level at index level - 1; static and shared across scenes, null until Start
	/// loads it.
	/// </summary>
	static int[] level_stars;
}
