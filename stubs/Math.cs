// Stand-in for Unity's UnityEngine maths: vectors, rotations, colours and rays, on System.Numerics.
// It does only what the game's scripts in src/ need.
using System;
using N = System.Numerics;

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
		public float magnitude { get { return Numeric.Length(); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance)
		{
			Vector3 d = target - current;
			float length = d.magnitude;
			return length <= maxDistance ? target : current + d * (maxDistance / length);
		}

		internal N.Vector3 Numeric { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.Numeric + b.Numeric); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.Numeric - b.Numeric); }
		public static Vector3 operator -(Vector3 a) { return From(-a.Numeric); }
		public static Vector3 operator *(Vector3 a, float f) { return From(a.Numeric * f); }
		public override string ToString() { return $"({x:F1}, {y:F1}, {z:F1})"; }
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero { get { return new Vector2(); } }
	}

	/// <summary>A rotation; one of all zeros, as new Quaternion() gives, counts as no rotation.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		const float Deg = (float)(Math.PI / 180);

		public static Quaternion identity { get { return From(N.Quaternion.Identity); } }

		internal N.Quaternion Numeric
		{
			get { return x == 0 && y == 0 && z == 0 && w == 0 ? N.Quaternion.Identity : new N.Quaternion(x, y, z, w); }
		}

		internal static Quaternion From(N.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }
		internal static Quaternion Inverse(Quaternion q) { return From(N.Quaternion.Inverse(q.Numeric)); }
		internal static Quaternion Euler(Vector3 e) { return From(N.Quaternion.CreateFromYawPitchRoll(e.y * Deg, e.x * Deg, e.z * Deg)); }

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Numeric), angle * Deg));
		}

		internal static Quaternion LookRotation(Vector3 forward)
		{
			return From(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward.Numeric, N.Vector3.UnitY)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return From(N.Quaternion.Normalize(a.Numeric * b.Numeric)); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.Numeric, q.Numeric)); }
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

		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public struct Ray
	{
		Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = Vector3.From(N.Vector3.Normalize(direction.Numeric));
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}
}
