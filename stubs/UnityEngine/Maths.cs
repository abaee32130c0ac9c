// Stand-in for the Unity engine (UnityEngine): vectors, rotations, maths, time and input.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);
		public static readonly Vector3 up = new Vector3(0, 1, 0), forward = new Vector3(0, 0, 1);

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static float Angle(Vector3 from, Vector3 to)
		{
			float d = from.magnitude * to.magnitude;
			return d < 1e-15f ? 0f : (float)(Math.Acos(Math.Clamp(Dot(from, to) / d, -1f, 1f)) * 180 / Math.PI);
		}

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double h = angle * Math.PI / 360;
			Vector3 n = axis.normalized * (float)Math.Sin(h);
			return new Quaternion(n.x, n.y, n.z, (float)Math.Cos(h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				double sx = Math.Clamp(2 * (w * x - y * z), -1f, 1f), ex, ey, ez;
				ex = Math.Asin(sx);
				if (Math.Abs(sx) > 0.9999)
				{
					ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				else
				{
					ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double r) { double d = r * 180 / Math.PI % 360; return (float)(d < 0 ? d + 360 : d); }

		public static Quaternion LookRotation(Vector3 forward)
		{
			double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler((float)(Math.Atan2(-forward.y, flat) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
		}

		public override string ToString() { return eulerAngles.ToString(); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) { return rng.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale = 1f;
	}

	/// <summary>
	/// Only six keys are defined here, with the same numbers Unity gives them; Unity's KeyCode also
	/// names many more keys, which do not exist in this stub.
	/// </summary>
	public enum KeyCode { A = 97, D = 100, I = 105, S = 115, W = 119, Y = 121 }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
	}
}
