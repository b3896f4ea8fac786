// Stand-in for the Unity engine (not rebuilt here): vectors, quaternions, colours, Mathf, Random, Plane and Ray.
using System;
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		/// <summary>
		/// A zero-length argument normalizes to zero, so the angle comes out as 90; Unity returns 0
		/// then.
		/// </summary>
		public static float Angle(Vector3 a, Vector3 b) => Mathf.Acos(Mathf.Clamp(Dot(a.normalized, b.normalized), -1, 1)) * Mathf.Rad2Deg;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
	}
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector2 operator /(Vector2 a, float f) => new Vector2(a.x / f, a.y / f);
	}
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		/// <summary>
		/// The product is renormalized to unit length here; Unity multiplies without normalizing.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			var q = new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion AngleAxis(float a, Vector3 axis)
		{
			axis = axis.normalized;
			float h = a * Mathf.Deg2Rad / 2, s = Mathf.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
		}
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x), ex = Mathf.Asin(Mathf.Clamp(-m12, -1, 1)), ey, ez;
				if (Math.Abs(m12) < 0.99999f)
				{
					ey = Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					ey = Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
			}
		}
		public static Quaternion LookRotation(Vector3 f) => LookRotation(f, Vector3.up);
		/// <summary>
		/// A zero direction quietly gives identity here; Unity also logs that the viewing vector is
		/// zero.
		/// </summary>
		public static Quaternion LookRotation(Vector3 f, Vector3 up)
		{
			f = f.normalized;
			var r = Vector3.Cross(up, f);
			var q = Euler(-Mathf.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
			if (r.sqrMagnitude == 0)
				return q;
			Vector3 u = Vector3.Cross(f, r.normalized), u0 = q * Vector3.up;
			return q * AngleAxis(Mathf.Atan2(Vector3.Dot(Vector3.Cross(u0, u), f), Vector3.Dot(u0, u)) * Mathf.Rad2Deg, Vector3.forward);
		}
	}
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
	}
	public static class Mathf
	{
		public const float PI = (float)Math.PI, Rad2Deg = 180 / PI, Deg2Rad = PI / 180, Epsilon = float.Epsilon;
		public static float Clamp(float v, float a, float b) => v < a ? a : v > b ? b : v;
		public static int Clamp(int v, int a, int b) => v < a ? a : v > b ? b : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		/// <summary>
		/// An empty list throws here, since Enumerable.Max rejects an empty sequence; Unity's
		/// Mathf.Max returns 0 for it.
		/// </summary>
		public static float Max(params float[] v) => System.Linq.Enumerable.Max(v);
		public static float Abs(float v) => Math.Abs(v);
		public static float Sign(float v) => v >= 0 ? 1 : -1;
		public static float Sin(float v) => (float)Math.Sin(v);
		public static float Cos(float v) => (float)Math.Cos(v);
		public static float Tan(float v) => (float)Math.Tan(v);
		public static float Asin(float v) => (float)Math.Asin(v);
		public static float Acos(float v) => (float)Math.Acos(v);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float v) => (float)Math.Sqrt(v);
		public static float Pow(float v, float p) => (float)Math.Pow(v, p);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Floor(float v) => (float)Math.Floor(v);
		public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8);
		public static float Repeat(float t, float l) => Clamp(t - Floor(t / l) * l, 0, l);
	}
	public static class Random
	{
		/// <summary>
		/// The generator starts from a fixed seed, and Engine.Reset also sets seed to 0, so runs
		/// repeat the same numbers; Unity seeds differently on each launch.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static int seed { set { rng = new System.Random(value); } }
		public static float value => rng.Next(16777217) / 16777216f;
		public static float Range(float a, float b) => a + (b - a) * value;
		public static int Range(int a, int b) => b <= a ? a : rng.Next(a, b);
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1), Range(-1f, 1), Range(-1f, 1)); while (v.sqrMagnitude > 1);
				return v;
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = insideUnitSphere; while (v.sqrMagnitude < 1e-4f);
				return v.normalized;
			}
		}
	}
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 o, Vector3 d) { origin = o; direction = d.normalized; }
		public Vector3 GetPoint(float d) => origin + direction * d;
	}
	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
		public bool Raycast(Ray r, out float enter)
		{
			float v = Vector3.Dot(r.direction, normal), n = -Vector3.Dot(r.origin, normal) - distance;
			if (Mathf.Approximately(v, 0))
			{
				enter = 0;
				return false;
			}
			enter = n / v;
			return enter > 0;
		}
	}
}
