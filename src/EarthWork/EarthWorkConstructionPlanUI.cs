/*
 * Builds a rectangular grid over the area enclosed by a boundary polyline, computes fill and cut
 * volumes between two named surfaces for each grid cell, and writes grid lines, labels and
 * optional summary tables into the drawing. DrawEarthWorkPline first snaps the polyline's bounding
 * box onto a grid anchored at the given base point. It then draws each vertical and horizontal
 * grid line, trims it to the pieces inside the boundary, and keeps the sorted crossing coordinates
 * of each line in two 1-based collections. Those collections drive everything after: height
 * sampling into a per-node array, clipping each cell into closed point sets, and per-cell volumes
 * from either a corner formula or a scratch volume surface. The scratch surface is removed on
 * every return after it is created, and both progress bars passed in are reset and advanced
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;

namespace BelriRio.EarthWork
{
    public partial class EarthWorkConstructionPlanUI : Form
    {
        #region 绘制方格网

        /// <summary>
        /// Returns true once the grid, labels and tables are drawn. Returns false early when either
        /// surface name is empty, the two names are equal, the polyline is null, the scratch
        /// surface cannot be created, the snapped grid has no column or row, or a grid line leaves
        /// no entry in its crossing collection. nOriX and nOriY form the base point, and one
        /// vertical and one horizontal grid line always pass through it. The Maximum and Value of
        /// both progress bars are overwritten here.
        /// </summary>
        public bool DrawEarthWorkPline(string sBaseSurfName, string sCompareSurfName,  AcadLWPolyline oContourPl,
            ref EO_Setting oSetting, double nOriX, double nOriY, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            // The names must differ because the volume is taken between a base surface and a
            // separate comparison surface.
            if (sBaseSurfName == "" || sCompareSurfName == "" || sBaseSurfName == sCompareSurfName || oContourPl == null)
                return false;

            string sLayerName;
            // A scratch volume surface is built under this fixed name and removed again before
            // the method returns, so a surface with this name must not already be in the drawing.
            string sSurfName = "DynCreate_2007%0301";
            // sLayerName joins the two surface names with "@". It is passed to AddGridLine and to
            // every label and table call, together with the layer name from the settings.
            sLayerName = sBaseSurfName + @"@" + sCompareSurfName;

            // A null result means nothing was created, so this return needs no cleanup. Every
            // later return removes sSurfName first.
            AeccTinVolumeSurface oVolSurface = CreateTinVolumeSurface(sBaseSurfName, sCompareSurfName, sSurfName);
            if (oVolSurface == null)
                return false;
            
            
            //调整左下角和右上角点
            int nColNum, nRowNum;

            // The spacings come from the settings and are used as divisors in every grid index
            // calculation below.
            double dXSpace, dYSpace;//方格边长
            double dMinX, dMinY, dMaxX, dMaxY;
            dXSpace = oSetting.XSpace;
            dYSpace = oSetting.YSpace;
            object vExtent1, vExtent2;
            // GetBoundingBox returns the lower-left and upper-right corners as x, y, z arrays.
            // Only x and y are read, so all grid work happens in the XY plane.
            oContourPl.GetBoundingBox(out vExtent1, out vExtent2);
            
            double[] vExtent1_d = (double[])vExtent1;//闭合多段线最小点
            double[] vExtent2_d = (double[])vExtent2;//闭合多段线最大点
            dMinX = vExtent1_d[0];
            dMinY = vExtent1_d[1];
            dMaxX = vExtent2_d[0];
            dMaxY = vExtent2_d[1];
            //调整闭合多边形边框
            
            //  +----------------------------------------------------+
            //  |    多段线外接矩形与基准点的位置关系                 | 
            //  +----------------------------------------------------+
            //        1                   2                   3       
            //                                                        
            //        *----------------------------------------*      
            //        |                                        |      
            //        |                                        |      
            //      8 |                 9                      | 4    
            //        |                                        |      
            //        |                                        |      
            //        *----------------------------------------*      
            //                                                        
            //        7                   6                   5       
            //                                                        
            //  +----------------------------------------------------+
            //  |    计算方格网的数量                                | 
            //  +----------------------------------------------------+
            //
            nColNum = (int)Conversion.Int((nOriX - dMinX) / dXSpace);//从当前基准点向左遍历横向格网数量
            // These first counts measure how many spacings lie between the base point and the
            // box's left and bottom edges. Conversion.Int floors, so a base point left of or below
            // the box gives a negative count, and the snapping below still lands on a grid line.
            nRowNum = (int)Conversion.Int((nOriY - dMinY) / dYSpace);//从当前基准点向下遍历纵向格网数量
            // Example with nOriX 100, dMinX 37 and dXSpace 20: (100 - 37) / 20 = 3.15 floors to 3.
            // Since 37 + 60 = 97 is not 100, the count becomes 4 and dMinX moves to 100 - 80 = 20,
            // the nearest grid line at or left of the box. With dMinX 40, three spacings land
            // exactly on 100, so dMinX stays 40.
            if (!EO_General.IsEqual(nOriX, dMinX + nColNum * dXSpace))
                nColNum = nColNum + 1;
            if (!EO_General.IsEqual(nOriY, dMinY + nRowNum * dYSpace))
                nRowNum = nRowNum + 1;
            // After these two lines dMinX and dMinY lie on grid lines through the base point, at
            // or outside the box's lower-left corner.
            dMinX = nOriX - nColNum * dXSpace;
            dMinY = nOriY - nRowNum * dYSpace;
            // The same rounding now counts spacings from the snapped minimum up to the box
            // maximum. Continuing the example with dMaxX 163: (163 - 20) / 20 = 7.15 floors to 7.
            // Since 20 + 140 = 160 is not 163, nColNum becomes 8 and dMaxX becomes 180, giving 9
            // vertical lines at 20, 40, ..., 180.
            nColNum = (int)Conversion.Int((dMaxX - dMinX) / dXSpace);//横向格网数量
            nRowNum = (int)Conversion.Int((dMaxY - dMinY) / dYSpace);//纵向格网数量
            if (!EO_General.IsEqual(dMaxX, dMinX + nColNum * dXSpace))
                nColNum = nColNum + 1;
            if (!EO_General.IsEqual(dMaxY, dMinY + nRowNum * dYSpace))
                nRowNum = nRowNum + 1;
            dMaxX = dMinX + nColNum * dXSpace;
            dMaxY = dMinY + nRowNum * dYSpace;
            // A count below 1 needs the snapped minimum to equal the maximum, for example a
            // zero-width box lying exactly on a grid line. With no cell to compute, the scratch
            // surface is dropped and false is returned.
            if (nColNum < 1 | nRowNum < 1)
            {
                C13NApplication.AeccXDocument.Surfaces.Remove(sSurfName);
                return false;
            }
        
            
            // vaExtent is reused for several layouts: here it holds x1, y1, x2, y2 of a grid line,
            // and later it holds a label box.
            double[] vaExtent;
            AcadLWPolyline oGridLine;//方格网线

            // A single color object is built once and assigned to every grid line piece drawn
            // below.
            AcadAcCmColor oGridColor = new AcadAcCmColorClass();
            int R=0,G=0,B=0;
            //设置方格网线的颜色
            if (Utilities.EarthWorkSetting.GridLineColor != -1)
            {
                // GetRGBValue splits oSetting.GridLineColor into red, green and blue parts, and
                // SetRGB applies them.
                Utilities.EarthWorkSetting.GetRGBValue(oSetting.GridLineColor, ref R, ref G, ref B);
                oGridColor.SetRGB(R, G, B);
            }
            else
            {
                // A GridLineColor of -1 in Utilities.EarthWorkSetting selects the by-layer color
                // instead of an RGB value.
                oGridColor.ColorIndex = AcColor.acByLayer;
            }
            vaExtent = new double[4];

            // oHorLines gets one item per vertical grid line, in order of i: that line's sorted
            // crossing y values, or DBNull when it misses the boundary. oVerLines does the same
            // for horizontal lines with x values. Both are VB Collections, so line i is item i +
            // 1, and the cell pass reads neighbouring items i + 1 and i + 2.
            Collection oHorLines = new Collection();
            Collection oVerLines = new Collection();
            // nArrIndex is reused later as the step size when pairing crossing values in the cell
            // pass.
            int nArrIndex;
            string strLayerName;
            int nNearArithmeticFlag, nLabelPointFlag, nLabelVolumeFlag, nLabelSymbolFlag;
            int i_Index;
            nArrIndex = 1;
            // The settings values are copied into locals once. The flags choose the approximate
            // volume formula, the kind of point labels, where volume labels go, and how symbols
            // are numbered.
            strLayerName = oSetting.GridLineLayerName;
            nNearArithmeticFlag = oSetting.NearArithmeticFlag;
            nLabelPointFlag = oSetting.LabelPointFlag;
            nLabelVolumeFlag = oSetting.LabelVolumeFlag;
            nLabelSymbolFlag = oSetting.LabelSymbolFlag;


            // Coordinates is a flat x, y array, so its upper bound is twice the vertex count minus
            // one. With 4 vertices it is 7, and loops stepping by 2 up to i_Index - 1 read x at 0,
            // 2, 4, 6 and y one slot later.
            i_Index = Information.UBound((double[])oContourPl.Coordinates, 1);
            
            //绘制方格线和求出相交多段线的线作为计算点
            CurProgressBar.Maximum = nColNum + nRowNum + 2;
            // The overall maximum covers the drawing pass and the sampling pass over all grid
            // lines plus work proportional to the cell count. It grows further when tables or
            // symbol labels are requested. The current bar is resized at the start of each pass,
            // and the overall bar is set full at the end.
            TotalProgressBar.Maximum = 2 * (nColNum + nRowNum + 2) + 2 * (nColNum * nRowNum);
            if (oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace)
            {
                TotalProgressBar.Maximum = TotalProgressBar.Maximum + nColNum * nRowNum + (nLabelPointFlag == 1 ? 2 : 0);
                if (oSetting.DrawStatGridSpace)
                    TotalProgressBar.Maximum = TotalProgressBar.Maximum + nColNum + nRowNum + 4;
                if (oSetting.DrawHorVerStatTable)
                    TotalProgressBar.Maximum = TotalProgressBar.Maximum + nColNum + nRowNum + 4;
            }
            CurProgressBar.Value = 0;
            TotalProgressBar.Value = 0;
            double[] dArrIntPtY = null;
            int nIndex;
            // Each vertical line is first drawn over the full grid height only to find its
            // crossings with the boundary. It is then deleted and replaced by the pieces that lie
            // inside.
            for (int i = 0; i <= nColNum; i++)
            {
                //绘出垂直线
                vaExtent[0] = dMinX + i * dXSpace;
                vaExtent[1] = dMinY;
                vaExtent[2] = dMinX + i * dXSpace;
                vaExtent[3] = dMaxY;
                // AddGridLine receives both end points in vaExtent, the boundary's elevation, and
                // both layer names.
                oGridLine = EO_General.AddGridLine(vaExtent, oContourPl.Elevation, strLayerName, sLayerName);
                oGridLine.TrueColor = oGridColor;
                // grid_line controls visibility only. Hidden lines are still created, used for the
                // intersection, and replaced by hidden pieces.
                if (!grid_line)
                    oGridLine.Visible = false;

                //扫描直线，求出相交多段线的线，并按y值大小排序保存
                double[] vaIntPt = (double[])oContourPl.IntersectWith(oGridLine, AcExtendOption.acExtendNone);

                // IntersectWith with acExtendNone returns a flat array of x, y, z triples, one per
                // crossing of the unextended objects. An upper bound above 0 means at least one
                // crossing.
                int nIntPtNum = Information.UBound(vaIntPt, 1);
                if (nIntPtNum > 0)
                {
                    int nCount;
                    nCount = 0;
                    // j steps over the triples: with two crossings the bound is 5, j takes 0 and
                    // 3, and j + 1 picks each y.
                    for (int j = 0; j <= nIntPtNum - 2; j = j + 3)
                    {
                        EO_General.AddDouble(ref dArrIntPtY, ref nCount, vaIntPt[j + 1]);
                    }
                    // Sorting orders the crossings by y, so consecutive values bound the pieces of
                    // the line that lie inside the boundary.
                    EO_General.QuickSort(ref dArrIntPtY, -2, -2);
                    // When nCount is 0, this line adds no item to oHorLines, and the count check
                    // after both passes then returns false.
                    if (nCount > 0)
                    {
                        for(int j=0;j<=i_Index-1;j=j+2)
                        {
                            // A boundary vertex lying exactly on this grid line, away from the
                            // lowest and highest crossings, has its y located in the sorted list
                            // and duplicated in place. Example: crossings 10, 25, 40 with a vertex
                            // at y 25 become 10, 25, 25, 40. Under the step rule below, this
                            // yields the pieces 10 to 25 and 25 to 40.
                            if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[j], dMinX + i * dXSpace) & EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[j + 1], dArrIntPtY[0]) & EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[j + 1], dArrIntPtY[nCount - 1]))
                            {
                                nIndex = -1;
                                for (int k = 0; k <= nCount - 1; k++)
                                {
                                    if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[j + 1], dArrIntPtY[k]))
                                    {
                                        nIndex = k;
                                        break;
                                    }
                                }
                                if (nIndex >= 0)
                                {
                                    // CopyArray copies the existing values into a new array one
                                    // slot longer, like ReDim Preserve. The loop then shifts
                                    // everything above nIndex up by one, so slot nIndex + 1
                                    // repeats the vertex's y.
                                    dArrIntPtY = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(dArrIntPtY, new double[nCount + 1]);
                                    for (int k = nCount; k >= nIndex + 1; k -= 1)
                                    {
                                        dArrIntPtY[k] = dArrIntPtY[k - 1];
                                    }
                                    nCount = nCount + 1;
                                }
                            }
                        }
                        
                        oGridLine.Delete();//删除垂直线

                        int nStep;
                        // Pieces run between consecutive values. An even count pairs them as 0-1,
                        // 2-3 and skips the gaps between pairs. An odd count draws every
                        // consecutive span, so 10, 20, 30 gives 10 to 20 and 20 to 30.
                        if (nCount % 2 != 0)
                            nStep = 1;
                        else
                            nStep = 2;
                        for (int k = 0; k <= nCount - 2; k = k + nStep)
                        {
                            vaExtent[1] = dArrIntPtY[k];
                            vaExtent[3] = dArrIntPtY[k + 1];
                            oGridLine = EO_General.AddGridLine(vaExtent, oContourPl.Elevation, strLayerName, sLayerName);
                            oGridLine.TrueColor = oGridColor;
                            if (!grid_line)
                                oGridLine.Visible = false;
                            // Only the drawn pieces are rotated about Utilities.BasePoint by
                            // rotation_angle_value. The crossing values stored below and every
                            // calculation later in this method stay in the unrotated frame.
                            if (rotation_angle_value != 0)
                            {
                                oGridLine.Rotate(Utilities.BasePoint, rotation_angle_value);
                            }
                        }
                        oHorLines.Add(dArrIntPtY);//保存某一垂直线上点的y值,方便计算方格网
                    }
                }
                else
                {
                    oGridLine.Delete();
                    // DBNull keeps item i + 1 aligned with line i. Readers cast with as double[],
                    // which turns the placeholder into null and a count of 0.
                    oHorLines.Add(DBNull.Value);//保存某一垂直线上点的y值,方便计算方格网
                }
                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }


            double[] dArrIntPtX = null;
            // The horizontal pass mirrors the vertical one with x and y swapped. Each row line is
            // clipped the same way, and its sorted crossing x values go to oVerLines.
            for (int i = 0; i <= nRowNum; i++)
            {
                //绘出水平线
                vaExtent[0] = dMinX;
                vaExtent[1] = dMinY + i * dYSpace;
                vaExtent[2] = dMaxX;
                vaExtent[3] = dMinY + i * dYSpace;
                AcadLWPolyline oTempLine = EO_General.AddGridLine(vaExtent, oContourPl.Elevation, strLayerName, sLayerName);
                oTempLine.TrueColor = oGridColor;
                if (!grid_line)
                    oTempLine.Visible = false;

                //扫描直线，求出相交多段线的线，并按x值大小排序保存
                double[] vaIntPt = (double[])oContourPl.IntersectWith(oTempLine, AcExtendOption.acExtendNone);

                int nIntPtNum = Information.UBound(vaIntPt, 1);
                if (nIntPtNum > 0)
                {
                    int nCount;
                    nCount = 0;
                    for (int j = 0; j <= nIntPtNum - 2; j = j + 3)
                    {
                        EO_General.AddDouble(ref dArrIntPtX, ref nCount, vaIntPt[j]);
                    }
                    EO_General.QuickSort(ref dArrIntPtX, -2, -2);
                    if (nCount > 0)
                    {
                        for (int j = 0; j <= i_Index-1; j = j + 2)
                        {
                            // This is the same vertex duplication as in the vertical pass, applied
                            // to a vertex whose y equals this row line.
                            if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[j+1], dMinY + i * dYSpace) & EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[j], dArrIntPtX[0]) & EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[j], dArrIntPtX[nCount - 1]))
                            {
                                nIndex = -1;
                                for (int k = 0; k <= nCount - 1; k++)
                                {
                                    if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[j], dArrIntPtX[k]))
                                    {
                                        nIndex = k;
                                        break;
                                    }
                                }
                                if (nIndex >= 0)
                                {
                                    dArrIntPtX = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(dArrIntPtX, new double[nCount + 1]);
                                    for (int k = nCount; k >= nIndex + 1; k -= 1)
                                    {
                                        dArrIntPtX[k] = dArrIntPtX[k - 1];
                                    }
                                    nCount = nCount + 1;
                                }
                            }
                        }

                        oTempLine.Delete();//删除水平线

                        int nStep;
                        if (nCount % 2 != 0)
                            nStep = 1;
                        else
                            nStep = 2;
                        for (int k = 0; k <= nCount - 2; k = k + nStep)
                        {
                            vaExtent[0] = dArrIntPtX[k];//保存最小点x值
                            vaExtent[2] = dArrIntPtX[k + 1];//保存最大点x值
                            oTempLine = EO_General.AddGridLine(vaExtent, oContourPl.Elevation, strLayerName, sLayerName);
                            oTempLine.TrueColor = oGridColor;
                            if (!grid_line)
                                oTempLine.Visible = false;
                            if (rotation_angle_value != 0)
                            {
                                oTempLine.Rotate(Utilities.BasePoint, rotation_angle_value);
                            }
                        }
                        oVerLines.Add(dArrIntPtX);//保存某一水平线上点的x值,方便计算方格网
                    }
                }
                else
                {
                    oTempLine.Delete();
                    oVerLines.Add(DBNull.Value);//保存某一水平线上点的x值,方便计算方格网
                }
                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            // Each pass must add exactly one item per line: nColNum + 1 vertical and nRowNum + 1
            // horizontal. Any other count would misalign every index used later, so the method
            // stops here and leaves the drawn pieces in place.
            if (oHorLines.Count != nColNum + 1 | oVerLines.Count != nRowNum + 1)
            {
                C13NApplication.AeccXDocument.Surfaces.Remove(sSurfName);
                return false;
            }

            string[] oSymbol = new string[3];
            // darrVolume has one slot per grid node, indexed [column, row, field]. Field 0 is 1
            // once a height was stored, field 1 is the fill height, field 2 the cut height, and
            // field 3 is 1 only when the sample lay exactly on the node. A sample between nodes is
            // filed under the floor of its position with field 3 set to 0, so a later sample in
            // the same slot overwrites it.
            double[,,] darrVolume = new double[nColNum + 1, nRowNum + 1, 4];//保存方格网填挖高
            // Per-cell totals are indexed [column, row]. A cell with no inside region keeps 0.
            double[,] arrCutVol = new double[nColNum, nRowNum];//挖方工程量
            double[,] arrFillVol = new double[nColNum, nRowNum];//填方工程量
            double dX = 0;
            double dY = 0;
            // ptSymbol collects a string[3] of symbol, fill and cut for each point labelled by
            // symbol, for the symbol table at the end.
            Collection ptSymbol = new Collection();
            double d_FillHeight, d_CutHeight;
            bool b_OnContour;
            int NSym = 1;
            // dDelta is how far a sample point is moved into its own piece when the first height
            // query falls outside the surfaces.
            double dDelta = 0.08;
            string strLabelPt;
            int nMIN, nMAX;
            int nRowIndex;
            double dSegMinY, dSegMaxY, dGridMinY, dGridMaxY;
            int nPtNum;
            d_FillHeight = 0;
            d_CutHeight = 0;
            NSym = 1;
            dDelta = 0.08; //方格线附近点距离限差

            //计算网格高程
            AeccSurface baseSurf, compareSurf;
            // The two surfaces are looked up by name and give per-point heights through
            // GetElevationAtXY. The scratch volume surface is used only on the accurate cell path.
            baseSurf = C13NApplication.AeccXDocument.Surfaces[sBaseSurfName];
            compareSurf = C13NApplication.AeccXDocument.Surfaces[sCompareSurfName];

            CurProgressBar.Maximum = nColNum + nRowNum + 2;
            CurProgressBar.Value = 0;
            // For each vertical line, the ends of every inside piece and the grid rows strictly
            // inside each piece are sampled.
            for (int i = 0; i <= nColNum; i++)
            {
                //计算位于垂直线上的点高程
                nMIN = 0;
                // With nLabelSymbolFlag 1, numbering restarts at 1 on every grid line. Otherwise
                // NSym keeps counting across both line passes.
                if (nLabelSymbolFlag == 1) NSym = 1;
                dX = dMinX + i * dXSpace;
                double[] arrPtY = oHorLines[i + 1] as double[];
                if (arrPtY != null)
                {
                    // nMIN holds the upper bound of the crossing array, one less than the count.
                    // It stays 0 for a line without crossings, which skips the loop.
                    nMIN = Information.UBound(arrPtY, 1);
                }
                // This is the same pairing rule as when drawing. An odd upper bound means an even
                // count, paired 0-1, 2-3; otherwise every consecutive span is used. With four
                // values the bound is 3, and j takes 0 and 2.
                int nStepY = (nMIN % 2 == 1) ? 2 : 1;
                for (int j = 0; j <= nMIN - 1; j = j + nStepY)
                {
                    dSegMinY = arrPtY[j];
                    dSegMaxY = arrPtY[j + 1];
                    // dGridMinY is the first grid row strictly above the piece's start, and
                    // dGridMaxY the last row strictly below its end. Example with dMinY 0, dMaxY
                    // 50, spacing 10 and a piece from 12 to 47: Int(2.2) * 10 gives 20, and 50 -
                    // Int(1.3) * 10 gives 40. nPtNum = Int(20 / 10) + 1 = 3, so rows 20, 30 and 40
                    // are sampled.
                    dGridMinY = dMinY + Conversion.Int((dSegMinY - dMinY) / dYSpace + 1) * dYSpace;
                    dGridMaxY = dMaxY - Conversion.Int((dMaxY - dSegMaxY) / dYSpace + 1) * dYSpace;
                    nPtNum = (int)Conversion.Int((dGridMaxY - dGridMinY) / dYSpace) + 1;
                    // k = -1 samples the piece's start, k = 0 its end, and k = 1 to nPtNum the
                    // rows between. A short piece such as 12 to 17 gives dGridMaxY 10 and nPtNum
                    // 0, so only its two ends are sampled.
                    for (int k = -1; k <= nPtNum; k++)
                    {
                        if (k == -1)
                            dY = arrPtY[j];
                        else if (k == 0)
                            dY = arrPtY[j + 1];
                        else
                            dY = dGridMinY + (k - 1) * dYSpace;
                        // With step 1, consecutive pieces share an end. For every piece after the
                        // first, k = -1 is skipped so the shared point is sampled once.
                        if (nStepY == 2 | (nStepY == 1 & (j == 0 | (j > 0 & k >= 0))))
                        {
                            b_OnContour = GetElevationAtXY(ref baseSurf, ref compareSurf, dX, dY,
                                ref d_FillHeight, ref d_CutHeight);
                            if (!b_OnContour)//如果点落在曲面外
                            {
                                // On retry the start of a piece moves up by dDelta and every other
                                // point, including the end, moves down, so piece ends shift
                                // inward.
                                b_OnContour = GetElevationAtXY(ref baseSurf, ref compareSurf, dX,
                                dY + (k == -1 ? dDelta : -dDelta), ref d_FillHeight, ref d_CutHeight);
                            }
                            if (b_OnContour == true)
                            {
                                // nRowIndex floors y onto a row. With dMinY 0 and spacing 10, y 30
                                // gives row 3 and counts as on a node. y 47 gives row 4 and is
                                // filed there with field 3 set to 0.
                                nRowIndex = (int)(Conversion.Int((dY - dMinY) / dYSpace));
                                b_OnContour = EO_General.IsEqual(dY, dMinY + dYSpace * nRowIndex);
                                darrVolume[i, nRowIndex, 0] = 1;
                                darrVolume[i, nRowIndex, 1] = d_FillHeight;
                                darrVolume[i, nRowIndex, 2] = d_CutHeight;
                                darrVolume[i, nRowIndex, 3] = b_OnContour ? 1 : 0;

                                // With nLabelPointFlag 0 every sampled point gets a height label.
                                // With 1 or 2, node points get one. With 1, every other point gets
                                // a numbered symbol that is also recorded for the symbol table;
                                // with 2, those points get no label. & binds tighter than ||.
                                if (nLabelPointFlag == 0 || (nLabelPointFlag == 1 || nLabelPointFlag == 2) & b_OnContour)
                                    LabelPoint(dX, dY, d_FillHeight, d_CutHeight, ref oSetting, sLayerName);
                                else if (nLabelPointFlag == 1 & !b_OnContour)
                                {
                                    strLabelPt = GetSymbolNumber(i, NSym, nLabelSymbolFlag, true, false);
                                    oSymbol = new string[3];
                                    oSymbol[0] = strLabelPt;
                                    oSymbol[1] = d_FillHeight.ToString();
                                    oSymbol[2] = d_CutHeight.ToString();
                                    ptSymbol.Add(oSymbol, null, null, null);
                                    NSym = NSym + 1;
                                    LabelPtSymbol(dX, dY, strLabelPt, ref oSetting, sLayerName);
                                }
                            }
                        }
                    }
                }
                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            //计算位于水平线上的点高程
            int n_Index;
            double dSegMinX, dSegMaxX;
            // Horizontal lines sample only the two ends of each inside piece; inner grid nodes are
            // left to the vertical pass.
            for (int j = 0; j <= nRowNum; j++)
            {
                nMIN = 0;
                if (nLabelSymbolFlag == 1) NSym = 1;
                dY = dMinY + j * dYSpace;
                double[] arrPtX = oVerLines[j + 1] as double[];
                if (arrPtX != null)
                {
                    nMIN = Information.UBound(arrPtX, 1);
                }
                int nStepX = (nMIN % 2 == 1) ? 2 : 1;
                for (nIndex = 0; nIndex <= nMIN - 1; nIndex += nStepX)
                {
                    dSegMinX = arrPtX[nIndex];
                    dSegMaxX = arrPtX[nIndex + 1];
                    for (int k = 1; k <= 2; k++)
                    {
                        if (k == 1)
                            dX = dSegMinX;
                        else if (k == 2)
                            dX = dSegMaxX;

                        // n_Index floors x onto a column. With dMinX 20 and spacing 20, x 67 falls
                        // in column 2 and is not on a node.
                        n_Index = (int)(Conversion.Int((dX - dMinX) / dXSpace));
                        b_OnContour = EO_General.IsEqual(dX, dMinX + dXSpace * n_Index);
                        // A point is skipped when it lies exactly on a node whose slot already
                        // holds a node sample. The second half applies the shared-end rule of the
                        // vertical pass, skipping the first end (k = 1) of every piece after the
                        // first when the step is 1.
                        if ((EO_General.IsNotEqual(darrVolume[n_Index, j, 3], 1) | EO_General.IsEqual(darrVolume[n_Index, j, 3], 1) & !b_OnContour) && (nStepX == 2 | nStepX == 1 & (nIndex == 0 | nIndex > 0 & k > 1)))
                        {
                            b_OnContour = GetElevationAtXY(ref baseSurf, ref compareSurf, dX, dY,
                                ref d_FillHeight, ref d_CutHeight);
                            if (!b_OnContour)//如果点落在曲面外
                            {
                                // The retry nudges along x: the start moves right and the end
                                // moves left.
                                b_OnContour = GetElevationAtXY(ref baseSurf, ref compareSurf, k == 1 ? dX + dDelta : dX - dDelta, dY,
                                ref d_FillHeight, ref d_CutHeight);
                            }
                            if (b_OnContour == true)
                            {
                                b_OnContour = EO_General.IsEqual(dX, dMinX + dXSpace * n_Index);
                                darrVolume[n_Index, j, 0] = 1;
                                darrVolume[n_Index, j, 1] = d_FillHeight;
                                darrVolume[n_Index, j, 2] = d_CutHeight;
                                darrVolume[n_Index, j, 3] = b_OnContour ? 1 : 0;

                                if (nLabelPointFlag == 0 || (nLabelPointFlag == 1 || nLabelPointFlag == 2) & b_OnContour)
                                    LabelPoint(dX, dY, d_FillHeight, d_CutHeight, ref oSetting, sLayerName);
                                else if (nLabelPointFlag == 1 & !b_OnContour)
                                {
                                    strLabelPt = GetSymbolNumber(j, NSym, nLabelSymbolFlag, false, false);
                                    oSymbol = new string[3];
                                    oSymbol[0] = strLabelPt;
                                    oSymbol[1] = d_FillHeight.ToString();
                                    oSymbol[2] = d_CutHeight.ToString();
                                    ptSymbol.Add(oSymbol, null, null, null);
                                    NSym = NSym + 1;
                                    LabelPtSymbol(dX, dY, strLabelPt, ref oSetting, sLayerName);
                                }
                            }
                        }
                    }
                }
                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }


            // Symbol numbering restarts for the boundary vertices.
            NSym = 1;

            //标记不在方格线上的多段线顶点高程
            double dPtX, dPtY;
            int nPtCol, nPtRow;
            // Boundary vertices lying on neither a grid column nor a grid row get their own height
            // label or symbol. Vertices on any grid line are skipped here.
            for (int i = 0; i <= i_Index - 1; i += 2)
            {
                dPtX = ((double[])oContourPl.Coordinates)[i];
                dPtY = ((double[])oContourPl.Coordinates)[i + 1];
                nPtCol = (int)(Conversion.Int((dPtX - dMinX) / dXSpace));
                nPtRow = (int)(Conversion.Int((dPtY - dMinY) / dYSpace));
                if (EO_General.IsNotEqual(dPtX, dMinX + nPtCol * dXSpace) & EO_General.IsNotEqual(dPtY, dMinY + nPtRow * dYSpace))
                {
                    b_OnContour = GetElevationAtXY(ref baseSurf, ref compareSurf, dPtX, dPtY,
                                ref d_FillHeight, ref d_CutHeight);
                    if (b_OnContour == true)
                    {
                        // The flags mean the same as for grid points, except that a flag of 2
                        // labels nothing here.
                        if (nLabelPointFlag == 0)
                            LabelPoint(dPtX, dPtY, d_FillHeight, d_CutHeight, ref oSetting, sLayerName);
                        else if (nLabelPointFlag == 1)
                        {
                            strLabelPt = GetSymbolNumber(i, NSym, nLabelSymbolFlag, false, true);
                            oSymbol = new string[3];
                            oSymbol[0] = strLabelPt;
                            oSymbol[1] = d_FillHeight.ToString();
                            oSymbol[2] = d_CutHeight.ToString();
                            ptSymbol.Add(oSymbol, null, null, null);
                            NSym = NSym + 1;
                            LabelPtSymbol(dPtX, dPtY, strLabelPt, ref oSetting, sLayerName);
                        }
                    }
                }
            }


            //收集多段线的边界线段
            Collection oVertices = new Collection();
            EO_Line oEO_Line;
            oEO_Line = null;
            // This builds one EO_Line per boundary edge, from vertex i / 2 to the next, carrying
            // the bulge of its start vertex. With 4 vertices i takes 0, 2 and 4, giving three
            // edges before the closing edge.
            for (int i = 0; i <= i_Index - 3; i = i + 2)
            {
                oEO_Line = new EO_Line();
                oEO_Line.SetValue(((double[])oContourPl.Coordinates)[i], ((double[])oContourPl.Coordinates)[i + 1], ((double[])oContourPl.Coordinates)[i + 2], ((double[])oContourPl.Coordinates)[i + 3]);
                oEO_Line.Bulge = oContourPl.GetBulge(i / 2);
                oVertices.Add(oEO_Line, null, null, null);
            }
            // The closing edge from the last vertex back to the first is added only for a closed
            // polyline, and its bulge is taken from the last vertex.
            if (oContourPl.Closed)
            {
                oEO_Line = new EO_Line();
                oEO_Line.SetValue(((double[])oContourPl.Coordinates)[i_Index - 1], ((double[])oContourPl.Coordinates)[i_Index], ((double[])oContourPl.Coordinates)[0], ((double[])oContourPl.Coordinates)[1]);
                oEO_Line.Bulge = oContourPl.GetBulge((i_Index - 1) / 2);
                oVertices.Add(oEO_Line, null, null, null);
            }
            CurProgressBar.Maximum = nColNum * nRowNum;
            CurProgressBar.Value = 0;
            // oDelEntCol gathers the polylines handed back by GetVolumeEWPline2006, so they are
            // deleted only after every cell has been computed.
            Collection oDelEntCol = new Collection();
            Collection oVolume;
            double[] arrLeftY, arrRightY, arrTopX, arrBotX;
            int nLines, nPt;
            double dMinVolX, dMinVolY, dMaxVolX, dMaxVolY;
            double dCellMaxX, dCellMaxY;
            short nLabel1, nLabel2, nLabel3, nLabel4;
            bool x_flg_1, x_flg_2, x_flg_3, x_flg_4;
            int nIntPts;
            bool b_ptIncont;
            EO_Point oPoint, oPoint1, oPoint2;
            EO_Line oLine, oLine1, oLine2;
            EO_Arc oArc = null;
            bool eo_flg, eo_flg_s, eo_flg_e;
            int eo_cnt;
            bool eo_flg_1;
            int nIntPtCount;
            double[] dArrPt = null;
            AcadLWPolyline oVolPline = null;
            double dFillVolume = 0;
            double dCutVolume = 0;
            double dCellFill, dCellCut;
            double[] vaItemSymbol = new double[5];
            int oVolumeIndex;
            Collection oTempCol;
            AcadEntity oEntity;
            // Cell (i, j) spans dX to dCellMaxX and dY to dCellMaxY. Its left and right sides come
            // from vertical lines i and i + 1 (items i + 1 and i + 2), and its bottom and top from
            // horizontal lines j and j + 1.
            for (int i = 0; i <= nColNum - 1; i++)
            {
                nMIN = 0;
                nMAX = 0;
                dX = dMinX + i * dXSpace;
                dCellMaxX = dX + dXSpace;

                arrLeftY = oHorLines[i + 1] as double[];
                arrRightY = oHorLines[i + 2] as double[];
                // nMIN and nMAX now hold the upper bounds of the left and right crossing arrays,
                // or 0 when a line had no crossings.
                if (arrLeftY != null)
                    nMIN = Information.UBound(arrLeftY, 1);
                if (arrRightY != null)
                    nMAX = Information.UBound(arrRightY, 1);

                for (int j = 0; j <= nRowNum - 1; j++)
                {
                    oVolume = new Collection();
                    nLines = 0;
                    nPt = 0;
                    // nLabel1 to nLabel4 describe the left, right, top and bottom sides. The value
                    // is -1 when no inside piece touches the side, 1 when one piece covers the
                    // whole side, and 0 when only part of it lies inside.
                    nLabel1 = -1;
                    nLabel2 = -1;
                    nLabel3 = -1;
                    nLabel4 = -1;
                    // b_OnContour now marks a cell touched by an arc edge of the boundary, and
                    // such a cell is computed as the full square.
                    b_OnContour = false;
                    dY = dMinY + j * dYSpace;
                    dCellMaxY = dY + dYSpace;

                    arrTopX = oVerLines[j + 2] as double[];
                    arrBotX = oVerLines[j + 1] as double[];
                    if (arrTopX != null)
                        nLines = Information.UBound(arrTopX, 1);
                    if (arrBotX != null)
                        nPt = Information.UBound(arrBotX, 1);

                    //*****第一步***** 收集位于方格边长上的区间端点（含角点）******
                    if (nMIN > 0)
                    {
                        //左边线判断是否在区间内
                        if (nMIN % 2 != 1)
                            nArrIndex = 1;
                        else
                            nArrIndex = 2;
                        // The pairing step is the same as before. Side pieces are recorded as
                        // directed segments running counterclockwise around the cell: left
                        // downward, bottom rightward, right upward and top leftward. Partial
                        // pieces keep that direction.
                        for (int l = 0; l <= nMIN - 1; l = l + nArrIndex)
                        {
                            oLine1 = new EO_Line();
                            dMinVolY = arrLeftY[l];
                            dMaxVolY = arrLeftY[l + 1];
                            // If both cell corners lie in the piece, the whole side is kept. If
                            // only the bottom corner does, the kept part runs from the piece's top
                            // down to dY; if only the top corner, from dCellMaxY down to the
                            // piece's start. Example with cell rows 20 to 30 and a piece from 12
                            // to 25: only x_flg_1 holds, so the kept part runs from y 25 down to
                            // 20.
                            x_flg_1 = EO_General.IsBetween(dY, dMinVolY, dMaxVolY);//区间底边
                            x_flg_2 = EO_General.IsBetween(dCellMaxY, dMinVolY, dMaxVolY);//区间顶部
                            if (x_flg_1 & x_flg_2)
                            {
                                nLabel1 = 1;
                                oLine1.SetValue(dX, dCellMaxY, dX, dY);
                                oVolume.Add(oLine1, null, null, null);
                                break;//如果边长线已经在区间内，则其他情况不考虑。
                            }
                            else if (x_flg_1)
                            {
                                nLabel1 = 0;
                                oLine1.SetValue(dX, dMaxVolY, dX, dY);
                                oVolume.Add(oLine1, null, null, null);
                            }
                            else if (x_flg_2)
                            {
                                nLabel1 = 0;
                                oLine1.SetValue(dX, dCellMaxY, dX, dMinVolY);
                                oVolume.Add(oLine1, null, null, null);
                            }
                            else
                            {
                                x_flg_3 = EO_General.IsBetween(dMinVolY, dY, dCellMaxY);
                                x_flg_4 = EO_General.IsBetween(dMaxVolY, dY, dCellMaxY);
                                // With neither corner inside, a piece is kept when both its ends
                                // lie within the side, or when one end does and the other equals
                                // the matching corner.
                                if (x_flg_3 && x_flg_4 ||
                                    x_flg_3 && EO_General.IsEqual(dMaxVolY, dCellMaxY) ||
                                    x_flg_4 && EO_General.IsEqual(dMinVolY, dY))
                                {
                                    nLabel1 = 0;
                                    oLine1.SetValue(dX, dMaxVolY, dX, dMinVolY);
                                    oVolume.Add(oLine1, null, null, null);
                                }
                            }
                        }
                    }

                    //右边线判断是否在区间内
                    if (nMAX > 0)
                    {
                        if (nMAX % 2 != 1)
                            nArrIndex = 1;
                        else
                            nArrIndex = 2;
                        // The right side mirrors the left, with pieces running upward.
                        for (int l = 0; l <= nMAX - 1; l = l + nArrIndex)
                        {
                            oLine2 = new EO_Line();
                            dMinVolY = arrRightY[l];
                            dMaxVolY = arrRightY[l + 1];
                            x_flg_1 = EO_General.IsBetween(dY, dMinVolY, dMaxVolY);
                            x_flg_2 = EO_General.IsBetween(dCellMaxY, dMinVolY, dMaxVolY);
                            if (x_flg_1 & x_flg_2)
                            {
                                nLabel2 = 1;
                                oLine2.SetValue(dCellMaxX, dY, dCellMaxX, dCellMaxY);
                                oVolume.Add(oLine2, null, null, null);
                                break;   //如果边长线已经在区间内，则其他情况不考虑。
                            }
                            else if (x_flg_1)
                            {
                                nLabel2 = 0;
                                oLine2.SetValue(dCellMaxX, dY, dCellMaxX, dMaxVolY);
                                oVolume.Add(oLine2, null, null, null);
                            }
                            else if (x_flg_2)
                            {
                                nLabel2 = 0;
                                oLine2.SetValue(dCellMaxX, dMinVolY, dCellMaxX, dCellMaxY);
                                oVolume.Add(oLine2, null, null, null);
                            }
                            else
                            {
                                x_flg_3 = EO_General.IsBetween(dMinVolY, dY, dCellMaxY);
                                x_flg_4 = EO_General.IsBetween(dMaxVolY, dY, dCellMaxY);
                                if (x_flg_3 && x_flg_4 ||
                                    x_flg_3 && EO_General.IsEqual(dMaxVolY, dCellMaxY) ||
                                    x_flg_4 && EO_General.IsEqual(dMinVolY, dY))
                                {
                                    nLabel2 = 0;
                                    oLine2.SetValue(dCellMaxX, dMinVolY, dCellMaxX, dMaxVolY);
                                    oVolume.Add(oLine2, null, null, null);
                                }
                            }
                        }
                    }

                    //上边缘线判断是否在区间内
                    if (nLines > 0)
                    {
                        if (nLines % 2 != 1)
                            nArrIndex = 1;
                        else
                            nArrIndex = 2;
                        // The top side works the same way along x, with pieces running leftward
                        // from dCellMaxX.
                        for (int l = 0; l <= nLines - 1; l = l + nArrIndex)
                        {
                            oLine1 = new EO_Line();
                            dMinVolX = arrTopX[l];
                            dMaxVolX = arrTopX[l + 1];
                            x_flg_1 = EO_General.IsBetween(dX, dMinVolX, dMaxVolX);
                            x_flg_2 = EO_General.IsBetween(dCellMaxX, dMinVolX, dMaxVolX);
                            if (x_flg_1 & x_flg_2)
                            {
                                nLabel3 = 1;
                                oLine1.SetValue(dCellMaxX, dCellMaxY, dX, dCellMaxY);
                                oVolume.Add(oLine1, null, null, null);
                                break;    //如果边长线已经在区间内，则其他情况不考虑。
                            }
                            else if (x_flg_1)
                            {
                                nLabel3 = 0;
                                oLine1.SetValue(dMaxVolX, dCellMaxY, dX, dCellMaxY);
                                oVolume.Add(oLine1, null, null, null);
                            }
                            else if (x_flg_2)
                            {
                                nLabel3 = 0;
                                oLine1.SetValue(dCellMaxX, dCellMaxY, dMinVolX, dCellMaxY);
                                oVolume.Add(oLine1, null, null, null);
                            }
                            else
                            {
                                x_flg_3 = EO_General.IsBetween(dMinVolX, dX, dCellMaxX);
                                x_flg_4 = EO_General.IsBetween(dMaxVolX, dX, dCellMaxX);
                                if (x_flg_3 && x_flg_4 ||
                                    x_flg_3 && EO_General.IsEqual(dMaxVolX, dCellMaxX) ||
                                    x_flg_4 && EO_General.IsEqual(dMinVolX, dX))
                                {
                                    nLabel3 = 0;
                                    oLine1.SetValue(dMaxVolX, dCellMaxY, dMinVolX, dCellMaxY);
                                    oVolume.Add(oLine1, null, null, null);
                                }
                            }
                        }
                    }

                    //下边缘线判断是否在区间内
                    if (nPt > 0)
                    {
                        if (nPt % 2 != 1)
                            nArrIndex = 1;
                        else
                            nArrIndex = 2;
                        // The bottom side works the same way along x, with pieces running
                        // rightward from dX.
                        for (int l = 0; l <= nPt - 1; l = l + nArrIndex)
                        {
                            oLine2 = new EO_Line();
                            dMinVolX = arrBotX[l];
                            dMaxVolX = arrBotX[l + 1];

                            x_flg_1 = EO_General.IsBetween(dX, dMinVolX, dMaxVolX);
                            x_flg_2 = EO_General.IsBetween(dCellMaxX, dMinVolX, dMaxVolX);
                            if (x_flg_1 & x_flg_2)
                            {
                                nLabel4 = 1;
                                oLine2.SetValue(dX, dY, dCellMaxX, dY);
                                oVolume.Add(oLine2, null, null, null);
                                break;  //如果边长线已经在区间内，则其他情况不考虑。
                            }
                            else if (x_flg_1)
                            {
                                nLabel4 = 0;
                                oLine2.SetValue(dX, dY, dMaxVolX, dY);
                                oVolume.Add(oLine2, null, null, null);
                            }
                            else if (x_flg_2)
                            {
                                nLabel4 = 0;
                                oLine2.SetValue(dMinVolX, dY, dCellMaxX, dY);
                                oVolume.Add(oLine2, null, null, null);
                            }
                            else
                            {
                                x_flg_3 = EO_General.IsBetween(dMinVolX, dX, dCellMaxX);
                                x_flg_4 = EO_General.IsBetween(dMaxVolX, dX, dCellMaxX);
                                if (x_flg_3 && x_flg_4 ||
                                    x_flg_3 && EO_General.IsEqual(dMaxVolX, dCellMaxX) ||
                                    x_flg_4 && EO_General.IsEqual(dMinVolX, dX))
                                {
                                    nLabel4 = 0;
                                    oLine2.SetValue(dMinVolX, dY, dMaxVolX, dY);
                                    oVolume.Add(oLine2, null, null, null);
                                }
                            } 
                        }
                    }

                    //第二步 收集位于单元格区间内的边界线

                    if (nLabel1 == 0 | nLabel2 == 0 | nLabel3 == 0 | nLabel4 == 0)
                    {
                        // Boundary edges are needed only when some side is partly inside. A cell
                        // whose sides are all whole or untouched is settled by the side pieces
                        // alone.
                        oLine = new EO_Line();
                        oLine1 = new EO_Line();
                        // Each boundary edge is tested against the cell. A straight edge with both
                        // ends in the cell is kept whole; otherwise its crossings with the partial
                        // sides supply the piece's ends. Arc edges are never clipped: an arc lying
                        // in the cell or crossing a partial side sets b_OnContour instead.
                        for (int l = 1; l <= oVertices.Count; l = l + 1)
                        {
                            oTempCol = new Collection();//保存所有交点
                            oLine2 = new EO_Line();
                            oEO_Line = (EO_Line)oVertices[l];
                            b_ptIncont = EO_General.IsNotEqual(oEO_Line.Bulge, 0);//是否是弧形边界线

                            //为了便于计算定义一个临时弧对象
                            if (b_ptIncont)
                            {
                                oArc = new EO_Arc();
                                oArc.FromLWPolyline(oEO_Line.StartPt.x, oEO_Line.StartPt.y, oEO_Line.EndPt.x, oEO_Line.EndPt.y, oEO_Line.Bulge);
                            }
                            //判断边界线的端部是否都在区间中
                            eo_flg_s = EO_Geometry.IsPointInRegion(dX, dY, dCellMaxX, dCellMaxY, oEO_Line.StartPt.x, oEO_Line.StartPt.y, false);
                            eo_flg_e = EO_Geometry.IsPointInRegion(dX, dY, dCellMaxX, dCellMaxY, oEO_Line.EndPt.x, oEO_Line.EndPt.y, false);

                            if (eo_flg_s & eo_flg_e)
                            {
                                if (b_ptIncont)
                                {
                                    b_OnContour = true;//已经包含弧线，标记下
                                }
                                else
                                {
                                    oLine2.SetValue(oEO_Line.StartPt.x, oEO_Line.StartPt.y, oEO_Line.EndPt.x, oEO_Line.EndPt.y);
                                    oVolume.Add(oLine2, null, null, null);
                                }
                            }
                            else
                            {
                                oLine.SetValue(oEO_Line.StartPt.x, oEO_Line.StartPt.y, oEO_Line.EndPt.x, oEO_Line.EndPt.y);
                                // The sides are tried in the order left, bottom, right, top, and
                                // only sides marked 0 are tested.
                                for (int k = 0; k <= 3; k++)
                                {
                                    eo_flg = false;//是否关键边
                                    if (k == 0 & nLabel1 == 0)
                                    {
                                        eo_flg = true;
                                        oLine1.SetValue(dX, dCellMaxY, dX, dY);
                                    }
                                    else if (k == 1 & nLabel4 == 0)
                                    {
                                        eo_flg = true;
                                        oLine1.SetValue(dX, dY, dCellMaxX, dY);
                                    }
                                    else if (k == 2 & nLabel2 == 0)
                                    {
                                        eo_flg = true;
                                        oLine1.SetValue(dCellMaxX, dY, dCellMaxX, dCellMaxY);
                                    }
                                    else if (k == 3 & nLabel3 == 0)
                                    {
                                        eo_flg = true;
                                        oLine1.SetValue(dCellMaxX, dCellMaxY, dX, dCellMaxY);
                                    }

                                    if (eo_flg)
                                    {
                                        if (!b_ptIncont)
                                        {
                                            oPoint = new EO_Point();
                                            if (oLine.IntersetWithLine(oLine1, 0, ref oPoint)) //计算与相关区间边线的交点
                                                oTempCol.Add(oPoint, null, null, null);
                                        }
                                        else
                                        {
                                            oPoint1 = new EO_Point();
                                            oPoint2 = new EO_Point();
                                            if (oLine1.IntersetWithArc(oArc, 0, ref oPoint1, ref oPoint2) > 0)
                                                b_OnContour = true;
                                        }

                                    }
                                   
                                    // A straight edge meets the cell border at most twice, so the
                                    // search stops at two hits.
                                    if (oTempCol.Count == 2 & !b_ptIncont)
                                        break;
                                }
                                eo_cnt = oTempCol.Count;
                                if (eo_cnt > 0)
                                {
                                    // With one hit, one end of the edge is inside the cell, or on
                                    // its border away from the hit (a boundary vertex on a grid
                                    // line), and the piece from the hit to that end is kept. With
                                    // two hits, the edge passes through the cell and the piece
                                    // between them is kept.
                                    if (eo_cnt == 1)
                                    {
                                        oPoint = (EO_Point)oTempCol[1];
                                        // If there is one hit and neither end was counted inside
                                        // by the first test, both ends are tested again with the
                                        // last argument true. An end equal to the hit point is
                                        // excluded, so the kept piece never has zero length.
                                        if (!eo_flg_s & !eo_flg_e)
                                        {
                                            eo_flg_s = EO_Geometry.IsPointInRegion(dX, dY, dCellMaxX, dCellMaxY, oEO_Line.StartPt.x, oEO_Line.StartPt.y, true) & !EO_Geometry.IsSamePoint(oPoint.x, oPoint.y, oEO_Line.StartPt.x, oEO_Line.StartPt.y);
                                            eo_flg_e = EO_Geometry.IsPointInRegion(dX, dY, dCellMaxX, dCellMaxY, oEO_Line.EndPt.x, oEO_Line.EndPt.y, true) & !EO_Geometry.IsSamePoint(oPoint.x, oPoint.y, oEO_Line.EndPt.x, oEO_Line.EndPt.y);
                                        }
                                        if (eo_flg_s)
                                        {
                                            oLine2.SetValue(oPoint.x, oPoint.y, oEO_Line.StartPt.x, oEO_Line.StartPt.y);
                                            oVolume.Add(oLine2, null, null, null);
                                        }
                                        else if (eo_flg_e)
                                        {
                                            oLine2.SetValue(oPoint.x, oPoint.y, oEO_Line.EndPt.x, oEO_Line.EndPt.y);
                                            oVolume.Add(oLine2, null, null, null);
                                        }
                                    }
                                    else if (eo_cnt == 2)
                                    {
                                        oPoint1 = (EO_Point)oTempCol[1];
                                        oPoint2 = (EO_Point)oTempCol[2];
                                        // The two hits become the piece's ends in the order the
                                        // sides were tried. Chaining later reverses pieces as
                                        // needed.
                                        oLine2.StartPt = oPoint1;
                                        oLine2.EndPt = oPoint2;
                                        oVolume.Add(oLine2, null, null, null);
                                    }
                                }
                            }
                        }
                    }

                    // nIntPtCount is the number of pieces collected for this cell by both steps.
                    nIntPtCount = oVolume.Count;

                    //删除重复的边线
                    if (nIntPtCount > 0)
                    {
                        oVolumeIndex = nIntPtCount;//去重前集合容量


                        //<--------------------------收集闭合区域转有序点集--------------------------->
                        EO_Line oEO_Line1, oEO_Line2;
                        // Duplicate removal compares each piece with every later piece using
                        // IsEqualLine. Removing from a VB Collection shifts later items down, so k
                        // steps back to test the item that moved into its slot. nIntPtCount tracks
                        // the shrinking count that bounds both loops.
                        for (int l = 1; l <= oVolumeIndex; l = l + 1)
                        {
                            if (l <= nIntPtCount)
                            {
                                oEO_Line1 = (EO_Line)oVolume[l];
                                oVolumeIndex = nIntPtCount;
                                for (int k = l + 1; k <= oVolumeIndex; k = k + 1)
                                {
                                    if (k <= nIntPtCount)
                                    {
                                        oEO_Line2 = (EO_Line)oVolume[k];
                                        if (oEO_Line1.IsEqualLine(oEO_Line2))
                                        {
                                            oVolume.Remove(k);
                                            nIntPtCount = nIntPtCount - 1;
                                            k = k - 1;
                                        }
                                    }
                                }
                            }
                        }


                        if (nIntPtCount > 0)
                        {
                            //从下一条边长线起，遍历随后的边长或交点进行点集整理
                            oTempCol = new Collection();
                            nIntPts = 0;
                            int nJndex = 0;

                            // When every side is whole, or an arc touches the cell, the cell's
                            // four corners are passed counterclockwise from the lower left as a
                            // single region.
                            if ((nLabel1 == 1) & (nLabel2 == 1) & (nLabel3 == 1) & (nLabel4 == 1) | b_OnContour)
                            //计算区域位于边界线以内、无交点时直接把方格的原始坐标传递给点集
                            {
                                EO_General.AddPoint(ref dArrPt, ref nJndex, dX, dY);
                                EO_General.AddPoint(ref dArrPt, ref nJndex, dCellMaxX, dY);
                                EO_General.AddPoint(ref dArrPt, ref nJndex, dCellMaxX, dCellMaxY);
                                EO_General.AddPoint(ref dArrPt, ref nJndex, dX, dCellMaxY);
                                oTempCol.Add(dArrPt, null, null, null);
                            }
                            else
                            {
                                short eo_flg_1_l;
                                eo_flg_1_l = 0;
                                oVolumeIndex = nIntPtCount;
                                // Each chain starts with the first remaining piece and its start
                                // point. The scan looks for a piece adjacent to the current one,
                                // appends that piece's start point and continues from it. A chain
                                // ends when no neighbour is left, and the outer loop starts
                                // another chain until every piece is used, so one cell can yield
                                // several regions.
                                for (int l = 1; l <= oVolumeIndex; l++)
                                {
                                    nJndex = 0;
                                    oEO_Line1 = (EO_Line)oVolume[1];//获取相关点集中的首个对象
                                    oVolume.Remove(1);//移除该对象
                                    EO_General.AddPoint(ref dArrPt, ref nJndex, oEO_Line1.StartPt.x, oEO_Line1.StartPt.y);//把该对象的起始坐标添加到点集
                                    nIntPtCount = nIntPtCount - 1;

                                    oVolumeIndex = nIntPtCount;
                                    //遍历剩余的对象，进行邻边判断并把邻边的端点坐标添加到点集
                                    for (int k = 1; k <= oVolumeIndex; k++)
                                    {
                                        oEO_Line2 = (EO_Line)oVolume[k];
                                        eo_flg_1_l = oEO_Line1.NeighbourRelation(oEO_Line2);
                                        if (eo_flg_1_l >= 0)
                                        {
                                            // A negative NeighbourRelation result means the pieces
                                            // are not joined. A result of 1 means the piece is
                                            // reversed before its start point is used.
                                            if (eo_flg_1_l == 1)
                                                oEO_Line2.Reverse();

                                            // Remove shifts the remaining pieces down, which is
                                            // why the scan restarts instead of continuing.
                                            oVolume.Remove(k);
                                            EO_General.AddPoint(ref dArrPt, ref nJndex, oEO_Line2.StartPt.x, oEO_Line2.StartPt.y);
                                            nIntPtCount = nIntPtCount - 1;
                                            oEO_Line1 = oEO_Line2;
                                            k = 0;
                                            //In this case, the for loop will restart from the beginning.
                                        }
                                        if (nIntPtCount == 0 | k == nIntPtCount)
                                            break;
                                    }

                                    // An upper bound of 5 or more means at least three points, for
                                    // example the triangle left when a diagonal edge cuts off one
                                    // corner of the cell. Shorter chains are dropped.
                                    if (Information.UBound(dArrPt, 1) >= 5)
                                        oTempCol.Add(dArrPt, null, null, null);

                                    if (nIntPtCount == 0)
                                        break;
                                }
                            }
                            nIntPts = oTempCol.Count;//取得点集集合的个数

                            //方格内填挖方量合计
                            dCellFill = 0;
                            dCellCut = 0;

                            for (int l = 1; l <= nIntPts; l = l + 1)
                            {
                                eo_flg_1 = false;
                                dArrPt = (double[])oTempCol[l];
                                // The corner formula is used only when AccurateCalculate is off
                                // and all four corners of the cell hold exact node samples. Every
                                // other region goes through the volume surface.
                                if (!oSetting.AccurateCalculate)
                                {
                                    eo_flg_1 = darrVolume[i, j, 3] == 1 & darrVolume[i, j + 1, 3] == 1 & darrVolume[i + 1, j + 1, 3] == 1 & darrVolume[i + 1, j, 3] == 1 ? true : false;
                                }
                                if (eo_flg_1)
                                {
                                    // vaItemSymbol[1] to [4] hold cut minus fill at the
                                    // lower-left, lower-right, upper-right and upper-left corners.
                                    // Slot 0 is not set.
                                    vaItemSymbol[1] = darrVolume[i, j, 2] - darrVolume[i, j, 1];
                                    vaItemSymbol[2] = darrVolume[i + 1, j, 2] - darrVolume[i + 1, j, 1];
                                    vaItemSymbol[3] = darrVolume[i + 1, j + 1, 2] - darrVolume[i + 1, j + 1, 1];
                                    vaItemSymbol[4] = darrVolume[i, j + 1, 2] - darrVolume[i, j + 1, 1];

                                    // Square cells choose the formula by nNearArithmeticFlag: 1 to
                                    // 3 select the three-prism variants and 0 the four-prism
                                    // formula. Non-square cells always use the four-prism formula.
                                    if (EO_General.IsEqual(dXSpace, dYSpace))
                                    {

                                        if (nNearArithmeticFlag >= 1 & nNearArithmeticFlag <= 3)
                                        {
                                            //三棱柱各交算近似公式
                                            EO_Arithmetic.ThreePrismNearArithmetic(dXSpace, vaItemSymbol, nNearArithmeticFlag, ref dFillVolume, ref dCutVolume);
                                        }
                                        else if (nNearArithmeticFlag == 0)
                                        {
                                            //方格网土方计算近似表达公式
                                            EO_Arithmetic.FourPrismNearArithmetic(dXSpace, dYSpace, vaItemSymbol, ref dFillVolume, ref dCutVolume);
                                        }
                                    }
                                    else
                                    {
                                        //方格网土方计算近似表达公式
                                        EO_Arithmetic.FourPrismNearArithmetic(dXSpace, dYSpace, vaItemSymbol, ref dFillVolume, ref dCutVolume);
                                    }

                                    // For LabelVolume the box is laid out as min x, max x, min y,
                                    // max y, unlike the x1, y1, x2, y2 layout used for grid lines.
                                    vaExtent[0] = dX;
                                    vaExtent[1] = dCellMaxX;
                                    vaExtent[2] = dY;
                                    vaExtent[3] = dCellMaxY;
                                    LabelVolume(vaExtent, dFillVolume, dCutVolume, ref oSetting, sLayerName);
                                    dCellFill = dCellFill + dFillVolume;
                                    dCellCut = dCellCut + dCutVolume;
                                }
                                else
                                {
                                    // GetVolumeEWPline2006 gets fill and cut for region dArrPt
                                    // using the scratch volume surface and can hand back a
                                    // polyline in oVolPline. Only a true result adds to the cell
                                    // totals.
                                    if (GetVolumeEWPline2006(ref oVolSurface, ref dArrPt, i, j, ref oSetting, sLayerName, ref oVolPline, ref dFillVolume, ref dCutVolume))
                                    {
                                        // With nLabelVolumeFlag 0, or with 1 when the cell has
                                        // several regions, each label goes in its region's
                                        // bounding box. Flag 1 with a single region uses the whole
                                        // cell's box.
                                        if (nLabelVolumeFlag == 0 | (nLabelVolumeFlag == 1 & nIntPts > 1))
                                        {
                                            //获取线的矩形范围
                                            EO_Geometry.GetBoundingBox(dArrPt, ref vaExtent);
                                        }
                                        else if (nLabelVolumeFlag == 1)
                                        {
                                            vaExtent[0] = dX;
                                            vaExtent[1] = dCellMaxX;
                                            vaExtent[2] = dY;
                                            vaExtent[3] = dCellMaxY;
                                        }
                                        LabelVolume(vaExtent, dFillVolume, dCutVolume, ref oSetting, sLayerName);
                                        dCellFill = dCellFill + dFillVolume;
                                        dCellCut = dCellCut + dCutVolume;
                                    }
                                    // A polyline handed back is queued for deletion after the cell
                                    // pass, whether or not the volume call succeeded.
                                    if (oVolPline != null)
                                        oDelEntCol.Add(oVolPline, null, null, null);
                                }
                            }


                            // The cell totals are sums over all its regions and feed the
                            // statistics tables.
                            arrFillVol[i, j] = dCellFill;
                            arrCutVol[i, j] = dCellCut;
                        }
                        else
                        {
                            arrFillVol[i, j] = 0;
                            arrCutVol[i, j] = 0;
                        }
                    }
                    else
                    {
                        // No side or boundary piece was collected for this cell, so both totals
                        // are 0.
                        arrFillVol[i, j] = 0;
                        arrCutVol[i, j] = 0;
                    }                    
                    CurProgressBar.Value = CurProgressBar.Value +1;

                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }

                int Del_Index;
                oEntity = null;
                Del_Index = oDelEntCol.Count;
                // VB Collection items are 1-based. Each queued polyline is deleted from the
                // drawing.
                for (int i = 1; i <= Del_Index; i++)
                {
                    oEntity = (AcadEntity)oDelEntCol[i];
                    if (oEntity != null)
                        oEntity.Delete();
                }

            //创建方格网土方工程统计表
            if (oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace)
            {
                // arrStatVertical holds per-column sums over all rows, and arrStatHorizontal
                // per-row sums over all columns. Field 0 is fill and field 1 is cut.
                double[,] arrStatVertical = new double[nColNum, 2];
                double[,] arrStatHorizontal = new double[nRowNum, 2];
                double dSumFill, dSumCut;
                double[] arrTablePos = new double[4];

                //计算方格网垂直统计数据
                CurProgressBar.Maximum = nColNum * nRowNum;
                CurProgressBar.Value = 0;
                
                for (int i = 0; i <= nColNum - 1; i++)
                {
                    dSumFill = 0;
                    dSumCut = 0;
                    for (int j = 0; j <= nRowNum - 1; j++)
                    {
                        dSumFill = dSumFill + arrFillVol[i, j];
                        dSumCut = dSumCut + arrCutVol[i, j];
                        CurProgressBar.Value = CurProgressBar.Value + 1;

                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }
                    arrStatVertical[i, 0] = dSumFill;
                    arrStatVertical[i, 1] = dSumCut;
                }

                //计算方格网水平统计数据
                CurProgressBar.Maximum = nColNum * nRowNum;
                CurProgressBar.Value = 0;
            
                for (int j = 0; j <= nRowNum - 1; j++)
                {                  
                    
                    dSumFill = 0;
                    dSumCut = 0;
                    for (int i = 0; i <= nColNum - 1; i++)
                    {                        
                        dSumFill = dSumFill + arrFillVol[i, j];
                        dSumCut = dSumCut + arrCutVol[i, j];
                        CurProgressBar.Value = CurProgressBar.Value + 1;
                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                         
                    }
                    try
                    {
                        arrStatHorizontal[j, 0] = dSumFill;
                        arrStatHorizontal[j, 1] = dSumCut;
                    }
                    catch (SystemException)
                    {
                        
                    }
                }

                //填写统计表数据


                arrTablePos[0] = dMinX;
                // LabelStat receives the snapped grid extents as min x, min y, max x, max y, a
                // different order from the LabelVolume box.
                arrTablePos[1] = dMinY;
                arrTablePos[2] = dMaxX;
                arrTablePos[3] = dMaxY;
                LabelStat(arrTablePos, arrStatVertical, arrStatHorizontal, ref oSetting, sLayerName, ref CurProgressBar, ref TotalProgressBar);

            }


            //插入方格编号
            if (nLabelPointFlag == 1)
            {
                // The symbol table is drawn only for symbol labelling and only when at least one
                // symbol was recorded. It is anchored at the grid's upper-right corner.
                int Num = ptSymbol.Count;
                if (Num > 0)
                {
                    LabelPtSymbolTable(dMaxX, dMaxY, ref ptSymbol, ref oSetting, sLayerName, ref CurProgressBar, ref TotalProgressBar);
                }
            }

            // Whatever the counted steps reached, the overall bar ends full.
            TotalProgressBar.Value = TotalProgressBar.Maximum;
            // The scratch surface is removed before the success return, so oVolSurface is not used
            // after this point.
            C13NApplication.AeccXDocument.Surfaces.Remove(sSurfName);
            return true;
        }

        #endregion
    }
}
