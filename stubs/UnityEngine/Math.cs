// Stand-in for Unity's value types and helpers: Vector2, Vector3, Quaternion (identity only), Color,
// Mathf, Random (Unity's range rules) and Debug (written to standard error).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		/// <summary>Approximate, as Unity compares vectors.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static float Distance(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color clear => new Color(0, 0, 0, 0);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) => Math.Abs(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) => rng = new System.Random(seed);

		/// <summary>Between 0 and 1, below 1.</summary>
		public static float value => rng.Next(1 << 24) / (float)(1 << 24);

		/// <summary>The max is excluded; with min above max the value lies between the two, min included.</summary>
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? rng.Next(min, max) : min - rng.Next(min - max);
		}

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * (rng.Next((1 << 24) + 1) / (float)(1 << 24));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}
}
