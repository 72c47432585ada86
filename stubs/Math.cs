// Stand-in for Unity's math types (Vector3, Quaternion, Color, Mathf, Random, Ray): the members the
// game's scripts call, handing the vector and rotation math on to System.Numerics.
using NV = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => ((NV)this).Length();
        /// <summary>
        /// Unity returns a zero vector for any length of 1e-5 or less; this stub normalizes every
        /// nonzero length.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? (Vector3)NV.Normalize(this) : this;

        public static implicit operator NV(Vector3 v) => new NV(v.x, v.y, v.z);
        public static implicit operator Vector3(NV v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => (NV)a + (NV)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (NV)a - (NV)b;
        public static Vector3 operator *(Vector3 a, float d) => (NV)a * d;

        public static float Distance(Vector3 a, Vector3 b) => NV.Distance(a, b);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 gap = target - current;
            return gap.magnitude <= maxDistanceDelta ? target : current + gap.normalized * maxDistanceDelta;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => NQ.Identity;

        public static implicit operator NQ(Quaternion q) => new NQ(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(NQ q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        public static Quaternion Inverse(Quaternion q) => NQ.Inverse(q);
        public static Quaternion operator *(Quaternion a, Quaternion b) => (NQ)a * (NQ)b;
        public static Vector3 operator *(Quaternion q, Vector3 v) => NV.Transform(v, q);

        /// <summary>Unity's order: z first, then x, then y, in degrees.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            NQ.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad);

        /// <summary>The turn whose forward is the given direction and whose up leans toward up.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            // Unity gives identity for a zero forward and logs a message; here normalizing a zero
            // vector yields NaN components.
            NV f = NV.Normalize(forward), r = NV.Cross(up, f);
            r = r.Length() > 1e-5f ? NV.Normalize(r) : NV.UnitX;
            var m = new System.Numerics.Matrix4x4 { M11 = r.X, M12 = r.Y, M13 = r.Z, M44 = 1 };
            NV u = NV.Cross(f, r);
            (m.M21, m.M22, m.M23, m.M31, m.M32, m.M33) = (u.X, u.Y, u.Z, f.X, f.Y, f.Z);
            return NQ.CreateFromRotationMatrix(m);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                float ex = MathF.Asin(Math.Clamp(-f.y, -1, 1)), ey = MathF.Atan2(f.x, f.z), ez = MathF.Atan2(r.y, u.y);
                return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color operator +(Color p, Color q) => new Color(p.r + q.r, p.g + q.g, p.b + q.b, p.a + q.a);
        public static Color operator -(Color p, Color q) => new Color(p.r - q.r, p.g - q.g, p.b - q.b, p.a - q.a);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
        /// <summary>
        /// Unity also clamps the result into 0 to length, so float rounding can't hand back length
        /// itself; this stub leaves that clamp out.
        /// </summary>
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            return a + (delta > 180 ? delta - 360 : delta) * Clamp01(t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
}
