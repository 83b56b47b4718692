using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the example's own scenes through the engine stand-in, as the example does.
static class game {
	static StringWriter output;
	public static string printed => output.ToString ();

	// A first launch: nothing saved yet.
	public static void start (string scene = "main_menu") {
		PlayerPrefs.DeleteAll ();
		GameManager1.make_weapon_selection = GameManager1.isMusicMute = GameManager1.isSoundMute = false;
		InGameGUI.rate_us_iterator = 1;
		Time.timeScale = 1;
		UnityEngine.Random.InitState (1);
		output = new StringWriter ();
		Console.SetOut (output);
		scenes.register ();
		SceneManager.LoadScene (scene);
		frames (3);
	}

	// Into the level the way a player goes: language, play, mission, level, play.
	public static void to_level (int mission = 0, int level = 1) {
		start ();
		press ("Canvas", "language_selection_panel", 0);
		to_weapon_selection (mission, level);
		press ("Weapon_Selection", "play_btn_pressed");
		frames (30);
	}

	public static void to_weapon_selection (int mission = 0, int level = 1) {
		press ("Canvas", "play_btn_presssed");
		press ("Canvas", "mission_btn_pressed", mission);
		press ("Canvas", "level_btn_pressed", level);
	}

	public static void frames (int count) {
		for (int i = 0; i < count; i++) Host.RunFrame ();
	}

	// A button press, then a frame.
	public static void press (string name, string method, object argument = null) {
		find (name).SendMessage (method, argument);
		Host.RunFrame ();
	}

	public static GameObject find (string name) { return GameObject.Find (name); }
	public static bool shown (string name) { return GameObject.Find (name) != null; }
	public static string text (string name) { return find (name).GetComponent<Text> ().text; }
	public static int pref (string key) { return PlayerPrefs.GetInt (key); }
	public static InGameGUI gui => find ("Canvas").GetComponent<InGameGUI> ();
	public static string scene => SceneManager.GetActiveScene ().name;
}
