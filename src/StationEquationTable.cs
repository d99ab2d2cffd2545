/*
 * Builds a drawing table of a Civil 3D alignment's station equations and rebuilds it when the
 * alignment changes. Create asks for an alignment and a placement, stores the alignment in the
 * static instance se, fills the table through createdltable and hooks the alignment's Modified
 * event. The handler finds the "DLB" tagged tables of that alignment and passes each one back to
 * se.createdltable. That method deletes the table, re-inserts the "dlbt" block at the same corner
 * and fills the new copy. The constructor sets the shared thisDrawing, so an instance must exist
 * before createdltable runs.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.DatabaseServices;
using Microsoft.VisualBasic;
using acă = Autodesk.AutoCAD.ApplicationServices;
using aco = Autodesk.AutoCAD.Colors;
using adb = Autodesk.AutoCAD.DatabaseServices;
using aed = Autodesk.AutoCAD.EditorInput;
using ag = Autodesk.AutoCAD.Geometry;
using ai = Autodesk.AutoCAD.Interop;
using BelriRio.Properties;

namespace BelriRio
{
    public class StationEquationTable
    {
        #region declarations
        /// <summary>
        /// Shared by all instances and by the static handler; each constructor call overwrites it
        /// with the current COM document.
        /// </summary>
        private static AcadDocument thisDrawing;
        #endregion

        #region Methods

        public StationEquationTable()
        {
            thisDrawing = (AcadDocument)C13NApplication.AeccXDocument;
        }

        public AcadObject choseAlignment;

        /// <summary>
        /// Last instance made by Create; the static Modified handler rebuilds through it, so Create
        /// must have run before any alignment edit fires the handler.
        /// </summary>
        static StationEquationTable se;

        /// <summary>
        /// Makes the table of a picked alignment at a picked point; the alignment becomes se's, and
        /// its Modified event rebuilds its tables.
        /// </summary>
        public static void Create()
        {
            // GetAlignment fills this by reference; null means no alignment was picked, and
            // nothing is made.
            object alignment = null;
            Utilities.GetAlignment(ref alignment);
            if (alignment == null)
                return;
            AcadTable table = Utilities.InsertTemplateTable("dlbt", "DLB", Resources.str_StationEquationTable_InsertPoint);
            if (table == null)
                return;
            // Constructing se also sets thisDrawing, which createdltable needs for block insertion
            // and prompts.
            se = new StationEquationTable { choseAlignment = (AcadObject)alignment };
            se.createdltable((Autodesk.AECC.Interop.Land.AeccAlignment)alignment, table);
            // Removing the handler before adding it keeps a single subscription when Create runs
            // again on the same alignment object.
            se.choseAlignment.Modified -= choseAlignment_Modified;
            se.choseAlignment.Modified += choseAlignment_Modified;
        }

        public static void choseAlignment_Modified(IAcadObject pObject)
        {
            //must use Aecc!!!
            double[] oldpoint = new double[3];
            // Selects objects by the "DLB" tag and the alignment's ObjectID; an empty set means
            // there is no table to rebuild, and the set is deleted in either case.
            var sset = Utilities.getsset("DLB", pObject.ObjectID);
            if (sset.Count != 0)
            {
                var lx = (Autodesk.AECC.Interop.Land.AeccAlignment)pObject;
                // Only AcadTable members are rebuilt; other objects in the set are skipped.
                foreach (AcadObject acObject in sset)
                {
                    if (acObject is AcadTable)
                    {

                        var dltable = (AcadTable)acObject;
                        se.createdltable(lx, dltable);
                    }
                }

            }
            sset.Delete();
        }


        /// <summary>
        /// create alignment station equation table
        /// </summary>
        public void createdltable(Autodesk.AECC.Interop.Land.AeccAlignment lx, AcadTable dltable)
        {
            int i;
            short j;
            double[] oldpoint = new double[3];
            object min1, max1;
            // The bounding box's upper corner minus the table width gives the top-left point,
            // where the replacement block is inserted so the table keeps its place.
            dltable.GetBoundingBox(out min1, out max1);
            double[] max = (double[])max1;
            oldpoint[0] = max[0] - dltable.Width;
            oldpoint[1] = max[1];
            oldpoint[2] = max[2];
            // The old table is deleted before the template block is exploded, so gettable("DLB", 0)
            // finds only the new table.
            dltable.Delete();
            // The equation count is narrowed to short; it decides both the early return and how
            // many rows are inserted.
            j = (short)((Autodesk.AECC.Interop.Land.IAeccStationEquations)lx.StationEquations).Count;

            //base point 
            var bref = thisDrawing.ModelSpace.InsertBlock(oldpoint, "dlbt", 1, 1, 1, 0);
            bref.Explode();
            bref.Delete();
            dltable = Utilities.gettable("DLB", 0);

            // setdata runs before the zero check, so an alignment with no equations still gets a
            // table with that data but without equation rows.
            Utilities.setdata(lx, dltable, "DLB");

            if (j == 0)
            {
                thisDrawing.Utility.Prompt("\r\n" + Resources.PromptNoStationEquationInAlignment+"\r\n");
                return;
            }

            // OpenTable and CloseTable bracket every SetTableText call; the early return above
            // comes before OpenTable, so no close is needed there.
            Utilities.OpenTable(dltable.ObjectID);
            // Inserts j + 2 rows: row 3 for the start station, rows 4 to j + 3 for the equations
            // and row j + 4 for the end.
            Utilities.InsertRows(3, 4, j + 2);

            //start and end station

            var trg = Utilities.km(lx.StartingStation);
            Utilities.SetTableText(3, 0, Utilities.ToUnicode(trg));
            Utilities.SetTableText(3, 7, Utilities.ToUnicode(trg));

            //set station equations
            Autodesk.AECC.Interop.Land.AeccStationEquation se;

            var va = 0.0;
            var vb = 0.0;
            double[] sta = new double[j + 1];
            double[] stb = new double[j + 1];
            double[] rsb = new double[j + 1];
            // For equation i, columns 1, 2 and 7 hold the ahead, back and raw back stations,
            // column 3 or 4 holds the gap between back and ahead, and columns 5 and 6 hold the
            // running totals va and vb.
            for (i = 0; i <= j - 1; i++)
            {
                se = ((Autodesk.AECC.Interop.Land.IAeccStationEquations)lx.StationEquations).Item(i);
                sta[i] = se.StationAhead;
                stb[i] = se.StationBack;
                rsb[i] = se.RawStationBack;

                trg = Utilities.km(sta[i]);
                Utilities.SetTableText(i + 4, 1, Utilities.ToUnicode(trg));

                trg = Utilities.km(stb[i]);
                Utilities.SetTableText(i + 4, 2, Utilities.ToUnicode(trg));

                trg = Utilities.km(rsb[i]);
                Utilities.SetTableText(i + 4, 7, Utilities.ToUnicode(trg));

                // Example: back 1200 and ahead 1000 give 200, which is written to column 3 and
                // added to va; back 1000 and ahead 1150 give -150, so 150 goes to column 4 and to
                // vb.
                var stl = stb[i] - sta[i];
                if (stl > 0)
                {
                    trg = Utilities.fdouble(stl);
                    Utilities.SetTableText(i + 4, 3, Utilities.ToUnicode(trg));
                    va += stl;
                }
                else
                {
                    // A zero gap also takes this branch and adds nothing to vb.
                    trg = Utilities.fdouble(Math.Abs(stl));
                    Utilities.SetTableText(i + 4, 4, Utilities.ToUnicode(trg));
                    vb += Math.Abs(stl);
                }
                trg = Utilities.fdouble(va);
                Utilities.SetTableText(i + 4, 5, Utilities.ToUnicode(trg));

                trg = Utilities.fdouble(vb);
                Utilities.SetTableText(i + 4, 6, Utilities.ToUnicode(trg));
            }

            // After the loop, i equals j, so i + 4 is the last inserted row.
            trg = Utilities.km(lx.EndingStation);
            Utilities.SetTableText(i + 4, 7, Utilities.ToUnicode(trg));

            // Column 0 of the last row is the ending station less va plus vb; with an ending
            // station of 5000 and only the 200 gap above, it shows the km text of 4800.
            trg = Utilities.km(lx.EndingStation - va + vb);
            Utilities.SetTableText(i + 4, 0, Utilities.ToUnicode(trg));

            Utilities.CloseTable();


        }

        #endregion


    }
}
