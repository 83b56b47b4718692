using UnityEngine;

public class read_date : MonoBehaviour {

	// The menu shows ads only on a release build.
	public static bool dev_release;
}
