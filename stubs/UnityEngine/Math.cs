// A stand-in for the Unity engine: vectors, rotations, colours and random numbers.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		internal float this[int axis]
		{
			get { return axis == 0 ? x : axis == 1 ? y : z; }
			set { if(axis == 0) x = value; else if(axis == 1) y = value; else z = value; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		internal static Vector3 Unscale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		}

		internal Numerics.Vector3 numerics { get { return new Numerics.Vector3(x, y, z); } }

		internal static Vector3 From(Numerics.Vector3 v)
		{
			return new Vector3(v.X, v.Y, v.Z);
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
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

		Numerics.Quaternion numerics { get { return new Numerics.Quaternion(x, y, z, w); } }

		static Quaternion From(Numerics.Quaternion q)
		{
			return new Quaternion(q.X, q.Y, q.Z, q.W);
		}

		internal Quaternion inverse { get { return From(Numerics.Quaternion.Inverse(numerics)); } }

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return From(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis.numerics), angle * MathF.PI / 180));
		}

		// Degrees, applied about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public Vector3 eulerAngles
		{
			get
			{
				Numerics.Quaternion q = Numerics.Quaternion.Normalize(numerics);
				float sinX = Math.Clamp(-2 * (q.Y * q.Z - q.W * q.X), -1, 1);
				float ex = MathF.Asin(sinX), ey, ez = 0;
				if(MathF.Abs(sinX) < 0.9999f)
				{
					ey = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
					ez = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				}
				else
					ey = MathF.Atan2(-2 * (q.X * q.Z - q.W * q.Y), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(float radians)
		{
			float degrees = (radians * 180 / MathF.PI % 360 + 360) % 360;
			return degrees >= 360 ? 0 : degrees;
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			if(forward.numerics == Numerics.Vector3.Zero)
				return identity;
			Numerics.Vector3 z = Numerics.Vector3.Normalize(forward.numerics);
			Numerics.Vector3 x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(up.numerics, z));
			Numerics.Vector3 y = Numerics.Vector3.Cross(z, x);
			return From(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return From(Numerics.Quaternion.Lerp(a.numerics, b.numerics, Math.Clamp(t, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return From(Numerics.Quaternion.Slerp(a.numerics, b.numerics, Math.Clamp(t, 0, 1)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return From(a.numerics * b.numerics);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			return Vector3.From(Numerics.Vector3.Transform(v.numerics, q.numerics));
		}
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float value
		{
			get { return (float)random.NextDouble(); }
		}

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
