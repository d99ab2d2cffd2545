/*
 * Builds a curve-element table for a Civil 3D alignment and writes it where an existing table
 * stood. The method first records the old table's top-left corner and deletes it. It then collects
 * the alignment's PIs and walks the entities in chain order to keep one PI row per curve, or per
 * tangent-to-tangent break. A second walk stores each curve's parameters in IMei, linked both ways
 * with the PI rows, and derives segment lengths and directions into bjs. Finally it inserts and
 * explodes the "zqbt" block, fetches the "ZQB" table and fills it, with all table calls run
 * between Utilities.OpenTable and Utilities.CloseTable.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using static BelriRio.C13NApplication;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;

namespace BelriRio
{
    class Utility_Function
    {
        public Utility_Function()
        {

        }
        /// <summary>
        /// Replaces dltable with a freshly built table for alignment lx, so the dltable reference
        /// is deleted and must not be used by the caller afterwards. PI rows, entity rows and
        /// segment rows are all 1-based, leaving index 0 unused in every array except column 0 of
        /// PIs1.
        /// </summary>
        public  void createdltable(Autodesk.AECC.Interop.Land.AeccAlignment lx, AcadTable dltable)
        {

            short i, n;
            double[] insertionPoint = new double[3];

            // The new table's insertion point is the top-left corner of the old one: right edge
            // minus width, with top Y and Z taken from the bounding-box maximum.
            dltable.GetBoundingBox(out object minPoint, out object maxPoint);
            double[] max = (double[])maxPoint;
            insertionPoint[0] = max[0] - dltable.Width;
            insertionPoint[1] = max[1];
            insertionPoint[2] = max[2];

            dltable.Delete();

            double x, y, SP; double buku = 0; AeccAlignmentReturnValue zf;

            // The two 1e+08 arguments are passed as the station interval values for this PI query.
            AeccAlignmentStations PIs = lx.GetStations(AeccStationType.AeccPointOfIntersectionStations, 1e+08, 1e+08);
            n = (short)(PIs.Count);

            short ss = 0; short ss1;

            // Columns of PIs1: 0 source index, 1 Easting, 2 Northing, 3 station, 4 the IMei row
            // later linked to this PI. PIs2 keeps each row's point type for the SCS search below.
            double[,] PIs1 = new double[n + 1, 5];
            AeccGeometryPointType[] PIs2 = new AeccGeometryPointType[n + 1];
            for (i = 0; i <= n - 1; i++)
            {
                AeccAlignmentStation PI = PIs.Item(i);
                // Only curve-intersection and tangent-intersection points are kept, and ss counts
                // them, so ss is the highest filled row.
                if (PI.GeometryPointType == AeccGeometryPointType.AeccGeometryPointTypeCurveIntersection| PI.GeometryPointType == AeccGeometryPointType.AeccGeometryPointTypeTangentIntersection)
                {
                    ss = (short)(ss + 1);
                    y = PI.Easting;
                    x = PI.Northing;
                    SP = PI.Station;
                   PIs1[ss, 0] = i; PIs1[ss, 1] = y; PIs1[ss, 2] = x; PIs1[ss, 3] = SP;
                    PIs2[ss] = PI.GeometryPointType;
                }
            }
            AeccAlignmentCurve Entities ;
            // Finds the entity that starts at the alignment's starting station by exact double
            // comparison, so the walks below follow the EntityAfter chain in station order, not
            // collection order.
            int Startentity = 0;
            n = (short)(lx.Entities.Count - 1);
            for (i = 0; i <= n; i++)
            {
                Entities = (Autodesk.AECC.Interop.Land.AeccAlignmentCurve)lx.Entities.Item(i);
                if (Entities.StartingStation == lx.StartingStation)
                {
                    Startentity = Entities.Id;
                    break;
                }

            }
            // Compaction state: ss11 is the next PI row to read, ss12 the next row to write, and
            // ss2 the previous entity's type value. Because ss12 never passes ss11, rows are
            // copied downward in place.
            short ss11 = 1; short ss12 = 1; short ss2 = 0;

            for (i = 0; i <= n; i++)
            {
                if (i==0)
                {
                    Entities = (Autodesk.AECC.Interop.Land.AeccAlignmentCurve)lx.Entities.EntityAtId(Startentity);
                }
                else
                {
                    Startentity = lx.Entities.EntityAtId(Startentity).EntityAfter;
                    Entities = (Autodesk.AECC.Interop.Land.AeccAlignmentCurve)lx.Entities.EntityAtId(Startentity);
                }

              
                if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentTangent)
                {
                    // A tangent keeps a PI only when the previous entity was also a tangent,
                    // meaning type value 1, the same value the cast at the end of the second walk
                    // relies on. Example: tangent, tangent gives one copied row for the break
                    // between them.
                    if (ss2==1)
                    {
                        PIs1[ss12, 0] = PIs1[ss11, 0];
                        PIs1[ss12, 1] = PIs1[ss11, 1];
                        PIs1[ss12, 2] = PIs1[ss11, 2];
                        PIs1[ss12, 3] = PIs1[ss11, 3];
                        ss11 = (short)(ss11 + 1);
                        ss12 = (short)(ss12 + 1);
                    }
                   
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentArc)
                {
                   
                    // Each simple arc consumes the next PI row and keeps it.
                    PIs1[ss12, 0] = PIs1[ss11, 0];
                    PIs1[ss12, 1] = PIs1[ss11, 1];
                    PIs1[ss12, 2] = PIs1[ss11, 2];
                    PIs1[ss12, 3] = PIs1[ss11, 3];
                    ss11 = (short)(ss11 + 1);
                    ss12 = (short)(ss12 + 1);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentSpiral)
                {
                    // A spiral constrained to an arc consumes a PI row without keeping it.
                    if (Entities.Constraint== AeccAlignmentConstraint.AeccConstraintArc)
                    {
                        ss11 = (short)(ss11 + 1);
                    }
                   

                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentSCSGroup)
                {
                    // For a spiral-curve-spiral group, the next tangent-intersection PI from ss11
                    // onward is kept. ss11 then moves two rows past its old value, not past j.
                    for (int j = ss11; j <= ss; j++)
                    {
                        if (PIs2[j] == AeccGeometryPointType.AeccGeometryPointTypeTangentIntersection)
                        {
                            if (ss12 <= ss)
                            {
                                PIs1[ss12, 0] = PIs1[j, 0];
                                PIs1[ss12, 1] = PIs1[j, 1];
                                PIs1[ss12, 2] = PIs1[j, 2];
                                PIs1[ss12, 3] = PIs1[j, 3];
                                ss12 = (short)(ss12 + 1);
                                ss11 = (short)(ss11 + 2);
                                break;
                            }
                        }
                    }
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaAsymSymTan2Qd)
                {
                    ss11 = (short)(ss11 + 1);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaAsymSymQd2Tan)
                {
                    ss11 = (short)(ss11 + 1);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaSymTan2Qd2Tan)
                {
                    ss11 = (short)(ss11 + 1);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaAsymTan2Qd2Tan)
                {
                    ss11 = (short)(ss11 + 2);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaAsymSymTan2SymQd2Tan)
                {
                    ss11 = (short)(ss11 + 2);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaAsymSymTan2AsymQd2Tan)
                {
                    ss11 = (short)(ss11 + 2);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaSymTan2AsymQd2Tan)
                {
                    ss11 = (short)(ss11 + 2);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaSymTan2SymQd2Tan)
                {
                    ss11 = (short)(ss11 + 3);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaAsymTan2AsymQd2Tan)
                {
                    ss11 = (short)(ss11 + 3);
                }
                else if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentParabolaSymCircle)
                {
                   
                    ss11 = (short)(ss11 + 1);
                }
                // Remembers this entity's type so the next tangent can tell whether it follows
                // another tangent.
                ss2 = (short)Entities.Type;
            }
           
            // ss1 becomes the number of kept PI rows, and the rest of the method uses it as the
            // curve count. bjs needs ss1 + 1 segments, from the start through each PI to the end.
            ss = ss12 = (short)(ss12 - 1); ss1 = ss;//PI点数
            double[,] bjs = new double[ss + 2, 4];

            int signa = 0;
            // ss is reused as the entity count minus one, and it sizes IMei so every entity walked
            // can take a row.
            ss = (short)(lx.Entities.Count - 1);
            for (i = 0; i <= ss; i++)
            {
                Entities = (Autodesk.AECC.Interop.Land.AeccAlignmentCurve)lx.Entities.Item(i);
                if (Entities.StartingStation == lx.StartingStation)
                {
                    signa = (short)Entities.Id;
                }
            }
           
            AeccAlignmentTangent bb; AeccAlignmentArc aa;
            short ssss, ssssa;

            Entities = (AeccAlignmentCurve)lx.Entities.EntityAtId(signa);
            // IMei columns per curve row: 1 id, 2 and 3 start and end station, 4 type, 5 linked PI
            // row, 6 radius, 7 spiral length, 8 spiral A, 9 tangent length, 10 curve length, 11
            // delta, 12 value 2T − L, 13–17 key stations, 18 angle, 19 turn side, 20 external
            // distance, 21 and 22 start and end directions.
            double[,] IMei = new double[ss + 2, 23];
            Entities=(AeccAlignmentCurve)lx.Entities.EntityAtId(signa);
            IMei[1, 1] = signa ;
            IMei[1, 2] = Entities.StartingStation;
            IMei[1, 3] = Entities.EndingStation;
            IMei[1, 4] = (int)Entities.Type;
            // ssss is the next IMei row, starting at 2, and it advances only for kept curves, so
            // other entities' rows are overwritten on the next pass. n is the next PI row to link,
            // and aa1 holds the preceding tangent.
            AeccAlignmentTangent aa1=null; ssssa = 0;
             ssss = 2; n = 1;
            for (i = 1; i <= lx.Entities.Count; i++)
            {
                Entities = (AeccAlignmentCurve)lx.Entities.EntityAtId(signa);
                IMei[ssss, 1] = signa;
                IMei[ssss, 2] = Entities.StartingStation;
                IMei[ssss, 3] = Entities.EndingStation;
                IMei[ssss, 4] = ((int)Entities.Type);
                // 0.1111 marks an entity row that is not linked to any PI. Linked rows overwrite
                // it with the PI row number.
                IMei[ssss, 5] = 0.1111;
                if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentTangent & ssssa ==  1)
                {
                    PIs1[n, 4] = ssss;
                    IMei[ssss, 5] = n;
                    n = (short)(n + 1);
                }
                // Linking sets PIs1[n,4] to the IMei row and IMei[ssss,5] to the PI row. This
                // relies on kept curves appearing in the same order as the compacted PI rows.
                if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentSCSGroup | Entities.Type == AeccAlignmentEntityType.AeccAlignmentArc)
                {
                    PIs1[n, 4] = ssss;
                    IMei[ssss, 5] = n;
                    n = (short)(n + 1);
                }
                if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentSCSGroup)
                {
                    AeccAlignmentSCSGroup SCSG = (AeccAlignmentSCSGroup)Entities;
                  
                    // The first out value is compared against the stored Easting and the second
                    // against the Northing. That makes column 9 the straight distance from the
                    // group's start point to its PI, which is the tangent length.
                    zf = lx.PointLocationEx(SCSG.StartingStation, 0, buku, out x, out y, out SP);
             
                    IMei[ssss, 6] = SCSG.Arc.Radius;
                    // Reports the longer of the entry and exit spiral lengths, so asymmetric
                    // spirals show one value.
                    IMei[ssss, 7] = Utilities.max(SCSG.SpiralIn.Length, SCSG.SpiralOut.Length);
                    IMei[ssss, 8] = SCSG.SpiralIn.A;
                    IMei[ssss, 9] = Math.Sqrt(Math.Pow((y - PIs1[(int)IMei[ssss, 5], 2]), 2) + Math.Pow((x - PIs1[(int)IMei[ssss, 5], 1]), 2));
                    IMei[ssss, 10] = SCSG.Length;
                    IMei[ssss, 11] = SCSG.Arc.Delta;
                    // Example: tangent length 50.0 and curve length 95.0 give 2 × 50.0 − 95.0 =
                    // 5.0.
                    IMei[ssss, 12] = 2 * IMei[ssss, 9] - IMei[ssss, 10];
                    IMei[ssss, 13] = SCSG.SpiralIn.StartingStation;
                    IMei[ssss, 14] = SCSG.Arc.StartingStation;
                    // Column 15 is the group's mid station, half its total length past its start.
                    IMei[ssss, 15] = SCSG.StartingStation + SCSG.Length / 2;
                    IMei[ssss, 16] = SCSG.Arc.EndingStation;
                    IMei[ssss, 17] = SCSG.SpiralOut.EndingStation;
                    IMei[ssss, 18] = Math.PI - SCSG.Arc.DeflectedAngle;
                    if (SCSG.Arc.Clockwise== true) { IMei[ssss, 19] = -1; } else { IMei[ssss, 19] = 1; }
                    // Column 20 is the distance from the PI to the point at the arc's middle
                    // station.
                    zf = lx.PointLocationEx(SCSG.SpiralIn.EndingStation + SCSG.Arc.Length / 2, 0, buku, out x, out y, out SP);
                    IMei[ssss, 20] = Math.Sqrt(Math.Pow(PIs1[(int)IMei[ssss, 5], 1] - x, 2) + Math.Pow(PIs1[(int)IMei[ssss, 5], 2] - y, 2));
                    IMei[ssss, 21] = SCSG.SpiralIn.StartDirection;
                    // With a zero-length spiral, the entry or exit direction falls back to the
                    // arc's own direction.
                    if (SCSG.SpiralIn.Length==0) { IMei[ssss, 21] = SCSG.Arc.StartDirection; }
                    IMei[ssss, 22] = SCSG.SpiralOut.EndDirection;
                    if (SCSG.SpiralOut.Length == 0) { IMei[ssss, 22] = SCSG.Arc.EndDirection; }
                    ssss = (short)(ssss + 1);
                }
                if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentArc)
                {
                    // A simple arc fills the same columns with zero spiral values and uses the
                    // arc's own start, middle and end stations for columns 13 to 17.
                    aa = (AeccAlignmentArc)Entities;
                  
                    zf = lx.PointLocationEx(aa.StartingStation, 0, buku, out x, out y, out SP);
                  
                    IMei[ssss, 6] = aa.Radius;
                    IMei[ssss, 7] = 0;
                    IMei[ssss, 8] = 0;
                    IMei[ssss, 9] = Math.Sqrt(Math.Pow((y - PIs1[(int)IMei[ssss, 5], 2]), 2) + Math.Pow((x - PIs1[(int)IMei[ssss, 5], 1]), 2));
                    IMei[ssss, 10] = aa.Length;
                    IMei[ssss, 11] = aa.Delta;
                    IMei[ssss, 12] = 2 * IMei[ssss, 9] - IMei[ssss, 10];
                    IMei[ssss, 13] = aa.StartingStation;
                    IMei[ssss, 14] = aa.StartingStation;
                    IMei[ssss, 15] = aa.StartingStation + aa.Length / 2;
                    IMei[ssss, 16] = aa.EndingStation;
                    IMei[ssss, 17] = aa.EndingStation;
                    IMei[ssss, 18] = Math.PI - aa.DeflectedAngle;
                    if (aa.Clockwise == true) { IMei[ssss, 19] = -1; } else { IMei[ssss, 19] = 1; }
                    zf = lx.PointLocationEx(aa.StartingStation + aa.Length / 2, 0, buku, out x, out y, out SP);
                    IMei[ssss, 20] = Math.Sqrt(Math.Pow(PIs1[(int)IMei[ssss, 5], 1] - x, 2) + Math.Pow(PIs1[(int)IMei[ssss, 5], 2] - y, 2));
                    IMei[ssss, 21] =aa.StartDirection;
                    IMei[ssss, 22] = aa.EndDirection;
                    ssss = (short)(ssss + 1);
                }
                // A tangent-to-tangent break has no curve, so its ending station is replaced by
                // the PI station. Its angle is the direction change from the previous tangent to
                // this one.
                if (Entities.Type == AeccAlignmentEntityType.AeccAlignmentTangent  & ssssa==1)
                {
                    bb = (AeccAlignmentTangent)Entities;
                    IMei[ssss, 18] = bb.Direction-aa1.Direction;
                    IMei[ssss, 3] = PIs1[(int)IMei[ssss, 5], 3];
                    IMei[ssss, 21] = aa1.Direction;
                    IMei[ssss, 22] =bb.Direction;
                    // Wraps the direction difference into the range −π to π. Example: 6.1 − 0.2 =
                    // 5.9, and 5.9 − 2π ≈ −0.383, so the angle is stored as 0.383 with column 19
                    // set to 0, a left turn.
                    if (IMei[ssss, 18] > Math.PI)
                    {
                        IMei[ssss, 18] = IMei[ssss, 18] - 2 * Math.PI;
                    }
                    if (IMei[ssss, 18] < -Math.PI) {IMei[ssss, 18] = IMei[ssss, 18] + 2 * Math.PI;}
                    if (IMei[ssss, 18] > 0)
                    {
                        IMei[ssss, 19] = -1;
                    }
                    else
                    {
                        IMei[ssss, 18] =-IMei[ssss, 18];
                        IMei[ssss, 19] = 0;
                    }
                    // Zero key stations make columns 13 and 17 print blank. Columns 14 to 16 are
                    // written with station text regardless.
                    IMei[ssss, 13] = 0;
                    IMei[ssss, 14] = 0;
                    IMei[ssss, 15] = 0;
                    IMei[ssss, 16] = 0;
                    IMei[ssss, 17] = 0;
                    ssss = (short)(ssss + 1);
                }
                // A tangent, type value 1, is kept as aa1 so the next tangent can measure its
                // deflection against it.
                ssssa= (short)Entities.Type;
                if (ssssa == 1)
                {
                    aa1 = (AeccAlignmentTangent)Entities;
                }
                // Advances along the entity chain, so the loop visits entities in station order
                // starting from the first one.
                signa =(short)( lx.Entities.EntityAtId(signa).EntityAfter);
            }
            // bjs column 1 holds the straight length between curves: start to first curve, each
            // curve end to the next curve start, and last curve end to the alignment end.
            bjs[1, 1] = IMei[(int)PIs1[1, 4], 2] - lx.StartingStation;
            for (i = 2; i <= ss1; i++) { bjs[i, 1] = IMei[(int)PIs1[i, 4], 2] - IMei[(int)PIs1[i - 1, 4], 3]; }
            bjs[ss1 + 1, 1] = lx.EndingStation - IMei[(int)PIs1[ss1, 4], 3];
            zf = lx.PointLocationEx(lx.StartingStation, 0, buku, out x, out y, out SP);
            // bjs column 2 holds the straight distance between successive points: alignment start
            // to PI 1, PI to PI, and last PI to the alignment end.
            bjs[1, 2] = Math.Sqrt(Math.Pow((PIs1[1, 1] - x), 2) + Math.Pow((PIs1[1, 2] - y), 2));
            for (i = 2; i <= ss1; i++) { bjs[i, 2] = Math.Sqrt(Math.Pow((PIs1[i, 1] - PIs1[i - 1, 1]), 2) + Math.Pow((PIs1[i, 2] - PIs1[i - 1, 2]), 2)); }
            zf = lx.PointLocationEx(lx.EndingStation, 0, buku, out x, out y, out SP);
            bjs[ss1 + 1, 2] = Math.Sqrt(Math.Pow((x - PIs1[ss1, 1]), 2) + Math.Pow((y - PIs1[ss1, 2]), 2));
            // Column 3 holds the direction entering each curve. The final segment takes the last
            // curve's exit direction.
            for (i = 1; i <= ss1; i++)
            {
                bjs[i, 3] = IMei[(int)PIs1[i, 4], 21];
            }

            bjs[ss1 + 1, 3] = IMei[(int)PIs1[ss1, 4], 22];
            // Inserts the "zqbt" block at the old table's corner and explodes it, then deletes
            // only the block reference, so the exploded contents stay in model space.
            AcadBlockReference ent = ((Autodesk.AutoCAD.Interop.IAcadDocument)AeccXApplication.ActiveDocument).ModelSpace.InsertBlock(insertionPoint, "zqbt", 1.0, 1.0, 1.0, 0.0, "");
            ent.Explode();
            ent.Delete();

            // The table is fetched by the "ZQB" name and opened through Utilities. Every later
            // row, merge and text call acts on this opened table, without it being passed in.
            dltable = Utilities.gettable("ZQB", 0);
            Utilities.setdata(lx, dltable, "ZQB");//表格数据标签传入模块
            Utilities.OpenTable(dltable.ObjectID);
            Utilities.InsertRows(4, 4, ss1 * 2 + 4);
            // Layout example with ss1 = 2: point rows 4, 6, 8 and 10 are merged with the row below
            // in columns 0–16 and 20. Columns 17–19 are merged over rows 5–6, 7–8 and 9–10, so
            // segment values sit between two point rows.
            for (i = 5; i <= ss1 * 2 + 6; i += 2)
            {
                Utilities.MergeTableCell(i, i + 1, 17);
                Utilities.MergeTableCell(i, i + 1, 18);
                Utilities.MergeTableCell(i, i + 1, 19);
            }
            for (i = 4; i <= ss1 * 2 + 7; i += 2)
            {
                for (ss11 = 0; ss11 <= 16; ss11 ++)
                {
                    Utilities.MergeTableCell(i, i + 1, ss11);
                }
                Utilities.MergeTableCell(i, i + 1, 20);
            }
            string textx;
            zf = lx.PointLocationEx(lx.StartingStation, 0, buku, out x, out y, out SP);
    
            // Row 4 is the alignment start, numbered 0, with Northing and Easting in the same
            // column order as the PI rows and then the start station.
            textx = "0";
            Utilities.SetTableText(4, 0, Utilities.ToUnicode(textx));
            textx = Utilities.fdouble(y);
            Utilities.SetTableText(4, 1, Utilities.ToUnicode(textx));
            textx = Utilities.fdouble(x);
            Utilities.SetTableText(4, 2, Utilities.ToUnicode(textx));
            textx = Utilities.StationEquationCalculation(lx, lx.StartingStation);
            Utilities.SetTableText(4, 3, Utilities.ToUnicode(textx));
            textx = Utilities.fdouble(bjs[1, 1]);
            Utilities.SetTableText(5, 17, Utilities.ToUnicode(textx));
            textx = Utilities.fdouble(bjs[1, 2]);
            Utilities.SetTableText(5, 18, Utilities.ToUnicode(textx));
            // PI i uses row 4 + 2i for its own values. The segment after it goes in row 5 + 2i,
            // and the entering direction goes in row 3 + 2i, which is the segment before it.
            for (i = 1; i <= ss1; i++)
            {
                textx = i.ToString();
                Utilities.SetTableText(4 + i * 2, 0, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(PIs1[i, 2]);
                Utilities.SetTableText(4 + i * 2, 1, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(PIs1[i, 1]);
                Utilities.SetTableText(4 + i * 2, 2, Utilities.ToUnicode(textx));
                textx = Utilities.StationEquationCalculation(lx, PIs1[i, 3]);
                Utilities.SetTableText(4 + i * 2, 3, Utilities.ToUnicode(textx));
                // Column 19 equal to −1, set for clockwise arcs or a positive tangent deflection,
                // selects the right-turn text. Any other value selects left.
                if (IMei[(int)PIs1[i, 4], 19] == -1)
                {
                    textx = string.Format(BelriRio.Properties.Resources.str_AlignmentTable_Right, Utilities.dfm(IMei[(int)PIs1[i, 4], 18]));
                }
                else
                { textx = string.Format(BelriRio.Properties.Resources.str_AlignmentTable_Left, Utilities.dfm(IMei[(int)PIs1[i, 4], 18])); }
                Utilities.SetTableText(4 + i * 2, 4, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(IMei[(int)PIs1[i, 4], 6]);
                Utilities.SetTableText(4 + i * 2, 5, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(IMei[(int)PIs1[i, 4], 7]);
                Utilities.SetTableText(4 + i * 2, 6, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(IMei[(int)PIs1[i, 4], 8]);
                Utilities.SetTableText(4 + i * 2, 7, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(IMei[(int)PIs1[i, 4], 9]);
                Utilities.SetTableText(4 + i * 2, 8, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(IMei[(int)PIs1[i, 4], 10]);
                Utilities.SetTableText(4 + i * 2, 9, Utilities.ToUnicode(textx));
                zf = lx.PointLocationEx(lx.StartingStation, 0, buku, out x, out y, out SP);
                textx = Utilities.fdouble(IMei[(int)PIs1[i, 4], 20]);
                Utilities.SetTableText(4 + i * 2, 10, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(IMei[(int)PIs1[i, 4], 12]);
                Utilities.SetTableText(4 + i * 2, 11, Utilities.ToUnicode(textx));
                textx = Utilities.StationEquationCalculation(lx, IMei[(int)PIs1[i, 4], 13]);
                // Key stations stored as zero come from tangent-to-tangent rows and are shown as
                // empty cells instead of a station.
                if (IMei[(int)PIs1[i, 4], 13] == 0) { textx = ""; }
                Utilities.SetTableText(4 + i * 2, 12, Utilities.ToUnicode(textx));
                textx = Utilities.StationEquationCalculation(lx, IMei[(int)PIs1[i, 4], 14]);
                Utilities.SetTableText(4 + i * 2, 13, Utilities.ToUnicode(textx));
                textx = Utilities.StationEquationCalculation(lx, IMei[(int)PIs1[i, 4], 15]);
                Utilities.SetTableText(4 + i * 2, 14, Utilities.ToUnicode(textx));
                textx = Utilities.StationEquationCalculation(lx, IMei[(int)PIs1[i, 4], 16]);
                Utilities.SetTableText(4 + i * 2, 15, Utilities.ToUnicode(textx));
                textx = Utilities.StationEquationCalculation(lx, IMei[(int)PIs1[i, 4], 17]);
                if (IMei[(int)PIs1[i, 4], 17] == 0) { textx = ""; }
                Utilities.SetTableText(4 + i * 2, 16, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(bjs[i + 1, 1]);
                Utilities.SetTableText(5 + i * 2, 17, Utilities.ToUnicode(textx));
                textx = Utilities.fdouble(bjs[i + 1, 2]);
                Utilities.SetTableText(5 + i * 2, 18, Utilities.ToUnicode(textx));
                textx = Utilities.dfm(bjs[i, 3]);
                Utilities.SetTableText(3 + i * 2, 19, Utilities.ToUnicode(textx));
                
            }
            // The end point takes row ss1 × 2 + 6, numbered ss1 + 1. The last segment's direction
            // goes in the row just above it.
            zf = lx.PointLocationEx(lx.EndingStation, 0, buku, out x, out y, out SP);
            textx = (ss1 + 1).ToString();
            Utilities.SetTableText(ss1 * 2 + 6, 0, Utilities.ToUnicode(textx));
            textx = Utilities.fdouble(y);
            Utilities.SetTableText(ss1 * 2 + 6, 1, Utilities.ToUnicode(textx));
            textx = Utilities.fdouble(x);
            Utilities.SetTableText(ss1 * 2 + 6, 2, Utilities.ToUnicode(textx));
            textx = Utilities.StationEquationCalculation(lx, lx.EndingStation);
            Utilities.SetTableText(ss1 * 2 + 6, 3,Utilities.ToUnicode(textx));
            textx = Utilities.dfm(bjs[ss1 + 1, 3]);
            Utilities.SetTableText(ss1 * 2 + 5, 19, Utilities.ToUnicode(textx));
            // Closes the table opened above.
            Utilities.CloseTable();

        }
    }
}
