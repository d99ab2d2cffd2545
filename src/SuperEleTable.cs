/*
 * Builds a drawing table of a Civil 3D alignment's superelevation critical stations and rebuilds
 * it when the alignment changes. Each row holds one critical station with its outer lane and
 * shoulder cross slopes. Create picks the alignment and placement, keeps the alignment in the
 * static instance se and hooks its Modified event; the handler sends every "CGB" tagged table of
 * that alignment back through se.createdltable. createdltable replaces the old table with a fresh
 * copy of the "cgbt" block at the same corner. It then reads the stations through the .NET API
 * inside a transaction while writing cells through the COM table helpers.
 */
using System;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using BelriRio.Properties;

namespace BelriRio
{
    public class SuperEleTable
    {
        #region declarations

        /// <summary>
        /// Shared by all instances and by the static handler; each constructor call overwrites it,
        /// and createdltable needs it to be set.
        /// </summary>
        private static AcadDocument thisDrawing;

        public AcadObject choseAlignment;
        /// <summary>
        /// Last instance made by Create; the static Modified handler rebuilds through it, so Create
        /// must have run first.
        /// </summary>
        static SuperEleTable se;
        public const short tableheight = 4;


        public SuperEleTable()
        {
            thisDrawing = (AcadDocument)C13NApplication.AeccXDocument;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Makes the table of a picked alignment at a picked point; the alignment becomes se's, and
        /// its Modified event rebuilds its tables.
        /// </summary>
        public static void Create()
        {
            object alignment = null;
            Utilities.GetAlignment(ref alignment);
            if (alignment == null)
                return;
            // If no table comes back, Create stops before se is replaced or the event is hooked.
            AcadTable table = Utilities.InsertTemplateTable("cgbt", "CGB", Resources.str_SuperEleTable_InsertPoint);
            if (table == null)
                return;
            se = new SuperEleTable { choseAlignment = (AcadObject)alignment };
            se.createdltable((Autodesk.AECC.Interop.Land.AeccAlignment)alignment, table);
            // Removing the handler before adding it keeps one subscription when Create is repeated
            // on the same alignment object.
            se.choseAlignment.Modified -= choseAlignment_Modified;
            se.choseAlignment.Modified += choseAlignment_Modified;
        }

        public static void choseAlignment_Modified(IAcadObject pObject)
        {
            //must use Aecc!!!
            double[] oldpoint = new double[3];
            // Selects objects by the "CGB" tag and the alignment's ObjectID; the set is deleted
            // whether or not it held any tables.
            var sset = Utilities.getsset("CGB", pObject.ObjectID);
            if (sset.Count != 0)
            {
                var lx = (Autodesk.AECC.Interop.Land.AeccAlignment)pObject;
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
        /// Formats with three decimals and at least one integer digit: 0.02 gives "0.020", -0.025
        /// gives "-0.025" and 0 gives "0.000".
        /// </summary>
        public string fdouble(double a)
        {
            return a.ToString("#0.000");
        }

        /// <summary>
        /// create alignment superelevation table
        /// </summary>
        public void createdltable(Autodesk.AECC.Interop.Land.AeccAlignment lx, AcadTable dltable)
        {
            double[] oldpoint = new double[3];

            object min1, max1;
            // The upper bounding-box corner minus the table width gives the top-left point, where
            // the new block is inserted so the table stays in place.
            dltable.GetBoundingBox(out min1, out max1);
            double[] max = (double[])max1;
            oldpoint[0] = max[0] - dltable.Width;
            oldpoint[1] = max[1];
            oldpoint[2] = max[2];
            dltable.Delete();

            //base point 
            var bref = thisDrawing.ModelSpace.InsertBlock(oldpoint, "cgbt", 1, 1, 1, 0);
            bref.Explode();
            bref.Delete();
            dltable = Utilities.gettable("CGB", 0);

            // setdata runs before the station count is checked, so a table with too few stations
            // still carries that data.
            Utilities.setdata(lx, dltable, "CGB");

            //transaction
            Transaction trans = null;

            try
            {
                

                //get civil3d alignment
                var objectId = DBObject.FromAcadObject(lx);
                var db = HostApplicationServices.WorkingDatabase;
                var amgr = db.TransactionManager;
                trans = amgr.StartTransaction();
                var ly = (Alignment)trans.GetObject(objectId, OpenMode.ForRead);
                //get superelevation critial stations
                SuperelevationCriticalStationCollection sta = ly.SuperelevationCriticalStations;
                Autodesk.Civil.DatabaseServices.SuperelevationCriticalStation pv;

                // The count is narrowed to short and also sets the number of inserted rows.
                short j = (short)sta.Count;

                // Two or fewer critical stations count as no data; the prompt is shown and the
                // transaction is aborted before OpenTable, so CloseTable is not needed.
                if (j <= 2)
                {
                    thisDrawing.Utility.Prompt("\n" +
                                               Resources.str_SuperEleTable_NoData
                                               + "\n");

                    trans.Abort();
                    return;
                }
                Utilities.OpenTable(dltable.ObjectID);
                // Inserts j rows starting at row 3; station i goes to row i + 3.
                Utilities.InsertRows(3, 4, j);

                // a to e are declared outside the loop. b to e are reset to 0 for each station,
                // so a slope that GetSlope cannot read is written as 0.
                double a = 0, b = 0, c = 0, d = 0, e = 0;
                //set superelevation slopes
                for (short i = 0; i <= j - 1; i++)
                {
                    // Column 0 gets the station text, and columns 1 to 4 get the left lane, right
                    // lane, left shoulder and right shoulder slopes.
                    pv = sta[i];


                    a = pv.Station;
                    b = 0; c = 0; d = 0; e = 0;

                    // Each slope is read in its own try, so a type that cannot be read leaves 0
                    // for that slope alone while the other three are still read.
                    try
                    {
                        b = pv.GetSlope(Autodesk.Civil.SuperelevationCrossSegmentType.
                                                     LeftOutLaneCrossSlope);
                    }
                    catch (Exception) { }
                    try
                    {
                        c = pv.GetSlope(Autodesk.Civil.SuperelevationCrossSegmentType.
                                                     RightOutLaneCrossSlope);
                    }
                    catch (Exception) { }
                    try
                    {
                        d = pv.GetSlope(Autodesk.Civil.SuperelevationCrossSegmentType.
                                                     LeftOutShoulderCrossSlope);
                    }
                    catch (Exception) { }
                    try
                    {
                        e = pv.GetSlope(Autodesk.Civil.SuperelevationCrossSegmentType.
                                                     RightOutShoulderCrossSlope);
                    }
                    catch (Exception) { }

                    // The station text comes from StationEquationCalculation with the alignment,
                    // not from formatting the raw station value.
                    string str = Utilities.StationEquationCalculation(lx, a);
                    Utilities.SetTableText(i + 3, 0, Utilities.ToUnicode(str));

                    str = fdouble(b);
                    Utilities.SetTableText(i + 3, 1, Utilities.ToUnicode(str));

                    str = fdouble(c);
                    Utilities.SetTableText(i + 3, 2, Utilities.ToUnicode(str));

                    str = fdouble(d);
                    Utilities.SetTableText(i + 3, 3, Utilities.ToUnicode(str));

                    str = fdouble(e);
                    Utilities.SetTableText(i + 3, 4, Utilities.ToUnicode(str));
                }
            }
            catch (Exception)
            {
                // Any other exception aborts the transaction and closes the table, then returns;
                // rows already written stay in the table.
                if (trans != null) trans.Abort();
                Utilities.CloseTable();
                return;
            }
            // CloseTable and Commit run only when no exception was caught.
            Utilities.CloseTable();
            // Commit ends the read-only transaction after the table has been closed.
            trans.Commit();
        }

        #endregion

    }
}
