// The start: does the host's part. It loads the main menu, runs frames and reads button presses,
// a line each, from standard input:
//   OBJECT METHOD [ARGUMENT]   press a button: send METHOD to that active object
//   wait N                     run N frames (60 a second)
//   show [OBJECT]              print the active objects as a tree
// One frame runs after each line. End of input or Application.Quit ends the program.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

scenes.register ();
SceneManager.LoadScene ("main_menu");
for (int i = 0; i < 3; i++) Host.RunFrame ();
string line;
while (!Host.QuitRequested && (line = Console.ReadLine ()) != null) {
	string[] words = line.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
	try {
		if (words.Length == 0) continue;
		else if (words[0] == "wait") for (int i = 1; i < int.Parse (words[1]); i++) Host.RunFrame ();
		else if (words[0] == "show" && words.Length > 1 && GameObject.Find (words[1]) == null) Console.WriteLine ("? no active object " + words[1]);
		else if (words[0] == "show") show (words.Length > 1 ? GameObject.Find (words[1]) : null);
		else press (words);
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException) {
		Console.WriteLine ("? " + e.Message);
	}
	Host.RunFrame ();
}

// As a Button's OnClick: the argument becomes what the method takes.
static void press (string[] words) {
	GameObject target = GameObject.Find (words[0]);
	MethodInfo method = target == null || words.Length < 2 ? null : target.GetComponents<MonoBehaviour> ()
		.SelectMany (c => c.GetType ().GetMethods ()).FirstOrDefault (m => m.Name == words[1] && m.GetParameters ().Length <= 1);
	if (method == null) {
		Console.WriteLine ("? no active object with that button: " + string.Join (" ", words));
		return;
	}
	object argument = null;
	if (method.GetParameters ().Length == 1) {
		Type type = method.GetParameters ()[0].ParameterType;
		string text = words.Length > 2 ? words[2] : "";
		if (type == typeof (int)) argument = int.Parse (text);
		else if (type == typeof (float)) argument = float.Parse (text, CultureInfo.InvariantCulture);
		else if (type == typeof (bool)) argument = bool.Parse (text);
		else if (type == typeof (string)) argument = text;
		else {
			GameObject named = all (SceneManager.GetActiveScene ().GetRootGameObjects ()).FirstOrDefault (g => g.name == text);
			argument = type == typeof (GameObject) ? named : named?.GetComponents<Component> ().FirstOrDefault (type.IsInstanceOfType);
			if (argument == null) throw new FormatException ("no object " + text + " with a " + type.Name);
		}
	}
	target.SendMessage (method.Name, argument);
}

static System.Collections.Generic.IEnumerable<GameObject> all (GameObject[] objects) {
	return objects.SelectMany (g => all (Enumerable.Range (0, g.transform.childCount).Select (i => g.transform.GetChild (i).gameObject).ToArray ()).Prepend (g));
}

static void show (GameObject from, string indent = "") {
	foreach (GameObject g in from != null ? new[] { from } : SceneManager.GetActiveScene ().GetRootGameObjects ()) {
		if (!g.activeInHierarchy) continue;
		string line = indent + g.name;
		string[] kinds = g.GetComponents<Component> ().Skip (1).Select (c => c.GetType ().Name + (c is Behaviour b && !b.enabled ? " (off)" : "")).ToArray ();
		if (kinds.Length > 0) line += " [" + string.Join (", ", kinds) + "]";
		if (g.GetComponent<Text> () != null) line += " \"" + g.GetComponent<Text> ().text + "\"";
		if (g.GetComponent<Image> () is Image image && image != null) line += " fill " + image.fillAmount.ToString (CultureInfo.InvariantCulture) + " sprite " + image.sprite?.name;
		if (g.transform.position != Vector3.zero) line += " at " + g.transform.position;
		Console.WriteLine (line);
		for (int i = 0; i < g.transform.childCount; i++) show (g.transform.GetChild (i).gameObject, indent + "  ");
	}
}
