using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin label: show writes the saved total_coins into its Text.
/// </summary>
public class show_values : MonoBehaviour {

	public void show () {
		GetComponent<Text> ().text = PlayerPrefs.GetInt ("total_coins").ToString ();
	}
}
