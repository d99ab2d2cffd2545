// Stand-in: the COM object's Modified event (raised with the .NET object's, when its object
// changes) and the way from a COM object to its ObjectId.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop.Common
{
    public delegate void _DAcadObjectEvents_ModifiedEventHandler(AcadObject pObject);
    public partial interface _DAcadObjectEvents_Event { event _DAcadObjectEvents_ModifiedEventHandler Modified; }
    public partial interface AcadObject : _DAcadObjectEvents_Event { }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        Dictionary<_DAcadObjectEvents_ModifiedEventHandler, EventHandler> comModified;
        /// <summary>A COM handler is called, with the object, whenever the .NET Modified event is raised.</summary>
        event _DAcadObjectEvents_ModifiedEventHandler _DAcadObjectEvents_Event.Modified
        {
            add
            {
                if (comModified == null) comModified = new Dictionary<_DAcadObjectEvents_ModifiedEventHandler, EventHandler>();
                EventHandler h = (s, e) => value(this);
                comModified[value] = h;
                Modified += h;
            }
            remove
            {
                EventHandler h;
                if (comModified != null && comModified.TryGetValue(value, out h)) { Modified -= h; comModified.Remove(value); }
            }
        }

        /// <summary>The ObjectId of a COM object: its ObjectID is the same number.</summary>
        public static ObjectId FromAcadObject(object acadObject) { return new ObjectId(new IntPtr(((IAcadObject)acadObject).ObjectID)); }
    }
}
