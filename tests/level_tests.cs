/*
 * Xunit tests for the level scene, driven through the static helpers of game. In each test,
 * to_level wipes saved prefs and statics, walks the menus and runs 30 frames. The test then sends
 * messages to objects found by name, steps frames, and checks texts, shown objects, prefs,
 * GameManager counters and the captured console output. Because start deletes all prefs, a test
 * that calls to_level twice begins its second half from a fresh first launch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static game;

public class level_tests {

	[Fact]
	public void hud_shows_kills_health_items_and_switches_gun () {
		to_level ();
		// A fresh level shows no kills, full health, and the two air strikes and two medic kits
		// that the first launch saves.
		Assert.Equal (new[] { "0", "100", "2", "2" }, new[] { text ("kills_count"), text ("health_count"), text ("air_strike_count"), text ("medic_kit_count") });
		// The first switch_gun hides the gun and shows the launcher, its rocket count and the
		// rocket sprite; the second press shows the gun again and hides the count.
		press ("Canvas", "switch_gun");
		Assert.True (shown ("rocket_launcher") && shown ("rocket_count_left"));
		Assert.False (shown ("gun"));
		Assert.Equal ("rocket", find ("switch_gun_btn").GetComponent<Image> ().sprite.name);
		press ("Canvas", "update_rocket_count_left", 7);
		Assert.Equal ("7", text ("rocket_count_left"));
		press ("Canvas", "switch_gun");
		Assert.True (shown ("gun"));
		Assert.False (shown ("rocket_count_left"));
	}

	[Fact]
	public void health_above_100_becomes_armour_and_stops_at_0 () {
		to_level ();
		// A negative change raises health, and what goes past 100 shows as armour: 100 minus -30
		// is 130, shown as 100 health and 30 armour.
		press ("Canvas", "health_changes", -30);
		Assert.Equal (new[] { "100", "30" }, new[] { text ("health_count"), text ("armour_count") });
		press ("Canvas", "health_changes", 0);
		Assert.False (shown ("armour_label"));
		// Damage beyond what is left must leave health at 0, not negative.
		press ("Canvas", "health_changes", 120);
		Assert.Equal ("0", text ("health_count"));
	}

	[Fact]
	public void pause_freezes_the_game_until_resume_and_restart_and_home_load () {
		to_level ();
		// Pausing sets timeScale to 0. The drone position is then compared exactly, because
		// Assert.Equal falls back to the struct's field-by-field Equals rather than the tolerant
		// == of Vector3.
		press ("Canvas", "paused_btn_pressed");
		Assert.Equal (0, Time.timeScale);
		Vector3 drone_at = find ("drone").transform.position;
		frames (60);
		Assert.Equal (drone_at, find ("drone").transform.position);
		Assert.True (shown ("pause_panel_buttons"));
		press ("Canvas", "resume_pressed");
		Assert.Equal (1, Time.timeScale);
		Assert.True (shown ("ingame_panel"));
		// The 40 damage taken before restarting shows the reload: health must read 100 again in
		// the scene named "1".
		find ("Player").SendMessage ("damage_is", 40);
		press ("Canvas", "restart_btn_pressed");
		frames (30);
		Assert.Equal ("1", scene);
		Assert.Equal ("100", text ("health_count"));
		press ("Canvas", "home_btn_pressed");
		frames (30);
		Assert.Equal ("main_menu", scene);
	}

	[Fact]
	public void only_the_first_end_counts_and_a_win_pays_and_unlocks () {
		to_level ();
		// With two helicopters counted, a failure followed by a success must leave the fail panel,
		// the starting 10 coins and one unlocked level, so only the first game_is_ended counts.
		GameManager.heli_destroyed = 2;
		press ("Canvas", "game_is_ended", false);
		press ("Canvas", "game_is_ended", true);
		Assert.True (shown ("level_fail_panel"));
		Assert.Equal (new[] { 10, 1 }, new[] { pref ("total_coins"), pref ("levels_unlocked") });
		press ("Canvas", "buy_button_pressed");
		Assert.True (shown ("store_panel"));
		press ("store_panel", "back_pressed");
		Assert.True (shown ("level_fail_panel"));

		// to_level restarts from a first launch, so 30 is the starting 10 plus the 20 this win
		// shows, and unlocked levels go from 1 to 2.
		to_level ();
		GameManager.heli_destroyed = 2;
		press ("Canvas", "game_is_ended", true);
		Assert.True (shown ("level_success_panel"));
		Assert.Equal ("20", text ("game_end_coins"));
		Assert.Equal (new[] { 30, 2 }, new[] { pref ("total_coins"), pref ("levels_unlocked") });
		Assert.Contains ("sound mission_accomplished", printed);
	}

	[Fact]
	public void unlocks_come_only_from_the_highest_level_and_level_10_brings_air_strikes () {
		// Winning level 3 with 5 unlocked leaves 5. Winning level 9 with 9 unlocked raises it to
		// 10 and lifts air strikes from the starting 2 to 5.
		to_level (0, 3);
		PlayerPrefs.SetInt ("levels_unlocked", 5);
		press ("Canvas", "game_is_ended", true);
		Assert.Equal (5, pref ("levels_unlocked"));
		to_level (0, 9);
		PlayerPrefs.SetInt ("levels_unlocked", 9);
		press ("Canvas", "game_is_ended", true);
		Assert.Equal (new[] { 10, 5 }, new[] { pref ("levels_unlocked"), pref ("air_strike_count") });
	}

	[Fact]
	public void next_level_goes_to_the_menu_after_21_31_and_61 () {
		foreach (int level in new[] { 20, 30, 60 }) {
			// Each pass expects level_no to end one above the level pressed (21, 31 or 61) and the
			// scene to return to the main menu with weapon selection off.
			to_level (0, level);
			press ("Canvas", "game_is_ended", true);
			press ("Canvas", "next_button_pressed");
			frames (30);
			Assert.Equal ("main_menu", scene);
			Assert.False (GameManager1.make_weapon_selection);
			Assert.Equal (level + 1, GameManager.level_no);
		}
	}

	[Fact]
	public void air_strike_and_medic_kit_are_spent_or_open_the_store () {
		to_level ();
		// After 40 damage, a medic kit brings health back to 100 and the kits from 2 to 1.
		find ("Player").SendMessage ("damage_is", 40);
		press ("Canvas", "medi_kit_pressed");
		Assert.Equal (new[] { "100", "1" }, new[] { text ("health_count"), text ("medic_kit_count") });
		// An air strike must remove the drone and both helicopter objects, count one drone and two
		// helicopters destroyed, and spend one of the two strikes.
		press ("Canvas", "air_strike_pressed");
		Assert.False (shown ("drone") || shown ("heli") || shown ("heli_patrol"));
		Assert.Equal (new[] { 1, 2 }, new[] { GameManager.drone_destroyed, GameManager.heli_destroyed });
		Assert.Equal (1, pref ("air_strike_count"));
		Assert.Contains ("sound air_strike", printed);
		// refresh_values makes the GUI reread the zeroed pref; with no strikes left, the button
		// opens the store over the in-game panel, and back returns to it.
		PlayerPrefs.SetInt ("air_strike_count", 0);
		press ("Canvas", "refresh_values");
		press ("Canvas", "air_strike_pressed");
		Assert.True (shown ("store_panel"));
		Assert.False (shown ("ingame_panel"));
		press ("store_panel", "back_pressed");
		Assert.True (shown ("ingame_panel"));
	}

	[Fact]
	public void after_a_level_rate_then_share_prompts_and_their_coins () {
		to_level ();
		PlayerPrefs.SetInt ("yes_no_rate_us", 1);
		press ("Canvas", "game_is_ended", true);
		Assert.True (shown ("rate_us_panel"));
		press ("Canvas", "rate_us_pressed");
		Assert.Contains ("OpenURL " + links.rate_us_link, printed);

		// Once rated, the share prompt comes at every other level end.
		press ("Canvas", "restart_btn_pressed");
		frames (30);
		press ("Canvas", "game_is_ended", true);
		Assert.True (shown ("share_us_panel"));
		press ("Canvas", "share_game");
		// Sharing is expected to pay 100, shown in game_end_coins, and the reward video to pay it
		// again: 110 plus 100 is 210, shown doubled as 200.
		Assert.Equal (110, pref ("total_coins"));
		Assert.Equal ("100", text ("game_end_coins"));
		press ("Canvas", "reward_video_add_coins");
		Assert.Equal (210, pref ("total_coins"));
		Assert.Equal ("200", text ("double_coins"));
	}

	[Fact]
	public void saved_rockets_only_go_down () {
		to_level ();
		// With 10 saved, a remaining count of 50 leaves 10, while 3 replaces it, so the saved
		// count only goes down.
		PlayerPrefs.SetInt ("saved_missiles", 10);
		gui.rocket_remaining = 50;
		press ("Canvas", "check_for_rockets");
		Assert.Equal (10, pref ("saved_missiles"));
		gui.rocket_remaining = 3;
		press ("Canvas", "check_for_rockets");
		Assert.Equal (3, pref ("saved_missiles"));
		Assert.Equal (enemy_spawner.max_rockets, gui.total_level_rockets);
	}

	[Fact]
	public void drone_flies_to_its_slot_fires_patrols_and_dies_past_700_once () {
		to_level ();
		drone_controller drone = find ("drone").GetComponent<drone_controller> ();
		// Up to 600 frames run until drone_controller turns itself off; drone_moving must then be
		// on, with the drone within 2 units of either slot.
		for (int i = 0; i < 600 && drone.enabled; i++) frames (1);
		Assert.True (find ("drone").GetComponent<drone_moving> ().enabled);
		Assert.True (Vector3.Distance (find ("drone").transform.position, find ("drone_slot_0").transform.position) < 2
			|| Vector3.Distance (find ("drone").transform.position, find ("drone_slot_1").transform.position) < 2);
		Vector3 stopped_at = find ("drone").transform.position;
		// After 240 more frames the drone must have moved and the player must have taken damage.
		frames (240);
		Assert.NotEqual (stopped_at, find ("drone").transform.position);
		Assert.NotEqual ("100", text ("health_count"));
		// 700 damage leaves the drone alive and two more points pass 700; the extra explode call
		// must not count a second kill, so drone_destroyed ends at 1.
		drone.damage_is (700);
		frames (1);
		Assert.True (shown ("drone"));
		drone.damage_is (1);
		drone.damage_is (1);
		drone.explode ();
		frames (1);
		Assert.False (shown ("drone"));
		Assert.True (shown ("explosion(Clone)"));
		Assert.Equal (1, GameManager.drone_destroyed);
	}

	[Fact]
	public void helicopter_flies_to_its_slot_fires_animates_and_dies_past_1500_once () {
		to_level ();
		// The wait ends when the console shows the heli animation, or after 600 frames.
		for (int i = 0; i < 600 && !printed.Contains ("animation heli_animation"); i++) frames (1);
		Assert.True (Vector3.Distance (find ("heli").transform.position, find ("heli_slot_0").transform.position) < 2);
		Vector3 patrol_at = find ("heli_patrol").transform.position;
		frames (150);
		Assert.NotEqual (patrol_at, find ("heli_patrol").transform.position);
		Assert.NotEqual ("100", text ("health_count"));
		heli_controller heli = find ("heli").GetComponent<heli_controller> ();
		// As with the drone, 1500 damage is not enough, and the explicit explode after the two
		// further hits still leaves one helicopter counted.
		heli.damage_is (1500);
		frames (1);
		Assert.True (shown ("heli"));
		heli.damage_is (1);
		heli.damage_is (1);
		heli.explode ();
		frames (1);
		Assert.False (shown ("heli"));
		Assert.Equal (1, GameManager.heli_destroyed);
	}

	[Fact]
	public void the_player_fails_the_level_at_zero_health () {
		to_level ();
		// 99 damage leaves the player alive; the 100th point brings the fail panel.
		find ("Player").SendMessage ("damage_is", 99);
		frames (1);
		Assert.False (shown ("level_fail_panel"));
		find ("Player").SendMessage ("damage_is", 1);
		frames (1);
		Assert.True (shown ("level_fail_panel"));
	}
}
