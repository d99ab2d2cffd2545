// Stand-in for Civil 3D's .NET document: the active drawing's corridors.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.ApplicationServices
{
    public static partial class CivilApplication
    {
        public static CivilDocument ActiveDocument { get { return new CivilDocument(Application.DocumentManager.MdiActiveDocument.Database); } }
    }

    public class CivilDocument
    {
        readonly Database db;
        internal CivilDocument(Database db) { this.db = db; }
        public CorridorCollection CorridorCollection { get { return new CorridorCollection(db.Objects.OfType<Corridor>().Select(c => c.ObjectId).ToList()); } }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>The ids of a drawing's corridors.</summary>
    public class CorridorCollection : CivilObjectCollection<ObjectId>
    {
        internal CorridorCollection(List<ObjectId> ids) : base(ids) { }
    }
}
