// Stand-in for the math types of the Unity engine (UnityEngine.Vector2/3/4, Quaternion, Mathf, Color,
// Rect, Random, Ray): written from the public API shape the game uses. This is not Unity.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public static float Distance(Vector3 a, Vector3 b) { return Length(a - b); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        // Direction turns by the angle between a and b, length goes linearly between their lengths.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float la = Length(a), lb = Length(b);
            if (la < 1e-6f || lb < 1e-6f) return Lerp(a, b, t);
            Vector3 na = a * (1f / la), nb = b * (1f / lb);
            double cos = Math.Max(-1.0, Math.Min(1.0, Dot(na, nb)));
            double angle = Math.Acos(cos);
            float len = la + (lb - la) * t;
            if (angle < 1e-5) return Lerp(a, b, t);
            Vector3 axis = Cross(na, nb);
            if (Length(axis) < 1e-6f) // opposite: turn about any axis at right angles to a
            {
                axis = Cross(na, new Vector3(1f, 0f, 0f));
                if (Length(axis) < 1e-6f) axis = Cross(na, new Vector3(0f, 1f, 0f));
            }
            return Quaternion.Rotate(Quaternion.AngleAxis((float)(angle * t * 180.0 / Math.PI), axis), na) * len;
        }

        // Critically damped spring (Game Programming Gems 4, 1.10), max speed infinite, step Time.deltaTime.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float deltaTime = Time.deltaTime;
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = Add(currentVelocity, change * omega) * deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * exp;
            Vector3 output = Add(target, Add(change, temp) * exp);
            if (Dot(target - current, output - target) > 0f) // went past the target: stop on it
            {
                output = target;
                currentVelocity = (output - target) * (1f / deltaTime);
            }
            return output;
        }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }

        /// <summary>
        /// Unity exposes Dot, Cross and Scale publicly; here they, along with Add and Length, are
        /// internal, so game code cannot call them.
        /// </summary>
        internal static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        internal static float Length(Vector3 a) { return (float)Math.Sqrt(Dot(a, a)); }
    }

    public struct Vector4
    {
        /// <summary>
        /// These components are internal here, whereas Unity's Vector4 components are public, so
        /// game code can build a Vector4 but not read its parts.
        /// </summary>
        internal float x, y, z, w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        // The all-zero quaternion (default, new Quaternion()) is taken as no rotation.
        internal float x, y, z, w;

        /// <summary>
        /// The constructor and Identity are internal, unlike Unity's public constructor and
        /// identity, so game code gets rotations other than the all-zero default only through
        /// Euler, AngleAxis and Slerp.
        /// </summary>
        internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        internal static Quaternion Identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Degrees in 0..360; Unity's order: z about forward, then x about right, then y about up.
        public Vector3 eulerAngles
        {
            // Only a getter exists here; Unity's eulerAngles can also be set.
            get
            {
                double qx = x, qy = y, qz = z, qw = w;
                double n = qx * qx + qy * qy + qz * qz + qw * qw;
                if (n == 0.0) return Vector3.zero;
                double m12 = 2 * (qy * qz - qx * qw) / n;
                double ex, ey, ez;
                if (Math.Abs(m12) < 0.999999)
                {
                    ex = Math.Asin(-m12);
                    ey = Math.Atan2(2 * (qx * qz + qy * qw), qw * qw - qx * qx - qy * qy + qz * qz);
                    ez = Math.Atan2(2 * (qx * qy + qz * qw), qw * qw - qx * qx + qy * qy - qz * qz);
                }
                else
                {
                    ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
                    ey = Math.Atan2(-2 * (qx * qz - qy * qw), qw * qw + qx * qx - qy * qy - qz * qz);
                    ez = 0;
                }
                return new Vector3(Degrees360(ex), Degrees360(ey), Degrees360(ez));
            }
        }

        static float Degrees360(double radians)
        {
            float d = (float)(((radians * 180.0 / Math.PI) % 360.0 + 360.0) % 360.0);
            return d >= 360f ? 0f : d;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double len = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
            if (len < 1e-6) return Identity;
            double half = angle * Math.PI / 360.0, s = Math.Sin(half) / len;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * Math.PI / 360.0, hy = y * Math.PI / 360.0, hz = z * Math.PI / 360.0;
            double sx = Math.Sin(hx), cx = Math.Cos(hx), sy = Math.Sin(hy), cy = Math.Cos(hy), sz = Math.Sin(hz), cz = Math.Cos(hz);
            // (y about up) * (x about right) * (z about forward)
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            a = Normalized(a);
            b = Normalized(b);
            double dot = (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;
            double sign = 1.0;
            if (dot < 0) { dot = -dot; sign = -1.0; } // the short way round
            double wa, wb;
            if (dot > 0.9999) { wa = 1 - t; wb = t; }
            else
            {
                double angle = Math.Acos(dot), sin = Math.Sin(angle);
                wa = Math.Sin((1 - t) * angle) / sin;
                wb = Math.Sin(t * angle) / sin;
            }
            wb *= sign;
            return Normalized(new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y),
                (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w)));
        }

        static bool IsZero(Quaternion q) { return q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f; }

        static Quaternion Normalized(Quaternion q)
        {
            if (IsZero(q)) return Identity;
            double n = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
            return new Quaternion((float)(q.x / n), (float)(q.y / n), (float)(q.z / n), (float)(q.w / n));
        }

        // a * b: b's rotation first, then a's.
        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            if (IsZero(a)) a = Identity;
            if (IsZero(b)) b = Identity;
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            if (IsZero(q)) return v;
            // v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 c = Vector3.Cross(u, v);
            return Vector3.Add(Vector3.Add(v, c * (2f * q.w)), Vector3.Cross(u, c) * 2f);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            // Unity offers Inverse publicly, but it is internal here.
            if (IsZero(q)) return Identity;
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

        // Halves go to the even neighbour, as Unity's does.
        public static float Round(float f) { return (float)Math.Round(f); }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        // Shortest signed difference between two angles in degrees, in -180..180.
        public static float DeltaAngle(float current, float target)
        {
            float d = target - current;
            d = Clamp(d - (float)Math.Floor(d / 360f) * 360f, 0f, 360f);
            if (d > 180f) d -= 360f;
            return d;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
    }

    public struct Rect
    {
        /// <summary>
        /// These fields are internal here, while Unity's Rect exposes x, y, width and height as
        /// public properties, so game code can only construct a Rect.
        /// </summary>
        internal float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        /// <summary>
        /// Unity stores the direction normalized and lets both properties be set, but this keeps
        /// the direction at the length given and makes both read-only.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();

        // Both ends can come out.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }

        // The maximum never comes out (min itself when they are equal).
        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive < maxExclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;
        }
    }
}
