// Stand-in for Unity's value types and maths (vectors, quaternions, colours, Mathf, Random); the
// vector and quaternion maths is System.Numerics'.
using M = System.MathF;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) { }
		internal N.Vector3 n { get { return new N.Vector3 (x, y, z); } }

		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public float magnitude { get { return n.Length (); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? new Vector3 (N.Vector3.Normalize (n)) : zero; } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return N.Vector3.Dot (a.n, b.n); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.n + b.n); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.n - b.n); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.n * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		const float rad = M.PI / 180;
		public float x, y, z, w;
		internal Quaternion (N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion n { get { return new N.Quaternion (x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }
		// Unity turns z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * rad, x * rad, z * rad)); }
		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (N.Quaternion.Inverse (q.n)); }
		public static Quaternion LookRotation (Vector3 forward)
		{
			forward = forward.normalized;
			return Euler (-M.Asin (forward.y) / rad, M.Atan2 (forward.x, forward.z) / rad, 0);
		}
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				return new Vector3 (Degrees (M.Asin (Mathf.Clamp (-f.y, -1, 1))), Degrees (M.Atan2 (f.x, f.z)), Degrees (M.Atan2 (r.y, u.y)));
			}
		}
		static float Degrees (float radians) { return Mathf.Repeat (radians / rad, 360); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.n * b.n); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return new Vector3 (N.Vector3.Transform (v.n, q.n)); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return M.Abs (f); }
		public static float Sin (float f) { return M.Sin (f); }
		public static float Pow (float f, float p) { return M.Pow (f, p); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		/// <summary>
		/// Unity also clamps the result into 0 to length; this stub does not.
		/// </summary>
		public static float Repeat (float t, float length) { return t - M.Floor (t / length) * length; }
		public static float LerpAngle (float a, float b, float t)
		{
			float d = Repeat (b - a, 360);
			return a + (d > 180 ? d - 360 : d) * Clamp01 (t);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static void InitState (int seed) { random = new System.Random (seed); }
		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
		/// <summary>
		/// Unity's float Range can return max; this stub never does, since NextDouble stays below
		/// 1.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f)); while (v.magnitude > 1);
				return v;
			}
		}
	}
}
