// Stand-in for the Unity engine: the value types (vectors, rotations, colours, rectangles).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 up { get { return new Vector2(0f, 1f); } }

        public Vector2 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y);
                // Only an exact zero length gives the zero vector here; Unity's normalized also
                // returns zero for lengths below a small epsilon.
                return length == 0f ? new Vector2() : new Vector2(x / length, y / length);
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }

        internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Degrees about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(new Vector3(0f, 1f, 0f), y) * Axis(new Vector3(1f, 0f, 0f), x) * Axis(new Vector3(0f, 0f, 1f), z); }

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            float s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(degrees * Math.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public static Color operator -(Color p, Color q) { return new Color(p.r - q.r, p.g - q.g, p.b - q.b, p.a - q.a); }

        /// <summary>
        /// Trailing zeros are trimmed, so white prints as RGBA(1, 1, 1, 1); Unity prints three
        /// fixed decimals, RGBA(1.000, 1.000, 1.000, 1.000).
        /// </summary>
        public override string ToString() { return FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})"); }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
