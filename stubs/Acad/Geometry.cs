// Stand-in for AutoCAD's geometry library: written from the plug-in's calls
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    internal static class Ge
    {
        internal const double TwoPi = 2 * Math.PI;

        internal static double Wrap(double a)
        {
            a %= TwoPi;
            if (a < 0) a += TwoPi;
            return a >= TwoPi ? 0 : a;
        }

        internal static double Cross(Vector2d a, Vector2d b) => a.X * b.Y - a.Y * b.X;

        internal static double Coord(int i, double x, double y)
        {
            if (i == 0) return x;
            if (i == 1) return y;
            throw new IndexOutOfRangeException();
        }

        internal static double Coord(int i, double x, double y, double z) => i == 2 ? z : Coord(i, x, y);

        internal static string Format(string format, IFormatProvider provider, params double[] values)
        {
            var parts = new string[values.Length];
            for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString(format, provider);
            return "(" + string.Join(",", parts) + ")";
        }
    }

    public struct Tolerance
    {
        public Tolerance(double equalVector, double equalPoint)
        {
            EqualVector = equalVector;
            EqualPoint = equalPoint;
        }

        public double EqualVector { get; }
        public double EqualPoint { get; }
        public static Tolerance Global => new Tolerance(1e-12, 1e-10);
    }

    public struct Vector2d : IFormattable
    {
        public Vector2d(double x, double y) { X = x; Y = y; }

        public double X { get; }
        public double Y { get; }
        public double this[int index] => Ge.Coord(index, X, Y);
        public static Vector2d XAxis => new Vector2d(1, 0);
        public static Vector2d YAxis => new Vector2d(0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y);
        public double Angle => Ge.Wrap(Math.Atan2(Y, X));

        public double[] ToArray() => new[] { X, Y };
        public Vector2d GetNormal() { double l = Length; return l == 0 ? this : this / l; }
        public Vector2d Negate() => new Vector2d(-X, -Y);
        public double DotProduct(Vector2d v) => X * v.X + Y * v.Y;
        public double GetAngleTo(Vector2d v) => Math.Atan2(Math.Abs(Ge.Cross(this, v)), DotProduct(v));

        public Vector2d RotateBy(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Vector2d(X * c - Y * s, X * s + Y * c);
        }

        public bool IsParallelTo(Vector2d v) => IsParallelTo(v, Tolerance.Global);
        public bool IsParallelTo(Vector2d v, Tolerance tolerance)
        {
            double l = Length * v.Length;
            return l > 0 && Math.Abs(Ge.Cross(this, v)) / l <= tolerance.EqualVector;
        }

        public bool IsPerpendicularTo(Vector2d v) => IsPerpendicularTo(v, Tolerance.Global);
        public bool IsPerpendicularTo(Vector2d v, Tolerance tolerance)
        {
            double l = Length * v.Length;
            return l > 0 && Math.Abs(DotProduct(v)) / l <= tolerance.EqualVector;
        }

        public bool IsEqualTo(Vector2d v) => IsEqualTo(v, Tolerance.Global);
        public bool IsEqualTo(Vector2d v, Tolerance tolerance) => (this - v).Length <= tolerance.EqualVector;

        public static Vector2d operator +(Vector2d a, Vector2d b) => new Vector2d(a.X + b.X, a.Y + b.Y);
        public static Vector2d operator -(Vector2d a, Vector2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Vector2d operator -(Vector2d v) => v.Negate();
        public static Vector2d operator *(double s, Vector2d v) => new Vector2d(s * v.X, s * v.Y);
        public static Vector2d operator *(Vector2d v, double s) => s * v;
        public static Vector2d operator /(Vector2d v, double s) => new Vector2d(v.X / s, v.Y / s);
        public static bool operator ==(Vector2d a, Vector2d b) => a.IsEqualTo(b);
        public static bool operator !=(Vector2d a, Vector2d b) => !a.IsEqualTo(b);

        public override bool Equals(object obj) => obj is Vector2d v && IsEqualTo(v);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);
        public override string ToString() => ToString(null, null);
        public string ToString(IFormatProvider provider) => ToString(null, provider);
        public string ToString(string format, IFormatProvider provider) => Ge.Format(format, provider, X, Y);
    }

    public struct Point2d : IFormattable
    {
        public Point2d(double x, double y) { X = x; Y = y; }

        public double X { get; }
        public double Y { get; }
        public double this[int index] => Ge.Coord(index, X, Y);
        public static Point2d Origin => new Point2d(0, 0);

        public double[] ToArray() => new[] { X, Y };
        public Vector2d GetVectorTo(Point2d p) => new Vector2d(p.X - X, p.Y - Y);
        public double GetDistanceTo(Point2d p) => GetVectorTo(p).Length;
        public Point2d Add(Vector2d v) => new Point2d(X + v.X, Y + v.Y);
        public Point2d Subtract(Vector2d v) => new Point2d(X - v.X, Y - v.Y);
        public bool IsEqualTo(Point2d p) => IsEqualTo(p, Tolerance.Global);
        public bool IsEqualTo(Point2d p, Tolerance tolerance) => GetDistanceTo(p) <= tolerance.EqualPoint;

        public static Point2d operator +(Point2d p, Vector2d v) => p.Add(v);
        public static Point2d operator -(Point2d p, Vector2d v) => p.Subtract(v);
        public static Vector2d operator -(Point2d a, Point2d b) => b.GetVectorTo(a);
        public static bool operator ==(Point2d a, Point2d b) => a.IsEqualTo(b);
        public static bool operator !=(Point2d a, Point2d b) => !a.IsEqualTo(b);

        public override bool Equals(object obj) => obj is Point2d p && IsEqualTo(p);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);
        public override string ToString() => ToString(null, null);
        public string ToString(IFormatProvider provider) => ToString(null, provider);
        public string ToString(string format, IFormatProvider provider) => Ge.Format(format, provider, X, Y);
    }

    public struct Vector3d : IFormattable
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double this[int index] => Ge.Coord(index, X, Y, Z);
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public double[] ToArray() => new[] { X, Y, Z };
        public Vector3d GetNormal() { double l = Length; return l == 0 ? this : this / l; }
        public Vector3d Negate() => new Vector3d(-X, -Y, -Z);
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public double GetAngleTo(Vector3d v) => Math.Atan2(CrossProduct(v).Length, DotProduct(v));

        public double GetAngleTo(Vector3d v, Vector3d referenceVector)
        {
            double a = GetAngleTo(v);
            return CrossProduct(v).DotProduct(referenceVector) < 0 ? Ge.Wrap(Ge.TwoPi - a) : a;
        }

        public Vector3d RotateBy(double angle, Vector3d axis)
        {
            Vector3d k = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return c * this + s * k.CrossProduct(this) + (1 - c) * k.DotProduct(this) * k;
        }

        public bool IsParallelTo(Vector3d v) => IsParallelTo(v, Tolerance.Global);
        public bool IsParallelTo(Vector3d v, Tolerance tolerance)
        {
            double l = Length * v.Length;
            return l > 0 && CrossProduct(v).Length / l <= tolerance.EqualVector;
        }

        public bool IsPerpendicularTo(Vector3d v) => IsPerpendicularTo(v, Tolerance.Global);
        public bool IsPerpendicularTo(Vector3d v, Tolerance tolerance)
        {
            double l = Length * v.Length;
            return l > 0 && Math.Abs(DotProduct(v)) / l <= tolerance.EqualVector;
        }

        public bool IsEqualTo(Vector3d v) => IsEqualTo(v, Tolerance.Global);
        public bool IsEqualTo(Vector3d v, Tolerance tolerance) => (this - v).Length <= tolerance.EqualVector;

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d v) => v.Negate();
        public static Vector3d operator *(double s, Vector3d v) => new Vector3d(s * v.X, s * v.Y, s * v.Z);
        public static Vector3d operator *(Vector3d v, double s) => s * v;
        public static Vector3d operator *(Matrix3d m, Vector3d v) => m.Apply(v);
        public static Vector3d operator /(Vector3d v, double s) => new Vector3d(v.X / s, v.Y / s, v.Z / s);
        public static bool operator ==(Vector3d a, Vector3d b) => a.IsEqualTo(b);
        public static bool operator !=(Vector3d a, Vector3d b) => !a.IsEqualTo(b);

        public override bool Equals(object obj) => obj is Vector3d v && IsEqualTo(v);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => ToString(null, null);
        public string ToString(IFormatProvider provider) => ToString(null, provider);
        public string ToString(string format, IFormatProvider provider) => Ge.Format(format, provider, X, Y, Z);
    }

    public struct Point3d : IFormattable
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public Point3d(double[] xyz)
        {
            if (xyz == null) throw new ArgumentNullException(nameof(xyz));
            if (xyz.Length != 3) throw new ArgumentException("Three coordinates are required.", nameof(xyz));
            X = xyz[0]; Y = xyz[1]; Z = xyz[2];
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double this[int index] => Ge.Coord(index, X, Y, Z);
        public static Point3d Origin => new Point3d(0, 0, 0);

        public double[] ToArray() => new[] { X, Y, Z };
        public Vector3d GetVectorTo(Point3d p) => new Vector3d(p.X - X, p.Y - Y, p.Z - Z);
        public double DistanceTo(Point3d p) => GetVectorTo(p).Length;
        public Point3d Add(Vector3d v) => new Point3d(X + v.X, Y + v.Y, Z + v.Z);
        public Point3d Subtract(Vector3d v) => new Point3d(X - v.X, Y - v.Y, Z - v.Z);
        public bool IsEqualTo(Point3d p) => IsEqualTo(p, Tolerance.Global);
        public bool IsEqualTo(Point3d p, Tolerance tolerance) => DistanceTo(p) <= tolerance.EqualPoint;
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public Point3d RotateBy(double angle, Vector3d axis, Point3d center) => center + center.GetVectorTo(this).RotateBy(angle, axis);

        public Point2d Convert2d(Plane plane)
        {
            Vector3d d = plane.PointOnPlane.GetVectorTo(this);
            return new Point2d(d.DotProduct(plane.UAxis), d.DotProduct(plane.VAxis));
        }

        public static Point3d operator +(Point3d p, Vector3d v) => p.Add(v);
        public static Point3d operator -(Point3d p, Vector3d v) => p.Subtract(v);
        public static Vector3d operator -(Point3d a, Point3d b) => b.GetVectorTo(a);
        public static bool operator ==(Point3d a, Point3d b) => a.IsEqualTo(b);
        public static bool operator !=(Point3d a, Point3d b) => !a.IsEqualTo(b);

        public override bool Equals(object obj) => obj is Point3d p && IsEqualTo(p);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => ToString(null, null);
        public string ToString(IFormatProvider provider) => ToString(null, provider);
        public string ToString(string format, IFormatProvider provider) => Ge.Format(format, provider, X, Y, Z);
    }

    public struct Scale3d
    {
        public Scale3d(double factor) : this(factor, factor, factor) { }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public struct Matrix3d : IFormattable
    {
        private readonly double[] m;

        private Matrix3d(double[] rowMajor) { m = rowMajor; }

        private double E(int r, int c) => m == null ? (r == c ? 1 : 0) : m[r * 4 + c];

        private static Matrix3d Affine(Vector3d c0, Vector3d c1, Vector3d c2, Vector3d t) =>
            new Matrix3d(new[] { c0.X, c1.X, c2.X, t.X, c0.Y, c1.Y, c2.Y, t.Y, c0.Z, c1.Z, c2.Z, t.Z, 0, 0, 0, 1.0 });

        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            if (axis.Length == 0) throw new ArgumentException("The rotation axis has zero length.", nameof(axis));
            Vector3d c0 = Vector3d.XAxis.RotateBy(angle, axis), c1 = Vector3d.YAxis.RotateBy(angle, axis), c2 = Vector3d.ZAxis.RotateBy(angle, axis);
            Vector3d o = center.GetVectorTo(Point3d.Origin);
            return Affine(c0, c1, c2, o.RotateBy(angle, axis) - o);
        }

        public static Matrix3d Identity => new Matrix3d(null);

        public static Matrix3d Displacement(Vector3d vector) => Affine(Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, vector);

        public static Matrix3d Scaling(double scaleAll, Point3d center) =>
            Affine(scaleAll * Vector3d.XAxis, scaleAll * Vector3d.YAxis, scaleAll * Vector3d.ZAxis, (1 - scaleAll) * Point3d.Origin.GetVectorTo(center));

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i * 4 + j] += a.E(i, k) * b.E(k, j);
            return new Matrix3d(r);
        }

        public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromXAxis, Vector3d fromYAxis, Vector3d fromZAxis,
                                                     Point3d toOrigin, Vector3d toXAxis, Vector3d toYAxis, Vector3d toZAxis)
        {
            double det = fromXAxis.DotProduct(fromYAxis.CrossProduct(fromZAxis));
            if (Math.Abs(det) <= 1e-300) throw new ArgumentException("The source axes are not independent.");
            Vector3d r0 = fromYAxis.CrossProduct(fromZAxis) / det, r1 = fromZAxis.CrossProduct(fromXAxis) / det, r2 = fromXAxis.CrossProduct(fromYAxis) / det;
            Vector3d Col(Vector3d e) => e.DotProduct(r0) * toXAxis + e.DotProduct(r1) * toYAxis + e.DotProduct(r2) * toZAxis;
            Vector3d c0 = Col(Vector3d.XAxis), c1 = Col(Vector3d.YAxis), c2 = Col(Vector3d.ZAxis);
            Vector3d f = Point3d.Origin.GetVectorTo(fromOrigin);
            Vector3d t = Point3d.Origin.GetVectorTo(toOrigin) - (f.X * c0 + f.Y * c1 + f.Z * c2);
            return Affine(c0, c1, c2, t);
        }

        internal Vector3d Apply(Vector3d v) => new Vector3d(
            E(0, 0) * v.X + E(0, 1) * v.Y + E(0, 2) * v.Z,
            E(1, 0) * v.X + E(1, 1) * v.Y + E(1, 2) * v.Z,
            E(2, 0) * v.X + E(2, 1) * v.Y + E(2, 2) * v.Z);

        internal Point3d Apply(Point3d p)
        {
            Vector3d v = Apply(new Vector3d(p.X, p.Y, p.Z));
            double w = E(3, 0) * p.X + E(3, 1) * p.Y + E(3, 2) * p.Z + E(3, 3);
            if (w == 0) w = 1;
            return new Point3d((v.X + E(0, 3)) / w, (v.Y + E(1, 3)) / w, (v.Z + E(2, 3)) / w);
        }

        public override string ToString() => ToString(null, null);
        public string ToString(IFormatProvider provider) => ToString(null, provider);

        public string ToString(string format, IFormatProvider provider)
        {
            var rows = new string[4];
            for (int r = 0; r < 4; r++) rows[r] = Ge.Format(format, provider, E(r, 0), E(r, 1), E(r, 2), E(r, 3));
            return "(" + string.Join(",", rows) + ")";
        }
    }

    public abstract class Entity3d : IDisposable
    {
        /// <summary>
        /// Dispose does nothing in this stub; in AutoCAD the geometry classes wrap native objects,
        /// and Dispose frees them.
        /// </summary>
        public void Dispose() { }
    }

    public class Plane : Entity3d
    {
        public Plane() : this(Point3d.Origin, Vector3d.ZAxis) { }

        public Plane(Point3d origin, Vector3d normal)
        {
            if (normal.Length == 0) throw new ArgumentException("The plane normal has zero length.", nameof(normal));
            PointOnPlane = origin;
            Normal = normal.GetNormal();
            Vector3d world = Math.Abs(Normal.X) < 1.0 / 64 && Math.Abs(Normal.Y) < 1.0 / 64 ? Vector3d.YAxis : Vector3d.ZAxis;
            UAxis = world.CrossProduct(Normal).GetNormal();
            VAxis = Normal.CrossProduct(UAxis);
        }

        public Point3d PointOnPlane { get; }
        public Vector3d Normal { get; }
        internal Vector3d UAxis { get; }
        internal Vector3d VAxis { get; }
    }

    public abstract class Curve3d : Entity3d
    {
        public abstract double GetParameterOf(Point3d point);

        public Point3d[] IntersectWith(Curve3d entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            // The stub intersects only two linear entities and throws for any other pair, whereas
            // AutoCAD's Curve3d.IntersectWith also handles curved 3d entities such as arcs.
            if (!(this is LinearEntity3d a) || !(entity is LinearEntity3d b)) throw new NotSupportedException("Only linear 3d intersections are available.");
            Tolerance tol = Tolerance.Global;
            Vector3d n = a.Vec.CrossProduct(b.Vec);
            if (n.Length <= tol.EqualVector * a.Vec.Length * b.Vec.Length) return null;
            Vector3d w = a.Base.GetVectorTo(b.Base);
            if (Math.Abs(w.DotProduct(n)) / n.Length > tol.EqualPoint) return null;
            double nn = n.DotProduct(n);
            double t = w.CrossProduct(b.Vec).DotProduct(n) / nn, s = w.CrossProduct(a.Vec).DotProduct(n) / nn;
            if (!a.Covers(t, tol) || !b.Covers(s, tol)) return null;
            return new[] { a.Base + t * a.Vec };
        }
    }

    public abstract class LinearEntity3d : Curve3d
    {
        internal Point3d Base;
        internal Vector3d Vec;
        internal double Low = double.NegativeInfinity, High = double.PositiveInfinity;

        public Vector3d Direction => Vec.GetNormal();

        public override double GetParameterOf(Point3d point) => Vec.Length == 0 ? 0 : Base.GetVectorTo(point).DotProduct(Vec) / Vec.DotProduct(Vec);

        internal bool Covers(double t, Tolerance tol)
        {
            double eps = tol.EqualPoint / Vec.Length;
            return t >= Low - eps && t <= High + eps;
        }
    }

    public class Line3d : LinearEntity3d
    {
        public Line3d(Point3d point1, Point3d point2)
        {
            Base = point1;
            Vec = point1.GetVectorTo(point2);
        }
    }

    public abstract class Entity2d : IDisposable
    {
        public abstract Entity2d TranslateBy(Vector2d translateVec);
        /// <summary>
        /// As with Entity3d, Dispose is empty in this stub, while in AutoCAD it releases the native
        /// 2d entity.
        /// </summary>
        public void Dispose() { }
    }

    public abstract class Curve2d : Entity2d
    {
        public virtual Point2d StartPoint => throw new InvalidOperationException("The curve has no start point.");
        public virtual Point2d EndPoint => throw new InvalidOperationException("The curve has no end point.");

        public Point2d[] IntersectWith(Curve2d entity) => IntersectWith(entity, Tolerance.Global);

        public Point2d[] IntersectWith(Curve2d entity, Tolerance tolerance)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            var found = new List<Point2d>();
            // Only the line/line, line/arc and arc/arc pairs below are computed; any other pair
            // throws NotSupportedException, although AutoCAD also intersects other 2d curve types.
            if (this is LinearEntity2d l1 && entity is LinearEntity2d l2) LinearEntity2d.Intersect(l1, l2, tolerance, found);
            else if (this is LinearEntity2d l && entity is CircularArc2d a) a.Intersect(l, tolerance, found);
            else if (this is CircularArc2d a1 && entity is LinearEntity2d l3) a1.Intersect(l3, tolerance, found);
            else if (this is CircularArc2d a2 && entity is CircularArc2d a3) a2.Intersect(a3, tolerance, found);
            else throw new NotSupportedException("Unsupported curve pair.");
            return found.Count == 0 ? null : found.ToArray();
        }
    }

    public abstract class LinearEntity2d : Curve2d
    {
        internal Point2d Base;
        internal Vector2d Vec;
        internal double Low, High;

        internal LinearEntity2d(Point2d basePoint, Vector2d vector, double low, double high)
        {
            Base = basePoint; Vec = vector; Low = low; High = high;
        }

        internal bool Covers(double t, Tolerance tol)
        {
            double eps = tol.EqualPoint / Vec.Length;
            return t >= Low - eps && t <= High + eps;
        }

        internal bool Contains(Point2d p, Tolerance tol)
        {
            double len = Vec.Length;
            if (len == 0) return Base.IsEqualTo(p, tol);
            Vector2d w = Base.GetVectorTo(p);
            return Math.Abs(Ge.Cross(Vec, w)) / len <= tol.EqualPoint && Covers(w.DotProduct(Vec) / (len * len), tol);
        }

        public override Entity2d TranslateBy(Vector2d translateVec)
        {
            Base = Base + translateVec;
            return this;
        }

        internal static void Intersect(LinearEntity2d a, LinearEntity2d b, Tolerance tol, List<Point2d> found)
        {
            double la = a.Vec.Length, lb = b.Vec.Length;
            if (la == 0 || lb == 0)
            {
                LinearEntity2d point = la == 0 ? a : b, other = la == 0 ? b : a;
                if (other.Contains(point.Base, tol)) found.Add(point.Base);
                return;
            }
            double cross = Ge.Cross(a.Vec, b.Vec);
            if (Math.Abs(cross) <= tol.EqualVector * la * lb) return;
            Vector2d w = a.Base.GetVectorTo(b.Base);
            double t = Ge.Cross(w, b.Vec) / cross, s = Ge.Cross(w, a.Vec) / cross;
            if (a.Covers(t, tol) && b.Covers(s, tol)) found.Add(a.Base + t * a.Vec);
        }
    }

    public class Line2d : LinearEntity2d
    {
        public Line2d(Point2d point1, Point2d point2) : base(point1, point1.GetVectorTo(point2), double.NegativeInfinity, double.PositiveInfinity) { }
    }

    public class Ray2d : LinearEntity2d
    {
        public Ray2d(Point2d point1, Point2d point2) : base(point1, point1.GetVectorTo(point2), 0, double.PositiveInfinity) { }

        public override Point2d StartPoint => Base;
    }

    public class LineSegment2d : LinearEntity2d
    {
        public LineSegment2d(Point2d point1, Point2d point2) : base(point1, point1.GetVectorTo(point2), 0, 1) { }
        public LineSegment2d(Point2d point, Vector2d vector) : base(point, vector, 0, 1) { }

        public override Point2d StartPoint => Base;
        public override Point2d EndPoint => Base + Vec;
    }

    public class CircularArc2d : Curve2d
    {
        private Point2d center;
        private double radius, startAngle, sweep;
        private bool clockwise;

        public CircularArc2d(Point2d center, double radius) => Init(center, radius, 0, Ge.TwoPi, false);

        public CircularArc2d(Point2d center, double radius, double startAngle, double endAngle, Vector2d referenceVector, bool isClockWise)
        {
            double sw = endAngle - startAngle;
            if (sw < 0) sw = Ge.Wrap(sw);
            Init(center, radius, referenceVector.Angle + (isClockWise ? -startAngle : startAngle), Math.Min(sw, Ge.TwoPi), isClockWise);
        }

        public CircularArc2d(Point2d startPoint, Point2d point, Point2d endPoint)
        {
            Vector2d a = startPoint.GetVectorTo(point), b = startPoint.GetVectorTo(endPoint);
            double d = 2 * Ge.Cross(a, b);
            if (Math.Abs(d) <= Tolerance.Global.EqualVector * a.Length * b.Length) throw new ArgumentException("The three points are collinear.");
            var c = new Point2d(startPoint.X + (b.Y * a.DotProduct(a) - a.Y * b.DotProduct(b)) / d,
                                startPoint.Y + (a.X * b.DotProduct(b) - b.X * a.DotProduct(a)) / d);
            FromEnds(c, startPoint, endPoint, d < 0);
        }

        public CircularArc2d(Point2d startPoint, Point2d endPoint, double bulge, bool bulgeFlag)
        {
            Vector2d chord = startPoint.GetVectorTo(endPoint);
            double len = chord.Length;
            if (len == 0 || bulge == 0) throw new ArgumentException("The bulge does not describe an arc.");
            double b = bulgeFlag ? 2 * bulge / len : bulge;
            Vector2d left = new Vector2d(-chord.Y, chord.X) / len;
            Point2d c = startPoint + 0.5 * chord + left * (len * (1 - b * b) / (4 * b));
            Init(c, c.GetDistanceTo(startPoint), c.GetVectorTo(startPoint).Angle, 4 * Math.Atan(Math.Abs(b)), b < 0);
        }

        private void FromEnds(Point2d c, Point2d startPoint, Point2d endPoint, bool isClockWise)
        {
            double a0 = c.GetVectorTo(startPoint).Angle, a1 = c.GetVectorTo(endPoint).Angle;
            Init(c, c.GetDistanceTo(startPoint), a0, Ge.Wrap(isClockWise ? a0 - a1 : a1 - a0), isClockWise);
        }

        private void Init(Point2d c, double r, double start, double sw, bool cw)
        {
            if (!(r > 0)) throw new ArgumentException("The radius must be positive.");
            center = c; radius = r; startAngle = Ge.Wrap(start); sweep = sw; clockwise = cw;
        }

        public Point2d Center => center;
        public double Radius => radius;
        public override Point2d StartPoint => PointAt(0);
        public override Point2d EndPoint => PointAt(sweep);

        private Point2d PointAt(double u)
        {
            double a = startAngle + (clockwise ? -u : u);
            return new Point2d(center.X + radius * Math.Cos(a), center.Y + radius * Math.Sin(a));
        }

        public override Entity2d TranslateBy(Vector2d translateVec)
        {
            center = center + translateVec;
            return this;
        }

        private bool Covers(Point2d p, Tolerance tol)
        {
            if (sweep >= Ge.TwoPi) return true;
            double a = center.GetVectorTo(p).Angle;
            double u = Ge.Wrap(clockwise ? startAngle - a : a - startAngle), eps = tol.EqualPoint / radius;
            return u <= sweep + eps || u >= Ge.TwoPi - eps;
        }

        internal void Intersect(LinearEntity2d line, Tolerance tol, List<Point2d> found)
        {
            double len = line.Vec.Length;
            if (len == 0)
            {
                if (Math.Abs(center.GetDistanceTo(line.Base) - radius) <= tol.EqualPoint && Covers(line.Base, tol)) found.Add(line.Base);
                return;
            }
            Vector2d u = line.Vec / len;
            double foot = line.Base.GetVectorTo(center).DotProduct(u);
            double dist = Math.Abs(Ge.Cross(u, line.Base.GetVectorTo(center)));
            if (dist > radius + tol.EqualPoint) return;
            double h = dist >= radius - tol.EqualPoint ? 0 : Math.Sqrt(radius * radius - dist * dist);
            foreach (double s in h == 0 ? new[] { foot } : new[] { foot - h, foot + h })
            {
                Point2d p = line.Base + s * u;
                if (line.Covers(s / len, tol) && Covers(p, tol)) found.Add(p);
            }
        }

        internal void Intersect(CircularArc2d other, Tolerance tol, List<Point2d> found)
        {
            Vector2d cc = center.GetVectorTo(other.center);
            double d = cc.Length, r1 = radius, r2 = other.radius;
            if (d <= tol.EqualPoint || d > r1 + r2 + tol.EqualPoint || d < Math.Abs(r1 - r2) - tol.EqualPoint) return;
            double a = (d * d + r1 * r1 - r2 * r2) / (2 * d);
            bool touch = Math.Abs(d - (r1 + r2)) <= tol.EqualPoint || Math.Abs(d - Math.Abs(r1 - r2)) <= tol.EqualPoint;
            double h = touch ? 0 : Math.Sqrt(Math.Max(0, r1 * r1 - a * a));
            Vector2d u = cc / d, n = new Vector2d(-u.Y, u.X);
            foreach (double s in h == 0 ? new[] { 0.0 } : new[] { -h, h })
            {
                Point2d p = center + a * u + s * n;
                if (Covers(p, tol) && other.Covers(p, tol)) found.Add(p);
            }
        }
    }

    public abstract class GeCollection<T> : IList, IDisposable
    {
        private readonly List<T> items = new List<T>();

        protected GeCollection() { }
        protected GeCollection(IEnumerable<T> values) { items.AddRange(values); }

        public T this[int index] { get => items[index]; set => items[index] = value; }
        public int Count => items.Count;
        public int Capacity { get => items.Capacity; set => items.Capacity = Math.Max(value, items.Count); }
        public bool IsFixedSize => false;
        public bool IsReadOnly => false;
        public bool IsSynchronized => false;
        public object SyncRoot => this;

        public int Add(T value) { items.Add(value); return items.Count - 1; }
        public void Clear() => items.Clear();
        public bool Contains(T value) => items.Contains(value);
        public int IndexOf(T value) => items.IndexOf(value);
        public void Insert(int index, T value) => items.Insert(index, value);
        public void Remove(T value) => items.Remove(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void CopyTo(T[] array, int index) => items.CopyTo(array, index);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        /// <summary>
        /// Dispose does nothing in this stub; the AutoCAD collections hold native storage that
        /// Dispose frees.
        /// </summary>
        public void Dispose() { }

        object IList.this[int index] { get => items[index]; set => items[index] = (T)value; }
        int IList.Add(object value) => Add((T)value);
        bool IList.Contains(object value) => value is T v && Contains(v);
        int IList.IndexOf(object value) => value is T v ? IndexOf(v) : -1;
        void IList.Insert(int index, object value) => Insert(index, (T)value);
        void IList.Remove(object value) { if (value is T v) Remove(v); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
    }

    public class Point3dCollection : GeCollection<Point3d>
    {
        public Point3dCollection() { }
        public Point3dCollection(Point3d[] points) : base(points) { }
    }

    public class Point2dCollection : GeCollection<Point2d>
    {
        public Point2dCollection() { }
        public Point2dCollection(Point2d[] points) : base(points) { }
    }

    public class DoubleCollection : GeCollection<double>
    {
        public DoubleCollection() { }
        public DoubleCollection(double[] values) : base(values) { }
    }

    public class IntegerCollection : GeCollection<int>
    {
        public IntegerCollection() { }
        public IntegerCollection(int[] values) : base(values) { }
    }
}
