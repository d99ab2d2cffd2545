// Stand-in for AutoCAD's database: ids, handles, objects, symbol tables, transactions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    public struct Handle : IComparable<Handle>
    {
        public Handle(long value) { Value = value; }
        public long Value { get; private set; }
        public override string ToString() { return Value.ToString("X"); }
        public int CompareTo(Handle other) { return Value.CompareTo(other.Value); }
        public static Handle Parse(string hex) { return new Handle(Convert.ToInt64(hex, 16)); }
    }

    /// <summary>
    /// In this stub an id is a counter value looked up in one static table that all databases
    /// share, not a native pointer. Once an object is removed, for example by an aborted
    /// transaction, its id resolves to null.
    /// </summary>
    public struct ObjectId : IComparable<ObjectId>
    {
        static readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        static long lastId = 1000;

        public ObjectId(IntPtr id) { OldIdPtr = id; }
        public IntPtr OldIdPtr { get; private set; }
        public static ObjectId Null { get { return new ObjectId(IntPtr.Zero); } }
        public bool IsNull { get { return OldIdPtr == IntPtr.Zero; } }
        public bool IsValid { get { return !IsNull && objects.ContainsKey(OldIdPtr.ToInt64()); } }
        public bool IsErased { get { var o = Resolve(); return o == null || o.IsErased; } }
        public Handle Handle { get { var o = Resolve(); return o == null ? new Handle(0) : o.Handle; } }
        public Database Database { get { var o = Resolve(); return o == null ? null : o.Database; } }
        public RXClass ObjectClass { get { var o = Resolve(); return o == null ? null : RXClass.For(o.GetType()); } }
        public DBObject GetObject(OpenMode mode) { return Database.TransactionManager.GetObject(this, mode); }

        internal DBObject Resolve()
        {
            DBObject o;
            lock (objects) return objects.TryGetValue(OldIdPtr.ToInt64(), out o) ? o : null;
        }
        internal static ObjectId Register(DBObject o)
        {
            lock (objects) { long id = ++lastId; objects[id] = o; return new ObjectId(new IntPtr(id)); }
        }
        internal static void Unregister(ObjectId id) { lock (objects) objects.Remove(id.OldIdPtr.ToInt64()); }

        public int CompareTo(ObjectId other) { return OldIdPtr.ToInt64().CompareTo(other.OldIdPtr.ToInt64()); }
        public override bool Equals(object obj) { return obj is ObjectId && ((ObjectId)obj).OldIdPtr == OldIdPtr; }
        public override int GetHashCode() { return OldIdPtr.GetHashCode(); }
        public static bool operator ==(ObjectId a, ObjectId b) { return a.OldIdPtr == b.OldIdPtr; }
        public static bool operator !=(ObjectId a, ObjectId b) { return a.OldIdPtr != b.OldIdPtr; }
        public override string ToString() { return "(" + OldIdPtr.ToInt64() + ")"; }
    }

    public class ObjectIdCollection : IList, IDisposable
    {
        readonly List<ObjectId> items = new List<ObjectId>();
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) { items.AddRange(ids); }
        public ObjectId this[int index] { get { return items[index]; } set { items[index] = value; } }
        object IList.this[int index] { get { return items[index]; } set { items[index] = (ObjectId)value; } }
        public int Add(ObjectId id) { items.Add(id); return items.Count - 1; }
        int IList.Add(object value) { return Add((ObjectId)value); }
        public bool Contains(ObjectId id) { return items.Contains(id); }
        bool IList.Contains(object value) { return value is ObjectId && Contains((ObjectId)value); }
        public int IndexOf(ObjectId id) { return items.IndexOf(id); }
        int IList.IndexOf(object value) { return value is ObjectId ? IndexOf((ObjectId)value) : -1; }
        public void Insert(int index, ObjectId id) { items.Insert(index, id); }
        void IList.Insert(int index, object value) { Insert(index, (ObjectId)value); }
        public void Remove(ObjectId id) { items.Remove(id); }
        void IList.Remove(object value) { if (value is ObjectId) Remove((ObjectId)value); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }
        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public void Dispose() { }
    }

    public class DBObjectCollection : DisposableWrapper, IList
    {
        readonly List<DBObject> items = new List<DBObject>();
        public DBObject this[int index] { get { return items[index]; } set { items[index] = value; } }
        object IList.this[int index] { get { return items[index]; } set { items[index] = (DBObject)value; } }
        public int Add(DBObject o) { items.Add(o); return items.Count - 1; }
        int IList.Add(object value) { return Add((DBObject)value); }
        public bool Contains(DBObject o) { return items.Contains(o); }
        bool IList.Contains(object value) { return items.Contains(value as DBObject); }
        public int IndexOf(DBObject o) { return items.IndexOf(o); }
        int IList.IndexOf(object value) { return items.IndexOf(value as DBObject); }
        public void Insert(int index, DBObject o) { items.Insert(index, o); }
        void IList.Insert(int index, object value) { Insert(index, (DBObject)value); }
        public void Remove(DBObject o) { items.Remove(o); }
        void IList.Remove(object value) { items.Remove(value as DBObject); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }
        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>Any object of the drawing. Subclasses read and write their own data in the drawing file.</summary>
    public abstract partial class DBObject : Autodesk.AutoCAD.GraphicsInterface.Drawable
    {
        public ObjectId ObjectId { get; internal set; }
        public Handle Handle { get; internal set; }
        public Database Database { get; internal set; }
        public ObjectId OwnerId { get; set; }
        public bool IsErased { get; private set; }
        bool writeEnabled;
        /// <summary>Open for write; an object not yet in a drawing is, as in AutoCAD.</summary>
        public bool IsWriteEnabled { get { return writeEnabled || ObjectId.IsNull; } internal set { writeEnabled = value; } }
        public bool IsNewObject { get { return ObjectId.IsNull; } }
        public ObjectId ExtensionDictionary { get; internal set; }
        public event EventHandler Modified;

        public void UpgradeOpen() { IsWriteEnabled = true; }
        public void DowngradeOpen() { IsWriteEnabled = false; }
        public void Erase() { Erase(true); }
        /// <summary>
        /// This stub only sets the flag: it makes no open-for-write check, where AutoCAD throws
        /// NotOpenForWrite, and the object keeps its handle and owner.
        /// </summary>
        public virtual void Erase(bool erasing)
        {
            IsErased = erasing;
        }
        /// <summary>Raises Modified, as AutoCAD does when an object that is open for write closes.</summary>
        public void RaiseModified() { var h = Modified; if (h != null) h(this, EventArgs.Empty); }

        public void CreateExtensionDictionary()
        {
            if (!ExtensionDictionary.IsNull) return;
            var dict = new DBDictionary();
            dict.OwnerId = ObjectId;
            ExtensionDictionary = Database.AddObject(dict);
        }

        public virtual DBObject Clone()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.ObjectId = ObjectId.Null; copy.Handle = new Handle(0); copy.Database = null;
            copy.ExtensionDictionary = ObjectId.Null; copy.Modified = null; copy.OwnerId = ObjectId.Null;
            copy.CloneData(this);
            return copy;
        }
        /// <summary>Deep-copies the mutable data that MemberwiseClone only shares.</summary>
        protected virtual void CloneData(DBObject source) { }

        internal protected virtual void ReadFields(DwgFields f) { }
        internal protected virtual void WriteFields(DwgFields f) { }
        /// <summary>The object's main data, as LIST prints it.</summary>
        public virtual string Describe() { var f = new DwgFields(); WriteFields(f); return f.ToString(); }
    }

    [DxfName("DICTIONARY")]
    public partial class DBDictionary : DBObject, IEnumerable
    {
        readonly SortedDictionary<string, ObjectId> entries = new SortedDictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        public bool Contains(string key) { return entries.ContainsKey(key); }
        public ObjectId GetAt(string key)
        {
            ObjectId id;
            if (!entries.TryGetValue(key, out id)) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.KeyNotFound);
            return id;
        }
        public ObjectId SetAt(string key, DBObject value)
        {
            if (value.ObjectId.IsNull) Database.AddObject(value);
            value.OwnerId = ObjectId;
            entries[key] = value.ObjectId;
            return value.ObjectId;
        }
        public void Remove(string key) { entries.Remove(key); }
        public int Count { get { return entries.Count; } }
        public IEnumerator GetEnumerator() { return entries.Select(e => new DBDictionaryEntry(e.Key, e.Value)).GetEnumerator(); }
        internal IEnumerable<KeyValuePair<string, ObjectId>> Entries { get { return entries; } }
        internal void SetEntry(string key, ObjectId id) { entries[key] = id; }
    }

    public struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
        public string Key { get; private set; }
        public ObjectId Value { get; private set; }
    }

    public class Transaction : RXObject
    {
        readonly TransactionManager manager;
        readonly List<DBObject> added = new List<DBObject>();
        readonly HashSet<DBObject> opened = new HashSet<DBObject>();
        bool done;
        internal Transaction(TransactionManager manager) { this.manager = manager; }

        public DBObject GetObject(ObjectId id, OpenMode mode) { return GetObject(id, mode, false); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            var o = id.Resolve();
            if (o == null) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.NullObjectId);
            if (o.IsErased && !openErased) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.WasErased);
            if (mode == OpenMode.ForWrite) o.IsWriteEnabled = true;
            opened.Add(o);
            return o;
        }
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (!add) return;
            if (obj.ObjectId.IsNull) manager.Database.AddObject(obj);
            added.Add(obj);
            opened.Add(obj);
        }
        internal void Track(DBObject obj) { added.Add(obj); opened.Add(obj); }
        public void Commit()
        {
            if (done) return;
            done = true;
            manager.End(this);
            // What it added stays the outer transaction's, so that aborting that one undoes it.
            var outer = manager.TopTransaction;
            if (outer != null) outer.added.AddRange(added);
            foreach (var o in opened.Where(x => x.IsWriteEnabled && !added.Contains(x)).ToList()) { o.IsWriteEnabled = false; o.RaiseModified(); }
            foreach (var o in opened) o.IsWriteEnabled = false;
        }
        /// <summary>
        /// Only removes the objects this transaction added and clears write access; changes to
        /// existing objects and erasures stay, unlike AutoCAD, which rolls back every change made
        /// in the transaction.
        /// </summary>
        public void Abort()
        {
            if (done) return;
            done = true;
            manager.End(this);
            foreach (var o in added) manager.Database.RemoveObject(o);
            foreach (var o in opened) o.IsWriteEnabled = false;
        }
        protected override void DeleteUnmanagedObject() { Abort(); }
    }

    public class TransactionManager : RXObject
    {
        readonly List<Transaction> stack = new List<Transaction>();
        internal protected TransactionManager(Database db) { Database = db; }
        internal Database Database { get; private set; }
        public Transaction StartTransaction() { var t = new Transaction(this); stack.Add(t); return t; }
        public Transaction StartOpenCloseTransaction() { return StartTransaction(); }
        public Transaction TopTransaction { get { return stack.Count == 0 ? null : stack[stack.Count - 1]; } }
        public int NumberOfActiveTransactions { get { return stack.Count; } }
        internal void End(Transaction t) { stack.Remove(t); }
        /// <summary>
        /// With no active transaction this stub returns the object directly and ignores the mode,
        /// whereas AutoCAD throws NoActiveTransactions.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            var t = TopTransaction;
            if (t != null) return t.GetObject(id, mode);
            var o = id.Resolve();
            if (o == null) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.NullObjectId);
            return o;
        }
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { var t = TopTransaction; if (t != null) t.AddNewlyCreatedDBObject(obj, add); }
        /// <summary>
        /// Does nothing in this stub; AutoCAD queues the changed graphics for redraw.
        /// </summary>
        public void QueueForGraphicsFlush() { }
    }

    public abstract class HostApplicationServices : RXObject
    {
        class StandIn : HostApplicationServices { }
        static readonly HostApplicationServices current = new StandIn();
        public static HostApplicationServices Current { get { return current; } }
        /// <summary>The product's registry key, as AutoCAD 2013 with Civil 3D names it.</summary>
        public string UserRegistryProductRootKey { get { return @"Software\Autodesk\AutoCAD\R19.0\ACAD-B000:409"; } }
        /// <summary>
        /// In this stub this is null until code sets it, whereas in AutoCAD it is the database of
        /// the active drawing.
        /// </summary>
        public static Database WorkingDatabase { get; set; }
    }
}
