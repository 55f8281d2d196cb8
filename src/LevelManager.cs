/*
 * Turns the level number in GameCore.current_level into that level's settings: a localized tip,
 * whether the tip is shown, the shot count, two star thresholds and a camera distance.
 * prepare_current_level picks the values with one switch and passes them to configure_level.
 * configure_level writes them into static fields of GameCore and CameraMotion. Because these are
 * static fields, other code reads whatever the most recent call stored, so current_level has to be
 * set before prepare_current_level runs.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
		}
		
		/// <summary>
		/// Passes the tip through Localizer.t, so the stored tip is already in the player's
		/// language. A text with no exact dictionary match, line breaks included, is stored in
		/// English unchanged.
		/// </summary>
		static string _t (string text)
		{ 
				return Localizer.t (text); 
		} 
	
		/// <summary>
		/// In every case that calls configure_level, including default, the shot count is larger
		/// than the three-star value, which is larger than the two-star value. Keep that order when
		/// adding or tuning a level. Camera distances in the numbered cases range from 20 to 60.
		/// </summary>
		public static void prepare_current_level ()
		{
				switch (GameCore.current_level) {
				// Level 0 calls nothing, so every GameCore field and the camera distance keep the
				// values left by the previously prepared level.
				case 0:
						break;
				case 1:
						// For level 1, shoots_remaining becomes 10, stars_3 becomes 9 and stars_2
						// becomes 8. The tip is shown and the camera sits at distance 20, the
						// closest used, shared only with level 7.
						configure_level (_t("Tap to shoot!"), true, 10, 9, 8, 20f);
						break;
				case 2:
						// Level 2 keeps level 1's shots and thresholds and moves the camera out
						// from 20 to 30.
						configure_level (_t("Tap and drag to rotate\nthe view"), true, 10, 9, 8, 30f);
						break;
				case 3:
						// show_tip is false here although the text is specific to this level, so
						// the text is stored in GameCore.current_tip but flagged as not shown.
						configure_level (_t("There's a robot\nbehind the wall!"), false, 10, 8, 7, 40f);
						break;
				case 4:
						configure_level (_t("Destroy all robots"), false, 10, 7, 6, 40f);
						break;
				case 5:
						// Levels 5 and 6 share one tip. Level 6 cuts shots from 8 to 4 and lowers
						// both star values by one, from 4 and 3 to 3 and 2.
						configure_level (_t("Destroy the blue\nrobots"), false, 8, 4, 3, 40f);
						break;
				case 6:
						configure_level (_t("Destroy the blue\nrobots"), false, 4, 3, 2, 40f);
						break;
				case 7:
						configure_level (_t("Use boxes to\ndestroy gray robots"), true, 5, 4, 3, 20f);
						break;
				case 8:
						configure_level (_t("Use the boxes to\ndestroy the robots"), true, 5, 4, 3, 40f);
						break;
				case 9:
						configure_level (_t("Use the box to\ndestroy the robot"), false, 5, 3, 2, 40f);
						break;
				case 10:
						configure_level (_t("Use the boxes to\ndestroy the robots"), false, 8, 4, 3, 40f);
						break;
				case 11:
						configure_level (_t("Destroy all robots"), false, 10, 4, 3, 50f);
						break;
				case 12:
						configure_level (_t("Where is the\nhidden robot?"), false, 10, 8, 7, 50f);
						break;
				case 13:
						configure_level (_t("Fire can also\ndestroy robots"), true, 5, 4, 3, 30f);
						break;
				case 14:
						configure_level (_t("Destroy all robots"), false, 6, 3, 2, 40f);
						break;
				case 15:
						configure_level (_t("Destroy the robot"), false, 12, 6, 5, 40f);
						break;
				case 16:
						configure_level (_t("Destroy all robots"), false, 10, 6, 5, 40f);
						break;
				case 17:
						// Level 17 has the largest shot count, 40, with thresholds 20 and 18, and
						// the widest gap between shots and the three-star value.
						configure_level (_t("Destroy all robots"), false, 40, 20, 18, 55f);
						break;
				case 18:
						configure_level (_t("Destroy all robots"), false, 4, 3, 2, 40f);
						break;
				case 19:
						configure_level (_t("Destroy all robots"), false, 12, 7, 6, 40f);
						break;
				case 20:
						configure_level (_t("Some walls can be used\nto destroy robots"), true, 5, 4, 3, 40f);
						break;
				case 21:
						configure_level (_t("Destroy all robots"), false, 6, 3, 2, 60f);
						break;
				case 22:
						configure_level (_t("Destroy all robots"), false, 12, 5, 4, 45f);
						break;
				case 23:
						configure_level (_t("Destroy all robots"), false, 11, 8, 7, 40f);
						break;
				case 24:
						// Levels 24 to 26 all give 20 shots, and only the thresholds change: 13
						// and 9, then 13 and 11, then 15 and 13.
						configure_level (_t("Destroy all robots"), false, 20, 13, 9, 45f);
						break;
				case 25:
						configure_level (_t("Destroy all robots"), false, 20, 13, 11, 55f);
						break;
				case 26:
						configure_level (_t("Destroy all robots"), false, 20, 15, 13, 45f);
						break;
				case 27:
						// Level 27 has the fewest shots of any case, 3. Its thresholds, 2 and 1,
						// are the lowest, shared with level 36.
						configure_level (_t("Destroy all robots"), false, 3, 2, 1, 45f);
						break;
				case 28:
						configure_level (_t("Destroy all robots"), false, 20, 12, 10, 60f);
						break;
				case 29:
						configure_level (_t("Destroy all robots"), false, 17, 10, 9, 50f);
						break;
				case 30:
						configure_level (_t("Destroy all robots"), false, 10, 7, 6, 40f);
						break;
				case 31:
						configure_level (_t("Destroy all robots"), false, 5, 3, 2, 40f);
						break;
				case 32:
						configure_level (_t("Destroy all robots"), false, 10, 7, 6, 50f);
						break;
				case 33:
						configure_level (_t("Destroy all robots"), false, 6, 3, 2, 50f);
						break;
				case 34:
						configure_level (_t("Destroy all robots"), false, 5, 4, 3, 50f);
						break;
				case 35:
						configure_level (_t("Destroy all robots"), false, 8, 4, 3, 50f);
						break;
				case 36:
						configure_level (_t("Destroy all robots"), false, 4, 2, 1, 40f);
						break;
				case 37:
						configure_level (_t("Destroy all robots"), false, 7, 4, 3, 50f);
						break;
				case 38:
						configure_level (_t("Destroy all robots"), false, 12, 5, 4, 45f);
						break;
				case 39:
						configure_level (_t("Destroy all robots"), false, 13, 7, 6, 50f);
						break;
				case 40:
						configure_level (_t("Destroy all robots"), false, 10, 9, 8, 40f);
						break;
				case 41:
						configure_level (_t("You can break down\nsome columns..."), true, 5, 4, 3, 40f);
						break;
				case 42:
						configure_level (_t("Destroy all robots"), false, 5, 4, 3, 35f);
						break;
				case 43:
						configure_level (_t("Destroy all robots"), false, 10, 5, 4, 45f);
						break;
				case 44:
						configure_level (_t("Destroy all robots"), false, 13, 3, 2, 45f);
						break;
				case 45:
						configure_level (_t("Destroy all robots"), false, 7, 3, 2, 45f);
						break;
				case 46:
						configure_level (_t("Destroy all robots"), false, 15, 6, 5, 45f);
						break;
				case 47:
						configure_level (_t("Destroy all robots"), false, 15, 7, 6, 50f);
						break;
				case 48:
						configure_level (_t("Destroy all robots"), false, 8, 3, 2, 55f);
						break;
				case 49:
						configure_level (_t("Destroy all robots"), false, 7, 5, 4, 55f);
						break;
				case 50:
						configure_level (_t("Destroy all robots"), false, 16, 3, 2, 55f);
						break;
				case 51:
						// Only 12 cases set show_tip to true: levels 1, 2, 7, 8, 13, 20, 41, 51,
						// 61, 86, 95 and 100.
						configure_level (_t("No-gravity boxes\nare not affected\nby gravity"), true, 5, 4, 3, 30f);
						break;
				case 52:
						configure_level (_t("Destroy all robots"), false, 12, 6, 5, 45f);
						break;
				case 53:
						configure_level (_t("Destroy all robots"), false, 10, 6, 5, 55f);
						break;
				case 54:
						configure_level (_t("Destroy all robots"), false, 20, 4, 3, 55f);
						break;
				case 55:
						configure_level (_t("Destroy all robots"), false, 20, 4, 3, 55f);
						break;
				case 56:
						configure_level (_t("Destroy all robots"), false, 14, 7, 6, 55f);
						break;
				case 57:
						configure_level (_t("Destroy all robots"), false, 14, 5, 4, 55f);
						break;
				case 58:
						configure_level (_t("Destroy all robots"), false, 10, 8, 7, 55f);
						break;
				case 59:
						configure_level (_t("Destroy all robots"), false, 10, 3, 2, 55f);
						break;
				case 60:
						configure_level (_t("Destroy all robots"), false, 20, 6, 5, 55f);
						break;
				case 61:
						// Level 61 shows its tip but gives 20 shots against thresholds of 7 and 6,
						// far more spare shots than any other level with a shown tip.
						configure_level (_t("Teleporters can help\nyou... use them!"), true, 20, 7, 6, 35f);
						break;
				case 62:
						configure_level (_t("Destroy all robots"), false, 4, 3, 2, 45f);
						break;
				case 63:
						configure_level (_t("Destroy all robots"), false, 7, 4, 3, 45f);
						break;
				case 64:
						configure_level (_t("Destroy all robots"), false, 12, 6, 5, 45f);
						break;
				case 65:
						configure_level (_t("Destroy all robots"), false, 12, 6, 5, 45f);
						break;
				case 66:
						configure_level (_t("Destroy all robots"), false, 12, 6, 5, 45f);
						break;
				case 67:
						configure_level (_t("Destroy all robots"), false, 10, 7, 6, 45f);
						break;
				case 68:
						configure_level (_t("Destroy all robots"), false, 8, 5, 4, 45f);
						break;
				case 69:
						configure_level (_t("Destroy all robots"), false, 10, 8, 7, 45f);
						break;
				case 70:
						configure_level (_t("Destroy all robots"), false, 10, 8, 7, 45f);
						break;
				case 71:
						configure_level (_t("Destroy all robots"), false, 10, 8, 7, 35f);
						break;
				case 72:
						configure_level (_t("Destroy all robots"), false, 7, 3, 2, 35f);
						break;
				case 73:
						configure_level (_t("Destroy all robots"), false, 10, 6, 5, 35f);
						break;
				case 74:
						configure_level (_t("Destroy all robots"), false, 10, 7, 6, 45f);
						break;
				case 75:
						configure_level (_t("Destroy all robots"), false, 10, 5, 4, 50f);
						break;
				case 76:
						configure_level (_t("Destroy all robots"), false, 14, 7, 6, 50f);
						break;
				case 77:
						configure_level (_t("Destroy all robots"), false, 14, 7, 6, 50f);
						break;
				case 78:
						configure_level (_t("Destroy all robots"), false, 10, 5, 4, 50f);
						break;
				case 79:
						configure_level (_t("Destroy all robots"), false, 10, 5, 4, 50f);
						break;
				case 80:
						configure_level (_t("Destroy all robots"), false, 10, 6, 5, 50f);
						break;
				case 81:
						configure_level (_t("Destroy all robots"), false, 15, 7, 6, 50f);
						break;
				case 82:
						configure_level (_t("Destroy all robots"), false, 15, 7, 6, 50f);
						break;
				case 83:
						configure_level (_t("Destroy all robots"), false, 10, 6, 4, 40f);
						break;
				case 84:
						configure_level (_t("Destroy all robots"), false, 7, 3, 2, 40f);
						break;
				case 85:
						configure_level (_t("Destroy all robots"), false, 10, 5, 4, 40f);
						break;
				case 86:
						configure_level (_t("Use asteroids to destroy\nthe robots!"), true, 10, 9, 8, 40f);
						break;
				case 87:
						configure_level (_t("Destroy all robots"), false, 10, 6, 5, 50f);
						break;
				case 88:
						configure_level (_t("Destroy all robots"), false, 16, 8, 7, 60f);
						break;
				case 89:
						configure_level (_t("Destroy all robots"), false, 20, 12, 11, 60f);
						break;
				case 90:
						configure_level (_t("Destroy all robots"), false, 20, 11, 10, 60f);
						break;
				case 91:
						configure_level (_t("Destroy all robots"), false, 12, 4, 3, 40f);
						break;
				case 92:
						configure_level (_t("Destroy all robots"), false, 10, 5, 4, 40f);
						break;
				case 93:
						configure_level (_t("Destroy all robots"), false, 12, 6, 5, 60f);
						break;
				case 94:
						configure_level (_t("Destroy all robots"), false, 15, 8, 7, 40f);
						break;
				case 95:
						configure_level (_t("Shoot the comet!"), true, 10, 9, 8, 40f);
						break;
				case 96:
						configure_level (_t("Destroy all robots"), false, 20, 10, 9, 60f);
						break;
				case 97:
						configure_level (_t("Destroy all robots"), false, 10, 8, 7, 60f);
						break;
				case 98:
						configure_level (_t("Destroy all robots"), false, 10, 7, 6, 60f);
						break;
				case 99:
						configure_level (_t("Destroy all robots"), false, 5, 4, 3, 50f);
						break;
				case 100:
						// Level 100 is the last numbered case. Any higher or negative number falls
						// through to default.
						configure_level (_t("The last robots! :-)"), true, 12, 10, 9, 50f);
						break;
				default:
						// The default gives 12 shots, thresholds 5 and 4, a hidden tip and camera
						// distance 40; current_level 101, for example, lands here.
						configure_level (_t("Destroy all robots"), false, 12, 5, 4, 40f);
						break;
				}

		}


		/// <summary>
		/// Writes its arguments exactly as passed into the shared static fields, with no range
		/// checks.
		/// </summary>
		static void configure_level (string tip, bool show_tip, int shoots, int stars_3, int stars_2, float cam_distance)
		{
				GameCore.shoots_remaining = shoots;
				GameCore.current_tip = tip;
				GameCore.show_tip = show_tip;
				GameCore.stars_3 = stars_3;
				GameCore.stars_2 = stars_2;
				// The camera distance goes to CameraMotion rather than GameCore, so one call
				// updates two separate static holders.
				CameraMotion.distance = cam_distance;
		}

}
