// Stand-in: measuring along curves (parameters, distances, points), the segments of a polyline and
// splitting it. A curve is a chain of straight and circular spans; a line's parameter is the
// distance, an arc's is the angle, a polyline's is the vertex index plus the fraction of the segment.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>One straight or circular piece of a curve; an arc turns Sweep radians (counter-clockwise when positive).</summary>
    internal struct Span
    {
        internal Point2d Start, End, Center;
        internal bool IsArc;
        internal double Radius, StartAngle, Sweep;

        internal static Span Line(Point2d a, Point2d b) { return new Span { Start = a, End = b }; }
        internal static Span Arc(Point2d center, double radius, double startAngle, double sweep)
        {
            var s = new Span { IsArc = true, Center = center, Radius = radius, StartAngle = startAngle, Sweep = sweep };
            s.Start = s.At(0); s.End = s.At(1);
            return s;
        }
        /// <summary>A polyline segment: a bulge is the tangent of a quarter of the arc's angle.</summary>
        internal static Span Bulge(Point2d a, Point2d b, double bulge)
        {
            double len = a.GetDistanceTo(b);
            if (Math.Abs(bulge) < 1e-12 || len < 1e-12) return Line(a, b);
            var chord = a.GetVectorTo(b);
            var left = new Vector2d(-chord.Y, chord.X) / len;
            var c = a + 0.5 * chord + left * (len * (1 - bulge * bulge) / (4 * bulge));
            var s = new Span { IsArc = true, Start = a, End = b, Center = c, Radius = c.GetDistanceTo(a), StartAngle = c.GetVectorTo(a).Angle, Sweep = 4 * Math.Atan(bulge) };
            return s;
        }

        internal double Length { get { return IsArc ? Radius * Math.Abs(Sweep) : Start.GetDistanceTo(End); } }

        internal Point2d At(double f)
        {
            if (!IsArc) return Start + Start.GetVectorTo(End) * f;
            double a = StartAngle + Sweep * f;
            return new Point2d(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a));
        }

        /// <summary>The fraction (0 to 1) of the span's point nearest to p, and its distance from p.</summary>
        internal double Nearest(Point2d p, out double distance)
        {
            double f;
            if (!IsArc)
            {
                var v = Start.GetVectorTo(End);
                double l2 = v.DotProduct(v);
                f = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, Start.GetVectorTo(p).DotProduct(v) / l2));
            }
            else
            {
                double a = Math.Atan2(p.Y - Center.Y, p.X - Center.X);
                double rel = Sweep >= 0 ? a - StartAngle : StartAngle - a;
                rel %= 2 * Math.PI;
                if (rel < 0) rel += 2 * Math.PI;
                double sweep = Math.Abs(Sweep);
                f = rel <= sweep ? rel / sweep : (rel - sweep < 2 * Math.PI - rel ? 1 : 0);
            }
            distance = At(f).GetDistanceTo(p);
            return f;
        }
    }

    public abstract partial class Curve
    {
        /// <summary>How near a point must be to count as on the curve.</summary>
        internal const double OnCurveTolerance = 1e-8;

        internal virtual IList<Span> Spans() { return new Span[0]; }
        internal virtual double ParamLength(Span s) { return s.Length; }

        public virtual double StartParam { get { return 0; } }
        public double EndParam { get { return StartParam + Spans().Sum(s => ParamLength(s)); } }

        /// <summary>The span holding a parameter, the fraction along it, and the curve's distance to the span's start.</summary>
        int Locate(double param, out double fraction, out double distanceBefore)
        {
            var spans = Spans();
            double p = StartParam;
            distanceBefore = 0;
            if (spans.Count == 0 || param < p - OnCurveTolerance || param > EndParam + OnCurveTolerance)
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Parameter is not on the curve");
            for (int i = 0; i < spans.Count; i++)
            {
                double len = ParamLength(spans[i]);
                if (param <= p + len || i == spans.Count - 1)
                {
                    fraction = len == 0 ? 0 : Math.Max(0, Math.Min(1, (param - p) / len));
                    return i;
                }
                p += len;
                distanceBefore += spans[i].Length;
            }
            throw new InvalidOperationException();
        }

        public double GetParameterAtPoint(Point3d point)
        {
            // The point's Z is dropped in this stub, so a point above or below a curve still
            // counts as on it; AutoCAD throws eInvalidInput for a point that is not on the curve
            // in 3D.
            var p2 = new Point2d(point.X, point.Y);
            double param = StartParam;
            foreach (var s in Spans())
            {
                double d, f = s.Nearest(p2, out d);
                if (d <= OnCurveTolerance) return param + f * ParamLength(s);
                param += ParamLength(s);
            }
            throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Point is not on the curve");
        }

        public Point3d GetPointAtParameter(double value)
        {
            double f, before;
            var p = Spans()[Locate(value, out f, out before)].At(f);
            // Z is always 0 in this stub, whereas AutoCAD returns the point on the curve in 3D, so
            // a polyline's points lie at its Elevation and a 3D line's Z changes along it.
            return new Point3d(p.X, p.Y, 0);
        }

        public double GetDistanceAtParameter(double value)
        {
            double f, before;
            int i = Locate(value, out f, out before);
            return before + f * Spans()[i].Length;
        }

        public double GetDistAtPoint(Point3d point) { return GetDistanceAtParameter(GetParameterAtPoint(point)); }

        public Point3d GetPointAtDist(double value)
        {
            var spans = Spans();
            double total = spans.Sum(s => s.Length);
            if (spans.Count == 0 || value < -OnCurveTolerance || value > total + OnCurveTolerance)
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Distance is not on the curve");
            double before = 0;
            for (int i = 0; i < spans.Count; i++)
            {
                double len = spans[i].Length;
                if (value <= before + len || i == spans.Count - 1)
                {
                    var p = spans[i].At(len == 0 ? 0 : Math.Max(0, Math.Min(1, (value - before) / len)));
                    // As in GetPointAtParameter, Z is 0 here rather than the curve's own Z, as
                    // AutoCAD gives it.
                    return new Point3d(p.X, p.Y, 0);
                }
                before += len;
            }
            throw new InvalidOperationException();
        }
    }

    public partial class Line
    {
        /// <summary>
        /// The line is flattened to XY here, so its parameters and distances ignore any Z
        /// difference between its ends, unlike AutoCAD, where a line's parameter runs along its 3D
        /// length.
        /// </summary>
        internal override IList<Span> Spans() { return new[] { Span.Line(P2(StartPoint), P2(EndPoint)) }; }
    }

    public partial class Arc
    {
        public override double StartParam { get { return StartAngle; } }
        internal override IList<Span> Spans() { return new[] { Span.Arc(P2(Center), Radius, StartAngle, TotalAngle) }; }
        internal override double ParamLength(Span s) { return Math.Abs(s.Sweep); }
    }

    public partial class Polyline
    {
        internal override IList<Span> Spans()
        {
            var spans = new List<Span>();
            for (int i = 0; i < NumberOfSegments; i++) spans.Add(Span.Bulge(vertices[i].Point, SegmentEnd(i), vertices[i].Bulge));
            return spans;
        }
        internal override double ParamLength(Span s) { return 1; }

        public bool OnSegmentAt(int index, Point2d pt2d, double value)
        {
            if (index < 0 || index >= NumberOfSegments) return false;
            double d;
            Span.Bulge(vertices[index].Point, SegmentEnd(index), vertices[index].Bulge).Nearest(pt2d, out d);
            return d <= OnCurveTolerance;
        }

        public LineSegment2d GetLineSegment2dAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Line) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Not a line segment");
            return new LineSegment2d(vertices[index].Point, SegmentEnd(index));
        }

        public CircularArc2d GetArcSegment2dAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Arc) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Not an arc segment");
            return new CircularArc2d(vertices[index].Point, SegmentEnd(index), vertices[index].Bulge, false);
        }

        /// <summary>The pieces between the given points, in order along the polyline (points at its ends split nothing).</summary>
        public DBObjectCollection GetSplitCurves(Point3dCollection points)
        {
            double start = StartParam, end = EndParam;
            var cuts = new List<double> { start };
            foreach (Point3d p in points)
            {
                double t = GetParameterAtPoint(p);
                if (t > start + 1e-10 && t < end - 1e-10 && cuts.All(c => Math.Abs(c - t) > 1e-10)) cuts.Add(t);
            }
            cuts.Sort();
            cuts.Add(end);
            var result = new DBObjectCollection();
            for (int k = 0; k + 1 < cuts.Count; k++) result.Add(Piece(cuts[k], cuts[k + 1]));
            return result;
        }

        /// <summary>The open polyline from parameter t0 to t1; arc segments keep their curvature.</summary>
        Polyline Piece(double t0, double t1)
        {
            var piece = (Polyline)Clone();
            piece.vertices = new List<Vertex>();
            piece.Closed = false;
            double t = t0;
            while (t < t1 - 1e-12)
            {
                int i = Math.Min((int)Math.Floor(t + 1e-12), NumberOfSegments - 1);
                double next = Math.Min(i + 1, t1);
                double bulge = vertices[i].Bulge;
                if (bulge != 0) bulge = Math.Tan(Math.Atan(bulge) * (next - t));
                piece.AddVertexAt(piece.vertices.Count, P2(GetPointAtParameter(t)), bulge, 0, 0);
                t = next;
            }
            piece.AddVertexAt(piece.vertices.Count, P2(GetPointAtParameter(t1)), 0, 0, 0);
            return piece;
        }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Alignment
    {
        internal override IList<Autodesk.AutoCAD.DatabaseServices.Span> Spans()
        {
            // Any element that is not an arc becomes a straight span from its start to its end,
            // although Civil 3D alignments can also hold spirals.
            return elements.Select(e => !e.IsArc
                ? Autodesk.AutoCAD.DatabaseServices.Span.Line(e.Start, e.End)
                : Autodesk.AutoCAD.DatabaseServices.Span.Arc(e.Center, e.Radius, e.Center.GetVectorTo(e.Start).Angle, e.Clockwise ? -e.Delta : e.Delta)).ToList();
        }
    }
}
