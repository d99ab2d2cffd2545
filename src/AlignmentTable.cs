using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;

namespace BelriRio
{
    public class AlignmentTable
    {
        public AcadObject choseAlignment;
        private static AlignmentTable aTable;

        /// <summary>
        /// Handler for the centreline's Modified event, using the centreline held by the static
        /// aTable.
        /// </summary>
        public static void choseAlignment_Modified(Autodesk.AutoCAD.Interop.Common.IAcadObject pObject)
        {
            Utility_Function sp = new Utility_Function();

            // Collects drawing objects tagged with this centreline's ObjectID; non-table objects
            // are skipped below.
            AcadSelectionSet sSet = Utilities.getsset("ZQB", aTable.choseAlignment.ObjectID);
            if (sSet.Count != 0)
            {
                AeccAlignment objAlign = (AeccAlignment)aTable.choseAlignment;

                foreach (AcadObject obj in sSet)
                {
                    AcadTable table;

                    if (obj is AcadTable)
                    {
                        table = (AcadTable)obj;
                        sp.createdltable(objAlign, table);
                    }
                }
            }
            // The selection set is deleted even when nothing matched, so the temporary set never
            // outlives this handler.
            sSet.Delete();
        }
    }
}
