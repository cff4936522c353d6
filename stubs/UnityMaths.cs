// Stand-in for Unity's maths, camera, line casts and random numbers, enough for the game's scripts.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	/// <summary>
	/// Euler angles in degrees, applied as Unity does: z, then x, then y.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion Euler (float x, float y, float z) {
			return Turn (0, 1, 0, y) * Turn (1, 0, 0, x) * Turn (0, 0, 1, z);
		}

		static Quaternion Turn (float ax, float ay, float az, float degrees) {
			float s = (float)Math.Sin (degrees * Math.PI / 360);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (degrees * Math.PI / 360));
		}

		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin (Math.Max (-1, Math.Min (1, 2 * (w * x - y * z))));
				double ey = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) {
			// Rounds to four decimals, so an angle of 90 reads back as exactly 90; Unity returns
			// the unrounded float.
			double d = Math.Round (radians * 180 / Math.PI, 4) % 360;
			return (float)(d < 0 ? d + 360 : d);
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float aspect = 16f / 9;

		public static Camera main {
			get {
				foreach (GameObject o in Engine.Objects)
					foreach (Camera camera in o.components.OfType<Camera> ())
						if (camera.enabled && o.activeInHierarchy && o.CompareTag ("MainCamera"))
							return camera;
				return null;
			}
		}

		/// <summary>
		/// x and y run from 0 to 1 across the view; z is the depth in front of the camera.
		/// </summary>
		public Vector3 WorldToViewportPoint (Vector3 position) {
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float height = (float)Math.Tan (fieldOfView * Math.PI / 360) * p.z;
			return new Vector3 (0.5f + p.x / (height * aspect) / 2, 0.5f + p.y / height / 2, p.z);
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// Hits the nearest enabled collider box that the segment crosses, leaving out one that
		/// holds the start point.
		/// </summary>
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			Vector3 d = end - start;
			foreach (GameObject o in Engine.Objects.Where (o => o.activeInHierarchy))
				foreach (Collider c in o.components.OfType<Collider> ().Where (c => c.enabled)) {
					Vector3 lo = c.transform.position - c.size * 0.5f, hi = c.transform.position + c.size * 0.5f;
					float enter = 0, exit = 1;
					bool inside = start.x >= lo.x && start.x <= hi.x && start.y >= lo.y && start.y <= hi.y && start.z >= lo.z && start.z <= hi.z;
					if (!inside && Slab (start.x, d.x, lo.x, hi.x, ref enter, ref exit) && Slab (start.y, d.y, lo.y, hi.y, ref enter, ref exit)
						&& Slab (start.z, d.z, lo.z, hi.z, ref enter, ref exit) && enter < nearest) {
						nearest = enter;
						hitInfo.collider = c;
					}
				}
			return hitInfo.collider != null;
		}

		static bool Slab (float s, float d, float lo, float hi, ref float enter, ref float exit) {
			if (d == 0)
				return s >= lo && s <= hi;
			float a = (lo - s) / d, b = (hi - s) / d;
			enter = Math.Max (enter, Math.Min (a, b));
			exit = Math.Min (exit, Math.Max (a, b));
			return enter <= exit;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random ();

		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}
	}
}
