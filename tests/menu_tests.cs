/*
 * Xunit tests for the main-menu scene, driven by the helpers in game: start wipes prefs and
 * statics, loads main_menu and runs three frames, and each test presses buttons by messaging named
 * objects. The checks read shown objects, labels, prefs, GameManager1 flags and the captured
 * console output, where sounds, opened links and refused purchases appear as lines. Some tests
 * hide panels or set prefs by hand to reach a state directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static game;

public class menu_tests {

	[Fact]
	public void first_launch_asks_the_language_and_applies_it () {
		start ();
		// A first launch opens on the language panel and saves 10 coins, 2 air strikes and 2 medic
		// packs.
		Assert.True (shown ("languages_panel"));
		Assert.False (shown ("main_menu_panel"));
		Assert.Equal (new[] { 10, 2, 2 }, new[] { pref ("total_coins"), pref ("air_strike_count"), pref ("medic_pack_count") });
		// Language 1 is saved and relabels the menu "JOUER".
		press ("Canvas", "language_selection_panel", 1);
		Assert.Equal (1, pref ("language_selected"));
		Assert.Equal ("JOUER", text ("main_menu_panel_label"));
		Assert.True (shown ("header_panel"));
	}

	[Fact]
	public void menu_leads_to_the_chosen_level_and_back () {
		start ();
		press ("Canvas", "language_selection_panel", 0);
		press ("Canvas", "play_btn_presssed");
		press ("Canvas", "back_of_mission_pressed");
		Assert.True (shown ("main_menu_panel"));
		// Mission 2, level 5 is expected to give level_no 85.
		to_weapon_selection (2, 5);
		Assert.Equal (85, GameManager.level_no);
		press ("Weapon_Selection", "back_pressed");
		press ("Canvas", "back_of_level_selection_pressed");
		Assert.True (shown ("main_menu_panel"));
		Assert.DoesNotContain ("no receiver", printed);
	}

	[Fact]
	public void settings_mute_music_and_sound () {
		start ();
		press ("Canvas", "language_selection_panel", 0);
		press ("Canvas", "setting_btn_pressed");
		// Each toggle gets its button as argument; a saved Music of "yes" goes with isMusicMute
		// and a muted camera AudioSource, and a second click saves "no".
		press ("Canvas", "music_clicked", find ("music_btn"));
		press ("Canvas", "sound_clicked", find ("sound_btn"));
		Assert.Equal ("yes", PlayerPrefs.GetString ("Music"));
		Assert.True (GameManager1.isMusicMute && GameManager1.isSoundMute);
		Assert.True (find ("main_camera").GetComponent<AudioSource> ().mute);
		Assert.Equal ("sound_off", find ("sound_btn").GetComponent<Image> ().sprite.name);
		// Splitting gives one part more than the number of clicks, so equal counts mean that back
		// plays no click while sound is muted.
		int clicks = printed.Split ("sound click").Length;
		press ("Canvas", "back_of_setting_pressed");
		Assert.Equal (clicks, printed.Split ("sound click").Length);
		press ("Canvas", "music_clicked", find ("music_btn"));
		Assert.Equal ("no", PlayerPrefs.GetString ("Music"));
		Assert.False (GameManager1.isMusicMute);
	}

	[Fact]
	public void leaving_asks_to_rate_then_to_share_and_quits_on_no () {
		start ();
		press ("Canvas", "exit");
		Assert.True (shown ("want_to_rate") && shown ("share_panel"));
		press ("Canvas", "yes_or_no", 1);
		Assert.True (shown ("rate_us_panel"));
		press ("Canvas", "rate_us_btn_pressed");
		Assert.Contains ("OpenURL " + links.rate_us_link, printed);
		// With both panels hidden by hand, leaving after rating shows only the share panel.
		find ("share_panel").SetActive (false);
		find ("rate_us_panel").SetActive (false);
		press ("Canvas", "exit");
		Assert.False (shown ("rate_us_panel"));
		Assert.True (shown ("share_panel"));
		// With yes_no_rate_us at -1, answering 0 asks the host to quit.
		PlayerPrefs.SetInt ("yes_no_rate_us", -1);
		press ("Canvas", "exit");
		press ("Canvas", "yes_or_no", 0);
		Assert.True (Host.QuitRequested);
	}

	[Fact]
	public void links_open_their_pages_and_share_the_game () {
		start ();
		// The links must open in the order pressed, with share_game opening the rate link;
		// Substring(8) cuts "OpenURL " and Trim drops trailing whitespace.
		foreach (string button in new[] { "more_game_pressed", "privacy_btn", "fb_link", "share_game" }) press ("Canvas", button);
		Assert.Equal (new[] { links.more_games_link, links.privacy_link, links.fb_link, links.rate_us_link },
			printed.Split ('\n').Where (l => l.StartsWith ("OpenURL ")).Select (l => l.Substring (8).Trim ()));
	}

	[Fact]
	public void store_opens_over_a_panel_and_back_returns_to_it () {
		start ();
		press ("Canvas", "language_selection_panel", 0);
		press ("Canvas", "setting_btn_pressed");
		press ("Canvas", "open_store_panel");
		Assert.True (shown ("store"));
		// The settings panel is hidden by hand, so back must show it again itself.
		find ("setting_menu_panel").SetActive (false);
		press ("store", "back_pressed");
		Assert.False (shown ("store"));
		Assert.True (shown ("setting_menu_panel"));
	}

	[Fact]
	public void coin_packs_show_their_labels_and_every_purchase_is_refused () {
		start ();
		press ("Canvas", "open_nec_panel");
		Assert.Equal ("500", text ("pack_1_coins"));
		Assert.Equal ("$14.99", text ("pack_5_price"));
		press ("nec_panel", "buy_coins_pack_fifth");
		press ("Canvas", "remove_ads");
		Assert.Contains ("cash pack 5 refused", printed);
		Assert.Contains ("remove ads refused", printed);
		Assert.Equal (10, pref ("total_coins"));
	}

	[Fact]
	public void weapon_selection_wraps_and_buys_with_coins_only () {
		start ();
		to_weapon_selection ();
		Assert.Equal ("10", text ("weapon_coins"));
		Assert.True (shown ("gun_1"));
		// Previous from gun 1 wraps to gun 3; its price exceeds the 10 coins, so the weapon stays
		// 1.
		press ("Weapon_Selection", "prev_weapon_btn_click");
		Assert.True (shown ("gun_3") && shown ("blip_3") && !shown ("blip_1"));
		press ("Weapon_Selection", "buy_weapon", find ("gun_3_price").GetComponent<Text> ());
		Assert.True (shown ("not_enough_coins"));
		Assert.Equal (1, game_data.Instance.get_ist_weapon_no ());
		// Buying gun 2 takes 5 of the 10 coins and makes it the chosen weapon.
		press ("Weapon_Selection", "next_weapon_btn_click", 2);
		press ("Weapon_Selection", "buy_weapon", find ("gun_2_price").GetComponent<Text> ());
		Assert.Equal (2, game_data.Instance.get_ist_weapon_no ());
		Assert.Equal ("5", text ("weapon_coins"));
		press ("Weapon_Selection", "next_pressed");
		Assert.True (shown ("store"));
		Assert.False (shown ("Weapon_Selection"));
	}

	[Fact]
	public void upgrades_cost_coins_up_to_the_final_level () {
		start ();
		to_weapon_selection ();
		// The bar fills 0.2 per level. The first upgrade costs 5 and the next costs 40, which is
		// refused until 40 coins are set; at level 3 the bar reads 0.6 and the button hides.
		Assert.Equal (0.2f, find ("damage_bar").GetComponent<Image> ().fillAmount, 3);
		Assert.Equal ("5", text ("damage_price"));
		press ("damage", "upgrade_pressed");
		Assert.Equal (2, pref ("weapon_1_damage"));
		Assert.Equal ("5", text ("weapon_coins"));
		Assert.Equal ("40", text ("damage_price"));
		press ("damage", "upgrade_pressed");
		Assert.Equal (2, pref ("weapon_1_damage"));
		Assert.True (shown ("not_enough_coins"));
		PlayerPrefs.SetInt ("total_coins", 40);
		press ("damage", "upgrade_pressed");
		Assert.Equal (0.6f, find ("damage_bar").GetComponent<Image> ().fillAmount, 3);
		Assert.False (shown ("damage_upgrade_btn"));
		Assert.Equal ("", text ("damage_price"));
	}

	[Fact]
	public void loading_screen_counts_up_holds_at_99_then_changes_scene () {
		start ();
		to_weapon_selection ();
		press ("Weapon_Selection", "play_btn_pressed");
		List<string> seen = new List<string> ();
		// One label is read per frame until the scene changes; 99% must hold for 15 frames before
		// Done.
		while (scene == "main_menu") {
			seen.Add (text ("loading_percentage"));
			frames (1);
		}
		Assert.Equal (new[] { "0%", "25%", "50%", "74%", "99%", "Done" }, seen.Distinct ());
		Assert.Equal (15, seen.Count (shown_now => shown_now == "99%"));
		Assert.True (shown ("ingame_panel"));
	}

	[Fact]
	public void popups_scale_in_then_show_their_buttons_also_while_paused () {
		start ();
		// Unpaused, the buttons appear after the press frame plus 14; at timeScale 0 they still
		// appear, but only after the press frame plus 34.
		press ("Canvas", "exit");
		Assert.False (shown ("want_to_rate_buttons"));
		frames (14);
		Assert.True (shown ("want_to_rate_buttons"));
		Assert.Equal (1f, find ("want_to_rate").transform.localScale.x, 3);
		Time.timeScale = 0;
		find ("want_to_rate").SetActive (false);
		press ("Canvas", "exit");
		frames (32);
		Assert.False (shown ("want_to_rate_buttons"));
		frames (2);
		Assert.True (shown ("want_to_rate_buttons"));

		// One paced by its hit sound: muted and paused it still ends; with sound it spawns its effect too.
		GameObject rate = find ("Canvas").GetComponent<main_menu_1> ().rate_us_panel;
		// An AudioSource and hit clip make the panel wait on its sound; muted and paused, it still
		// ends within 35 frames.
		popup_scaling paced = rate.GetComponent<popup_scaling> ();
		rate.AddComponent<AudioSource> ();
		paced.is_sound_depended = true;
		paced.hit_sound = new AudioClip { name = "hit" };
		paced.sound_end_effect = new GameObject ("hit_effect");
		GameManager1.isSoundMute = true;
		press ("Canvas", "yes_or_no", 1);
		frames (34);
		Assert.True (shown ("rate_us_panel_buttons"));
		// With sound on and time running, the end effect is cloned as well.
		GameManager1.isSoundMute = false;
		Time.timeScale = 1;
		rate.SetActive (false);
		press ("Canvas", "yes_or_no", 1);
		frames (70);
		Assert.True (shown ("hit_effect(Clone)") && shown ("rate_us_panel_buttons"));
	}
}
