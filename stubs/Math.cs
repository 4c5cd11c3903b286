// Stand-in for ScriptHookVDotNet's GTA.Math: the vector the script and the host's cameras use.
using System;
using System.Globalization;

namespace GTA.Math
{
    /// <summary>
    /// Lacks ScriptHookVDotNet's Length, Normalize and division operators.
    /// </summary>
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.X * f, a.Y * f, a.Z * f);

        internal float Dot(Vector3 b) => X * b.X + Y * b.Y + Z * b.Z;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", X, Y, Z);
    }
}
