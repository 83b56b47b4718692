// Stand-in for the parts of the Unity engine (UnityEngine) that a player sees or hears, and the
// platform services: logging, prefs, the application, the screen, camera, audio, animation and
// inspector attributes. What a player would see or hear is one line on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key, int default_value = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : default_value; }
		public static string GetString (string key, string default_value = "") { return values.TryGetValue (key, out object v) && v is string s ? s : default_value; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application {
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
		public static void Quit () {
			Console.WriteLine ("Quit");
			Host.QuitRequested = true;
		}
		public static int loadedLevel => Host.active_scene.buildIndex;
		public static void LoadLevel (int index) { Host.load (index, true); }
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Unlike Unity, which returns the first enabled Camera tagged MainCamera, this stub does
		/// not check whether the Camera is enabled.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class Sprite : Object { }

	public class AudioClip : Object {
		/// <summary>
		/// Every clip lasts one second in this stub; in Unity, length is the clip's real duration
		/// in seconds.
		/// </summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public void Play () { PlayOneShot (clip); }
		public void PlayOneShot (AudioClip sound, float volume = 1) {
			// The volume is ignored here, while Unity scales the one-shot clip by it.
			if (!mute) Console.WriteLine ("sound " + sound.name);
		}
	}

	public class Animation : Behaviour {
		string playing;
		// Fading into the clip that already plays changes nothing, so it is told once.
		public void CrossFade (string animation, float fade_length) {
			if (animation == playing) return;
			playing = animation;
			Console.WriteLine ("animation " + animation);
		}
	}

	// Linear between its keys.
	public class AnimationCurve {
		float[] times = { }, values = { };

		public static AnimationCurve Linear (float time_start, float value_start, float time_end, float value_end) {
			return new AnimationCurve { times = new[] { time_start, time_end }, values = new[] { value_start, value_end } };
		}

		public float Evaluate (float time) {
			if (times.Length == 0) return 0;
			if (time <= times[0]) return values[0];
			for (int i = 1; i < times.Length; i++) {
				if (time < times[i]) return values[i - 1] + (values[i] - values[i - 1]) * (time - times[i - 1]) / (times[i] - times[i - 1]);
			}
			return values[values.Length - 1];
		}
	}

	public class HideInInspector : Attribute { }

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
		public GameObject[] GetRootGameObjects () { return Host.roots.ToArray (); }
	}

	public static class SceneManager {
		public static Scene GetActiveScene () { return Host.active_scene; }
		public static AsyncOperation LoadSceneAsync (string name) { return Host.load (name, false); }
		// Loads at the start of the next frame.
		public static void LoadScene (string name) { Host.load (name, true); }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public Image image => GetComponent<Image> ();
	}
}
