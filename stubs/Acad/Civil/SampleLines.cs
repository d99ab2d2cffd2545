// Stand-in for Civil 3D sample lines: an alignment owns its sample line groups, and a group owns its
// sample lines in order. A sample line crosses the alignment at a station, with a left and a right
// swath width, through its vertices (left end, the point on the alignment, right end).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices
{
    [DxfName("SAMPLELINEGROUP")]
    public partial class SampleLineGroup : Entity, AeccSampleLineGroup
    {
        internal readonly List<SampleLine> lines = new List<SampleLine>();
        public ObjectId AlignmentId { get; set; }
        /// <summary>The group's sample lines in their order (erased ones left out).</summary>
        internal IEnumerable<SampleLine> Lines { get { return lines.Where(l => !l.IsErased && !l.ObjectId.IsNull); } }
        internal Alignment Alignment { get { return AlignmentId.Resolve() as Alignment; } }
        internal void AddLine(SampleLine line) { line.GroupId = ObjectId; if (!lines.Contains(line)) lines.Add(line); }

        AeccSampleLines IAeccSampleLineGroup.SampleLines { get { return new SampleLinesCom(this); } }

        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); f.GetId("alignment", id => AlignmentId = id);
            LabelStyleName = f.GetString("labelstyle", ""); PlotStyleName = f.GetString("plotstyle", "");
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("alignment", AlignmentId);
            if (LabelStyleName != "") f.Set("labelstyle", LabelStyleName);
            if (PlotStyleName != "") f.Set("plotstyle", PlotStyleName);
        }
        public override string Describe() { return "name=" + Name + " alignment=" + (Alignment == null ? "" : Alignment.Name) + " lines=" + Lines.Count() + " layer=" + Layer; }
    }

    [DxfName("SAMPLELINE")]
    public partial class SampleLine : Entity, AeccSampleLine
    {
        readonly List<Point3d> vertices = new List<Point3d>();
        int indexInGroup = int.MaxValue;
        public ObjectId GroupId { get; internal set; }
        /// <summary>The raw station where the line crosses the alignment.</summary>
        public double Station { get; set; }
        public double LeftSwathWidth { get; set; }
        public double RightSwathWidth { get; set; }
        internal SampleLineGroup Group { get { return GroupId.Resolve() as SampleLineGroup; } }

        /// <summary>The vertices; a line given only by station and widths runs from the left end through the alignment to the right end.</summary>
        public IList<Point3d> Vertices
        {
            get
            {
                var group = Group;
                var alignment = group == null ? null : group.Alignment;
                if (vertices.Count == 0 && alignment != null && alignment.Elements.Count > 0)
                    foreach (var offset in new[] { -LeftSwathWidth, 0, RightSwathWidth })
                    {
                        double x = 0, y = 0;
                        alignment.PointLocation(Station, offset, ref x, ref y);
                        vertices.Add(new Point3d(x, y, 0));
                    }
                return vertices;
            }
        }

        double IAeccSampleLine.Station { get { return Station; } }

        public override Point3d StartPoint { get { return Vertices.Count == 0 ? Point3d.Origin : Vertices[0]; } set { } }
        public override Point3d EndPoint { get { return Vertices.Count == 0 ? Point3d.Origin : Vertices[Vertices.Count - 1]; } set { } }
        internal override IEnumerable<Curve2d> Pieces(bool extend)
        {
            var v = Vertices;
            for (int i = 0; i + 1 < v.Count; i++) yield return LinePiece(v[i], v[i + 1], false);
        }
        internal override IEnumerable<Point3d> ExtentPoints() { return Vertices; }

        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            Station = f.GetDouble("station");
            LeftSwathWidth = f.GetDouble("left");
            RightSwathWidth = f.GetDouble("right");
            vertices.Clear();
            vertices.AddRange(f.GetList("vertices").Select(DwgFields.ParsePoint));
            int index = f.GetInt("index", int.MaxValue);
            f.GetId("group", id =>
            {
                // a group keeps its lines in the order they were written (by index, else file order)
                var g = (SampleLineGroup)id.Resolve();
                indexInGroup = index;
                g.AddLine(this);
                var ordered = g.lines.OrderBy(l => l.indexInGroup).ToList();
                g.lines.Clear(); g.lines.AddRange(ordered);
            });
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.Set("group", GroupId);
            if (Group != null) f.Set("index", Group.Lines.ToList().IndexOf(this));
            f.Set("station", Station);
            f.Set("left", LeftSwathWidth);
            f.Set("right", RightSwathWidth);
            f.SetList("vertices", Vertices.Select(DwgFields.Format));
        }
        public override string Describe() { return "name=" + Name + " station=" + Station.ToString("0.###", CultureInfo.InvariantCulture) + " left=" + DwgFields.Format(LeftSwathWidth) + " right=" + DwgFields.Format(RightSwathWidth) + " layer=" + Layer; }
    }

    partial class SampleLinesCom : AeccSampleLines
    {
        readonly SampleLineGroup group;
        public SampleLinesCom(SampleLineGroup group) { this.group = group; }
        public int Count { get { return group.Lines.Count(); } }
        public AeccSampleLine Item(object index)
        {
            if (index is string) return group.Lines.First(l => l.Name == (string)index);
            return group.Lines.ElementAt(Convert.ToInt32(index));
        }
        public IEnumerator GetEnumerator() { return group.Lines.ToList().GetEnumerator(); }
    }

    partial class SampleLineGroupsCom : AeccSampleLineGroups
    {
        readonly Alignment alignment;
        public SampleLineGroupsCom(Alignment alignment) { this.alignment = alignment; }
        IEnumerable<SampleLineGroup> Items { get { return alignment.SampleLineGroups; } }
        public int Count { get { return Items.Count(); } }
        public AeccSampleLineGroup Item(object index)
        {
            if (index is string) return Items.First(g => g.Name == (string)index);
            return Items.ElementAt(Convert.ToInt32(index));
        }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    public partial class Alignment
    {
        /// <summary>The alignment's sample line groups, in drawing order.</summary>
        internal IEnumerable<SampleLineGroup> SampleLineGroups
        {
            get { return Database == null ? Enumerable.Empty<SampleLineGroup>() : Database.Objects.OfType<SampleLineGroup>().Where(g => g.AlignmentId == ObjectId); }
        }
        AeccSampleLineGroups IAeccAlignment.SampleLineGroups { get { return new SampleLineGroupsCom(this); } }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccSampleLine : IAeccLandFeature { double Station { get; } }
    public partial interface AeccSampleLine : IAeccSampleLine { }
    public partial interface IAeccSampleLines : IEnumerable { int Count { get; } AeccSampleLine Item(object index); }
    public partial interface AeccSampleLines : IAeccSampleLines { }
    public partial interface IAeccSampleLineGroup : IAeccLandFeature { AeccSampleLines SampleLines { get; } }
    public partial interface AeccSampleLineGroup : IAeccSampleLineGroup { }
    public partial interface IAeccSampleLineGroups : IEnumerable { int Count { get; } AeccSampleLineGroup Item(object index); }
    public partial interface AeccSampleLineGroups : IAeccSampleLineGroups { }
    public partial interface IAeccAlignment { AeccSampleLineGroups SampleLineGroups { get; } }
}
