// Stand-in for Unity's maths (UnityEngine.Vector3, Quaternion, Mathf, Random), with Unity's axes:
// +z is forward, +y is up. The work is done by System.Numerics.
using Num = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (Num.Vector3 v) : this (v.X, v.Y, v.Z) { }
		internal Num.Vector3 num => new Num.Vector3 (x, y, z);

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => num.Length ();
		public Vector3 normalized => magnitude < 1e-5f ? zero : new Vector3 (Num.Vector3.Normalize (num));

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.num + b.num); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.num - b.num); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.num * d); }
		// Approximate, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).num.LengthSquared () < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public static float Dot (Vector3 a, Vector3 b) { return Num.Vector3.Dot (a.num, b.num); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return new Vector3 (Num.Vector3.Lerp (a.num, b.num, Mathf.Clamp01 (t))); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float max_distance) {
			Vector3 to_target = target - current;
			float distance = to_target.magnitude;
			if (distance <= max_distance || distance == 0) return target;
			return current + to_target * (max_distance / distance);
		}

		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Quaternion {
		internal Num.Quaternion num;

		public static Quaternion identity => new Quaternion { num = Num.Quaternion.Identity };

		// The rotation whose forward (+z) is the given direction and whose up is as near +y as it can be.
		public static Quaternion LookRotation (Vector3 forward) {
			// A zero direction gives identity here with no message, while Unity also logs that the
			// look rotation viewing vector is zero.
			if (forward.magnitude < 1e-6f) return identity;
			Num.Vector3 f = Num.Vector3.Normalize (forward.num);
			Num.Vector3 right = Num.Vector3.Cross (Num.Vector3.UnitY, f);
			right = right.LengthSquared () < 1e-12f ? Num.Vector3.UnitX : Num.Vector3.Normalize (right);
			Num.Vector3 up = Num.Vector3.Cross (f, right);
			Num.Matrix4x4 m = new Num.Matrix4x4 (right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return new Quaternion { num = Num.Quaternion.Normalize (Num.Quaternion.CreateFromRotationMatrix (m)) };
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion { num = Num.Quaternion.Slerp (a.num, b.num, Mathf.Clamp01 (t)) };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			return new Vector3 (Num.Vector3.Transform (point.num, rotation.num));
		}
	}

	public static class Mathf {
		public static float Clamp01 (float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
	}

	public static class Random {
		static System.Random generator = new System.Random ();
		/// <summary>
		/// The seed feeds System.Random, so a given seed yields a different sequence here than the
		/// same seed gives in Unity, which uses its own generator.
		/// </summary>
		public static void InitState (int seed) { generator = new System.Random (seed); }
		// The maximum is excluded.
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }
	}
}
