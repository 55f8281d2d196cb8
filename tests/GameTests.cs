/*
 * Each test joins its commands with "; " into one input script and feeds it to a new run of
 * example.dll through Play. It then checks the screens that come back: element 0 is the opening
 * screen and element i is the screen after the i-th understood command. All runs in one test share
 * a single preferences file, which is deleted in Dispose. Saved stars and laser times therefore
 * carry from one Play call to the next, and a test can seed them with File.WriteAllText first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// What the program does, each part played through the built start as its own process (the game's state is static).
public class GameTests : IDisposable
{
	// Screen pixels from the top left on the 1280 x 720 screen.
	const string Play_ = "click 100 680", Credits = "click 600 680", Quit = "click 1000 680";
	const string Yes = "click 400 432", No = "click 880 432", Ok = "click 640 432";
	const string Forward = "click 1200 400", Back = "click 50 400", GridMenu = "click 640 690", Level1 = "click 300 120";
	const string HudMenu = "click 1175 116", Laser = "click 990 116", Restart = "click 805 116";
	const string DebugButton = "click 1200 640";
	/// <summary>
	/// Prefix of the star total label on the level grid; tests append the quoted number they
	/// expect, such as "\"0\"" on an empty preferences file.
	/// </summary>
	const string StarTotal = "Label (1088, 648, 256x72) ";

	/// <summary>
	/// Passed to the game as its argument. GetTempFileName makes a new empty file for each test
	/// instance, so progress starts blank unless the test writes the file first.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	public void Dispose() { File.Delete(prefs); }

	// Each printed screen, from the first one on.
	List<string> Play(string commands, string lang = "C.UTF-8", string dir = "")
	{
		// Output is decoded as UTF-8 so the accented Spanish texts compare equal.
		ProcessStartInfo start = new ProcessStartInfo("dotnet") {
			WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		start.ArgumentList.Add(prefs);
		// LANG chooses the language: the default C.UTF-8 gives the English texts and es_ES.UTF-8
		// gives the Spanish ones.
		start.Environment["LANG"] = lang;
		using Process game = Process.Start(start);
		// Each "; " becomes a line break, so the game reads one command per line. Closing the
		// input right after lets the run end once the last command is read.
		game.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
		game.StandardInput.Close();
		// stderr is drained in the background and never checked, so a full pipe cannot stall the
		// game and, with it, ReadToEnd.
		game.StandardError.ReadToEndAsync();
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		// Every screen starts with the marker "== time". Splitting on it and skipping the text
		// before the first marker leaves one element per screen, each beginning with its time
		// value. Text printed between screens, such as "Not understood", stays in the element of
		// the screen before it.
		return output.Split("== time").Skip(1).ToList();
	}

	/// <summary>
	/// Counts non-overlapping occurrences: a screen holding the text twice splits into three parts,
	/// giving 2.
	/// </summary>
	static int Count(string screen, string text) { return screen.Split(text).Length - 1; }

	[Fact]
	public void It_starts_on_the_menu()
	{
		// None of the three commands is understood, so no screen follows the first and all three
		// replies land in it.
		List<string> s = Play("jump; click 1; wait x");
		string menu = s[0];
		Assert.Single(s);
		Assert.Equal(3, Count(menu, "Not understood"));
		Assert.Contains("scene level0", menu);
		Assert.Contains("Label (0, 180, 1280x252) \"", menu);
		Assert.Contains("\"Play\"", menu);
		Assert.Contains("\"Credits\"", menu);
		Assert.Contains("\"Quit\"", menu);
	}

	[Fact]
	public void Play_opens_the_level_grid_which_pages_and_returns_to_the_menu()
	{
		// 900 120 is a locked tile, so the grid stays in place with a forbidden sound. Forward
		// shows the page starting at 11 with all ten tiles locked, and Back returns to page 1.
		List<string> s = Play(string.Join("; ", Play_, "click 900 120", Forward, Back, GridMenu));
		Assert.Contains("\"Select level\"", s[1]);
		Assert.Equal(9, Count(s[1], "icon_lock"));
		Assert.Contains("Texture (658, 72, 64x64) icon_lock", s[1]);
		Assert.Contains(StarTotal + "\"0\"", s[1]);
		Assert.Contains("scene level0", s[2]);
		Assert.Contains("sounds sound_forbidden", s[2]);
		Assert.Contains("Label (134, 58, 512x108) \"11\"", s[3]);
		Assert.Equal(10, Count(s[3], "icon_lock"));
		Assert.Contains("Label (134, 58, 512x108) \"1\"", s[4]);
		Assert.Contains("\"Play\"", s[5]);
	}

	[Fact]
	public void Level_one_shows_its_tip_then_the_hud()
	{
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok));
		Assert.Contains("scene level1", s[2]);
		Assert.Contains("Box (64, 216, 1152x216) \"Tap to shoot!\"", s[2]);
		// The label at 537 counts shots: it starts at 10 and drops by one per tap in the tests
		// below.
		Assert.Contains("Label (208, 36, 160x160) \"2\"", s[3]);
		Assert.Contains("Label (537, 36, 160x160) \"10\"", s[3]);
		Assert.DoesNotContain("Tap to shoot!", s[3]);
	}

	[Fact]
	public void Dragging_turns_the_view_round_the_target_without_firing_while_a_tap_fires()
	{
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok, "drag 400 300 200 0", "click 515 360"));
		// The captured group is the camera's coordinates, split into components so that x and y
		// can be compared on their own.
		string[] before = Regex.Match(s[3], @"Main Camera \((.*?)\)").Groups[1].Value.Split(", ");
		string[] after = Regex.Match(s[4], @"Main Camera \((.*?)\)").Groups[1].Value.Split(", ");
		Assert.NotEqual(before[0], after[0]);
		Assert.Equal(before[1], after[1]);
		Assert.Contains("Label (537, 36, 160x160) \"10\"", s[4]);
		Assert.DoesNotContain("s_laser", s[4]);
		Assert.Contains("Label (537, 36, 160x160) \"9\"", s[5]);
		Assert.Contains("sounds s_laser", s[5]);
	}

	[Fact]
	public void The_keys_save_a_screenshot_hide_and_show_the_gui_and_freeze_and_resume_time()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		// The run uses a new working directory so that the screenshot from key S can be counted.
		// Commands 4 to 10 are: screenshot, hide gui, show gui, freeze, wait, resume, wait.
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok, "key S", "key Keypad1", "key Keypad2", "key Keypad3", "wait 1", "key Keypad4", "wait 1"), dir: dir);
		int screenshots = Directory.GetFiles(dir, "screenshot*.png").Length;
		// Deleted before the asserts, so a failing test leaves no directory behind.
		Directory.Delete(dir, true);
		Assert.Equal(1, screenshots);
		Assert.DoesNotContain("\ngui ", s[5]);
		Assert.Contains("\ngui ", s[6]);
		// Each element begins with its time value, the text before " scene". If it is equal across
		// wait 1, time stood still after Keypad3; if it differs, time runs again after Keypad4.
		Assert.Equal(s[7].Split(" scene")[0], s[8].Split(" scene")[0]);
		Assert.NotEqual(s[9].Split(" scene")[0], s[10].Split(" scene")[0]);
	}

	[Fact]
	public void Loading_a_level_a_minute_after_the_last_ad_shows_an_interstitial_ad()
	{
		// wait 60 passes the one-minute mark; Restart and Yes then reload the level as the sixth
		// screen, where the ad log must first appear.
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok, "wait 60", Restart, Yes));
		Assert.DoesNotContain("interstitial", string.Concat(s.Take(6)));
		Assert.Contains("log Ads stand-in: interstitial ad", s[6]);
	}

	[Fact]
	public void Shooting_both_robots_clears_the_level_saves_its_stars_and_opens_the_next()
	{
		// The two taps hit the two robots, wait 4 lets the level finish, and No on the result
		// dialog goes on to level 2.
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok, "click 515 360", "click 765 360", "wait 4", No));
		Assert.Contains("sounds s_laser", s[4]);
		Assert.Contains("\"Level complete\"", s[6]);
		Assert.DoesNotContain("object RobotEasy", s[6]);
		Assert.Equal(2, Count(s[6], "icon_star_on"));
		Assert.Equal(1, Count(s[6], "icon_star_off"));
		Assert.StartsWith("level_stars=2,0,", File.ReadAllText(prefs));
		Assert.Contains("scene level2", s[7]);
	}

	[Fact]
	public void Spending_every_shot_with_a_robot_left_fails_the_level_which_reloads_or_leaves()
	{
		// Ten taps low on the screen spend all ten shots without clearing the level.
		string taps = string.Concat(Enumerable.Repeat("; click 640 600", 10));
		// Screen 13 follows the tenth tap and 14 is the failure after wait 3. Yes reloads at 15
		// with the tip, which Ok closes at 16. The second round fails at 27, and No at 28 leaves
		// for the grid.
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok) + taps + "; wait 3; " + Yes + "; " + Ok + taps + "; wait 3; " + No);
		Assert.Contains("\"0\"", s[13]);
		Assert.Contains("\"Level failed, try again\"", s[14]);
		Assert.Contains("\"Tap to shoot!\"", s[15]);
		Assert.Contains("Label (537, 36, 160x160) \"10\"", s[16]);
		Assert.Contains("\"Level failed, try again\"", s[27]);
		Assert.Contains("scene level0", s[28]);
		Assert.Contains("\"Select level\"", s[28]);
	}

	[Fact]
	public void The_first_level_of_a_chapter_asks_for_enough_stars()
	{
		// Ten levels at one star each give a total of 10, below the 24 asked for below.
		File.WriteAllText(prefs, "level_stars=1,1,1,1,1,1,1,1,1,1\n");
		// After Forward, the Level1 position is the first tile of the page starting at 11; 640 648
		// closes the warning.
		List<string> s = Play(string.Join("; ", Play_, Forward, Level1, "click 640 648"));
		Assert.Contains(StarTotal + "\"10\"", s[2]);
		Assert.Contains("\"Not enough stars\"", s[3]);
		Assert.Contains("\"You need at least 24 stars", s[3]);
		Assert.Contains("scene level0", s[3]);
		Assert.Contains("\"Select level\"", s[4]);
	}

	[Fact]
	public void The_restart_and_exit_dialogs_answer_yes_and_no()
	{
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok, Restart, No, Restart, Yes, Ok, HudMenu, No, HudMenu, Yes));
		Assert.Contains("\"Restart level?\"", s[4]);
		Assert.DoesNotContain("Restart level?", s[5]);
		Assert.Contains("Texture (1095, 36, 160x160) icon_menu", s[5]);
		Assert.Contains("\"Tap to shoot!\"", s[7]);
		Assert.Contains("\"Exit to main menu?\"", s[9]);
		Assert.Contains("Texture (1095, 36, 160x160) icon_menu", s[10]);
		Assert.Contains("scene level1", s[10]);
		Assert.Contains("\"Select level\"", s[12]);
	}

	[Fact]
	public void The_dark_matter_laser_clears_a_level_once_a_day_and_not_from_level_80()
	{
		// Laser and Yes clear level 1. After No and Ok the game is on level 2, where a second
		// Laser gets only the once-a-day message.
		List<string> s = Play(string.Join("; ", Play_, Level1, Ok, Laser, Yes, "wait 3", No, Ok, Laser));
		Assert.Contains("Shoot laser now?\"", s[4]);
		Assert.DoesNotContain("object RobotEasy", s[5]);
		Assert.Contains("sound_atomic", s[5]);
		// The saved value must start with a nonzero digit or a minus sign, so an entry left at 0
		// fails.
		Assert.Matches("ts_atomic=[1-9-]", File.ReadAllText(prefs));
		Assert.Contains("\"Level complete\"", s[6]);
		Assert.Contains("scene level2", s[8]);
		Assert.Contains("each 24 hours.\"", s[9]);
		Assert.DoesNotContain("Shoot laser now?", s[9]);

		// Rewriting the file drops ts_atomic, so the refusal below comes from level 80 and not
		// from the daily limit.
		File.WriteAllText(prefs, "level_stars=" + string.Join(",", Enumerable.Repeat(3, 79)) + "\n");
		s = Play(string.Join("; ", Play_, Forward, Forward, Forward, Forward, Forward, Forward, Forward, "click 900 580", Laser));
		Assert.Contains("scene level80", s[9]);
		Assert.Contains("\"The magnetic field of the\\nnearby star is blocking the laser.\"", s[10]);
	}

	[Fact]
	public void The_secret_corners_of_the_credits_turn_on_debug_mode_and_its_screen()
	{
		// One round of the four corners; it is clicked twice, and the checks show that seven
		// clicks are not enough while the eighth brings the debug icon.
		string corners = "click 100 100; click 1180 100; click 100 620; click 1180 620";
		// With debug mode on, 1100 70 on the debug screen raises the grid total to 300, and 380 70
		// brings it back to 0.
		List<string> s = Play(string.Join("; ", Credits, corners, corners, "wait 1", DebugButton, "click 1100 70", Play_, DebugButton, "click 380 70", Play_));
		Assert.Contains("\"Credits\"", s[1]);
		Assert.DoesNotContain("icon_debug", s[8]);
		Assert.Contains("icon_debug", s[9]);
		Assert.Contains(" FPS\"", s[10]);
		Assert.Contains("\"3 Stars\"", s[11]);
		Assert.Contains("\"Reset Player Prefs\"", s[11]);
		Assert.Contains("\"Ending sequence\"", s[11]);
		Assert.Contains(StarTotal + "\"300\"", s[13]);
		Assert.Contains(StarTotal + "\"0\"", s[16]);
	}

	[Fact]
	public void The_ending_shows_its_lines_in_turn_then_the_menu_button()
	{
		// key X is used in place of the corner clicks to reach the debug button; 100 200 starts
		// the ending, and each wait brings the next line.
		List<string> s = Play(string.Join("; ", Credits, "key X", DebugButton, "click 100 200", "wait 3", "wait 6", "wait 6", "wait 6", "click 640 584"));
		Assert.Contains("scene level-1", s[4]);
		Assert.Contains("\"Congratulations!\\nAll robots have been destroyed.\"", s[5]);
		Assert.Contains("\"The galaxy is safe again.\"", s[6]);
		Assert.Contains("\"Now you can return home as a hero.\"", s[7]);
		Assert.DoesNotContain("icon_menu", s[7]);
		Assert.Contains("\"THE END\"", s[8]);
		Assert.Contains("Texture (560, 504, 160x160) icon_menu", s[8]);
		Assert.Contains("\"Play\"", s[9]);
	}

	[Fact]
	public void Quit_asks_first_and_yes_ends_the_program()
	{
		// Yes ends the program, so wait 1 prints nothing and only five screens remain.
		List<string> s = Play(string.Join("; ", Quit, No, Quit, Yes, "wait 1"));
		Assert.Contains("\"Do you really\\nwant to quit?\"", s[1]);
		Assert.Contains("\"Play\"", s[2]);
		Assert.Equal(5, s.Count);
	}

	[Fact]
	public void In_Spanish_the_menu_and_the_credits_are_translated()
	{
		List<string> s = Play(Credits, "es_ES.UTF-8");
		Assert.Contains("\"Jugar\"", s[0]);
		Assert.Contains("\"Créditos\"", s[0]);
		Assert.Contains("\"Salir\"", s[0]);
		// The \\n in these expected texts is a backslash and n as printed, not a line break.
		Assert.Contains("Música\\n", s[1]);
		Assert.Contains("Texturas\\n", s[1]);
		Assert.Contains("Modelo barril\\n", s[1]);
	}

	[Fact]
	public void Progress_saved_in_one_run_is_there_in_the_next()
	{
		// Clearing level 1 with the laser saves one star. The second run reads the same file, so
		// it shows a total of 1 and one lock fewer.
		Play(string.Join("; ", Play_, Level1, Ok, Laser, Yes, "wait 3"));
		List<string> s = Play(Play_);
		Assert.Contains(StarTotal + "\"1\"", s[1]);
		Assert.Equal(8, Count(s[1], "icon_lock"));
	}
}
