using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a label, holds its text in each language and shows the one for language_number, following a
/// change at once. language_number starts from the saved "language_selected".
/// </summary>
public class language_changer : MonoBehaviour {

	public static int language_number;
	public string[] texts;
	int shown = -1;

	void Awake () {
		language_number = PlayerPrefs.GetInt ("language_selected");
	}

	void Update () {
		if (shown != language_number && language_number < texts.Length) {
			shown = language_number;
			GetComponent<Text> ().text = texts [language_number];
		}
	}
}
