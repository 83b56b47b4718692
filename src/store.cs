using UnityEngine;

/// <summary>
/// The item store panel. It records the panel it was opened from, and its back button closes the
/// store and shows that panel again.
/// </summary>
public class store : MonoBehaviour {

	GameObject prev_panel;

	// Sent by the main menu.
	public void prev_panel_rec (GameObject panel) {
		prev_panel = panel;
	}

	// Sent in the level.
	public void set_prev_panel (GameObject panel) {
		prev_panel = panel;
	}

	public void back_pressed () {
		gameObject.SetActive (false);
		if (prev_panel != null) {
			prev_panel.SetActive (true);
		}
		Camera.main.SendMessage ("Click");
	}
}
