// Stand-in: the feature lines of a baseline's offset baselines. In the drawing file the offset
// baseline j of baseline i is the key b{i}.offset{j}: its feature lines in the syntax of
// b{i}.featurelines. Their points' stations are measured on the main baseline's alignment.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AECC.Interop.Roadway;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Corridor
    {
        void ReadOffsetBaselines(DwgFields f, Baseline b, string key)
        {
            b.offsetFeatureLines.Clear();
            for (int j = 0; f.Has(key + "offset" + j); j++)
            {
                var lines = new List<CorridorFeatureLine>();
                foreach (var fl in f.GetList(key + "offset" + j))
                {
                    int colon = fl.IndexOf(':');
                    var line = new CorridorFeatureLine { Baseline = b, CodeName = fl.Substring(0, colon) };
                    foreach (var p in fl.Substring(colon + 1).Split('/'))
                        line.points.Add(new FeatureLinePoint { Line = line, XYZ = DwgFields.ParsePoint(p.TrimEnd('!')), IsBreak = p.EndsWith("!") });
                    lines.Add(line);
                }
                b.offsetFeatureLines.Add(lines);
            }
        }
        void WriteOffsetBaselines(DwgFields f, Baseline b, string key)
        {
            for (int j = 0; j < b.offsetFeatureLines.Count; j++)
                f.SetList(key + "offset" + j, b.offsetFeatureLines[j].Select(l => l.CodeName + ":" + string.Join("/", l.points.Select(p => DwgFields.Format(p.XYZ) + (p.IsBreak ? "!" : "")))));
        }
    }

    public partial class Baseline
    {
        /// <summary>The feature lines of each offset baseline.</summary>
        internal readonly List<List<CorridorFeatureLine>> offsetFeatureLines = new List<List<CorridorFeatureLine>>();
        AeccBaselineFeatureLinesCol IAeccBaseline.OffsetBaselineFeatureLinesCol { get { return new OffsetBaselineFeatureLinesCom(offsetFeatureLines); } }
    }

    public partial class CorridorFeatureLine
    {
        string IAeccFeatureLine.CodeName { get { return CodeName; } }
    }

    class OffsetBaselineFeatureLinesCom : AeccBaselineFeatureLinesCol
    {
        readonly List<List<CorridorFeatureLine>> items;
        public OffsetBaselineFeatureLinesCom(List<List<CorridorFeatureLine>> items) { this.items = items; }
        public IEnumerator GetEnumerator() { return items.Select(l => (object)new BaselineFeatureLinesCom(l)).ToList().GetEnumerator(); }
    }
}

namespace Autodesk.AECC.Interop.Roadway
{
    public partial interface IAeccBaseline { AeccBaselineFeatureLinesCol OffsetBaselineFeatureLinesCol { get; } }
    public partial interface IAeccBaselineFeatureLinesCol : IEnumerable { }
    public partial interface AeccBaselineFeatureLinesCol : IAeccBaselineFeatureLinesCol { }
    public partial interface IAeccFeatureLine { string CodeName { get; } }
}
