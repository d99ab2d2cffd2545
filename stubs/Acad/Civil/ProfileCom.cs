// Stand-in: the COM view of profiles: an alignment's profiles, and a profile's PVIs, where a PVI
// with a vertical curve answers as a (symmetric parabolic) PVI curve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>One PVI of a profile; the grades are those of the tangents before and after it.</summary>
    class ProfilePVICom : AeccProfilePVI
    {
        protected readonly Profile profile; protected readonly int index;
        public ProfilePVICom(Profile profile, int index) { this.profile = profile; this.index = index; }
        protected ProfilePVI Pvi { get { return profile.pvis[index]; } }
        public double Station { get { return Pvi.Station; } }
        public double Elevation { get { return Pvi.Elevation; } }
        protected double GradeIn { get { return profile.Grade(Math.Max(index - 1, 0)); } }
        public double GradeOut { get { return profile.Grade(Math.Min(index, profile.pvis.Count - 2)); } }
    }

    /// <summary>A PVI with a symmetric parabolic vertical curve of length CurveLength centred on it.</summary>
    class ProfilePVICurveCom : ProfilePVICom, AeccProfilePVICurveParabolic
    {
        public ProfilePVICurveCom(Profile profile, int index) : base(profile, index) { }
        public double CurveLength { get { return Pvi.CurveLength; } }
        public double BeginStation { get { return Pvi.Station - Pvi.CurveLength / 2; } }
        public double EndStation { get { return Pvi.Station + Pvi.CurveLength / 2; } }
        public double BeginElevation { get { return profile.ElevationAt(BeginStation); } }
        public double EndElevation { get { return profile.ElevationAt(EndStation); } }
        public AeccProfilePVICurveType EntityType { get { return AeccProfilePVICurveType.AeccProfilePVICurveParabolic; } }
        /// <summary>Crest (convex) where the grade falls through the curve, sag (concave) where it rises.</summary>
        public AeccProfileVerticalCurveType VerticalCurveType { get { return GradeOut < GradeIn ? AeccProfileVerticalCurveType.aeccConvexCurveType : AeccProfileVerticalCurveType.aeccConcaveCurveType; } }
        /// <summary>The radius of curvature of the parabola: its length over the change of grade.</summary>
        public double Radius { get { return CurveLength / Math.Abs(GradeOut - GradeIn); } }
        /// <summary>The tangent length T before the PVI: half the length of a symmetric curve.</summary>
        public double TangentLengthBefore { get { return CurveLength / 2; } }
    }

    class ProfilePVIsCom : AeccProfilePVIs
    {
        readonly Profile profile;
        public ProfilePVIsCom(Profile profile) { this.profile = profile; }
        public int Count { get { return profile.pvis.Count; } }
        [System.Runtime.CompilerServices.IndexerName("PVI")] public AeccProfilePVI this[int index] { get { return Item(index); } }
        public AeccProfilePVI Item(int index)
        {
            bool curve = index > 0 && index < profile.pvis.Count - 1 && profile.pvis[index].CurveLength > 0;
            // Every curved PVI comes out as a symmetric parabolic curve in this stub, whereas
            // Civil 3D also gives circular and asymmetric parabolic vertical curves; the circular
            // and asymmetric interfaces declared below are never returned here.
            return curve ? new ProfilePVICurveCom(profile, index) : new ProfilePVICom(profile, index);
        }
        public IEnumerator GetEnumerator() { return Enumerable.Range(0, Count).Select(Item).ToList().GetEnumerator(); }
    }

    partial class ProfilesCom : AeccProfiles
    {
        readonly Alignment alignment;
        public ProfilesCom(Alignment alignment) { this.alignment = alignment; }
        IEnumerable<Profile> Items { get { return alignment.Database == null ? Enumerable.Empty<Profile>() : alignment.Database.Objects.OfType<Profile>().Where(p => p.AlignmentId == alignment.ObjectId); } }
        public int Count { get { return Items.Count(); } }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    public partial class Profile
    {
        AeccProfilePVIs IAeccProfile.PVIs { get { return new ProfilePVIsCom(this); } }
    }

    public partial class Alignment
    {
        AeccProfiles IAeccAlignment.Profiles { get { return new ProfilesCom(this); } }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccProfilePVI { double Station { get; } double Elevation { get; } double GradeOut { get; } }
    public partial interface AeccProfilePVI : IAeccProfilePVI { }
    public partial interface IAeccProfileEntity { }
    public partial interface IAeccProfilePVICurve : IAeccProfileEntity
    {
        double Station { get; }
        double Elevation { get; }
        double CurveLength { get; }
        double BeginStation { get; }
        double EndStation { get; }
        double BeginElevation { get; }
        double EndElevation { get; }
        AeccProfilePVICurveType EntityType { get; }
        AeccProfileVerticalCurveType VerticalCurveType { get; }
    }
    public partial interface AeccProfilePVICurve : IAeccProfilePVICurve { }
    public partial interface IAeccProfilePVICurveCircular : IAeccProfilePVICurve { double Radius { get; } double TangentLengthBefore { get; } }
    public partial interface AeccProfilePVICurveCircular : IAeccProfilePVICurveCircular, AeccProfilePVICurve { }
    public partial interface IAeccProfilePVICurveParabolic : IAeccProfilePVICurve { double Radius { get; } double TangentLengthBefore { get; } }
    public partial interface AeccProfilePVICurveParabolic : IAeccProfilePVICurveParabolic, AeccProfilePVICurve { }
    public partial interface IAeccProfilePVICurveAsymmetric : IAeccProfilePVICurve { double TangentLengthBefore { get; } }
    public partial interface AeccProfilePVICurveAsymmetric : IAeccProfilePVICurveAsymmetric, AeccProfilePVICurve { }
    public partial interface IAeccProfilePVIs : IEnumerable
    {
        int Count { get; }
        [System.Runtime.CompilerServices.IndexerName("PVI")] AeccProfilePVI this[int index] { get; }
        AeccProfilePVI Item(int index);
    }
    public partial interface AeccProfilePVIs : IAeccProfilePVIs { }
    public partial interface IAeccProfiles : IEnumerable { int Count { get; } }
    public partial interface AeccProfiles : IAeccProfiles { }
    public partial interface IAeccProfile { AeccProfilePVIs PVIs { get; } }
    public partial interface IAeccAlignment { AeccProfiles Profiles { get; } }
}
