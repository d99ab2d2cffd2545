// Stand-in for a Civil 3D TIN surface, as far as the intersection labels use one: its points, the
// Delaunay triangles over them (NetTopologySuite) and the elevation on the triangle that holds a
// point. In the drawing file: TINSURFACE handle name=... points=x,y,z;...
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Surface
    {
        internal readonly List<Point3d> points = new List<Point3d>();
        /// <summary>Triangles as three indices into the points.</summary>
        internal readonly List<int[]> triangles = new List<int[]>();

        /// <summary>The elevation at x,y on the plane of the triangle that holds the point.</summary>
        public double FindElevationAtXY(double x, double y)
        {
            foreach (var t in triangles)
            {
                Point3d a = points[t[0]], b = points[t[1]], c = points[t[2]];
                double d = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
                double wa = ((b.Y - c.Y) * (x - c.X) + (c.X - b.X) * (y - c.Y)) / d;
                double wb = ((c.Y - a.Y) * (x - c.X) + (a.X - c.X) * (y - c.Y)) / d;
                double wc = 1 - wa - wb;
                if (wa >= -1e-9 && wb >= -1e-9 && wc >= -1e-9) return wa * a.Z + wb * b.Z + wc * c.Z;
            }
            throw new PointNotOnEntityException("The point is not on the surface.");
        }
        internal override IEnumerable<Point3d> ExtentPoints() { return points; }
    }

    [DxfName("TINSURFACE")]
    public partial class TinSurface : Surface
    {
        /// <summary>The Delaunay triangles over the points (of points at one x,y the first counts).</summary>
        internal void Triangulate()
        {
            triangles.Clear();
            var index = new Dictionary<Tuple<double, double>, int>();
            for (int i = 0; i < points.Count; i++)
            {
                var key = Tuple.Create(points[i].X, points[i].Y);
                if (!index.ContainsKey(key)) index[key] = i;
            }
            if (index.Count < 3) return;
            var builder = new DelaunayTriangulationBuilder();
            builder.SetSites(index.Keys.Select(k => new Coordinate(k.Item1, k.Item2)).ToList());
            foreach (var tri in builder.GetSubdivision().GetTriangleCoordinates(false))
            {
                var t = tri.Take(3).Select(c => index[Tuple.Create(c.X, c.Y)]).ToArray();
                Point3d a = points[t[0]], b = points[t[1]], c3 = points[t[2]];
                if (Math.Abs((b.X - a.X) * (c3.Y - a.Y) - (b.Y - a.Y) * (c3.X - a.X)) > 1e-12) triangles.Add(t);
            }
        }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            points.AddRange(f.GetList("points").Select(DwgFields.ParsePoint));
            Triangulate();
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.SetList("points", points.Select(DwgFields.Format));
        }
        public override string Describe() { return base.Describe() + " triangles=" + triangles.Count; }
    }
}
