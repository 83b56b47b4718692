using UnityEngine;

/// <summary>
/// Hands the game's store link to the platform to share.
/// </summary>
public class Share : MonoBehaviour {

	public void share_game () {
		Application.OpenURL (links.rate_us_link);
	}
}
