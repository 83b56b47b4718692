// The two scenes, built in code as the editor would save them: every object, tag and inspector field
// that the scripts use. Sprites, clips and the explosion are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class scenes {

	/// <summary>
	/// Each builder runs inside the host's scene activation, which holds back Awake until it
	/// returns, so every field set below is in place before any script wakes. The level scene is
	/// registered under the name "1".
	/// </summary>
	public static void register () {
		Host.RegisterScene ("main_menu", 0, main_menu);
		Host.RegisterScene ("1", 1, level);
	}

	/// <summary>
	/// The object is made as a scene root and then moved under parent. With active false it stays
	/// in the tree, but it and its children are skipped by Find, Update and the show listing.
	/// </summary>
	static GameObject make (string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject g = new GameObject (name) { tag = tag };
		if (parent != null) g.transform.SetParent (parent.transform);
		g.SetActive (active);
		return g;
	}

	static GameObject make (string name, Vector3 position, GameObject parent = null) {
		GameObject g = make (name, parent);
		g.transform.position = position;
		return g;
	}

	static Text text (string name, GameObject parent, string value = "", bool active = true) {
		Text t = make (name, parent, active).AddComponent<Text> ();
		t.text = value;
		return t;
	}

	/// <summary>
	/// Each call makes a new Sprite, so two images never share one even when the names match; code
	/// that compares sprites must keep the very object, as the settings buttons below do.
	/// </summary>
	static Image image (string name, GameObject parent, string sprite = "blank") {
		Image i = make (name, parent).AddComponent<Image> ();
		i.sprite = new Sprite { name = sprite };
		return i;
	}

	// A pop-up that scales in and then shows its buttons.
	static GameObject popup (string name, GameObject parent) {
		GameObject g = make (name, parent, false);
		popup_scaling p = g.AddComponent<popup_scaling> ();
		p.curve = AnimationCurve.Linear (0, 0, 1, 1);
		p.initial_scale_factor = 0.5f;
		p.final_scale_factor = 1;
		// next_obj holds the one child made here; because it sits under the popup, it is hidden
		// while the popup is inactive.
		p.next_obj = new[] { make (name + "_buttons", g) };
		return g;
	}

	static void camera () {
		// Both scenes call this, since activating a scene destroys every root of the old one. The
		// store sends Click to Camera.main, and sound_controller on this object receives it.
		GameObject g = make ("main_camera", null, true, "MainCamera");
		g.AddComponent<Camera> ();
		sound_controller s = g.AddComponent<sound_controller> ();
		// Two AudioSources sit on one object, and GetComponent would give only the first, so each
		// is kept in its own field.
		s.music_source = g.AddComponent<AudioSource> ();
		s.music_source.clip = new AudioClip { name = "music", length = 60 };
		s.sound_source = g.AddComponent<AudioSource> ();
		s.click_sound = new AudioClip { name = "click" };
		s.air_strike_sound = new AudioClip { name = "air_strike" };
		s.mission_accomplish_sound = new AudioClip { name = "mission_accomplished" };
		make ("ads_obj", null, true, "ads_obj").AddComponent<ads_and_billing> ();
		make ("share", null).AddComponent<Share> ();
	}

	static nec_selection coin_packs (GameObject parent) {
		nec_selection n = make ("nec_panel", parent, false).AddComponent<nec_selection> ();
		// The arrays run in parallel by index: pack i+1 offers coins_count[i] for buy_prices[i]
		// and shows them in pack_(i+1)_coins and pack_(i+1)_price. Index 2, for example, is 2500
		// coins at $3.99 in pack_3.
		n.coins_count = new[] { 500, 1200, 2500, 6000, 15000 };
		n.buy_prices = new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$14.99" };
		n.pack_coins_text_fields = Enumerable.Range (1, 5).Select (i => text ("pack_" + i + "_coins", n.gameObject)).ToArray ();
		n.pack_price_text_fields = Enumerable.Range (1, 5).Select (i => text ("pack_" + i + "_price", n.gameObject)).ToArray ();
		return n;
	}

	static loading_text loading (GameObject parent) {
		// The panel is inactive, so it and its label, percentage and bar children wake only when
		// something shows it.
		loading_text l = make ("loading_panel", parent, false).AddComponent<loading_text> ();
		l.loading_string = text ("loading_label", l.gameObject);
		l.percentage_loaded = text ("loading_percentage", l.gameObject);
		l.loading_bar = image ("loading_bar", l.gameObject);
		return l;
	}

	static GameObject labelled (string name, GameObject parent, params string[] texts) {
		GameObject g = make (name, parent, false);
		// language_changer shows texts[language_number], so the order of the texts is the order of
		// the numbers: with language_number 1, main_menu_panel_label shows JOUER. A number past
		// the end leaves the label empty.
		text (name + "_label", g).gameObject.AddComponent<language_changer> ().texts = texts;
		return g;
	}

	static void main_menu () {
		camera ();
		GameObject canvas = make ("Canvas");
		// main_menu_1 sits on the Canvas and reaches every panel through its fields. Of these,
		// only header_panel and store_button start shown; the rest are made inactive.
		main_menu_1 menu = canvas.AddComponent<main_menu_1> ();
		menu.env_obj = make ("environment", null, false);
		menu.header_panel = make ("header_panel", canvas);
		menu.main_menu_panel = labelled ("main_menu_panel", canvas, "PLAY", "JOUER", "JUGAR");
		menu.adv_panel = make ("adv_panel", canvas, false);
		menu.languages_panel = labelled ("languages_panel", canvas, "LANGUAGE", "LANGUE", "IDIOMA");
		menu.setting_menu_panel = labelled ("setting_menu_panel", canvas, "SETTINGS", "REGLAGES", "AJUSTES");
		foreach (string button in new[] { "music", "sound" }) {
			sprite_swapper s = image (button + "_btn", menu.setting_menu_panel, button + "_on").gameObject.AddComponent<sprite_swapper> ();
			// on_sprite is the image's own Sprite, not a new one named music_on, because
			// sprite_swap compares by reference. The first swap sees sprite == on_sprite and sets
			// off_sprite; the next swap sets on_sprite back.
			s.on_sprite = s.GetComponent<Image> ().sprite;
			s.off_sprite = new Sprite { name = button + "_off" };
		}
		menu.mission_selection_panel = labelled ("mission_selection_panel", canvas, "MISSIONS", "MISSIONS", "MISIONES");
		menu.level_selection_panel = labelled ("level_selection_panel", canvas, "LEVELS", "NIVEAUX", "NIVELES");
		menu.rate_us_panel = popup ("rate_us_panel", canvas);
		menu.want_to_rate = popup ("want_to_rate", canvas);
		menu.share_panel = popup ("share_panel", canvas);
		// In this scene the store script and the store tag are on store, while store_panel is a
		// plain panel. weapon_selection's store_panel is therefore this store object.
		menu.store = make ("store", canvas, false, "store");
		menu.store.AddComponent<store> ();
		menu.store_panel = make ("store_panel", canvas, false);
		menu.store_button = make ("store_button", canvas);
		menu.nec_panel = coin_packs (canvas).gameObject;
		loading_text loading_panel = loading (canvas);

		// inventory looks the panel up as a direct child of the root.
		GameObject panel = make ("Weapon_Selection", canvas, false);
		menu.Weapon_Selection = panel;
		weapon_selection w = panel.AddComponent<weapon_selection> ();
		w.header_panel = menu.header_panel;
		w.level_sel_panel = menu.level_selection_panel;
		w.store_panel = menu.store;
		w.loading_panel = loading_panel.gameObject;
		// One not_enough_coins popup, a child of this panel, is shared by weapon_selection and by
		// every upgrade row below.
		w.not_enough_coinobj = popup ("not_enough_coins", panel);
		text ("weapon_coins", panel).gameObject.AddComponent<show_values> ();
		// Gun i shows gun_prices[i] in gun_i_price: guns 0 and 1 show 0, gun 2 shows 5 and gun 3
		// shows 250.
		int[] gun_prices = { 0, 0, 5, 250 };
		w.guns = Enumerable.Range (0, 4).Select (i => make ("gun_" + i, panel, false)).ToArray ();
		w.guns_activated_blip = Enumerable.Range (0, 4).Select (i => make ("blip_" + i, panel, false)).ToArray ();
		for (int i = 0; i < 4; i++) text ("gun_" + i + "_price", w.guns[i], gun_prices[i].ToString ());
		// Each row is an active child of the inactive panel, so it wakes when the panel is first
		// shown. All three rows get the same four upgrade prices.
		foreach (string row in new[] { "damage", "clipsize", "zoom" }) {
			inventory item = make (row, panel).AddComponent<inventory> ();
			item.inventory_name = row;
			item.upgrade_prices = new[] { 0, 0, 5, 40 };
			item.upgrade_price_text = text (row + "_price", item.gameObject);
			item.upgrade_btn = make (row + "_upgrade_btn", item.gameObject);
			item.bar_image = image (row + "_bar", item.gameObject);
			item.not_enough_coinobj = w.not_enough_coinobj;
		}
	}

	static void level () {
		camera ();
		make ("GameManager").AddComponent<GameManager> ();
		make ("store_item_controller", null, true, "store_item_controller").AddComponent<store_item_controller> ();
		// Enemy weapons and store_item_controller find the player by its Player tag; its position
		// is never set, so it stays at the origin. Only gun starts active, so SwitchGun, which
		// flips both objects, swaps which one is shown.
		GameObject player = make ("Player", null, true, "Player");
		player_controller p = player.AddComponent<player_controller> ();
		p.gun = make ("gun", player);
		p.rocket_launcher = make ("rocket_launcher", player, false);

		// A prefab is not among the scene's roots, so it never wakes or updates. Both controllers
		// share it as the original that Instantiate copies.
		GameObject explosion = Host.Prefab ("explosion");
		// These containers are told apart only by their tags. The drone destination lists two
		// slots through class_of_trans and the heli destination one; the waypoint containers hold
		// only positioned children.
		GameObject drone_slots = make ("drone_slots", null, true, "drone_dest_first_pos");
		drone_slots.AddComponent<class_of_trans> ().trasn = new[] {
			make ("drone_slot_0", new Vector3 (10, 5, 30), drone_slots).transform, make ("drone_slot_1", new Vector3 (-10, 5, 30), drone_slots).transform };
		GameObject heli_slots = make ("heli_slots", null, true, "heli_dest_pos");
		heli_slots.AddComponent<class_of_trans> ().trasn = new[] { make ("heli_slot_0", new Vector3 (0, 15, 50), heli_slots).transform };
		GameObject drone_points = make ("drone_waypoints", null, true, "drone_moving_container");
		make ("drone_point_1", new Vector3 (15, 6, 25), drone_points);
		make ("drone_point_2", new Vector3 (-15, 6, 25), drone_points);
		GameObject heli_points = make ("heli_waypoints", null, true, "heli_moving_container");
		make ("heli_point_1", new Vector3 (25, 18, 55), heli_points);
		make ("heli_point_2", new Vector3 (-25, 18, 55), heli_points);

		// The drone starts at z 60 facing negative z, toward the player at the origin.
		GameObject drone = make ("drone", new Vector3 (10, 5, 60));
		drone.transform.rotation = Quaternion.LookRotation (new Vector3 (0, 0, -1));
		drone_controller d = drone.AddComponent<drone_controller> ();
		d.weapon = make ("drone_weapon", drone);
		d.weapon.AddComponent<enemy_weapon> ();
		d.air_strike_explosion = explosion;
		// drone_moving starts disabled, so it gets no Start or Update until something enables it.
		drone.AddComponent<drone_moving> ().enabled = false;

		GameObject heli = make ("heli", new Vector3 (0, 15, 110));
		heli.transform.rotation = Quaternion.LookRotation (new Vector3 (0, 0, -1));
		heli_controller h = heli.AddComponent<heli_controller> ();
		h.weapon = make ("heli_weapon", heli);
		h.weapon.AddComponent<enemy_weapon> ();
		h.heli_moving_anim = heli.AddComponent<Animation> ();
		h.air_strike_explosion = explosion;
		// Patrols from the start; its controller only counts it when it is destroyed.
		GameObject patrol = make ("heli_patrol", new Vector3 (0, 18, 70));
		patrol.AddComponent<heli_controller> ().enabled = false;
		patrol.AddComponent<heli_moving> ();

		GameObject canvas = make ("Canvas");
		// player_controller and store_item_controller both find this InGameGUI with
		// FindObjectOfType. armour_count sits under armour_label, which starts hidden.
		InGameGUI gui = canvas.AddComponent<InGameGUI> ();
		gui.ingame_penel = make ("ingame_panel", canvas);
		gui.enemies_killed_count = text ("kills_count", gui.ingame_penel);
		gui.health_value_count = text ("health_count", gui.ingame_penel);
		gui.armour_label = make ("armour_label", gui.ingame_penel, false);
		gui.armour_value_count = text ("armour_count", gui.armour_label);
		gui.air_strike_count = text ("air_strike_count", gui.ingame_penel);
		gui.medi_kit_count = text ("medic_kit_count", gui.ingame_penel);
		gui.gunner_sprite = new Sprite { name = "gunner" };
		gui.rocket_sprite = new Sprite { name = "rocket" };
		gui.but = image ("switch_gun_btn", gui.ingame_penel, "gunner").gameObject.AddComponent<Button> ();
		gui.rocket_count_left = text ("rocket_count_left", gui.ingame_penel, "", false).gameObject;
		gui.out_of_rockets = make ("out_of_rockets", gui.ingame_penel, false);
		gui.rocket_launcher_obj = p.rocket_launcher;
		gui.pause_panel = popup ("pause_panel", canvas);
		gui.level_success_panel = popup ("level_success_panel", canvas);
		gui.game_end_total_coins = text ("game_end_coins", gui.level_success_panel);
		gui.game_end_enimies_killed_count = text ("game_end_kills", gui.level_success_panel);
		gui.level_fail_panel = popup ("level_fail_panel", canvas);
		gui.want_to_rate = popup ("want_to_rate", canvas);
		gui.rate_us_panel = popup ("rate_us_panel", canvas);
		gui.share_us_panel = popup ("share_us_panel", canvas);
		gui.share_added_coins = popup ("share_added_coins", canvas);
		gui.doubled_panel = popup ("doubled_panel", canvas);
		gui.double_coins_text = text ("double_coins", gui.doubled_panel);
		gui.scrath_panel = make ("scratch_panel", canvas, false);
		gui.adv_obj = make ("adv_panel", canvas, false);
		gui.nec_panel = coin_packs (canvas).gameObject;
		// Here store_panel carries both the store script and the store tag, unlike in the menu.
		gui.store_panel = make ("store_panel", canvas, false, "store");
		gui.store_panel.AddComponent<store> ();
		gui.loading_obj = loading (canvas).gameObject;
	}
}
