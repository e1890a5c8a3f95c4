// Stand-in for the Unity engine's math types (Vector3, Quaternion, Matrix4x4, Color, Mathf,
// Random): the real math, with Unity's conventions (left-handed, Euler angles applied Z, X, Y).
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		/// <summary>
		/// t is not clamped here, so t = 2 gives a point past b; Unity's Vector3.Lerp clamps t to
		/// 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion AngleAxis(float fAngle, Vector3 axis)
		{
			var half = fAngle * Mathf.Deg2Rad / 2;
			var v = axis.normalized * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		public static Quaternion Euler(float fX, float fY, float fZ)
		{
			return AngleAxis(fY, Vector3.up) * AngleAxis(fX, new Vector3(1, 0, 0)) * AngleAxis(fZ, Vector3.forward);
		}

		public static Quaternion LookRotation(Vector3 vForward)
		{
			var f = vForward.normalized;
			return Euler(-(float)Math.Asin(f.y) * Mathf.Rad2Deg, (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
		}

		/// <summary>
		/// Normalised linear blend, taking the short way round.
		/// </summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			// Here t is used unclamped, while Unity's Quaternion.Lerp clamps it to 0..1.
			var s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			var q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			var m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public Vector3 eulerAngles
		{
			get
			{
				var m12 = 2 * (y * z - w * x);
				var fX = (float)Math.Asin(Math.Clamp(-m12, -1, 1));
				float fY, fZ;
				if (Math.Abs(m12) < 0.9999f)
				{
					fY = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					fZ = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					fY = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					fZ = 0;
				}
				return new Vector3(Mathf.Repeat(fX * Mathf.Rad2Deg, 360), Mathf.Repeat(fY * Mathf.Rad2Deg, 360), Mathf.Repeat(fZ * Mathf.Rad2Deg, 360));
			}
			set { this = Euler(value.x, value.y, value.z); }
		}
	}

	/// <summary>
	/// Only translation-rotation-scale matrices are made here, and only directions are multiplied,
	/// so one is kept as its rotation and scale.
	/// </summary>
	public struct Matrix4x4
	{
		Vector3 m_vScale;
		Quaternion m_qRotation;

		public static Matrix4x4 TRS(Vector3 vPosition, Quaternion qRotation, Vector3 vScale)
		{
			return new Matrix4x4 { m_qRotation = qRotation, m_vScale = vScale };
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			return m_qRotation * Vector3.Scale(m_vScale, v);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;

		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max; Unity's Mathf.Clamp
		/// does not throw.
		/// </summary>
		public static float Clamp(float f, float min, float max) { return Math.Clamp(f, min, max); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Repeat(float f, float length) { return f - (float)Math.Floor(f / length) * length; }

		public static float DeltaAngle(float current, float target)
		{
			var delta = Repeat(target - current, 360);
			return delta > 180 ? delta - 360 : delta;
		}

		static int[] s_Perm = Enumerable.Range(0, 256).OrderBy(i => (i * 7919) % 257).ToArray();

		static float Grad(int iHash, float fX, float fY)
		{
			return ((iHash & 1) == 0 ? fX : -fX) + ((iHash & 2) == 0 ? fY : -fY);
		}

		/// <summary>
		/// Two-dimensional gradient noise, mapped to about 0..1.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			int iX = (int)Math.Floor(x) & 255, iY = (int)Math.Floor(y) & 255;
			x -= (float)Math.Floor(x);
			y -= (float)Math.Floor(y);
			float u = x * x * x * (x * (x * 6 - 15) + 10), v = y * y * y * (y * (y * 6 - 15) + 10);
			int a = s_Perm[iX] + iY, b = s_Perm[(iX + 1) & 255] + iY;
			var n = Lerp(Lerp(Grad(s_Perm[a & 255], x, y), Grad(s_Perm[b & 255], x - 1, y), u),
				Lerp(Grad(s_Perm[(a + 1) & 255], x, y - 1), Grad(s_Perm[(b + 1) & 255], x - 1, y - 1), u), v);
			return (n + 1) / 2;
		}
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static float value { get { return (float)s_Random.NextDouble(); } }

		public static float Range(float min, float max)
		{
			// max is never returned here, since NextDouble stays below 1; Unity's float Range can
			// return max.
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}
	}
}
