/*
 * Opens drawing database objects for reading. The generic reader passes the id and
 * OpenMode.ForRead to the shared read/write base, and the three subclasses only fix the object
 * type to a Civil alignment, corridor or surface.
 */
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace BelriRio
{
    /// <summary>
    /// The open mode is fixed here, so callers supply only the object id.
    /// </summary>
    public class C13NObjectReader<ObjectType> : C13NObjectReadWrite<ObjectType> where ObjectType : DBObject
    {
        public C13NObjectReader(ObjectId objectId) : base(objectId, OpenMode.ForRead) { }
    }

    public class C13NAlignmentReader : C13NObjectReader<Autodesk.Civil.DatabaseServices.Alignment>
    {
        public C13NAlignmentReader(ObjectId objectId) : base(objectId) { }
    }
    public class C13NCorridorReader : C13NObjectReader<Autodesk.Civil.DatabaseServices.Corridor>
    {
        public C13NCorridorReader(ObjectId objectId) : base(objectId) { }
    }

    public class C13NSurfaceReader : C13NObjectReader<Autodesk.Civil.DatabaseServices.Surface>
    {
        public C13NSurfaceReader(ObjectId objectId) : base(objectId) { }
    }
}
