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
        /// Makes the table of a picked centreline at a picked point; the centreline becomes
        /// aTable's, and its Modified event rebuilds its tables.
        /// </summary>
        public static void Create()
        {
            object alignment = null;
            Utilities.GetAlignment(ref alignment);
            if (alignment == null)
                return;
            AcadTable table = Utilities.InsertTemplateTable("zqbt", "ZQB", BelriRio.Properties.Resources.str_AlignmentTable_InsertPoint);
            if (table == null)
                return;
            aTable = new AlignmentTable { choseAlignment = (AcadObject)alignment };
            new Utility_Function().createdltable((AeccAlignment)alignment, table);
            aTable.choseAlignment.Modified -= choseAlignment_Modified;
            aTable.choseAlignment.Modified += choseAlignment_Modified;
        }

        /// <summary>
        /// Handler for the centreline's Modified event, rebuilding the tables of the centreline
        /// that raised it.
        /// </summary>
        public static void choseAlignment_Modified(Autodesk.AutoCAD.Interop.Common.IAcadObject pObject)
        {
            Utility_Function sp = new Utility_Function();

            // Collects drawing objects tagged with this centreline's ObjectID; non-table objects
            // are skipped below.
            AcadSelectionSet sSet = Utilities.getsset("ZQB", pObject.ObjectID);
            if (sSet.Count != 0)
            {
                AeccAlignment objAlign = (AeccAlignment)pObject;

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
