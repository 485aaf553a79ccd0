// Host stand-in: the CAD host's geometry types, only the members that the plug-in calls.
// They compute for real; MathNet.Numerics does the matrix algebra.
using System;
using MathNet.Numerics.LinearAlgebra;

namespace ZwSoft.ZwCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d p) => Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y) + (Z - p.Z) * (Z - p.Z));
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public Point3d TransformBy(Matrix3d transform)
        {
            Vector<double> p = transform.Values * Vector<double>.Build.DenseOfArray(new[] { X, Y, Z, 1 });
            return new Point3d(p[0], p[1], p[2]);
        }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public Vector3d TransformBy(Matrix3d transform)
        {
            Vector<double> v = transform.Values * Vector<double>.Build.DenseOfArray(new[] { X, Y, Z, 0 });
            return new Vector3d(v[0], v[1], v[2]);
        }
        internal Vector3d Cross(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        internal Vector3d Unit()
        {
            double length = Math.Sqrt(X * X + Y * Y + Z * Z);
            return new Vector3d(X / length, Y / length, Z / length);
        }
    }

    public struct Scale3d
    {
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>An affine transform as a 4x4 matrix acting on column vectors.</summary>
    public struct Matrix3d
    {
        Matrix3d(double[,] values) { Values = Matrix<double>.Build.DenseOfArray(values); }
        Matrix3d(Matrix<double> values) { Values = values; }
        internal Matrix<double> Values { get; }

        public static Matrix3d Displacement(Vector3d v) =>
            new Matrix3d(new double[,] { { 1, 0, 0, v.X }, { 0, 1, 0, v.Y }, { 0, 0, 1, v.Z }, { 0, 0, 0, 1 } });

        /// <summary>Rodrigues' rotation about the axis through center.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.Unit();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            Matrix3d turn = new Matrix3d(new double[,] {
                { t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y, 0 },
                { t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X, 0 },
                { t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c, 0 },
                { 0, 0, 0, 1 } });
            return Displacement(center - Point3d.Origin) * turn * Displacement(Point3d.Origin - center);
        }

        /// <summary>The arbitrary axis algorithm: the plane's X axis is world Y x normal when the
        /// normal lies within 1/64 of world Z, else world Z x normal.</summary>
        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            Vector3d n = normal.Unit();
            Vector3d world = Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? new Vector3d(0, 1, 0) : new Vector3d(0, 0, 1);
            Vector3d x = world.Cross(n).Unit();
            Vector3d y = n.Cross(x);
            return new Matrix3d(new double[,] { { x.X, y.X, n.X, 0 }, { x.Y, y.Y, n.Y, 0 }, { x.Z, y.Z, n.Z, 0 }, { 0, 0, 0, 1 } });
        }

        public Matrix3d Inverse() => new Matrix3d(Values.Inverse());
        public static Matrix3d operator *(Matrix3d a, Matrix3d b) => new Matrix3d(a.Values * b.Values);
    }
}
