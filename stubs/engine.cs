// Stand-in for the Unity engine (UnityEngine): objects, components, their lifecycle, messages,
// coroutines, scenes and the frame loop. Unity itself is not rebuilt: this holds only the members
// that the scripts, the example and the tests call. Host is the host's part: scenes and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			if (a is null || a.destroyed) return b is null || b.destroyed;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// No OnDestroy is called on a destroyed object here, unlike Unity, which calls it.
		/// </summary>
		public static void Destroy (Object obj) { Host.destroy_queue.Add (obj); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject copy = Host.copy (original as GameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.activate (copy);
			return copy as T;
		}

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }

		public static Object[] FindObjectsOfType (Type type) {
			Component[] found = Host.active_objects ().SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
			Array result = Array.CreateInstance (type, found.Length);
			Array.Copy (found, result, found.Length);
			return (Object[])result;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component> ();
		bool self_active = true;

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool in_scene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			if (in_scene) Host.roots.Add (this);
		}

		public bool activeSelf => self_active;
		public bool activeInHierarchy => !destroyed && self_active &&
			(transform.parent == null ? Host.roots.Contains (this) : transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			if (value == self_active) return;
			bool was_active = activeInHierarchy;
			self_active = value;
			if (!was_active && activeInHierarchy) Host.activate (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			Host.init_fields (component);
			components.Add (component);
			if (activeInHierarchy) Host.wake (component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T[] GetComponentsInChildren<T> () { return Host.tree (this).SelectMany (g => g.components.OfType<T> ()).ToArray (); }

		public void SendMessage (string method, SendMessageOptions options) { SendMessage (method, null, options); }

		// Calls each method of that name, public or not, with 0 or 1 parameter, on the components of an
		// active object.
		public void SendMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			if (activeInHierarchy) {
				foreach (MonoBehaviour receiver in components.OfType<MonoBehaviour> ().ToArray ()) {
					MethodInfo[] found = receiver.GetType ().GetMethods (Host.any_instance)
						.Where (m => m.Name == method && m.GetParameters ().Length <= 1).ToArray ();
					MethodInfo chosen = found.FirstOrDefault (m => m.GetParameters ().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault ();
					if (chosen == null) continue;
					received = true;
					Host.invoke (receiver, chosen, chosen.GetParameters ().Length == 1 ? new[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log ("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Only the whole name is matched here; Unity also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return Host.active_objects ().FirstOrDefault (g => g.name == name); }
		/// <summary>
		/// There is no tag list in this stub, so any tag is accepted and an unused one gives null.
		/// Unity throws for a tag not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Host.active_objects ().FirstOrDefault (g => g.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		public void SendMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.SendMessage (method, value, options);
		}
	}

	public class Behaviour : Component {
		bool is_enabled = true;
		internal bool awoken, started;

		public bool enabled {
			get { return is_enabled; }
			set {
				if (value == is_enabled) return;
				is_enabled = value;
				// Disabling calls no OnDisable here, unlike Unity, which calls it.
				if (value && awoken && gameObject.activeInHierarchy) Host.call (this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) { Host.start_coroutine (this, routine); }
		public void Invoke (string method, float time) { StartCoroutine (invoke_later (method, time)); }
		IEnumerator invoke_later (string method, float time) {
			yield return new WaitForSeconds (time);
			Host.call (this, method);
		}
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		/// <summary>
		/// Position is stored per object and does not follow the parent, unlike Unity, where moving
		/// a parent moves its children.
		/// </summary>
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
		public Vector3 forward => rotation * new Vector3 (0, 0, 1);
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) { return children[index]; }
		public Transform Find (string name) { return children.FirstOrDefault (c => c.gameObject.name == name); }

		public void SetParent (Transform new_parent) {
			// SetParent(null) throws here at new_parent.children, unlike Unity, where it makes the
			// object a root.
			if (parent == null) Host.roots.Remove (gameObject);
			else parent.children.Remove (this);
			parent = new_parent;
			new_parent.children.Add (this);
		}

		// Moves along the object's own axes.
		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void LookAt (Vector3 target) { rotation = Quaternion.LookRotation (target - position); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation {
		internal string scene;
		internal int steps;
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get; internal set; }
		// Climbs a quarter of 0.9 a frame and holds at exactly 0.9 until activation is allowed.
		public float progress => Math.Min (steps, 4) * 0.9f / 4;
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// deltaTime is fixed at a 60th of a second times timeScale, unlike Unity, where it is the
		/// measured time of the last frame.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
		internal static double time;
	}

	// The host's part: it registers the scenes, loads them and runs the frames.
	public static class Host {
		internal const BindingFlags any_instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Object> destroy_queue = new List<Object> ();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static AsyncOperation pending_load;
		static bool building;
		internal static Scene active_scene;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double wake; }

		static int frame_count;
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene (string name, int build_index, Action build) {
			scenes[build_index] = (name, build);
		}

		// An object outside the scene, to be copied by Instantiate.
		public static GameObject Prefab (string name) { return new GameObject (name, false); }

		internal static AsyncOperation load (string name, bool at_once) {
			pending_load = new AsyncOperation { scene = name, steps = at_once ? 4 : 0, allowSceneActivation = at_once };
			return pending_load;
		}

		internal static void load (int build_index, bool at_once) { load (scenes[build_index].name, at_once); }

		// One frame: the scene load that is due, pending Starts, Updates, coroutines and Invokes, then destroys.
		public static void RunFrame () {
			frame_count++;
			Time.time += Time.deltaTime;
			if (pending_load != null) {
				if (pending_load.progress < 0.9f) pending_load.steps++;
				else if (pending_load.allowSceneActivation) activate_scene ();
			}
			List<MonoBehaviour> behaviours = active_objects ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in behaviours) {
				if (b.enabled && !b.started && b.awoken && b.gameObject.activeInHierarchy) {
					b.started = true;
					call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.enabled && b.started && b.gameObject.activeInHierarchy) call (b, "Update");
			}
			foreach (Routine r in routines.ToArray ()) {
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove (r);
				else if (r.frame < frame_count && Time.time >= r.wake) step (r);
			}
			foreach (Object obj in destroy_queue.ToArray ()) {
				if (obj is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				} else if (obj is GameObject g && !g.destroyed) {
					kill (g);
					if (g.transform.parent == null) roots.Remove (g);
					else g.transform.parent.children.Remove (g.transform);
				}
			}
			destroy_queue.Clear ();
		}

		static void activate_scene () {
			AsyncOperation op = pending_load;
			pending_load = null;
			foreach (GameObject g in roots) kill (g);
			roots.Clear ();
			routines.Clear ();
			KeyValuePair<int, (string name, Action build)> scene = scenes.First (s => s.Value.name == op.scene);
			building = true;
			try { scene.Value.build (); } finally { building = false; }
			active_scene = new Scene { name = op.scene, buildIndex = scene.Key };
			foreach (GameObject g in roots.ToArray ()) {
				if (g.activeSelf) activate (g);
			}
			op.isDone = true;
		}

		static void kill (GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) kill (child.gameObject);
		}

		internal static IEnumerable<GameObject> tree (GameObject g) {
			yield return g;
			foreach (Transform child in g.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					foreach (GameObject d in tree (child.gameObject)) yield return d;
				}
			}
		}

		internal static IEnumerable<GameObject> active_objects () {
			return roots.ToArray ().Where (g => g.activeSelf).SelectMany (tree);
		}

		// Awake once, then OnEnable, for each component of an object that became active, and its children.
		internal static void activate (GameObject g) {
			foreach (Component c in g.components.ToArray ()) wake (c);
			foreach (Transform child in g.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) activate (child.gameObject);
			}
		}

		internal static void wake (Component c) {
			if (building || !(c is Behaviour b)) return;
			if (!b.awoken) {
				b.awoken = true;
				call (b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) call (b, "OnEnable");
		}

		// Unity serializes unset arrays, strings and curves of a component as empty ones.
		internal static void init_fields (Component c) {
			foreach (FieldInfo f in c.GetType ().GetFields ()) {
				if (f.GetValue (c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
				else if (f.FieldType == typeof (string)) f.SetValue (c, "");
				else if (f.FieldType == typeof (AnimationCurve)) f.SetValue (c, new AnimationCurve ());
			}
		}

		internal static GameObject copy (GameObject original, Transform parent) {
			GameObject result = new GameObject (parent == null ? original.name + "(Clone)" : original.name, parent == null) { tag = original.tag };
			result.SetActive (original.activeSelf);
			if (parent != null) result.transform.SetParent (parent);
			result.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip (1)) {
				// Components are copied shallowly, so a field pointing into the original's own
				// hierarchy still points there. Unity remaps such references to the copy.
				Component clone = (Component)typeof (object).GetMethod ("MemberwiseClone", any_instance).Invoke (c, null);
				clone.gameObject = result;
				if (clone is Behaviour b) b.awoken = b.started = false;
				result.components.Add (clone);
			}
			foreach (Transform child in original.transform.children) copy (child.gameObject, result.transform);
			return result;
		}

		internal static void start_coroutine (MonoBehaviour owner, IEnumerator body) {
			step (new Routine { owner = owner, body = body });
		}

		static void step (Routine r) {
			bool more;
			try { more = r.body.MoveNext (); } catch (Exception e) { log (e); more = false; }
			routines.Remove (r);
			if (!more) return;
			r.frame = frame_count;
			r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add (r);
		}

		internal static void call (object target, string method) {
			// Only a parameterless method is found, and its result is dropped. Unity runs a Start
			// that returns IEnumerator as a coroutine, but here its body never runs.
			MethodInfo m = target.GetType ().GetMethod (method, any_instance, Type.EmptyTypes);
			if (m != null) invoke (target, m, null);
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static void invoke (object target, MethodInfo m, object[] args) {
			try {
				m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				log (e.InnerException);
			}
		}

		static void log (Exception e) {
			Debug.Log (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace?.Split ('\n')[0]);
		}
	}
}
