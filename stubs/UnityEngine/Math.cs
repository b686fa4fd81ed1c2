// A stand-in for the Unity engine, not the engine: vectors, rotations, colours and random numbers.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return Mathf.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}
		/// <summary>
		/// Turns a's direction toward b's by the share t of the angle between them, and
		/// lerps the length.
		/// </summary>
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			Vector3 from = a.normalized, to = b.normalized;
			float angle = (float)Math.Acos(Math.Clamp(Dot(from, to), -1, 1));
			Vector3 axis = Cross(from, to).normalized;
			if (angle < 1e-4f || axis.magnitude == 0) {
				return Lerp(a, b, t);
			}
			Vector3 across = Cross(axis, from);
			float turn = angle * t;
			return (from * Mathf.Cos(turn) + across * Mathf.Sin(turn)) * (a.magnitude + (b.magnitude - a.magnitude) * t);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// Degrees about z, then x, then y, as Unity turns them.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			float h = Mathf.Deg2Rad / 2;
			return new Quaternion(0, Mathf.Sin(y * h), 0, Mathf.Cos(y * h))
				* new Quaternion(Mathf.Sin(x * h), 0, 0, Mathf.Cos(x * h))
				* new Quaternion(0, 0, Mathf.Sin(z * h), Mathf.Cos(z * h));
		}
		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}
		static float Degrees (float radians) {
			return (radians * Mathf.Rad2Deg + 360) % 360;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				float angle = (float)Math.Acos(dot), sin = Mathf.Sin(angle);
				wa = Mathf.Sin(wa * angle) / sin;
				wb = Mathf.Sin(wb * angle) / sin;
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }

		public static Color Lerp (Color from, Color to, float t) {
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

		public static float Abs (float f) { return Math.Abs(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		public static float Clamp01 (float f) { return Math.Clamp(f, 0, 1); }
		public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
		public static float Sin (float f) { return (float)Math.Sin(f); }
		public static float Cos (float f) { return (float)Math.Cos(f); }
	}

	/// <summary>
	/// Seeded with a fixed value at start, so that a run repeats.
	/// </summary>
	public static class Random {
		/// <summary>
		/// The seed here is fixed, unlike Unity, whose starting seed differs between runs;
		/// Engine.Reset calls Seed to restart the same sequence.
		/// </summary>
		const int seed = 2014;
		static System.Random generator = new System.Random(seed);

		internal static void Seed () {
			generator = new System.Random(seed);
		}
		/// <summary>
		/// This never returns max, because NextDouble stays below 1, unlike Unity, whose float
		/// Range can return max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
		/// <summary>
		/// The max is left out.
		/// </summary>
		public static int Range (int min, int max) {
			return min < max ? generator.Next(min, max) : min;
		}
	}
}
