// Stand-in for the Unity engine (not rebuilt): vectors, rotations and the math helpers the scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees, turned about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
		}

		static Quaternion Axis(Vector3 axis, float degrees) {
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		public Vector3 eulerAngles {
			get {
				double pitch = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))));
				double yaw = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double roll = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees(double radians) {
			float d = (float)(radians * 180 / Math.PI);
			return d < 0 ? d + 360 : d;
		}

		// The rotation that looks along forward with the world's up above it; identity for a zero
		// direction.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			// upwards is never read. Unity's LookRotation rolls the result so that its up follows
			// upwards.
			if (forward.sqrMagnitude == 0) return identity;
			forward = forward.normalized;
			return Euler((float)(-Math.Asin(forward.y) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public bool Intersects(Bounds b) {
			return Math.Abs(center.x - b.center.x) * 2 <= size.x + b.size.x
				&& Math.Abs(center.y - b.center.y) * 2 <= size.y + b.size.y
				&& Math.Abs(center.z - b.center.z) * 2 <= size.z + b.size.z;
		}
	}

	public static class Mathf {
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run draws the same numbers, while Unity starts each run from a
		/// different seed.
		/// </summary>
		static System.Random random = new System.Random(1);
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
