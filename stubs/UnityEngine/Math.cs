// A plain stand-in for the Unity engine, written from the calls in src/: vectors, rotations,
// Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 right { get { return new Vector2 (1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 d = target - current;
			float dist = d.magnitude;
			if (dist <= maxDistanceDelta || dist == 0) return target;
			return current + d / dist * maxDistanceDelta;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return a * d; }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override bool Equals (object other) { return other is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode () { return HashCode.Combine (x, y); }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		internal static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		internal static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		internal static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode () { return HashCode.Combine (x, y, z); }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ", " + z.ToString ("F2") + ")"; }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>Rotates z degrees about z, then x about x, then y about y, as the engine does.</summary>
		public static Quaternion Euler (float ex, float ey, float ez)
		{
			return Axis (0, 1, 0, ey) * Axis (1, 0, 0, ex) * Axis (0, 0, 1, ez);
		}

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public Vector3 eulerAngles
		{
			get {
				double sinX = 2.0 * (w * x - y * z);
				double ex = Math.Abs (sinX) >= 1 ? Math.Sign (sinX) * Math.PI / 2 : Math.Asin (sinX);
				double ey = Math.Atan2 (2.0 * (w * y + x * z), 1 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2 (2.0 * (w * z + x * y), 1 - 2.0 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians)
		{
			double d = radians * 180.0 / Math.PI % 360.0;
			return (float)(d < 0 ? d + 360.0 : d);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 57.29578f;

		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		internal static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		static float Repeat (float t, float length) { return Clamp (t - (float)Math.Floor (t / length) * length, 0, length); }

		static float DeltaAngle (float current, float target)
		{
			float delta = Repeat (target - current, 360f);
			return delta > 180f ? delta - 360f : delta;
		}

		static float MoveTowards (float current, float target, float maxDelta)
		{
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}

		public static float MoveTowardsAngle (float current, float target, float maxDelta)
		{
			float delta = DeltaAngle (current, target);
			if (-maxDelta < delta && delta < maxDelta) return target;
			return MoveTowards (current, current + delta, maxDelta);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed) { generator = new System.Random (seed); }

		/// <summary>An int from min up to but not including max (min when they meet).</summary>
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }

		/// <summary>A float from min to max, both included.</summary>
		public static float Range (float min, float max) { return min + (max - min) * generator.Next (0, (1 << 24) + 1) / (float)(1 << 24); }
	}
}
