// Stand-in for a corridor baseline's regions: each region runs between two stations with one
// assembly, applied at stations along it. An applied assembly holds its applied subassemblies, each
// with its origin and its calculated points as station, offset and elevation to the baseline.
// In the drawing file (keys of the CORRIDOR line):
//   b{i}.regions     regions of baseline i separated by ';', each "start,end,assembly" (a handle)
//   b{i}.r{k}.applied the applied assemblies of region k separated by ';', each
//                    "station@SUB|SUB|..." where SUB is "subassembly:offset,elevation:offset,elevation/..."
//                    (the subassembly's handle, its origin, then its calculated points)
// ASSEMBLY and SUBASSEMBLY lines hold the definitions by name.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    [DxfName("ASSEMBLY")]
    public partial class Assembly : Entity { }

    [DxfName("SUBASSEMBLY")]
    public partial class Subassembly : Entity { }

    public partial class Corridor
    {
        void ReadRegions(DwgFields f, Baseline b, string key)
        {
            b.regions.Clear();
            var regions = f.GetList(key + "regions");
            for (int k = 0; k < regions.Count; k++)
            {
                var p = regions[k].Split(',');
                var region = new BaselineRegion { StartStation = ParseDouble(p[0]), EndStation = ParseDouble(p[1]) };
                Fixup(f, p[2], id => region.AssemblyId = id);
                foreach (var a in f.GetList(key + "r" + k + ".applied"))
                {
                    int at = a.IndexOf('@');
                    var applied = new AppliedAssembly { Station = ParseDouble(a.Substring(0, at)) };
                    foreach (var s in a.Substring(at + 1).Split('|'))
                    {
                        var parts = s.Split(':');
                        var origin = DwgFields.ParsePoint(parts[1]);
                        var sub = new AppliedSubassembly { OriginStationOffsetElevationToBaseline = new Point3d(applied.Station, origin.X, origin.Y) };
                        Fixup(f, parts[0], id => sub.SubassemblyId = id);
                        if (parts.Length > 2)
                            foreach (var pt in parts[2].Split('/'))
                            {
                                var oe = DwgFields.ParsePoint(pt);
                                sub.points.Add(new CalculatedPoint { StationOffsetElevationToBaseline = new Point3d(applied.Station, oe.X, oe.Y) });
                            }
                        applied.subassemblies.Add(sub);
                    }
                    region.appliedAssemblies.Add(applied);
                }
                b.regions.Add(region);
            }
        }

        void WriteRegions(DwgFields f, Baseline b, string key)
        {
            if (b.regions.Count == 0) return;
            f.SetList(key + "regions", b.regions.Select(r => DwgFields.Format(r.StartStation) + "," + DwgFields.Format(r.EndStation) + "," + r.AssemblyId.Handle));
            for (int k = 0; k < b.regions.Count; k++)
                f.SetList(key + "r" + k + ".applied", b.regions[k].appliedAssemblies.Select(a => DwgFields.Format(a.Station) + "@" + string.Join("|", a.subassemblies.Select(s =>
                    s.SubassemblyId.Handle + ":" + OffsetElevation(s.OriginStationOffsetElevationToBaseline)
                    + (s.points.Count > 0 ? ":" + string.Join("/", s.points.Select(p => OffsetElevation(p.StationOffsetElevationToBaseline))) : "")))));
        }

        static string OffsetElevation(Point3d p) { return DwgFields.Format(p.Y) + "," + DwgFields.Format(p.Z); }
        static double ParseDouble(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }
        static void Fixup(DwgFields f, string handle, System.Action<ObjectId> set)
        {
            var db = f.Database;
            f.Fixups.Add(() => set(db.GetObjectId(false, Handle.Parse(handle), 0)));
        }
    }

    public partial class Baseline
    {
        internal readonly List<BaselineRegion> regions = new List<BaselineRegion>();
        public BaselineRegionCollection BaselineRegions { get { return new BaselineRegionCollection(regions); } }
        /// <summary>The baseline runs along its whole alignment.</summary>
        public double StartStation { get { var a = Alignment; return a == null ? 0 : a.StartingStation; } }
        public double EndStation { get { var a = Alignment; return a == null ? 0 : a.EndingStation; } }
    }

    public class BaselineRegion
    {
        internal readonly List<AppliedAssembly> appliedAssemblies = new List<AppliedAssembly>();
        public double StartStation { get; internal set; }
        public double EndStation { get; internal set; }
        public ObjectId AssemblyId { get; internal set; }
        public AppliedAssemblyCollection AppliedAssemblies { get { return new AppliedAssemblyCollection(appliedAssemblies); } }
    }

    public class AppliedAssembly
    {
        /// <summary>
        /// The station is an internal field here, so code outside this assembly cannot read it,
        /// unlike Civil 3D, where AppliedAssembly exposes its station as a public read-only
        /// property.
        /// </summary>
        internal double Station;
        internal readonly List<AppliedSubassembly> subassemblies = new List<AppliedSubassembly>();
        public AppliedSubassemblyCollection GetAppliedSubassemblies() { return new AppliedSubassemblyCollection(subassemblies); }
    }

    public class AppliedSubassembly
    {
        internal readonly List<CalculatedPoint> points = new List<CalculatedPoint>();
        public ObjectId SubassemblyId { get; internal set; }
        public Point3d OriginStationOffsetElevationToBaseline { get; internal set; }
        public CalculatedPointCollection Points { get { return new CalculatedPointCollection(points); } }
    }

    public class CalculatedPoint
    {
        public Point3d StationOffsetElevationToBaseline { get; internal set; }
    }

    public class BaselineRegionCollection : CivilObjectCollection<BaselineRegion>
    {
        internal BaselineRegionCollection(List<BaselineRegion> items) : base(items) { }
    }

    public class AppliedAssemblyCollection : CivilObjectCollection<AppliedAssembly>
    {
        internal AppliedAssemblyCollection(List<AppliedAssembly> items) : base(items) { }
    }

    public class AppliedSubassemblyCollection : CivilObjectCollection<AppliedSubassembly>
    {
        internal AppliedSubassemblyCollection(List<AppliedSubassembly> items) : base(items) { }
    }

    public class CalculatedPointCollection : CivilObjectCollection<CalculatedPoint>
    {
        internal CalculatedPointCollection(List<CalculatedPoint> items) : base(items) { }
    }
}
