// Stand-in for Civil 3D surfaces: a surface is its points and the triangles over them, and it
// interpolates elevations on its triangles. A TIN surface triangulates its points (Delaunay, by
// NetTopologySuite) and takes points from point files; the drawing file keeps its points and the
// triangles are rebuilt on load. Surface styles are named objects of the drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.Land;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Surface
    {
        internal readonly List<Point3d> points = new List<Point3d>();
        /// <summary>Triangles as three indices into the points, counter-clockwise.</summary>
        internal readonly List<int[]> triangles = new List<int[]>();
        internal abstract AeccSurfaceType SurfaceType { get; }

        /// <summary>The elevation at a point, on the plane of the triangle that holds it.</summary>
        public double FindElevationAtXY(double x, double y)
        {
            double z;
            if (!TryElevationAt(x, y, out z)) throw new PointNotOnEntityException("The point is not on the surface.");
            return z;
        }
        internal bool TryElevationAt(double x, double y, out double z)
        {
            foreach (var t in triangles)
            {
                Point3d a = points[t[0]], b = points[t[1]], c = points[t[2]];
                double d = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
                if (Math.Abs(d) < 1e-12) continue;
                double wa = ((b.Y - c.Y) * (x - c.X) + (c.X - b.X) * (y - c.Y)) / d;
                double wb = ((c.Y - a.Y) * (x - c.X) + (a.X - c.X) * (y - c.Y)) / d;
                double wc = 1 - wa - wb;
                const double eps = -1e-9;
                if (wa >= eps && wb >= eps && wc >= eps) { z = wa * a.Z + wb * b.Z + wc * c.Z; return true; }
            }
            z = 0;
            return false;
        }
        internal override IEnumerable<Point3d> ExtentPoints() { return points; }
    }

    [DxfName("TINSURFACE")]
    public partial class TinSurface : Surface
    {
        internal override AeccSurfaceType SurfaceType { get { return AeccSurfaceType.aeccTinSurface; } }

        /// <summary>Adds points and rebuilds the triangles.</summary>
        internal void AddPoints(IEnumerable<Point3d> added) { points.AddRange(added); Triangulate(); }

        /// <summary>The Delaunay triangles over the points; of points at one x,y the first counts.</summary>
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
                double cross = (b.X - a.X) * (c3.Y - a.Y) - (b.Y - a.Y) * (c3.X - a.X);
                if (Math.Abs(cross) < 1e-12) continue;
                if (cross < 0) { var s = t[1]; t[1] = t[2]; t[2] = s; }
                triangles.Add(t);
            }
        }

        /// <summary>Reads a point file: one point a line, columns in the order the format's name gives (PENZ, PNEZ, ...).</summary>
        internal int AddPointFile(string fileName, string fileFormat)
        {
            string order = fileFormat.Split(' ')[0].ToUpperInvariant();
            int e = order.IndexOf('E'), n = order.IndexOf('N'), z = order.IndexOf('Z');
            if (e < 0 || n < 0 || z < 0) throw new ArgumentException("Unknown point file format " + fileFormat);
            char[] separators = fileFormat.IndexOf("comma", StringComparison.OrdinalIgnoreCase) >= 0 ? new[] { ',' } : new[] { ' ', '\t' };
            var read = new List<Point3d>();
            var inv = CultureInfo.InvariantCulture;
            foreach (var line in File.ReadAllLines(fileName))
            {
                var cols = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                double x, y, h;
                if (cols.Length < order.Length) continue;
                if (double.TryParse(cols[e], NumberStyles.Float, inv, out x) && double.TryParse(cols[n], NumberStyles.Float, inv, out y) && double.TryParse(cols[z], NumberStyles.Float, inv, out h))
                    read.Add(new Point3d(x, y, h));
            }
            AddPoints(read);
            return read.Count;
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
        public override string Describe()
        {
            string range = points.Count == 0 ? "" : " elevations=" + DwgFields.Format(points.Min(p => p.Z)) + ".." + DwgFields.Format(points.Max(p => p.Z));
            return base.Describe() + " triangles=" + triangles.Count + range;
        }
    }

    [DxfName("SURFACESTYLE")]
    public partial class SurfaceStyle : Autodesk.AutoCAD.DatabaseServices.DBObject
    {
        public string Name { get; set; } = "";
        internal protected override void ReadFields(DwgFields f) { Name = f.GetString("name", ""); }
        internal protected override void WriteFields(DwgFields f) { f.Set("name", Name); }
    }

    // ---- COM ----
    public abstract partial class Surface : AeccSurface
    {
        AeccSurfaceType IAeccSurface.Type { get { return SurfaceType; } }
    }

    public partial class TinSurface : AeccTinSurface
    {
        AeccSurfacePointFiles IAeccTinSurface.PointFiles { get { return new PointFilesCom(this); } }
        class PointFilesCom : AeccSurfacePointFiles
        {
            readonly TinSurface owner;
            public PointFilesCom(TinSurface owner) { this.owner = owner; }
            /// <summary>Adds the file's points to the surface; the elevations are taken as they are.</summary>
            public object Add(string fileName, string fileFormat, bool useAdjustedElevation, bool expandCoordinateData, bool useFileNameAsDescription)
            {
                owner.AddPointFile(fileName, fileFormat);
                return fileName;
            }
        }
    }

    public partial class SurfaceStyle : AeccSurfaceStyle
    {
        string IAeccSurfaceStyle.Name { get { return Name; } }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccSurface : IAeccLandFeature { AeccSurfaceType Type { get; } }
    public partial interface AeccSurface : IAeccSurface { }
    public partial interface IAeccSurfacePointFiles
    {
        object Add(string fileName, string fileFormat, bool useAdjustedElevation, bool expandCoordinateData, bool useFileNameAsDescription);
    }
    public partial interface AeccSurfacePointFiles : IAeccSurfacePointFiles { }
    public partial interface IAeccTinSurface : IAeccSurface { AeccSurfacePointFiles PointFiles { get; } }
    public partial interface AeccTinSurface : IAeccTinSurface, AeccSurface { }

    public partial interface IAeccTinCreationData
    {
        string Name { get; set; }
        string Description { get; set; }
        string Layer { get; set; }
        string BaseLayer { get; set; }
        /// <summary>The style's name, or the style.</summary>
        object Style { get; set; }
    }
    public partial interface AeccTinCreationData : IAeccTinCreationData { }
    public class AeccTinCreationDataClass : AeccTinCreationData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Layer { get; set; }
        public string BaseLayer { get; set; }
        public object Style { get; set; }
    }

    public partial interface IAeccSurfaces : IEnumerable
    {
        int Count { get; }
        AeccSurface this[object index] { get; }
        AeccTinSurface AddTinSurface(AeccTinCreationData data);
        void Remove(object index);
    }
    public partial interface AeccSurfaces : IAeccSurfaces { }

    public partial interface IAeccSurfaceStyle { string Name { get; } }
    public partial interface AeccSurfaceStyle : IAeccSurfaceStyle { }
    public partial interface IAeccSurfaceStyles : IEnumerable { AeccSurfaceStyle Add(string name); }
    public partial interface AeccSurfaceStyles : IAeccSurfaceStyles { }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccSurfaces Surfaces { get; }
        AeccSurfaceStyles SurfaceStyles { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    /// <summary>The drawing's surfaces, by index or name.</summary>
    partial class SurfacesCom : ComCollection<Autodesk.Civil.DatabaseServices.Surface>, AeccSurfaces
    {
        readonly Database db;
        public SurfacesCom(Database db) : base(() => db.Objects.OfType<Autodesk.Civil.DatabaseServices.Surface>(), s => s.Name) { this.db = db; }
        public AeccSurface this[object index] { get { return Get(index); } }
        /// <summary>A new empty TIN surface in model space, on its layer (made if missing) and with an existing style.</summary>
        public AeccTinSurface AddTinSurface(AeccTinCreationData data)
        {
            if (items().Any(s => s.Name == data.Name)) throw new ArgumentException("A surface named " + data.Name + " exists");
            string style = data.Style as string ?? ((AeccSurfaceStyle)data.Style).Name;
            if (!db.Objects.OfType<Autodesk.Civil.DatabaseServices.SurfaceStyle>().Any(s => s.Name == style)) throw new ArgumentException("No surface style " + style);
            new LayersCollection(db).Add(data.Layer);
            var surface = new Autodesk.Civil.DatabaseServices.TinSurface { Name = data.Name, Description = data.Description ?? "", StyleName = style };
            db.ModelSpace.AppendEntity(surface);
            surface.Layer = data.Layer;
            return surface;
        }
        public void Remove(object index) { Get(index).Erase(); }
    }

    class SurfaceStylesCom : ComCollection<Autodesk.Civil.DatabaseServices.SurfaceStyle>, AeccSurfaceStyles
    {
        readonly Database db;
        public SurfaceStylesCom(Database db) : base(() => db.Objects.OfType<Autodesk.Civil.DatabaseServices.SurfaceStyle>(), s => s.Name) { this.db = db; }
        public AeccSurfaceStyle Add(string name)
        {
            var style = new Autodesk.Civil.DatabaseServices.SurfaceStyle { Name = name };
            db.AddObject(style);
            return style;
        }
    }

    public partial class AcadDocumentImpl
    {
        public AeccSurfaces Surfaces { get { return new SurfacesCom(Db); } }
        public AeccSurfaceStyles SurfaceStyles { get { return new SurfaceStylesCom(Db); } }
    }
}
