// Stand-in for the Unity engine's Vector2, Vector3, Quaternion, Color and Color32 value types.
using System;
using System.Globalization;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }

		internal Num.Vector3 ToNum() { return new Num.Vector3(x, y, z); }
		internal static Vector3 FromNum(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	/// <summary>
	/// Unlike Unity's Quaternion, this one has no == or != operator, so comparing two rotations
	/// with == does not compile.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		Num.Quaternion ToNum() { return new Num.Quaternion(x, y, z, w); }

		static Quaternion FromNum(Num.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

		// Z first, then X, then Y, as the engine turns by Euler angles.
		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)(Math.PI / 180.0);
			return FromNum(Num.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				double sinX = Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z)));
				double ex = Math.Asin(sinX);
				double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians)
		{
			double d = Math.Round(radians * 180.0 / Math.PI, 4) % 360.0;
			return (float)(d < 0 ? d + 360.0 : d);
		}

		public static Quaternion Inverse(Quaternion q) { return FromNum(Num.Quaternion.Inverse(q.ToNum())); }

		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero forward vector normalizes to NaN here, so the rotation comes out as NaN,
			// whereas Unity logs that the look rotation viewing vector is zero and returns
			// identity.
			Num.Vector3 f = Num.Vector3.Normalize(forward.ToNum());
			Num.Vector3 up = Math.Abs(f.Y) > 0.9999f ? Num.Vector3.UnitZ * -Math.Sign(f.Y) : Num.Vector3.UnitY;
			Num.Vector3 r = Num.Vector3.Normalize(Num.Vector3.Cross(up, f));
			Num.Vector3 u = Num.Vector3.Cross(f, r);
			Num.Matrix4x4 m = new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return FromNum(Num.Quaternion.CreateFromRotationMatrix(m));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return FromNum(Num.Quaternion.Slerp(a.ToNum(), b.ToNum(), Mathf.Clamp01(t)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return FromNum(a.ToNum() * b.ToNum()); }

		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.FromNum(Num.Vector3.Transform(v.ToNum(), q.ToNum())); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
}
