// Stands in for the Unity engine: the value types and math helpers (Vector2, Vector3, Quaternion, Color, Color32,
// Rect, RectOffset, Mathf, Random).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0F, 0F);

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		internal static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0F); }

		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0F; }

		public static Vector3 zero => new Vector3(0F, 0F, 0F);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	/// <summary>A rotation, kept as its Euler angles.</summary>
	public struct Quaternion
	{
		internal Vector3 eulerAngles;

		/// <summary>
		/// The C# remainder keeps the sign, so -90 stays -90 and 450 becomes 90; Unity reports
		/// eulerAngles between 0 and 360, so -90 there reads 270.
		/// </summary>
		internal Quaternion(Vector3 euler) { eulerAngles = new Vector3(euler.x % 360F, euler.y % 360F, euler.z % 360F); }

		public static Quaternion identity => new Quaternion(Vector3.zero);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1F, 1F, 1F, 1F);
		public static Color black => new Color(0F, 0F, 0F, 1F);
		public static Color red => new Color(1F, 0F, 0F, 1F);
		public static Color green => new Color(0F, 1F, 0F, 1F);
		public static Color blue => new Color(0F, 0F, 1F, 1F);
		public static Color yellow => new Color(1F, 0.92156863F, 0.015686275F, 1F);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255F, c.g / 255F, c.b / 255F, c.a / 255F); }
	}

	public struct Rect
	{
		/// <summary>
		/// The rectangle cannot be changed after construction here, unlike Unity's Rect, whose x,
		/// y, width and height can be set.
		/// </summary>
		float x_, y_, width_, height_;

		public Rect(float x, float y, float width, float height) { x_ = x; y_ = y; width_ = width; height_ = height; }

		public float x => x_;
		public float y => y_;
		public float width => width_;
		public float height => height_;
	}

	[Serializable]
	public class RectOffset
	{
		[SerializeField] int m_Left, m_Top, m_Bottom;

		public int left { get { return m_Left; } set { m_Left = value; } }
		public int top { get { return m_Top; } set { m_Top = value; } }
		public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }
	}

	public static class Mathf
	{
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}

		internal static float Clamp01(float value) { return Clamp(value, 0F, 1F); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		/// <summary>Rounds to the nearest integer, halves to even, as Unity does.</summary>
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	/// <summary>Only imported by alias; the game draws its random numbers itself.</summary>
	public static class Random { }
}
