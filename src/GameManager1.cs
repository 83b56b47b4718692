using UnityEngine;

/// <summary>
/// Flags shared between scenes. The mute flags start from the saved "Music" and "Sound" prefs,
/// where "yes" means muted, as main_menu_1 writes them.
/// </summary>
public class GameManager1 : MonoBehaviour {

	public static bool make_weapon_selection;
	public static bool isMusicMute = PlayerPrefs.GetString ("Music") == "yes";
	public static bool isSoundMute = PlayerPrefs.GetString ("Sound") == "yes";
}
