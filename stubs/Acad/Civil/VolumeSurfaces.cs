// Stand-in for Civil 3D TIN volume surfaces: the comparison surface less the base surface. Its points
// are the union of both surfaces' points, taken where both surfaces are defined, with the comparison
// elevation less the base elevation; its triangles are the Delaunay triangles over them. The drawing
// file keeps the two surfaces and the points are rebuilt from them on load. Any surface traces its
// contours on its triangles (ExtractContour), which on a volume surface at 0 gives the cut/fill line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices
{
    [DxfName("TINVOLUMESURFACE")]
    public partial class TinVolumeSurface : Surface
    {
        internal override AeccSurfaceType SurfaceType { get { return AeccSurfaceType.aeccTinVolumeSurface; } }
        internal ObjectId BaseSurfaceId { get; set; }
        internal ObjectId ComparisonSurfaceId { get; set; }

        /// <summary>The points (comparison less base where both are defined) and their Delaunay triangles.</summary>
        internal void Build()
        {
            points.Clear();
            triangles.Clear();
            var baseSurface = (Surface)BaseSurfaceId.Resolve();
            var comparison = (Surface)ComparisonSurfaceId.Resolve();
            var seen = new HashSet<Tuple<double, double>>();
            foreach (var p in baseSurface.points.Concat(comparison.points))
            {
                double zb, zc;
                if (!seen.Add(Tuple.Create(p.X, p.Y))) continue;
                if (baseSurface.TryElevationAt(p.X, p.Y, out zb) && comparison.TryElevationAt(p.X, p.Y, out zc))
                    points.Add(new Point3d(p.X, p.Y, zc - zb));
            }
            var tin = new TinSurface();
            tin.points.AddRange(points);
            tin.Triangulate();
            triangles.AddRange(tin.triangles);
        }

        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            f.GetId("base", id => BaseSurfaceId = id);
            f.GetId("comparison", id => { ComparisonSurfaceId = id; Build(); });
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.Set("base", BaseSurfaceId);
            f.Set("comparison", ComparisonSurfaceId);
        }
        public override string Describe()
        {
            string range = points.Count == 0 ? "" : " elevations=" + DwgFields.Format(points.Min(p => p.Z)) + ".." + DwgFields.Format(points.Max(p => p.Z));
            return base.Describe() + " triangles=" + triangles.Count + range;
        }
    }

    public abstract partial class Surface
    {
        /// <summary>Civil's default minor contour interval: contours are extracted at its multiples.</summary>
        const double ContourInterval = 1.0;

        /// <summary>
        /// The contour lines at one elevation, traced on the triangles: each triangle that the level
        /// crosses gives a segment between two of its edges, and segments that meet on an edge are
        /// chained. A closed chain is a closed list (its first point repeated at the end).
        /// </summary>
        internal List<List<Point2d>> Contours(double level)
        {
            var at = new Dictionary<long, Point2d>();
            var segments = new List<long[]>();
            long n = points.Count;
            foreach (var t in triangles)
            {
                var crossed = new List<long>();
                for (int k = 0; k < 3; k++)
                {
                    int i = t[k], j = t[(k + 1) % 3];
                    Point3d a = points[i], b = points[j];
                    if ((a.Z >= level) == (b.Z >= level)) continue;
                    long key = Math.Min(i, j) * n + Math.Max(i, j);
                    double s = (level - a.Z) / (b.Z - a.Z);
                    if (!at.ContainsKey(key)) at[key] = new Point2d(a.X + s * (b.X - a.X), a.Y + s * (b.Y - a.Y));
                    crossed.Add(key);
                }
                if (crossed.Count == 2) segments.Add(crossed.ToArray());
            }
            var byEdge = new Dictionary<long, List<int>>();
            for (int i = 0; i < segments.Count; i++)
                foreach (var key in segments[i])
                {
                    if (!byEdge.ContainsKey(key)) byEdge[key] = new List<int>();
                    byEdge[key].Add(i);
                }
            var used = new bool[segments.Count];
            var lines = new List<List<Point2d>>();
            // Open chains start at an edge of the surface's border (one segment), then the closed ones.
            var starts = byEdge.Where(e => e.Value.Count == 1).Select(e => e.Key).Concat(segments.Select(s => s[0])).ToList();
            foreach (var start in starts)
            {
                long key = start;
                var line = new List<Point2d> { at[key] };
                while (true)
                {
                    int next = byEdge[key].FindIndex(i => !used[i]);
                    if (next < 0) break;
                    int segment = byEdge[key][next];
                    used[segment] = true;
                    key = segments[segment][0] == key ? segments[segment][1] : segments[segment][0];
                    line.Add(at[key]);
                }
                if (line.Count > 1) lines.Add(line);
            }
            return lines;
        }

        /// <summary>Drops a vertex whose two segments lie on one line (or that repeats the one before).</summary>
        static List<Point2d> FilterParallelLines(List<Point2d> line)
        {
            var r = new List<Point2d>();
            foreach (var p in line)
            {
                if (r.Count > 0 && r[r.Count - 1].GetDistanceTo(p) < 1e-9) continue;
                if (r.Count > 1)
                {
                    Vector2d u = r[r.Count - 2].GetVectorTo(r[r.Count - 1]), v = r[r.Count - 1].GetVectorTo(p);
                    if (Math.Abs(u.X * v.Y - u.Y * v.X) <= 1e-9 * u.Length * v.Length && u.X * v.X + u.Y * v.Y > 0) r.RemoveAt(r.Count - 1);
                }
                r.Add(p);
            }
            return r;
        }

        /// <summary>
        /// Lightweight polylines along the contours at each multiple of the contour interval from the
        /// start to the end elevation, at their elevation, in model space on the surface's layer.
        /// </summary>
        internal object[] ExtractContour(AeccSurfaceFilterType filter, double startElevation, double endElevation)
        {
            var made = new List<object>();
            for (double k = Math.Ceiling(startElevation / ContourInterval - 1e-9); k * ContourInterval <= endElevation + 1e-9; k++)
            {
                double level = k * ContourInterval;
                foreach (var contour in Contours(level))
                {
                    var line = filter == AeccSurfaceFilterType.aeccFilterParallelLines ? FilterParallelLines(contour) : contour;
                    bool closed = line.Count > 3 && line[0].GetDistanceTo(line[line.Count - 1]) < 1e-9;
                    if (closed) line.RemoveAt(line.Count - 1);
                    var pl = new Polyline();
                    foreach (var p in line) pl.AddVertexAt(pl.NumberOfVertices, p, 0, 0, 0);
                    pl.Closed = closed;
                    pl.Elevation = level;
                    Database.ModelSpace.AppendEntity(pl);
                    pl.Layer = Layer;
                    made.Add(pl);
                }
            }
            return made.ToArray();
        }
    }

    // ---- COM ----
    public abstract partial class Surface
    {
        object IAeccSurface.ExtractContour(AeccDisplayOrientation orientation, AeccSurfaceFilterType filter, double startElevation, double endElevation)
        {
            return ExtractContour(filter, startElevation, endElevation);
        }
    }

    public partial class TinVolumeSurface : AeccTinVolumeSurface { }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccSurface
    {
        object ExtractContour(AeccDisplayOrientation orientation, AeccSurfaceFilterType filter, double startElevation, double endElevation);
    }
    public partial interface IAeccTinVolumeSurface : IAeccSurface { }
    public partial interface AeccTinVolumeSurface : IAeccTinVolumeSurface, AeccSurface { }

    public partial interface IAeccTinVolumeCreationData
    {
        string Name { get; set; }
        string Description { get; set; }
        string Layer { get; set; }
        string BaseLayer { get; set; }
        /// <summary>The style's name, or the style.</summary>
        object Style { get; set; }
        AeccSurface BaseSurface { get; set; }
        AeccSurface ComparisonSurface { get; set; }
    }
    [ComImport, Guid("5B8C2F1E-7D34-4A6B-9E21-3C4D5E6F7A81"), CoClass(typeof(AeccTinVolumeCreationDataClass))]
    public partial interface AeccTinVolumeCreationData : IAeccTinVolumeCreationData { }
    public class AeccTinVolumeCreationDataClass : AeccTinVolumeCreationData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Layer { get; set; }
        public string BaseLayer { get; set; }
        public object Style { get; set; }
        public AeccSurface BaseSurface { get; set; }
        public AeccSurface ComparisonSurface { get; set; }
    }

    public partial interface IAeccSurfaces
    {
        AeccTinVolumeSurface AddTinVolumeSurface(AeccTinVolumeCreationData data);
    }
}

namespace Autodesk.AutoCAD.Interop
{
    partial class SurfacesCom
    {
        /// <summary>A new volume surface (comparison less base) in model space, on its layer (made if missing) and with an existing style.</summary>
        public AeccTinVolumeSurface AddTinVolumeSurface(AeccTinVolumeCreationData data)
        {
            if (items().Any(s => s.Name == data.Name)) throw new ArgumentException("A surface named " + data.Name + " exists");
            string style = data.Style as string ?? ((AeccSurfaceStyle)data.Style).Name;
            if (!db.Objects.OfType<Autodesk.Civil.DatabaseServices.SurfaceStyle>().Any(s => s.Name == style)) throw new ArgumentException("No surface style " + style);
            var baseSurface = (Autodesk.Civil.DatabaseServices.Surface)data.BaseSurface;
            var comparison = (Autodesk.Civil.DatabaseServices.Surface)data.ComparisonSurface;
            new LayersCollection(db).Add(data.Layer);
            var surface = new Autodesk.Civil.DatabaseServices.TinVolumeSurface
            {
                Name = data.Name, Description = data.Description ?? "", StyleName = style,
                BaseSurfaceId = baseSurface.ObjectId, ComparisonSurfaceId = comparison.ObjectId
            };
            surface.Build();
            db.ModelSpace.AppendEntity(surface);
            surface.Layer = data.Layer;
            return surface;
        }
    }
}
