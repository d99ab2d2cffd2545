// Stand-in for Civil 3D corridors: data read from the drawing file. A corridor holds its baselines;
// a baseline runs along an alignment (and a profile) and carries its feature lines, each with a code
// and its points. The .NET objects answer Civil's COM roadway interfaces themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.UiRoadway;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>
    /// A corridor. In the drawing file each baseline i has the keys <c>b{i}.alignment</c> and
    /// <c>b{i}.profile</c> (handles) and <c>b{i}.featurelines</c>: feature lines separated by ';',
    /// each <c>CODE:x,y,z/x,y,z/...</c>; a point written with a trailing '!' is a break (no segment
    /// from it to the next point).
    /// </summary>
    public partial class Corridor : AeccCorridor
    {
        internal readonly List<Baseline> baselines = new List<Baseline>();
        public BaselineCollection Baselines { get { return new BaselineCollection(baselines); } }
        /// <summary>The feature line codes of every baseline, in the order they first appear.</summary>
        internal string[] CodeNames { get { return baselines.SelectMany(b => b.featureLines).Select(f => f.CodeName).Distinct().ToArray(); } }

        internal override IEnumerable<Point3d> ExtentPoints() { return baselines.SelectMany(b => b.featureLines).SelectMany(f => f.points).Select(p => p.XYZ); }

        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            surfaceNames = f.GetList("surfaces");
            baselines.Clear();
            for (int i = 0; f.Has("b" + i + ".alignment") || f.Has("b" + i + ".featurelines"); i++)
            {
                var b = new Baseline { Corridor = this };
                baselines.Add(b);
                string key = "b" + i + ".";
                f.GetId(key + "alignment", id => b.AlignmentId = id);
                f.GetId(key + "profile", id => b.ProfileId = id);
                foreach (var fl in f.GetList(key + "featurelines"))
                {
                    int colon = fl.IndexOf(':');
                    var line = new CorridorFeatureLine { Baseline = b, CodeName = fl.Substring(0, colon) };
                    foreach (var p in fl.Substring(colon + 1).Split('/'))
                    {
                        bool isBreak = p.EndsWith("!");
                        line.points.Add(new FeatureLinePoint { Line = line, XYZ = DwgFields.ParsePoint(p.TrimEnd('!')), IsBreak = isBreak });
                    }
                    b.featureLines.Add(line);
                }
                ReadOffsetBaselines(f, b, key);
                ReadRegions(f, b, key);
            }
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            if (surfaceNames.Count > 0) f.SetList("surfaces", surfaceNames);
            for (int i = 0; i < baselines.Count; i++)
            {
                var b = baselines[i];
                f.Set("b" + i + ".alignment", b.AlignmentId);
                f.Set("b" + i + ".profile", b.ProfileId);
                f.SetList("b" + i + ".featurelines", b.featureLines.Select(l => l.CodeName + ":" + string.Join("/", l.points.Select(p => DwgFields.Format(p.XYZ) + (p.IsBreak ? "!" : "")))));
                WriteOffsetBaselines(f, b, "b" + i + ".");
                WriteRegions(f, b, "b" + i + ".");
            }
        }
        public override string Describe()
        {
            return "name=" + Name + " layer=" + Layer + " baselines=" + baselines.Count + " codes=" + string.Join(",", CodeNames);
        }

        AeccBaselines IAeccCorridor.Baselines { get { return new BaselinesCom(baselines); } }
        AeccFeatureLineCodeInfos IAeccCorridor.FeatureLineCodeInfos { get { return new FeatureLineCodeInfosCom(CodeNames); } }
    }

    public class BaselineCollection : CivilObjectCollection<Baseline>
    {
        internal BaselineCollection(List<Baseline> items) : base(items) { }
    }

    /// <summary>A baseline of a corridor: its alignment and profile, and the feature lines along it.</summary>
    public partial class Baseline : AeccBaseline
    {
        internal Corridor Corridor;
        internal readonly List<CorridorFeatureLine> featureLines = new List<CorridorFeatureLine>();
        public ObjectId AlignmentId { get; internal set; }
        public ObjectId ProfileId { get; internal set; }
        internal Alignment Alignment { get { return AlignmentId.Resolve() as Alignment; } }

        AeccAlignment IAeccBaseline.Alignment { get { return Alignment; } }
        AeccBaselineFeatureLines IAeccBaseline.MainBaselineFeatureLines { get { return new BaselineFeatureLinesCom(featureLines); } }
    }

    /// <summary>One feature line of a baseline: its code and its points in order along the baseline.</summary>
    public partial class CorridorFeatureLine : AeccFeatureLine
    {
        internal Baseline Baseline;
        internal readonly List<FeatureLinePoint> points = new List<FeatureLinePoint>();
        public string CodeName { get; internal set; }

        AeccFeatureLinePoints IAeccFeatureLine.FeatureLinePoints { get { return new FeatureLinePointsCom(points); } }
    }

    /// <summary>A point of a feature line; its station is measured on the baseline's alignment.</summary>
    public partial class FeatureLinePoint : AeccFeatureLinePoint
    {
        internal CorridorFeatureLine Line;
        public Point3d XYZ { get; internal set; }
        public bool IsBreak { get; internal set; }
        public double Station
        {
            get
            {
                double station, offset;
                var a = Line.Baseline.Alignment;
                // Civil 3D gives each point the station of its corridor section. This stub instead
                // projects the point's plan position onto the baseline's alignment, and gives 0
                // when there is no alignment or the projection fails.
                if (a == null || !a.TryStationOffset(new Point2d(XYZ.X, XYZ.Y), out station, out offset)) return 0;
                // The station of the point's section: the points of one section give one value.
                return Math.Round(station, 6);
            }
        }

        double IAeccFeatureLinePoint.Station { get { return Station; } }
        object IAeccFeatureLinePoint.XYZ { get { return new[] { XYZ.X, XYZ.Y, XYZ.Z }; } }
        bool IAeccFeatureLinePoint.IsBreak { get { return IsBreak; } }
    }

    // ---- COM views over the corridor's data ----

    class BaselinesCom : AeccBaselines
    {
        readonly List<Baseline> items;
        public BaselinesCom(List<Baseline> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public AeccBaseline Item(object index) { return items[Convert.ToInt32(index)]; }
        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }
    }

    class BaselineFeatureLinesCom : AeccBaselineFeatureLines, AeccFeatureLinesCol
    {
        readonly List<CorridorFeatureLine> lines;
        public BaselineFeatureLinesCom(List<CorridorFeatureLine> lines) { this.lines = lines; }
        public AeccFeatureLinesCol FeatureLinesCol { get { return this; } }
        /// <summary>One group of feature lines per code.</summary>
        public IEnumerator GetEnumerator()
        {
            return lines.Select(l => l.CodeName).Distinct().Select(c => (object)new FeatureLinesCom(c, lines.Where(l => l.CodeName == c).ToList())).ToList().GetEnumerator();
        }
    }

    class FeatureLinesCom : AeccFeatureLines, AeccFeatureLineCodeInfo
    {
        readonly List<CorridorFeatureLine> lines;
        public FeatureLinesCom(string code, List<CorridorFeatureLine> lines) { CodeName = code; this.lines = lines; }
        public string CodeName { get; private set; }
        public AeccFeatureLineCodeInfo FeatureLineCodeInfo { get { return this; } }
        public IEnumerator GetEnumerator() { return lines.ToList().GetEnumerator(); }
    }

    class FeatureLinePointsCom : AeccFeatureLinePoints
    {
        readonly List<FeatureLinePoint> points;
        public FeatureLinePointsCom(List<FeatureLinePoint> points) { this.points = points; }
        public int Count { get { return points.Count; } }
        public AeccFeatureLinePoint Item(object index) { return points[Convert.ToInt32(index)]; }
        public IEnumerator GetEnumerator() { return points.ToList().GetEnumerator(); }
    }

    class FeatureLineCodeInfosCom : AeccFeatureLineCodeInfos
    {
        readonly string[] codes;
        public FeatureLineCodeInfosCom(string[] codes) { this.codes = codes; }
        public string[] CodeNames { get { return (string[])codes.Clone(); } }
        public IEnumerator GetEnumerator() { return codes.Select(c => (object)new FeatureLinesCom(c, new List<CorridorFeatureLine>())).ToList().GetEnumerator(); }
    }

    class CorridorsCom : AeccCorridors
    {
        readonly Func<IEnumerable<Corridor>> items;
        public CorridorsCom(Func<IEnumerable<Corridor>> items) { this.items = items; }
        public int Count { get { return items().Count(); } }
        public AeccCorridor Item(object index) { return index is string ? items().First(c => c.Name == (string)index) : items().ElementAt(Convert.ToInt32(index)); }
        public IEnumerator GetEnumerator() { return items().ToList().GetEnumerator(); }
    }
}

namespace Autodesk.AECC.Interop.Roadway
{
    public partial interface IAeccCorridor : IAeccLandFeature { AeccBaselines Baselines { get; } AeccFeatureLineCodeInfos FeatureLineCodeInfos { get; } }
    public partial interface AeccCorridor : IAeccCorridor { }
    public partial interface IAeccCorridors : IEnumerable { int Count { get; } AeccCorridor Item(object index); }
    public partial interface AeccCorridors : IAeccCorridors { }
    public partial interface IAeccBaseline { AeccAlignment Alignment { get; } AeccBaselineFeatureLines MainBaselineFeatureLines { get; } }
    public partial interface AeccBaseline : IAeccBaseline { }
    public partial interface IAeccBaselines : IEnumerable { int Count { get; } AeccBaseline Item(object index); }
    public partial interface AeccBaselines : IAeccBaselines { }
    public partial interface IAeccBaselineFeatureLines { AeccFeatureLinesCol FeatureLinesCol { get; } }
    public partial interface AeccBaselineFeatureLines : IAeccBaselineFeatureLines { }
    public partial interface IAeccFeatureLinesCol : IEnumerable { }
    public partial interface AeccFeatureLinesCol : IAeccFeatureLinesCol { }
    public partial interface IAeccFeatureLines : IEnumerable { AeccFeatureLineCodeInfo FeatureLineCodeInfo { get; } }
    public partial interface AeccFeatureLines : IAeccFeatureLines { }
    public partial interface IAeccFeatureLineCodeInfo { string CodeName { get; } }
    public partial interface AeccFeatureLineCodeInfo : IAeccFeatureLineCodeInfo { }
    public partial interface IAeccFeatureLineCodeInfos : IEnumerable { string[] CodeNames { get; } }
    public partial interface AeccFeatureLineCodeInfos : IAeccFeatureLineCodeInfos { }
    public partial interface IAeccFeatureLine { AeccFeatureLinePoints FeatureLinePoints { get; } }
    public partial interface AeccFeatureLine : IAeccFeatureLine { }
    public partial interface IAeccFeatureLinePoints : IEnumerable { int Count { get; } AeccFeatureLinePoint Item(object index); }
    public partial interface AeccFeatureLinePoints : IAeccFeatureLinePoints { }
    public partial interface IAeccFeatureLinePoint { double Station { get; } object XYZ { get; } bool IsBreak { get; } }
    public partial interface AeccFeatureLinePoint : IAeccFeatureLinePoint { }
}

namespace Autodesk.AECC.Interop.UiRoadway
{
    public partial interface IAeccRoadwayDocument { AeccCorridors Corridors { get; } }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocumentImpl
    {
        public AeccCorridors Corridors { get { return new Autodesk.Civil.DatabaseServices.CorridorsCom(() => Db.Objects.OfType<Autodesk.Civil.DatabaseServices.Corridor>()); } }
    }
}
