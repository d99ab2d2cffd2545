// Stand-in: the drawing objects answer AutoCAD's COM interfaces themselves (one object serves both
// APIs), and the COM collections are views over the database.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject : AcadObject
    {
        internal List<TypedValue> xdata = new List<TypedValue>();

        /// <summary>All xdata, each application's group led by its 1001 name; setting replaces the groups it names.</summary>
        public ResultBuffer XData
        {
            get { return xdata.Count == 0 ? null : new ResultBuffer(xdata.ToArray()); }
            set
            {
                if (value == null) return;
                var groups = Groups(value.AsArray());
                foreach (var g in groups) { RemoveApp((string)g[0].Value); if (g.Count > 1) xdata.AddRange(g); }
            }
        }
        static List<List<TypedValue>> Groups(IEnumerable<TypedValue> values)
        {
            var r = new List<List<TypedValue>>();
            foreach (var v in values)
            {
                if (v.TypeCode == 1001) r.Add(new List<TypedValue>());
                if (r.Count > 0) r[r.Count - 1].Add(v);
            }
            return r;
        }
        void RemoveApp(string app)
        {
            var keep = Groups(xdata).Where(g => !string.Equals((string)g[0].Value, app, StringComparison.OrdinalIgnoreCase)).SelectMany(g => g).ToList();
            xdata = keep;
        }
        public ResultBuffer GetXDataForApplication(string app)
        {
            var g = Groups(xdata).FirstOrDefault(x => string.Equals((string)x[0].Value, app, StringComparison.OrdinalIgnoreCase));
            return g == null ? null : new ResultBuffer(g.ToArray());
        }

        long IAcadObject.ObjectID { get { return ObjectId.OldIdPtr.ToInt64(); } }
        string IAcadObject.Handle { get { return Handle.ToString(); } }
        string IAcadObject.ObjectName { get { return RXClass.For(GetType()).Name; } }
        void IAcadObject.Delete() { if (Database != null) Database.RemoveObject(this); }
        void IAcadObject.Erase() { Erase(); }
        /// <summary>The xdata of the application, or all of it for an empty name.</summary>
        void IAcadObject.GetXData(string appName, out object xdataType, out object xdataValue)
        {
            var rb = appName == "" ? XData : GetXDataForApplication(appName);
            if (rb == null) { xdataType = null; xdataValue = null; return; }
            var a = rb.AsArray();
            xdataType = a.Select(v => v.TypeCode).ToArray();
            xdataValue = a.Select(v => v.Value).ToArray();
        }
        void IAcadObject.SetXData(object xdataType, object xdataValue)
        {
            var types = ((IEnumerable)xdataType).Cast<object>().Select(Convert.ToInt32).ToArray();
            var values = ((IEnumerable)xdataValue).Cast<object>().ToArray();
            XData = new ResultBuffer(types.Select((t, i) => new TypedValue(t, t == 1000 || t == 1001 ? Convert.ToString(values[i], CultureInfo.InvariantCulture) : values[i])).ToArray());
        }

        internal void ReadXData(DwgFields f)
        {
            var s = f.GetString("xdata");
            if (s == null) return;
            xdata.Clear();
            foreach (var item in s.Split('|'))
            {
                int c = item.IndexOf(':');
                int code = int.Parse(item.Substring(0, c));
                string v = item.Substring(c + 1);
                object value = v;
                if (code >= 1010 && code < 1060 && code != 1005) value = code >= 1040 ? (object)double.Parse(v, CultureInfo.InvariantCulture) : DwgFields.ParsePoint(v);
                if (code >= 1060 && code < 1071) value = short.Parse(v);
                if (code == 1071) value = int.Parse(v);
                xdata.Add(new TypedValue(code, value));
            }
        }
        internal void WriteXData(DwgFields f)
        {
            if (xdata.Count == 0 || f.GetString("xdata") != null) return;
            f.Set("xdata", string.Join("|", xdata.Select(v => v.TypeCode + ":" + (v.Value is Point3d ? DwgFields.Format((Point3d)v.Value) : Convert.ToString(v.Value, CultureInfo.InvariantCulture)))));
        }
    }

    public abstract partial class Entity : AcadEntity
    {
        internal static double[] Arr(Point3d p) { return new[] { p.X, p.Y, p.Z }; }
        internal static Point3d Pt(object o) { var a = ((IEnumerable)o).Cast<object>().Select(Convert.ToDouble).ToArray(); return new Point3d(a[0], a[1], a.Length > 2 ? a[2] : 0); }

        ACAD_COLOR IAcadEntity.color { get { return (ACAD_COLOR)Color.ColorIndex; } set { Color = value == ACAD_COLOR.acByLayer ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByLayer, 256) : Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, (short)value); } }
        string IAcadEntity.Layer { get { return Layer; } set { Layer = value; } }
        string IAcadEntity.Linetype { get { return Linetype; } set { Linetype = value; } }
        ACAD_LWEIGHT IAcadEntity.Lineweight { get { return (ACAD_LWEIGHT)(int)LineWeight; } set { LineWeight = (LineWeight)(int)value; } }
        AcadAcCmColor IAcadEntity.TrueColor { get { return AcadAcCmColorClass.From(Color); } set { Color = ((AcadAcCmColorClass)value).ToColor(); } }
        bool IAcadEntity.Visible { get { return Visible; } set { Visible = value; } }
        void IAcadEntity.GetBoundingBox(out object minPoint, out object maxPoint) { var e = GeometricExtents; minPoint = Arr(e.MinPoint); maxPoint = Arr(e.MaxPoint); }
        object IAcadEntity.IntersectWith(object other, AcExtendOption option)
        {
            var pts = new Point3dCollection();
            var mode = option == AcExtendOption.acExtendNone ? Intersect.OnBothOperands : option == AcExtendOption.acExtendThisEntity ? Intersect.ExtendThis : option == AcExtendOption.acExtendOtherEntity ? Intersect.ExtendArgument : Intersect.ExtendBoth;
            IntersectWith((Entity)other, mode, pts, IntPtr.Zero, IntPtr.Zero);
            return pts.Cast<Point3d>().SelectMany(Arr).ToArray();
        }
        void IAcadEntity.Rotate(object basePoint, double angle) { TransformBy(Matrix3d.Rotation(angle, Vector3d.ZAxis, Pt(basePoint))); }
        /// <summary>
        /// Update does nothing in this stub, whereas AutoCAD redraws the entity.
        /// </summary>
        void IAcadEntity.Update() { }
    }

    public partial class Line : AcadLine
    {
        object IAcadLine.StartPoint { get { return Arr(StartPoint); } set { StartPoint = Pt(value); } }
        object IAcadLine.EndPoint { get { return Arr(EndPoint); } set { EndPoint = Pt(value); } }
        double IAcadLine.Angle { get { return Angle; } }
    }

    public partial class Polyline : AcadLWPolyline
    {
        bool IAcadLWPolyline.Closed { get { return Closed; } set { Closed = value; } }
        object IAcadLWPolyline.Coordinates
        {
            get { return vertices.SelectMany(v => new[] { v.Point.X, v.Point.Y }).ToArray(); }
            set
            {
                var a = ((IEnumerable)value).Cast<object>().Select(Convert.ToDouble).ToArray();
                var old = vertices; vertices = new List<Vertex>();
                for (int i = 0; i + 1 < a.Length; i += 2) AddVertexAt(vertices.Count, new Point2d(a[i], a[i + 1]), i / 2 < old.Count ? old[i / 2].Bulge : 0, 0, 0);
            }
        }
        double IAcadLWPolyline.Elevation { get { return Elevation; } set { Elevation = value; } }
        double IAcadLWPolyline.GetBulge(int index) { return GetBulgeAt(index); }
    }

    public partial class DBPoint : AcadPoint
    {
        object IAcadPoint.Coordinates { get { return Arr(Position); } set { Position = Pt(value); } }
    }

    public partial class DBText : AcadText
    {
        AcAlignment alignment;
        string IAcadText.TextString { get { return TextString; } set { TextString = value; } }
        object IAcadText.InsertionPoint { get { return Arr(Position); } set { Position = Pt(value); } }
        /// <summary>
        /// The alignment is only kept in this field and sets no justification on the text, whereas
        /// in AutoCAD it changes the text's justification.
        /// </summary>
        AcAlignment IAcadText.Alignment { get { return alignment; } set { alignment = value; } }
        /// <summary>For any alignment but Left the alignment point places the text, as in AutoCAD.</summary>
        object IAcadText.TextAlignmentPoint { get { return Arr(AlignmentPoint); } set { AlignmentPoint = Pt(value); if (alignment != AcAlignment.acAlignmentLeft) Position = AlignmentPoint; } }
        /// <summary>
        /// The style name is stored as a plain string with no check that such a text style exists,
        /// whereas AutoCAD rejects a name that is not in the drawing's text styles.
        /// </summary>
        string IAcadText.StyleName { get { return styleName; } set { styleName = value; } }
        double IAcadText.Height { get { return Height; } set { Height = value; } }
        string styleName = "Standard";
    }

    public partial class MText : AcadMText
    {
        string IAcadMText.TextString { get { return Contents; } set { Contents = value; } }
    }

    public partial class BlockReference : AcadBlockReference
    {
        string IAcadBlockReference.Name { get { return Name; } }
        object IAcadBlockReference.Explode()
        {
            var parts = new DBObjectCollection();
            Explode(parts);
            var owner = (BlockTableRecord)OwnerId.Resolve();
            return parts.Cast<Entity>().Select(e => { owner.AppendEntity(e); return (object)e; }).ToArray();
        }
    }

    public partial class LayerTableRecord : AcadLayer
    {
        string IAcadLayer.Name { get { return Name; } }
        AcColor IAcadLayer.color { get { return (AcColor)Color.ColorIndex; } set { Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, (short)value); } }
        bool IAcadLayer.LayerOn { get { return !IsOff; } set { IsOff = !value; } }
        bool IAcadLayer.Lock { get { return IsLocked; } set { IsLocked = value; } }
        bool IAcadLayer.Freeze { get { return IsFrozen; } set { IsFrozen = value; } }
        ACAD_LWEIGHT IAcadLayer.Lineweight { get { return (ACAD_LWEIGHT)(int)LineWeight; } set { LineWeight = (LineWeight)(int)value; } }
        string IAcadLayer.Linetype
        {
            get { return LinetypeName; }
            set { var t = (LinetypeTable)Database.LinetypeTableId.Resolve(); LinetypeObjectId = t[value]; }
        }
        AcadAcCmColor IAcadLayer.TrueColor { get { return AcadAcCmColorClass.From(Color); } set { Color = ((AcadAcCmColorClass)value).ToColor(); } }
    }

    public partial class LinetypeTableRecord : AcadLineType
    {
        string IAcadLineType.Name { get { return Name; } }
        string IAcadLineType.Description { get { return AsciiDescription; } }
    }
    public partial class TextStyleTableRecord : AcadTextStyle { string IAcadTextStyle.Name { get { return Name; } } }
    public partial class DimStyleTableRecord : AcadDimStyle { string IAcadDimStyle.Name { get { return Name; } } }

    public partial class BlockTableRecord : AcadModelSpace, AcadBlock
    {
        string IAcadBlock.Name { get { return Name; } }
        int IAcadBlock.Count { get { return Entities.Count(); } }
        AcadEntity IAcadBlock.Item(object index) { return Entities.ElementAt(Convert.ToInt32(index)); }
        IEnumerator IEnumerable.GetEnumerator() { return Entities.ToList().GetEnumerator(); }
        T Add<T>(T e) where T : Entity
        {
            e.Layer = ((LayerTableRecord)Database.Clayer.Resolve()).Name;
            AppendEntity(e);
            return e;
        }
        AcadLine IAcadBlock.AddLine(object s, object e) { return Add(new Line(Entity.Pt(s), Entity.Pt(e))); }
        AcadLWPolyline IAcadBlock.AddLightWeightPolyline(object vertices)
        {
            var p = new Polyline();
            ((AcadLWPolyline)p).Coordinates = vertices;
            return Add(p);
        }
        AcadPoint IAcadBlock.AddPoint(object point) { return Add(new DBPoint(Entity.Pt(point))); }
        AcadText IAcadBlock.AddText(string text, object insertion, double height) { return Add(new DBText { TextString = text, Position = Entity.Pt(insertion), Height = height }); }
        AcadTable IAcadBlock.AddTable(object insertion, int rows, int cols, double rowHeight, double colWidth) { return Add(new Table(Entity.Pt(insertion), rows, cols, rowHeight, colWidth)); }
        AcadDimAligned IAcadBlock.AddDimAligned(object p1, object p2, object textPos)
        {
            return Add(new AlignedDimension { XLine1Point = Entity.Pt(p1), XLine2Point = Entity.Pt(p2), DimLinePoint = Entity.Pt(textPos) });
        }
        /// <summary>Inserts a block of this drawing, or a drawing file as a block (with the blocks it defines).</summary>
        AcadBlockReference IAcadBlock.InsertBlock(object insertion, string name, double xs, double ys, double zs, double rotation, object password)
        {
            var bt = (BlockTable)Database.BlockTableId.Resolve();
            string blockName = System.IO.Path.GetFileNameWithoutExtension(name);
            if (name.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) || System.IO.File.Exists(name))
                Database.ImportBlocks(Database.Open(name), blockName);
            // Only xs becomes the scale on all three axes; ys, zs and the password are ignored,
            // whereas AutoCAD scales each axis by its own factor.
            var r = new BlockReference(Entity.Pt(insertion), bt[blockName]) { Rotation = rotation, ScaleFactors = new Scale3d(xs) };
            return Add(r);
        }
    }

    public partial class Database
    {
        /// <summary>Copies the other drawing's block definitions that this one lacks, and its model space as a block of the given name.</summary>
        internal void ImportBlocks(Database source, string asBlock)
        {
            var bt = (BlockTable)BlockTableId.Resolve();
            foreach (var b in source.Objects.OfType<BlockTableRecord>())
            {
                string name = b.Name == BlockTableRecord.ModelSpace ? asBlock : b.Name;
                if (b.Name == BlockTableRecord.PaperSpace || bt.Has(name)) continue;
                var copy = new BlockTableRecord { Name = name, Origin = b.Name == BlockTableRecord.ModelSpace ? Point3d.Origin : b.Origin };
                bt.Add(copy);
                foreach (var e in b.Entities)
                {
                    var c = (Entity)e.Clone();
                    c.xdata = new List<TypedValue>(e.xdata);
                    if (!Layers.Has(c.Layer)) Layers.Add(new LayerTableRecord { Name = c.Layer });
                    copy.AppendEntity(c);
                }
            }
        }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    /// <summary>A COM collection over some objects of the drawing.</summary>
    class ComCollection<T> : IEnumerable where T : class
    {
        protected readonly Func<IEnumerable<T>> items;
        protected readonly Func<T, string> nameOf;
        public ComCollection(Func<IEnumerable<T>> items, Func<T, string> nameOf) { this.items = items; this.nameOf = nameOf; }
        public int Count { get { return items().Count(); } }
        public T Get(object index)
        {
            if (index is string)
            {
                var r = items().FirstOrDefault(x => string.Equals(nameOf(x), (string)index, StringComparison.OrdinalIgnoreCase));
                if (r == null) throw new ArgumentException("Key not found: " + index);
                return r;
            }
            return items().ElementAt(Convert.ToInt32(index));
        }
        public IEnumerator GetEnumerator() { return items().ToList().GetEnumerator(); }
        // IAcadObject members of a collection object
        public long ObjectID { get { return 0; } }
        /// <summary>
        /// A collection here has id 0, an empty handle, no xdata, and ignores Delete, Erase and
        /// SetXData, whereas AutoCAD's collection objects are database tables with their own id and
        /// handle.
        /// </summary>
        public string Handle { get { return ""; } }
        public string ObjectName { get { return GetType().Name; } }
        public void Delete() { }
        public void Erase() { }
        public void GetXData(string appName, out object xdataType, out object xdataValue) { xdataType = null; xdataValue = null; }
        public void SetXData(object xdataType, object xdataValue) { }
    }

    class BlocksCollection : ComCollection<BlockTableRecord>, AcadBlocks
    {
        public BlocksCollection(Database db) : base(() => db.Objects.OfType<BlockTableRecord>(), b => b.Name) { }
        public AcadBlock Item(object index) { return Get(index); }
    }
    class LayersCollection : ComCollection<LayerTableRecord>, AcadLayers
    {
        readonly Database db;
        public LayersCollection(Database db) : base(() => db.Objects.OfType<LayerTableRecord>(), l => l.Name) { this.db = db; }
        public AcadLayer Item(object index) { return Get(index); }
        public AcadLayer Add(string name)
        {
            if (db.Layers.Has(name)) return (LayerTableRecord)db.Layers[name].Resolve();
            var l = new LayerTableRecord { Name = name };
            db.Layers.Add(l);
            return l;
        }
    }
    class LinetypesCollection : ComCollection<LinetypeTableRecord>, AcadLineTypes
    {
        readonly Database db;
        public LinetypesCollection(Database db) : base(() => db.Objects.OfType<LinetypeTableRecord>(), l => l.Name) { this.db = db; }
        public AcadLineType Item(object index) { return Get(index); }
        public AcadLineType Add(string name) { var t = new LinetypeTableRecord { Name = name }; ((LinetypeTable)db.LinetypeTableId.Resolve()).Add(t); return t; }
        /// <summary>Loads a linetype by name (the stand-in has no .lin files: the name is enough).</summary>
        public void Load(string name, string fileName) { var t = (LinetypeTable)db.LinetypeTableId.Resolve(); if (!t.Has(name)) Add(name); }
    }
    class TextStylesCollection : ComCollection<TextStyleTableRecord>, AcadTextStyles
    { public TextStylesCollection(Database db) : base(() => db.Objects.OfType<TextStyleTableRecord>(), s => s.Name) { } }
    class DimStylesCollection : ComCollection<DimStyleTableRecord>, AcadDimStyles
    { public DimStylesCollection(Database db) : base(() => db.Objects.OfType<DimStyleTableRecord>(), s => s.Name) { } }

    /// <summary>ObjectDBX's off-screen document: a drawing file read without opening it in the editor.</summary>
    public partial class AxDbDocumentImpl : AxDbDocument
    {
        Database db = new Database();
        public string Name { get; private set; }
        /// <summary>
        /// The password is ignored, whereas AutoCAD uses it to open a protected drawing.
        /// </summary>
        public void Open(string fileName, object password = null) { db = Database.Open(fileName); Name = fileName; }
        public AcadModelSpace ModelSpace { get { return db.ModelSpace; } }
        public AcadBlocks Blocks { get { return new BlocksCollection(db); } }
        public AcadLayers Layers { get { return new LayersCollection(db); } }
        public AcadLineTypes Linetypes { get { return new LinetypesCollection(db); } }
        public AcadTextStyles TextStyles { get { return new TextStylesCollection(db); } }
        public AcadDimStyles DimStyles { get { return new DimStylesCollection(db); } }
        public AcadObject ObjectIdToObject(long id) { return (AcadObject)new ObjectId(new IntPtr(id)).Resolve(); }
        public AcadObject HandleToObject(string handle) { return (AcadObject)db.GetObjectId(false, Handle.Parse(handle), 0).Resolve(); }
    }
}
