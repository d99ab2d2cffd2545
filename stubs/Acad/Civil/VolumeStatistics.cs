// Stand-in for a TIN volume surface's boundaries and volume statistics. A data clip boundary keeps
// the surface to the inside of a closed polyline; the statistics are the cut and fill volumes of the
// surface (comparison less base) inside its latest data clip boundary, integrated exactly on its
// triangles: each triangle is split where its plane crosses zero, and each part is cut by the
// boundary; a part's volume is its area times its elevation at its centroid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;
using NetTopologySuite.Geometries;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class TinVolumeSurface
    {
        internal class Boundary
        {
            public string Name;
            public AeccBoundaryType Type;
            public List<Point2d> Polygon;
        }
        internal readonly List<Boundary> boundaries = new List<Boundary>();

        static readonly GeometryFactory Factory = new GeometryFactory();

        static Polygon ToPolygon(IList<Point2d> points)
        {
            var ring = points.Select(p => new Coordinate(p.X, p.Y)).ToList();
            ring.Add(ring[0]);
            return Factory.CreatePolygon(ring.ToArray());
        }

        /// <summary>The closed polyline's outline, its arcs sampled.</summary>
        internal static List<Point2d> Outline(Curve curve)
        {
            var outline = new List<Point2d>();
            foreach (var span in curve.Spans())
            {
                int steps = span.IsArc ? 32 : 1;
                for (int k = 0; k < steps; k++) outline.Add(span.At((double)k / steps));
            }
            return outline;
        }

        /// <summary>The fill (above zero) and cut (below zero) volumes inside the area, or over the whole surface without one.</summary>
        internal void Volumes(IList<Point2d> area, out double cut, out double fill)
        {
            cut = 0; fill = 0;
            Geometry clip = null;
            if (area != null)
            {
                clip = ToPolygon(area);
                if (!clip.IsValid) clip = clip.Buffer(0);
            }
            foreach (var t in triangles)
            {
                var corners = t.Select(i => points[i]).ToList();
                foreach (int sign in new[] { 1, -1 })
                {
                    // the part of the triangle where sign * z >= 0 (convex: the triangle cut by a line)
                    var part = new List<Point3d>();
                    for (int k = 0; k < 3; k++)
                    {
                        Point3d a = corners[k], b = corners[(k + 1) % 3];
                        double za = sign * a.Z, zb = sign * b.Z;
                        if (za >= 0) part.Add(a);
                        if ((za > 0 && zb < 0) || (za < 0 && zb > 0))
                        {
                            double s = za / (za - zb);
                            part.Add(new Point3d(a.X + s * (b.X - a.X), a.Y + s * (b.Y - a.Y), 0));
                        }
                    }
                    if (part.Count < 3) continue;
                    Geometry piece = ToPolygon(part.Select(p => new Point2d(p.X, p.Y)).ToList());
                    if (piece.Area <= 0) continue;
                    if (clip != null) piece = piece.Intersection(clip);
                    if (piece.IsEmpty || piece.Area <= 0) continue;
                    var c = piece.Centroid.Coordinate;
                    double v = piece.Area * PlaneZ(corners, c.X, c.Y);
                    if (sign > 0) fill += Math.Max(v, 0); else cut += Math.Max(-v, 0);
                }
            }
        }

        static double PlaneZ(IList<Point3d> t, double x, double y)
        {
            Point3d a = t[0], b = t[1], c = t[2];
            double d = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
            double wa = ((b.Y - c.Y) * (x - c.X) + (c.X - b.X) * (y - c.Y)) / d;
            double wb = ((c.Y - a.Y) * (x - c.X) + (a.X - c.X) * (y - c.Y)) / d;
            return wa * a.Z + wb * b.Z + (1 - wa - wb) * c.Z;
        }

        /// <summary>The latest data clip boundary, or null.</summary>
        internal IList<Point2d> ClipArea()
        {
            var clip = boundaries.LastOrDefault(b => b.Type == AeccBoundaryType.aeccBoundaryDataClip);
            return clip == null ? null : clip.Polygon;
        }
    }

    // ---- COM ----
    public partial class TinVolumeSurface
    {
        AeccSurfaceBoundaries IAeccTinVolumeSurface.Boundaries { get { return new BoundariesCom(this); } }
        AeccTinVolumeSurfaceStatistics IAeccTinVolumeSurface.Statistics { get { return new StatisticsCom(this); } }

        /// <summary>The surface's boundaries, by index (from 0) or name.</summary>
        class BoundariesCom : AeccSurfaceBoundaries
        {
            readonly TinVolumeSurface owner;
            public BoundariesCom(TinVolumeSurface owner) { this.owner = owner; }
            public int Count { get { return owner.boundaries.Count; } }
            /// <summary>Adds the closed polyline's outline as a boundary of the given type; the name must be new.</summary>
            public object Add(object entity, string name, AeccBoundaryType type, bool useNonDestructiveBreakline, double midOrdinateDistance)
            {
                var curve = entity as Curve;
                if (curve == null || !curve.Closed) throw new ArgumentException("A boundary must be a closed polyline.");
                if (owner.boundaries.Any(b => b.Name == name)) throw new ArgumentException("A boundary named " + name + " exists.");
                var boundary = new Boundary { Name = name, Type = type, Polygon = Outline(curve) };
                owner.boundaries.Add(boundary);
                return boundary.Name;
            }
            public void Remove(object index, AeccDeleteDefinitionFromType deleteFrom)
            {
                int i = index is string ? owner.boundaries.FindIndex(b => b.Name == (string)index) : Convert.ToInt32(index);
                if (i < 0 || i >= owner.boundaries.Count) throw new ArgumentException("No boundary " + index);
                owner.boundaries.RemoveAt(i);
            }
            public IEnumerator GetEnumerator() { return owner.boundaries.Select(b => b.Name).ToList().GetEnumerator(); }
        }

        class StatisticsCom : AeccTinVolumeSurfaceStatistics
        {
            readonly TinVolumeSurface owner;
            public StatisticsCom(TinVolumeSurface owner) { this.owner = owner; }
            public double CutVolume { get { double cut, fill; owner.Volumes(owner.ClipArea(), out cut, out fill); return cut; } }
            public double FillVolume { get { double cut, fill; owner.Volumes(owner.ClipArea(), out cut, out fill); return fill; } }
            /// <summary>The net (fill less cut), cut and fill volumes inside the polygon of the given points.</summary>
            public void BoundedVolumes(object points, out double netVolume, out double cutVolume, out double fillVolume)
            {
                var area = ((IEnumerable)points).Cast<object>().Select(p => { var a = ((IEnumerable)p).Cast<object>().Select(Convert.ToDouble).ToArray(); return new Point2d(a[0], a[1]); }).ToList();
                owner.Volumes(area, out cutVolume, out fillVolume);
                netVolume = fillVolume - cutVolume;
            }
        }
    }

    public abstract partial class Surface
    {
        double IAeccSurface.FindElevationAtXY(double x, double y) { return FindElevationAtXY(x, y); }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccSurface { double FindElevationAtXY(double x, double y); }

    public partial interface IAeccSurfaceBoundaries : IEnumerable
    {
        int Count { get; }
        object Add(object entity, string name, AeccBoundaryType type, bool useNonDestructiveBreakline, double midOrdinateDistance);
        void Remove(object index, AeccDeleteDefinitionFromType deleteFrom);
    }
    public partial interface AeccSurfaceBoundaries : IAeccSurfaceBoundaries { }

    public partial interface IAeccTinVolumeSurfaceStatistics
    {
        double CutVolume { get; }
        double FillVolume { get; }
        void BoundedVolumes(object points, out double netVolume, out double cutVolume, out double fillVolume);
    }
    public partial interface AeccTinVolumeSurfaceStatistics : IAeccTinVolumeSurfaceStatistics { }

    public partial interface IAeccTinVolumeSurface
    {
        AeccSurfaceBoundaries Boundaries { get; }
        AeccTinVolumeSurfaceStatistics Statistics { get; }
    }
}
