// Stand-in for AutoCAD's drawing objects: the entities, symbol tables and data records that the
// plug-in reads and writes, each reading and writing its own line of the drawing file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class Drawable : RXObject
    {
        public Autodesk.AutoCAD.DatabaseServices.ObjectId Id { get { return ((Autodesk.AutoCAD.DatabaseServices.DBObject)(object)this).ObjectId; } }
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByBlock = 0xC1, ByLayer = 0xC0, ByColor = 0xC2, ByAci = 0xC3, None = 0xC8 }

    public struct EntityColor
    {
        public EntityColor(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }
        public ColorMethod ColorMethod { get; private set; }
        public short ColorIndex { get; private set; }
    }

    public sealed class Color : RXObject
    {
        static readonly System.Drawing.Color[] aci = { System.Drawing.Color.Black, System.Drawing.Color.Red, System.Drawing.Color.Yellow, System.Drawing.Color.Lime, System.Drawing.Color.Cyan, System.Drawing.Color.Blue, System.Drawing.Color.Magenta, System.Drawing.Color.White };
        public ColorMethod ColorMethod { get; private set; }
        public short ColorIndex { get; private set; }
        public byte Red { get; private set; }
        public byte Green { get; private set; }
        public byte Blue { get; private set; }
        public bool IsByLayer { get { return ColorMethod == ColorMethod.ByLayer; } }
        public bool IsByBlock { get { return ColorMethod == ColorMethod.ByBlock; } }
        public bool IsByAci { get { return ColorMethod == ColorMethod.ByAci; } }

        public static Color FromColorIndex(ColorMethod method, short index)
        {
            if (method == ColorMethod.ByLayer) index = 256;
            else if (method == ColorMethod.ByBlock) index = 0;
            var c = new Color { ColorMethod = method, ColorIndex = index };
            var rgb = c.ColorValue; c.Red = rgb.R; c.Green = rgb.G; c.Blue = rgb.B;
            return c;
        }
        public static Color FromRgb(byte r, byte g, byte b) { return new Color { ColorMethod = ColorMethod.ByColor, Red = r, Green = g, Blue = b, ColorIndex = 256 }; }
        public static Color FromColor(System.Drawing.Color c) { return FromRgb(c.R, c.G, c.B); }
        public System.Drawing.Color ColorValue
        {
            get
            {
                if (ColorMethod == ColorMethod.ByColor) return System.Drawing.Color.FromArgb(Red, Green, Blue);
                if (ColorIndex >= 1 && ColorIndex <= 7) return aci[ColorIndex];
                // Indexes 8 to 255 get a color computed from the index in this stub, not AutoCAD's
                // fixed palette, so ColorValue and Red, Green and Blue for these indexes do not
                // match what AutoCAD reports.
                if (ColorIndex > 7 && ColorIndex < 256) { int g = (ColorIndex * 37) % 256; return System.Drawing.Color.FromArgb(g, 255 - g, (g * 3) % 256); }
                return System.Drawing.Color.White;
            }
        }
        public EntityColor EntityColor { get { return new EntityColor(ColorMethod, ColorIndex); } }
        public string ColorNameForDisplay
        {
            get
            {
                if (IsByLayer) return "ByLayer";
                if (IsByBlock) return "ByBlock";
                if (ColorMethod == ColorMethod.ByColor) return Red + "," + Green + "," + Blue;
                string[] names = { "", "red", "yellow", "green", "cyan", "blue", "magenta", "white" };
                return ColorIndex >= 1 && ColorIndex <= 7 ? names[ColorIndex] : ColorIndex.ToString();
            }
        }
        /// <summary>The drawing file's form: bylayer, byblock, an index, or r,g,b.</summary>
        public override string ToString()
        {
            if (IsByLayer) return "bylayer";
            if (IsByBlock) return "byblock";
            if (ColorMethod == ColorMethod.ByColor) return Red + "," + Green + "," + Blue;
            return ColorIndex.ToString();
        }
        public static Color Parse(string s)
        {
            if (s == null || s.Equals("bylayer", StringComparison.OrdinalIgnoreCase)) return FromColorIndex(ColorMethod.ByLayer, 256);
            if (s.Equals("byblock", StringComparison.OrdinalIgnoreCase)) return FromColorIndex(ColorMethod.ByBlock, 0);
            var p = s.Split(',');
            if (p.Length == 3) return FromRgb(byte.Parse(p[0]), byte.Parse(p[1]), byte.Parse(p[2]));
            return FromColorIndex(ColorMethod.ByAci, short.Parse(s));
        }
        public override bool Equals(object obj) { var c = obj as Color; return c != null && c.ToString() == ToString(); }
        public override int GetHashCode() { return ToString().GetHashCode(); }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum LineWeight
    {
        ByLineWeightDefault = -3, ByBlock = -2, ByLayer = -1,
        LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9, LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18,
        LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30, LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50,
        LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70, LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100,
        LineWeight106 = 106, LineWeight120 = 120, LineWeight140 = 140, LineWeight158 = 158, LineWeight200 = 200, LineWeight211 = 211
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        internal static Extents3d Of(IEnumerable<Point3d> points)
        {
            var l = points.ToList();
            if (l.Count == 0) return new Extents3d(Point3d.Origin, Point3d.Origin);
            return new Extents3d(new Point3d(l.Min(p => p.X), l.Min(p => p.Y), l.Min(p => p.Z)), new Point3d(l.Max(p => p.X), l.Max(p => p.Y), l.Max(p => p.Z)));
        }
    }

    public abstract partial class Entity : DBObject
    {
        string layer = "0";
        public string Layer
        {
            get { return layer; }
            set
            {
                if (Database != null && !Database.Layers.Has(value)) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.KeyNotFound, "No layer " + value);
                layer = value;
            }
        }
        public ObjectId LayerId
        {
            get { var db = Database ?? HostApplicationServices.WorkingDatabase; return db.Layers.Has(layer) ? db.Layers[layer] : ObjectId.Null; }
            set { layer = ((LayerTableRecord)value.Resolve()).Name; }
        }
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        /// <summary>
        /// Setting 256 or 0 here gives a ByAci color with that index, so IsByLayer and IsByBlock
        /// stay false; AutoCAD treats 256 as ByLayer and 0 as ByBlock.
        /// </summary>
        public int ColorIndex { get { return Color.ColorIndex; } set { Color = Color.FromColorIndex(ColorMethod.ByAci, (short)value); } }
        public string Linetype { get; set; } = "ByLayer";
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        public bool Visible { get; set; } = true;
        public bool IsHighlighted { get; private set; }
        public void Highlight() { IsHighlighted = true; }
        public void Unhighlight() { IsHighlighted = false; }

        /// <summary>
        /// Does nothing in this stub; in AutoCAD it sets the entity's layer, color, linetype,
        /// lineweight and similar properties from the database's current settings.
        /// </summary>
        public void SetDatabaseDefaults() { }
        public virtual void TransformBy(Matrix3d transform) { }
        /// <summary>The points that bound the entity.</summary>
        internal virtual IEnumerable<Point3d> ExtentPoints() { return Enumerable.Empty<Point3d>(); }
        public Extents3d GeometricExtents { get { return Extents3d.Of(ExtentPoints()); } }
        /// <summary>
        /// Polyline does not override this, so exploding a polyline throws here, while AutoCAD
        /// explodes it into lines and arcs.
        /// </summary>
        public virtual void Explode(DBObjectCollection entitySet) { throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.NotApplicable); }

        internal protected override void ReadFields(DwgFields f)
        {
            layer = f.GetString("layer", "0");
            Color = Color.Parse(f.GetString("color"));
            Linetype = f.GetString("linetype", "ByLayer");
            LineWeight = (LineWeight)f.GetInt("lineweight", -1);
            Visible = !f.GetBool("invisible");
            ReadXData(f);
        }
        internal protected override void WriteFields(DwgFields f)
        {
            f.Set("layer", layer);
            if (!Color.IsByLayer) f.Set("color", Color.ToString());
            if (Linetype != "ByLayer") f.Set("linetype", Linetype);
            if (LineWeight != LineWeight.ByLayer) f.Set("lineweight", (int)LineWeight);
            if (!Visible) f.Set("invisible", true);
            WriteXData(f);
        }
    }

    public abstract partial class Curve : Entity
    {
        public virtual Point3d StartPoint { get; set; }
        public virtual Point3d EndPoint { get; set; }
        public virtual bool Closed { get { return StartPoint.IsEqualTo(EndPoint); } set { } }
        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { StartPoint, EndPoint }; }
    }

    [DxfName("LINE")]
    public partial class Line : Curve
    {
        public Line() { }
        public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public double Length { get { return StartPoint.DistanceTo(EndPoint); } }
        public Vector3d Delta { get { return EndPoint - StartPoint; } }
        public double Angle { get { var a = Math.Atan2(EndPoint.Y - StartPoint.Y, EndPoint.X - StartPoint.X); return a < 0 ? a + 2 * Math.PI : a; } }
        public override void TransformBy(Matrix3d m) { StartPoint = StartPoint.TransformBy(m); EndPoint = EndPoint.TransformBy(m); }
        internal protected override void ReadFields(DwgFields f) { base.ReadFields(f); StartPoint = f.GetPoint("start"); EndPoint = f.GetPoint("end"); }
        internal protected override void WriteFields(DwgFields f) { base.WriteFields(f); f.Set("start", StartPoint); f.Set("end", EndPoint); }
    }

    [DxfName("CIRCLE")]
    public partial class Circle : Curve
    {
        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Normal = normal; Radius = radius; }
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Radius { get; set; }
        public override Point3d StartPoint { get { return Center + new Vector3d(Radius, 0, 0); } set { } }
        public override Point3d EndPoint { get { return StartPoint; } set { } }
        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { Center - new Vector3d(Radius, Radius, 0), Center + new Vector3d(Radius, Radius, 0) }; }
        public override void TransformBy(Matrix3d m) { var r = Center + new Vector3d(Radius, 0, 0); Center = Center.TransformBy(m); Radius = Center.DistanceTo(r.TransformBy(m)); }
        internal protected override void ReadFields(DwgFields f) { base.ReadFields(f); Center = f.GetPoint("center"); Radius = f.GetDouble("radius"); }
        internal protected override void WriteFields(DwgFields f) { base.WriteFields(f); f.Set("center", Center); f.Set("radius", Radius); }
    }

    [DxfName("ARC")]
    public partial class Arc : Curve
    {
        public Arc() { }
        public Arc(Point3d center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        /// <summary>
        /// The normal argument is ignored in this stub, and Normal always returns the Z axis, so
        /// every arc lies parallel to the XY plane; AutoCAD's constructor uses the given normal.
        /// </summary>
        public Arc(Point3d center, Vector3d normal, double radius, double startAngle, double endAngle) : this(center, radius, startAngle, endAngle) { }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        /// <summary>Angles in radians, counter-clockwise from the X axis; the arc runs counter-clockwise from start to end.</summary>
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public Vector3d Normal { get { return Vector3d.ZAxis; } }
        public double TotalAngle { get { var a = EndAngle - StartAngle; while (a <= 0) a += 2 * Math.PI; while (a > 2 * Math.PI) a -= 2 * Math.PI; return a; } }
        public double Length { get { return Radius * TotalAngle; } }
        Point3d At(double angle) { return new Point3d(Center.X + Radius * Math.Cos(angle), Center.Y + Radius * Math.Sin(angle), Center.Z); }
        public override Point3d StartPoint { get { return At(StartAngle); } set { } }
        public override Point3d EndPoint { get { return At(EndAngle); } set { } }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            yield return StartPoint; yield return EndPoint;
            for (int q = 0; q < 4; q++)
            {
                double a = q * Math.PI / 2, rel = a - StartAngle;
                while (rel < 0) rel += 2 * Math.PI;
                if (rel <= TotalAngle) yield return At(a);
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            var s = StartPoint.TransformBy(m); var e = EndPoint.TransformBy(m); Center = Center.TransformBy(m);
            // Radius is left unchanged here, so a scaling moves the center and recomputes the
            // angles but does not resize the arc, unlike AutoCAD, which scales the arc.
            StartAngle = Math.Atan2(s.Y - Center.Y, s.X - Center.X); EndAngle = Math.Atan2(e.Y - Center.Y, e.X - Center.X);
        }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); Center = f.GetPoint("center"); Radius = f.GetDouble("radius");
            StartAngle = f.GetDouble("startangle"); EndAngle = f.GetDouble("endangle");
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("center", Center); f.Set("radius", Radius); f.Set("startangle", StartAngle); f.Set("endangle", EndAngle);
        }
    }

    public enum SegmentType { Line = 0, Arc = 1, Coincident = 2, Point = 3, Empty = 4 }

    [DxfName("LWPOLYLINE")]
    public partial class Polyline : Curve
    {
        internal struct Vertex { public Point2d Point; public double Bulge, StartWidth, EndWidth; }
        internal List<Vertex> vertices = new List<Vertex>();
        public Polyline() { }
        public Polyline(int vertices) { }
        public int NumberOfVertices { get { return vertices.Count; } }
        bool closed;
        public override bool Closed { get { return closed; } set { closed = value; } }
        public double Elevation { get; set; }
        public double ConstantWidth { get; set; }
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        { vertices.Insert(index, new Vertex { Point = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth }); }
        public void RemoveVertexAt(int index) { vertices.RemoveAt(index); }
        public Point2d GetPoint2dAt(int index) { return vertices[index].Point; }
        public Point3d GetPoint3dAt(int index) { var p = vertices[index].Point; return new Point3d(p.X, p.Y, Elevation); }
        public void SetPointAt(int index, Point2d pt) { var v = vertices[index]; v.Point = pt; vertices[index] = v; }
        public double GetBulgeAt(int index) { return vertices[index].Bulge; }
        public void SetBulgeAt(int index, double bulge) { var v = vertices[index]; v.Bulge = bulge; vertices[index] = v; }
        public double GetStartWidthAt(int index) { return vertices[index].StartWidth; }
        public double GetEndWidthAt(int index) { return vertices[index].EndWidth; }
        public int NumberOfSegments { get { return vertices.Count < 2 ? 0 : (closed ? vertices.Count : vertices.Count - 1); } }
        public override Point3d StartPoint { get { return vertices.Count == 0 ? Point3d.Origin : GetPoint3dAt(0); } set { SetPointAt(0, new Point2d(value.X, value.Y)); } }
        public override Point3d EndPoint
        {
            get { return vertices.Count == 0 ? Point3d.Origin : (closed ? GetPoint3dAt(0) : GetPoint3dAt(vertices.Count - 1)); }
            set { SetPointAt(vertices.Count - 1, new Point2d(value.X, value.Y)); }
        }
        internal Point2d SegmentEnd(int i) { return vertices[(i + 1) % vertices.Count].Point; }
        public double Length { get { return Spans().Sum(s => s.Length); } }
        public SegmentType GetSegmentType(int index)
        {
            if (index >= NumberOfSegments) return SegmentType.Empty;
            if (vertices[index].Point.GetDistanceTo(SegmentEnd(index)) < 1e-10) return SegmentType.Coincident;
            return Math.Abs(vertices[index].Bulge) < 1e-12 ? SegmentType.Line : SegmentType.Arc;
        }
        /// <summary>
        /// Only the vertices count toward the extents in this stub, so a bulged segment that bows
        /// past its end points is not included; AutoCAD's extents cover the arc segments.
        /// </summary>
        internal override IEnumerable<Point3d> ExtentPoints() { return Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt); }
        public override void TransformBy(Matrix3d m)
        {
            for (int i = 0; i < vertices.Count; i++) { var p = GetPoint3dAt(i).TransformBy(m); SetPointAt(i, new Point2d(p.X, p.Y)); }
        }
        protected override void CloneData(DBObject source) { vertices = new List<Vertex>(((Polyline)source).vertices); }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            closed = f.GetBool("closed"); Elevation = f.GetDouble("elevation"); ConstantWidth = f.GetDouble("width");
            var bulges = f.GetList("bulges");
            int i = 0;
            foreach (var s in f.GetList("vertices"))
            {
                var p = DwgFields.ParsePoint(s);
                AddVertexAt(vertices.Count, new Point2d(p.X, p.Y), i < bulges.Count ? double.Parse(bulges[i], System.Globalization.CultureInfo.InvariantCulture) : 0, 0, 0);
                i++;
            }
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.SetList("vertices", vertices.Select(v => DwgFields.Format(v.Point.X) + "," + DwgFields.Format(v.Point.Y)));
            if (vertices.Any(v => v.Bulge != 0)) f.SetList("bulges", vertices.Select(v => DwgFields.Format(v.Bulge)));
            if (closed) f.Set("closed", true);
            if (Elevation != 0) f.Set("elevation", Elevation);
            if (ConstantWidth != 0) f.Set("width", ConstantWidth);
        }
    }

    [DxfName("POINT")]
    public partial class DBPoint : Entity
    {
        public DBPoint() { }
        public DBPoint(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { Position }; }
        public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); }
        internal protected override void ReadFields(DwgFields f) { base.ReadFields(f); Position = f.GetPoint("position"); }
        internal protected override void WriteFields(DwgFields f) { base.WriteFields(f); f.Set("position", Position); }
    }

    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum AttachmentPoint { TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 7, BottomCenter = 8, BottomRight = 9, BaseLeft = 10, BaseCenter = 11, BaseRight = 12 }

    [DxfName("TEXT")]
    public partial class DBText : Entity
    {
        public string TextString { get; set; } = "";
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public ObjectId TextStyleId { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            // The width is estimated as 0.8 of the height per character and the alignment modes
            // are ignored, while AutoCAD measures the text with the style's font. Example: "ABC"
            // at height 2.5 spans 6 units here.
            double w = Height * 0.8 * TextString.Length;
            return new[] { Position, Position + new Vector3d(w * Math.Cos(Rotation), w * Math.Sin(Rotation), 0), Position + new Vector3d(-Height * Math.Sin(Rotation), Height * Math.Cos(Rotation), 0) };
        }
        /// <summary>
        /// The height is not changed here, so a scaling moves and turns the text but keeps its
        /// size; AutoCAD scales the height.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            var direction = m * new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0);
            Position = Position.TransformBy(m); AlignmentPoint = AlignmentPoint.TransformBy(m); Rotation = Math.Atan2(direction.Y, direction.X);
        }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); TextString = f.GetString("text", ""); Position = f.GetPoint("position"); Height = f.GetDouble("height", 2.5); Rotation = f.GetDouble("rotation");
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("text", TextString); f.Set("position", Position); f.Set("height", Height); if (Rotation != 0) f.Set("rotation", Rotation);
        }
    }

    [DxfName("MTEXT")]
    public partial class MText : Entity
    {
        public string Contents { get; set; } = "";
        /// <summary>The contents without format codes.</summary>
        public string Text { get { return System.Text.RegularExpressions.Regex.Replace(Contents, @"\\[A-Za-z][^;\\]*;|[{}]", ""); } }
        public Point3d Location { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public double Width { get; set; }
        public double Rotation { get; set; }
        public ObjectId TextStyleId { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        /// <summary>
        /// Width and height are estimated from the character and line counts, not from the font as
        /// in AutoCAD, so GetBoundingPoints and the extents only approximate AutoCAD's values.
        /// </summary>
        internal double ActualWidth { get { return Math.Max(Width, TextHeight * 0.8 * Text.Split('\n').Max(l => l.Length)); } }
        internal double ActualHeight { get { return TextHeight * 1.6 * Text.Split('\n').Length; } }
        public Point3dCollection GetBoundingPoints()
        {
            // top-left, top-right, bottom-left, bottom-right, placed by the attachment point
            int a = (int)Attachment; if (a > 9) a -= 3;
            double w = ActualWidth, h = ActualHeight;
            double dx = -w * (((a - 1) % 3) / 2.0), dy = h * (((a - 1) / 3) / 2.0);
            var c = Math.Cos(Rotation); var s = Math.Sin(Rotation);
            Func<double, double, Point3d> at = (x, y) => Location + new Vector3d((x + dx) * c - (y + dy) * s, (x + dx) * s + (y + dy) * c, 0);
            var r = new Point3dCollection();
            r.Add(at(0, 0)); r.Add(at(w, 0)); r.Add(at(0, -h)); r.Add(at(w, -h));
            return r;
        }
        internal override IEnumerable<Point3d> ExtentPoints() { return GetBoundingPoints().Cast<Point3d>(); }
        /// <summary>
        /// As with DBText, TextHeight and Width are left unchanged under a scaling here, unlike
        /// AutoCAD.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            var direction = m * new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0);
            Location = Location.TransformBy(m); Rotation = Math.Atan2(direction.Y, direction.X);
        }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); Contents = f.GetString("text", ""); Location = f.GetPoint("location"); TextHeight = f.GetDouble("height", 2.5);
            Rotation = f.GetDouble("rotation"); Attachment = (AttachmentPoint)f.GetInt("attachment", 1); Width = f.GetDouble("width");
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("text", Contents); f.Set("location", Location); f.Set("height", TextHeight);
            if (Rotation != 0) f.Set("rotation", Rotation);
            if (Attachment != AttachmentPoint.TopLeft) f.Set("attachment", (int)Attachment);
            if (Width != 0) f.Set("width", Width);
        }
    }

    // ---- symbol tables ----

    public abstract partial class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
        internal protected override void ReadFields(DwgFields f) { Name = f.GetString("name"); }
        internal protected override void WriteFields(DwgFields f) { f.Set("name", Name); }
    }

    public abstract partial class SymbolTable : DBObject, IEnumerable
    {
        readonly List<ObjectId> records = new List<ObjectId>();
        internal abstract Type RecordType { get; }
        IEnumerable<SymbolTableRecord> Live { get { return records.Select(id => id.Resolve() as SymbolTableRecord).Where(r => r != null && !r.IsErased); } }
        public bool Has(string name) { return Live.Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public bool Has(ObjectId id) { return records.Contains(id); }
        public ObjectId this[string name]
        {
            get
            {
                var r = Live.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (r == null) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.KeyNotFound, "No " + name);
                return r.ObjectId;
            }
        }
        public ObjectId Add(SymbolTableRecord record)
        {
            if (record.ObjectId.IsNull) Database.AddObject(record);
            record.OwnerId = ObjectId;
            if (!records.Contains(record.ObjectId)) records.Add(record.ObjectId);
            return record.ObjectId;
        }
        public IEnumerator GetEnumerator() { return Live.Select(r => r.ObjectId).ToList().GetEnumerator(); }
    }

    public class BlockTable : SymbolTable { internal override Type RecordType { get { return typeof(BlockTableRecord); } } }
    public class LayerTable : SymbolTable { internal override Type RecordType { get { return typeof(LayerTableRecord); } } }
    public class LinetypeTable : SymbolTable { internal override Type RecordType { get { return typeof(LinetypeTableRecord); } } }
    public class TextStyleTable : SymbolTable { internal override Type RecordType { get { return typeof(TextStyleTableRecord); } } }
    public class DimStyleTable : SymbolTable { internal override Type RecordType { get { return typeof(DimStyleTableRecord); } } }

    [DxfName("LAYER")]
    public partial class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public ObjectId LinetypeObjectId { get; set; }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
        public bool IsHidden { get; set; }
        internal string LinetypeName { get { var lt = LinetypeObjectId.Resolve() as LinetypeTableRecord; return lt == null ? "Continuous" : lt.Name; } }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); Color = Color.Parse(f.GetString("color", "7")); LineWeight = (LineWeight)f.GetInt("lineweight", -3);
            IsOff = f.GetBool("off"); IsFrozen = f.GetBool("frozen"); IsLocked = f.GetBool("locked");
            var lt = f.GetString("linetype");
            if (lt != null) f.Fixups.Add(() => { var t = (LinetypeTable)Database.LinetypeTableId.Resolve(); if (t.Has(lt)) LinetypeObjectId = t[lt]; });
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("color", Color.ToString()); f.Set("linetype", LinetypeName);
            if (LineWeight != LineWeight.ByLineWeightDefault) f.Set("lineweight", (int)LineWeight);
            if (IsOff) f.Set("off", true); if (IsFrozen) f.Set("frozen", true); if (IsLocked) f.Set("locked", true);
        }
    }

    [DxfName("LTYPE")]
    public partial class LinetypeTableRecord : SymbolTableRecord
    {
        public string AsciiDescription { get; set; } = "";
        internal protected override void ReadFields(DwgFields f) { base.ReadFields(f); AsciiDescription = f.GetString("description", ""); }
        internal protected override void WriteFields(DwgFields f) { base.WriteFields(f); if (AsciiDescription != "") f.Set("description", AsciiDescription); }
    }

    [DxfName("STYLE")]
    public partial class TextStyleTableRecord : SymbolTableRecord
    {
        public string FileName { get; set; } = "txt";
        public double TextSize { get; set; }
        internal protected override void ReadFields(DwgFields f) { base.ReadFields(f); FileName = f.GetString("font", "txt"); TextSize = f.GetDouble("size"); }
        internal protected override void WriteFields(DwgFields f) { base.WriteFields(f); f.Set("font", FileName); if (TextSize != 0) f.Set("size", TextSize); }
    }

    [DxfName("DIMSTYLE")]
    public partial class DimStyleTableRecord : SymbolTableRecord { }

    [DxfName("BLOCK")]
    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        readonly List<ObjectId> entities = new List<ObjectId>();
        public Point3d Origin { get; set; }
        public bool IsLayout { get { return Name != null && (Name.StartsWith(ModelSpace, StringComparison.OrdinalIgnoreCase) || Name.StartsWith(PaperSpace, StringComparison.OrdinalIgnoreCase)); } }
        public bool IsAnonymous { get { return Name != null && Name.StartsWith("*") && !IsLayout; } }
        public int Count { get { return entities.Count; } }
        public ObjectId AppendEntity(Entity entity)
        {
            if (entity.ObjectId.IsNull) Database.AddObject(entity);
            entity.OwnerId = ObjectId;
            if (!entities.Contains(entity.ObjectId)) entities.Add(entity.ObjectId);
            return entity.ObjectId;
        }
        internal void RemoveEntity(ObjectId id) { entities.Remove(id); }
        /// <summary>The live entities; as AutoCAD's iterator, it also visits entities appended while it runs.</summary>
        public IEnumerator GetEnumerator()
        {
            ObjectId last = ObjectId.Null;
            for (int i = 0; ; i++)
            {
                if (!last.IsNull) { int at = entities.IndexOf(last); if (at >= 0) i = at + 1; else i--; }
                if (i >= entities.Count) yield break;
                last = entities[i];
                var o = last.Resolve();
                if (o != null && !o.IsErased) yield return last;
            }
        }
        internal IEnumerable<Entity> Entities { get { return entities.Select(id => id.Resolve() as Entity).Where(e => e != null && !e.IsErased); } }
        internal protected override void ReadFields(DwgFields f) { base.ReadFields(f); Origin = f.GetPoint("origin"); }
        internal protected override void WriteFields(DwgFields f) { base.WriteFields(f); if (Origin != Point3d.Origin) f.Set("origin", Origin); }
    }

    [DxfName("INSERT")]
    public partial class BlockReference : Entity
    {
        public BlockReference() { }
        public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; BlockTableRecord = blockTableRecord; }
        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public string Name { get { var b = BlockTableRecord.Resolve() as BlockTableRecord; return b == null ? "" : b.Name; } }
        public Matrix3d BlockTransform
        {
            get
            {
                var b = BlockTableRecord.Resolve() as BlockTableRecord;
                var origin = b == null ? Point3d.Origin : b.Origin;
                // Only ScaleFactors.X is used, so every block is scaled uniformly and the Y and Z
                // factors and the normal are ignored; AutoCAD applies all three factors. Writing
                // and reading also keep only the X factor.
                return Matrix3d.Displacement(Position - Point3d.Origin) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin)
                    * Matrix3d.Scaling(ScaleFactors.X, Point3d.Origin) * Matrix3d.Displacement(Point3d.Origin - origin);
            }
        }
        public override void Explode(DBObjectCollection entitySet)
        {
            var b = BlockTableRecord.Resolve() as BlockTableRecord;
            if (b == null) return;
            var m = BlockTransform;
            foreach (var e in b.Entities)
            {
                var c = (Entity)e.Clone();
                c.TransformBy(m);
                // Entities on layer 0 are moved to the reference's layer in this stub; AutoCAD's
                // Explode leaves them on layer 0.
                if (c.Layer == "0") c.Layer = Layer;
                entitySet.Add(c);
            }
        }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            var parts = new DBObjectCollection();
            Explode(parts);
            var pts = parts.Cast<Entity>().SelectMany(e => e.ExtentPoints()).ToList();
            return pts.Count > 0 ? pts : new List<Point3d> { Position };
        }
        public override void TransformBy(Matrix3d m)
        {
            // Only Position and Rotation follow the matrix here; ScaleFactors stay as they are,
            // while AutoCAD changes them when the transform scales.
            var x = Position + new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0);
            Position = Position.TransformBy(m); x = x.TransformBy(m);
            Rotation = Math.Atan2(x.Y - Position.Y, x.X - Position.X);
        }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); Position = f.GetPoint("position"); Rotation = f.GetDouble("rotation"); ScaleFactors = new Scale3d(f.GetDouble("scale", 1));
            f.GetId("block_def", id => BlockTableRecord = id);
            var name = f.GetString("name");
            if (name != null) f.Fixups.Add(() => BlockTableRecord = ((BlockTable)Database.BlockTableId.Resolve())[name]);
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("name", Name); f.Set("position", Position);
            if (Rotation != 0) f.Set("rotation", Rotation); if (ScaleFactors.X != 1) f.Set("scale", ScaleFactors.X);
        }
    }

    // ---- data records ----

    public enum DxfCode
    {
        Invalid = -9999, Text = 1, XRefPath = 1, ShapeName = 2, BlockName = 2, AttributeTag = 2, SymbolTableName = 2, Start = 0,
        LayerName = 8, XCoordinate = 10, Real = 40, Int16 = 70, Int32 = 90, Bool = 290, Int64 = 160, ColorName = 430,
        Operator = -4, SoftPointerId = 330, HardPointerId = 340, Handle = 5, ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001,
        ExtendedDataReal = 1040, ExtendedDataInteger16 = 1070, ExtendedDataInteger32 = 1071, ExtendedDataHandle = 1005
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public TypedValue(int typeCode) : this(typeCode, null) { }
        public short TypeCode { get; private set; }
        public object Value { get; private set; }
        public override string ToString() { return "(" + TypeCode + "," + Value + ")"; }
    }

    public class ResultBufferEnumerator : IEnumerator
    {
        readonly TypedValue[] values; int index = -1;
        internal ResultBufferEnumerator(TypedValue[] values) { this.values = values; }
        public TypedValue Current { get { return values[index]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++index < values.Length; }
        public void Reset() { index = -1; }
    }

    public class ResultBuffer : DisposableWrapper, IEnumerable
    {
        readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public void Add(TypedValue value) { values.Add(value); }
        public TypedValue[] AsArray() { return values.ToArray(); }
        public ResultBufferEnumerator GetEnumerator() { return new ResultBufferEnumerator(values.ToArray()); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
