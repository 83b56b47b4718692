using UnityEngine;

/// <summary>
/// On the camera: plays the clips that the menus and the HUD ask for, unless sound is muted, and
/// keeps the background music muted while music is.
/// </summary>
public class sound_controller : MonoBehaviour {

	public AudioSource music_source, sound_source;
	public AudioClip click_sound, air_strike_sound, mission_accomplish_sound;

	void Start () {
		Update ();
		music_source.Play ();
	}

	void Update () {
		music_source.mute = GameManager1.isMusicMute;
	}

	void Click () {
		play (click_sound);
	}

	void play_click_sound () {
		play (click_sound);
	}

	void play_request_air_strike () {
		play (air_strike_sound);
	}

	void play_mission_accomplish_sound () {
		play (mission_accomplish_sound);
	}

	void play (AudioClip clip) {
		if (!GameManager1.isSoundMute) {
			sound_source.PlayOneShot (clip);
		}
	}
}
