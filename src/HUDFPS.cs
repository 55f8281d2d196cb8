/*
 * In debug mode, averages the frame rate over updateInterval seconds and shows the latest average
 * in a box near the bottom right of the screen.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {

	public  float updateInterval = 0.5f;
	private float accum   = 0;
	private int   frames  = 0;
	private float timeleft;
	private float fps;
	private string format;

	// Use this for initialization
	void Start () {
		timeleft = updateInterval;  
	}

	// Update is called once per frame
	void Update () {
		if (GameCore.debug_mode) {
			timeleft -= Time.deltaTime;
			// Each frame adds its own rate scaled by timeScale: a deltaTime of 0.02 at timeScale 1
			// adds 50.
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			
			if( timeleft <= 0.0 )
			{
				fps = accum/frames;
				format = System.String.Format("{0:F2} FPS",fps);
				
				timeleft = updateInterval;
				accum = 0;
				frames = 0;
			}
		}
	}

	int widthp(int p) { return p * Screen.width / 100; }
	int heightp(int p) { return p * Screen.height / 100; }
	
	void OnGUI () {
		if (GameCore.debug_mode) {
			// A 1024-pixel-wide screen gives size 60 and font 28. Widths below 782 drop under 14,
			// so 14 is used.
			int size = Screen.width / 17;
			int fs = size- 32;
			if (fs < 14) fs = 14;
			GUI.skin.label.fontSize = fs;
			GUI.skin.box.fontSize = fs;
			// Before the first interval ends, format is null and string.Empty + null gives an
			// empty box.
			GUI.Box (new Rect(widthp(70),Screen.height - heightp(8),widthp(20),heightp(8)), string.Empty + format);
		}
	}
}
