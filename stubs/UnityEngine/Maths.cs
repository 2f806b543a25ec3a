// Stand-in for the engine: the maths types and helpers that the scripts use, computed for real.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		/// <summary>
		/// A zero vector gives NaN components in this stub, whereas Unity sets a vector too small
		/// to normalise to zero.
		/// </summary>
		public void Normalize() { this = this / MathF.Sqrt(Dot(this, this)); }
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
	}

	public struct Quaternion
	{
		N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		// Turns about z, then x, then y, as the engine's Euler angles do.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			N.Vector3 t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
			return new Vector3(t.X, t.Y, t.Z);
		}
	}

	// Column-major: index = row + 4 * column.
	public struct Matrix4x4
	{
		N.Matrix4x4 m;
		public float this[int index]
		{
			get => m[index % 4, index / 4];
			set => m[index % 4, index / 4] = value;
		}
		public Matrix4x4 inverse
		{
			get
			{
				N.Matrix4x4.Invert(m, out N.Matrix4x4 r);
				return new Matrix4x4 { m = r };
			}
		}
		public static Vector4 operator *(Matrix4x4 a, Vector4 v)
		{
			float Row(int r) => a.m[r, 0] * v.x + a.m[r, 1] * v.y + a.m[r, 2] * v.z + a.m[r, 3] * v.w;
			return new Vector4(Row(0), Row(1), Row(2), Row(3));
		}
		public Vector3 MultiplyPoint(Vector3 p)
		{
			Vector4 v = this * new Vector4(p.x, p.y, p.z, 1);
			return new Vector3(v.x / v.w, v.y / v.w, v.z / v.w);
		}
		public Vector3 MultiplyVector(Vector3 p)
		{
			Vector4 v = this * p;
			return new Vector3(v.x, v.y, v.z);
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;
		// Halves go to the even number, as the engine's Round does.
		public static float Round(float f) => MathF.Round(f);
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		// The maximum is left out.
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public bool Intersects(Bounds b) =>
			MathF.Abs(center.x - b.center.x) <= extents.x + b.extents.x &&
			MathF.Abs(center.y - b.center.y) <= extents.y + b.extents.y &&
			MathF.Abs(center.z - b.center.z) <= extents.z + b.extents.z;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}
}
