using UnityEngine;

/// <summary>
/// The player: switches between the gun and the rocket launcher and keeps the damage it has taken,
/// which the HUD shows. At zero health the level ends as a failure.
/// </summary>
public class player_controller : MonoBehaviour {

	public GameObject gun, rocket_launcher;
	int damage_taken;
	InGameGUI in_game_gui;

	void Start () {
		in_game_gui = FindObjectOfType (typeof(InGameGUI)) as InGameGUI;
	}

	void SwitchGun () {
		gun.SetActive (!gun.activeSelf);
		rocket_launcher.SetActive (!rocket_launcher.activeSelf);
	}

	public void damage_is (int damage_amount) {
		damage_taken += damage_amount;
		in_game_gui.health_changes (damage_taken);
		if (damage_taken >= 100) {
			in_game_gui.game_is_ended (false);
		}
	}

	// Sent by store_item_controller: full health again.
	public void use_medic_kit () {
		damage_taken = 0;
		in_game_gui.health_changes (damage_taken);
	}
}
