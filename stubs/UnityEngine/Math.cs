// A plain stand-in for the Unity engine, which cannot run here: the value types that src/ uses.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(a.x + (b.x - a.x) * Math.Clamp(t, 0, 1), a.y + (b.y - a.y) * Math.Clamp(t, 0, 1));
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        /// <summary>
        /// Prints at most two decimals with trailing zeros dropped; Unity prints a fixed count of
        /// decimals.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion {
        /// <summary>
        /// Holds no fields here, unlike Unity's identity (0, 0, 0, 1).
        /// </summary>
        public static readonly Quaternion identity;
    }

    public struct LayerMask {
        public int value;
    }

    public struct Color {
        public float r, g, b, a;
        public static Color green => new Color { g = 1, a = 1 };
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf {
        public static float Abs(float f) => Math.Abs(f);
    }
}
