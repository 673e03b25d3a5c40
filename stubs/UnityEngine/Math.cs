// Stand-in for the Unity engine: vectors, rotations and the math helpers that src/ calls.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static float Distance(Vector2 a, Vector2 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override string ToString() =>
			string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m < 1e-5f ? zero : new Vector3(x / m, y / m, z / m);
			}
		}

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 Cross(Vector3 a, Vector3 b) =>
			new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
		{
			// Each axis is damped and stopped at its target on its own here, whereas Unity's
			// Vector3.SmoothDamp checks overshoot on the whole vector, so an approach along a
			// diagonal can end differently.
			return new Vector3(Mathf.SmoothDamp(current.x, target.x, ref velocity.x, smoothTime),
				Mathf.SmoothDamp(current.y, target.y, ref velocity.y, smoothTime),
				Mathf.SmoothDamp(current.z, target.z, ref velocity.z, smoothTime));
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-9f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object obj) =>
			obj is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);

		public override int GetHashCode() => HashCode.Combine(x, y, z);

		public override string ToString() =>
			string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		// Applied z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public Vector3 eulerAngles
		{
			get
			{
				double n = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
				if (n < 1e-12) return Vector3.zero;
				double qx = x / n, qy = y / n, qz = z / n, qw = w / n;

				// Rotation matrix entries (row, column) that the decomposition needs.
				double m00 = 1 - 2 * (qy * qy + qz * qz);
				double m02 = 2 * (qx * qz + qy * qw);
				double m10 = 2 * (qx * qy + qz * qw);
				double m11 = 1 - 2 * (qx * qx + qz * qz);
				double m12 = 2 * (qy * qz - qx * qw);
				double m20 = 2 * (qx * qz - qy * qw);
				double m22 = 1 - 2 * (qx * qx + qy * qy);

				// M = Ry * Rx * Rz: m12 = -sin(ex), m10/m11 give ez, m02/m22 give ey.
				double cx = Math.Sqrt(m10 * m10 + m11 * m11);
				double ex = Math.Atan2(-m12, cx);
				double ey, ez;
				if (cx > 1e-3)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					// Gimbal lock: only y -/+ z is defined, so put it all into y.
					ez = 0;
					ey = Math.Atan2(-m20, m00);
				}
				return new Vector3(Wrap360(ex), Wrap360(ey), Wrap360(ez));
			}
		}

		static float Wrap360(double radians)
		{
			double d = radians * (180.0 / Math.PI) % 360.0;
			if (d < 0) d += 360.0;
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		public static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) return identity;
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n < 1e-12f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 f = from.normalized, t = to.normalized;
			if (f.sqrMagnitude == 0f || t.sqrMagnitude == 0f) return identity;
			float d = Vector3.Dot(f, t);
			if (d > 1f - 1e-6f) return identity;
			if (d < -1f + 1e-6f)
			{
				// Opposite: half turn about any axis perpendicular to from.
				Vector3 axis = Vector3.Cross(f, Vector3.right);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(f, Vector3.up);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(f, t);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			// A zero forward vector gives identity here without the warning that Unity logs for
			// it.
			if (f.sqrMagnitude == 0f) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f) return FromToRotation(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);

			// Rotation matrix with columns r, u, f.
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize(q);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			double d = (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;
			if (d < 0)
			{
				d = -d;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			double wa, wb;
			if (d > 0.9995)
			{
				wa = 1 - t;
				wb = t;
			}
			else
			{
				double theta = Math.Acos(d);
				double sin = Math.Sin(theta);
				wa = Math.Sin((1 - t) * theta) / sin;
				wb = Math.Sin(t * theta) / sin;
			}
			return Normalize(new Quaternion(
				(float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y),
				(float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w)));
		}

		static Quaternion Normalize(Quaternion q)
		{
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (n < 1e-12f) return identity;
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		// (a * b) applies b first, then a.
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;

		public static float Clamp(float value, float min, float max) =>
			value < min ? min : value > max ? max : value;

		public static int Clamp(int value, int min, int max) =>
			value < min ? min : value > max ? max : value;

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = (b - a) % 360f;
			if (delta < 0f) delta += 360f;
			if (delta > 180f) delta -= 360f;
			return a + delta * Clamp01(t);
		}

		// Critically damped spring towards target; stops at target instead of overshooting.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float dt = Time.deltaTime;
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float k = omega * dt;
			float exp = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * dt;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if ((target - current > 0f) == (output > target))
			{
				output = target;
				currentVelocity = 0f;
			}
			return output;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color clear => new Color(0f, 0f, 0f, 0f);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t,
							 a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		float _x, _y, _width, _height;

		public Rect(float x, float y, float width, float height)
		{
			_x = x; _y = y; _width = width; _height = height;
		}

		public float x { get => _x; set => _x = value; }
		public float y { get => _y; set => _y = value; }
		public float width { get => _width; set => _width = value; }
		public float height { get => _height; set => _height = value; }

		public bool Contains(Vector2 point) =>
			point.x >= _x && point.x < _x + _width && point.y >= _y && point.y < _y + _height;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture,
			"(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", _x, _y, _width, _height);
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct LayerMask
	{
		int _value;

		public int value { get => _value; set => _value = value; }

		public static implicit operator int(LayerMask mask) => mask._value;
		public static implicit operator LayerMask(int value) => new LayerMask { _value = value };
	}

	public static class Random
	{
		/// <summary>
		/// The generator starts from the fixed seed 0, so every run gives the same sequence until
		/// InitState is called, unlike Unity, which does not start each run from the same fixed
		/// seed.
		/// </summary>
		static System.Random rng = new System.Random(0);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// u is a multiple of 2^-24 in [0,1), so the result never reaches max (for min < max).
		static float Next01() => rng.Next(1 << 24) / (float)(1 << 24);

		/// <summary>
		/// Unity's float Range includes max as a possible result, but this one cannot return max.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * Next01();

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Next01() * 2f - 1f, Next01() * 2f - 1f, Next01() * 2f - 1f);
					if (p.sqrMagnitude <= 1f) return p;
				}
			}
		}
	}
}
