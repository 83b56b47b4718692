using UnityEngine;

/// <summary>
/// Addresses the menus open: the game's store page, the maker's store page (twice), its social page
/// and its privacy page. Settings, to be pointed at the real pages on release.
/// </summary>
public class links : MonoBehaviour {

	public static string rate_us_link = "market://details?id=com.example.shooter";
	public static string more_games_link = "market://search?q=pub:Example+Games";
	public static string more_games_link1 = "market://search?q=pub:Example+Games";
	public static string fb_link = "https://www.example.com/social";
	public static string privacy_link = "https://www.example.com/privacy";
}
