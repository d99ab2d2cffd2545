// Stand-in: an existing-ground profile sampled from a surface along an alignment, as Civil's COM
// Profiles.AddFromSurface makes it: a PVI wherever the alignment crosses an edge of the surface's
// triangles (and at the range's ends and the alignment's geometry points), so that its tangents
// follow the surface. A profile's entities are its tangents and vertical curves in order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>A tangent of a profile between two stations.</summary>
    class ProfileTangentCom : aeccProfileTangent
    {
        public double StartStation { get; set; }
        public double EndStation { get; set; }
        public double StartElevation { get; set; }
        public double EndElevation { get; set; }
        public double Grade { get { return (EndElevation - StartElevation) / (EndStation - StartStation); } }
    }

    class ProfileEntitiesCom : AeccProfileEntities
    {
        readonly Profile profile;
        public ProfileEntitiesCom(Profile profile) { this.profile = profile; }
        /// <summary>Tangents from curve end to curve start, with each PVI's vertical curve between them.</summary>
        public IEnumerator GetEnumerator()
        {
            var items = new List<object>();
            var pvis = profile.pvis;
            double from = pvis.Count == 0 ? 0 : pvis[0].Station;
            for (int i = 1; i < pvis.Count; i++)
            {
                bool curve = i < pvis.Count - 1 && pvis[i].CurveLength > 0;
                double to = curve ? pvis[i].Station - pvis[i].CurveLength / 2 : pvis[i].Station;
                if (to > from + 1e-9)
                    items.Add(new ProfileTangentCom { StartStation = from, EndStation = to, StartElevation = profile.ElevationAt(from), EndElevation = profile.ElevationAt(to) });
                if (curve)
                {
                    items.Add(new ProfilePVICurveCom(profile, i));
                    to = pvis[i].Station + pvis[i].CurveLength / 2;
                }
                from = to;
            }
            return items.GetEnumerator();
        }
    }

    public partial class Profile
    {
        AeccProfileEntities IAeccProfile.Entities { get { return new ProfileEntitiesCom(this); } }
    }

    partial class ProfilesCom
    {
        /// <summary>
        /// A new existing-ground profile of the alignment from the named surface between two stations:
        /// its PVIs are the surface's elevations where the alignment crosses the triangles' edges.
        /// </summary>
        public AeccProfile AddFromSurface(string name, AeccProfileType type, string style, string surfaceName, double startStation, double endStation, string layer)
        {
            var db = alignment.Database;
            if (Items.Any(p => p.Name == name)) throw new System.Runtime.InteropServices.COMException("A profile named " + name + " exists.");
            var surface = db.Objects.OfType<Surface>().FirstOrDefault(s => s.Name == surfaceName);
            if (surface == null) throw new System.Runtime.InteropServices.COMException("No surface " + surfaceName);
            startStation = Math.Max(startStation, alignment.StartingStation);
            endStation = Math.Min(endStation, alignment.EndingStation);

            var stations = new List<double> { startStation, endStation };
            var edges = surface.triangles.SelectMany(t => new[] { Tuple.Create(t[0], t[1]), Tuple.Create(t[1], t[2]), Tuple.Create(t[2], t[0]) })
                .Select(e => e.Item1 < e.Item2 ? e : Tuple.Create(e.Item2, e.Item1)).Distinct().ToList();
            var pieces = alignment.Pieces(false).ToList();
            for (int k = 0; k < pieces.Count; k++)
            {
                var element = alignment.elements[k];
                stations.Add(element.StartStation);
                foreach (var edge in edges)
                {
                    Point3d a = surface.points[edge.Item1], b = surface.points[edge.Item2];
                    foreach (var p in pieces[k].IntersectWith(new LineSegment2d(new Point2d(a.X, a.Y), new Point2d(b.X, b.Y))) ?? new Point2d[0])
                    {
                        double s, offset;
                        element.Project(p, out s, out offset);
                        stations.Add(element.StartStation + Math.Max(0, Math.Min(element.Length, s)));
                    }
                }
            }

            var profile = new Profile { Name = name, AlignmentId = alignment.ObjectId, ProfileType = type == AeccProfileType.aeccExistingGround ? ProfileType.EG : ProfileType.FG, StyleName = style };
            foreach (double station in stations.Where(s => s >= startStation - 1e-9 && s <= endStation + 1e-9).OrderBy(s => s))
            {
                if (profile.pvis.Count > 0 && station - profile.pvis[profile.pvis.Count - 1].Station < 1e-6) continue;
                double x = 0, y = 0, z;
                alignment.PointLocation(station, 0, ref x, ref y);
                if (surface.TryElevationAt(x, y, out z)) profile.pvis.Add(new ProfilePVI { Station = station, Elevation = z });
            }
            db.ModelSpace.AppendEntity(profile);
            profile.Layer = layer;
            return profile;
        }

        /// <summary>Erases the alignment's profile of that name.</summary>
        public void Remove(object index)
        {
            var profile = index is string ? Items.First(p => p.Name == (string)index) : Items.ElementAt(Convert.ToInt32(index));
            profile.Erase();
        }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccProfileTangent : IAeccProfileEntity { double StartStation { get; } double EndStation { get; } double Grade { get; } }
    /// <summary>The profile tangent's coclass interface as the code spells it.</summary>
    public partial interface aeccProfileTangent : IAeccProfileTangent { }
    public partial interface IAeccProfileEntities : IEnumerable { }
    public partial interface AeccProfileEntities : IAeccProfileEntities { }
    public partial interface IAeccProfile { AeccProfileEntities Entities { get; } }
    public partial interface IAeccProfiles
    {
        AeccProfile AddFromSurface(string name, AeccProfileType type, string style, string surfaceName, double startStation, double endStation, string layer);
        void Remove(object index);
    }
}
