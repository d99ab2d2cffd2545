// Stand-in for AutoCAD's COM application and document objects, over the host's documents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadApplicationImpl : AcadApplication
    {
        public static readonly AcadApplicationImpl Instance = new AcadApplicationImpl();
        readonly MenuGroupsImpl menuGroups = new MenuGroupsImpl();
        public AcadDocument ActiveDocument { get { var d = Application.DocumentManager.MdiActiveDocument; return d == null ? null : AcadDocumentImpl.For(d); } }
        public string Path { get { return Host.InstallFolder; } }
        public string Name { get { return "AutoCAD"; } }
        public AcadMenuGroups MenuGroups { get { return menuGroups; } }
        public AcadMenuBar MenuBar { get { return menuGroups.Bar; } }
        /// <summary>Creates the COM object of a ProgID that the stand-in knows.</summary>
        public object GetInterfaceObject(string progID)
        {
            if (progID.StartsWith("ObjectDBX.AxDbDocument", StringComparison.OrdinalIgnoreCase)) return new AxDbDocumentImpl();
            // Only ObjectDBX.AxDbDocument ProgIDs give an object in this stub; any other ProgID
            // throws, whereas AutoCAD creates any registered COM object from its ProgID.
            throw new System.Runtime.InteropServices.COMException("Problem in loading application " + progID);
        }
        /// <summary>The macro of the n-th item (from 1) over the menus on the menu bar, or null.</summary>
        internal string MenuMacro(int n)
        {
            var items = menuGroups.Bar.Menus.SelectMany(m => m.Items).ToList();
            return n >= 1 && n <= items.Count ? items[n - 1].Macro : null;
        }
        internal string DescribeMenus()
        {
            var sb = new StringBuilder();
            int n = 0;
            foreach (var m in menuGroups.Bar.Menus)
            {
                sb.AppendLine(m.Name);
                foreach (var i in m.Items) sb.AppendLine("  " + (++n) + ". " + i.Label + "  [" + i.Macro.Trim() + "]");
            }
            return sb.ToString();
        }
    }

    class MenuItemImpl : AcadPopupMenuItem { public string Label { get; set; } public string Macro { get; set; } }
    class PopupMenuImpl : AcadPopupMenu
    {
        internal readonly List<MenuItemImpl> Items = new List<MenuItemImpl>();
        internal MenuGroupsImpl Groups;
        public string Name { get; set; }
        public int Count { get { return Items.Count; } }
        public bool OnMenuBar { get { return Groups.Bar.Menus.Contains(this); } }
        public AcadPopupMenuItem Item(object index) { return Items[Convert.ToInt32(index)]; }
        public AcadPopupMenuItem AddMenuItem(object index, string label, string macro)
        {
            var item = new MenuItemImpl { Label = label, Macro = macro };
            int i = index is string ? Items.Count : Math.Min(Math.Max(0, Convert.ToInt32(index)), Items.Count);
            Items.Insert(i, item);
            return item;
        }
        public void InsertInMenuBar(object index) { if (!OnMenuBar) Groups.Bar.Menus.Insert(Math.Min(Groups.Bar.Menus.Count, Math.Max(0, index is string ? Groups.Bar.Menus.Count : Convert.ToInt32(index))), this); }
        public void RemoveFromMenuBar() { Groups.Bar.Menus.Remove(this); }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }
    class PopupMenusImpl : AcadPopupMenus
    {
        internal readonly List<PopupMenuImpl> Menus = new List<PopupMenuImpl>();
        internal MenuGroupsImpl Groups;
        public int Count { get { return Menus.Count; } }
        public AcadPopupMenu Add(string name) { var m = new PopupMenuImpl { Name = name, Groups = Groups }; Menus.Add(m); return m; }
        public AcadPopupMenu Item(object index)
        {
            if (index is string) { var m = Menus.FirstOrDefault(x => x.Name == (string)index); if (m == null) throw new ArgumentException("No menu " + index); return m; }
            return Menus[Convert.ToInt32(index)];
        }
        public IEnumerator GetEnumerator() { return Menus.GetEnumerator(); }
    }
    class MenuBarImpl : AcadMenuBar
    {
        internal readonly List<PopupMenuImpl> Menus = new List<PopupMenuImpl>();
        public int Count { get { return Menus.Count; } }
        public AcadPopupMenu Item(object index) { return Menus[Convert.ToInt32(index)]; }
        public IEnumerator GetEnumerator() { return Menus.GetEnumerator(); }
    }
    class MenuGroupImpl : AcadMenuGroup { public string Name { get; set; } public AcadPopupMenus Menus { get; set; } }
    class MenuGroupsImpl : AcadMenuGroups
    {
        internal readonly MenuBarImpl Bar = new MenuBarImpl();
        readonly List<MenuGroupImpl> groups = new List<MenuGroupImpl>();
        /// <summary>
        /// The single ACAD group starts with no popup menus and an empty menu bar, whereas in
        /// AutoCAD the ACAD group holds the menus loaded from the main customization file.
        /// </summary>
        public MenuGroupsImpl() { groups.Add(new MenuGroupImpl { Name = "ACAD", Menus = new PopupMenusImpl { Groups = this } }); }
        public int Count { get { return groups.Count; } }
        public AcadMenuGroup Item(object index) { return index is string ? groups.First(g => g.Name == (string)index) : groups[Convert.ToInt32(index)]; }
        public IEnumerator GetEnumerator() { return groups.GetEnumerator(); }
    }

    /// <summary>The COM document of one host document.</summary>
    public partial class AcadDocumentImpl : AcadDocument
    {
        static readonly Dictionary<Document, AcadDocumentImpl> docs = new Dictionary<Document, AcadDocumentImpl>();
        public static AcadDocumentImpl For(Document d)
        {
            AcadDocumentImpl x;
            if (!docs.TryGetValue(d, out x)) docs[d] = x = new AcadDocumentImpl(d);
            return x;
        }
        readonly Document doc;
        readonly SelectionSetsImpl selectionSets;
        AcadDocumentImpl(Document d) { doc = d; selectionSets = new SelectionSetsImpl(d); }
        internal Document Document { get { return doc; } }
        internal Database Db { get { return doc.Database; } }

        public string Name { get { return System.IO.Path.GetFileName(doc.Name); } }
        /// <summary>The drawing's folder written the Windows way (with \), as the plug-in joins paths; the host maps it back (MONO_IOMAP=all).</summary>
        public string Path { get { var p = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(doc.Name)); return p.Replace('/', '\\'); } }
        public string FullName { get { return Db.Filename ?? ""; } }
        public bool Saved { get { return Db.HasNoUnsavedChanges; } }
        public AcadSelectionSets SelectionSets { get { return selectionSets; } }
        public AcadUtility Utility { get { return new UtilityImpl(doc); } }
        public AcadLayer ActiveLayer { get { return (LayerTableRecord)Db.Clayer.Resolve(); } set { Db.Clayer = ((LayerTableRecord)value).ObjectId; } }
        /// <summary>
        /// Regen does nothing in this stub, whereas AutoCAD regenerates the drawing display.
        /// </summary>
        public void Regen(AcRegenType which) { }
        public void Save() { if (Db.Filename != null) Db.SaveAs(Db.Filename); }
        /// <summary>
        /// The save-as type and security parameters are ignored here, whereas AutoCAD writes the
        /// file in the requested format.
        /// </summary>
        public void SaveAs(string fileName, object saveAsType = null, object securityParams = null) { Db.SaveAs(fileName); doc.Name = fileName; }
        public void SendCommand(string command) { HostConsole.Queue(command); }
        public AcadModelSpace ModelSpace { get { return Db.ModelSpace; } }
        public AcadBlocks Blocks { get { return new BlocksCollection(Db); } }
        public AcadLayers Layers { get { return new LayersCollection(Db); } }
        public AcadLineTypes Linetypes { get { return new LinetypesCollection(Db); } }
        public AcadTextStyles TextStyles { get { return new TextStylesCollection(Db); } }
        public AcadDimStyles DimStyles { get { return new DimStylesCollection(Db); } }
        public AcadObject ObjectIdToObject(long id)
        {
            var o = new ObjectId(new IntPtr(id)).Resolve();
            if (o == null) throw new ArgumentException("No object with id " + id);
            return (AcadObject)o;
        }
        public AcadObject HandleToObject(string handle) { return (AcadObject)Db.GetObjectId(false, Handle.Parse(handle), 0).Resolve(); }
    }

    class UtilityImpl : AcadUtility
    {
        readonly Document doc;
        public UtilityImpl(Document d) { doc = d; }
        public object GetEntity(out object pickedObject, out object pickedPoint, object prompt = null)
        {
            var r = doc.Editor.GetEntity(new PromptEntityOptions((prompt as string) ?? "Select object"));
            if (r.Status != PromptStatus.OK) throw new System.Runtime.InteropServices.COMException("User input is a keyword or was cancelled", unchecked((int)0x80004005));
            pickedObject = r.ObjectId.Resolve();
            pickedPoint = Entity.Arr(r.PickedPoint);
            return null;
        }
        public void Prompt(string message) { HostConsole.Write(message); }
    }

    class SelectionSetImpl : AcadSelectionSet
    {
        readonly SelectionSetsImpl owner;
        readonly Document doc;
        internal readonly List<Entity> Items = new List<Entity>();
        public SelectionSetImpl(SelectionSetsImpl owner, Document doc, string name) { this.owner = owner; this.doc = doc; Name = name; }
        public string Name { get; private set; }
        public int Count { get { return Items.Count; } }
        public AcadEntity Item(object index) { return Items[Convert.ToInt32(index)]; }
        public void Clear() { Items.Clear(); }
        public void Delete() { owner.Sets.Remove(this); }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
        /// <summary>Selects by a DXF filter of type (0), layer (8), xdata application (1001) and xdata string (1000) codes.</summary>
        public void Select(AcSelect mode, object point1 = null, object point2 = null, object filterType = null, object filterData = null)
        {
            var codes = filterType == null ? new int[0] : ((IEnumerable)filterType).Cast<object>().Select(Convert.ToInt32).ToArray();
            var values = filterData == null ? new object[0] : ((IEnumerable)filterData).Cast<object>().ToArray();
            // Modes other than window and crossing test every model space entity, so Last,
            // Previous, Fence and the polygon modes act like All in this stub, unlike AutoCAD.
            IEnumerable<Entity> candidates = doc.Database.ModelSpace.Entities;
            if (mode == AcSelect.acSelectionSetWindow || mode == AcSelect.acSelectionSetCrossing)
            {
                var a = Entity.Pt(point1); var b = Entity.Pt(point2);
                // Crossing mode goes through the same window call as window mode here, whereas in
                // AutoCAD crossing also picks objects that only cross the box's edge.
                var w = doc.Editor.SelectWindow(a, b, null);
                var ids = w.Status == PromptStatus.OK ? w.Value.GetObjectIds() : new ObjectId[0];
                candidates = candidates.Where(e => ids.Contains(e.ObjectId));
            }
            foreach (var e in candidates)
                if (Matches(e, codes, values) && !Items.Contains(e)) Items.Add(e);
        }
        static bool Matches(Entity e, int[] codes, object[] values)
        {
            string app = null;
            for (int i = 0; i < codes.Length; i++)
            {
                string v = Convert.ToString(values[i], System.Globalization.CultureInfo.InvariantCulture);
                // Only codes 0, 8, 1001 and 1000 are tested; any other code, including -4 logical
                // grouping, matches every entity in this stub, whereas AutoCAD applies each DXF
                // filter code.
                switch (codes[i])
                {
                    case 0: if (!SelectionFilter.Wildcard(Database.FileTypeName(e), v)) return false; break;
                    case 8: if (!SelectionFilter.Wildcard(e.Layer, v)) return false; break;
                    case 1001: app = v; if (e.GetXDataForApplication(v) == null) return false; break;
                    case 1000:
                        var rb = app == null ? e.XData : e.GetXDataForApplication(app);
                        if (rb == null || !rb.AsArray().Any(t => t.TypeCode == 1000 && SelectionFilter.Wildcard(Convert.ToString(t.Value, System.Globalization.CultureInfo.InvariantCulture), v))) return false;
                        break;
                }
            }
            return true;
        }
    }

    class SelectionSetsImpl : AcadSelectionSets
    {
        internal readonly List<SelectionSetImpl> Sets = new List<SelectionSetImpl>();
        readonly Document doc;
        public SelectionSetsImpl(Document d) { doc = d; }
        public int Count { get { return Sets.Count; } }
        public AcadSelectionSet Add(string name)
        {
            if (Sets.Any(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase))) throw new System.Runtime.InteropServices.COMException("Duplicate record name");
            var s = new SelectionSetImpl(this, doc, name); Sets.Add(s); return s;
        }
        public AcadSelectionSet Item(object index)
        {
            if (index is string)
            {
                var s = Sets.FirstOrDefault(x => x.Name.Equals((string)index, StringComparison.OrdinalIgnoreCase));
                if (s == null) throw new System.Runtime.InteropServices.COMException("Key not found");
                return s;
            }
            return Sets[Convert.ToInt32(index)];
        }
        public IEnumerator GetEnumerator() { return Sets.ToList().GetEnumerator(); }
    }
}
