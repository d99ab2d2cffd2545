// Stand-in for Civil 3D's superelevation critical stations of an alignment: the cross slopes of
// the outside lanes and shoulders at each station, read from the drawing file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>One critical station: its raw station and the slopes (fractions) of the segments it defines.</summary>
    public class SuperelevationCriticalStation
    {
        internal readonly Dictionary<SuperelevationCrossSegmentType, double> slopes = new Dictionary<SuperelevationCrossSegmentType, double>();
        public double Station { get; internal set; }
        /// <summary>The cross slope of a segment; a segment the station does not define is an error, as in Civil 3D.</summary>
        public double GetSlope(SuperelevationCrossSegmentType segmentType)
        {
            double s;
            if (!slopes.TryGetValue(segmentType, out s)) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "No " + segmentType + " at this station");
            return s;
        }
    }

    public class SuperelevationCriticalStationCollection : CivilObjectCollection<SuperelevationCriticalStation>
    {
        internal SuperelevationCriticalStationCollection(IEnumerable<SuperelevationCriticalStation> items) : base(items.OrderBy(s => s.Station).ToList()) { }
    }

    public partial class Alignment
    {
        /// <summary>The slope columns of a critical station in the drawing file, in order.</summary>
        static readonly SuperelevationCrossSegmentType[] slopeColumns =
        {
            SuperelevationCrossSegmentType.LeftOutLaneCrossSlope, SuperelevationCrossSegmentType.RightOutLaneCrossSlope,
            SuperelevationCrossSegmentType.LeftOutShoulderCrossSlope, SuperelevationCrossSegmentType.RightOutShoulderCrossSlope
        };
        readonly List<SuperelevationCriticalStation> criticalStations = new List<SuperelevationCriticalStation>();
        public SuperelevationCriticalStationCollection SuperelevationCriticalStations { get { return new SuperelevationCriticalStationCollection(criticalStations); } }

        /// <summary>Key superelevation: station,leftlane,rightlane,leftshoulder,rightshoulder;... (a blank slope is a segment not defined).</summary>
        void ReadSuperelevation(DwgFields f)
        {
            criticalStations.Clear();
            foreach (var s in f.GetList("superelevation"))
            {
                var n = s.Split(',');
                var c = new SuperelevationCriticalStation { Station = double.Parse(n[0], CultureInfo.InvariantCulture) };
                for (int i = 0; i < slopeColumns.Length && i + 1 < n.Length; i++)
                    if (n[i + 1] != "") c.slopes[slopeColumns[i]] = double.Parse(n[i + 1], CultureInfo.InvariantCulture);
                criticalStations.Add(c);
            }
        }
        void WriteSuperelevation(DwgFields f)
        {
            if (criticalStations.Count == 0) return;
            f.SetList("superelevation", criticalStations.Select(c => DwgFields.Format(c.Station) + "," + string.Join(",", slopeColumns.Select(t => c.slopes.ContainsKey(t) ? DwgFields.Format(c.slopes[t]) : ""))));
        }
    }
}
