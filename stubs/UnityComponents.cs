// Stand-in for Unity's components that only keep state (bodies, colliders, animation, sound,
// navigation, UI), and for PlayerPrefs, Input, Debug and the inspector's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component {
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	/// <summary>
	/// An axis-aligned box of the given size around its object's position, for Physics.Linecast.
	/// </summary>
	public class Collider : Behaviour {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class BoxCollider : Collider {
	}

	public class CapsuleCollider : Collider {
	}

	public class CharacterController : Component {
		/// <summary>
		/// Moves by the whole motion with no collision, unlike Unity's controller, which stops at
		/// colliders.
		/// </summary>
		public void Move (Vector3 motion) {
			transform.position += motion;
		}
	}

	public class Renderer : Component {
	}

	public class Animator : Behaviour {
		public string state;

		public void Play (string stateName) {
			state = stateName;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class NavMeshAgent : Behaviour {
		/// <summary>
		/// Setting destination moves nothing in this stub, while Unity's agent walks toward it.
		/// </summary>
		public Vector3 destination;
		public float speed = 1;
		public bool isStopped;

		public void Stop () {
			isStopped = true;
		}
	}

	/// <summary>
	/// Values live only in memory for one run; Unity's PlayerPrefs keep them on disk between runs.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.ContainsKey (key) ? (int)values [key] : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			return values.ContainsKey (key) ? (float)values [key] : defaultValue;
		}

		public static void SetFloat (string key, float value) {
			values [key] = value;
		}

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// held is filled by the host with the keys down in the next frame.
	/// </summary>
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {
		}
	}

	public class MultilineAttribute : Attribute {
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) {
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Max (0, Math.Min (1, value)); }
		}
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Button : Behaviour {
	}
}
