using UnityEngine;

public class enemy_spawner : MonoBehaviour {

	// Rockets a level starts with; InGameGUI copies it into total_level_rockets.
	public static int max_rockets = 30;
}
