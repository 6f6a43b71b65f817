// Stand-in for the Unity engine: its math types (Vector2, Vector3, Quaternion, Rect, Color, Matrix4x4, Mathf, Random), working for real.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float p_x, float p_y) { x = p_x; y = p_y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static float Distance(Vector2 p_a, Vector2 p_b) { return (p_a - p_b).magnitude; }

		public static Vector2 operator +(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x + p_b.x, p_a.y + p_b.y); }
		public static Vector2 operator -(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x - p_b.x, p_a.y - p_b.y); }
		public static Vector2 operator -(Vector2 p_a) { return new Vector2(-p_a.x, -p_a.y); }
		public static Vector2 operator *(Vector2 p_a, float p_d) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
		public static Vector2 operator *(float p_d, Vector2 p_a) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
		public static Vector2 operator /(Vector2 p_a, float p_d) { return new Vector2(p_a.x / p_d, p_a.y / p_d); }
		/// <summary>
		/// The components are compared exactly, so vectors that differ only by a rounding error
		/// count as unequal. Unity's == instead treats vectors within a small tolerance as equal,
		/// and Equals below inherits the exact test.
		/// </summary>
		public static bool operator ==(Vector2 p_a, Vector2 p_b) { return p_a.x == p_b.x && p_a.y == p_b.y; }
		public static bool operator !=(Vector2 p_a, Vector2 p_b) { return !(p_a == p_b); }
		public static implicit operator Vector2(Vector3 p_v) { return new Vector2(p_v.x, p_v.y); }
		public static implicit operator Vector3(Vector2 p_v) { return new Vector3(p_v.x, p_v.y, 0f); }

		public override bool Equals(object p_other) { return p_other is Vector2 && this == (Vector2)p_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float p_x, float p_y, float p_z) { x = p_x; y = p_y; z = p_z; }
		public Vector3(float p_x, float p_y) { x = p_x; y = p_y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 Scale(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x * p_b.x, p_a.y * p_b.y, p_a.z * p_b.z); }

		public static Vector3 operator +(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z); }
		public static Vector3 operator -(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z); }
		public static Vector3 operator -(Vector3 p_a) { return new Vector3(-p_a.x, -p_a.y, -p_a.z); }
		public static Vector3 operator *(Vector3 p_a, float p_d) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }
		public static Vector3 operator *(float p_d, Vector3 p_a) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }
		public static Vector3 operator /(Vector3 p_a, float p_d) { return new Vector3(p_a.x / p_d, p_a.y / p_d, p_a.z / p_d); }
		/// <summary>
		/// The comparison is exact here too, unlike Unity's ==, which is tolerant.
		/// </summary>
		public static bool operator ==(Vector3 p_a, Vector3 p_b) { return p_a.x == p_b.x && p_a.y == p_b.y && p_a.z == p_b.z; }
		public static bool operator !=(Vector3 p_a, Vector3 p_b) { return !(p_a == p_b); }

		public override bool Equals(object p_other) { return p_other is Vector3 && this == (Vector3)p_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float p_x, float p_y, float p_z, float p_w) { x = p_x; y = p_y; z = p_z; w = p_w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Unity's order: rotate around z, then x, then y (degrees).</summary>
		public static Quaternion Euler(float p_x, float p_y, float p_z)
		{
			return axis(0f, 1f, 0f, p_y) * axis(1f, 0f, 0f, p_x) * axis(0f, 0f, 1f, p_z);
		}

		public static Quaternion Euler(Vector3 p_euler) { return Euler(p_euler.x, p_euler.y, p_euler.z); }

		public static Quaternion Inverse(Quaternion p_q) { return new Quaternion(-p_q.x, -p_q.y, -p_q.z, p_q.w); }

		/// <summary>Degrees in [0, 360), undoing Euler's z, x, y order.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 right = this * new Vector3(1f, 0f, 0f);
				Vector3 up = this * new Vector3(0f, 1f, 0f);
				Vector3 forward = this * new Vector3(0f, 0f, 1f);
				float ex = (float)Math.Asin(Math.Max(-1f, Math.Min(1f, -forward.y)));
				float ey = (float)Math.Atan2(forward.x, forward.z);
				float ez = (float)Math.Atan2(right.y, up.y);
				return new Vector3(degrees(ex), degrees(ey), degrees(ez));
			}
		}

		private static float degrees(float p_radians)
		{
			float d = p_radians * Mathf.Rad2Deg % 360f;
			return d < 0f ? d + 360f : d;
		}

		private static Quaternion axis(float p_x, float p_y, float p_z, float p_degrees)
		{
			float half = p_degrees * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(half);
			return new Quaternion(p_x * s, p_y * s, p_z * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion p_a, Quaternion p_b)
		{
			return new Quaternion(
				p_a.w * p_b.x + p_a.x * p_b.w + p_a.y * p_b.z - p_a.z * p_b.y,
				p_a.w * p_b.y + p_a.y * p_b.w + p_a.z * p_b.x - p_a.x * p_b.z,
				p_a.w * p_b.z + p_a.z * p_b.w + p_a.x * p_b.y - p_a.y * p_b.x,
				p_a.w * p_b.w - p_a.x * p_b.x - p_a.y * p_b.y - p_a.z * p_b.z);
		}

		public static Vector3 operator *(Quaternion p_q, Vector3 p_v)
		{
			Quaternion r = p_q * new Quaternion(p_v.x, p_v.y, p_v.z, 0f) * Inverse(p_q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float p_x, float p_y, float p_width, float p_height) { x = p_x; y = p_y; width = p_width; height = p_height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		public bool Contains(Vector2 p_point)
		{
			return p_point.x >= xMin && p_point.x < xMax && p_point.y >= yMin && p_point.y < yMax;
		}

		public override string ToString() { return "(x:" + x.ToString("F0") + ", y:" + y.ToString("F0") + ", w:" + width.ToString("F0") + ", h:" + height.ToString("F0") + ")"; }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float p_r, float p_g, float p_b, float p_a) { r = p_r; g = p_g; b = p_b; a = p_a; }
		public Color(float p_r, float p_g, float p_b) { r = p_r; g = p_g; b = p_b; a = 1f; }

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		public static Color operator *(Color p_a, Color p_b) { return new Color(p_a.r * p_b.r, p_a.g * p_b.g, p_a.b * p_b.b, p_a.a * p_b.a); }
	}

	/// <summary>Column-major like Unity's; the GUI uses it for its 2D transform.</summary>
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f; m.m11 = 1f; m.m22 = 1f; m.m33 = 1f;
				return m;
			}
		}

		/// <summary>
		/// An index outside 0 to 15 falls to default, so the getter reads m33 and the setter writes
		/// it. Unity throws IndexOutOfRangeException in that case. For example, [4, 3] gives 4 + 3
		/// * 4 = 16, which hits default.
		/// </summary>
		public float this[int p_row, int p_column]
		{
			get
			{
				switch (p_row + p_column * 4)
				{
					case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
					case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
					case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
					case 12: return m03; case 13: return m13; case 14: return m23; default: return m33;
				}
			}
			set
			{
				switch (p_row + p_column * 4)
				{
					case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
					case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
					case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
					case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; default: m33 = value; break;
				}
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 p_a, Matrix4x4 p_b)
		{
			Matrix4x4 m = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++)
					{
						sum += p_a[row, k] * p_b[k, column];
					}
					m[row, column] = sum;
				}
			}
			return m;
		}

		public Vector3 MultiplyPoint3x4(Vector3 p_v)
		{
			return new Vector3(
				m00 * p_v.x + m01 * p_v.y + m02 * p_v.z + m03,
				m10 * p_v.x + m11 * p_v.y + m12 * p_v.z + m13,
				m20 * p_v.x + m21 * p_v.y + m22 * p_v.z + m23);
		}

		public static Matrix4x4 TRS(Vector3 p_position, Quaternion p_rotation, Vector3 p_scale)
		{
			Matrix4x4 m = identity;
			Vector3 xAxis = p_rotation * new Vector3(p_scale.x, 0f, 0f);
			Vector3 yAxis = p_rotation * new Vector3(0f, p_scale.y, 0f);
			Vector3 zAxis = p_rotation * new Vector3(0f, 0f, p_scale.z);
			m.m00 = xAxis.x; m.m10 = xAxis.y; m.m20 = xAxis.z;
			m.m01 = yAxis.x; m.m11 = yAxis.y; m.m21 = yAxis.z;
			m.m02 = zAxis.x; m.m12 = zAxis.y; m.m22 = zAxis.z;
			m.m03 = p_position.x; m.m13 = p_position.y; m.m23 = p_position.z;
			return m;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Abs(float p_f) { return Math.Abs(p_f); }
		public static int Abs(int p_i) { return Math.Abs(p_i); }
		public static float Acos(float p_f) { return (float)Math.Acos(p_f); }
		public static float Atan2(float p_y, float p_x) { return (float)Math.Atan2(p_y, p_x); }
		public static float Sin(float p_f) { return (float)Math.Sin(p_f); }
		public static float Cos(float p_f) { return (float)Math.Cos(p_f); }
		public static float Sqrt(float p_f) { return (float)Math.Sqrt(p_f); }
		public static float Ceil(float p_f) { return (float)Math.Ceiling(p_f); }
		public static int CeilToInt(float p_f) { return (int)Math.Ceiling(p_f); }
		public static float Floor(float p_f) { return (float)Math.Floor(p_f); }
		public static int FloorToInt(float p_f) { return (int)Math.Floor(p_f); }
		public static float Round(float p_f) { return (float)Math.Round(p_f); }
		public static int RoundToInt(float p_f) { return (int)Math.Round(p_f); }
		public static float Max(float p_a, float p_b) { return p_a > p_b ? p_a : p_b; }
		public static int Max(int p_a, int p_b) { return p_a > p_b ? p_a : p_b; }
		public static float Min(float p_a, float p_b) { return p_a < p_b ? p_a : p_b; }
		public static int Min(int p_a, int p_b) { return p_a < p_b ? p_a : p_b; }
	}

	public static class Random
	{
		private static System.Random s_random = new System.Random();

		/// <summary>Between 0 and 1, both included.</summary>
		public static float value { get { return (float)s_random.Next(0, 1000001) / 1000000f; } }

		/// <summary>min included, max excluded (returns min when max is not above it).</summary>
		public static int Range(int p_min, int p_max) { return p_max > p_min ? s_random.Next(p_min, p_max) : p_min; }

		/// <summary>
		/// max is never returned here because NextDouble stays below 1, while Unity's float Range
		/// includes max. With min above max, the result lies above max and up to min.
		/// </summary>
		public static float Range(float p_min, float p_max) { return p_min + (float)s_random.NextDouble() * (p_max - p_min); }

		/// <summary>Restarts the sequence from a seed, as Unity's Random.InitState does.</summary>
		public static void InitState(int p_seed) { s_random = new System.Random(p_seed); }
	}
}
