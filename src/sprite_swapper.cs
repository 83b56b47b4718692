using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the music and sound buttons of the settings: swaps the button's Image between its on and off
/// sprites.
/// </summary>
public class sprite_swapper : MonoBehaviour {

	public Sprite on_sprite, off_sprite;

	// Sent by the music button.
	void sprite_swap () {
		Image image = GetComponent<Image> ();
		image.sprite = image.sprite == on_sprite ? off_sprite : on_sprite;
	}

	// Sent by the sound button.
	void sprite_swap2 () {
		sprite_swap ();
	}
}
