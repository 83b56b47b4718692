using UnityEngine;

/// <summary>
/// Spends the saved air strikes and medic packs and hands the item counts to the HUD.
/// </summary>
public class store_item_controller : MonoBehaviour {

	InGameGUI in_game_gui;

	void Start () {
		in_game_gui = FindObjectOfType (typeof(InGameGUI)) as InGameGUI;
		calculate_variable_values ();
	}

	public void calculate_variable_values () {
		in_game_gui.set_items_gui_values (PlayerPrefs.GetInt ("air_strike_count"), PlayerPrefs.GetInt ("medic_pack_count"), PlayerPrefs.GetInt ("armour_equipped"));
	}

	// Every drone and helicopter in the scene explodes.
	public void bombard_enemies () {
		spend ("air_strike_count");
		foreach (drone_controller drone in FindObjectsOfType (typeof(drone_controller))) {
			drone.explode ();
		}
		foreach (heli_controller heli in FindObjectsOfType (typeof(heli_controller))) {
			heli.explode ();
		}
		calculate_variable_values ();
	}

	// Gives the player full health.
	public void use_medic_kit () {
		spend ("medic_pack_count");
		GameObject.FindGameObjectWithTag ("Player").SendMessage ("use_medic_kit");
		calculate_variable_values ();
	}

	void spend (string item_key) {
		PlayerPrefs.SetInt (item_key, PlayerPrefs.GetInt (item_key) - 1);
	}
}
