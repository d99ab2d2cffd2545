// Stand-in for AutoCAD's database: one in-memory drawing, read from and written to the plain-text
// drawing file that stubs/README.md describes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Database : RXObject
    {
        readonly SortedDictionary<long, DBObject> byHandle = new SortedDictionary<long, DBObject>();
        long nextHandle = 0x100;

        public Database() : this(true, false) { }
        /// <summary>
        /// Both arguments are ignored: every database gets the default tables and records, whereas
        /// AutoCAD builds an empty database when buildDefaultDrawing is false.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new Autodesk.AutoCAD.ApplicationServices.TransactionManager(this);
            BlockTableId = AddTable(new BlockTable(), 1);
            LayerTableId = AddTable(new LayerTable(), 2);
            LinetypeTableId = AddTable(new LinetypeTable(), 3);
            TextStyleTableId = AddTable(new TextStyleTable(), 4);
            DimStyleTableId = AddTable(new DimStyleTable(), 5);
            var nod = new DBDictionary();
            NamedObjectsDictionaryId = AddObject(nod, 6);
            var ms = new BlockTableRecord { Name = BlockTableRecord.ModelSpace };
            AddObject(ms, 7); Table<BlockTable>(BlockTableId).Add(ms);
            var ps = new BlockTableRecord { Name = BlockTableRecord.PaperSpace };
            AddObject(ps, 8); Table<BlockTable>(BlockTableId).Add(ps);
            var layer0 = new LayerTableRecord { Name = "0" };
            AddObject(layer0, 9); Table<LayerTable>(LayerTableId).Add(layer0);
            foreach (var lt in new[] { "ByBlock", "ByLayer", "Continuous" })
            { var r = new LinetypeTableRecord { Name = lt }; AddObject(r, 0x10 + Array.IndexOf(new[] { "ByBlock", "ByLayer", "Continuous" }, lt)); Table<LinetypeTable>(LinetypeTableId).Add(r); }
            var st = new TextStyleTableRecord { Name = "Standard" };
            AddObject(st, 0x13); Table<TextStyleTable>(TextStyleTableId).Add(st);
            var ds = new DimStyleTableRecord { Name = "Standard" };
            AddObject(ds, 0x14); Table<DimStyleTable>(DimStyleTableId).Add(ds);
            Dimstyle = ds.ObjectId; Clayer = layer0.ObjectId; Textstyle = st.ObjectId;
        }

        T Table<T>(ObjectId id) where T : DBObject { return (T)id.Resolve(); }
        ObjectId AddTable(DBObject table, long handle) { return AddObject(table, handle); }

        public TransactionManager TransactionManager { get; private set; }
        public ObjectId BlockTableId { get; private set; }
        public ObjectId LayerTableId { get; private set; }
        public ObjectId LinetypeTableId { get; private set; }
        public ObjectId TextStyleTableId { get; private set; }
        public ObjectId DimStyleTableId { get; private set; }
        public ObjectId NamedObjectsDictionaryId { get; private set; }
        public ObjectId Dimstyle { get; set; }
        public ObjectId Clayer { get; set; }
        public ObjectId Textstyle { get; set; }
        public bool LineWeightDisplay { get; set; }
        public string Filename { get; internal set; }
        /// <summary>
        /// This is always model space in this stub, whereas AutoCAD gives the paper space block
        /// when a layout is current.
        /// </summary>
        public ObjectId CurrentSpaceId { get { return ModelSpace.ObjectId; } }

        internal BlockTableRecord ModelSpace { get { return (BlockTableRecord)Table<BlockTable>(BlockTableId)[BlockTableRecord.ModelSpace].Resolve(); } }
        internal LayerTable Layers { get { return Table<LayerTable>(LayerTableId); } }
        /// <summary>Every live object, in handle order.</summary>
        public IEnumerable<DBObject> Objects { get { return byHandle.Values.Where(o => !o.IsErased).ToList(); } }

        /// <summary>
        /// When no object has the handle and createIfNotFound is true, this stub returns
        /// ObjectId.Null, whereas AutoCAD creates a new id for the handle.
        /// </summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle handle, int reserved)
        {
            DBObject o;
            if (byHandle.TryGetValue(handle.Value, out o)) return o.ObjectId;
            if (createIfNotFound) return ObjectId.Null;
            throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.KeyNotFound, "No object with handle " + handle);
        }
        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            DBObject o; bool ok = byHandle.TryGetValue(handle.Value, out o) && !o.IsErased;
            id = ok ? o.ObjectId : ObjectId.Null; return ok;
        }

        /// <summary>Gives the object an id and a handle and tracks it in the top transaction.</summary>
        public ObjectId AddObject(DBObject o) { return AddObject(o, 0); }
        internal ObjectId AddObject(DBObject o, long handle)
        {
            if (!o.ObjectId.IsNull) return o.ObjectId;
            if (handle == 0) handle = nextHandle++;
            else nextHandle = Math.Max(nextHandle, handle + 1);
            o.Database = this;
            o.Handle = new Handle(handle);
            o.ObjectId = ObjectId.Register(o);
            byHandle[handle] = o;
            var t = TransactionManager.TopTransaction;
            if (t != null) t.Track(o);
            return o.ObjectId;
        }
        internal void RemoveObject(DBObject o)
        {
            if (o.ObjectId.IsNull) return;
            byHandle.Remove(o.Handle.Value);
            var owner = o.OwnerId.Resolve() as BlockTableRecord;
            if (owner != null) owner.RemoveEntity(o.ObjectId);
            ObjectId.Unregister(o.ObjectId);
            o.ObjectId = ObjectId.Null; o.Database = null;
        }
        /// <summary>The named object dictionary while nothing is stored in it (it is not written then).</summary>
        internal bool IsEmptyNod(DBObject o) { return o.ObjectId == NamedObjectsDictionaryId && ((DBDictionary)o).Count == 0; }

        // ---- drawing file ----
        static Dictionary<string, Type> fileTypes;
        static Dictionary<string, Type> FileTypes
        {
            get
            {
                if (fileTypes == null)
                {
                    fileTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                    foreach (var t in typeof(Database).Assembly.GetTypes())
                        if (typeof(DBObject).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<DxfNameAttribute>(false) != null)
                            fileTypes[t.GetCustomAttribute<DxfNameAttribute>(false).Name] = t;
                }
                return fileTypes;
            }
        }
        internal static string FileTypeName(DBObject o) { var a = o.GetType().GetCustomAttribute<DxfNameAttribute>(false); return a == null ? null : a.Name; }

        /// <summary>Reads a drawing file into a new database.</summary>
        public static Database Open(string fileName)
        {
            var db = new Database();
            db.ReadDwgFile(fileName);
            return db;
        }

        /// <summary>
        /// Reads this stub's line-based text format, not a binary DWG, and merges into a database
        /// that already holds the default tables. A symbol table record whose name matches an
        /// existing one fills that record in place, and the named object dictionary's line fills
        /// the existing dictionary; only other lines add new objects.
        /// </summary>
        public void ReadDwgFile(string fileName)
        {
            var fixups = new List<Action>();
            int lineNo = 0;
            foreach (var raw in File.ReadAllLines(fileName))
            {
                lineNo++;
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var f = DwgFields.Parse(line);
                Type type;
                if (!FileTypes.TryGetValue(f.TypeName, out type))
                    throw new FormatException(fileName + ":" + lineNo + ": unknown object type " + f.TypeName);
                var o = (DBObject)Activator.CreateInstance(type, true);
                f.Database = this; f.Fixups = fixups;
                long handle = f.HandleValue;
                var existing = o is SymbolTableRecord ? FindRecord(o.GetType(), f.GetString("name")) : null;
                if (o is DBDictionary && handle == NamedObjectsDictionaryId.Handle.Value) existing = NamedObjectsDictionaryId.Resolve();
                if (existing != null) { o = existing; }
                else AddObject(o, handle);
                o.ReadFields(f);
                if (existing == null) PlaceInOwner(o, f);
            }
            foreach (var fix in fixups) fix();
            Filename = fileName;
            savedText = DrawingText();
        }

        DBObject FindRecord(Type recordType, string name)
        {
            if (name == null) return null;
            foreach (var o in byHandle.Values)
                if (o.GetType() == recordType && string.Equals(((SymbolTableRecord)o).Name, name, StringComparison.OrdinalIgnoreCase))
                    return o;
            return null;
        }

        void PlaceInOwner(DBObject o, DwgFields f)
        {
            if (o is SymbolTableRecord)
            {
                var rec = (SymbolTableRecord)o;
                foreach (var table in byHandle.Values.OfType<SymbolTable>())
                    if (table.RecordType == o.GetType()) { table.Add(rec); break; }
            }
            else if (o is Entity)
            {
                string owner = f.GetString("block");
                var btr = owner == null ? ModelSpace : (BlockTableRecord)GetObjectId(false, Handle.Parse(owner), 0).Resolve();
                btr.AppendEntity((Entity)o);
            }
            string ext = f.GetString("xdict");
            if (ext != null) f.Fixups.Add(() => { o.ExtensionDictionary = GetObjectId(false, Handle.Parse(ext), 0); });
        }

        /// <summary>Writes the drawing file: every live object except the built-in tables.</summary>
        public void SaveAs(string fileName, DwgVersion version) { SaveAs(fileName); }
        /// <summary>
        /// Writes this stub's text format, not a DWG; the overload taking a DwgVersion ignores the
        /// version.
        /// </summary>
        public void SaveAs(string fileName)
        {
            string text = DrawingText();
            File.WriteAllText(fileName, text);
            Filename = fileName;
            savedText = text;
        }

        /// <summary>The drawing as its file holds it.</summary>
        internal string DrawingText()
        {
            var sb = new StringBuilder();
            sb.AppendLine("# drawing file of the AutoCAD stand-in: TYPE handle key=value ...");
            var purged = UnreferencedAnonymous();
            foreach (var o in byHandle.Values)
            {
                if (o.IsErased || purged.Contains(o)) continue;
                string type = FileTypeName(o);
                if (type == null || IsEmptyNod(o)) continue;
                var f = new DwgFields { TypeName = type, HandleValue = o.Handle.Value, Database = this };
                o.WriteFields(f);
                if (o is Entity)
                {
                    var owner = o.OwnerId.Resolve() as BlockTableRecord;
                    if (owner != null && owner.Name != BlockTableRecord.ModelSpace) f.Set("block", owner.Handle.ToString());
                }
                if (!o.ExtensionDictionary.IsNull) f.Set("xdict", o.ExtensionDictionary.Handle.ToString());
                sb.AppendLine(f.ToLine());
            }
            return sb.ToString();
        }
    }

    public enum DwgVersion { Current = 0, AC1800 = 23, AC1024 = 29 }

    /// <summary>The key=value fields of one line of the drawing file.</summary>
    public class DwgFields
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public string TypeName { get; set; }
        public long HandleValue { get; set; }
        public Database Database { get; set; }
        internal List<Action> Fixups { get; set; }
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static DwgFields Parse(string line)
        {
            var f = new DwgFields();
            int i = 0;
            f.TypeName = Token(line, ref i);
            f.HandleValue = Convert.ToInt64(Token(line, ref i), 16);
            while (true)
            {
                SkipSpace(line, ref i);
                if (i >= line.Length) break;
                int eq = line.IndexOf('=', i);
                if (eq < 0) throw new FormatException("expected key=value in: " + line);
                string key = line.Substring(i, eq - i);
                i = eq + 1;
                f.fields.Add(new KeyValuePair<string, string>(key, Value(line, ref i)));
            }
            return f;
        }
        static void SkipSpace(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
        static string Token(string s, ref int i)
        {
            SkipSpace(s, ref i);
            int start = i;
            while (i < s.Length && !char.IsWhiteSpace(s[i])) i++;
            return s.Substring(start, i - start);
        }
        static string Value(string s, ref int i)
        {
            if (i < s.Length && s[i] == '"')
            {
                var sb = new StringBuilder();
                i++;
                while (i < s.Length && s[i] != '"')
                {
                    if (s[i] == '\\' && i + 1 < s.Length)
                    {
                        i++;
                        sb.Append(s[i] == 'n' ? '\n' : s[i]);
                    }
                    else sb.Append(s[i]);
                    i++;
                }
                i++;
                return sb.ToString();
            }
            return Token(s, ref i);
        }

        public IEnumerable<string> Keys { get { return fields.Select(p => p.Key).Distinct().ToList(); } }
        public bool Has(string key) { return fields.Any(p => p.Key == key); }
        public string GetString(string key) { foreach (var p in fields) if (p.Key == key) return p.Value; return null; }
        public string GetString(string key, string def) { return GetString(key) ?? def; }
        public double GetDouble(string key, double def = 0) { var s = GetString(key); return s == null ? def : double.Parse(s, Inv); }
        public int GetInt(string key, int def = 0) { var s = GetString(key); return s == null ? def : int.Parse(s, Inv); }
        public bool GetBool(string key, bool def = false) { var s = GetString(key); return s == null ? def : s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase); }
        public Point3d GetPoint(string key) { return GetPoint(key, Point3d.Origin); }
        public Point3d GetPoint(string key, Point3d def) { var s = GetString(key); return s == null ? def : ParsePoint(s); }
        public List<string> GetList(string key) { var s = GetString(key); return s == null ? new List<string>() : s.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList(); }
        /// <summary>Resolves a handle field to an id once the whole file is read.</summary>
        public void GetId(string key, Action<ObjectId> set)
        {
            var s = GetString(key);
            if (s == null) return;
            var db = Database;
            Fixups.Add(() => set(db.GetObjectId(false, Handle.Parse(s), 0)));
        }

        public static Point3d ParsePoint(string s)
        {
            var p = s.Split(',');
            return new Point3d(double.Parse(p[0], Inv), double.Parse(p[1], Inv), p.Length > 2 ? double.Parse(p[2], Inv) : 0);
        }
        public static string Format(double d) { return d.ToString("R", Inv); }
        public static string Format(Point3d p) { return Format(p.X) + "," + Format(p.Y) + "," + Format(p.Z); }

        public void Set(string key, string value) { if (value != null) fields.Add(new KeyValuePair<string, string>(key, value)); }
        public void Set(string key, double value) { Set(key, Format(value)); }
        public void Set(string key, int value) { Set(key, value.ToString(Inv)); }
        public void Set(string key, bool value) { Set(key, value ? "1" : "0"); }
        public void Set(string key, Point3d value) { Set(key, Format(value)); }
        /// <summary>A reference to an object of the drawing; none to an erased object, which the file does not hold.</summary>
        public void Set(string key, ObjectId id) { if (!id.IsNull && id.IsValid && !id.IsErased) Set(key, id.Handle.ToString()); }
        public void SetList(string key, IEnumerable<string> items) { Set(key, string.Join(";", items)); }

        static string Quote(string v)
        {
            if (v.Length > 0 && v.All(c => !char.IsWhiteSpace(c) && c != '"' && c != '\\')) return v;
            return "\"" + v.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }
        public string ToLine() { return TypeName + " " + HandleValue.ToString("X") + (fields.Count > 0 ? " " + ToString() : ""); }
        public override string ToString() { return string.Join(" ", fields.Select(p => p.Key + "=" + Quote(p.Value))); }
    }
}
