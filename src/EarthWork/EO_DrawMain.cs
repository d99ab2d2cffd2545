/*
 * Computes cut and fill earthwork between a base surface and a comparison surface over a regular
 * grid, then draws the results into model space: grid lines, elevation labels, per-cell volume
 * labels, dimension axes and summary tables. DrawEarthWorkPline limits the grid to the inside of a
 * closed contour polyline and clips each cell to that contour, while DrawEarthWorkSurf covers the
 * comparison surface's bounding box cell by cell. Both create a temporary TIN volume surface, get
 * each cell's volume from a corner-height formula or by clipping that surface and reading its
 * statistics, and remove the temporary surface on every return after creating it. Drawn entities
 * carry the "base@compare" string through EO_General.SetXData, so the delete methods can find them
 * again by layer and tag. Both Draw methods advance the two ProgressBar controls passed by ref.
 */
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;
using BelriRio.Properties;
using Microsoft.VisualBasic.CompilerServices;

namespace BelriRio.EarthWork
{

    /// <summary>
    /// The methods reach the drawing through C13NApplication.AeccXDocument on every call and keep
    /// all per-run working data (grids, crossing lists, volume arrays) in locals of the two Draw
    /// methods. The two fields at the bottom are only set when an instance is built or the type is
    /// initialised.
    /// </summary>
    public class EO_DrawMain
    {
        private const bool g_bCivil3D2006 = true;

        /// <summary>
        /// Returns false for bad surface names, a null contour, a failed volume surface, a grid of
        /// less than one cell per axis, or a line count mismatch after the crossing passes.
        /// Otherwise it draws everything and returns true. nOriX and nOriY fix where the grid lines
        /// fall, and oSetting supplies the spacing, layers and label flags.
        /// </summary>
        public bool DrawEarthWorkPline(string sBaseSurfName, string sCompareSurfName, AcadLWPolyline oContourPl, ref EO_Setting oSetting, double nOriX, double nOriY, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            object oBoundingMax;
            object oBoundingMin;

            // The non-short-circuit | evaluates every test. Identical names are rejected by a
            // binary comparison, because a volume surface needs two different surfaces.
            if (sBaseSurfName == "" | sCompareSurfName == "" | Operators.CompareString(sBaseSurfName, sCompareSurfName, false) == 0 | oContourPl == null)
            {
                return false;
            }

            // This string is the name of the temporary TIN volume surface, which is removed before
            // each later return. Drawn entities are tagged with sGroupName, not with this string.
            string sXDataName = "DynCreate_2007%0301";
            // This base@compare tag is stamped on every entity drawn for this surface pair, so the
            // pair's output can be deleted as a unit.
            string sGroupName = sBaseSurfName + "@" + sCompareSurfName;
            // Any existing volume surface with the same name is removed and rebuilt, so each run
            // starts from a fresh base/compare difference.
            AeccTinVolumeSurface oTinVolSurf = CreateTinVolumeSurface(sBaseSurfName, sCompareSurfName, sXDataName);
            int i;
            int j;
            double nOffsetX;
            double nOffsetY;

            if (oTinVolSurf == null)
            {
                return false;
            }
            nOffsetX = oSetting.XSpace;
            nOffsetY = oSetting.YSpace;
            // GetBoundingBox returns its corners as objects holding double arrays. Only X and Y
            // are used, because the grid is planar.
            oContourPl.GetBoundingBox(out oBoundingMin, out oBoundingMax);
            var oBoundingBox1 = (double[])oBoundingMin;
            var oBoundingBox2 = (double[])oBoundingMax;
            double nMinX = oBoundingBox1[0];
            double nMinY = oBoundingBox1[1];
            double nMaxX = oBoundingBox2[0];
            double nMaxY = oBoundingBox2[1];
            // This snaps the grid's lower-left corner to the origin's lattice at or below the
            // contour's minimum. Example: nMinX = 3, nOriX = 10, spacing 5 gives Int(1.4) = 1, and
            // 3 + 5 ≠ 10 bumps i to 2, so nMinX becomes 10 − 10 = 0. With nOriX = 0, Int(−0.6) =
            // −1 is bumped to 0, so nMinX = 0 again.
            i = (int)Conversion.Int((nOriX - nMinX) / nOffsetX);
            j = (int)Conversion.Int((nOriY - nMinY) / nOffsetY);
            if (!EO_General.IsEqual(nOriX, nMinX + i * nOffsetX)) i = i + 1;
            if (!EO_General.IsEqual(nOriY, nMinY + j * nOffsetY)) j = j + 1;
            nMinX = nOriX - i * nOffsetX;
            nMinY = nOriY - j * nOffsetY;
            // i and j now become cell counts, rounded up so the snapped maximum covers the
            // contour. Example: nMinX = 0, nMaxX = 17, spacing 5 gives Int(3.4) = 3, and 15 ≠ 17
            // bumps it to 4, so nMaxX = 20. An exact fit such as nMaxX = 15 keeps 3.
            i = (int)Conversion.Int((nMaxX - nMinX) / nOffsetX);
            j = (int)Conversion.Int((nMaxY - nMinY) / nOffsetY);
            if (!EO_General.IsEqual(nMaxX, nMinX + i * nOffsetX)) i = i + 1;
            if (!EO_General.IsEqual(nMaxY, nMinY + j * nOffsetY)) j = j + 1;
            nMaxX = nMinX + i * nOffsetX;
            nMaxY = nMinY + j * nOffsetY;
            // A contour narrower than a cell on either axis cannot form a grid. The temporary
            // surface is removed before failing.
            if (i < 1 | j < 1)
            {
                C13NApplication.AeccXDocument.Surfaces.Remove(sXDataName);
                return false;
            }
            int k;
            int l;
            int n;
            int nCounter;
            int nCounter2;
            int nStep;
            int nIntCount;
            int nPtCount;
            // This holds the endpoints as x1, y1, x2, y2 and is reused for every grid line and
            // span. The vertical passes change only the Y entries and the horizontal passes only
            // the X entries.
            double[] nLineCoord = new double[4];
            double[] oIntPoints;
            AcadLWPolyline oVLPline;
            AcadLWPolyline oHLPline;
            string sLayerName;
            int nNearArithmeticFlag;
            int nLabelPointUIFlag;
            int nLabelVolumeFlag;
            int nLabelSymbolFlag;
            // oPglines and oPvlines hold one item per horizontal and vertical grid line, in line
            // order. Each item is that line's crossing coordinates, or DBNull when the line misses
            // the contour. Collection is 1-based, so grid line k is item k + 1 in every later
            // lookup.
            var oPglines = new Collection();
            var oPvlines = new Collection();
            sLayerName = oSetting.GridLineLayerName;
            nNearArithmeticFlag = oSetting.NearArithmeticFlag;
            nLabelPointUIFlag = oSetting.LabelPointFlag;
            nLabelVolumeFlag = oSetting.LabelVolumeFlag;
            nLabelSymbolFlag = oSetting.LabelSymbolFlag;
            // This is the upper bound of the flat X,Y vertex array, which is 2 × vertices − 1.
            // Example: 4 vertices give 7, so loops stepping by 2 up to nPtCount − 1 visit indices
            // 0, 2, 4 and 6, one per vertex.
            nPtCount = Information.UBound((Array)oContourPl.Coordinates, 1);
            CurProgressBar.Maximum = i + j + 2;
            // The base budget covers the two passes over the i + 1 vertical and j + 1 horizontal
            // lines plus the per-cell loops. The optional statistics add their own row, column and
            // table steps. The bar is forced to its maximum just before the successful return.
            TotalProgressBar.Maximum = 2 * (i + j + 2) + 2 * (i * j);
            if (oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace)
            {
                // update total progress maximum count when draw stat
                TotalProgressBar.Maximum = TotalProgressBar.Maximum + i * j + ((nLabelPointUIFlag == 1) ? 2 : 0);
                if (oSetting.DrawStatGridSpace) TotalProgressBar.Maximum = TotalProgressBar.Maximum + i + j + 4;
                if (oSetting.DrawHorVerStatTable) TotalProgressBar.Maximum = TotalProgressBar.Maximum + i + j + 4;
            }
            CurProgressBar.Value = 0;
            TotalProgressBar.Value = 0;
            // The array is declared once outside the loop. nVPtCount is reset to 0 for each line,
            // so AddDouble rebuilds the list from the first slot each time.
            double[] oVerIntCoords = null;
            int nVPtCount;
            int nCoincideIndex;
            // Each vertical grid line is drawn full height only to intersect it with the contour.
            // It is then replaced by the pieces that lie inside the contour, and its crossing list
            // is kept for the sampling and cell passes.
            for (k = 0; k <= i; k = k + 1)
            {
                nLineCoord[0] = nMinX + k * nOffsetX;
                nLineCoord[1] = nMinY;
                nLineCoord[2] = nMinX + k * nOffsetX;
                nLineCoord[3] = nMaxY;
                oVLPline = EO_General.AddGridLine(nLineCoord, oContourPl.Elevation, sLayerName, sGroupName);
                // IntersectWith returns flat X,Y,Z triples. A line that misses the contour gives
                // no triples, so its UBound is not positive and it takes the else branch.
                oIntPoints = (double[])oContourPl.IntersectWith(oVLPline, AcExtendOption.acExtendNone);
                nIntCount = Information.UBound(oIntPoints, 1);
                if (nIntCount > 0) // if grid line interact with contour line, then continue
                {
                    nVPtCount = 0;
                    // This steps through the triples and keeps only the Y value (offset +1),
                    // because on a vertical line X is fixed.
                    for (nCounter = 0; nCounter <= nIntCount - 2; nCounter = nCounter + 3)
                    {
                        EO_General.AddDouble(ref oVerIntCoords, ref nVPtCount, oIntPoints[nCounter + 1]);
                    }
                    // The code below treats the first and last entries as the outermost crossings
                    // and consecutive entries as span boundaries.
                    EO_General.QuickSort(ref oVerIntCoords, -2, -2);
                    if (nVPtCount > 0)
                    {
                        // A contour vertex lying exactly on this grid line, where the contour only
                        // touches the line, is reported once as a crossing. Doubling it keeps the
                        // crossings paired into enter/leave spans. The outermost crossings are
                        // excluded from the doubling.
                        for (nCounter2 = 0; nCounter2 <= nPtCount - 1; nCounter2 = nCounter2 + 2)
                        {
                            if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[nCounter2], nMinX + k * nOffsetX) && EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[nCounter2 + 1], oVerIntCoords[0]) & EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[nCounter2 + 1], oVerIntCoords[nVPtCount - 1]))
                            {
                                nCoincideIndex = -1;
                                for (l = 0; l <= nVPtCount - 1; l = l + 1)
                                {
                                    if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[nCounter2 + 1], oVerIntCoords[l]))
                                    {
                                        nCoincideIndex = l;
                                        break;
                                    }
                                }

                                if (nCoincideIndex >= 0)
                                {
                                    // The array grows by one and every entry from the match upward
                                    // moves up, which duplicates the match. Example: crossings [2,
                                    // 5, 9] with a vertex at y = 5 (index 1) become [2, 5, 5, 9],
                                    // and the count goes from 3 to 4.
                                    oVerIntCoords = (double[])Utils.CopyArray(oVerIntCoords, new double[nVPtCount + 1]);
                                    for (l = nVPtCount; l >= nCoincideIndex + 1; l = l - 1)
                                    {
                                        oVerIntCoords[l] = oVerIntCoords[l - 1];
                                    }

                                    nVPtCount = nVPtCount + 1;
                                }
                            }
                        }

                        // The full-height helper line is deleted here, and only the inside spans
                        // are redrawn in its place.
                        oVLPline.Delete();
                        // With an even count the crossings pair off as inside spans: for [2, 5, 8,
                        // 11] a step of 2 draws 2–5 and 8–11. An odd count cannot be paired, so a
                        // step of 1 draws every gap between consecutive crossings.
                        nStep = nVPtCount % 2 != 0 ? 1 : 2;
                        nCounter = 0;
                        while (nCounter <= nVPtCount - 2)
                        {
                            nLineCoord[1] = oVerIntCoords[nCounter];
                            nLineCoord[3] = oVerIntCoords[nCounter + 1];
                            oVLPline = EO_General.AddGridLine(nLineCoord, oContourPl.Elevation, sLayerName, sGroupName);
                            nCounter = nCounter + nStep;
                        }

                        // The crossing array is kept for this line, so the sampling pass and the
                        // cell pass can rebuild its inside spans.
                        oPvlines.Add(oVerIntCoords);
                    }
                }
                else
                {
                    oVLPline.Delete();
                    // The DBNull placeholder keeps the collection index aligned with the grid line
                    // index for lines that miss the contour.
                    oPvlines.Add(DBNull.Value);
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            double[] oHorIntCoords = null;
            int nHPtCount;
            // This mirrors the vertical pass for horizontal lines, taking X values (triple offset
            // 0) and doubling vertices that lie on the row.
            for (k = 0; k <= j; k = k + 1)
            {
                nLineCoord[0] = nMinX;
                nLineCoord[1] = nMinY + k * nOffsetY;
                nLineCoord[2] = nMaxX;
                nLineCoord[3] = nMinY + k * nOffsetY;
                oHLPline = EO_General.AddGridLine(nLineCoord, oContourPl.Elevation, sLayerName, sGroupName);
                oIntPoints = (double[])oContourPl.IntersectWith(oHLPline, AcExtendOption.acExtendNone);
                nIntCount = Information.UBound(oIntPoints, 1);
                if (nIntCount > 0) // if grid line interacts with contour line, then it will continue
                {
                    nHPtCount = 0;
                    for (nCounter = 0; nCounter <= nIntCount - 2; nCounter = nCounter + 3)
                    {
                        EO_General.AddDouble(ref oHorIntCoords, ref nHPtCount, oIntPoints[nCounter]);
                    }

                    EO_General.QuickSort(ref oHorIntCoords, -2, -2);
                    if (nHPtCount > 0)
                    {
                        for (nCounter2 = 0; nCounter2 <= nPtCount - 1; nCounter2 = nCounter2 + 2)
                        {
                            // A vertex qualifies when its Y matches this row and its X is neither
                            // the first nor the last crossing, mirroring the vertical test.
                            if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[nCounter2 + 1], nMinY + k * nOffsetY) && EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[nCounter2], oHorIntCoords[0]) & EO_General.IsNotEqual(((double[])oContourPl.Coordinates)[nCounter2], oHorIntCoords[nHPtCount - 1]))
                            {
                                nCoincideIndex = -1;
                                for (l = 0; l <= nHPtCount - 1; l = l + 1)
                                {
                                    if (EO_General.IsEqual(((double[])oContourPl.Coordinates)[nCounter2], oHorIntCoords[l]))
                                    {
                                        nCoincideIndex = l;
                                        break;
                                    }
                                }

                                if (nCoincideIndex >= 0)
                                {
                                    oHorIntCoords = (double[])Utils.CopyArray(oHorIntCoords, new double[nHPtCount + 1]);
                                    for (l = nHPtCount; l >= nCoincideIndex + 1; l = l - 1)
                                    {
                                        oHorIntCoords[l] = oHorIntCoords[l - 1];
                                    }

                                    nHPtCount = nHPtCount + 1;
                                }
                            }
                        }

                        oHLPline.Delete();
                        // The same parity rule as for vertical lines: an even crossing count draws
                        // alternate spans and an odd count draws every gap.
                        nStep = nHPtCount % 2 != 0 ? 1 : 2;
                        nCounter = 0;
                        while (nCounter <= nHPtCount - 2)
                        {
                            nLineCoord[0] = oHorIntCoords[nCounter];
                            nLineCoord[2] = oHorIntCoords[nCounter + 1];
                            oHLPline = EO_General.AddGridLine(nLineCoord, oContourPl.Elevation, sLayerName, sGroupName);
                            nCounter = nCounter + nStep;
                        }

                        oPglines.Add(oHorIntCoords);
                    }
                }
                else
                {
                    oHLPline.Delete();
                    oPglines.Add(DBNull.Value);
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            // Each grid line adds exactly one item, either crossings or DBNull. Any other count
            // means the passes went wrong, and the index-based lookups below would misread, so the
            // method stops after removing the temporary surface.
            if ((oPvlines.Count != i + 1) | (oPglines.Count != j + 1))
            {
                C13NApplication.AeccXDocument.Surfaces.Remove(sXDataName);
                return false;
            }
            // get elevation in each Point
            var nPoints = new double[i + 1, j + 1, 4];
            // These hold per-cell totals indexed [column, row]. The row and column statistics sum
            // them later.
            var nFillVolumes = new double[i, j];
            var nCutVolumes = new double[i, j];
            double nStartCoord, nEndCoord, nYMinInCell, nYMaxInCell;
            double nX, nY, nXNext, nYNext;
            // The base surface supplies what the labels call the grid elevation and the comparison
            // surface the design elevation. Label heights are design minus grid.
            AeccSurface oGridSurface = C13NApplication.AeccXDocument.Surfaces[sBaseSurfName];
            AeccSurface oDesignSurface = C13NApplication.AeccXDocument.Surfaces[sCompareSurfName];
            bool bIsEqual;
            bool bIsInBoundary;
            double nDesElevAtPt;
            double nGridElevAtPt;
            string strPtSymbol;
            int nLabelSymbolIndex;
            double nOffsetPt;
            string[] arPtSymbol;
            // Each entry is a string triple {symbol, grid elevation, design elevation}, added in
            // label order. The symbol table at the end lists them.
            var sPtSymbolCol = new Collection();
            nGridElevAtPt = 0.0;
            nDesElevAtPt = 0.0;
            nLabelSymbolIndex = 1;
            // This is the nudge, in drawing units, for retrying a sample that fell just outside
            // either surface. It moves the point toward the inside of its span.
            nOffsetPt = 0.08;
            CurProgressBar.Maximum = i + j + 2;
            CurProgressBar.Value = 0;
            double[] oVerCoords;
            int nVUBound;
            int nIndex;
            double nPtY;
            int jFloor;
            // This samples both surfaces along each vertical line at the span ends and at every
            // grid node inside a span, and records and labels each hit.
            for (k = 0; k <= i; k = k + 1)
            {
                nVUBound = 0;
                // With letter symbols the sequence restarts on each line, because the line index
                // is prefixed. With numeric symbols the counter runs on across lines.
                if (nLabelSymbolFlag == 1) nLabelSymbolIndex = 1;

                nX = nMinX + k * nOffsetX;
                // The cast gives null for a DBNull placeholder, leaving nVUBound at 0, so the
                // while loop below does not run for that line.
                oVerCoords = oPvlines[k + 1] as double[];
                if (oVerCoords != null)
                {
                    nVUBound = Information.UBound(oVerCoords, 1);
                }

                // This tests UBound rather than the count: an odd UBound means an even count, so
                // the step is 2, the same pairing rule used when drawing the spans.
                nStep = nVUBound % 2 != 1 ? 1 : 2;
                nCounter = 0;
                while (nCounter <= nVUBound - 1)
                {
                    nStartCoord = oVerCoords[nCounter];
                    nEndCoord = oVerCoords[nCounter + 1];
                    // This is the first grid row strictly above the span start. Example: nMinY =
                    // 0, spacing 5, start 3 gives Int(1.6) = 1, so row 5. A start of exactly 5
                    // gives Int(2) = 2, so row 10, because the start point is sampled separately.
                    nYMinInCell = nMinY + Conversion.Int((nStartCoord - nMinY) / nOffsetY + 1) * nOffsetY;
                    // This is the last grid row strictly below the span end. Example: nMaxY = 20,
                    // spacing 5, end 17 gives 20 − Int(1.6) × 5 = 15.
                    nYMaxInCell = nMaxY - Conversion.Int((nMaxY - nEndCoord) / nOffsetY + 1) * nOffsetY;
                    // This is the number of interior rows. Continuing the example, Int((15 − 5) /
                    // 5) + 1 = 3 rows, at 5, 10 and 15, sampled for n = 1 to 3.
                    nIndex = (int)Conversion.Int((nYMaxInCell - nYMinInCell) / nOffsetY) + 1;
                    // n = −1 samples the span start, n = 0 the span end, and n ≥ 1 the interior
                    // rows from nYMinInCell upward.
                    for (n = -1; n <= nIndex; n = n + 1)
                    {
                        if (n == -1)
                            nPtY = oVerCoords[nCounter];
                        else if (n == 0)
                            nPtY = oVerCoords[nCounter + 1];
                        else
                            nPtY = nYMinInCell + (n - 1) * nOffsetY;

                        // With a step of 1 consecutive spans share endpoints, so a span's start is
                        // sampled only for the first span. Otherwise it would repeat the previous
                        // span's end.
                        if (nStep == 2 | (nStep == 1 & (nCounter == 0 | nCounter > 0 & n >= 0)))
                        {
                            bIsInBoundary = GetElevationAtXY(ref oGridSurface, ref oDesignSurface, nX, nPtY, ref nGridElevAtPt, ref nDesElevAtPt);
                            if (bIsInBoundary == false)
                            {
                                // If the first sample fails, it retries 0.08 inward: upward for a
                                // span start and downward for an end or interior row. Points on
                                // the contour edge can fall just off the surfaces.
                                bIsInBoundary = GetElevationAtXY(ref oGridSurface, ref oDesignSurface, nX, nPtY + ((n != -1) ? -nOffsetPt : nOffsetPt), ref nGridElevAtPt, ref nDesElevAtPt);
                            }

                            if (bIsInBoundary)
                            {
                                // jFloor is the grid row at or below the point. Example: y = 7
                                // with spacing 5 gives row 1, the same slot as the node at y = 5,
                                // so the last sample written to a slot wins. Slot 3 records
                                // whether that sample was the node itself.
                                jFloor = (int)Conversion.Int((nPtY - nMinY) / nOffsetY);
                                bIsEqual = EO_General.IsEqual(nPtY, nMinY + nOffsetY * jFloor);
                                nPoints[k, jFloor, 0] = 1;
                                nPoints[k, jFloor, 1] = nGridElevAtPt;
                                nPoints[k, jFloor, 2] = nDesElevAtPt;
                                nPoints[k, jFloor, 3] = bIsEqual ? 1 : 0;
                                // Flag 0 labels every sample with full elevations. Flags 1 and 2
                                // give full labels only to exact grid nodes. Flag 1 also marks
                                // off-node crossings with a short symbol listed in the table, and
                                // flag 2 leaves them unlabelled.
                                if (nLabelPointUIFlag == 0 | ((nLabelPointUIFlag == 1 | nLabelPointUIFlag == 2) & bIsEqual))
                                {
                                    LabelPoint(nX, nPtY, nGridElevAtPt, nDesElevAtPt, ref oSetting, sGroupName);
                                }
                                else if (nLabelPointUIFlag == 1 & bIsEqual == false)
                                {
                                    // This pass passes true for bIsHoriz, so its symbols use
                                    // upper-case letters, prefixed with the vertical line index k.
                                    strPtSymbol = GetSymbolNumber(k, nLabelSymbolIndex, nLabelSymbolFlag, true, false);
                                    arPtSymbol = new string[3] { strPtSymbol, nGridElevAtPt.ToString(), nDesElevAtPt.ToString() };
                                    sPtSymbolCol.Add(arPtSymbol);
                                    nLabelSymbolIndex = nLabelSymbolIndex + 1;
                                    LabelPtSymbol(nX, nPtY, strPtSymbol, ref oSetting, sGroupName);
                                }
                            }
                        }
                    }
                    nCounter = nCounter + nStep;
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            // Along horizontal lines only span endpoints are sampled. The interior grid nodes were
            // already covered by the vertical pass.
            double[] oHorCoords;
            int nHUBound;
            int iFloor;
            double nPtX = 0.0;
            for (k = 0; k <= j; k = k + 1)
            {
                nHUBound = 0;
                if (nLabelSymbolFlag == 1) nLabelSymbolIndex = 1;
                nY = nMinY + k * nOffsetY;
                // As in the vertical pass, a DBNull item gives null here, so nHUBound stays 0 and
                // the line is skipped.
                oHorCoords = oPglines[k + 1] as double[];
                if (oHorCoords != null)
                {
                    nHUBound = Information.UBound(oHorCoords, 1);
                }

                nStep = nHUBound % 2 != 1 ? 1 : 2;
                nCounter = 0;
                while (nCounter <= nHUBound - 1)
                {
                    nStartCoord = oHorCoords[nCounter];
                    nEndCoord = oHorCoords[nCounter + 1];
                    for (n = 1; n <= 2; n = n + 1)
                    {
                        if (n == 1)
                        {
                            nPtX = nStartCoord;
                        }
                        else if (n == 2)
                        {
                            nPtX = nEndCoord;
                        }

                        // iFloor is the grid column at or left of the crossing. bIsEqual is true
                        // only when the crossing sits exactly on that column.
                        iFloor = (int)Conversion.Int((nPtX - nMinX) / nOffsetX);
                        bIsEqual = EO_General.IsEqual(nPtX, nMinX + nOffsetX * iFloor);

                        // This skips an exact node already stored by the vertical pass, so it is
                        // not resampled or labelled twice, and it applies the same shared-endpoint
                        // rule as before. Any other point writes its slot, even over a
                        // node-flagged one.
                        if ((EO_General.IsNotEqual(nPoints[iFloor, k, 3], 1) | EO_General.IsEqual(nPoints[iFloor, k, 3], 1) & bIsEqual == false) && (nStep == 2 | nStep == 1 & (nCounter == 0 | nCounter > 0 & n > 1)))
                        {
                            bIsInBoundary = GetElevationAtXY(ref oGridSurface, ref oDesignSurface, nPtX, nY, ref nGridElevAtPt, ref nDesElevAtPt);
                            if (bIsInBoundary == false)
                                bIsInBoundary = GetElevationAtXY(ref oGridSurface, ref oDesignSurface, nPtX + ((n != 1) ? -nOffsetPt : nOffsetPt), nY, ref nGridElevAtPt, ref nDesElevAtPt);
                            if (bIsInBoundary)
                            {
                                nPoints[iFloor, k, 0] = 1;
                                nPoints[iFloor, k, 1] = nGridElevAtPt;
                                nPoints[iFloor, k, 2] = nDesElevAtPt;
                                nPoints[iFloor, k, 3] = bIsEqual ? 1 : 0;
                                if (nLabelPointUIFlag == 0 | ((nLabelPointUIFlag == 1 | nLabelPointUIFlag == 2) & bIsEqual))
                                {
                                    LabelPoint(nPtX, nY, nGridElevAtPt, nDesElevAtPt, ref oSetting, sGroupName);
                                }
                                else if (nLabelPointUIFlag == 1 & bIsEqual == false)
                                {
                                    // This pass passes false for bIsHoriz, so its symbols use
                                    // lower-case letters, which keeps them apart from those of the
                                    // vertical pass.
                                    strPtSymbol = GetSymbolNumber(k, nLabelSymbolIndex, nLabelSymbolFlag, false, false);
                                    arPtSymbol = new string[3] { strPtSymbol, nGridElevAtPt.ToString(), nDesElevAtPt.ToString() };
                                    sPtSymbolCol.Add(arPtSymbol);
                                    nLabelSymbolIndex = nLabelSymbolIndex + 1;
                                    LabelPtSymbol(nPtX, nY, strPtSymbol, ref oSetting, sGroupName);
                                }
                            }
                        }
                    }

                    nCounter = nCounter + nStep;
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            // The symbol counter restarts for contour vertices, whose symbols are prefixed with C
            // instead of a line index.
            nLabelSymbolIndex = 1;
            double nVertexX, nVertexY;
            int nHIndex, nVIndex;
            for (k = 0; k <= nPtCount - 1; k = k + 2)
            {
                nVertexX = ((double[])oContourPl.Coordinates)[k];
                nVertexY = ((double[])oContourPl.Coordinates)[k + 1];
                nHIndex = (int)Conversion.Int((nVertexX - nMinX) / nOffsetX);
                nVIndex = (int)Conversion.Int((nVertexY - nMinY) / nOffsetY);
                // Only vertices lying on neither a grid column nor a grid row are labelled here. A
                // vertex on a grid line is already a crossing and was handled by the passes above.
                if (EO_General.IsNotEqual(nVertexX, nMinX + nHIndex * nOffsetX) & EO_General.IsNotEqual(nVertexY, nMinY + nVIndex * nOffsetY))
                {
                    bIsInBoundary = GetElevationAtXY(ref oGridSurface, ref oDesignSurface, nVertexX, nVertexY, ref nGridElevAtPt, ref nDesElevAtPt);
                    if (bIsInBoundary)
                    {
                        if (nLabelPointUIFlag == 0)
                        {
                            LabelPoint(nVertexX, nVertexY, nGridElevAtPt, nDesElevAtPt, ref oSetting, sGroupName);
                        }
                        else if (nLabelPointUIFlag == 1)
                        {
                            // k is passed, but with bIsContourPt true the symbol is prefixed with
                            // C, so the index is not shown.
                            strPtSymbol = GetSymbolNumber(k, nLabelSymbolIndex, nLabelSymbolFlag, false, true);
                            arPtSymbol = new string[3] { strPtSymbol, nGridElevAtPt.ToString(), nDesElevAtPt.ToString() };
                            sPtSymbolCol.Add(arPtSymbol);
                            nLabelSymbolIndex = nLabelSymbolIndex + 1;
                            LabelPtSymbol(nVertexX, nVertexY, strPtSymbol, ref oSetting, sGroupName);
                        }
                    }
                }
            }
            // generate prism polysurf at each grid
            var arrPglineStack = new Collection();
            EO_Line oContourSegLn;
            // This builds one segment per consecutive vertex pair. Example: 4 vertices give
            // nPtCount 7, so k = 0, 2, 4 gives three segments.
            for (k = 0; k <= nPtCount - 3; k = k + 2)
            {
                oContourSegLn = new EO_Line();
                oContourSegLn.SetValue(((double[])oContourPl.Coordinates)[k], ((double[])oContourPl.Coordinates)[k + 1], ((double[])oContourPl.Coordinates)[k + 2], ((double[])oContourPl.Coordinates)[k + 3]);
                // GetBulge takes a vertex index, so k / 2 is the segment's start vertex.
                oContourSegLn.Bulge = oContourPl.GetBulge(k / 2);
                arrPglineStack.Add(oContourSegLn);
            }

            EO_Line oLastPglSegLn = new EO_Line();
            // A closed polyline needs its implicit last segment, from the final vertex back to the
            // first, added explicitly, with the bulge of the final vertex.
            if (oContourPl.Closed)
            {
                oLastPglSegLn.SetValue(((double[])oContourPl.Coordinates)[nPtCount - 1], ((double[])oContourPl.Coordinates)[nPtCount], ((double[])oContourPl.Coordinates)[0], ((double[])oContourPl.Coordinates)[1]);
                oLastPglSegLn.Bulge = oContourPl.GetBulge((nPtCount - 1) / 2);
                arrPglineStack.Add(oLastPglSegLn);
            }

            CurProgressBar.Maximum = i * j;
            CurProgressBar.Value = 0;
            // The clip polylines made for each prism stay in the drawing until every cell is done,
            // and are then deleted together.
            var oPlines = new Collection();
            int nPlineCount;
            double[] oLeftCoords, oRightCoords, oTopCoords, oBottomCoords;
            int nLeftCount, nRightCount, nTopCount, nBottomCount;
            short nLeftIntNum, nRightIntNum, nTopIntNum, nBottomIntNum;
            bool bStartIn, bEndIn, bSegStartIn, bSegEndIn;
            Collection oCellLines;
            int nCellLineCount;
            bool bIsPlineInCell;
            EO_Line oLeftLine, oRightLine, oTopLine, oBottomLine;
            EO_Line oSegLine, oEdgeLine;
            int nSegCount;
            EO_Point oPt1, oPt2;
            EO_Line oContourSeg;
            EO_Arc oIntArc = null;
            EO_Line oCellLine;
            Collection oIntPts;
            bool bStartInCell, bEndInCell, bIsArc;
            int nIntPtCount;
            bool bIsEdgeUsed;
            // These three points are passed by ref to the intersection helpers. They are set to
            // null after each use, so the next call does not receive a point already stored in a
            // collection.
            EO_Point oIntPt = new EO_Point();
            EO_Point oArcPt1 = new EO_Point();
            EO_Point oArcPt2 = new EO_Point();
            EO_Line oLine1, oLine2;
            Collection oPrisptlines;
            int nPrismCount;
            double[] oPrisLinePts = null;
            int nPrisPtCount;
            EO_Line oCurLine, oNextLine;
            short nRelation;
            double nFillVolumeTotal, nCutVolumeTotal;
            double[] oPrismPts;
            double nFillVolume = 0.0;
            double nCutVolume = 0.0;
            bool bIsSpecialGrid;
            double[] arBoundingBox = new double[4];
            AcadLWPolyline oPtPline = null;
            // Indices 1 to 4 hold the corner height differences (design minus grid) passed to the
            // EO_Arithmetic formulas.
            double[] nArithmetic = new double[5];
            int nLoopEnd;
            // For each cell, the code collects the boundary pieces of its inside region: parts of
            // the four cell edges that lie in a contour span, and parts of contour segments inside
            // the cell. It then chains them into closed outlines and gets a volume for each
            // outline.
            for (k = 0; k <= i - 1; k = k + 1)
            {
                nLeftCount = 0;
                nRightCount = 0;
                nX = nMinX + k * nOffsetX;
                nXNext = nX + nOffsetX;
                // The left and right edges of column k are vertical lines k and k + 1, which are
                // collection items k + 1 and k + 2.
                oLeftCoords = oPvlines[k + 1] as double[];
                oRightCoords = oPvlines[k + 2] as double[];
                if (oLeftCoords != null)
                    nLeftCount = Information.UBound(oLeftCoords, 1);
                if (oRightCoords != null)
                    nRightCount = Information.UBound(oRightCoords, 1);
                for (n = 0; n <= j - 1; n = n + 1)
                {
                    nTopCount = 0;
                    nBottomCount = 0;
                    // For each edge, −1 means no part lies inside the contour, 0 means part of it
                    // does, and 1 means the whole edge does.
                    nLeftIntNum = -1;
                    nRightIntNum = -1;
                    nTopIntNum = -1;
                    nBottomIntNum = -1;
                    bIsPlineInCell = false;
                    nY = nMinY + n * nOffsetY;
                    nYNext = nY + nOffsetY;
                    // The bottom and top edges of row n are horizontal lines n and n + 1, which
                    // are items n + 1 and n + 2.
                    oTopCoords = oPglines[n + 2] as double[];
                    oBottomCoords = oPglines[n + 1] as double[];
                    if (oTopCoords != null)
                        nTopCount = Information.UBound(oTopCoords, 1);
                    if (oBottomCoords != null)
                        nBottomCount = Information.UBound(oBottomCoords, 1);
                    oCellLines = new Collection();
                    oPrisptlines = new Collection();
                    // Left-edge pieces run from top to bottom. The bottom, right and top pieces
                    // run left to right, bottom to top and right to left, so the pieces go
                    // counter-clockwise around the cell.
                    if (nLeftCount > 0)
                    {
                        nStep = nLeftCount % 2 != 1 ? 1 : 2;
                        nCounter2 = 0;
                        while (nCounter2 <= nLeftCount - 1)
                        {
                            nStartCoord = oLeftCoords[nCounter2];
                            nEndCoord = oLeftCoords[nCounter2 + 1];
                            // bStartIn asks whether the cell's lower corner lies in this span and
                            // bEndIn the upper corner. Both in means the whole edge is inside, so
                            // the scan stops there.
                            bStartIn = EO_General.IsBetween(nY, nStartCoord, nEndCoord);
                            bEndIn = EO_General.IsBetween(nYNext, nStartCoord, nEndCoord);
                            oLeftLine = new EO_Line();
                            if (bStartIn & bEndIn)
                            {
                                nLeftIntNum = 1;
                                oLeftLine.SetValue(nX, nYNext, nX, nY);
                                oCellLines.Add(oLeftLine);
                                break;
                            }
                            // Only the lower corner is covered, so the piece runs from the span
                            // end down to the corner. Only the upper corner covered gives the
                            // piece from the corner down to the span start.
                            if (bStartIn)
                            {
                                nLeftIntNum = 0;
                                oLeftLine.SetValue(nX, nEndCoord, nX, nY);
                                oCellLines.Add(oLeftLine);
                            }
                            else if (bEndIn)
                            {
                                nLeftIntNum = 0;
                                oLeftLine.SetValue(nX, nYNext, nX, nStartCoord);
                                oCellLines.Add(oLeftLine);
                            }
                            else
                            {
                                // Neither corner lies in the span, so the code checks whether the
                                // span lies within the edge, including a span that ends exactly on
                                // a corner.
                                bSegStartIn = EO_General.IsBetween(nStartCoord, nY, nYNext);
                                bSegEndIn = EO_General.IsBetween(nEndCoord, nY, nYNext);
                                if (bSegStartIn & bSegEndIn | bSegStartIn & EO_General.IsEqual(nEndCoord, nYNext) | bSegEndIn & EO_General.IsEqual(nStartCoord, nY))
                                {
                                    nLeftIntNum = 0;
                                    oLeftLine.SetValue(nX, nEndCoord, nX, nStartCoord);
                                    oCellLines.Add(oLeftLine);
                                }
                            }
                            nCounter2 = nCounter2 + nStep;
                        }
                    }
                    if (nRightCount > 0)
                    {
                        // The same span tests are applied to the right edge, with pieces oriented
                        // bottom to top.
                        nStep = nRightCount % 2 != 1 ? 1 : 2;
                        nCounter2 = 0;
                        while (nCounter2 <= nRightCount - 1)
                        {
                            nStartCoord = oRightCoords[nCounter2];
                            nEndCoord = oRightCoords[nCounter2 + 1];
                            bStartIn = EO_General.IsBetween(nY, nStartCoord, nEndCoord);
                            bEndIn = EO_General.IsBetween(nYNext, nStartCoord, nEndCoord);
                            oRightLine = new EO_Line();
                            if (bStartIn & bEndIn)
                            {
                                nRightIntNum = 1;
                                oRightLine.SetValue(nXNext, nY, nXNext, nYNext);
                                oCellLines.Add(oRightLine);
                                break;
                            }
                            if (bStartIn)
                            {
                                nRightIntNum = 0;
                                oRightLine.SetValue(nXNext, nY, nXNext, nEndCoord);
                                oCellLines.Add(oRightLine);
                            }
                            else if (bEndIn)
                            {
                                nRightIntNum = 0;
                                oRightLine.SetValue(nXNext, nStartCoord, nXNext, nYNext);
                                oCellLines.Add(oRightLine);
                            }
                            else
                            {
                                bSegStartIn = EO_General.IsBetween(nStartCoord, nY, nYNext);
                                bSegEndIn = EO_General.IsBetween(nEndCoord, nY, nYNext);
                                if (bSegStartIn & bSegEndIn | bSegStartIn & EO_General.IsEqual(nEndCoord, nYNext) | bSegEndIn & EO_General.IsEqual(nStartCoord, nY))
                                {
                                    nRightIntNum = 0;
                                    oRightLine.SetValue(nXNext, nStartCoord, nXNext, nEndCoord);
                                    oCellLines.Add(oRightLine);
                                }
                            }
                            nCounter2 = nCounter2 + nStep;
                        }
                    }
                    if (nTopCount > 0)
                    {
                        // The top edge is tested against the upper horizontal line's spans in X,
                        // with pieces running right to left.
                        nStep = nTopCount % 2 != 1 ? 1 : 2;
                        nCounter2 = 0;
                        while (nCounter2 <= nTopCount - 1)
                        {
                            nStartCoord = oTopCoords[nCounter2];
                            nEndCoord = oTopCoords[nCounter2 + 1];
                            bStartIn = EO_General.IsBetween(nX, nStartCoord, nEndCoord);
                            bEndIn = EO_General.IsBetween(nXNext, nStartCoord, nEndCoord);
                            oTopLine = new EO_Line();
                            if (bStartIn & bEndIn)
                            {
                                nTopIntNum = 1;
                                oTopLine.SetValue(nXNext, nYNext, nX, nYNext);
                                oCellLines.Add(oTopLine);
                                break;
                            }
                            if (bStartIn)
                            {
                                nTopIntNum = 0;
                                oTopLine.SetValue(nEndCoord, nYNext, nX, nYNext);
                                oCellLines.Add(oTopLine);
                            }
                            else if (bEndIn)
                            {
                                nTopIntNum = 0;
                                oTopLine.SetValue(nXNext, nYNext, nStartCoord, nYNext);
                                oCellLines.Add(oTopLine);
                            }
                            else
                            {
                                bSegStartIn = EO_General.IsBetween(nStartCoord, nX, nXNext);
                                bSegEndIn = EO_General.IsBetween(nEndCoord, nX, nXNext);
                                if (bSegStartIn & bSegEndIn | bSegStartIn & EO_General.IsEqual(nEndCoord, nXNext) | bSegEndIn & EO_General.IsEqual(nStartCoord, nX))
                                {
                                    nTopIntNum = 0;
                                    oTopLine.SetValue(nEndCoord, nYNext, nStartCoord, nYNext);
                                    oCellLines.Add(oTopLine);
                                }
                            }
                            nCounter2 = nCounter2 + nStep;
                        }
                    }
                    if (nBottomCount > 0)
                    {
                        // The bottom edge uses the lower horizontal line's spans, with pieces
                        // running left to right.
                        nStep = nBottomCount % 2 != 1 ? 1 : 2;
                        nCounter2 = 0;
                        while (nCounter2 <= nBottomCount - 1)
                        {
                            nStartCoord = oBottomCoords[nCounter2];
                            nEndCoord = oBottomCoords[nCounter2 + 1];
                            bStartIn = EO_General.IsBetween(nX, nStartCoord, nEndCoord);
                            bEndIn = EO_General.IsBetween(nXNext, nStartCoord, nEndCoord);
                            oBottomLine = new EO_Line();
                            if (bStartIn & bEndIn)
                            {
                                nBottomIntNum = 1;
                                oBottomLine.SetValue(nX, nY, nXNext, nY);
                                oCellLines.Add(oBottomLine);
                                break;
                            }
                            if (bStartIn)
                            {
                                nBottomIntNum = 0;
                                oBottomLine.SetValue(nX, nY, nEndCoord, nY);
                                oCellLines.Add(oBottomLine);
                            }
                            else if (bEndIn)
                            {
                                nBottomIntNum = 0;
                                oBottomLine.SetValue(nStartCoord, nY, nXNext, nY);
                                oCellLines.Add(oBottomLine);
                            }
                            else
                            {
                                bSegStartIn = EO_General.IsBetween(nStartCoord, nX, nXNext);
                                bSegEndIn = EO_General.IsBetween(nEndCoord, nX, nXNext);
                                if (bSegStartIn & bSegEndIn | bSegStartIn & EO_General.IsEqual(nEndCoord, nXNext) | bSegEndIn & EO_General.IsEqual(nStartCoord, nX))
                                {
                                    nBottomIntNum = 0;
                                    oBottomLine.SetValue(nStartCoord, nY, nEndCoord, nY);
                                    oCellLines.Add(oBottomLine);
                                }
                            }
                            nCounter2 = nCounter2 + nStep;
                        }
                    }
                    // A partly covered edge means the contour passes through the cell, so the
                    // contour segments must be clipped to it. Cells with only whole or no edges
                    // skip this step.
                    if (nLeftIntNum == 0 | nRightIntNum == 0 | nTopIntNum == 0 | nBottomIntNum == 0)
                    {
                        nSegCount = arrPglineStack.Count;
                        oSegLine = new EO_Line();
                        oEdgeLine = new EO_Line();
                        for (nCounter2 = 1; nCounter2 <= nSegCount; nCounter2 = nCounter2 + 1)
                        {
                            oIntPts = new Collection();
                            oCellLine = new EO_Line();
                            oContourSeg = (EO_Line)arrPglineStack[nCounter2];
                            // A non-zero bulge marks an arc segment. Arcs are not clipped: any arc
                            // inside or crossing the cell makes the whole cell rectangle the prism
                            // outline.
                            bIsArc = EO_General.IsNotEqual(oContourSeg.Bulge, 0.0);
                            // arc line process
                            if (bIsArc)
                            {
                                oIntArc = new EO_Arc();
                                oIntArc.FromLWPolyline(oContourSeg.StartPt.x, oContourSeg.StartPt.y, oContourSeg.EndPt.x, oContourSeg.EndPt.y, oContourSeg.Bulge);
                            }
                            // The last argument false is passed to both tests. The ends' positions
                            // decide whether a segment is kept whole, cut at one crossing, or cut
                            // at two.
                            bStartInCell = EO_Geometry.IsPointInRegion(nX, nY, nXNext, nYNext, oContourSeg.StartPt.x, oContourSeg.StartPt.y, false);
                            bEndInCell = EO_Geometry.IsPointInRegion(nX, nY, nXNext, nYNext, oContourSeg.EndPt.x, oContourSeg.EndPt.y, false);
                            // A straight segment with both ends inside the cell becomes a boundary
                            // piece unchanged.
                            if (bStartInCell & bEndInCell)
                            {
                                if (bIsArc)
                                {
                                    bIsPlineInCell = true;
                                }
                                else
                                {
                                    oCellLine.SetValue(oContourSeg.StartPt.x, oContourSeg.StartPt.y, oContourSeg.EndPt.x, oContourSeg.EndPt.y);
                                    oCellLines.Add(oCellLine);
                                }
                            }
                            else
                            {
                                oSegLine.SetValue(oContourSeg.StartPt.x, oContourSeg.StartPt.y, oContourSeg.EndPt.x, oContourSeg.EndPt.y);
                                // This tries the partly covered edges in the order left, bottom,
                                // right, top. Whole edges are skipped, because a segment crossing
                                // them would mean the edge is not wholly inside.
                                for (l = 0; l <= 3; l = l + 1)
                                {
                                    bIsEdgeUsed = false;
                                    if (l == 0 & nLeftIntNum == 0)
                                    {
                                        bIsEdgeUsed = true;
                                        oEdgeLine.SetValue(nX, nYNext, nX, nY);
                                    }
                                    else if (l == 1 & nBottomIntNum == 0)
                                    {
                                        bIsEdgeUsed = true;
                                        oEdgeLine.SetValue(nX, nY, nXNext, nY);
                                    }
                                    else if (l == 2 & nRightIntNum == 0)
                                    {
                                        bIsEdgeUsed = true;
                                        oEdgeLine.SetValue(nXNext, nY, nXNext, nYNext);
                                    }
                                    else if (l == 3 & nTopIntNum == 0)
                                    {
                                        bIsEdgeUsed = true;
                                        oEdgeLine.SetValue(nXNext, nYNext, nX, nYNext);
                                    }
                                    if (bIsEdgeUsed)
                                    {
                                        if (!bIsArc)
                                        {
                                            // A hit is stored, and the variable is then cleared so
                                            // the stored point is not handed back to the next
                                            // intersection call.
                                            if (oSegLine.IntersetWithLine(oEdgeLine, 0, ref oIntPt))
                                            {
                                                oIntPts.Add(oIntPt);
                                            }
                                            oIntPt = null;
                                        }
                                        else
                                        {
                                            if (oEdgeLine.IntersetWithArc(oIntArc, 0, ref oArcPt1, ref oArcPt2) > 0)
                                            {
                                                bIsPlineInCell = true;
                                            }
                                            oArcPt1 = null;
                                            oArcPt2 = null;
                                        }
                                    }
                                    // only intersect two times
                                    if (oIntPts.Count == 2 & !bIsArc)
                                    {
                                        break;
                                    }
                                }

                                nIntPtCount = oIntPts.Count;
                                if (nIntPtCount > 0)
                                {
                                    // only one point interact with grid
                                    if (nIntPtCount == 1)
                                    {
                                        oPt1 = (EO_Point)oIntPts[1];
                                        if (bStartInCell)
                                        {
                                            oCellLine.SetValue(oPt1.x, oPt1.y, oContourSeg.StartPt.x, oContourSeg.StartPt.y);
                                            oCellLines.Add(oCellLine);
                                        }
                                        else if (bEndInCell)
                                        {
                                            oCellLine.SetValue(oPt1.x, oPt1.y, oContourSeg.EndPt.x, oContourSeg.EndPt.y);
                                            oCellLines.Add(oCellLine);
                                        }
                                    }
                                    else if (nIntPtCount == 2) // two point intersect with grid
                                    {
                                        oPt1 = (EO_Point)oIntPts[1];
                                        oPt2 = (EO_Point)oIntPts[2];
                                        oCellLine.StartPt = oPt1;
                                        oCellLine.EndPt = oPt2;
                                        oCellLines.Add(oCellLine);
                                    }
                                }
                            }
                            oIntArc = null;
                        }
                    }
                    // Where the contour runs along a grid line, an edge piece and a contour piece
                    // can coincide. Duplicates are removed so chaining does not take the same
                    // boundary twice.
                    nCellLineCount = oCellLines.Count;
                    if (nCellLineCount > 0)
                    {
                        nLoopEnd = nCellLineCount;
                        // The loop bounds are re-read on each pass and guarded by the count,
                        // because removals shrink the collection. l is stepped back after a
                        // removal so the item that slid into its place is also checked.
                        for (nCounter2 = 1; nCounter2 <= nLoopEnd; nCounter2 = nCounter2 + 1)
                        {
                            if (nCounter2 <= nCellLineCount)
                            {
                                oLine1 = (EO_Line)oCellLines[nCounter2];
                                nLoopEnd = nCellLineCount;
                                for (l = nCounter2 + 1; l <= nLoopEnd; l = l + 1)
                                {
                                    if (l <= nCellLineCount)
                                    {
                                        oLine2 = (EO_Line)oCellLines[l];
                                        if (oLine1.IsEqualLine(oLine2))
                                        {
                                            oCellLines.Remove(l);
                                            nCellLineCount = nCellLineCount - 1;
                                            l = l - 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (nCellLineCount > 0)
                    {
                        nPrisPtCount = 0;
                        // A cell wholly inside the contour, or one touched by an arc, gets its
                        // full rectangle as the single prism outline, from the lower-left corner
                        // counter-clockwise.
                        if (nLeftIntNum == 1 & nRightIntNum == 1 & nTopIntNum == 1 & nBottomIntNum == 1 | bIsPlineInCell)
                        {
                            EO_General.AddPoint(ref oPrisLinePts, ref nPrisPtCount, nX, nY);
                            EO_General.AddPoint(ref oPrisLinePts, ref nPrisPtCount, nXNext, nY);
                            EO_General.AddPoint(ref oPrisLinePts, ref nPrisPtCount, nXNext, nYNext);
                            EO_General.AddPoint(ref oPrisLinePts, ref nPrisPtCount, nX, nYNext);
                            oPrisptlines.Add(oPrisLinePts);
                        }
                        else
                        {
                            // Otherwise the pieces are chained into closed outlines. Each round
                            // takes the first remaining piece and keeps appending any piece that
                            // connects to the current one, until none connects.
                            nRelation = 0;
                            nLoopEnd = nCellLineCount;
                            for (nCounter2 = 1; nCounter2 <= nLoopEnd; nCounter2 = nCounter2 + 1)
                            {
                                nPrisPtCount = 0;
                                oCurLine = (EO_Line)oCellLines[1];
                                oCellLines.Remove(1);
                                EO_General.AddPoint(ref oPrisLinePts, ref nPrisPtCount, oCurLine.StartPt.x, oCurLine.StartPt.y);
                                nCellLineCount = nCellLineCount - 1;
                                nLoopEnd = nCellLineCount;
                                for (l = 1; l <= nLoopEnd; l = l + 1)
                                {
                                    oNextLine = (EO_Line)oCellLines[l];
                                    // A non-negative result means oNextLine joins oCurLine. A
                                    // result of 1 makes the code reverse oNextLine first, so its
                                    // start point continues the outline.
                                    nRelation = oCurLine.NeighbourRelation(oNextLine);
                                    if (nRelation >= 0)
                                    {
                                        if (nRelation == 1)
                                            oNextLine.Reverse();
                                        oCellLines.Remove(l);
                                        EO_General.AddPoint(ref oPrisLinePts, ref nPrisPtCount, oNextLine.StartPt.x, oNextLine.StartPt.y);
                                        nCellLineCount = nCellLineCount - 1;
                                        oCurLine = oNextLine;
                                        // After appending a piece the scan starts again from the
                                        // first remaining item, because earlier items may now
                                        // connect to the new end.
                                        l = 0;
                                    }
                                    // The chain ends when no pieces remain or a full scan found no
                                    // connecting piece.
                                    if (nCellLineCount == 0 | l == nCellLineCount)
                                    {
                                        break;
                                    }
                                }
                                // An outline needs at least three vertices (UBound ≥ 5 in the flat
                                // X,Y array) to enclose an area. Shorter chains are dropped.
                                if (Information.UBound(oPrisLinePts, 1) >= 5)
                                {
                                    oPrisptlines.Add(oPrisLinePts);
                                }
                                if (nCellLineCount == 0)
                                {
                                    break;
                                }
                            }
                        }

                        nPrismCount = oPrisptlines.Count;
                        nFillVolumeTotal = 0;
                        nCutVolumeTotal = 0;
                        for (nCounter2 = 1; nCounter2 <= nPrismCount; nCounter2 = nCounter2 + 1)
                        {
                            bIsSpecialGrid = false;
                            oPrismPts = (double[])oPrisptlines[nCounter2];

                            // The corner formula is used only when accurate calculation is off and
                            // all four corners hold exact-node samples. Otherwise the volume
                            // surface is clipped.
                            if (!oSetting.AccurateCalculate)
                            {
                                bIsSpecialGrid = nPoints[k, n, 3] == 1 & nPoints[k, n + 1, 3] == 1 & nPoints[k + 1, n + 1, 3] == 1 & nPoints[k + 1, n, 3] == 1;
                            }

                            if (bIsSpecialGrid)
                            {
                                // The corner differences run counter-clockwise from the
                                // lower-left: (k, n), (k + 1, n), (k + 1, n + 1), (k, n + 1).
                                nArithmetic[1] = nPoints[k, n, 2] - nPoints[k, n, 1];
                                nArithmetic[2] = nPoints[k + 1, n, 2] - nPoints[k + 1, n, 1];
                                nArithmetic[3] = nPoints[k + 1, n + 1, 2] - nPoints[k + 1, n + 1, 1];
                                nArithmetic[4] = nPoints[k, n + 1, 2] - nPoints[k, n + 1, 1];
                                // Square cells use the three-prism formula for flags 1 to 3 and
                                // the four-prism formula for flag 0. Rectangular cells always use
                                // the four-prism formula.
                                if (EO_General.IsEqual(nOffsetX, nOffsetY))
                                {
                                    if (nNearArithmeticFlag >= 1 & nNearArithmeticFlag <= 3)
                                    {
                                        EO_Arithmetic.ThreePrismNearArithmetic(nOffsetX, nArithmetic, nNearArithmeticFlag, ref nFillVolume, ref nCutVolume);
                                    }
                                    else if (nNearArithmeticFlag == 0)
                                    {
                                        EO_Arithmetic.FourPrismNearArithmetic(nOffsetX, nOffsetY, nArithmetic, ref nFillVolume, ref nCutVolume);
                                    }
                                }
                                else
                                {
                                    EO_Arithmetic.FourPrismNearArithmetic(nOffsetX, nOffsetY, nArithmetic, ref nFillVolume, ref nCutVolume);
                                }

                                // LabelVolume reads its box as [minX, maxX, minY, maxY], unlike
                                // the min-corner/max-corner order used for LabelStat.
                                arBoundingBox[0] = nX;
                                arBoundingBox[1] = nXNext;
                                arBoundingBox[2] = nY;
                                arBoundingBox[3] = nYNext;
                                LabelVolume(arBoundingBox, nFillVolume, nCutVolume, ref oSetting, sGroupName);
                                nFillVolumeTotal = nFillVolumeTotal + nFillVolume;
                                nCutVolumeTotal = nCutVolumeTotal + nCutVolume;
                            }
                            else
                            {
                                // This clips the volume surface to the prism outline and reads
                                // fill and cut. Without the clip, the statistics would cover the
                                // whole surface.
                                if (GetVolumeEWPline2006(ref oTinVolSurf, ref oPrismPts, k, n, ref oSetting, sGroupName, ref oPtPline, ref nFillVolume, ref nCutVolume))
                                { // get total volume in each rectangle
                                    // Flag 0, or flag 1 with several prisms in the cell, labels at
                                    // each prism's own box. Flag 1 with one prism centres the
                                    // label on the whole cell.
                                    if (nLabelVolumeFlag == 0 | nLabelVolumeFlag == 1 & nPrismCount > 1)
                                    {
                                        EO_Geometry.GetBoundingBox(oPrismPts, ref arBoundingBox);
                                    }
                                    else if (nLabelVolumeFlag == 1)
                                    {
                                        arBoundingBox[0] = nX;
                                        arBoundingBox[1] = nXNext;
                                        arBoundingBox[2] = nY;
                                        arBoundingBox[3] = nYNext;
                                    }
                                    LabelVolume(arBoundingBox, nFillVolume, nCutVolume, ref oSetting, sGroupName);
                                    nFillVolumeTotal = nFillVolumeTotal + nFillVolume;
                                    nCutVolumeTotal = nCutVolumeTotal + nCutVolume;
                                }

                                // The clip polyline is kept so it can be deleted after all cells
                                // are done, whether or not the volume read worked.
                                if (oPtPline != null)
                                {
                                    oPlines.Add(oPtPline);
                                }
                            }
                        }

                        // The cell total sums all its prisms. Cells with no boundary pieces
                        // (outside the contour) get zero.
                        nFillVolumes[k, n] = nFillVolumeTotal;
                        nCutVolumes[k, n] = nCutVolumeTotal;
                    }
                    else
                    {
                        nFillVolumes[k, n] = 0.0;
                        nCutVolumes[k, n] = 0.0;
                    }

                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }

            // The per-prism clip polylines were only needed to define surface boundaries, so they
            // are deleted here.
            nPlineCount = oPlines.Count;
            for (k = 1; k <= nPlineCount; k = k + 1)
            {
                oPtPline = (AcadLWPolyline)oPlines[k];
                if (oPtPline != null)
                {
                    oPtPline.Delete();
                }
            }
            oPlines = null;

            if (oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace)
            {
                var arVerVolume = new double[i, 2];
                var arHorVolume = new double[j, 2];
                double[] oBoundingBox = new double[4];

                double nAccummulateFillVolume;
                double nAccummulateCutVolume;
                CurProgressBar.Maximum = i * j;
                CurProgressBar.Value = 0;
                // This sums each grid column over all its rows, giving the per-column totals shown
                // along the bottom table.
                for (k = 0; k <= i - 1; k = k + 1)
                {
                    nAccummulateFillVolume = 0;
                    nAccummulateCutVolume = 0;
                    for (n = 0; n <= j - 1; n = n + 1)
                    {
                        nAccummulateFillVolume = nAccummulateFillVolume + nFillVolumes[k, n];
                        nAccummulateCutVolume = nAccummulateCutVolume + nCutVolumes[k, n];
                        CurProgressBar.Value = CurProgressBar.Value + 1;
                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }

                    arVerVolume[k, 0] = nAccummulateFillVolume;
                    arVerVolume[k, 1] = nAccummulateCutVolume;
                }

                CurProgressBar.Maximum = i * j;
                CurProgressBar.Value = 0;
                // This sums each grid row over all its columns, giving the per-row totals shown in
                // the side table.
                for (n = 0; n <= j - 1; n = n + 1)
                {
                    double nTotalFillVolume = 0;
                    double nTotalCutVolume = 0;
                    for (k = 0; k <= i - 1; k = k + 1)
                    {
                        nTotalFillVolume = nTotalFillVolume + nFillVolumes[k, n];
                        nTotalCutVolume = nTotalCutVolume + nCutVolumes[k, n];
                        CurProgressBar.Value = CurProgressBar.Value + 1;
                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }

                    arHorVolume[n, 0] = nTotalFillVolume;
                    arHorVolume[n, 1] = nTotalCutVolume;
                }
                // LabelStat reads its box as [minX, minY, maxX, maxY], the snapped grid extents.
                oBoundingBox[0] = nMinX;
                oBoundingBox[1] = nMinY;
                oBoundingBox[2] = nMaxX;
                oBoundingBox[3] = nMaxY;
                LabelStat(oBoundingBox, arVerVolume, arHorVolume, ref oSetting, sGroupName, ref CurProgressBar, ref TotalProgressBar);
            }

            // The symbol table is built only for flag 1, the only mode that creates symbols.
            if (nLabelPointUIFlag == 1)
            {
                int nPtSymbolCounter = sPtSymbolCol.Count;
                if (nPtSymbolCounter > 0)
                {
                    LabelPtSymbolTable(nMaxX, nMaxY, ref sPtSymbolCol, ref oSetting, sGroupName, ref CurProgressBar, ref TotalProgressBar);
                }
            }
            TotalProgressBar.Value = TotalProgressBar.Maximum;
            oPglines = null;
            oPvlines = null;
            arrPglineStack = null;
            sPtSymbolCol = null;
            // The temporary volume surface is removed before returning success, matching the
            // removal on each failure path after creation.
            C13NApplication.AeccXDocument.Surfaces.Remove(sXDataName);
            return true;
        }
       
        /// <summary>
        /// This computes cut and fill on a full rectangular grid over the comparison surface's
        /// bounding box, without a contour. Edge lines are then drawn only around cells with
        /// volume, and the statistics cover just that region. It returns false under the same
        /// conditions as the polyline version, or when no cell has volume while statistics are
        /// requested.
        /// </summary>
        public bool DrawEarthWorkSurf(string sBaseSurfName, string sCompareSurfName, ref EO_Setting oSetting, double nOriX, double nOriY, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            object oBoundingMax;
            object oBoundingMin;

            if (sBaseSurfName == "" | sCompareSurfName == "" | Operators.CompareString(sBaseSurfName, sCompareSurfName, false) == 0)
            {

                return false;
            }

            // This temporary volume surface name differs from the one used by DrawEarthWorkPline,
            // so each method replaces only its own surface.
            string sXDataName = "DynCreate_2007%0302";
            string sGroupName = sBaseSurfName + "@" + sCompareSurfName;
            AeccSurface oGridSurface;
            AeccSurface oDesignSurface;
            AeccTinVolumeSurface oTinVolSurf = CreateTinVolumeSurface(sBaseSurfName, sCompareSurfName, sXDataName);
            if (oTinVolSurf == null)
                return false;
            oGridSurface = C13NApplication.AeccXDocument.Surfaces[sBaseSurfName];
            oDesignSurface = C13NApplication.AeccXDocument.Surfaces[sCompareSurfName];
            int i, j;
            double nOffsetX = oSetting.XSpace;
            double nOffsetY = oSetting.YSpace;
            // The grid covers the comparison surface's bounding box, snapped to the origin's
            // lattice exactly as in DrawEarthWorkPline.
            oDesignSurface.GetBoundingBox(out oBoundingMin, out oBoundingMax);
            var oBoundingBox1 = (double[])oBoundingMin;
            var oBoundingBox2 = (double[])oBoundingMax;

            double nMinX, nMinY, nMaxX, nMaxY;
            nMinX = oBoundingBox1[0];
            nMinY = oBoundingBox1[1];
            nMaxX = oBoundingBox2[0];
            nMaxY = oBoundingBox2[1];
            i = (int)Conversion.Int((nOriX - nMinX) / nOffsetX);
            j = (int)Conversion.Int((nOriY - nMinY) / nOffsetY);
            if (!EO_General.IsEqual(nOriX, nMinX + i * nOffsetX)) i = i + 1;
            if (!EO_General.IsEqual(nOriY, nMinY + j * nOffsetY)) j = j + 1;
            nMinX = nOriX - i * nOffsetX;
            nMinY = nOriY - j * nOffsetY;
            i = (int)Conversion.Int((nMaxX - nMinX) / nOffsetX);
            j = (int)Conversion.Int((nMaxY - nMinY) / nOffsetY);
            if (!EO_General.IsEqual(nMaxX, nMinX + i * nOffsetX)) i = i + 1;
            if (!EO_General.IsEqual(nMaxY, nMinY + j * nOffsetY)) j = j + 1;
            nMaxX = nMinX + i * nOffsetX;
            nMaxY = nMinY + j * nOffsetY;
            if (i < 1 | j < 1)
            {
                C13NApplication.AeccXDocument.Surfaces.Remove(sXDataName);
                return false;
            }
            double[] arPrismPoints;
            string sLayerName;
            sLayerName = oSetting.GridLineLayerName;
            CurProgressBar.Maximum = (i + 1) * (j + 1);
            // draw percent = (i+1)*(j+1) + i*j*5 + (i+1)*j + i*(j+1)
            TotalProgressBar.Maximum = (i + 1) * (j + 1) + 5 * i * j + (i + 1) * j + i * (j + 1);
            if (oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace)
            {
                TotalProgressBar.Maximum = TotalProgressBar.Maximum + i * j; // update total progress maximum count when draw grid space or stat table
                if (oSetting.DrawStatGridSpace) TotalProgressBar.Maximum = TotalProgressBar.Maximum + i + j + 4;
                if (oSetting.DrawHorVerStatTable) TotalProgressBar.Maximum = TotalProgressBar.Maximum + i + j + 4;
            }
            CurProgressBar.Value = 0;
            TotalProgressBar.Value = 0;
            AcadLWPolyline oPtPline;
            double nFillVolume = 0.0;
            double nCutVolume = 0.0;
            double[,,] nGridPoints;
            var nFillVolumes = new double[i, j];
            var nCutVolumes = new double[i, j];
            // bEdgePoint[c, r] marks the segment of vertical grid line c in row r, and bHorEdge[r,
            // c] marks the segment of horizontal line r in column c. A mark means the segment
            // borders a cell with volume.
            var bEdgePoint = new bool[i + 1, j];
            var bHorEdge = new bool[j + 1, i];
            // There are three slots per node: [0] = 1 when both surfaces gave an elevation, [1] =
            // base elevation, [2] = comparison elevation.
            nGridPoints = new double[i + 1, j + 1, 3];
            int n;
            double nGridElevAtPt = 0.0;
            double nDesElevAtPt = 0.0;
            bool bIsInBoundary;
            // n holds the corner-formula flag for the whole method.
            n = oSetting.NearArithmeticFlag;
            double nMinXInCell, nMaxXOutCell, nMinYInCell, nMaxYOutCell;
            int k2;
            int k;

            // Every grid node is sampled once, and each hit is labelled with both elevations and
            // their difference.
            for (k2 = 0; k2 <= i; k2 = k2 + 1)
            {
                nMinXInCell = nMinX + k2 * nOffsetX;
                for (k = 0; k <= j; k = k + 1)
                {
                    nMinYInCell = nMinY + k * nOffsetY;
                    bIsInBoundary = GetElevationAtXY(ref oGridSurface, ref oDesignSurface, nMinXInCell, nMinYInCell, ref nGridElevAtPt, ref nDesElevAtPt);
                    nGridPoints[k2, k, 0] = bIsInBoundary ? 1 : 0;
                    nGridPoints[k2, k, 1] = nGridElevAtPt;
                    nGridPoints[k2, k, 2] = nDesElevAtPt;
                    if (bIsInBoundary)
                    {
                        LabelPoint(nMinXInCell, nMinYInCell, nGridElevAtPt, nDesElevAtPt, ref oSetting, sGroupName);
                    }
                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }
            var clLPline = new Collection();
            CurProgressBar.Maximum = i * j;
            CurProgressBar.Value = 0;
            bool bIsSpecialGrid;
            double[] arBoundingBox = new double[4];
            double[] nArithmetic = new double[5];
            for (k2 = 0; k2 < i; k2 = k2 + 1)
            {
                nMinXInCell = nMinX + k2 * nOffsetX;
                nMaxXOutCell = nMinXInCell + nOffsetX;
                for (k = 0; k < j; k = k + 1)
                {
                    nMinYInCell = nMinY + k * nOffsetY;
                    nMaxYOutCell = nMinYInCell + nOffsetY;
                    // A cell is processed when at least one corner lies on both surfaces. Cells
                    // with no such corner keep zero volume.
                    bIsInBoundary = nGridPoints[k2, k, 0] == 1 | nGridPoints[k2, k + 1, 0] == 1 | nGridPoints[k2 + 1, k + 1, 0] == 1 | nGridPoints[k2 + 1, k, 0] == 1;
                    if (bIsInBoundary)
                    {
                        bIsSpecialGrid = false;
                        if (!oSetting.AccurateCalculate)
                        {
                            // The corner formula is allowed only when accurate calculation is off
                            // and all four corners were found.
                            bIsSpecialGrid = nGridPoints[k2, k, 0] == 1 & nGridPoints[k2, k + 1, 0] == 1 & nGridPoints[k2 + 1, k + 1, 0] == 1 & nGridPoints[k2 + 1, k, 0] == 1;
                        }
                        if (bIsSpecialGrid)
                        {
                            nArithmetic[1] = nGridPoints[k2, k, 2] - nGridPoints[k2, k, 1];
                            nArithmetic[2] = nGridPoints[k2 + 1, k, 2] - nGridPoints[k2 + 1, k, 1];
                            nArithmetic[3] = nGridPoints[k2 + 1, k + 1, 2] - nGridPoints[k2 + 1, k + 1, 1];
                            nArithmetic[4] = nGridPoints[k2, k + 1, 2] - nGridPoints[k2, k + 1, 1];
                            if (EO_General.IsEqual(nOffsetX, nOffsetY))
                            {
                                if (n >= 1 & n <= 3)
                                {
                                    EO_Arithmetic.ThreePrismNearArithmetic(nOffsetX, nArithmetic, n, ref nFillVolume, ref nCutVolume);
                                }
                                else if (n == 0)
                                {
                                    EO_Arithmetic.FourPrismNearArithmetic(nOffsetX, nOffsetY, nArithmetic, ref nFillVolume, ref nCutVolume);
                                }
                            }
                            else
                            {
                                EO_Arithmetic.FourPrismNearArithmetic(nOffsetX, nOffsetY, nArithmetic, ref nFillVolume, ref nCutVolume);
                            }
                            arBoundingBox[0] = nMinXInCell;
                            arBoundingBox[1] = nMaxXOutCell;
                            arBoundingBox[2] = nMinYInCell;
                            arBoundingBox[3] = nMaxYOutCell;
                            LabelVolume(arBoundingBox, nFillVolume, nCutVolume, ref oSetting, sGroupName);
                            nFillVolumes[k2, k] = nFillVolume;
                            nCutVolumes[k2, k] = nCutVolume;
                        }
                        else
                        {
                            // This is cleared before each call, so a failed call is not taken for
                            // the previous cell's polyline.
                            oPtPline = null;
                            // This helper also places the cell's volume label, so no LabelVolume
                            // call follows here.
                            if (GetVolumeEWSurf2006(ref oTinVolSurf, nMinXInCell, nMinYInCell, nMaxXOutCell, nMaxYOutCell, k2, k, ref oSetting, sGroupName, ref oPtPline, ref nFillVolume, ref nCutVolume))
                            {
                                nFillVolumes[k2, k] = nFillVolume;
                                nCutVolumes[k2, k] = nCutVolume;
                            }

                            if (oPtPline != null)
                            {
                                clLPline.Add(oPtPline);
                            }
                        }
                    }

                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }

            var nPlineCount = clLPline.Count;
            k2 = 1;
            while (k2 <= nPlineCount)
            {
                var oPline = (AcadEntity)clLPline[k2];
                if (oPline != null)
                {
                    oPline.Delete();
                }

                k2 = k2 + 1;
            }

            clLPline = null;
            CurProgressBar.Maximum = 2 * i * j;
            CurProgressBar.Value = 0;
            for (k2 = 0; k2 < i; k2 = k2 + 1)
            {
                for (k = 0; k < j; k = k + 1)
                {
                    bIsInBoundary = nGridPoints[k2, k, 0] == 1 | nGridPoints[k2, k + 1, 0] == 1 | nGridPoints[k2 + 1, k + 1, 0] == 1 | nGridPoints[k2 + 1, k, 0] == 1;
                    // A cell counts when a corner is on the surfaces and its fill or cut is
                    // non-zero. Its left and right vertical segments are then marked.
                    if (bIsInBoundary && (!(EO_General.IsEqual(nFillVolumes[k2, k], 0) && EO_General.IsEqual(nCutVolumes[k2, k], 0))))
                    {
                        bEdgePoint[k2, k] = true;
                        bEdgePoint[k2 + 1, k] = true;
                    }

                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }

            for (k2 = 0; k2 < j; k2 = k2 + 1)
            {
                for (k = 0; k < i; k = k + 1)
                {
                    bIsInBoundary = nGridPoints[k, k2, 0] == 1 | nGridPoints[k, k2 + 1, 0] == 1 | nGridPoints[k + 1, k2 + 1, 0] == 1 | nGridPoints[k + 1, k2, 0] == 1;
                    // The same test marks the bottom and top horizontal segments of each counted
                    // cell.
                    if (bIsInBoundary && (!(EO_General.IsEqual(nFillVolumes[k, k2], 0) && EO_General.IsEqual(nCutVolumes[k, k2], 0))))
                    {
                        bHorEdge[k2, k] = true;
                        bHorEdge[k2 + 1, k] = true;
                    }

                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }

            arPrismPoints = new double[4];
            int volume0 = -1;
            int volume1 = -1;
            int volume2 = -1;
            int volume3 = -1;
            CurProgressBar.Maximum = (i + 1) * j + i * (j + 1);
            CurProgressBar.Value = 0;
            // This draws the marked vertical segments at elevation 0. volume0 becomes the lowest
            // column-line index with any mark.
            for (k2 = 0; k2 < i + 1; k2 = k2 + 1)
            {
                nMinXInCell = nMinX + k2 * nOffsetX;
                for (k = 0; k <= j - 1; k = k + 1)
                {
                    nMinYInCell = nMinY + k * nOffsetY;
                    nMaxYOutCell = nMinYInCell + nOffsetY;
                    if (bEdgePoint[k2, k])
                    {
                        if (volume0 == -1)
                            volume0 = k2;

                        arPrismPoints[0] = nMinXInCell;
                        arPrismPoints[1] = nMinYInCell;
                        arPrismPoints[2] = nMinXInCell;
                        arPrismPoints[3] = nMaxYOutCell;
                        EO_General.AddGridLine(arPrismPoints, 0, sLayerName, sGroupName);
                    }

                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }

            // This scans column lines from the right until one has a mark, and volume1 becomes
            // that highest marked index. It stays −1 when nothing is marked.
            for (k2 = i; k2 >= 0; k2 = k2 - 1)
            {
                for (k = 0; k <= j - 1; k = k + 1)
                {
                    if (bEdgePoint[k2, k] && volume1 == -1)
                    {
                        volume1 = k2;
                        break;
                    }
                }

                // k < j − 1 only when the inner loop broke early on a mark, which ends the outer
                // scan. volume1 is set at most once, so later passes leave it unchanged.
                if (k < j - 1)
                {
                    break;
                }
            }

            double nGridLineY;
            // This draws the marked horizontal segments. volume2 becomes the lowest row-line index
            // with a mark.
            for (k2 = 0; k2 <= j; k2 = k2 + 1)
            {
                nGridLineY = nMinY + k2 * nOffsetY;
                for (k = 0; k <= i - 1; k = k + 1)
                {
                    nMinXInCell = nMinX + k * nOffsetX;
                    nMaxXOutCell = nMinXInCell + nOffsetX;
                    if (bHorEdge[k2, k])
                    {
                        if (volume2 == -1)
                            volume2 = k2;
                        arPrismPoints[0] = nMinXInCell;
                        arPrismPoints[1] = nGridLineY;
                        arPrismPoints[2] = nMaxXOutCell;
                        arPrismPoints[3] = nGridLineY;
                        EO_General.AddGridLine(arPrismPoints, 0, sLayerName, sGroupName);
                    }
                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                }
            }

            // The same downward scan finds volume3, the highest marked row-line index.
            for (k2 = j; k2 >= 0; k2 = k2 - 1)
            {
                for (k = 0; k <= i - 1; k = k + 1)
                {
                    if (bHorEdge[k2, k] && volume3 == -1)
                    {
                        volume3 = k2;
                        break;
                    }
                }

                if (k < i - 1)
                {
                    break;
                }
            }

            double nStatMinX = 0.0;
            double nStatMinY = 0.0;
            double nStatMaxX = 0.0;
            double nStatMaxY = 0.0;
            double[] gridLinePoints2 = new double[4];

            // The statistics cover only the rectangle of cells with volume, bounded by the
            // outermost marked grid lines.
            if (oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace)
            {
                if (volume0 != -1)
                    nStatMinX = nMinX + volume0 * nOffsetX;
                if (volume1 != -1)
                    nStatMaxX = nMinX + volume1 * nOffsetX;
                if (volume2 != -1)
                    nStatMinY = nMinY + volume2 * nOffsetY;
                if (volume3 != -1)
                    nStatMaxY = nMinY + volume3 * nOffsetY;
                // redefine max number
                i = volume1 - volume0;
                j = volume3 - volume2;

                if (i < 1 | j < 1)
                {
                    C13NApplication.AeccXDocument.Surfaces.Remove(sXDataName);
                    return false;
                }
                var arVerVolume = new double[i, 2];
                var arHorVolume = new double[j, 2];
                double nTotalFillVolume;
                double nTotalCutVolume;
                CurProgressBar.Maximum = 2 * i * j;
                CurProgressBar.Value = 0;
                for (k2 = 0; k2 < i; k2 = k2 + 1)
                {
                    nTotalFillVolume = 0.0;
                    nTotalCutVolume = 0.0;
                    for (k = 0; k < j; k = k + 1)
                    {
                        // Indices are offset by volume0 and volume2, so the sums read the
                        // full-grid arrays within the rectangle.
                        nTotalFillVolume = nTotalFillVolume + nFillVolumes[k2 + volume0, k + volume2];
                        nTotalCutVolume = nTotalCutVolume + nCutVolumes[k2 + volume0, k + volume2];
                        CurProgressBar.Value = CurProgressBar.Value + 1;
                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }

                    arVerVolume[k2, 0] = nTotalFillVolume;
                    arVerVolume[k2, 1] = nTotalCutVolume;
                }

                for (k2 = 0; k2 < j; k2 = k2 + 1)
                {
                    nTotalFillVolume = 0.0;
                    nTotalCutVolume = 0.0;
                    for (k = 0; k < i; k = k + 1)
                    {
                        nTotalFillVolume = nTotalFillVolume + nFillVolumes[k + volume0, k2 + volume2];
                        nTotalCutVolume = nTotalCutVolume + nCutVolumes[k + volume0, k2 + volume2];
                        CurProgressBar.Value = CurProgressBar.Value + 1;
                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }
                    arHorVolume[k2, 0] = nTotalFillVolume;
                    arHorVolume[k2, 1] = nTotalCutVolume;
                }
                // The box is [minX, minY, maxX, maxY] of the rectangle, the order LabelStat
                // expects.
                gridLinePoints2[0] = nStatMinX;
                gridLinePoints2[1] = nStatMinY;
                gridLinePoints2[2] = nStatMaxX;
                gridLinePoints2[3] = nStatMaxY;
                LabelStat(gridLinePoints2, arVerVolume, arHorVolume, ref oSetting, sGroupName, ref CurProgressBar, ref TotalProgressBar);
            }
            TotalProgressBar.Value = TotalProgressBar.Maximum;
            C13NApplication.AeccXDocument.Surfaces.Remove(sXDataName);
            return true;
        }

        /// <summary>
        /// This draws the prism outline as a closed polyline, adds it as a clip boundary on the
        /// volume surface, and returns the statistics' fill and cut through the refs. The polyline
        /// is handed back in oPline so the caller can delete it. It is tagged with sXDataName,
        /// which callers pass as their group name.
        /// </summary>
        public bool GetVolumeEWPline2006(ref AeccTinVolumeSurface oTinVolSurf, ref double[] oPtObject, int i, int j, ref EO_Setting oSetting, string sXDataName, ref AcadLWPolyline oPline, ref double nFillVolume, ref double nCutVolume)
        {
            bool bIsDrawed = false;
            if (oTinVolSurf != null)
            {
                // The flat X,Y array must hold at least three vertices (UBound ≥ 5).
                if (Information.UBound(oPtObject, 1) >= 5)
                {
                    int n;
                    string sSurfBoundName;
                    AeccTinVolumeSurfaceStatistics oTinVolSurfStat = oTinVolSurf.Statistics;
                    if (oTinVolSurfStat != null)
                    {
                        try
                        {
                            oPline = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddLightWeightPolyline(oPtObject);
                            oPline.Layer = oSetting.GridLineLayerName;
                            oPline.Closed = true;

                            var oAcadEnt = (AcadEntity)(oPline);
                            EO_General.SetXData(ref oAcadEnt, sXDataName);
                            oPline = (AcadLWPolyline)(oAcadEnt);

                            // This trims boundaries once more than 20 exist. Count is re-read on
                            // each pass, so the loop stops early: from 21 boundaries, ten removals
                            // from the front leave 11.
                            if (oTinVolSurf.Boundaries.Count > 20)
                            {
                                for (n = 1; n <= oTinVolSurf.Boundaries.Count - 1; n = n + 1)
                                {
                                    oTinVolSurf.Boundaries.Remove(1, AeccDeleteDefinitionFromType.aeccDeleteDefinitionFromTypeNone);
                                }
                            }
                            // The cell indices are joined without a separator, so cell (3, 14)
                            // gives Boy314.
                            sSurfBoundName = "Boy" + i + j;
                            oTinVolSurf.Boundaries.Add((AcadEntity)oPline, sSurfBoundName, AeccBoundaryType.aeccBoundaryDataClip, true, 1.0);
                            // The statistics object was fetched before the boundary was added.
                            // Fill and cut are read afterwards and reflect the clipped area.
                            nFillVolume = oTinVolSurfStat.FillVolume;
                            nCutVolume = oTinVolSurfStat.CutVolume;
                            bIsDrawed = true;
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception)
                        {
                        }
                    }
                }
            }

            // False means a missing surface or statistics, too few points, or an AutoCAD runtime
            // exception. oPline may still hold a polyline added before the failure.
            return bIsDrawed;
        }

        /// <summary>
        /// This is the rectangular form of GetVolumeEWPline2006. It clips the volume surface to one
        /// grid cell, reads fill and cut, and also places the cell's volume label. The clip
        /// polyline is returned in oPline for later deletion.
        /// </summary>
        public bool GetVolumeEWSurf2006(ref AeccTinVolumeSurface oTinVolSurf, double nMinX, double nMinY, double nMaxX, double nMaxY, int i, int j, ref EO_Setting oSetting, string sXDataName, ref AcadLWPolyline oPline, ref double nFillVolume, ref double nCutVolume)
        {
            double[] oPtObject;
            bool bIsDrawed = false;
            double[] oBoundingBox = new double[4];
            if (oTinVolSurf != null)
            {
                AeccTinVolumeSurfaceStatistics oTinVolSurfStat;
                oTinVolSurfStat = oTinVolSurf.Statistics;
                if (oTinVolSurfStat != null)
                {
                    try
                    {
                        // The rectangle runs counter-clockwise from (nMinX, nMinY), four vertices
                        // in a flat X,Y array.
                        oPtObject = new double[8];
                        oPtObject[0] = nMinX;
                        oPtObject[1] = nMinY;
                        oPtObject[2] = nMaxX;
                        oPtObject[3] = nMinY;
                        oPtObject[4] = nMaxX;
                        oPtObject[5] = nMaxY;
                        oPtObject[6] = nMinX;
                        oPtObject[7] = nMaxY;
                        oPline = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddLightWeightPolyline(oPtObject);
                        oPline.Layer = oSetting.GridLineLayerName;
                        oPline.Closed = true;
                        var oAcadEnt = (AcadEntity)(oPline);
                        EO_General.SetXData(ref oAcadEnt, sXDataName);
                        oPline = (AcadLWPolyline)(oAcadEnt);
                        int n;
                        // This uses the same boundary trimming as GetVolumeEWPline2006: with 21
                        // boundaries present, ten are removed from the front.
                        if (oTinVolSurf.Boundaries.Count > 20)
                        {
                            for (n = 1; n <= oTinVolSurf.Boundaries.Count - 1; n = n + 1)
                            {
                                oTinVolSurf.Boundaries.Remove(1, AeccDeleteDefinitionFromType.aeccDeleteDefinitionFromTypeNone);
                            }
                        }
                        string strBoundaryName = "Boy" + i + j;
                        oTinVolSurf.Boundaries.Add((AcadEntity)oPline, strBoundaryName, AeccBoundaryType.aeccBoundaryDataClip, true, 1.0);
                        oBoundingBox[0] = nMinX;
                        oBoundingBox[1] = nMaxX;
                        oBoundingBox[2] = nMinY;
                        oBoundingBox[3] = nMaxY;
                        nFillVolume = oTinVolSurfStat.FillVolume;
                        nCutVolume = oTinVolSurfStat.CutVolume;
                        // The label box uses the [minX, maxX, minY, maxY] order that LabelVolume
                        // reads.
                        LabelVolume(oBoundingBox, nFillVolume, nCutVolume, ref oSetting, sXDataName);
                        bIsDrawed = true;

                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception)
                    {
                    }
                }
            }
            // Any AutoCAD runtime exception leaves the result false and skips the label.
            return bIsDrawed;
        }

        /// <summary>
        /// This gets fill and cut inside an outline from BoundedVolumes on the statistics object,
        /// with no polyline or boundary added to the drawing.
        /// </summary>
        public bool GetVolumeEWPline2007(ref AeccTinVolumeSurface oTinVolSurf, ref double[] oPtObject, ref EO_Setting oSetting, string sXDataName, ref double nFillVolume, ref double nCutVolume)
        {
            bool bIsDrawed = false;
            int nUBound;
            double nArea;
            object[] arBoundedPolyline;
            double[] arVertex = new double[3];
            if (oTinVolSurf != null)
            {
                nUBound = Information.UBound(oPtObject, 1);
                if (nUBound >= 5)
                {
                    AeccTinVolumeSurfaceStatistics oTinVolSurfStat = oTinVolSurf.Statistics;
                    if (oTinVolSurfStat != null)
                    {
                        int nVertexCounter;
                        // This is the vertex count from the flat X,Y array. Example: UBound 7
                        // gives 8 / 2 = 4. UBound 6 gives 3, and 3 × 2 ≠ 7 rejects the odd
                        // coordinate count.
                        nVertexCounter = Conversion.Int((nUBound + 1) / 2);
                        if (nVertexCounter * 2 == nUBound + 1)
                        {
                            arBoundedPolyline = new object[nVertexCounter];
                            int j;
                            for (j = 0; j <= nUBound - 1; j = j + 2)
                            {
                                arVertex[0] = oPtObject[j];
                                arVertex[1] = oPtObject[j + 1];
                                arVertex[2] = 0.0;
                                // Each vertex gets its own three-element copy with Z = 0, because
                                // arVertex is reused for every vertex.
                                arBoundedPolyline[Conversion.Int(j / 2)] = Utils.CopyArray(arVertex, new double[3]);
                            }
                            // The out arguments come in the order area, cut, fill. The area is not
                            // returned.
                            oTinVolSurfStat.BoundedVolumes(arBoundedPolyline, out nArea, out nCutVolume, out nFillVolume);
                            bIsDrawed = true;
                        }
                    }
                }
            }
            return bIsDrawed;
        }

        /// <summary>
        /// This is the rectangular form of GetVolumeEWPline2007. It passes the four cell corners to
        /// BoundedVolumes and labels the result at the cell box.
        /// </summary>
        public bool GetVolumeEWSurf2007(ref AeccTinVolumeSurface oTinVolSurf, double nMinX, double nMinY, double nMaxX, double nMaxY, ref EO_Setting oSetting, string sXDataName, ref double nFillVolume, ref double nCutVolume)
        {
            object[] arBoundedPolyline;
            bool bIsDrawed = false;
            double[] arBoundingBox = new double[4];
            double nArea;
            AeccTinVolumeSurfaceStatistics oTinVolSurfStat;
            double[] coordinatePoints = new double[3];

            if (oTinVolSurf != null)
            {

                oTinVolSurfStat = oTinVolSurf.Statistics;
                if (oTinVolSurfStat != null)
                {
                    arBoundedPolyline = new object[4];
                    // The flag is set before BoundedVolumes runs, so the result is true whenever
                    // statistics exist.
                    bIsDrawed = true;
                    coordinatePoints[0] = nMinX;
                    coordinatePoints[1] = nMinY;
                    coordinatePoints[2] = 0.0;
                    // Each corner is copied into its own array, because coordinatePoints is
                    // overwritten for the next corner.
                    arBoundedPolyline[0] = Utils.CopyArray(coordinatePoints, new double[3]);
                    coordinatePoints[0] = nMaxX;
                    coordinatePoints[1] = nMinY;
                    coordinatePoints[2] = 0.0;
                    arBoundedPolyline[1] = Utils.CopyArray(coordinatePoints, new double[3]);
                    coordinatePoints[0] = nMaxX;
                    coordinatePoints[1] = nMaxY;
                    coordinatePoints[2] = 0.0;
                    arBoundedPolyline[2] = Utils.CopyArray(coordinatePoints, new double[3]);
                    coordinatePoints[0] = nMinX;
                    coordinatePoints[1] = nMaxY;
                    coordinatePoints[2] = 0.0;
                    arBoundedPolyline[3] = Utils.CopyArray(coordinatePoints, new double[3]);
                    arBoundingBox[0] = nMinX;
                    arBoundingBox[1] = nMaxX;
                    arBoundingBox[2] = nMinY;
                    arBoundingBox[3] = nMaxY;
                    oTinVolSurfStat.BoundedVolumes(arBoundedPolyline, out nArea, out nCutVolume, out nFillVolume);
                    LabelVolume(arBoundingBox, nFillVolume, nCutVolume, ref oSetting, sXDataName);
                }
            }
            return bIsDrawed;
        }

        /// <summary>
        /// Returns true only when both surfaces give an elevation at the point. An AutoCAD or COM
        /// exception from either lookup, such as a point outside a surface, gives false. nGrdElev
        /// can already be updated when only the design lookup fails.
        /// </summary>
        public bool GetElevationAtXY(ref AeccSurface oGrdSurf, ref AeccSurface oDgnSurf, double nX,
            double nY, ref double nGrdElev, ref double nDgnElev)
        {
            bool bIsFind = false;

            try
            {
                nGrdElev = oGrdSurf.FindElevationAtXY(nX, nY);
                nDgnElev = oDgnSurf.FindElevationAtXY(nX, nY);
                bIsFind = true;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            return bIsFind;
        }

        /// <summary>
        /// This creates a TIN volume surface from the two named surfaces under sTinVolSurfName,
        /// removing any volume surface that already has that display name. It returns null when a
        /// surface is missing or creation throws. Creation errors are shown in a message box.
        /// </summary>
        public AeccTinVolumeSurface CreateTinVolumeSurface(string sBaseSurfName,
            string sCompareSurfName, string sTinVolSurfName)
        {
            AeccTinVolumeSurface oTinVolSurface = null;
            bool bExistTinVolSurface = false;
            var oAllSurfaces = C13NApplication.AeccXDocument.Surfaces;

            // judge edliste sutface whether exit the same name surface
            foreach (AeccSurface oSurface in oAllSurfaces)
            {
                try
                {
                    // Errors while reading a surface's type or name are swallowed, so a faulty
                    // entry does not stop the search.
                    if (oSurface.Type == AeccSurfaceType.aeccTinVolumeSurface)
                    {
                        if (oSurface.DisplayName == sTinVolSurfName)
                        {
                            oTinVolSurface = (AeccTinVolumeSurface)oSurface;
                            bExistTinVolSurface = true;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
            // if exit, the delete the sirface disiginated name
            if (bExistTinVolSurface)
            {
                // The flag is cleared after removal, so the creation block below runs whether or
                // not a surface was found.
                bExistTinVolSurface = false;
                C13NApplication.AeccXDocument.Surfaces.Remove(sTinVolSurfName);
            }

            var oCur2Vol = new AeccTinVolumeCreationData();
            if (!bExistTinVolSurface)
            {
                string sNewObjectLayer = Resources.str_EarthWorkConstructionPlanUI_Surface;
                string sBaseSurfAlignLayer = Resources.str_EarthWorkConstructionPlanUI_Surface;
                string nDescription = "Dynamic Create";
                string nStyle = Resources.str_EarthWorkConstructionPlanUI_Standard;
                AeccSurface oBaseSurface;
                AeccSurface oCompareSurface;
                oBaseSurface = C13NApplication.AeccXDocument.Surfaces[sBaseSurfName];
                oCompareSurface = C13NApplication.AeccXDocument.Surfaces[sCompareSurfName];
                // The non-short-circuit test returns null when either surface reference is
                // missing.
                if (oBaseSurface == null | oCompareSurface == null)
                {
                    return null;
                }
                try
                {
                    oCur2Vol.BaseSurface = oBaseSurface;
                    oCur2Vol.ComparisonSurface = oCompareSurface;
                    oCur2Vol.Layer = sNewObjectLayer;
                    oCur2Vol.Description = nDescription;
                    oCur2Vol.Name = sTinVolSurfName;
                    oCur2Vol.Style = nStyle;
                    oCur2Vol.BaseLayer = sBaseSurfAlignLayer;
                    // add the creatation information to object
                    AeccTinVolumeSurface oTinVolSurf = C13NApplication.AeccXDocument.Surfaces.AddTinVolumeSurface(oCur2Vol);
                    oCur2Vol = null;
                    oTinVolSurface = oTinVolSurf;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {

                    // The error text is shown to the user and null is returned, which the Draw
                    // methods treat as failure.
                    Interaction.MsgBox(Resources.str_EarthWorkConstructionPlanUI_GenerateVolSurfaceError + ex.ToString(), MsgBoxStyle.OkOnly, "");
                    oCur2Vol = null;
                    oTinVolSurface = null;
                }
            }
            return oTinVolSurface;
        }

        /// <summary>
        /// This draws three texts around a grid point: base elevation, design elevation, and their
        /// difference. Each uses its own layer, height and quadrant from oSetting, and each is
        /// tagged with sXDataName.
        /// </summary>
        public void LabelPoint(double nX, double nY, double nGrdElev, double nDgnElev, ref EO_Setting oSetting, string sXDataName)
        {
            string sGrdElev, sDgnElev, sHeight;
            double nHeight, nGTxtHeight, nDTxtHeight, nHTxtHeight;
            string nGLayer, nDLayer, nHLayer;
            int nGLocIndex;
            int nDLocIndex;
            int nHLocIndex;
            AcadText oPlanText = null;

            double[] oTextPt = new double[2 + 1];
            double[] coordinates = new double[2 + 1];
            double[] oPoint = new double[2 + 1];
            int G_Alignment, D_Alignment, H_Alignment;
            G_Alignment = 0;
            D_Alignment = 0;
            H_Alignment = 0;
            AcadAcCmColor oFillColor;
            oFillColor = new AcadAcCmColor();
            // Colour ByLayer lets each label follow its layer's colour.
            oFillColor.ColorIndex = AcColor.acByLayer;
            // The height is design minus grid. Example: grid 12.40 and design 13.10 give +0.70,
            // which is fill.
            nHeight = nDgnElev - nGrdElev;
            int nFormatNumber;
            nFormatNumber = oSetting.PointFormatNumber;
            nGTxtHeight = oSetting.PointGrdTxtHeight;
            nDTxtHeight = oSetting.PointDgnTxtHeight;
            nHTxtHeight = oSetting.PointNetTxtHeight;
            nGLayer = oSetting.PointGrdLayerName;
            nDLayer = oSetting.PointDgnLayerName;
            nHLayer = oSetting.PointNetLayerName;
            nGLocIndex = oSetting.PointGrdLocIndex;
            nDLocIndex = oSetting.PointDgnLocIndex;
            nHLocIndex = oSetting.PointNetLocIndex;
            string sStyleName;
            sStyleName = oSetting.TextStyleName;
            sGrdElev = EO_General.FormatDouble(nGrdElev, nFormatNumber);
            sDgnElev = EO_General.FormatDouble(nDgnElev, nFormatNumber);
            sHeight = EO_General.FormatDouble(nHeight, nFormatNumber);
            // Only positive differences get a plus sign. Negative values are already formatted
            // with a minus, and zero stays unsigned.
            if (nHeight > 0)
                sHeight = "+" + sHeight;

            oTextPt[2] = 0.0;
            coordinates[2] = 0.0;
            oPoint[2] = 0.0;
            // This guarantees the three labels sit in distinct quadrants before their positions
            // are computed.
            CheckLocIndex(ref nGLocIndex, ref nDLocIndex, ref nHLocIndex);
            GetPointLocation(nGLocIndex, nX, nY, ref oTextPt[0], ref oTextPt[1], ref G_Alignment, nGTxtHeight);
            GetPointLocation(nDLocIndex, nX, nY, ref coordinates[0], ref coordinates[1], ref D_Alignment, nDTxtHeight);
            GetPointLocation(nHLocIndex, nX, nY, ref oPoint[0], ref oPoint[1], ref H_Alignment, nHTxtHeight);
            oPlanText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sGrdElev, oTextPt, nGTxtHeight);
            var oEntity = (AcadEntity)(oPlanText);
            EO_General.SetXData(ref oEntity, sXDataName);
            oPlanText = (AcadText)(oEntity);
            oPlanText.Layer = nGLayer;
            oPlanText.Alignment = (AcAlignment)G_Alignment;
            // A non-default alignment positions text by TextAlignmentPoint, so the insertion point
            // is copied there as well.
            oPlanText.TextAlignmentPoint = (double[])Utils.CopyArray(oTextPt, new double[2 + 1]);
            oPlanText.TrueColor = oFillColor;
            oPlanText.StyleName = sStyleName;
            AcadText nDGrdText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sDgnElev, coordinates, nDTxtHeight);
            oEntity = (AcadEntity)(nDGrdText);
            EO_General.SetXData(ref oEntity, sXDataName);
            nDGrdText = (AcadText)(oEntity);
            nDGrdText.Layer = nDLayer;
            nDGrdText.Alignment = (AcAlignment)D_Alignment;
            nDGrdText.TextAlignmentPoint = (double[])Utils.CopyArray(coordinates, new double[2 + 1]);
            nDGrdText.TrueColor = oFillColor;
            nDGrdText.StyleName = sStyleName;
            AcadText nDiffText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sHeight, oPoint, nHTxtHeight);
            oEntity = (AcadEntity)(nDiffText);
            EO_General.SetXData(ref oEntity, sXDataName);
            nDiffText = (AcadText)(oEntity);
            nDiffText.Layer = nHLayer;
            nDiffText.Alignment = (AcAlignment)H_Alignment;
            nDiffText.TextAlignmentPoint = (double[])Utils.CopyArray(oPoint, new double[2 + 1]);
            nDiffText.TrueColor = oFillColor;
            nDiffText.StyleName = sStyleName;
            oFillColor = null;
        }

        /// <summary>
        /// flag 0 gives the plain number. Flag 1 gives a letter code prefixed by the grid line
        /// index, or by C for contour vertices. Any other flag gives an empty string.
        /// </summary>
        public string GetSymbolNumber(int nIndex, int nNumber, int nLabelSymbolFlag, bool bIsHoriz, bool bIsContourPt)
        {
            string strNumber = "";

            if (nLabelSymbolFlag == 0)
            {
                strNumber = nNumber.ToString();
            }
            else if (nLabelSymbolFlag == 1)
            {
                int nQuotient, nRemainder;
                int j;
                if (bIsHoriz)
                {
                    // j holds the character code of the first letter, upper case or lower case.
                    j = 'A';
                }
                else
                {
                    j = 'a';
                }

                while (true)
                {
                    // The 1-based number becomes 0-based. Examples: 1 gives A, 26 gives Z, and 28
                    // gives remainder 1 (B) and quotient 1, which adds A in front, so AB.
                    nNumber = nNumber - 1;
                    // Splits the zero-based number into a letter position and a carry. Example: 27
                    // gives nQuotient = 1 and nRemainder = 1, so the letters are Chr(j + 0) and then Chr(j + 1).
                    nQuotient = Conversion.Int(nNumber / 26);
                    nRemainder = nNumber - nQuotient * 26;
                    strNumber = Strings.Chr(j + nRemainder) + strNumber;
                    // A quotient up to 26 fits in one more leading letter. Larger quotients loop
                    // again with the quotient as the new number.
                    if (nQuotient <= 26)
                    {
                        if (nQuotient > 0)
                        {
                            strNumber = Strings.Chr(j + nQuotient - 1) + strNumber;
                        }

                        break;
                    }
                    nNumber = nQuotient;
                }

                if (bIsContourPt)
                {
                    strNumber = "C" + strNumber;
                }
                else
                {
                    strNumber = nIndex.ToString() + strNumber;
                }
            }
            return strNumber;
        }

        /// <summary>
        /// This places one short symbol at the point, middle-centred, on the symbol layer and
        /// tagged with sXDataName.
        /// </summary>
        public void LabelPtSymbol(double nX, double nY, string sNumber, ref EO_Setting oSetting, string sXDataName)
        {
            AcadText oPtText;
            double[] oPoint = new double[2 + 1];
            AcadAcCmColor oFillColor;
            oFillColor = new AcadAcCmColor();
            oFillColor.ColorIndex = AcColor.acByLayer;
            oPoint[0] = nX;
            oPoint[1] = nY;
            oPoint[2] = 0.0;
            oPtText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sNumber, oPoint, oSetting.PtSymbolTxtHeight);
            AcadEntity oEntity = (AcadEntity)(oPtText);
            EO_General.SetXData(ref oEntity, sXDataName);
            oPtText = (AcadText)(oEntity);
            oPtText.Layer = oSetting.PtSymbolLayerName;
            oPtText.Alignment = AcAlignment.acAlignmentMiddleCenter;
            oPtText.TextAlignmentPoint = (double[])Utils.CopyArray(oPoint, new double[2 + 1]);
            oPtText.TrueColor = oFillColor;
            oPtText.StyleName = oSetting.TextStyleName;
            oFillColor = null;
        }

        /// <summary>
        /// This builds a four-column table listing each symbol with its base elevation, design
        /// elevation and difference, placed to the right of the grid. It also ticks the progress
        /// bars.
        /// </summary>
        public void LabelPtSymbolTable(double nMaxX, double nMaxY, ref Collection PtSymbolCol, ref EO_Setting oSetting, string sXDataName, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            int nCount = PtSymbolCol.Count;
            if (nCount > 0)
            {
                int i;
                double[] oPoint = new double[2 + 1];
                int nFormatNumber;
                double nTxtHeight, nRowHeight;
                string[] arLinePts;
                AcadAcCmColor oFillColor;
                oFillColor = new AcadAcCmColor();
                oFillColor.ColorIndex = AcColor.acByLayer;
                var oModelSpace = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace;
                nFormatNumber = oSetting.PointFormatNumber;
                // The table sits 1.5 axis spaces right of the grid. When grid dimensions are
                // drawn, the axis length is added to clear them.
                oPoint[0] = nMaxX + oSetting.StatAxisSpace * 1.5 + (oSetting.DrawStatGridSpace ? oSetting.StatAxisLength : 0);
                oPoint[1] = nMaxY;
                oPoint[2] = 0.0;
                nTxtHeight = oSetting.SymbolTableTxtHeight + 2;
                nRowHeight = nTxtHeight * 3;
                // The rows are the title, the header, and one row per symbol.
                IAcadTable oGridLineTable = oModelSpace.AddTable(oPoint, nCount + 2, 4, nTxtHeight, nRowHeight);
                var oAcadEnt = (AcadEntity)(oGridLineTable);
                EO_General.SetXData(ref oAcadEnt, sXDataName);
                oGridLineTable = (IAcadTable)(oAcadEnt);
                oGridLineTable.Layer = oSetting.PtSymbolLayerName;
                oGridLineTable.StyleName = oSetting.SymbolTableStyleName;
                oGridLineTable.TrueColor = oFillColor;
                oGridLineTable.SetRowHeight(0, nTxtHeight);
                oGridLineTable.SetRowHeight(1, nTxtHeight);
                oGridLineTable.SetText(0, 0, Resources.str_EarthWorkConstructionPlanUI_PointSymbolTable);
                oGridLineTable.SetText(1, 0, Resources.str_EarthWorkConstructionPlanUI_PointSymbol);
                oGridLineTable.SetText(1, 1, Resources.str_EarthWorkConstructionPlanUI_PointExistElevation);
                oGridLineTable.SetText(1, 2, Resources.str_EarthWorkConstructionPlanUI_PointFinishElevation);
                oGridLineTable.SetText(1, 3, Resources.str_EarthWorkConstructionPlanUI_PointCutFillHeight);
                CurProgressBar.Minimum = 0;
                CurProgressBar.Maximum = nCount;
                // Table regeneration is suspended while the rows are filled and resumed
                // afterwards.
                oGridLineTable.RegenerateTableSuppressed = true;
                for (i = 1; i <= nCount; i = i + 1)
                {
                    arLinePts = (string[])PtSymbolCol[i];
                    oGridLineTable.SetRowHeight(i + 1, nTxtHeight);
                    // Only well-formed triples are written. A row with another shape keeps its
                    // height but stays empty.
                    if (Information.UBound(arLinePts, 1) == 2)
                    {
                        oGridLineTable.SetText(i + 1, 0, arLinePts[0]);
                        oGridLineTable.SetText(i + 1, 1, EO_General.FormatDouble(System.Convert.ToDouble(arLinePts[1]), nFormatNumber));
                        oGridLineTable.SetText(i + 1, 2, EO_General.FormatDouble(System.Convert.ToDouble(arLinePts[2]), nFormatNumber));
                        // The last column is design minus grid, matching the height shown in
                        // LabelPoint.
                        oGridLineTable.SetText(i + 1, 3, EO_General.FormatDouble(System.Convert.ToDouble(arLinePts[2]) - System.Convert.ToDouble(arLinePts[1]), nFormatNumber));
                    }
                    CurProgressBar.Value = i;
                    // The total bar moves one step, at the midpoint, capped at its maximum.
                    if (i == Conversion.Int(nCount / 2))
                    {
                        if (TotalProgressBar.Value < TotalProgressBar.Maximum)
                            TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }

                }
                oGridLineTable.RegenerateTableSuppressed = false;
                oFillColor = null;
            }
        }

        /// <summary>
        /// If any two of the three quadrant indices match, all three are reset to 2, 3 and 1, so
        /// the labels never overlap. Distinct values are left as they are.
        /// </summary>
        public void CheckLocIndex(ref int nGrdLocIndex, ref int nDgnLocIndex,
            ref int nNetLocIndex)
        {
            if (nGrdLocIndex == nDgnLocIndex | nGrdLocIndex == nNetLocIndex | nDgnLocIndex == nNetLocIndex)
            {
                nGrdLocIndex = 2;
                nDgnLocIndex = 3;
                nNetLocIndex = 1;
            }
        }

        /// <summary>
        /// Puts a label point one fifth of the text height from the grid point, diagonally into the
        /// quadrant chosen by nLocIndex, and sets the alignment code that goes with it. An index
        /// outside 0 to 3 leaves all outputs unchanged.
        /// </summary>
        public void GetPointLocation(int nLocIndex, double nX, double nY, ref double nLocX, ref double nLocY, ref int nAlignment, double nHeight)
        {
            double nOffsetPt = nHeight / 5;
            // Index 0 is lower-left, 1 upper-left, 2 lower-right and 3 upper-right of the point.
            if (nLocIndex == 0)
            {
                nLocX = nX - nOffsetPt;
                nLocY = nY - nOffsetPt;
                nAlignment = 8;
            }
            else if (nLocIndex == 1)
            {
                nLocX = nX - nOffsetPt;
                nLocY = nY + nOffsetPt;
                nAlignment = 14;
            }
            else if (nLocIndex == 2)
            {
                nLocX = nX + nOffsetPt;
                nLocY = nY - nOffsetPt;
                nAlignment = 6;
            }
            else if (nLocIndex == 3)
            {
                nLocX = nX + nOffsetPt;
                nLocY = nY + nOffsetPt;
                nAlignment = 12;
            }
        }

        /// <summary>
        /// This labels a region's fill and cut. A box must hold four values as [minX, maxX, minY,
        /// maxY]. Nothing is drawn when both volumes round to zero at the configured precision. A
        /// single volume is centred, and both are placed at opposite corners.
        /// </summary>
        public void LabelVolume(double[] oBoundingBox, double nFillVolume, double nCutVolume, ref EO_Setting oSetting, string sXDataName)
        {
            string nFillLayer;
            string nCutLayer;
            double nMinX;
            double nMinY;
            double nMaxX;
            double nMaxY;
            double nFillOffset;
            double nCutOffset;
            string nStyleName;
            double[] oFillPt = new double[2 + 1];
            double[] oCutPt = new double[2 + 1];
            bool bIfDrawFrameRect;
            AcadAcCmColor oFillColor;
            oFillColor = new AcadAcCmColor();
            string sTempFillVolume = EO_General.FormatDouble(nFillVolume, oSetting.VolumeFormatNumber);
            string sTempCutVolume = EO_General.FormatDouble(nCutVolume, oSetting.VolumeFormatNumber);
            // The zero test uses the rounded text. Example: 0.004 at two decimals formats as 0.00,
            // so it counts as zero and is not drawn.
            bool bIsFillVol = EO_General.IsEqual(System.Convert.ToDouble(sTempFillVolume), 0.0);
            bool bIsCutVol = EO_General.IsEqual(System.Convert.ToDouble(sTempCutVolume), 0.0);
            if (bIsFillVol & bIsCutVol)
                return;
            if (Information.UBound(oBoundingBox, 1) == 3)
            {
                nMinX = oBoundingBox[0];
                nMaxX = oBoundingBox[1];
                nMinY = oBoundingBox[2];
                nMaxY = oBoundingBox[3];
                oFillColor.ColorIndex = AcColor.acByLayer;
                nFillOffset = oSetting.VolumeFillTxtHeight;
                nCutOffset = oSetting.VolumeCutTxtHeight;
                nFillLayer = oSetting.VolumeFillLayerName;
                nCutLayer = oSetting.VolumeCutLayerName;
                nStyleName = oSetting.TextStyleName;
                bIfDrawFrameRect = oSetting.DrawVolumeTxtFrame;
                sTempFillVolume = "+" + sTempFillVolume;
                sTempCutVolume = "-" + sTempCutVolume;
                oFillPt[2] = 0.0;
                oCutPt[2] = 0.0;
                AcadText oFillText;
                AcadText oCutText;
                // Only fill is non-zero: its "+" label is centred in the box.
                if (bIsCutVol & bIsFillVol == false)
                {
                    oFillPt[0] = nMinX + (nMaxX - nMinX) / 2;
                    oFillPt[1] = nMinY + (nMaxY - nMinY) / 2;
                    oFillText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sTempFillVolume, oFillPt, nFillOffset);
                    AcadEntity oEntity = (AcadEntity)(oFillText);
                    EO_General.SetXData(ref oEntity, sXDataName);
                    oFillText = (AcadText)(oEntity);
                    oFillText.Layer = nFillLayer;
                    oFillText.TrueColor = oFillColor;
                    oFillText.Alignment = AcAlignment.acAlignmentMiddleCenter;
                    oFillText.TextAlignmentPoint = (double[])Utils.CopyArray(oFillPt, new double[2 + 1]);
                    oFillText.StyleName = nStyleName;
                    if (bIfDrawFrameRect)
                        DrawTextFrameRect(ref oFillText, sXDataName);
                }
                else if (bIsFillVol & bIsCutVol == false)
                {
                    oCutPt[0] = nMinX + (nMaxX - nMinX) / 2;
                    oCutPt[1] = nMinY + (nMaxY - nMinY) / 2;
                    oCutText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sTempCutVolume, oCutPt, nCutOffset);
                    AcadEntity oEntity = (AcadEntity)(oCutText);
                    EO_General.SetXData(ref oEntity, sXDataName);
                    oCutText = (AcadText)(oEntity);
                    oCutText.Layer = nCutLayer;
                    oCutText.TrueColor = oFillColor;
                    oCutText.Alignment = AcAlignment.acAlignmentMiddleCenter;
                    oCutText.TextAlignmentPoint = (double[])Utils.CopyArray(oCutPt, new double[2 + 1]);
                    oCutText.StyleName = nStyleName;
                    if (bIfDrawFrameRect)
                        DrawTextFrameRect(ref oCutText, sXDataName);
                }
                else
                {
                    // Both non-zero: fill is anchored near the lower-left corner and cut near the
                    // upper-right corner, clear of the point labels at those corners.
                    GetVolumeLocation(true, nMinX, nMinY, ref oFillPt[0], ref oFillPt[1], ref oSetting);
                    GetVolumeLocation(false, nMaxX, nMaxY, ref oCutPt[0], ref oCutPt[1], ref oSetting);
                    oFillText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sTempFillVolume, oFillPt, nFillOffset);
                    oCutText = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddText(sTempCutVolume, oCutPt, nCutOffset);
                    AcadEntity oEntity = (AcadEntity)(oFillText);
                    EO_General.SetXData(ref oEntity, sXDataName);
                    oFillText = (AcadText)(oEntity);
                    oEntity = (AcadEntity)(oCutText);
                    EO_General.SetXData(ref oEntity, sXDataName);
                    oCutText = (AcadText)(oEntity);
                    oFillText.Layer = nFillLayer;
                    oCutText.Layer = nCutLayer;
                    oFillText.TrueColor = oFillColor;
                    oCutText.TrueColor = oFillColor;
                    oFillText.Alignment = AcAlignment.acAlignmentBottomLeft;
                    oFillText.TextAlignmentPoint = (double[])Utils.CopyArray(oFillPt, new double[2 + 1]);
                    oCutText.Alignment = AcAlignment.acAlignmentTopRight;
                    oCutText.TextAlignmentPoint = (double[])Utils.CopyArray(oCutPt, new double[2 + 1]);
                    oFillText.StyleName = nStyleName;
                    oCutText.StyleName = nStyleName;
                    if (bIfDrawFrameRect)
                        DrawTextFrameRect(ref oFillText, sXDataName);
                    if (bIfDrawFrameRect)
                        DrawTextFrameRect(ref oCutText, sXDataName);
                }
                oFillColor = null;
            }
        }

        /// <summary>
        /// Computes where a volume label goes so it clears the point labels at a cell corner. Fill
        /// sits above the lower-left corner, pushed up by the height of the label in an upper
        /// quadrant. Cut sits below the upper-right corner, pushed down by the height of the label
        /// in a lower quadrant.
        /// </summary>
        public void GetVolumeLocation(bool bIsFill, double nX, double nY, ref double nLocX, ref double nLocY, ref EO_Setting oSetting)
        {
            double nOffsetX;
            double nOffsetY;
            int nGLocIndex, nDLocIndex, nHLocIndex;
            double nHeight = 0.0;
            nOffsetX = 0.8;
            nOffsetY = 2.0;
            nGLocIndex = oSetting.PointGrdLocIndex;
            nDLocIndex = oSetting.PointDgnLocIndex;
            nHLocIndex = oSetting.PointNetLocIndex;
            CheckLocIndex(ref nGLocIndex, ref nDLocIndex, ref nHLocIndex);
            if (bIsFill)
            {
                // The first label in an upper quadrant (index 1 or 3) sets the clearance. Example:
                // after a reset to 2, 3 and 1, the design label (3) supplies its text height.
                if (nGLocIndex == 1 | nGLocIndex == 3)
                {
                    nHeight = oSetting.PointGrdTxtHeight;
                }
                else if (nDLocIndex == 1 | nDLocIndex == 3)
                {
                    nHeight = oSetting.PointDgnTxtHeight;
                }
                else if (nHLocIndex == 1 | nHLocIndex == 3)
                {
                    nHeight = oSetting.PointNetTxtHeight;
                }
                // The fill point is 0.8 right and the label height plus 2.0 above the lower-left
                // corner.
                nLocX = nX + nOffsetX;
                nLocY = nY + nHeight + nOffsetY;
            }
            else
            {
                if (nGLocIndex == 0 | nGLocIndex == 2)
                {
                    nHeight = oSetting.PointGrdTxtHeight;
                }
                else if (nDLocIndex == 0 | nDLocIndex == 2)
                {
                    nHeight = oSetting.PointDgnTxtHeight;
                }
                else if (nHLocIndex == 0 | nHLocIndex == 2)
                {
                    nHeight = oSetting.PointNetTxtHeight;
                }
                // The cut point is mirrored: 0.8 left and the label height plus 2.0 below the
                // upper-right corner.
                nLocX = nX - nOffsetX;
                nLocY = nY - nHeight - nOffsetY;
            }
        }

        /// <summary>
        /// This draws a closed rectangle around a text's bounding box, padded 0.2 on each side, on
        /// the text's layer and tagged with sXDataName.
        /// </summary>
        public void DrawTextFrameRect(ref AcadText oText, string sXDataName)
        {
            object oBoundingMax;
            object oBoundingMin;
            oText.GetBoundingBox(out oBoundingMin, out oBoundingMax);
            var arLinePts = (double[])oBoundingMin;
            var arLinePts2 = (double[])oBoundingMax;
            // Both corners must be three-element points, or no frame is drawn.
            if (Information.UBound(arLinePts, 1) == 2 & Information.UBound(arLinePts2, 1) == 2)
            {
                double nOffsetX;
                double nOffsetY;
                double[] nLinePts = new double[8];
                nOffsetX = 0.2;
                nOffsetY = 0.2;
                nLinePts[0] = arLinePts[0] - nOffsetX;
                nLinePts[1] = arLinePts[1] - nOffsetY;
                nLinePts[2] = arLinePts2[0] + nOffsetX;
                nLinePts[3] = arLinePts[1] - nOffsetY;
                nLinePts[4] = arLinePts2[0] + nOffsetX;
                nLinePts[5] = arLinePts2[1] + nOffsetY;
                nLinePts[6] = arLinePts[0] - nOffsetX;
                nLinePts[7] = arLinePts2[1] + nOffsetY;
                AcadLWPolyline oFillLpline = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddLightWeightPolyline(nLinePts);
                oFillLpline.Layer = oText.Layer;
                oFillLpline.Closed = true;
                var oAcadEnt = (AcadEntity)(oFillLpline);
                EO_General.SetXData(ref oAcadEnt, sXDataName);
                oFillLpline = (AcadLWPolyline)(oAcadEnt);
            }
        }

        /// <summary>
        /// Checks the shapes first: a four-value box, and volume arrays whose second dimension
        /// holds exactly fill and cut. It then draws the dimension axes and the statistics tables,
        /// each of which checks its own setting flag.
        /// </summary>
        public void LabelStat(double[] arBounding, double[,] arVerVolume, double[,] arHorVolume, ref EO_Setting oSetting, string sXDataName, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            if (Information.UBound(arBounding, 1) != 3)
                return;
            // These upper bounds are the column and row counts minus one. The dimension loops run
            // inclusively, giving one dimension per column and per row.
            int nCount0 = Information.UBound(arVerVolume, 1);
            int nCount1 = Information.UBound(arHorVolume, 1);
            if (Information.UBound(arVerVolume, 2) != 1 | Information.UBound(arHorVolume, 2) != 1)
                return;
            LabelStatGridSpaceDim(arBounding, nCount0, nCount1, ref oSetting, sXDataName, ref CurProgressBar, ref TotalProgressBar);
            LabelStatTable(arBounding, arVerVolume, arHorVolume, ref oSetting, sXDataName, ref CurProgressBar, ref TotalProgressBar);
        }

        /// <summary>
        /// This draws one aligned dimension per grid column above the grid and one per grid row to
        /// its right, using oblique ticks and the axis layer and text height. Nothing is drawn
        /// unless DrawStatGridSpace is set.
        /// </summary>
        public void LabelStatGridSpaceDim(double[] arBounding, int nXCount, int nYCount, ref EO_Setting oSetting, string sXDataName, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            short i;
            double nXOffset;
            double nYOffset;
            string nGridSpacLayer;
            double nTxtHeight;
            double[] oGridLinePts = new double[2 + 1];
            double[] coordinatePoties = new double[2 + 1];
            double[] coordinateTxt = new double[2 + 1];

            double nMinX;
            double nMaxX;
            double nMinY;
            double nMaxY;
            double nAxisSpace;
            double nAaxisOffset;
            double nAxisLength;
            double nAxisOffsetLength;
            AcadAcCmColor oFillColor;
            oFillColor = new AcadAcCmColor();
            if (oSetting.DrawStatGridSpace)
            {
                oFillColor.ColorIndex = AcColor.acByLayer;
                nXOffset = oSetting.XSpace;
                nYOffset = oSetting.YSpace;
                nGridSpacLayer = oSetting.StatAxisLayerName;
                nTxtHeight = oSetting.StatAxisTxtHeight;
                nMinX = arBounding[0];
                nMinY = arBounding[1];
                nMaxX = arBounding[2];
                nMaxY = arBounding[3];
                nAxisSpace = oSetting.StatAxisSpace;
                nAaxisOffset = nAxisSpace;
                nAxisLength = oSetting.StatAxisLength;
                nAxisOffsetLength = nAxisLength;
                oGridLinePts[2] = 0.0;
                coordinatePoties[2] = 0.0;
                CurProgressBar.Maximum = nXCount + nYCount + 4;
                CurProgressBar.Value = 0;
                i = 0;
                // This runs nXCount + 1 times. Example: 4 columns give nXCount 3 and dimensions at
                // i = 0 to 3, spanning nMinX to nMinX + 4 × XSpace.
                while (i <= nXCount)
                {
                    oGridLinePts[0] = nMinX + i * nXOffset;
                    // The top axis sits StatAxisSpace above the grid, with its text StatAxisLength
                    // higher.
                    oGridLinePts[1] = nMaxY + nAxisSpace;
                    coordinatePoties[0] = oGridLinePts[0] + nXOffset;
                    coordinatePoties[1] = oGridLinePts[1];
                    coordinateTxt[0] = oGridLinePts[0] + nXOffset / 2;
                    coordinateTxt[1] = oGridLinePts[1] + nAxisOffsetLength;
                    coordinateTxt[2] = 0.0;
                    AcadDimAligned nLinearAxis = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddDimAligned(oGridLinePts, coordinatePoties, coordinateTxt);
                    AcadEntity oEntity = (AcadEntity)(nLinearAxis);
                    EO_General.SetXData(ref oEntity, sXDataName);
                    nLinearAxis = (AcadDimAligned)(oEntity);
                    nLinearAxis.Arrowhead1Type = AcDimArrowheadType.acArrowOblique;
                    nLinearAxis.Arrowhead2Type = AcDimArrowheadType.acArrowOblique;
                    nLinearAxis.TextStyle = oSetting.TextStyleName;
                    nLinearAxis.TextHeight = nTxtHeight;
                    nLinearAxis.Layer = nGridSpacLayer;
                    nLinearAxis.TrueColor = oFillColor;
                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    i = (short)(i + 1);
                }
                i = 0;
                // The right-hand axis sits StatAxisSpace beyond nMaxX, with each dimension
                // covering one row.
                while (i <= nYCount)
                {
                    oGridLinePts[0] = nMaxX + nAaxisOffset;
                    oGridLinePts[1] = nMinY + i * nYOffset;
                    coordinatePoties[0] = oGridLinePts[0];
                    coordinatePoties[1] = oGridLinePts[1] + nYOffset;
                    coordinateTxt[0] = oGridLinePts[0] + nAxisLength;
                    coordinateTxt[1] = oGridLinePts[1] + nYOffset / 2;
                    coordinateTxt[2] = 0.0;
                    AcadDimAligned oYDim = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddDimAligned(oGridLinePts, coordinatePoties, coordinateTxt);
                    AcadEntity oEntity = (AcadEntity)(oYDim);
                    EO_General.SetXData(ref oEntity, sXDataName);
                    oYDim = (AcadDimAligned)(oEntity);
                    oYDim.Arrowhead1Type = AcDimArrowheadType.acArrowOblique;
                    oYDim.Arrowhead2Type = AcDimArrowheadType.acArrowOblique;
                    oYDim.TextStyle = oSetting.TextStyleName;
                    oYDim.TextHeight = nTxtHeight;
                    oYDim.Layer = nGridSpacLayer;
                    oYDim.TrueColor = oFillColor;
                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    i = (short)(i + 1);
                }
                oFillColor = null;
            }
        }

        /// <summary>
        /// This builds two tables: column totals below the grid, lined up under the grid columns,
        /// with a grand total; and row totals to the left, top row first. Nothing is drawn unless
        /// DrawHorVerStatTable is set.
        /// </summary>
        public void LabelStatTable(double[] arBounding, double[,] arVerVolume, double[,] arHorVolume, ref EO_Setting oSetting, string sXDataName, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            int nVerCount;
            int nHorCount;
            double nXOffset;
            double nYOffset;
            string nStatTableLayer;
            string aStatTableStyleName;
            double nTxtHeight;
            double nRowScale;
            double nItemScale;
            double VerVolumeAccumuFillVolume = 0;
            double VerVolumeAccumuCutVolume = 0;
            double[] oStatTablePt = new double[2 + 1];
            double[] HorVolumeExpandTablePt = new double[2 + 1];
            double nStatTablespacing;
            double nStatOffsetY;
            double nMinX;
            double nMinY;
            double nMaxY;
            AcadAcCmColor oFillColor;
            // row
            double itemHeight;
            // column
            double itemWidth;
            oFillColor = new AcadAcCmColor();
            if (oSetting.DrawHorVerStatTable)
            {
                // These are counts minus one. Example: 4 grid columns give nVerCount 3, and the
                // bottom table gets 5 columns, a totals column plus one per grid column.
                nVerCount = Information.UBound(arVerVolume, 1);
                nHorCount = Information.UBound(arHorVolume, 1);
                nXOffset = oSetting.XSpace;
                nYOffset = oSetting.YSpace;
                nStatTableLayer = oSetting.StatTableLayerName;
                aStatTableStyleName = oSetting.StatTableStyleName;
                nTxtHeight = oSetting.StatTableTxtHeight;
                nRowScale = 2.0;
                nItemScale = 9;
                nStatTablespacing = oSetting.StatTableSpace;
                oFillColor.ColorIndex = AcColor.acByLayer;
                oStatTablePt[2] = 0.0;
                HorVolumeExpandTablePt[2] = 0.0;
                nMinX = arBounding[0];
                nMinY = arBounding[1];
                nMaxY = arBounding[3];
                itemHeight = nRowScale * nTxtHeight;
                itemWidth = nItemScale * nTxtHeight;
                nStatOffsetY = nItemScale * nTxtHeight;
                var oModelSpace = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace;
                // The table starts one first-column width (9 × text height) left of nMinX, and
                // that column is set to the same width below. Columns 1 onward then line up with
                // the grid, each XSpace wide.
                oStatTablePt[0] = nMinX - nStatOffsetY/* 列移动 */ ;
                oStatTablePt[1] = nMinY - nStatTablespacing/* 行移动 */ ;
                IAcadTable oGridLineTable = oModelSpace.AddTable(oStatTablePt, 4/* row */, nVerCount + 2, itemHeight, nXOffset);
                oGridLineTable.TitleSuppressed = true;
                oGridLineTable.HeaderSuppressed = true;
                oGridLineTable.UnmergeCells(0, 0, 0, nVerCount + 1);
                var oAcadEnt = (AcadEntity)(oGridLineTable);
                EO_General.SetXData(ref oAcadEnt, sXDataName);
                oGridLineTable = (IAcadTable)(oAcadEnt);
                oGridLineTable.SetColumnWidth(0, nStatOffsetY);
                oGridLineTable.Layer = nStatTableLayer;
                oGridLineTable.StyleName = aStatTableStyleName;
                oGridLineTable.TrueColor = oFillColor;
                CurProgressBar.Maximum = nVerCount + 2;
                CurProgressBar.Value = 0;
                oGridLineTable.RegenerateTableSuppressed = true;
                int n = 0;
                // Columns 0 to nVerCount are summed for the grand totals. Each column n > 0 shows
                // grid column n − 1.
                while (n <= nVerCount + 1)
                {
                    if (n <= nVerCount)
                    {
                        VerVolumeAccumuFillVolume = VerVolumeAccumuFillVolume + arVerVolume[n, 0];
                        VerVolumeAccumuCutVolume = VerVolumeAccumuCutVolume + arVerVolume[n, 1];
                    }

                    if (n > 0)
                    {
                        // In each column, rows 0–1 merge to hold the fill value and rows 2–3 the
                        // cut value, at one decimal.
                        oGridLineTable.MergeCells(0, 1, n, n);
                        oGridLineTable.MergeCells(2, 3, n, n);
                        oGridLineTable.SetText(0, n, EO_General.FormatDouble(arVerVolume[n - 1, 0], 1));
                        oGridLineTable.SetText(2, n, EO_General.FormatDouble(arVerVolume[n - 1, 1], 1));
                        // At the last column, column 0 gets the grand fill total over the fill
                        // label and the grand cut total over the cut label.
                        if (n == nVerCount + 1)
                        {
                            oGridLineTable.SetText(0, 0, EO_General.FormatDouble(VerVolumeAccumuFillVolume, 1));
                            oGridLineTable.SetText(1, 0, Resources.str_EarthWorkConstructionPlanUI_Fill);
                            oGridLineTable.SetText(2, 0, EO_General.FormatDouble(VerVolumeAccumuCutVolume, 1));
                            oGridLineTable.SetText(3, 0, Resources.str_EarthWorkConstructionPlanUI_Cut);
                        }
                    }

                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    n = n + 1;
                }
                oGridLineTable.RegenerateTableSuppressed = false;
                // The side table starts three item widths left of nMinX (itemWidth equals
                // nStatOffsetY). Example: text height 2.5 gives 67.5 to the left, and its two
                // columns end 22.5 short of the grid.
                HorVolumeExpandTablePt[0] = nMinX - 2 * itemWidth - nStatOffsetY;
                // 偏移量
                HorVolumeExpandTablePt[1] = nMaxY;
                // There is one row per grid row, each YSpace high so it lines up with the grid,
                // plus a final label row.
                IAcadTable HorVolumeExpandTable = oModelSpace.AddTable(HorVolumeExpandTablePt, nHorCount + 2, 2, nYOffset, itemWidth);
                HorVolumeExpandTable.TitleSuppressed = true;
                HorVolumeExpandTable.HeaderSuppressed = true;
                HorVolumeExpandTable.UnmergeCells(0, 0, 0, 1);
                oAcadEnt = (AcadEntity)(HorVolumeExpandTable);
                EO_General.SetXData(ref oAcadEnt, sXDataName);
                HorVolumeExpandTable = (IAcadTable)(oAcadEnt);
                // The final label row is set to twice the text height instead of a grid spacing.
                HorVolumeExpandTable.SetRowHeight(nHorCount + 1, nTxtHeight * 2);
                HorVolumeExpandTable.Layer = nStatTableLayer;
                HorVolumeExpandTable.StyleName = aStatTableStyleName;
                HorVolumeExpandTable.TrueColor = oFillColor;
                CurProgressBar.Maximum = nHorCount + 2;
                CurProgressBar.Value = 0;
                HorVolumeExpandTable.RegenerateTableSuppressed = true;
                int i = 0;
                while (i <= nHorCount + 1)
                {
                    if (i < nHorCount + 1)
                    {
                        // Rows are filled from the top, so table row i shows grid row nHorCount −
                        // i. Example: 3 grid rows give table rows 0, 1 and 2 showing grid rows 2,
                        // 1 and 0.
                        HorVolumeExpandTable.SetText(i, 0, EO_General.FormatDouble(arHorVolume[nHorCount - i, 0], 1));
                        HorVolumeExpandTable.SetText(i, 1, EO_General.FormatDouble(arHorVolume[nHorCount - i, 1], 1));
                    }
                    else
                    {
                        HorVolumeExpandTable.SetText(i, 0, Resources.str_EarthWorkConstructionPlanUI_Fill);
                        HorVolumeExpandTable.SetText(i, 1, Resources.str_EarthWorkConstructionPlanUI_Cut);
                    }
                    CurProgressBar.Value = CurProgressBar.Value + 1;
                    TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    i = i + 1;
                }
                HorVolumeExpandTable.RegenerateTableSuppressed = false;
                oFillColor = null;
            }
        }

        /// <summary>
        /// Deletes only the entities tagged with sXDataName on the earthwork layers.
        /// </summary>
        public void DeleteThisEarthWorkEntities(ref EO_Setting oSetting, string sXDataName)
        {
            DeleteEarthWorkEntities(ref oSetting, sXDataName, false);
        }

        /// <summary>
        /// Deletes earthwork entities for every surface pair: the empty tag with bDelAll true
        /// defers the choice to EO_General.IsThisEntity.
        /// </summary>
        public void DeleteAllEarthWorkEntities(ref EO_Setting oSetting)
        {
            DeleteEarthWorkEntities(ref oSetting, "", true);
        }

        /// <summary>
        /// This scans model space for entities on any of the nine configured earthwork layers that
        /// EO_General.IsThisEntity accepts, then deletes them. Items that raise AutoCAD runtime
        /// exceptions are skipped in both phases.
        /// </summary>
        public void DeleteEarthWorkEntities(ref EO_Setting oSetting, string sXDataName, bool bDelAll)
        {
            int nCounter;
            int i;
            AcadObject oTmpAcadObj;
            AcadEntity oTmpEntity;
            Collection oEntityCol = new Collection();
            i = ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.Count;
            nCounter = 0;
            // The scan only collects. Deleting inside this index-based loop would shift the
            // positions of the items not yet visited.
            while (nCounter <= i - 1)
            {
                try
                {
                    oTmpAcadObj = (AcadObject)((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.Item(nCounter);
                    oTmpEntity = (AcadEntity)(oTmpAcadObj);
                    if (oTmpEntity != null)
                    {
                        if (oTmpEntity.Layer == oSetting.GridLineLayerName | oTmpEntity.Layer == oSetting.PointGrdLayerName | oTmpEntity.Layer == oSetting.PointDgnLayerName | oTmpEntity.Layer == oSetting.PointNetLayerName | oTmpEntity.Layer == oSetting.PtSymbolLayerName | oTmpEntity.Layer == oSetting.StatAxisLayerName | oTmpEntity.Layer == oSetting.StatTableLayerName | oTmpEntity.Layer == oSetting.VolumeCutLayerName | oTmpEntity.Layer == oSetting.VolumeFillLayerName)
                        {
                            if (EO_General.IsThisEntity(ref oTmpEntity, sXDataName, bDelAll))
                            {
                                oEntityCol.Add(oTmpEntity);
                            }
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                }
                nCounter = nCounter + 1;
            }
            i = oEntityCol.Count;
            nCounter = 1;
            // Deletion happens in a second pass over the collected entities, so model space
            // indexes no longer matter.
            while (nCounter <= i)
            {
                try
                {
                    oTmpEntity = (AcadEntity)(oEntityCol[nCounter]);
                    if (oTmpEntity != null)
                    {
                        oTmpEntity.Delete();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                }
                nCounter = nCounter + 1;
            }
        }

        /// <summary>
        /// Evaluated once per instance when the instance is constructed, so it refers to the
        /// surfaces collection of the document returned at that moment.
        /// </summary>
        private AeccSurfaces g_oAllSurfs = C13NApplication.AeccXDocument.Surfaces;

        /// <summary>
        /// A static field, assigned once when the type is initialised, so a later change of the
        /// current document is not reflected here.
        /// </summary>
        private static AcadDocument thisDrawing = (AcadDocument)C13NApplication.AeccXDocument;
    }
}
