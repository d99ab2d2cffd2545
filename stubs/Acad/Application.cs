// Stand-in for AutoCAD's application services: the document manager over the drawings that the
// host opened, system variables, and the COM application object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class TransactionManager : Autodesk.AutoCAD.DatabaseServices.TransactionManager
    {
        internal TransactionManager(Database db) : base(db) { }
        public void EnableGraphicsFlush(bool enable) { }
        public void FlushGraphics() { }
    }

    public class DocumentLock : DisposableWrapper { }

    public class Document : DisposableWrapper
    {
        internal Document(Database db, string name)
        {
            Database = db; Name = name; Editor = new Editor(this);
        }
        public Database Database { get; private set; }
        public Editor Editor { get; private set; }
        public string Name { get; internal set; }
        public TransactionManager TransactionManager { get { return (TransactionManager)Database.TransactionManager; } }
        /// <summary>
        /// The lock returned here locks nothing, unlike AutoCAD's LockDocument.
        /// </summary>
        public DocumentLock LockDocument() { return new DocumentLock(); }
        /// <summary>Queues the text as typed input, as AutoCAD does.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) { HostConsole.Queue(command); }
        public object AcadDocument { get { return Autodesk.AutoCAD.Interop.AcadDocumentImpl.For(this); } }
    }

    public class DocumentCollection : DisposableWrapper, IEnumerable
    {
        readonly List<Document> documents = new List<Document>();
        Document active;
        public Document MdiActiveDocument
        {
            get { return active; }
            set { active = value; HostApplicationServices.WorkingDatabase = value == null ? null : value.Database; }
        }
        public int Count { get { return documents.Count; } }
        public IEnumerator GetEnumerator() { return documents.ToList().GetEnumerator(); }
        /// <summary>Opens a drawing file, or makes a new drawing when the name is null, and makes it active.</summary>
        public Document Open(string fileName) { return Open(fileName, false); }
        public Document Open(string fileName, bool forReadOnly)
        {
            // forReadOnly is ignored, and a file that does not exist gives a new empty drawing
            // under that name, where AutoCAD's Open fails.
            var db = fileName != null && File.Exists(fileName) ? Database.Open(fileName) : new Database();
            if (fileName != null) db.Filename = fileName;
            var doc = new Document(db, fileName ?? "Drawing" + (documents.Count + 1) + ".dwg");
            documents.Add(doc);
            MdiActiveDocument = doc;
            return doc;
        }
        /// <summary>
        /// The template is ignored; the new drawing is always empty.
        /// </summary>
        public Document Add(string template) { return Open(null); }
        internal void Close(Document doc)
        {
            documents.Remove(doc);
            if (active == doc) MdiActiveDocument = documents.LastOrDefault();
        }
        public Document GetDocument(Database db) { return documents.FirstOrDefault(d => d.Database == db); }
    }

    public static class Application
    {
        static readonly DocumentCollection documents = new DocumentCollection();
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "OSMODE", (short)0 }, { "CMDECHO", (short)1 }, { "PDMODE", (short)0 }, { "PDSIZE", 0.0 }, { "LWDISPLAY", (short)0 }, { "FILEDIA", (short)1 }
        };
        public static DocumentCollection DocumentManager { get { return documents; } }
        public static object AcadApplication { get { return Autodesk.AutoCAD.Interop.AcadApplicationImpl.Instance; } }
        public static object GetSystemVariable(string name)
        {
            object v;
            // Only the six variables listed above exist here; any other name throws.
            if (!variables.TryGetValue(name, out v)) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidInput, "Unknown variable " + name);
            return v;
        }
        /// <summary>
        /// Any name and any value are taken, with no type check, while AutoCAD rejects unknown
        /// variables and wrong types.
        /// </summary>
        public static void SetSystemVariable(string name, object value) { variables[name] = value; }
        public static void UpdateScreen() { }
        public static System.Windows.Forms.DialogResult ShowModalDialog(System.Windows.Forms.Form form) { return form.ShowDialog(); }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static Autodesk.AutoCAD.ApplicationServices.DocumentCollection DocumentManager { get { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager; } }
        public static object AcadApplication { get { return Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication; } }
        public static object GetSystemVariable(string name) { return Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable(name); }
        public static void SetSystemVariable(string name, object value) { Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable(name, value); }
        public static void UpdateScreen() { }
    }
}
