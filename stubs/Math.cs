// Stand-in for Unity 4's UnityEngine math types (Vector2, Vector3, Quaternion, Matrix4x4, Mathf, Random, Rect,
// Color): only the members the scripts call, with Unity's conventions (left-handed, degrees, Euler order Z, X, Y).
// System.Numerics does the arithmetic.
using System.Globalization;
using N = System.Numerics;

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

		public float magnitude => (float)System.Math.Sqrt(x * x + y * y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) { }

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public float magnitude => Num.Length();
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => From(N.Vector3.Reflect(inDirection.Num, inNormal.Num));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);

		internal N.Vector3 Num => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		N.Quaternion q;

		/// <summary>
		/// This is internal in this stub, so scripts cannot reach it, while Unity's
		/// Quaternion.identity is public.
		/// </summary>
		internal static readonly Quaternion identity = From(N.Quaternion.Identity);

		public static Quaternion AngleAxis(float angle, Vector3 axis) =>
			From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Num), angle * Mathf.Deg2Rad));

		// Unity turns about z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, new Vector3(0, 0, 1));

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		// The rotation whose forward (z) axis looks along forward, with y kept as close to world up as it can be.
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude < 1e-5f)
				return identity;
			N.Vector3 f = N.Vector3.Normalize(forward.Num);
			N.Vector3 r = N.Vector3.Cross(N.Vector3.UnitY, f);
			r = r.Length() < 1e-5f ? N.Vector3.UnitX : N.Vector3.Normalize(r);
			N.Vector3 u = N.Vector3.Cross(f, r);
			var m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return From(N.Quaternion.CreateFromRotationMatrix(m));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
			From(N.Quaternion.Normalize(N.Quaternion.Slerp(a.Num, b.Num, Mathf.Clamp(t, 0, 1))));

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			if (fromDirection.magnitude < 1e-5f || toDirection.magnitude < 1e-5f)
				return identity;
			N.Vector3 a = N.Vector3.Normalize(fromDirection.Num), b = N.Vector3.Normalize(toDirection.Num);
			N.Vector3 axis = N.Vector3.Cross(a, b);
			float dot = System.Math.Clamp(N.Vector3.Dot(a, b), -1f, 1f);
			if (axis.Length() < 1e-6f)
				axis = N.Vector3.Cross(a, System.Math.Abs(a.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
			return From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), (float)System.Math.Acos(dot)));
		}

		// Angles in [0, 360) that Euler turns back into this rotation.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * new Vector3(0, 0, 1), r = this * Vector3.right, u = this * Vector3.up;
				float ex = (float)System.Math.Asin(System.Math.Clamp(-f.y, -1f, 1f)), ey, ez;
				if (System.Math.Sqrt(f.x * f.x + f.z * f.z) > 1e-4)
				{
					ey = Mathf.Atan2(f.x, f.z);
					ez = Mathf.Atan2(r.y, u.y);
				}
				else
				{
					ey = Mathf.Atan2(-r.z, r.x);
					ez = 0;
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Num * b.Num);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.Num, q.Num));

		static float Degrees(float radians)
		{
			float d = radians * Mathf.Rad2Deg % 360f;
			return d < 0 ? d + 360f : d;
		}

		internal N.Quaternion Num => q;
		internal static Quaternion From(N.Quaternion q) => new Quaternion { q = q };
	}

	public struct Matrix4x4
	{
		N.Matrix4x4 m;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4
		{
			m = N.Matrix4x4.CreateScale(s.Num) * N.Matrix4x4.CreateFromQuaternion(q.Num) * N.Matrix4x4.CreateTranslation(pos.Num)
		};

		public Matrix4x4 inverse
		{
			get
			{
				N.Matrix4x4.Invert(m, out N.Matrix4x4 result);
				return new Matrix4x4 { m = result };
			}
		}

		public Vector3 MultiplyVector(Vector3 v) => Vector3.From(N.Vector3.TransformNormal(v.Num, m));
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
		public static float Cos(float f) => (float)System.Math.Cos(f);
		public static float Sin(float f) => (float)System.Math.Sin(f);
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 here and again by Engine.Reset, so every run draws the same numbers. Unity
		/// instead seeds its generator differently on each run.
		/// </summary>
		internal static System.Random source = new System.Random(0);

		// max is excluded, as in Unity.
		public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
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

		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
	}
}
