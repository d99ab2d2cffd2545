// Stand-in for AutoCAD's command line: prompts print their message and read the next typed line
// (see README: Enter is the default, *Cancel* is Esc, points are x,y[,z], objects are handles).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }

    public class Keyword
    {
        public string GlobalName { get; set; }
        public string LocalName { get; set; }
        public string DisplayName { get; set; }
    }

    public class KeywordCollection : IEnumerable
    {
        readonly List<Keyword> items = new List<Keyword>();
        public void Add(string globalName) { Add(globalName, globalName, globalName); }
        public void Add(string globalName, string localName) { Add(globalName, localName, localName); }
        public void Add(string globalName, string localName, string displayName) { items.Add(new Keyword { GlobalName = globalName, LocalName = localName, DisplayName = displayName }); }
        public string Default { get; set; }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        /// <summary>The keyword that the typed text names: its local name or a leading part of it.</summary>
        internal Keyword Match(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            return items.FirstOrDefault(k => string.Equals(k.LocalName, text, StringComparison.OrdinalIgnoreCase) || string.Equals(k.GlobalName, text, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(k => k.LocalName.StartsWith(text, StringComparison.OrdinalIgnoreCase));
        }
        internal string Display { get { return items.Count == 0 ? "" : " [" + string.Join("/", items.Select(k => k.DisplayName)) + "]"; } }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; Keywords = new KeywordCollection(); }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; private set; }
        public bool AppendKeywordsToMessage { get; set; } = true;
        internal string Text { get { return (Message ?? "").TrimStart('\n') + (AppendKeywordsToMessage ? Keywords.Display : ""); } }
    }
    public abstract class PromptEditorOptions : PromptOptions { protected PromptEditorOptions(string message) : base(message) { } }
    public abstract class PromptNumericalOptions : PromptEditorOptions
    {
        protected PromptNumericalOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public bool UseDefaultValue { get; set; }
    }
    public class PromptDoubleOptions : PromptNumericalOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        double defaultValue;
        public double DefaultValue { get { return defaultValue; } set { defaultValue = value; UseDefaultValue = true; } }
    }
    public class PromptDistanceOptions : PromptDoubleOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
        public bool Only2d { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }
    public class PromptAngleOptions : PromptDoubleOptions { public PromptAngleOptions(string message) : base(message) { } }
    public class PromptIntegerOptions : PromptNumericalOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        int defaultValue;
        public int DefaultValue { get { return defaultValue; } set { defaultValue = value; UseDefaultValue = true; } }
        public int LowerLimit { get; set; } = int.MinValue;
        public int UpperLimit { get; set; } = int.MaxValue;
    }
    public class PromptStringOptions : PromptEditorOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
        public string DefaultValue { get; set; }
    }
    public class PromptKeywordOptions : PromptEditorOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
    }
    public class PromptPointOptions : PromptEditorOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public bool AllowArbitraryInput { get; set; }
        public bool AllowNone { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }
    public class PromptEntityOptions : PromptEditorOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> allowed = new List<KeyValuePair<Type, bool>>();
        public PromptEntityOptions(string message) : base(message) { }
        public string RejectMessage { get; private set; }
        public bool AllowNone { get; set; }
        public void SetRejectMessage(string message) { RejectMessage = message; }
        /// <summary>
        /// This stub accepts `AddAllowedClass` at any time. AutoCAD throws if `SetRejectMessage`
        /// has not been called first, so callers that work here must still set the reject message
        /// before adding classes.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch) { allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch)); }
        internal bool Allows(Type t) { return allowed.Count == 0 || allowed.Any(a => a.Value ? a.Key == t : a.Key.IsAssignableFrom(t)); }
    }
    public class PromptSelectionOptions : PromptOptions
    {
        public PromptSelectionOptions() : base("Select objects") { }
        public string MessageForAdding { get { return Message; } set { Message = value; } }
        public string MessageForRemoval { get; set; }
        public bool SingleOnly { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; private set; }
        public string StringResult { get; private set; }
    }
    public class PromptDoubleResult : PromptResult { internal PromptDoubleResult(PromptStatus s, double v, string t = null) : base(s, t) { Value = v; } public double Value { get; private set; } }
    public class PromptIntegerResult : PromptResult { internal PromptIntegerResult(PromptStatus s, int v, string t = null) : base(s, t) { Value = v; } public int Value { get; private set; } }
    public class PromptPointResult : PromptResult { internal PromptPointResult(PromptStatus s, Point3d v, string t = null) : base(s, t) { Value = v; } public Point3d Value { get; private set; } }
    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus s, ObjectId id, Point3d p, string t = null) : base(s, t) { ObjectId = id; PickedPoint = p; }
        public ObjectId ObjectId { get; private set; }
        public Point3d PickedPoint { get; private set; }
    }
    public class PromptSelectionResult : PromptResult
    {
        internal PromptSelectionResult(PromptStatus s, SelectionSet v) : base(s, null) { Value = v; }
        public SelectionSet Value { get; private set; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; private set; }
    }

    public abstract class SelectionSet : IEnumerable
    {
        public abstract int Count { get; }
        public abstract SelectedObject this[int index] { get; }
        public abstract ObjectId[] GetObjectIds();
        public IEnumerator GetEnumerator() { return GetObjectIds().Select(id => new SelectedObject(id)).GetEnumerator(); }
        internal static SelectionSet From(IEnumerable<ObjectId> ids) { return new Ids(ids.ToArray()); }
        class Ids : SelectionSet
        {
            readonly ObjectId[] ids;
            public Ids(ObjectId[] ids) { this.ids = ids; }
            public override int Count { get { return ids.Length; } }
            public override SelectedObject this[int index] { get { return new SelectedObject(ids[index]); } }
            public override ObjectId[] GetObjectIds() { return (ObjectId[])ids.Clone(); }
        }
    }

    /// <summary>A DXF filter: type (0) and layer (8) tests with wildcards, grouped by -4 operators.</summary>
    public class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value; }
        public TypedValue[] GetFilter() { return values; }
        public bool Accepts(Entity e)
        {
            int i = 0;
            var results = new List<bool>();
            while (i < values.Length) results.Add(Eval(e, ref i));
            return results.All(r => r);
        }
        bool Eval(Entity e, ref int i)
        {
            var v = values[i++];
            if (v.TypeCode == (int)DxfCode.Operator)
            {
                string op = ((string)v.Value).Trim().ToLowerInvariant();
                var inner = new List<bool>();
                while (i < values.Length && !(values[i].TypeCode == (int)DxfCode.Operator && ((string)values[i].Value).Trim().EndsWith(">")))
                    inner.Add(Eval(e, ref i));
                i++;
                switch (op)
                {
                    case "<or": return inner.Any(x => x);
                    case "<and": return inner.All(x => x);
                    case "<not": return !inner.All(x => x);
                    case "<xor": return inner.Count(x => x) == 1;
                }
                return false;
            }
            switch (v.TypeCode)
            {
                case 0: return Wildcard(Database.FileTypeName(e) ?? RXClass.For(e.GetType()).DxfName, (string)v.Value);
                case 8: return Wildcard(e.Layer, (string)v.Value);
                // Only type (0) and layer (8) codes are tested, and every other code passes.
                // AutoCAD applies the other DXF codes too, such as colour (62), so a filter on
                // them selects more here than it would there.
                default: return true;
            }
        }
        internal static bool Wildcard(string text, string pattern)
        {
            foreach (var p in pattern.Split(','))
            {
                var rx = "^" + System.Text.RegularExpressions.Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$";
                if (System.Text.RegularExpressions.Regex.IsMatch(text ?? "", rx, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) return true;
            }
            return false;
        }
    }

    /// <summary>Stand-in: prompts are typed in the console, so a dialog stays as it is while they are asked.</summary>
    public class EditorUserInteraction : DisposableWrapper { }

    public partial class Editor : DisposableWrapper
    {
        readonly Document document;
        internal Editor(Document document) { this.document = document; }
        /// <summary>
        /// Returns an empty object that neither hides nor restores the modal form. AutoCAD hides
        /// the dialog until the returned object is disposed. Disposing still matters for code that
        /// must also run there.
        /// </summary>
        public EditorUserInteraction StartUserInteraction(System.Windows.Forms.Control modalForm) { return new EditorUserInteraction(); }
        Database Db { get { return document.Database; } }
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public void WriteMessage(string message) { HostConsole.Write(message); }
        public void WriteMessage(string format, params object[] args) { HostConsole.Write(string.Format(format, args)); }
        /// <summary>
        /// Does nothing in this stub. In AutoCAD, `Regen` regenerates the drawing and
        /// `UpdateScreen` refreshes the display, so nothing visible can be checked through these
        /// calls here.
        /// </summary>
        public void Regen() { }
        public void UpdateScreen() { }

        /// <summary>Prints the prompt and reads the answer; null stands for Esc.</summary>
        static string Ask(PromptOptions options, string defaultShown = null)
        {
            HostConsole.Write("\n" + options.Text + (defaultShown != null ? " <" + defaultShown + ">" : "") + (options.Text.TrimEnd().EndsWith(":") ? " " : ": "));
            string line = HostConsole.ReadLine();
            if (line == null || line.Trim() == "*Cancel*") { HostConsole.WriteLine("*Cancel*"); return null; }
            return line.Trim();
        }

        internal static bool TryParsePoint(string text, out Point3d point)
        {
            point = Point3d.Origin;
            var parts = text.Split(',');
            if (parts.Length < 2 || parts.Length > 3) return false;
            double[] c = new double[3];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, Inv, out c[i])) return false;
            point = new Point3d(c[0], c[1], c[2]);
            return true;
        }

        PromptResult KeywordOrError(PromptOptions o, string text, bool arbitrary)
        {
            var k = o.Keywords.Match(text);
            if (k != null) return new PromptResult(PromptStatus.Keyword, k.GlobalName);
            if (arbitrary) return new PromptResult(PromptStatus.Keyword, text);
            return null;
        }

        public PromptPointResult GetPoint(string message) { return GetPoint(new PromptPointOptions(message)); }
        public PromptPointResult GetPoint(PromptPointOptions o)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
                if (s == "") { if (o.Keywords.Default != null) return new PromptPointResult(PromptStatus.Keyword, Point3d.Origin, o.Keywords.Default); return new PromptPointResult(PromptStatus.None, Point3d.Origin); }
                Point3d p;
                if (TryParsePoint(s, out p)) return new PromptPointResult(PromptStatus.OK, p);
                var k = KeywordOrError(o, s, o.AllowArbitraryInput);
                if (k != null) return new PromptPointResult(PromptStatus.Keyword, Point3d.Origin, k.StringResult);
                HostConsole.WriteLine("Invalid point.");
            }
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions o) { return GetNumber(o, false); }
        /// <summary>
        /// Reads a typed number only. AutoCAD also lets the user give a distance by picking two
        /// points, or one point when a base point is used; this stub never offers that.
        /// </summary>
        public PromptDoubleResult GetDistance(PromptDistanceOptions o) { return GetNumber(o, false); }
        /// <summary>
        /// Degrees are typed and turned into radians with no regard to the drawing's angle
        /// settings. AutoCAD reads the angle in the current angular units, base and direction. Here
        /// 90 always gives about 1.5708, and AllowZero and AllowNegative are tested after the
        /// conversion.
        /// </summary>
        public PromptDoubleResult GetAngle(PromptAngleOptions o) { return GetNumber(o, true); }
        PromptDoubleResult GetNumber(PromptDoubleOptions o, bool angle)
        {
            while (true)
            {
                var s = Ask(o, o.UseDefaultValue ? o.DefaultValue.ToString(Inv) : null);
                if (s == null) return new PromptDoubleResult(PromptStatus.Cancel, 0);
                if (s == "")
                {
                    if (o.UseDefaultValue) return new PromptDoubleResult(PromptStatus.OK, o.DefaultValue);
                    if (o.Keywords.Default != null) return new PromptDoubleResult(PromptStatus.Keyword, 0, o.Keywords.Default);
                    if (o.AllowNone) return new PromptDoubleResult(PromptStatus.None, 0);
                    continue;
                }
                double d;
                if (double.TryParse(s, NumberStyles.Float, Inv, out d))
                {
                    if (angle) d = d * Math.PI / 180.0;
                    if (!o.AllowZero && d == 0) { HostConsole.WriteLine("Value must be nonzero."); continue; }
                    if (!o.AllowNegative && d < 0) { HostConsole.WriteLine("Value must be positive."); continue; }
                    return new PromptDoubleResult(PromptStatus.OK, d);
                }
                var k = KeywordOrError(o, s, false);
                if (k != null) return new PromptDoubleResult(PromptStatus.Keyword, 0, k.StringResult);
                HostConsole.WriteLine("Requires numeric value.");
            }
        }

        public PromptIntegerResult GetInteger(string message) { return GetInteger(new PromptIntegerOptions(message)); }
        public PromptIntegerResult GetInteger(PromptIntegerOptions o)
        {
            while (true)
            {
                var s = Ask(o, o.UseDefaultValue ? o.DefaultValue.ToString(Inv) : null);
                if (s == null) return new PromptIntegerResult(PromptStatus.Cancel, 0);
                if (s == "")
                {
                    if (o.UseDefaultValue) return new PromptIntegerResult(PromptStatus.OK, o.DefaultValue);
                    if (o.AllowNone) return new PromptIntegerResult(PromptStatus.None, 0);
                    continue;
                }
                int n;
                if (int.TryParse(s, NumberStyles.Integer, Inv, out n))
                {
                    if (n < o.LowerLimit || n > o.UpperLimit) { HostConsole.WriteLine("Value must be between " + o.LowerLimit + " and " + o.UpperLimit + "."); continue; }
                    if (!o.AllowZero && n == 0) { HostConsole.WriteLine("Value must be nonzero."); continue; }
                    if (!o.AllowNegative && n < 0) { HostConsole.WriteLine("Value must be positive."); continue; }
                    return new PromptIntegerResult(PromptStatus.OK, n);
                }
                var k = KeywordOrError(o, s, false);
                if (k != null) return new PromptIntegerResult(PromptStatus.Keyword, 0, k.StringResult);
                HostConsole.WriteLine("Requires an integer value.");
            }
        }

        public PromptResult GetString(string message) { return GetString(new PromptStringOptions(message)); }
        public PromptResult GetString(PromptStringOptions o)
        {
            var s = Ask(o, string.IsNullOrEmpty(o.DefaultValue) ? null : o.DefaultValue);
            if (s == null) return new PromptResult(PromptStatus.Cancel, null);
            if (s == "" && o.DefaultValue != null) s = o.DefaultValue;
            if (!o.AllowSpaces && s.Contains(" ")) s = s.Substring(0, s.IndexOf(' '));
            return new PromptResult(PromptStatus.OK, s);
        }

        public PromptResult GetKeywords(PromptKeywordOptions o)
        {
            while (true)
            {
                var s = Ask(o, o.Keywords.Default);
                if (s == null) return new PromptResult(PromptStatus.Cancel, null);
                if (s == "")
                {
                    if (o.Keywords.Default != null) return new PromptResult(PromptStatus.OK, o.Keywords.Default);
                    if (o.AllowNone) return new PromptResult(PromptStatus.None, null);
                    continue;
                }
                var k = o.Keywords.Match(s);
                if (k != null) return new PromptResult(PromptStatus.OK, k.GlobalName);
                HostConsole.WriteLine("Invalid option keyword.");
            }
        }

        /// <summary>Resolves a typed handle to a live object of the drawing.</summary>
        internal ObjectId FindByHandle(string text)
        {
            long h;
            ObjectId id;
            if (long.TryParse(text, NumberStyles.HexNumber, Inv, out h) && Db.TryGetObjectId(new Handle(h), out id)) return id;
            return ObjectId.Null;
        }

        public PromptEntityResult GetEntity(string message) { return GetEntity(new PromptEntityOptions(message)); }
        public PromptEntityResult GetEntity(PromptEntityOptions o)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null, Point3d.Origin);
                if (s == "") { if (o.Keywords.Default != null) return new PromptEntityResult(PromptStatus.Keyword, ObjectId.Null, Point3d.Origin, o.Keywords.Default); return new PromptEntityResult(PromptStatus.None, ObjectId.Null, Point3d.Origin); }
                var parts = s.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var id = FindByHandle(parts[0]);
                if (id.IsNull)
                {
                    var k = KeywordOrError(o, s, false);
                    if (k != null) return new PromptEntityResult(PromptStatus.Keyword, ObjectId.Null, Point3d.Origin, k.StringResult);
                    HostConsole.WriteLine("No object with handle " + parts[0] + ".");
                    continue;
                }
                var obj = id.Resolve();
                if (!(obj is Entity) || !o.Allows(obj.GetType())) { HostConsole.WriteLine((o.RejectMessage ?? "Invalid selection.").TrimStart('\n')); continue; }
                Point3d picked;
                if (parts.Length < 2 || !TryParsePoint(parts[1].Trim(), out picked)) picked = ((Entity)obj).DefaultPickPoint();
                return new PromptEntityResult(PromptStatus.OK, id, picked);
            }
        }

        IEnumerable<Entity> ModelSpaceEntities { get { return Db.ModelSpace.Entities; } }

        public PromptSelectionResult GetSelection() { return GetSelection(new PromptSelectionOptions(), null); }
        public PromptSelectionResult GetSelection(SelectionFilter filter) { return GetSelection(new PromptSelectionOptions(), filter); }
        public PromptSelectionResult GetSelection(PromptSelectionOptions o) { return GetSelection(o, null); }
        public PromptSelectionResult GetSelection(PromptSelectionOptions o, SelectionFilter filter)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
                if (s == "") return new PromptSelectionResult(PromptStatus.Error, null);
                var ids = new List<ObjectId>();
                foreach (var word in s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (word.Equals("ALL", StringComparison.OrdinalIgnoreCase)) { ids.AddRange(ModelSpaceEntities.Select(e => e.ObjectId)); continue; }
                    var id = FindByHandle(word);
                    if (id.IsNull) { HostConsole.WriteLine("No object with handle " + word + "."); continue; }
                    ids.Add(id);
                }
                ids = ids.Distinct().Where(id => filter == null || filter.Accepts((Entity)id.Resolve())).ToList();
                if (o.SingleOnly && ids.Count > 1) ids = ids.Take(1).ToList();
                HostConsole.WriteLine(ids.Count + " found");
                if (ids.Count == 0) return new PromptSelectionResult(PromptStatus.Error, null);
                return new PromptSelectionResult(PromptStatus.OK, SelectionSet.From(ids));
            }
        }

        public PromptSelectionResult SelectAll() { return SelectAll(null); }
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            var ids = ModelSpaceEntities.Where(e => filter == null || filter.Accepts(e)).Select(e => e.ObjectId).ToList();
            return ids.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, SelectionSet.From(ids));
        }

        /// <summary>Objects whose extents lie inside the window.</summary>
        public PromptSelectionResult SelectWindow(Point3d corner1, Point3d corner2, SelectionFilter filter)
        {
            double x0 = Math.Min(corner1.X, corner2.X), x1 = Math.Max(corner1.X, corner2.X), y0 = Math.Min(corner1.Y, corner2.Y), y1 = Math.Max(corner1.Y, corner2.Y);
            var ids = ModelSpaceEntities.Where(e => filter == null || filter.Accepts(e)).Where(e =>
            {
                var ext = e.GeometricExtents;
                return ext.MinPoint.X >= x0 && ext.MaxPoint.X <= x1 && ext.MinPoint.Y >= y0 && ext.MaxPoint.Y <= y1;
            }).Select(e => e.ObjectId).ToList();
            return ids.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, SelectionSet.From(ids));
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Entity
    {
        /// <summary>Where a pick lands when only the handle is typed: a point on the object.</summary>
        internal virtual Point3d DefaultPickPoint()
        {
            var c = this as Curve;
            if (c != null) return c.StartPoint;
            var pts = ExtentPoints().ToList();
            return pts.Count > 0 ? pts[0] : Point3d.Origin;
        }
    }
}
