/*
 * Drives the in-game HUD and its pause, success, fail, store and rating panels. It turns button
 * presses into panel swaps, time-scale changes and SendMessage calls to the loader, camera, player
 * and ads objects. Start pulls in the level number, rocket limit and store controller. Later,
 * game_is_ended runs once per scene: it tallies coins from the GameManager kill counts, saves
 * coins and unlocks to PlayerPrefs, shows the result panel and sets Mode to 2 one second later.
 * Mode is 0 while playing, 1 while paused and 2 after the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InGameGUI : MonoBehaviour
{
	/// <summary>
	/// Static, so the count of ad requests lasts across scene loads; show_ads raises it only when
	/// an ads object exists.
	/// </summary>
	public  static int ads_counter = 0;

	/// <summary>
	/// is_game_ended stops game_is_ended from running twice; game_status holds the win (true) or
	/// loss (false) passed to it.
	/// </summary>
	bool is_game_ended = false,game_status = false;
	int soldier_killed = 0,humvee_destroyed = 0,heli_destroyed = 0,total_coins = 0;
	int player_health = 100,level_no, failure_rand;
	GameObject player;
	int total_air_strikes,total_shields,total_medic_packs;
	store_item_controller store_controller;
	int shield_value;
	store store_script;
	int last_saved_missile_count;
	int store_random_help_index;
	GameObject ads_obj;

	bool loading = false;

	public GameObject adv_obj;
	public GameObject rocket_launcher_obj;
	public int total_level_rockets = 30;
	[HideInInspector]
	public int Mode;
	[HideInInspector]
	public int rocket_remaining =  0;
	[HideInInspector]
	public bool should_show_crosshair,red_cross_hair,can_fire;

	float native_width = 1280;
	float native_height = 800;

	bool should_show_rate_us;
	public static  int rate_us_iterator = 1;
	int weapon_number_is;
	string[] failure_string = { "Losing health too soon?\nGet a med kit and last longer!",
		"Out of major firepower?\nVisit the armory to get blasting\n at it again!",
		"Protect yourself from bullets\n with this Kevlar coated armor",
		"Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance"};

	public GameObject loading_obj,want_to_rate,store_panel,ingame_penel,pause_panel,level_success_panel,level_fail_panel,rate_us_panel,scrath_panel,share_us_panel,doubled_panel,share_added_coins,nec_panel;
	public Text double_coins_text;
	public Text air_strike_count,medi_kit_count,health_value_count,enemies_killed_count,armour_value_count;
	public GameObject armour_label;
	public Text game_end_total_coins,game_end_enimies_killed_count;
	public GameObject out_of_rockets,rocket_count_left;
	public Sprite gunner_sprite;
	public Button but;
	public Sprite rocket_sprite;

	void Awake()
	{
		Mode = 0;
		player_health = 100;
		// The screen stays on during play even without touch input.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;

	}

	void Start ()
	{
		store_script = gameObject.GetComponent<store> ();
		level_no = GameManager.level_no;

		total_level_rockets = enemy_spawner.max_rockets;
		store_controller = GameObject.FindGameObjectWithTag ("store_item_controller").GetComponent<store_item_controller> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		// Rocket count saved before this level started, kept for refresh_values to compare
		// against.
		last_saved_missile_count = PlayerPrefs.GetInt ("saved_missiles", 0);
		can_fire = false;
		if (GameObject.FindGameObjectWithTag ("ads_obj")!= null) {
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		}
		red_cross_hair = false;

		// Creates the key with 0 on first run so later reads find a stored value.
		if(!PlayerPrefs.HasKey("video_watched")){
			PlayerPrefs.SetInt ("video_watched", 0);
		}
		// Pushes the current kill count and full health (damage 0) to the HUD so the labels start
		// in step with the game state.
		update_soldier_killed ();
		health_changes (0);


	}

	void Update ()
	{

	}

	public void update_soldier_killed ()
	{
		enemies_killed_count.text = GameManager.soldier_killed.ToString ();
		game_end_enimies_killed_count.text = enemies_killed_count.text;
	}

	public void paused_btn_pressed ()
	{
		ingame_penel.SetActive(false);
		pause_panel.SetActive (true);
		// A zero timeScale freezes physics and deltaTime-driven motion. Every button that leaves a
		// scene sets it back to 1, because timeScale is global and survives scene loads.
		Time.timeScale = 0;
		Mode = 1;
		if (adv_obj != null) {
			adv_obj.SetActive (true);
		}
		show_ads ();
		Camera.main.SendMessage ("play_click_sound");
	}

	public void resume_pressed ()
	{
		Time.timeScale = 1;
		Mode = 0;
		if (adv_obj != null) {
			adv_obj.SetActive (false);
		}
		ingame_penel.SetActive(true);
		pause_panel.SetActive (false);
		Camera.main.SendMessage ("play_click_sound");
	}

	public void restart_btn_pressed ()
	{
		Time.timeScale = 1;
		loading_obj.SetActive (true);
		// Sent without a scene name, unlike home_btn_pressed, which names main_menu.
		loading_obj.SendMessage ("start_loading_loaded");
		Camera.main.SendMessage ("play_click_sound");
	}

	public void home_btn_pressed ()
	{
		Time.timeScale = 1;
		loading_obj.SetActive (true);
		loading_obj.SendMessage ("start_loading", "main_menu");
		Camera.main.SendMessage ("play_click_sound");
	}

	public void rate_us_pressed ()
	{
		Application.OpenURL (links.rate_us_link);
		// Marks rating as done, so the rate/share check skips the rate panel from now on and may
		// offer sharing instead.
		PlayerPrefs.SetInt ("rate_us_propmt", 1);
		Camera.main.SendMessage ("play_click_sound");
	}

	public void next_button_pressed ()
	{
		Time.timeScale = 1;
		level_no = level_no + 1;
		GameManager.level_no = level_no;
		// Random.Range(0, 2) gives 0 or 1. After levels 20, 30 and 60 the game always returns to
		// the menu. Otherwise a 0 goes to the menu with weapon selection requested, and a 1 uses
		// the direct loader.
		int rand = Random.Range (0, 2);
		if (level_no == 21 || level_no == 31 || level_no == 61) {
			loading_obj.SetActive (true);
			loading_obj.SendMessage ("start_loading", "main_menu");
		}
		else if (rand == 0) {
			GameManager1.make_weapon_selection = true;
			loading_obj.SetActive (true);
			loading_obj.SendMessage ("start_loading", "main_menu");
		} else {
			loading_obj.SetActive (true);
			loading_obj.SendMessage ("start_loading_loaded");
		}
		Camera.main.SendMessage ("play_click_sound");
	}

	public void buy_button_pressed ()
	{
		store_panel.SetActive (true);
		// Hands the fail panel to the store as its previous panel before hiding it.
		store_panel.SendMessage ("set_prev_panel", level_fail_panel);
		level_fail_panel.SetActive (false);
		Camera.main.SendMessage ("play_click_sound");
	}

	public void air_strike_pressed ()
	{
		// Counts come from set_items_gui_values. With none left, the button opens the store
		// instead, with the HUD recorded as the previous panel.
		if (total_air_strikes > 0) {
			store_controller.bombard_enemies ();
			// DontRequireReceiver avoids an error if nothing on the camera handles the message,
			// unlike the click-sound sends.
			Camera.main.SendMessage ("play_request_air_strike", SendMessageOptions.DontRequireReceiver);
		} else {
			store_panel.SetActive (true);
			store_panel.SendMessage ("set_prev_panel", ingame_penel);
			ingame_penel.SetActive (false);
		}
	}

	public void medi_kit_pressed ()
	{
		if (total_medic_packs > 0) {
			store_controller.use_medic_kit ();
		} else {
			store_panel.SetActive (true);
			store_panel.SendMessage ("set_prev_panel", ingame_penel);
			ingame_penel.SetActive (false);
		}
	}

	public void game_is_ended (bool status)
	{
		// Only the first call counts, so a win and a loss reported in the same scene can't both
		// apply.
		if (!is_game_ended) {
			is_game_ended = true;
			game_status = status;
			calculate_scores ();
			// Mode becomes 2 a second after the result panels, which calculate_scores shows at
			// once.
			Invoke ("make_game_end_mode", 1f);
			// Only a stored -1 asks whether the player wants to rate, and only on even levels. A
			// missing key reads as 0 and shows nothing. A stored 1 goes straight to the rate/share
			// check.
			if (PlayerPrefs.GetInt ("yes_no_rate_us") == -1) {
				if (level_no % 2 == 0) {
					want_to_rate.SetActive (true);
				}
			}
			if (PlayerPrefs.GetInt ("yes_no_rate_us") == 1) {
				check_is_heyzap_avail ();
			}
			if (adv_obj != null) {
				adv_obj.SetActive (true);
			}
			show_ads ();
		}
	}

	public void make_game_end_mode ()
	{
		Mode = 2;
	}

	public void calculate_scores ()
	{
		soldier_killed = GameManager.soldier_killed;
		humvee_destroyed = GameManager.humvee_destroyed;
		heli_destroyed = GameManager.heli_destroyed;
		// The int overload gives 3, 4 or 5 coins per soldier. For example, 10 soldiers at 4 coins,
		// 2 humvees and 1 heli give 40 + 10 + 10 = 60 coins.
		int coins_per_soldier = Random.Range (3, 6);
		total_coins = soldier_killed * coins_per_soldier + humvee_destroyed * 5 + heli_destroyed * 10;
		// Coins and unlocks are saved only on a win. A loss still computes total_coins but shows
		// only the fail panel.
		if (game_status) {
			int saved_coins = PlayerPrefs.GetInt ("total_coins");
			saved_coins = saved_coins + total_coins;
			PlayerPrefs.SetInt ("total_coins", saved_coins);
			int unlocked_levels = PlayerPrefs.GetInt ("levels_unlocked");
			// Replaying an older level leaves levels_unlocked alone. Clearing the frontier level
			// raises it by one, and if it was 9 also grants 3 air strikes. For example, beating
			// level 9 with 9 unlocked stores 10 and adds 3 strikes.
			if (level_no >= unlocked_levels) {
				if (unlocked_levels == 9) {
					int air_strikes = PlayerPrefs.GetInt ("air_strike_count");
					air_strikes = air_strikes + 3;
					PlayerPrefs.SetInt ("air_strike_count", air_strikes);
				}
				unlocked_levels++;
				PlayerPrefs.SetInt ("levels_unlocked", unlocked_levels);
			}
			Camera.main.SendMessage ("play_mission_accomplish_sound", SendMessageOptions.DontRequireReceiver);
			ingame_penel.SetActive (false);
			pause_panel.SetActive (false);
			scrath_panel.SetActive (false);
			level_success_panel.SetActive (true);
			game_end_total_coins.text = total_coins.ToString ();
		}

		else {
			ingame_penel.SetActive (false);
			pause_panel.SetActive (false);
			scrath_panel.SetActive (false);
			level_fail_panel.SetActive (true);
		}
	}

	public void health_changes (int overall_damage)
	{
		// Negative damage reads as armour. For example, damage -30 gives 130, which splits into
		// shield 30 and health 100, while damage 120 gives -20, clamped to 0. The armour label
		// shows only while the shield is positive.
		player_health = 100 - overall_damage;
		shield_value = 0;

		if (player_health > 100) {
			shield_value = player_health - 100;
			player_health = 100;
		}
		if (player_health < 0) {
			player_health = 0;
		}
		if (shield_value > 0) {
			armour_label.SetActive (true);
			armour_value_count.text = shield_value.ToString ();
		} else {
			armour_label.SetActive (false);
		}
		health_value_count.text = player_health.ToString ();
	}

	public void check_for_rockets ()
	{
		// Stores the smaller of the saved and remaining rockets, so this never raises the saved
		// count. For example, saved 5 with 8 remaining keeps 5, and 3 remaining stores 3.
		int saved_missiles = PlayerPrefs.GetInt ("saved_missiles", 0);
		if (rocket_remaining > saved_missiles) {
			PlayerPrefs.SetInt ("saved_missiles", saved_missiles);
		} else {
			PlayerPrefs.SetInt ("saved_missiles", rocket_remaining);
		}
	}

	/// <summary>
	/// These counts decide whether the air strike and med kit buttons use an item or open the
	/// store.
	/// </summary>
	public void set_items_gui_values (int air_strike_value, int medic_pack_value, int shield_count_value)
	{
		total_air_strikes = air_strike_value;
		total_medic_packs = medic_pack_value;
		total_shields = shield_count_value;
		air_strike_count.text = total_air_strikes.ToString ();
		medi_kit_count.text = total_medic_packs.ToString ();
	}

	public void start_play ()
	{
		Time.timeScale = 1;
		// Reloads the active scene by build index; timeScale is reset first so a paused value
		// doesn't carry into the reload.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void refresh_values ()
	{
		store_controller.calculate_variable_values ();
		int saved_missiles = PlayerPrefs.GetInt ("saved_missiles", 0);
		if (saved_missiles > last_saved_missile_count &&  rocket_launcher_obj != null) {
		} else if (rocket_launcher_obj != null) {
		}

	}
	/// <summary>
	/// Must run as a coroutine. WaitForSeconds uses scaled time, so while paused (timeScale 0) the
	/// 0.3 s never elapses and firing stays off.
	/// </summary>
	public IEnumerator permit_to_fire ()
	{
		yield return new WaitForSeconds (0.3f);
		can_fire = true;
	}

	public void show_ads ()
	{
		if (ads_obj != null) {
			ads_counter++;
			ads_obj.SendMessage ("start_ad");
		}
	}

	public void check_is_heyzap_avail ()
	{
		// rate_us_iterator is static and starts at 1. After rating is done, the share panel shows
		// only when the raised value is odd: the first call makes 2 and skips it, the next makes 3
		// and shows it, until sharing is done.
		rate_us_iterator++;
		if (PlayerPrefs.GetInt ("rate_us_propmt", 0) == 0) {
			should_show_rate_us = true;
			rate_us_panel.SetActive (true);
		} else if (PlayerPrefs.GetInt ("share_us_propmt", 0) == 0 && rate_us_iterator % 2 == 1) {
			should_show_rate_us = false;
			rate_us_panel.SetActive (false);
			share_us_panel.SetActive (true);
		} else {
			rate_us_panel.SetActive (false);
			share_us_panel.SetActive (false);
			if (level_no != 1) {
			}
		}

	}

	public void reward_video_add_coins ()
	{
		// Saves total_coins once more on top of the win reward that calculate_scores already
		// stored, which doubles it. For example, 60 earned stores another 60 and the labels show
		// 120.
		int saved_coins = PlayerPrefs.GetInt ("total_coins");
		saved_coins = saved_coins + total_coins;
		PlayerPrefs.SetInt ("total_coins", saved_coins);
		doubled_panel.SetActive (true);
		total_coins = total_coins + total_coins;
		double_coins_text.text = total_coins.ToString ();
		game_end_total_coins.text = total_coins.ToString ();

	}

	/// <summary>
	/// Adds a flat 100 to both the saved balance and the shown total.
	/// </summary>
	public void share_add_coins ()
	{
		int saved_coins = PlayerPrefs.GetInt ("total_coins");
		saved_coins = saved_coins + 100;
		PlayerPrefs.SetInt ("total_coins", saved_coins);
		total_coins = total_coins + 100;
		game_end_total_coins.text = total_coins.ToString ();
	}


	public void share_game ()
	{
		// Setting the flag first keeps the rate/share check from offering the share panel again.
		PlayerPrefs.SetInt ("share_us_propmt", 1);
		Share share = FindObjectOfType (typeof(Share)) as Share;
		share.share_game ();
		share_add_coins ();
		share_us_panel.SetActive (false);
		share_added_coins.SetActive (true);
	}

	public void simple_share ()
	{
		Share share = FindObjectOfType (typeof(Share)) as Share;
		share.share_game ();
	}

	public void share_close_btn ()
	{
		share_us_panel.SetActive (false);
	}

	public void ok_pressed_doubled ()
	{
		doubled_panel.SetActive (false);
	}

	public void ok_pressed_share_added_coins ()
	{
		share_us_panel.SetActive (false);
		share_added_coins.SetActive (false);
	}

	public void open_more_games ()
	{
		Application.OpenURL (links.more_games_link1);
	}

	public void remove_ads ()
	{
		Debug.Log ("ads_removed");
		// Looks for the ads object again if Start found none.
		if (ads_obj == null) {
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		}
		if (ads_obj != null) {
			ads_obj.SendMessage ("buy_remove_ads");
		}
	}

	public void open_nec_panel ()
	{
		nec_panel.SetActive (true);
	}

	public void update_rocket_count_left(int rockets_left)
	{
		rocket_count_left.GetComponent<Text> ().text = rockets_left.ToString();
	}

	public void switch_gun()
	{
		// The button's sprite marks the active weapon. The rocket sprite means switching back to
		// the gun and hiding the rocket counters; any other sprite switches to rockets. The player
		// gets SwitchGun either way, so the sprite and the player's weapon must start out
		// matching.
		if (but.image.sprite == rocket_sprite) {
				out_of_rockets.SetActive (false);
				rocket_count_left.SetActive (false);
				but.image.sprite = gunner_sprite;
		} 
		else {
				rocket_count_left.SetActive (true);
				but.image.sprite = rocket_sprite;
		}
		player.SendMessage("SwitchGun");
	}

	public void set_weapon_number (int weapon_number)
	{
		weapon_number_is = weapon_number;
	}

	public void fb_link ()
	{
		Application.OpenURL (links.fb_link);
	}

	public void yes_or_no (int answer)
	{
		// Answers other than 0 or 1 leave the prompt open and store nothing.
		if (answer == 1) {
			want_to_rate.SetActive (false);
			PlayerPrefs.SetInt ("yes_no_rate_us", 1);
			check_is_heyzap_avail ();
		} else if (answer == 0) {
			want_to_rate.SetActive (false);
			PlayerPrefs.SetInt ("yes_no_rate_us", 0);
		}
	}
}
