// Stand-in: making sample lines through Civil's COM API. An alignment's sample line groups add a
// group (name, layer, plot style, sample line style, label style); a group's sample lines add a line
// at a station with its swath widths, named by the name given or by the settings' name template, and
// sort by station. The styles are named objects of the drawing.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>A named style of the drawing; the kinds differ only in their type name in the file.</summary>
    public abstract class NamedCivilStyle : Autodesk.AutoCAD.DatabaseServices.DBObject, AeccSampleLineStyle, AeccLabelStyle, AeccGroupPlotStyle
    {
        public string Name { get; set; } = "";
        internal protected override void ReadFields(DwgFields f) { Name = f.GetString("name", ""); }
        internal protected override void WriteFields(DwgFields f) { f.Set("name", Name); }
        public override string Describe() { return "name=" + Name; }
    }
    [DxfName("SAMPLELINESTYLE")] public class SampleLineStyle : NamedCivilStyle { }
    [DxfName("SAMPLELINELABELSTYLE")] public class SampleLineLabelStyle : NamedCivilStyle { }
    [DxfName("GROUPPLOTSTYLE")] public class GroupPlotStyle : NamedCivilStyle { }

    public partial class SampleLineGroup
    {
        public string LabelStyleName { get; set; } = "";
        public string PlotStyleName { get; set; } = "";

        AeccLabelStyle IAeccSampleLineGroup.DefaultSampleLineLabelStyle { set { LabelStyleName = ((NamedCivilStyle)value).Name; } }

        /// <summary>A line's name: the name given, where the settings' template's next counter is the first number no line of the group has in it.</summary>
        internal string LineName(string template)
        {
            const string counter = "<[Next Counter(CP)]>";
            if (!template.Contains(counter)) return template;
            var names = Lines.Select(l => l.Name).ToList();
            int n = names.Count + 1;
            while (names.Contains(template.Replace(counter, n.ToString(CultureInfo.InvariantCulture)))) n++;
            return template.Replace(counter, n.ToString(CultureInfo.InvariantCulture));
        }
    }

    partial class SampleLinesCom
    {
        /// <summary>A line across the alignment at a raw station, on the group's layer; its name must be new in the group.</summary>
        public AeccSampleLine AddByStation(string name, double station, double leftSwathWidth, double rightSwathWidth)
        {
            var alignment = group.Alignment;
            if (alignment == null || station < alignment.StartingStation - 1e-8 || station > alignment.EndingStation + 1e-8)
                throw new System.Runtime.InteropServices.COMException("The station is not on the alignment.");
            string lineName = group.LineName(name);
            if (group.Lines.Any(l => l.Name == lineName))
                throw new System.Runtime.InteropServices.COMException("A sample line named " + lineName + " exists in the group.");
            var line = new SampleLine { Name = lineName, Station = station, LeftSwathWidth = leftSwathWidth, RightSwathWidth = rightSwathWidth };
            group.Database.ModelSpace.AppendEntity(line);
            line.Layer = group.Layer;
            group.AddLine(line);
            return line;
        }
        /// <summary>Orders the group's lines by station.</summary>
        public void Sort()
        {
            var sorted = group.lines.OrderBy(l => l.Station).ToList();
            group.lines.Clear();
            group.lines.AddRange(sorted);
        }
    }

    partial class SampleLineGroupsCom
    {
        /// <summary>A new group of the alignment on the layer (made if missing), with the styles; its name must be new on the alignment.</summary>
        public AeccSampleLineGroup Add(string name, object layer, AeccGroupPlotStyle groupPlotStyle, AeccSampleLineStyle sampleLineStyle, AeccLabelStyle labelStyle)
        {
            if (Items.Any(g => g.Name == name))
                throw new System.Runtime.InteropServices.COMException("A sample line group named " + name + " exists.");
            var db = alignment.Database;
            string layerName = (string)layer;
            new LayersCollection(db).Add(layerName);
            var group = new SampleLineGroup
            {
                Name = name, AlignmentId = alignment.ObjectId, StyleName = ((NamedCivilStyle)sampleLineStyle).Name,
                LabelStyleName = ((NamedCivilStyle)labelStyle).Name, PlotStyleName = ((NamedCivilStyle)groupPlotStyle).Name
            };
            db.ModelSpace.AppendEntity(group);
            group.Layer = layerName;
            return group;
        }
    }

    /// <summary>The drawing's styles of one kind, by index or name.</summary>
    class CivilStylesCom<T> : ComCollection<T>, AeccSampleLineStyles, AeccLabelStyles, AeccGroupPlotStyles where T : NamedCivilStyle
    {
        public CivilStylesCom(Database db) : base(() => db.Objects.OfType<T>(), s => s.Name) { }
        AeccSampleLineStyle IAeccSampleLineStyles.this[object index] { get { return Get(index); } }
        AeccLabelStyle IAeccLabelStyles.this[object index] { get { return Get(index); } }
        AeccGroupPlotStyle IAeccGroupPlotStyles.this[object index] { get { return Get(index); } }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccSampleLineStyle { string Name { get; } }
    public partial interface AeccSampleLineStyle : IAeccSampleLineStyle { }
    public partial interface IAeccSampleLineStyles : IEnumerable { AeccSampleLineStyle this[object index] { get; } }
    public partial interface AeccSampleLineStyles : IAeccSampleLineStyles { }
    public partial interface IAeccLabelStyle { string Name { get; } }
    public partial interface AeccLabelStyle : IAeccLabelStyle { }
    public partial interface IAeccLabelStyles : IEnumerable { AeccLabelStyle this[object index] { get; } }
    public partial interface AeccLabelStyles : IAeccLabelStyles { }
    public partial interface IAeccGroupPlotStyle { string Name { get; } }
    public partial interface AeccGroupPlotStyle : IAeccGroupPlotStyle { }
    public partial interface IAeccGroupPlotStyles : IEnumerable { AeccGroupPlotStyle this[object index] { get; } }
    public partial interface AeccGroupPlotStyles : IAeccGroupPlotStyles { }

    public partial interface IAeccSampleLines { AeccSampleLine AddByStation(string name, double station, double leftSwathWidth, double rightSwathWidth); void Sort(); }
    public partial interface IAeccSampleLineGroup { AeccLabelStyle DefaultSampleLineLabelStyle { set; } }
    public partial interface IAeccSampleLineGroups
    {
        AeccSampleLineGroup Add(string name, object layer, AeccGroupPlotStyle groupPlotStyle, AeccSampleLineStyle sampleLineStyle, AeccLabelStyle labelStyle);
    }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccSampleLineStyles SampleLineStyles { get; }
        AeccLabelStyles SampleLineLabelStyles { get; }
        AeccGroupPlotStyles GroupPlotStyles { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocumentImpl
    {
        public AeccSampleLineStyles SampleLineStyles { get { return new Autodesk.Civil.DatabaseServices.CivilStylesCom<Autodesk.Civil.DatabaseServices.SampleLineStyle>(Db); } }
        public AeccLabelStyles SampleLineLabelStyles { get { return new Autodesk.Civil.DatabaseServices.CivilStylesCom<Autodesk.Civil.DatabaseServices.SampleLineLabelStyle>(Db); } }
        public AeccGroupPlotStyles GroupPlotStyles { get { return new Autodesk.Civil.DatabaseServices.CivilStylesCom<Autodesk.Civil.DatabaseServices.GroupPlotStyle>(Db); } }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    // Curve groups with spirals, whose arcs get sample lines at their midpoints.
    public partial interface IAeccAlignmentSCGroup : IAeccAlignmentCurve { AeccAlignmentArc ArcOut { get; } }
    public partial interface AeccAlignmentSCGroup : IAeccAlignmentSCGroup, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentCSGroup : IAeccAlignmentCurve { AeccAlignmentArc ArcIn { get; } }
    public partial interface AeccAlignmentCSGroup : IAeccAlignmentCSGroup, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentSSCGroup : IAeccAlignmentCurve { AeccAlignmentArc Arc { get; } }
    public partial interface AeccAlignmentSSCGroup : IAeccAlignmentSSCGroup, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentCSSGroup : IAeccAlignmentCurve { AeccAlignmentArc Arc { get; } }
    public partial interface AeccAlignmentCSSGroup : IAeccAlignmentCSSGroup, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentSCSCSGroup : IAeccAlignmentCurve { AeccAlignmentArc Arc1 { get; } AeccAlignmentArc Arc2 { get; } }
    public partial interface AeccAlignmentSCSCSGroup : IAeccAlignmentSCSCSGroup, AeccAlignmentCurve { }
    public partial interface IAeccAlignmentSCSSCSGroup : IAeccAlignmentCurve { AeccAlignmentArc Arc1 { get; } AeccAlignmentArc Arc2 { get; } }
    public partial interface AeccAlignmentSCSSCSGroup : IAeccAlignmentSCSSCSGroup, AeccAlignmentCurve { }
}
