using UnityEngine;

/// <summary>
/// The chosen weapon and its stats, handed from weapon selection to the level. The weapon number is
/// kept in PlayerPrefs; 1 when none was chosen.
/// </summary>
public class game_data {

	public static game_data Instance = new game_data ();
	public int ist_clip_size, ist_damage, zoom;

	public int get_ist_weapon_no () {
		return PlayerPrefs.GetInt ("ist_weapon_no", 1);
	}

	public void set_ist_weapon_no (int weapon_no) {
		PlayerPrefs.SetInt ("ist_weapon_no", weapon_no);
	}
}
