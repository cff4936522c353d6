// Stand-in for the Unity engine's runtime: objects and components, messages, coroutines, time and
// scene loading, with no rendering and no editor. Engine is the host's side, which Unity itself plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Returns only the name, so get prints Player where Unity's ToString adds the type in
		/// parentheses.
		/// </summary>
		public override string ToString () {
			return name;
		}

		public static void Destroy (Object obj, float t = 0) {
			Engine.doomed.Add (new KeyValuePair<Object, double> (obj, Engine.After (t)));
		}

		public static Object FindObjectOfType (Type type) {
			return Engine.Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T> () where T : Object {
			return (T)FindObjectOfType (typeof(T));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			component.name = name;
			components.Add (component);
			return component;
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof(T));
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>
		/// Inactive children are searched too; Unity's version skips them by default.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component {
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		/// <summary>
		/// Matches the whole name; Unity's Find also reads a name containing / as a path through
		/// parents.
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Unity by default logs an error when no script has the method; here nothing happens.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ())
				Engine.Send (script, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public bool CompareTag (string tag) {
			return gameObject.CompareTag (tag);
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// World position and rotation of its own; a child keeps them and does not follow its parent.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		/// <summary>
		/// Only direct children, by exact name; Unity's Transform.Find also takes a path such as
		/// a/b.
		/// </summary>
		public Transform Find (string name) {
			return children.FirstOrDefault (c => c.name == name);
		}

		public Transform FindChild (string name) {
			return Find (name);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		public void StartCoroutine (IEnumerator routine) {
			Routine running = new Routine { owner = this, steps = routine };
			if (running.Next ())
				Engine.routines.Add (running);
		}
	}

	class Routine {
		internal MonoBehaviour owner;
		internal IEnumerator steps;
		object wait;
		double until;
		int frame;

		internal bool Next () {
			if (!steps.MoveNext ())
				return false;
			wait = steps.Current;
			frame = Engine.frame;
			if (wait is WaitForSeconds)
				until = Engine.After (((WaitForSeconds)wait).seconds);
			return true;
		}

		internal bool Ready {
			get {
				if (wait is WaitForSeconds)
					return Engine.frame > frame && Engine.clock >= until;
				if (wait is AsyncOperation)
					return ((AsyncOperation)wait).isDone;
				return Engine.frame > frame;
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
		public float progress;
		public bool isDone;
		internal int level;
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public enum RuntimePlatform { WindowsPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform;

		public static void LoadLevel (int index) {
			Engine.level = index;
		}

		public static AsyncOperation LoadLevelAsync (int index) {
			Engine.loading = new AsyncOperation { level = index };
			return Engine.loading;
		}
	}

	/// <summary>
	/// The host's side: the build settings' scene table, loading a scene and running one frame.
	/// </summary>
	public static class Engine {
		public static Dictionary<int, Action> Scenes = new Dictionary<int, Action> ();
		public static List<GameObject> Objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		internal static double clock;
		internal static AsyncOperation loading;
		internal static int frame, level = -1;

		public static void Load (int index) {
			foreach (GameObject o in Objects.ToArray ())
				Remove (o);
			routines.Clear ();
			doomed.Clear ();
			loading = null;
			Scenes [index] ();
		}

		public static void Frame (float dt) {
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			if (loading != null) {
				if (loading.progress < .9f)
					loading.progress = .9f;
				else
					level = loading.level;
			}
			// Awake runs here, in the first frame in which the object is active, not when the
			// component is added as in Unity, so a scene's scripts first wake on the host's first
			// wait.
			MonoBehaviour[] scripts = Objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToArray ();
			foreach (MonoBehaviour s in scripts)
				if (!s.awake && s.gameObject.activeInHierarchy) {
					s.awake = true;
					Send (s, "Awake");
				}
			foreach (MonoBehaviour s in scripts)
				if (s.awake && !s.started && s.enabled && !s.destroyed && s.gameObject.activeInHierarchy) {
					s.started = true;
					Send (s, "Start");
				}
			foreach (MonoBehaviour s in scripts)
				if (s.started && s.enabled && !s.destroyed && s.gameObject.activeInHierarchy)
					Send (s, "Update");
			foreach (Routine r in routines.ToArray ())
				if (r.owner.destroyed || (r.Ready && !r.Next ()))
					routines.Remove (r);
			foreach (KeyValuePair<Object, double> d in doomed.ToArray ())
				if (d.Value <= clock) {
					doomed.Remove (d);
					Remove (d.Key);
				}
			Input.held.Clear ();
			if (level >= 0) {
				if (loading != null) {
					loading.isDone = true;
					loading.progress = 1;
				}
				int index = level;
				level = -1;
				Load (index);
			}
		}

		/// <summary>
		/// The scaled time that a wait of this many seconds ends at. The clock is kept in double, and
		/// a millisecond's slack lets a wait end on the frame whose time reaches it.
		/// </summary>
		internal static double After (float seconds) {
			return clock + seconds - 0.001;
		}

		static void Remove (Object target) {
			if (target == null || target.destroyed)
				return;
			target.destroyed = true;
			if (target is GameObject) {
				GameObject o = (GameObject)target;
				o.transform.parent = null;
				foreach (Transform child in o.transform.children.ToArray ())
					Remove (child.gameObject);
				foreach (Component c in o.components.ToArray ())
					Remove (c);
				Objects.Remove (o);
			} else {
				Component c = (Component)target;
				c.gameObject.components.Remove (c);
				if (c is MonoBehaviour)
					Send ((MonoBehaviour)c, "OnDestroy");
			}
		}

		internal static void Send (MonoBehaviour script, string method, params object[] args) {
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}
	}
}
