// Stand-in for the Unity engine (not rebuilt): the maths types, as far as the game's scripts use them.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0f, 0f);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	/// <summary>A rotation; Euler angles apply Z, then X, then Y, as in Unity.</summary>
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion Euler(float ex, float ey, float ez) {
			double h = Math.PI / 360.0;
			var qx = new Quaternion((float)Math.Sin(ex * h), 0f, 0f, (float)Math.Cos(ex * h));
			var qy = new Quaternion(0f, (float)Math.Sin(ey * h), 0f, (float)Math.Cos(ey * h));
			var qz = new Quaternion(0f, 0f, (float)Math.Sin(ez * h), (float)Math.Cos(ez * h));
			return qy * qx * qz;
		}
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var p = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}

		/// <summary>Angles in degrees, each in 0..360.</summary>
		public Vector3 eulerAngles {
			get {
				double m12 = 2 * (y * z - w * x);
				double ax, ay, az;
				if (Math.Abs(m12) < 0.99999) {
					ax = Math.Asin(-m12);
					ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				} else {
					ax = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ay = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					az = 0;
				}
				return new Vector3(Deg(ax), Deg(ay), Deg(az));
			}
		}
		static float Deg(double r) {
			double d = r * 180.0 / Math.PI % 360.0;
			if (d < 0) { d += 360.0; }
			return d >= 359.9999 ? 0f : (float)d;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1f, 1f, 1f);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
		public static float Clamp(float v, float min, float max) => v < min ? min : (v > max ? max : v);
		public static float Abs(float v) => Math.Abs(v);
		public static float Sin(float v) => (float)Math.Sin(v);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Random {
		/// <summary>
		/// The generator is System.Random, so a seed gives other numbers than the same seed gives
		/// in Unity.
		/// </summary>
		static System.Random gen = new System.Random();
		/// <summary>Seeds the generator, so that a run can be repeated.</summary>
		public static void InitState(int seed) { gen = new System.Random(seed); }
		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) => max <= min ? min : gen.Next(min, max);
		/// <summary>Both bounds are included, in either order.</summary>
		public static float Range(float a, float b) => a + (b - a) * (float)gen.NextDouble();
	}
}
