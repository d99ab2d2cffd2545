// Stand-in: a Civil alignment answers the COM alignment interface itself, and the COM document
// answers Civil's document interfaces over the drawing's alignments and sites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract partial class Entity : IAeccLandFeature
    {
        string IAeccLandFeature.Name { get { return Name; } set { Name = value; } }
        string IAeccLandFeature.Description { get { return Description; } set { Description = value; } }
        string IAeccLandFeature.DisplayName { get { return DisplayName; } }
    }

    /// <summary>The COM view of one alignment piece.</summary>
    class AlignmentEntityCom : AeccAlignmentTangent, AeccAlignmentArc, AeccAlignmentEntity
    {
        /// <summary>
        /// Every piece, line or arc, answers the tangent, arc and entity interfaces alike in this
        /// stub, so a cast to AeccAlignmentArc succeeds on a tangent too and then reports an
        /// arc-only value such as Radius. In Civil, tangents and arcs are separate COM classes, so
        /// callers here must test Type instead of relying on a failed cast.
        /// </summary>
        readonly Alignment owner; readonly AlignmentElement e;
        public AlignmentEntityCom(Alignment owner, AlignmentElement e) { this.owner = owner; this.e = e; }
        public int Id { get { return e.Id; } }
        public AeccAlignmentEntityType Type { get { return e.IsArc ? AeccAlignmentEntityType.AeccAlignmentArc : AeccAlignmentEntityType.AeccAlignmentTangent; } }
        public double StartingStation { get { return e.StartStation; } }
        public double EndingStation { get { return e.EndStation; } }
        public double Length { get { return e.Length; } }
        int Index { get { return owner.elements.IndexOf(e); } }
        public int EntityBefore { get { return Index > 0 ? owner.elements[Index - 1].Id : -1; } }
        public int EntityAfter { get { return Index < owner.elements.Count - 1 ? owner.elements[Index + 1].Id : -1; } }
        /// <summary>
        /// Only the constraint code 2 reads as free here, and every other code reads as fixed. The
        /// stub therefore never reports the floating constraint that Civil's
        /// AeccAlignmentConstraint enumeration also defines.
        /// </summary>
        public AeccAlignmentConstraint Constraint { get { return e.Constraint == 2 ? AeccAlignmentConstraint.AeccConstraintFree : AeccAlignmentConstraint.AeccConstraintFixed; } }
        /// <summary>Directions are bearings as the plug-in reads them: radians clockwise from north.</summary>
        public double Direction { get { return Bearing(e.DirectionAt(0)); } }
        public double Radius { get { return e.Radius; } }
        public bool Clockwise { get { return e.Clockwise; } }
        public double Delta { get { return e.Delta; } }
        /// <summary>The angle between the two tangents at the PI, π − Δ, as the plug-in reads it.</summary>
        public double DeflectedAngle { get { return Math.PI - e.Delta; } }
        public double StartDirection { get { return Bearing(e.DirectionAt(0)); } }
        public double EndDirection { get { return Bearing(e.DirectionAt(e.Length)); } }
        public object CenterPoint { get { return new[] { e.Center.X, e.Center.Y, 0.0 }; } }
        public object StartPoint { get { return new[] { e.Start.X, e.Start.Y, 0.0 }; } }
        public object EndPoint { get { return new[] { e.End.X, e.End.Y, 0.0 }; } }
        static double Bearing(double a) { return Norm(Math.PI / 2 - a); }
        static double Norm(double a) { while (a < 0) a += 2 * Math.PI; while (a >= 2 * Math.PI) a -= 2 * Math.PI; return a; }
    }

    partial class AlignmentEntitiesCom : AeccAlignmentEntities
    {
        readonly Alignment owner;
        public AlignmentEntitiesCom(Alignment owner) { this.owner = owner; }
        public int Count { get { return owner.elements.Count; } }
        /// <summary>By index in the order the pieces were added (their ids).</summary>
        public AeccAlignmentEntity Item(int index) { return new AlignmentEntityCom(owner, owner.elements.OrderBy(x => x.Id).ElementAt(index)); }
        /// <summary>
        /// An id that matches no piece makes First throw an InvalidOperationException in this stub.
        /// Through Civil's COM interop, a failing call reaches the caller as a COMException
        /// instead.
        /// </summary>
        public AeccAlignmentEntity EntityAtId(int id) { return new AlignmentEntityCom(owner, owner.elements.First(x => x.Id == id)); }
        public IEnumerator GetEnumerator() { return owner.elements.OrderBy(x => x.Id).Select(x => new AlignmentEntityCom(owner, x)).ToList().GetEnumerator(); }
    }

    class AlignmentStationCom : AeccAlignmentStation
    {
        public double Station { get; set; }
        public double Easting { get; set; }
        public double Northing { get; set; }
        public AeccGeometryPointType GeometryPointType { get; set; }
    }
    class AlignmentStationsCom : AeccAlignmentStations
    {
        internal readonly List<AeccAlignmentStation> Items = new List<AeccAlignmentStation>();
        public int Count { get { return Items.Count; } }
        public AeccAlignmentStation Item(int index) { return Items[index]; }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }
    class StationEquationCom : AeccStationEquation
    {
        readonly StationEquation q;
        public StationEquationCom(StationEquation q) { this.q = q; }
        public double RawStationBack { get { return q.RawStationBack; } }
        public double StationBack { get { return q.StationBack; } }
        public double StationAhead { get { return q.StationAhead; } }
        public AeccStationEquationType Type { get { return q.EquationType == StationEquationType.Increasing ? AeccStationEquationType.aecc13EquationTypeAhead : AeccStationEquationType.aecc13EquationTypeBack; } }
    }
    class StationEquationsCom : AeccStationEquations
    {
        readonly List<StationEquation> items;
        public StationEquationsCom(IEnumerable<StationEquation> items) { this.items = items.OrderBy(q => q.RawStationBack).ToList(); }
        public int Count { get { return items.Count; } }
        public AeccStationEquation Item(int index) { return new StationEquationCom(items[index]); }
        public IEnumerator GetEnumerator() { return items.Select(q => new StationEquationCom(q)).ToList().GetEnumerator(); }
    }

    public partial class Alignment : AeccAlignment
    {
        Point2d referencePoint;
        internal CivilSettings Settings { get { return (Database ?? HostApplicationServices.WorkingDatabase).CivilSettings; } }
        double IAeccAlignment.StartingStation { get { return StartingStation; } }
        double IAeccAlignment.EndingStation { get { return EndingStation; } }
        double IAeccAlignment.Length { get { return Length; } }
        AeccAlignmentEntities IAeccAlignment.Entities { get { return new AlignmentEntitiesCom(this); } }
        AeccStationEquations IAeccAlignment.StationEquations { get { return new StationEquationsCom(equations); } }
        object IAeccAlignment.ReferencePoint { get { return new[] { referencePoint.X, referencePoint.Y }; } set { var p = Autodesk.AutoCAD.DatabaseServices.Entity.Pt(value); referencePoint = new Point2d(p.X, p.Y); } }
        /// <summary>Setting the station of the reference point (the start) restations the alignment.</summary>
        double IAeccAlignment.ReferencePointStation { get { return StartingStation; } set { StartingStation = value; Chain(); } }
        string IAeccAlignment.GetStationStringWithEquations(double station) { return Settings.FormatStation(DerivedStation(station)); }
        /// <summary>A failing COM call reaches its caller as a COMException.</summary>
        void IAeccAlignment.PointLocation(double station, double offset, out double easting, out double northing)
        {
            easting = 0; northing = 0;
            try { PointLocation(station, offset, ref easting, ref northing); }
            catch (Autodesk.AutoCAD.Runtime.Exception e) { throw new System.Runtime.InteropServices.COMException(e.Message); }
        }
        AeccAlignmentReturnValue IAeccAlignment.PointLocationEx(double station, double offset, double tolerance, out double easting, out double northing, out double bearing)
        {
            easting = northing = bearing = 0;
            if (elements.Count == 0 || station < StartingStation - tolerance || station > EndingStation + tolerance) return AeccAlignmentReturnValue.aecc13arvAlignmentReturnValueOutOfRange;
            station = Math.Max(StartingStation, Math.Min(EndingStation, station));
            PointLocation(station, offset, ref easting, ref northing);
            double along; var e = elements.First(x => station <= x.EndStation + 1e-9);
            along = station - e.StartStation;
            bearing = e.DirectionAt(along);
            return AeccAlignmentReturnValue.aecc13arvAlignmentReturnValue0;
        }
        void IAeccAlignment.StationOffset(double easting, double northing, ref double station, ref double offset) { StationOffset(easting, northing, ref station, ref offset); }
        /// <summary>Geometry points: the start, each point where pieces meet, the end; with PIs, the tangent intersections instead of curve ends.</summary>
        AeccAlignmentStations IAeccAlignment.GetStations(AeccStationType type, double major, double minor)
        {
            var r = new AlignmentStationsCom();
            if (elements.Count == 0) return r;
            Action<double, Point2d, AeccGeometryPointType> add = (s, p, t) => r.Items.Add(new AlignmentStationCom { Station = s, Easting = p.X, Northing = p.Y, GeometryPointType = t });
            add(StartingStation, elements[0].Start, AeccGeometryPointType.AeccGeometryPointTypeBeginning);
            for (int i = 0; i < elements.Count; i++)
            {
                var e = elements[i];
                if (type == AeccStationType.AeccPointOfIntersectionStations)
                {
                    if (e.IsArc)
                    {
                        // the PI of an arc: where the tangents at its ends meet
                        double d0 = e.DirectionAt(0), d1 = e.DirectionAt(e.Length);
                        double t = e.Radius * Math.Tan(e.Delta / 2);
                        var pi = e.Start + new Vector2d(Math.Cos(d0), Math.Sin(d0)) * t;
                        add(e.StartStation + t, pi, AeccGeometryPointType.AeccGeometryPointTypeCurveIntersection);
                    }
                    else if (i + 1 < elements.Count && !elements[i + 1].IsArc)
                        add(e.EndStation, e.End, AeccGeometryPointType.AeccGeometryPointTypeTangentIntersection);
                }
                else if (i + 1 < elements.Count)
                    add(e.EndStation, e.End, e.IsArc ? AeccGeometryPointType.AeccGeometryPointTypeCurveTangent : AeccGeometryPointType.AeccGeometryPointTypeTangentCurve);
            }
            var last = elements[elements.Count - 1];
            add(EndingStation, last.End, AeccGeometryPointType.AeccGeometryPointTypeEnd);
            return r;
        }
        /// <summary>A lightweight polyline along the alignment (not added to the drawing).</summary>
        object IAeccAlignment.GetLWPolyline()
        {
            var pl = new Polyline();
            for (int i = 0; i < elements.Count; i++)
            {
                var e = elements[i];
                double bulge = e.IsArc ? Math.Tan(e.Delta / 4) * (e.Clockwise ? -1 : 1) : 0;
                pl.AddVertexAt(pl.NumberOfVertices, e.Start, bulge, 0, 0);
            }
            if (elements.Count > 0) pl.AddVertexAt(pl.NumberOfVertices, elements[elements.Count - 1].End, 0, 0, 0);
            pl.Layer = Layer;
            return pl;
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Database
    {
        CivilSettings civilSettings;
        /// <summary>The drawing's Civil settings (plain values with defaults).</summary>
        public CivilSettings CivilSettings { get { return civilSettings ?? (civilSettings = new CivilSettings()); } }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    partial class AlignmentsCom : AeccAlignments
    {
        readonly Func<IEnumerable<Autodesk.Civil.DatabaseServices.Alignment>> items;
        public AlignmentsCom(Func<IEnumerable<Autodesk.Civil.DatabaseServices.Alignment>> items) { this.items = items; }
        public int Count { get { return items().Count(); } }
        /// <summary>
        /// A name that matches no alignment gives an InvalidOperationException from First, and an
        /// index out of range gives an ArgumentOutOfRangeException from ElementAt. Civil's COM
        /// collection reports either failure as a COMException, so code that catches only
        /// COMException behaves differently here.
        /// </summary>
        public AeccAlignment Item(object index)
        {
            if (index is string) return items().First(a => a.Name == (string)index);
            return items().ElementAt(Convert.ToInt32(index));
        }
        public IEnumerator GetEnumerator() { return items().ToList().GetEnumerator(); }
    }
    class SitesCom : AeccSites
    {
        readonly Database db;
        public SitesCom(Database db) { this.db = db; }
        IEnumerable<Autodesk.Civil.DatabaseServices.Site> Items { get { return db.Objects.OfType<Autodesk.Civil.DatabaseServices.Site>(); } }
        public int Count { get { return Items.Count(); } }
        /// <summary>
        /// As with alignments, a missing name or an index out of range raises a .NET exception from
        /// First or ElementAt in this stub. Civil's COM collection reports such failures as a
        /// COMException.
        /// </summary>
        public AeccSite Item(object index) { return index is string ? Items.First(s => s.Name == (string)index) : Items.ElementAt(Convert.ToInt32(index)); }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    public partial class AcadDocumentImpl : AeccRoadwayDocument, AeccDocument
    {
        public AeccSettingsRoot Settings { get { return Db.CivilSettings; } }
        IEnumerable<Autodesk.Civil.DatabaseServices.Alignment> Alignments { get { return Db.Objects.OfType<Autodesk.Civil.DatabaseServices.Alignment>(); } }
        public AeccAlignments AlignmentsSiteless { get { return new AlignmentsCom(() => Alignments.Where(a => a.SiteId.IsNull), Db, ObjectId.Null); } }
        public AeccSites Sites { get { return new SitesCom(Db); } }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Site : AeccSite
    {
        string IAeccSite.Name { get { return Name; } set { Name = value; } }
        AeccAlignments IAeccSite.Alignments { get { return new AlignmentsCom(() => Database.Objects.OfType<Alignment>().Where(a => a.SiteId == ObjectId), Database, ObjectId); } }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Alignment
    {
        /// <summary>Explodes, as Civil objects do, to a block of its lines and arcs (in order along the alignment).</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var pieces = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
            foreach (var e in elements)
            {
                Autodesk.AutoCAD.DatabaseServices.Entity piece;
                if (!e.IsArc) piece = new Line(new Point3d(e.Start.X, e.Start.Y, 0), new Point3d(e.End.X, e.End.Y, 0));
                else
                {
                    double a0 = Math.Atan2(e.Start.Y - e.Center.Y, e.Start.X - e.Center.X), a1 = Math.Atan2(e.End.Y - e.Center.Y, e.End.X - e.Center.X);
                    piece = e.Clockwise ? new Arc(new Point3d(e.Center.X, e.Center.Y, 0), e.Radius, a1, a0) : new Arc(new Point3d(e.Center.X, e.Center.Y, 0), e.Radius, a0, a1);
                }
                pieces.Add(piece);
            }
            entitySet.Add(Database.AnonymousBlockOf(pieces, Layer));
        }
    }
}
