// Stand-in for the host's geometry primitives: points, vectors and an orientation, computed, not looked up.
using System;

namespace DesignData.SDS2.Primitives
{
    public readonly struct Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double CalculateDistanceTo(Point3D other) => (this - other).Length;

        public static Vector3D operator -(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Point3D operator +(Point3D a, Vector3D b) => new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    public readonly struct Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public Vector3D Normalize() => this * (1 / Length);

        public double Dot(Vector3D other) => X * other.X + Y * other.Y + Z * other.Z;

        public Vector3D Cross(Vector3D other) => new Vector3D(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);

        /// <summary>The angle to another vector in radians, from 0 to pi.</summary>
        public double Angle(Vector3D other) => Math.Acos(Math.Max(-1, Math.Min(1, Dot(other) / (Length * other.Length))));

        public static Vector3D operator *(Vector3D v, double factor) => new Vector3D(v.X * factor, v.Y * factor, v.Z * factor);
    }

    /// <summary>A member's local axes in global coordinates.</summary>
    public sealed class Matrix
    {
        public Matrix(Vector3D xAxis, Vector3D yAxis, Vector3D zAxis)
        {
            XAxis = xAxis;
            YAxis = yAxis;
            ZAxis = zAxis;
        }

        public Vector3D XAxis { get; }
        public Vector3D YAxis { get; }
        public Vector3D ZAxis { get; }
    }
}

namespace DesignData.SDS2.Primitives
{
    /// <summary>A colour; it prints as "#RRGGBB".</summary>
    public readonly struct Color
    {
        public Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }

        public override string ToString() => $"#{Red:X2}{Green:X2}{Blue:X2}";
    }
}
