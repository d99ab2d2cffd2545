// Stand-in for Civil 3D profiles: the PVIs of an alignment's vertical design, with symmetric
// parabolic vertical curves, which compute elevations along the alignment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>A point of vertical intersection: station, elevation and the length of its vertical curve.</summary>
    public class ProfilePVI
    {
        public double Station { get; internal set; }
        public double Elevation { get; internal set; }
        public double CurveLength { get; internal set; }
    }

    [DxfName("PROFILE")]
    public partial class Profile : Feature
    {
        internal readonly List<ProfilePVI> pvis = new List<ProfilePVI>();
        public ObjectId AlignmentId { get; set; }
        public ProfileType ProfileType { get; set; } = ProfileType.FG;
        public double StartingStation { get { return pvis.Count == 0 ? 0 : pvis[0].Station; } }
        public double EndingStation { get { return pvis.Count == 0 ? 0 : pvis[pvis.Count - 1].Station; } }
        internal double Grade(int i) { return (pvis[i + 1].Elevation - pvis[i].Elevation) / (pvis[i + 1].Station - pvis[i].Station); }

        /// <summary>The elevation at a station: on the tangents, or on the parabola of a PVI's vertical curve.</summary>
        public double ElevationAt(double station)
        {
            if (pvis.Count == 0 || station < StartingStation - 1e-6 || station > EndingStation + 1e-6)
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Station out of the profile's range");
            for (int i = 1; i < pvis.Count - 1; i++)
            {
                var p = pvis[i];
                double half = p.CurveLength / 2;
                // Only a symmetric parabola of length CurveLength centred on the PVI is modelled
                // here; Civil 3D profiles can also carry circular and asymmetric parabolic
                // vertical curves, which this stub never computes.
                if (half > 0 && station >= p.Station - half && station <= p.Station + half)
                {
                    double g1 = Grade(i - 1), g2 = Grade(i), x = station - (p.Station - half);
                    double bvcElevation = p.Elevation - g1 * half;
                    return bvcElevation + g1 * x + (g2 - g1) / (2 * p.CurveLength) * x * x;
                }
            }
            int k = 0;
            while (k < pvis.Count - 2 && station > pvis[k + 1].Station) k++;
            return pvis[k].Elevation + Grade(k) * (station - pvis[k].Station);
        }

        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            f.GetId("alignment", id => AlignmentId = id);
            ProfileType = f.GetString("type", "FG") == "EG" ? ProfileType.EG : ProfileType.FG;
            var inv = CultureInfo.InvariantCulture;
            pvis.Clear();
            foreach (var s in f.GetList("pvis"))
            {
                var n = s.Split(',').Select(x => double.Parse(x, inv)).ToArray();
                pvis.Add(new ProfilePVI { Station = n[0], Elevation = n[1], CurveLength = n.Length > 2 ? n[2] : 0 });
            }
            pvis.Sort((a, b) => a.Station.CompareTo(b.Station));
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.Set("alignment", AlignmentId);
            f.Set("type", ProfileType == ProfileType.EG ? "EG" : "FG");
            f.SetList("pvis", pvis.Select(p => DwgFields.Format(p.Station) + "," + DwgFields.Format(p.Elevation) + (p.CurveLength > 0 ? "," + DwgFields.Format(p.CurveLength) : "")));
        }
    }

    public partial class Profile : AeccProfile
    {
        AeccAlignment IAeccProfile.Alignment { get { return (AeccAlignment)AlignmentId.GetObject(OpenMode.ForRead); } }
        double IAeccProfile.ElevationAt(double station) { return ElevationAt(station); }
        double IAeccProfile.StartingStation { get { return StartingStation; } }
        double IAeccProfile.EndingStation { get { return EndingStation; } }
        AeccProfileType IAeccProfile.Type { get { return ProfileType == ProfileType.EG ? AeccProfileType.aeccExistingGround : AeccProfileType.AeccProfileFG; } }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccProfile : IAeccLandFeature
    {
        AeccAlignment Alignment { get; }
        double ElevationAt(double station);
        double StartingStation { get; }
        double EndingStation { get; }
        AeccProfileType Type { get; }
    }
    public partial interface AeccProfile : IAeccProfile { }
}
