/*
 * Builds and refreshes a drawing table that lists the PVIs of a finished-grade profile: station,
 * elevation, vertical curve data, grades and straight lengths. Create prompts for an FG profile,
 * inserts a template table, fills it through createdltable and attaches choseAlignment_Modified to
 * the profile's COM Modified event. Each later change to that profile runs the handler, which
 * finds the profile's tables and calls createdltable again on each one. createdltable swaps the
 * old table for a fresh copy of the "sqbt" block at the same top-left corner. It then gives each
 * PVI two rows and writes the cells between Utilities.OpenTable and Utilities.CloseTable.
 */
using System;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;


using Autodesk.AutoCAD.Runtime;

using ApplicationServices = Autodesk.AutoCAD.ApplicationServices.Application;


namespace BelriRio
{
   public class ProfileTable
    {
        /// <summary>
        /// Holds the picked profile as an AcadObject so Create can subscribe to its Modified event.
        /// </summary>
        public AcadObject choseAlignment;
        AeccAlignment align;
        /// <summary>
        /// Shared instance through which the static event handler calls createdltable; each Create
        /// call replaces it.
        /// </summary>
        static ProfileTable Table;
        public ProfileTable()
        {

        }

        /// <summary>
        /// Makes the table of a picked FG profile at a picked point; the profile becomes Table's,
        /// and its Modified event rebuilds its tables.
        /// </summary>
        public static void Create()
        {
            // Null means the prompt was cancelled, failed or threw, so nothing is inserted.
            AeccProfile profile = PickFGProfile();
            if (profile == null)
                return;
            AcadTable table = Utilities.InsertTemplateTable("sqbt", "SQB", BelriRio.Properties.Resources.str_ProfileTable_InsertPoint);
            // A null table ends the command before Table is replaced or any event is attached.
            if (table == null)
                return;
            Table = new ProfileTable { choseAlignment = (AcadObject)profile, align = profile.Alignment };
            Table.createdltable(profile, table);
            // Removing the handler before adding it leaves a single subscription if this profile
            // object already had one.
            Table.choseAlignment.Modified -= choseAlignment_Modified;
            Table.choseAlignment.Modified += choseAlignment_Modified;
        }

        public static void choseAlignment_Modified(IAcadObject pObject)
        {
            // Runs as the modified handler of the profile that raised it, and rebuilds its tables.
            AcadSelectionSet acadSelectionSet = Utilities.getsset("SQB", pObject.ObjectID);
            // With no matching tables the loop is skipped, but the selection set is still deleted
            // below.
            if (acadSelectionSet.Count != 0)
            {
                // Create only subscribes profiles, so this cast is expected to succeed; the
                // selection may also hold non-table objects, which the type test skips.
                AeccProfile aeccProfile = (pObject as AeccProfile); ;
                foreach (AcadObject AcadObject in acadSelectionSet)
                {
                    if (AcadObject is AcadTable)
                    {
                        AcadTable dltable = (AcadObject as AcadTable);
                        Table.createdltable(aeccProfile, dltable);
                    }
                }
            }
            acadSelectionSet.Delete();
        }

        public   void createdltable(AeccProfile sqx, AcadTable dltable)
        {
            double[] ins = new double[3];
           
            object Minpoint;
            
            object Maxpoint;
            // Only the maximum corner is used: x = max x − width and y = max y give the top-left
            // corner. For example, a maximum of (150, 80, 0) and a width of 120 place the new
            // block at (30, 80, 0).
            dltable.GetBoundingBox(out Minpoint, out Maxpoint);
            var ipoint = (double[])Maxpoint;

            ins[0] = ipoint[0] - dltable.Width;
            ins[1] = ipoint[1];
            ins[2] = ipoint[2];
            dltable.Delete();

            // The template block goes in at scale 1 and rotation 0. Exploding it leaves its table
            // in model space, and the block reference itself is then deleted.
            AcadBlockReference blkObj = C13NApplication.AeccXApplication.ActiveDocument.ModelSpace.InsertBlock(ins, "sqbt", 1, 1, 1, 0.0, "");
            blkObj.Explode();
            blkObj.Delete();
            // The old dltable was deleted above, so the new table is fetched again before it is
            // linked to the profile and edited.
            dltable = Utilities.gettable("SQB",0);
            Utilities.setdata1(sqx, dltable, "SQB");

            int PVICOUNT = sqx.PVIs.Count;

            Utilities.OpenTable(dltable.ObjectID);
            Utilities.InsertRows(3, 4, PVICOUNT * 2);

            // Layout for N PVIs: PVI i fills rows 2i+3 and 2i+4, and its columns 0–8 are merged
            // below. Columns 9–12 are merged one row lower, so each grade segment sits between two
            // PVIs. With N = 3, PVI rows are 3–4, 5–6 and 7–8, and segment rows are 4–5 and 6–7.
            for (int i = 4; i <= PVICOUNT * 2 + 1; i += 2)
            {
                Utilities.MergeTableCell(i, i + 1, 9);
                Utilities.MergeTableCell(i, i + 1, 10);
                Utilities.MergeTableCell(i, i + 1, 11);
                Utilities.MergeTableCell(i, i + 1, 12);
            }
            for (int i = 3; i <= PVICOUNT * 2 + 2; i += 2)
                for (int j = 0; j <= 8; j++)
                {
                    Utilities.MergeTableCell(i, i + 1, j);
                }
            // Column 13 is merged into one cell spanning every PVI row, from 3 to 2N+2.
            Utilities.MergeTableCell(3, PVICOUNT * 2 + 2, 13);

            AeccProfilePVI pv5;
            AeccProfilePVICurve pv6;
            // Indexing PVIs[N−2] requires at least two PVIs.
            AeccProfilePVI pv7 = sqx.PVIs[PVICOUNT - 1];
            pv6 = sqx.PVIs[PVICOUNT - 2] as AeccProfilePVICurve;
            string qdcr;
            // Length of the final straight. When the second-to-last PVI has a curve, the straight
            // starts at that curve's end: last station 500 minus curve end 430 gives 70. It goes
            // in row 2N, the last segment row.
            if (pv6 != null)
            {
                qdcr = Utilities.fdouble(pv7.Station - pv6.EndStation);
            }
            else
                qdcr = Utilities.fdouble(pv7.Station - sqx.PVIs[PVICOUNT - 2].Station);
            Utilities.SetTableText(PVICOUNT * 2, 12, Utilities.ToUnicode(qdcr));

            for (int i = 0; i <= PVICOUNT - 1; i++)
            {
                AeccProfilePVI pv4 = sqx.PVIs[i];


                qdcr = Convert.ToString(i);

                // Row 2i+3 is the top row of PVI i's merged pair. Column 0 gets the zero-based
                // index, column 1 the station and column 2 the elevation.
                Utilities.SetTableText((i) * 2 + 3, 0, Utilities.ToUnicode(qdcr));
                qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv4.Station);

                Utilities.SetTableText((i) * 2 + 3, 1, Utilities.ToUnicode(qdcr));
                qdcr = Utilities.fdouble(pv4.Elevation);

                Utilities.SetTableText((i) * 2 + 3, 2, Utilities.ToUnicode(qdcr));
                if (i < PVICOUNT - 1)
                {
                    // Column 11 holds the full PVI-to-PVI distance, written to segment row 2i+4,
                    // between PVI i and PVI i+1.
                    qdcr = Utilities.fdouble(sqx.PVIs[i + 1].Station - pv4.Station);
                    Utilities.SetTableText((i) * 2 + 4, 11, Utilities.ToUnicode(qdcr));

                    // GradeOut is a fraction, written in percent as a magnitude, and its sign picks
                    // the column: negative goes to column 10, zero or positive to column 9.
                    qdcr = Utilities.fdouble(Math.Abs(pv4.GradeOut) * 100);
                    if (pv4.GradeOut < 0)
                        Utilities.SetTableText((i) * 2 + 4, 10, Utilities.ToUnicode(qdcr));
                    else
                        Utilities.SetTableText((i) * 2 + 4, 9, Utilities.ToUnicode(qdcr));
                }

                // Only interior PVIs get curve columns 3–8 and a straight length in column 12. The
                // first and last PVIs leave those cells as they are.
                if (i > 0 & i < PVICOUNT - 1)
                {
                    AeccProfilePVICurveCircular pv0 = pv4 as AeccProfilePVICurveCircular;
                    if (pv0 != null)
                    {
                        qdcr = Utilities.fdouble(pv0.Radius);
                        // A convex curve puts its radius in column 3, and any other curve type
                        // puts it in column 4.
                        if (pv0.VerticalCurveType == AeccProfileVerticalCurveType.aeccConvexCurveType)
                            Utilities.SetTableText((i) * 2 + 3, 3, Utilities.ToUnicode(qdcr));
                        else Utilities.SetTableText((i) * 2 + 3, 4, Utilities.ToUnicode(qdcr));

                        qdcr = Utilities.fdouble(pv0.TangentLengthBefore);
                        Utilities.SetTableText((i) * 2 + 3, 5, Utilities.ToUnicode(qdcr)); 

                        // Column 6 is the absolute difference between the PVI elevation and the
                        // profile's elevation at the curve's Station.
                        qdcr = Utilities.fdouble(Math.Abs(pv4.Elevation - sqx.ElevationAt(pv0.Station)));
                        Utilities.SetTableText((i) * 2 + 3, 6, Utilities.ToUnicode(qdcr));

                        qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv0.BeginStation);
                        Utilities.SetTableText((i) * 2 + 3, 7, Utilities.ToUnicode(qdcr));

                        qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv0.EndStation);
                        Utilities.SetTableText((i) * 2 + 3, 8, Utilities.ToUnicode(qdcr));

                        
                        // Column 12, row 2i+2, is the segment arriving from PVI i−1. The straight
                        // there starts at the previous curve's end unless i is 1 or the previous
                        // PVI has no curve. For example, a previous curve ending at 230 and this
                        // curve beginning at 310 give 80.
                        pv5 = sqx.PVIs[i - 1];
                        if (i == 1 || !(pv5 is AeccProfilePVICurve))
                            qdcr = Utilities.fdouble(pv0.BeginStation - pv5.Station);
                        else
                        {
                            qdcr = Utilities.fdouble(pv0.BeginStation - (pv5 as AeccProfilePVICurve).EndStation);
                        }
                        Utilities.SetTableText((i) * 2 + 2, 12, Utilities.ToUnicode(qdcr));

                    }
                    else
                    {
                        // Parabolic curves fill the same columns in the same way as circular ones.
                        AeccProfilePVICurveParabolic pv1 = pv4 as AeccProfilePVICurveParabolic;
                        if (pv1 != null)
                        {
                            qdcr = Utilities.fdouble(pv1.Radius);
                            if (pv1.VerticalCurveType == AeccProfileVerticalCurveType.aeccConvexCurveType)
                                Utilities.SetTableText((i) * 2 + 3, 3, Utilities.ToUnicode(qdcr));
                            else Utilities.SetTableText((i) * 2 + 3, 4, Utilities.ToUnicode(qdcr));

                            qdcr = Utilities.fdouble(pv1.TangentLengthBefore);
                            Utilities.SetTableText((i) * 2 + 3, 5, Utilities.ToUnicode(qdcr));
                            
                            qdcr = Utilities.fdouble(Math.Abs(pv4.Elevation - sqx.ElevationAt(pv1.Station)));
                            Utilities.SetTableText((i) * 2 + 3, 6, Utilities.ToUnicode(qdcr));

                            qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv1.BeginStation);
                            Utilities.SetTableText((i) * 2 + 3, 7, Utilities.ToUnicode(qdcr));

                            qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv1.EndStation);
                            Utilities.SetTableText((i) * 2 + 3, 8, Utilities.ToUnicode(qdcr));

                           

                            pv5 = sqx.PVIs[i - 1];
                            if (i == 1 || !(pv5 is AeccProfilePVICurve))
                                qdcr = Utilities.fdouble(pv1.BeginStation - pv5.Station);
                            else
                            {
                                qdcr = Utilities.fdouble(pv1.BeginStation - (pv5 as AeccProfilePVICurve).EndStation);
                            }
                            Utilities.SetTableText((i) * 2 + 2, 12, Utilities.ToUnicode(qdcr));
                        }
                        else
                        {
                            AeccProfilePVICurveAsymmetric pv2 = pv4 as AeccProfilePVICurveAsymmetric;
                            if (pv2 != null)
                            {
                                // An asymmetric curve gets 0 in its radius column, and the curve
                                // type still decides between column 3 and column 4.
                                qdcr = Utilities.fdouble(0);
                                if (pv2.VerticalCurveType == AeccProfileVerticalCurveType.aeccConvexCurveType)
                                    Utilities.SetTableText((i) * 2 + 3, 3, Utilities.ToUnicode(qdcr));
                                else Utilities.SetTableText((i) * 2 + 3, 4, Utilities.ToUnicode(qdcr));

                                qdcr = Utilities.fdouble(pv2.TangentLengthBefore);
                                Utilities.SetTableText((i) * 2 + 3, 5, Utilities.ToUnicode(qdcr));
                                qdcr = Utilities.fdouble(Math.Abs(pv4.Elevation - sqx.ElevationAt(pv2.Station)));
                                Utilities.SetTableText((i) * 2 + 3, 6, Utilities.ToUnicode(qdcr));

                                qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv2.BeginStation);
                                Utilities.SetTableText((i) * 2 + 3, 7, Utilities.ToUnicode(qdcr));

                                qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv2.EndStation);
                                Utilities.SetTableText((i) * 2 + 3, 8, Utilities.ToUnicode(qdcr));



                                pv5 = sqx.PVIs[i - 1];
                                if (i == 1 || !(pv5 is AeccProfilePVICurve))
                                    qdcr = Utilities.fdouble(pv2.BeginStation - pv5.Station);
                                else
                                {
                                    qdcr = Utilities.fdouble(pv2.BeginStation - (pv5 as AeccProfilePVICurve).EndStation);
                                }
                                Utilities.SetTableText((i) * 2 + 2, 12, Utilities.ToUnicode(qdcr));
                            }
                            else
                                if (pv4 != null)
                            {
                                // A PVI without a curve gets 0 in both radius columns and in the
                                // tangent column, and its own station as both begin and end.
                                qdcr = Utilities.fdouble(0);
                                Utilities.SetTableText((i) * 2 + 3, 3, Utilities.ToUnicode(qdcr));
                                Utilities.SetTableText((i) * 2 + 3, 4, Utilities.ToUnicode(qdcr));

                                qdcr = Utilities.fdouble(0);
                                Utilities.SetTableText((i) * 2 + 3, 5, Utilities.ToUnicode(qdcr));
                                qdcr = Utilities.fdouble(Math.Abs(pv4.Elevation - sqx.ElevationAt(pv4.Station)));
                                Utilities.SetTableText((i) * 2 + 3, 6, Utilities.ToUnicode(qdcr));

                                qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv4.Station);
                                Utilities.SetTableText((i) * 2 + 3, 7, Utilities.ToUnicode(qdcr));

                                qdcr = Utilities.StationEquationCalculation(sqx.Alignment, pv4.Station);
                                Utilities.SetTableText((i) * 2 + 3, 8, Utilities.ToUnicode(qdcr));



                                pv5 = sqx.PVIs[i - 1];

                                // As in the curve branches, this straight starts at the previous
                                // curve's end when the previous PVI has a curve.
                                if (i == 1 || !(pv5 is AeccProfilePVICurve))
                                    qdcr = Utilities.fdouble(pv4.Station - pv5.Station);
                                else
                                    qdcr = Utilities.fdouble(pv4.Station - (pv5 as AeccProfilePVICurve).EndStation);

                                Utilities.SetTableText((i) * 2 + 2, 12, Utilities.ToUnicode(qdcr));
                            }
                        }
                    }
                }   




            }
            // All the cell writes above must happen before the table is closed.
            Utilities.CloseTable();
        }

        /// <summary>
        /// Prompts for a profile and returns its COM object only when it is of type FG. A non-FG
        /// pick prompts again. A non-OK prompt result or any exception returns null.
        /// </summary>
        private static AeccProfile PickFGProfile()
        {
            try
            {
                ObjectId pId;
                int result;
                AeccProfile fg;
                do
                {
                    // The prompt status is compared as an int against PromptStatus.OK. Any other
                    // status leaves the loop with null.
                    result = (int)BelriRio.Lib.PromptEntity.GetProfile(out pId);
                    if (result == (int)PromptStatus.OK)
                    {
                        var tm = C13NApplication.ActiveAcadDatabase.TransactionManager;
                        using (var tr = tm.StartTransaction())
                        {
                            Autodesk.Civil.DatabaseServices.Profile prf =
                            (Autodesk.Civil.DatabaseServices.Profile)tr.GetObject(pId, OpenMode.ForRead);

                            if (prf.ProfileType == Autodesk.Civil.DatabaseServices.ProfileType.FG)
                            {
                                // The managed ObjectId is converted to the COM AeccProfile through
                                // its OldIdPtr, since the rest of this class works with the COM
                                // object.
                                fg = (AeccProfile)C13NApplication.AeccXDocument.ObjectIdToObject(prf.Id.OldIdPtr.ToInt64());
                            }
                            else
                                fg = null;
                            // The profile was opened for reading only; committing ends the
                            // transaction on the normal path.
                            tr.Commit();
                        }
                    }
                    else
                        return null;
                }
                while (fg == null);
                return fg;
            }
            catch (System.Exception)
            {

                // Any exception, including a failed cast, becomes null, so Create simply stops
                // without inserting a table.
                return null;
            }

        }


    }
}
