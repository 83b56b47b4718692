using UnityEngine;

/// <summary>
/// Holds the chosen level and this level's kill counters. The counters start from 0 each time the
/// level scene loads, so calculate_scores reads this level's kills only.
/// </summary>
public class GameManager : MonoBehaviour {

	public static int level_no;
	public static int soldier_killed, humvee_destroyed, heli_destroyed, drone_destroyed;

	void Awake () {
		soldier_killed = 0;
		humvee_destroyed = 0;
		heli_destroyed = 0;
		drone_destroyed = 0;
	}
}
