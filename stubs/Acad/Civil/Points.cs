// Stand-in for Civil 3D's COGO points and point groups: a COGO point is a numbered entity with a
// location (its Z is the elevation) and a raw description; a point group is a named query whose
// points are those whose raw description matches its include list. Both are lines of the drawing
// file (COGOPOINT, POINTGROUP), and LIST shows a group with the numbers of the points it holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices
{
    [DxfName("COGOPOINT")]
    public partial class CogoPoint : Autodesk.AutoCAD.DatabaseServices.Entity, AeccPoint
    {
        public uint PointNumber { get; internal set; }
        /// <summary>Easting, northing and elevation.</summary>
        public Point3d Location { get; set; }
        public string RawDescription { get; set; } = "";
        string IAeccPoint.RawDescription { get { return RawDescription; } set { RawDescription = value ?? ""; } }
        /// <summary>A point's description is the one it is given, its raw description.</summary>
        string IAeccPoint.Description { get { return RawDescription; } set { RawDescription = value ?? ""; } }
        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { Location }; }
        public override void TransformBy(Matrix3d m) { Location = Location.TransformBy(m); }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); PointNumber = (uint)f.GetInt("number"); Location = f.GetPoint("position"); RawDescription = f.GetString("rawdescription", "");
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("number", (int)PointNumber); f.Set("position", Location); if (RawDescription != "") f.Set("rawdescription", RawDescription);
        }
    }

    [DxfName("POINTGROUP")]
    public partial class PointGroup : DBObject, AeccPointGroup, AeccPointGroupQueryBuilder
    {
        public string Name { get; set; } = "";
        /// <summary>Raw descriptions the group takes in, separated by commas, with * and ? wildcards; empty takes none.</summary>
        public string IncludeRawDescriptions { get; set; } = "";
        public AeccPointGroupQueryBuilder QueryBuilder { get { return this; } }
        public bool Includes(CogoPoint p) { return IncludeRawDescriptions.Trim() != "" && SelectionFilter.Wildcard(p.RawDescription, IncludeRawDescriptions); }
        /// <summary>The numbers of the drawing's points that the group holds.</summary>
        public IEnumerable<uint> PointNumbers { get { return Database.Objects.OfType<CogoPoint>().Where(Includes).Select(p => p.PointNumber).OrderBy(n => n); } }
        internal protected override void ReadFields(DwgFields f) { Name = f.GetString("name", ""); IncludeRawDescriptions = f.GetString("includerawdescriptions", ""); }
        internal protected override void WriteFields(DwgFields f) { f.Set("name", Name); if (IncludeRawDescriptions != "") f.Set("includerawdescriptions", IncludeRawDescriptions); }
        public override string Describe() { return base.Describe() + " points=" + string.Join(";", PointNumbers); }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccPoint : IAcadEntity
    {
        string RawDescription { get; set; }
        string Description { get; set; }
    }
    public partial interface AeccPoint : IAeccPoint { }
    public partial interface IAeccPoints : IEnumerable { AeccPoint Add(object location); }
    public partial interface AeccPoints : IAeccPoints { }
    public partial interface IAeccPointGroupQueryBuilder { string IncludeRawDescriptions { get; set; } }
    public partial interface AeccPointGroupQueryBuilder : IAeccPointGroupQueryBuilder { }
    public partial interface IAeccPointGroup { AeccPointGroupQueryBuilder QueryBuilder { get; } }
    public partial interface AeccPointGroup : IAeccPointGroup { }
    public partial interface IAeccPointGroups : IEnumerable
    {
        AeccPointGroup Add(string name);
        AeccPointGroup Item(object index);
        [System.Runtime.CompilerServices.IndexerName("Group")]
        AeccPointGroup this[object index] { get; }
    }
    public partial interface AeccPointGroups : IAeccPointGroups { }

    /// <summary>The drawing's COGO points: a new point goes on the current layer with the next free number.</summary>
    class PointsCom : AeccPoints
    {
        readonly Database db;
        public PointsCom(Database db) { this.db = db; }
        public AeccPoint Add(object location)
        {
            var points = db.Objects.OfType<CogoPoint>().ToList();
            var p = new CogoPoint { Location = Autodesk.AutoCAD.DatabaseServices.Entity.Pt(location), PointNumber = points.Count == 0 ? 1 : points.Max(x => x.PointNumber) + 1 };
            p.Layer = ((LayerTableRecord)db.Clayer.Resolve()).Name;
            db.ModelSpace.AppendEntity(p);
            return p;
        }
        public IEnumerator GetEnumerator() { return db.Objects.OfType<CogoPoint>().ToList().GetEnumerator(); }
    }

    /// <summary>The drawing's point groups by name; Item and the indexer throw for a name that is not there.</summary>
    class PointGroupsCom : Autodesk.AutoCAD.Interop.ComCollection<PointGroup>, AeccPointGroups
    {
        readonly Database db;
        public PointGroupsCom(Database db) : base(() => db.Objects.OfType<PointGroup>(), g => g.Name) { this.db = db; }
        public AeccPointGroup Item(object index) { return Get(index); }
        AeccPointGroup IAeccPointGroups.this[object index] { get { return Get(index); } }
        public AeccPointGroup Add(string name)
        {
            if (db.Objects.OfType<PointGroup>().Any(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new System.Runtime.InteropServices.COMException("A point group named " + name + " already exists");
            var g = new PointGroup { Name = name };
            db.AddObject(g);
            return g;
        }
    }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccPoints Points { get; }
        AeccPointGroups PointGroups { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocumentImpl
    {
        public AeccPoints Points { get { return new PointsCom(Db); } }
        public AeccPointGroups PointGroups { get { return new PointGroupsCom(Db); } }
    }
}
