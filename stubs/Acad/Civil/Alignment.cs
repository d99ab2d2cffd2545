// Stand-in for Civil 3D alignments: a chain of tangents and arcs with a start station and station
// equations, which computes stations, offsets and points along itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Entity : Autodesk.AutoCAD.DatabaseServices.Curve
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public virtual string DisplayName { get { return Name; } }
        public string StyleName { get; set; } = "Standard";
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); Name = f.GetString("name", ""); Description = f.GetString("description", ""); StyleName = f.GetString("style", "Standard");
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("name", Name); if (Description != "") f.Set("description", Description); if (StyleName != "Standard") f.Set("style", StyleName);
        }
    }

    public abstract partial class Feature : Entity { }

    /// <summary>One piece of an alignment: a tangent or a circular arc, from Start to End.</summary>
    public class AlignmentElement
    {
        public int Id { get; internal set; }
        public bool IsArc { get; internal set; }
        public Point2d Start { get; internal set; }
        public Point2d End { get; internal set; }
        public Point2d Center { get; internal set; }
        public bool Clockwise { get; internal set; }
        /// <summary>Fixed, or free (an arc fitted between the tangents around it).</summary>
        public int Constraint { get; internal set; }
        public double Radius { get { return IsArc ? Center.GetDistanceTo(Start) : 0; } }
        public double StartStation { get; internal set; }
        public double Delta
        {
            get
            {
                if (!IsArc) return 0;
                double a0 = Math.Atan2(Start.Y - Center.Y, Start.X - Center.X), a1 = Math.Atan2(End.Y - Center.Y, End.X - Center.X);
                double d = Clockwise ? a0 - a1 : a1 - a0;
                while (d <= 1e-12) d += 2 * Math.PI;
                return d;
            }
        }
        public double Length { get { return IsArc ? Radius * Delta : Start.GetDistanceTo(End); } }
        public double EndStation { get { return StartStation + Length; } }
        /// <summary>Direction (radians from X) of travel at distance s from the start.</summary>
        public double DirectionAt(double s)
        {
            if (!IsArc) return Math.Atan2(End.Y - Start.Y, End.X - Start.X);
            double a = Math.Atan2(Start.Y - Center.Y, Start.X - Center.X) + (Clockwise ? -1 : 1) * s / Radius;
            return a + (Clockwise ? -Math.PI / 2 : Math.PI / 2);
        }
        public Point2d PointAt(double s)
        {
            if (!IsArc) { var v = Start.GetVectorTo(End); return Start + v * (s / Math.Max(v.Length, 1e-12)); }
            double a = Math.Atan2(Start.Y - Center.Y, Start.X - Center.X) + (Clockwise ? -1 : 1) * s / Radius;
            return new Point2d(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a));
        }
        /// <summary>The distance along this piece of the point's projection, unclamped, and its offset (right positive).</summary>
        public void Project(Point2d p, out double s, out double offset)
        {
            if (!IsArc)
            {
                var v = Start.GetVectorTo(End); double len = v.Length; var u = v / len;
                var w = Start.GetVectorTo(p);
                s = w.X * u.X + w.Y * u.Y;
                offset = w.X * u.Y - w.Y * u.X;
                return;
            }
            double r = Radius;
            double a0 = Math.Atan2(Start.Y - Center.Y, Start.X - Center.X), ap = Math.Atan2(p.Y - Center.Y, p.X - Center.X);
            double d = Clockwise ? a0 - ap : ap - a0;
            while (d < -1e-9) d += 2 * Math.PI;
            while (d > 2 * Math.PI) d -= 2 * Math.PI;
            if (d > Delta + (2 * Math.PI - Delta) / 2) d -= 2 * Math.PI;
            s = d * r;
            double dist = Center.GetDistanceTo(p);
            offset = Clockwise ? r - dist : dist - r;
        }
    }

    [DxfName("ALIGNMENT")]
    public partial class Alignment : Feature
    {
        internal readonly List<AlignmentElement> elements = new List<AlignmentElement>();
        internal readonly List<StationEquation> equations = new List<StationEquation>();
        int nextId = 1;
        public Alignment() { }
        public ObjectId SiteId { get; set; }
        /// <summary>The station at the start of the alignment (raw station).</summary>
        public double StartingStation { get; set; }
        public double Length { get { return elements.Sum(e => e.Length); } }
        public double EndingStation { get { return StartingStation + Length; } }
        public IList<AlignmentElement> Elements { get { return elements; } }
        public StationEquationCollection StationEquations { get { return new StationEquationCollection(equations); } }

        /// <summary>
        /// Builds only tangents and arcs; Civil 3D alignments can also hold spirals, which this
        /// stub has no way to make.
        /// </summary>
        internal AlignmentElement AddElement(bool isArc, Point2d start, Point2d end, Point2d center, bool clockwise, int constraint)
        {
            var e = new AlignmentElement { Id = nextId++, IsArc = isArc, Start = start, End = end, Center = center, Clockwise = clockwise, Constraint = constraint };
            elements.Add(e);
            Chain();
            return e;
        }
        /// <summary>Orders the pieces along the alignment (each starting where one ends) and gives their stations.</summary>
        internal void Chain()
        {
            if (elements.Count > 1)
            {
                var first = elements.FirstOrDefault(e => !elements.Any(o => o != e && o.End.GetDistanceTo(e.Start) < 1e-6)) ?? elements[0];
                var ordered = new List<AlignmentElement> { first };
                while (ordered.Count < elements.Count)
                {
                    var last = ordered[ordered.Count - 1];
                    var next = elements.Where(e => !ordered.Contains(e)).OrderBy(e => e.Start.GetDistanceTo(last.End)).First();
                    ordered.Add(next);
                }
                elements.Clear(); elements.AddRange(ordered);
            }
            double s = StartingStation;
            foreach (var e in elements) { e.StartStation = s; s += e.Length; }
        }

        AlignmentElement ElementAt(double station, out double along)
        {
            foreach (var e in elements)
                if (station <= e.EndStation + 1e-9) { along = station - e.StartStation; return e; }
            var lastE = elements[elements.Count - 1];
            along = station - lastE.StartStation;
            return lastE;
        }

        /// <summary>The point at a raw station and offset (right positive), as Civil 3D computes it.</summary>
        public void PointLocation(double station, double offset, ref double easting, ref double northing)
        {
            if (elements.Count == 0) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Alignment has no geometry");
            if (station < StartingStation - 1e-6 || station > EndingStation + 1e-6) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Station out of range");
            double along;
            var e = ElementAt(station, out along);
            var p = e.PointAt(along);
            double dir = e.DirectionAt(along);
            easting = p.X + offset * Math.Sin(dir);
            northing = p.Y - offset * Math.Cos(dir);
        }

        /// <summary>The raw station and offset (right positive) of a point, from its nearest projection on the alignment.</summary>
        public void StationOffset(double easting, double northing, ref double station, ref double offset)
        {
            if (!TryStationOffset(new Point2d(easting, northing), out station, out offset))
                throw new Autodesk.Civil.PointNotOnEntityException("Point is not beside the alignment");
        }
        internal bool TryStationOffset(Point2d p, out double station, out double offset)
        {
            station = 0; offset = 0;
            double best = double.MaxValue; bool found = false;
            for (int i = 0; i < elements.Count; i++)
            {
                var e = elements[i];
                double s, off;
                e.Project(p, out s, out off);
                bool inside = s >= -1e-7 && s <= e.Length + 1e-7;
                if (!inside) continue;
                if (Math.Abs(off) < best) { best = Math.Abs(off); station = e.StartStation + Math.Max(0, Math.Min(e.Length, s)); offset = off; found = true; }
            }
            return found;
        }

        /// <summary>
        /// The extend argument is ignored: the point is always on the pieces and at Z 0, while
        /// AutoCAD's Curve.GetClosestPointTo with extend true may find it on the curve's extension.
        /// </summary>
        public Point3d GetClosestPointTo(Point3d p, bool extend)
        {
            double best = double.MaxValue; Point2d q = new Point2d();
            foreach (var e in elements)
            {
                double s, off;
                e.Project(new Point2d(p.X, p.Y), out s, out off);
                s = Math.Max(0, Math.Min(e.Length, s));
                var c = e.PointAt(s);
                double d = c.GetDistanceTo(new Point2d(p.X, p.Y));
                if (d < best) { best = d; q = c; }
            }
            return new Point3d(q.X, q.Y, 0);
        }

        public override Point3d StartPoint { get { return elements.Count == 0 ? Point3d.Origin : new Point3d(elements[0].Start.X, elements[0].Start.Y, 0); } set { } }
        public override Point3d EndPoint { get { return elements.Count == 0 ? Point3d.Origin : new Point3d(elements[elements.Count - 1].End.X, elements[elements.Count - 1].End.Y, 0); } set { } }
        internal override IEnumerable<Curve2d> Pieces(bool extend)
        {
            foreach (var e in elements)
            {
                if (!e.IsArc) yield return new LineSegment2d(e.Start, e.End);
                else
                {
                    double a0 = Math.Atan2(e.Start.Y - e.Center.Y, e.Start.X - e.Center.X), a1 = Math.Atan2(e.End.Y - e.Center.Y, e.End.X - e.Center.X);
                    yield return e.Clockwise ? new CircularArc2d(e.Center, e.Radius, a1, a1 + e.Delta, new Vector2d(1, 0), false) : new CircularArc2d(e.Center, e.Radius, a0, a0 + e.Delta, new Vector2d(1, 0), false);
                }
            }
        }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            foreach (var e in elements) for (int i = 0; i <= 8; i++) { var p = e.PointAt(e.Length * i / 8); yield return new Point3d(p.X, p.Y, 0); }
        }

        // ---- stations with equations ----
        /// <summary>The station as the alignment labels it, after the station equations (the raw station before the first).</summary>
        public double DerivedStation(double raw)
        {
            double derived = raw;
            foreach (var q in equations.OrderBy(q => q.RawStationBack))
            {
                if (raw < q.RawStationBack) break;
                derived = q.StationAhead + (q.EquationType == StationEquationType.Increasing ? 1 : -1) * (raw - q.RawStationBack);
            }
            return derived;
        }

        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            elements.Clear(); equations.Clear(); nextId = 1;
            StartingStation = f.GetDouble("startstation");
            f.GetId("site", id => SiteId = id);
            var inv = CultureInfo.InvariantCulture;
            foreach (var s in f.GetList("elements"))
            {
                var parts = s.Split(':');
                var n = parts[1].Split(',').Select(x => double.Parse(x, inv)).ToArray();
                if (parts[0] == "L") AddElement(false, new Point2d(n[0], n[1]), new Point2d(n[2], n[3]), new Point2d(), false, parts.Length > 2 ? int.Parse(parts[2]) : 0);
                else AddElement(true, new Point2d(n[0], n[1]), new Point2d(n[2], n[3]), new Point2d(n[4], n[5]), n[6] != 0, parts.Length > 2 ? int.Parse(parts[2]) : 0);
            }
            foreach (var s in f.GetList("equations"))
            {
                var n = s.Split(',');
                var back = double.Parse(n[0], inv);
                equations.Add(new StationEquation { RawStationBack = back, StationBack = DerivedStation(back), StationAhead = double.Parse(n[1], inv), EquationType = n.Length > 2 && n[2] == "D" ? StationEquationType.Decreasing : StationEquationType.Increasing });
            }
            Chain();
            ReadSuperelevation(f);
            ReadXData(f);
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.Set("startstation", StartingStation);
            f.Set("site", SiteId);
            f.SetList("elements", elements.Select(e => e.IsArc
                ? "A:" + string.Join(",", new[] { e.Start.X, e.Start.Y, e.End.X, e.End.Y, e.Center.X, e.Center.Y, e.Clockwise ? 1 : 0 }.Select(DwgFields.Format)) + ":" + e.Constraint
                : "L:" + string.Join(",", new[] { e.Start.X, e.Start.Y, e.End.X, e.End.Y }.Select(DwgFields.Format)) + ":" + e.Constraint));
            if (equations.Count > 0) f.SetList("equations", equations.Select(q => DwgFields.Format(q.RawStationBack) + "," + DwgFields.Format(q.StationAhead) + (q.EquationType == StationEquationType.Decreasing ? ",D" : "")));
            WriteSuperelevation(f);
            WriteXData(f);
        }
        public override string Describe() { return "name=" + Name + " start=" + DwgFields.Format(StartingStation) + " length=" + Length.ToString("0.###", CultureInfo.InvariantCulture) + " elements=" + elements.Count + " layer=" + Layer; }
    }

    public class StationEquation
    {
        public double RawStationBack { get; internal set; }
        public double StationBack { get; internal set; }
        public double StationAhead { get; internal set; }
        public StationEquationType EquationType { get; internal set; }
    }

    /// <summary>A read-only list of Civil objects, as the API's collection classes are.</summary>
    public abstract class CivilObjectCollection<T> : System.Collections.IEnumerable
    {
        readonly List<T> items;
        internal CivilObjectCollection(List<T> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } }
        public System.Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class StationEquationCollection : CivilObjectCollection<StationEquation>
    {
        /// <summary>
        /// The collection is a new sorted copy with no Add or Remove, while Civil 3D's
        /// StationEquationCollection can add and remove equations.
        /// </summary>
        internal StationEquationCollection(List<StationEquation> items) : base(items.OrderBy(q => q.RawStationBack).ToList()) { }
    }

    [DxfName("SITE")]
    public partial class Site : Autodesk.AutoCAD.DatabaseServices.DBObject
    {
        public string Name { get; set; } = "";
        internal protected override void ReadFields(DwgFields f) { Name = f.GetString("name", ""); }
        internal protected override void WriteFields(DwgFields f) { f.Set("name", Name); }
    }
}

namespace Autodesk.Civil.Land.DatabaseServices
{
    public partial class Alignment : Autodesk.Civil.DatabaseServices.Entity { }
    public abstract partial class Surface : Autodesk.Civil.DatabaseServices.Entity { }
    public partial class Profile : Autodesk.Civil.DatabaseServices.Entity { }
}
namespace Autodesk.Civil.Roadway.DatabaseServices
{
    public partial class Corridor : Autodesk.Civil.DatabaseServices.Entity { }
}

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Surface : Feature { }

    [DxfName("CORRIDOR")]
    public partial class Corridor : Feature { }
}
