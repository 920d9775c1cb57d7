// Stand-in for the AutoCAD .NET API (Autodesk.AutoCAD.Geometry): points, vectors and planes with real arithmetic.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Vector3d
    {
        public static readonly Vector3d XAxis = new Vector3d(1, 0, 0);
        public static readonly Vector3d YAxis = new Vector3d(0, 1, 0);
        public static readonly Vector3d ZAxis = new Vector3d(0, 0, 1);

        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(DotProduct(this));

        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public Vector3d GetNormal() => this * (1 / Length);
        public Vector3d MultiplyBy(double factor) => this * factor;

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator *(Vector3d v, double f) => new Vector3d(v.X * f, v.Y * f, v.Z * f);
        public static Vector3d operator *(double f, Vector3d v) => v * f;

        public override string ToString() => Geometry.Format(X, Y, Z);
    }

    public struct Point3d
    {
        public static readonly Point3d Origin = new Point3d(0, 0, 0);

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d Add(Vector3d v) => this + v;
        public Vector3d GetVectorTo(Point3d p) => p - this;
        public double DistanceTo(Point3d p) => (p - this).Length;
        public Point3d MultiplyBy(double f) => new Point3d(X * f, Y * f, Z * f);

        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public override string ToString() => Geometry.Format(X, Y, Z);
    }

    public struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public struct Scale3d
    {
        public Scale3d(double factor)
        {
            X = Y = Z = factor;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin;
            Xaxis = xAxis;
            Yaxis = yAxis;
        }

        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
    }

    public class Plane
    {
        public Plane(Point3d origin, Vector3d normal)
        {
            Origin = origin;
            Normal = normal.GetNormal();
        }

        public Point3d Origin { get; }
        public Vector3d Normal { get; }

        public CoordinateSystem3d GetCoordinateSystem()
        {
            Vector3d helper = Math.Abs(Normal.Z) < 0.9 ? Vector3d.ZAxis : Vector3d.XAxis;
            Vector3d xAxis = helper.CrossProduct(Normal).GetNormal();
            return new CoordinateSystem3d(Origin, xAxis, Normal.CrossProduct(xAxis));
        }
    }

    public class Point3dCollection : List<Point3d>
    {
    }

    static class Geometry
    {
        internal static string Format(params double[] values)
        {
            return "(" + string.Join(",", Array.ConvertAll(values, v => v.ToString(CultureInfo.InvariantCulture))) + ")";
        }
    }
}
