/*
 * Computes earthwork cut and fill volumes on a rectangular grid between a base surface and a
 * compared surface, and draws the results. DrawEarthWorkSurf creates a temporary TIN volume
 * surface and aligns a grid to the user's origin over the compared surface's bounding box. It
 * samples both elevations at every node through GetElevationAtXY, then gets each cell's volume
 * either from its corner differences with the prism formulas or by clipping the volume surface
 * through GetVolumeEWSurf2006. Cells that carry volume decide which grid lines are drawn, and the
 * optional statistics sum volumes per cell column and row. The 2006 variants get a polygon's
 * volumes by adding a clip boundary to the volume surface, while the 2007 variants ask its
 * statistics for bounded volumes.
 */
using System;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio.EarthWork
{
	public partial class EarthWorkConstructionPlanUI : Form
	{
		/// <summary>
		/// Returns false when the names are unusable, when the volume surface cannot be created, or
		/// when the aligned grid is under one cell in either direction; with statistics on, it also
		/// fails when the span of drawn lines is under one cell. Otherwise it returns true after
		/// drawing. oSetting supplies the spacing, layer, line type, color, approximation flag and
		/// table options. nOriX/nOriY is a point the grid nodes must pass through.
		/// </summary>
		public bool DrawEarthWorkSurf(string sBaseSurfName, string sCompareSurfName, ref EO_Setting oSetting, double nOriX, double nOriY, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
		{
            #region "変数定義"
            //本体：
			//２つのサーフェス作成、体積計測
			//監理：
			//ユーザー入力による挿入基点座標値、格子間隔値
			//監理：
			//サーフェイズ編集し過ぎでサーフエィスがなくなることがある
			//対策：常に新規サーフェイズを作成→後でサーフェイズ全体が削除される
			//（元々のサーフェイズは残る）　　
			
			double[,,] oElevArray;//４隅標高値 ０に１か０が入る
			// These receive each cell's result from the prism or clip calls before being copied
			// into the per-cell arrays.
			double nVolumeFU = 0d;//盛土量ダミー
			double nVolumeCU = 0d;//切土量ダミー
			int i;
			int j;
			int iMax;
			int jMax;
			double nMinX, nMinY, nMaxX, nMaxY;
			double nElev = 0d;
			double nDesignElev = 0d;
			int nAccurateFlag;
			Collection oClippedLWPolylineObjCollect;
			AcadLWPolyline oLWPoly = null;//Nothing
			// Indexed [cell column i, cell row j]. A cell that is never computed stays at zero,
			// and a zero cell draws no grid lines later.
			double[,] nVolumeFUArray;//盛土量
			double[,] nVolumeCUArray;//切土量
			// oRowLogicalArray[i, j] flags the vertical line at node column i across cell row j;
			// oColLogicalArray[j, i] flags the horizontal line at node row j across cell column i.
			bool[,] oRowLogicalArray;
			bool[,] oColLogicalArray;
			string sBoundaryName;
			AeccTinVolumeSurface oTinVolSurf;//サーフェイズ（体積算出用）
			AeccSurface oGrdSurf;
			AeccSurface oDgnSurf;//道路設計サーフェス
			AcadLWPolyline oLWPolyline;//領域設定用LWポリライン　1格子
			AcadAcCmColor oDLWPolylineColor = new AcadAcCmColorClass();
			string sGridLineLayerName;
            int R = 0;
            int G = 0;
            int B = 0;
            double pCutVolume = 0;
            double pFilVolume = 0;
            double[,] nHorVolume;
            double[,] nVolVolume;
            double[] pXY = new double[4];
            #endregion

            // Both names are required and must differ, since the volume surface compares one
            // surface against the other.
            if (((string) sBaseSurfName == "") | ((string) sCompareSurfName == "") | ((string) sBaseSurfName == (string) sCompareSurfName))
			{
				return false;
			}
			// This combined name is passed as the tag to every label and grid line drawn below.
			sBoundaryName = (string) sBaseSurfName + (string) "@" + (string) sCompareSurfName;
			string sDummySurfName = "DynCreate_2007%0302";
			// Every later exit after this point removes the temporary surface by sDummySurfName.
			oTinVolSurf = CreateTinVolumeSurface(sBaseSurfName, sCompareSurfName, sDummySurfName);

            if (oTinVolSurf == null)
			{
				return false;
			}

            oGrdSurf = C13NApplication.AeccXDocument.Surfaces[sBaseSurfName];
            oDgnSurf = C13NApplication.AeccXDocument.Surfaces[sCompareSurfName];
			double nRectXSpace = oSetting.XSpace;
			double nRectYSpace = oSetting.YSpace;
			object MinPoint;
			object MaxPoint;
            // The compared surface's bounding box defines the area the grid has to cover.
            oDgnSurf.GetBoundingBox(out MinPoint, out MaxPoint);
            double nApexX;
            double nApexY;
            double nDgnSurfMaxY;
            double nDgnSurfMaxX;
            double[] minPoints = (double[]) MinPoint;
            double[] maxPoints = (double[]) MaxPoint;
            nApexX = minPoints[0];
            nApexY = minPoints[1];
            nDgnSurfMaxX = maxPoints[0];
            nDgnSurfMaxY = maxPoints[1];
			
            // The apex is moved down to a node an exact number of cells from the origin. Example:
            // origin X 105, box minimum 12, spacing 10 gives Int(9.3) = 9; 12 + 90 is not 105, so
            // iMax becomes 10 and the apex becomes 105 - 100 = 5.
            iMax = (int) Conversion.Int((nOriX - nApexX) / nRectXSpace);
            jMax = (int) Conversion.Int((nOriY - nApexY) / nRectYSpace);
			if (!EO_General.IsEqual(nOriX, nApexX + iMax * nRectXSpace))
			{
				iMax = iMax + 1;
			}
			if (!EO_General.IsEqual(nOriY, nApexY + jMax * nRectYSpace))
			{
				jMax = jMax + 1;
			}
			nApexX = nOriX - iMax * nRectXSpace;//全体入力座標・不足分
			nApexY = nOriY - jMax * nRectYSpace;//全体入力座標・不足分

            // The count is rounded up in the same way from the new apex to the box maximum. With
            // apex 5 and maximum 88, (88 - 5) / 10 gives 8; 85 is not 88, so iMax becomes 9 and
            // the grid ends at 95.
            iMax = (int) Conversion.Int((nDgnSurfMaxX - nApexX) / nRectXSpace);
            jMax = (int) Conversion.Int((nDgnSurfMaxY - nApexY) / nRectYSpace);//全体幅の整数倍としてその終点を出す
			if (!EO_General.IsEqual(nDgnSurfMaxX, nApexX + iMax * nRectXSpace))
			{
				iMax = iMax + 1;
			}
			if (!EO_General.IsEqual(nDgnSurfMaxY, nApexY + jMax * nRectYSpace))
			{
				jMax = jMax + 1;
			}
			// From here, iMax and jMax count cells, and the node indices run from 0 to iMax and
			// from 0 to jMax.
			nDgnSurfMaxX = nApexX + iMax * nRectXSpace;
			nDgnSurfMaxY = nApexY + jMax * nRectYSpace;
			// A surface narrower than one cell in either direction leaves nothing to draw. The
			// temporary volume surface already created is removed first.
			if (((iMax < 1) | (jMax < 1)))
			{
				C13NApplication.AeccXDocument.Surfaces.Remove(sDummySurfName);
				return false;
			}

            // A color other than -1 is split into RGB and applied as a true color; -1 leaves the
            // lines colored ByLayer.
            if (Utilities.EarthWorkSetting.GridLineColor != -1)
            {
                Utilities.EarthWorkSetting.GetRGBValue(oSetting.GridLineColor, ref R, ref G, ref B);
                oDLWPolylineColor.SetRGB(R, G, B);
            }
            else
            {
                oDLWPolylineColor.ColorIndex = AcColor.acByLayer;
            }
			sGridLineLayerName = oSetting.GridLineLayerName;
			CurProgressBar.Maximum = (iMax + 1) * (jMax + 1);
			// The count covers the node samples, the per-cell passes, and one step per possible
			// vertical and horizontal line. Example: iMax 3 and jMax 2 give 12 + 30 + 8 + 9 = 59.
			TotalProgressBar.Maximum = (iMax + 1) * (jMax + 1) + 5 * iMax * jMax + (iMax + 1) * jMax + iMax * (jMax + 1);
			if ((oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace))
			{
				TotalProgressBar.Maximum = TotalProgressBar.Maximum + iMax * jMax;
				if (oSetting.DrawStatGridSpace)
				{
					TotalProgressBar.Maximum = TotalProgressBar.Maximum + iMax + jMax + 4;
				}
				if (oSetting.DrawHorVerStatTable)
				{
					TotalProgressBar.Maximum = TotalProgressBar.Maximum + iMax + jMax + 4;
				}
			}
			CurProgressBar.Value = 0;
			TotalProgressBar.Value = 0;
			nVolumeFUArray = new double[iMax, jMax];
			nVolumeCUArray = new double[iMax, jMax];
			oRowLogicalArray = new bool[iMax + 1, jMax];
			oColLogicalArray = new bool[jMax + 1, iMax];
			// In the third index, 0 holds 1 when both surfaces gave an elevation, 1 holds the
			// ground elevation and 2 holds the design elevation.
			oElevArray = new double[iMax + 1,jMax + 1,3];
			nAccurateFlag = oSetting.NearArithmeticFlag;//ユーザー入力による近似方式
			// Each node is sampled at its lower-left coordinates (nMinX, nMinY). Only nodes where
			// both elevations are determined get a point label.
			for (i = 0; i <= iMax; i = i + 1)
			{
				nMinX = nApexX + i * nRectXSpace;
				nMaxX = nMinX + nRectXSpace;
				for (j = 0; j <= jMax; j = j + 1)
				{
					nMinY = nApexY + j * nRectYSpace;
					nMaxY = nMinY + nRectYSpace;
                    if (this.GetElevationAtXY(ref oGrdSurf, ref oDgnSurf, nMinX, nMinY, ref nElev, ref nDesignElev))
                    {
                        oElevArray[i, j, 0] = 1d;
                        oElevArray[i, j, 1] = nElev;
                        oElevArray[i, j, 2] = nDesignElev;
                        LabelPoint(nMinX, nMinY, nElev, nDesignElev, ref oSetting, sBoundaryName);
                    }
                    else  // It is not determined elevation in this coordinate
                    {
                        // Flag 0 keeps this node out of the corner-difference path. The stored
                        // elevations are whatever GetElevationAtXY left in nElev and nDesignElev.
                        oElevArray[i, j, 0] = 0d;
                        oElevArray[i, j, 1] = nElev;
                        oElevArray[i, j, 2] = nDesignElev;
                    }

					CurProgressBar.Value = CurProgressBar.Value + 1;
					TotalProgressBar.Value = TotalProgressBar.Value + 1;
				}
			}

            oClippedLWPolylineObjCollect = new Collection();
			CurProgressBar.Maximum = iMax * jMax;
			CurProgressBar.Value = 0;
			double[] nVolCut = new double[5];
			double[] nWork = new double[4];
			for (i = 0; i <= iMax - 1; i = i + 1)
			{
				nMinX = nApexX + i * nRectXSpace;
				nMaxX = nMinX + nRectXSpace;
				for (j = 0; j <= jMax - 1; j = j + 1)
				{
					nMinY = nApexY + j * nRectYSpace;
					nMaxY = nMinY + nRectYSpace;
					// A cell is processed when at least one of its corners has elevations; a cell
					// with none keeps zero volume.
					if (((oElevArray[i,j,0] == 1d) | (oElevArray[i,j + 1,0] == 1d) | (oElevArray[i + 1,j + 1,0] == 1d) | (oElevArray[i + 1,j,0] == 1d)))
					{
						// With AccurateCalculate off and all four corners valid, the volume comes
						// from the corner height differences. Otherwise the cell is clipped out of
						// the volume surface.
						if (!oSetting.AccurateCalculate && ((oElevArray[i,j,0] == 1d) & (oElevArray[i,j + 1,0] == 1d)& (oElevArray[i + 1,j + 1,0] == 1d) & (oElevArray[i + 1,j,0] == 1d)))
						{
							// nVolCut[1] to [4] hold design minus ground at the corners,
							// counter-clockwise from lower-left; index 0 is not set here. Example:
							// ground 10.0 and design 10.5 give 0.5.
							nVolCut[1] = oElevArray[i,j,2] - oElevArray[i,j,1];
							nVolCut[2] = oElevArray[i + 1,j,2] - oElevArray[i + 1,j,1];
							nVolCut[3] = oElevArray[i + 1,j + 1,2] - oElevArray[i + 1,j + 1,1];
							nVolCut[4] = oElevArray[i,j + 1,2] - oElevArray[i,j + 1,1];
							// The approximation flag is used only for square cells: flag 0 uses
							// four prisms, and flags 1 to 3 are passed to the three-prism method.
							// Non-square cells always use four prisms.
							if (EO_General.IsEqual(nRectXSpace, nRectYSpace))
							{
								switch (nAccurateFlag)
								{
                                    case 0:
										EO_Arithmetic.FourPrismNearArithmetic(nRectXSpace, nRectYSpace, nVolCut, ref nVolumeFU, ref nVolumeCU);
										break;

                                    case 1:
										EO_Arithmetic.ThreePrismNearArithmetic(nRectXSpace, nVolCut, nAccurateFlag, ref nVolumeFU, ref nVolumeCU);
										break;

                                    case 2:
										EO_Arithmetic.ThreePrismNearArithmetic(nRectXSpace, nVolCut, nAccurateFlag, ref nVolumeFU, ref nVolumeCU);
										break;

                                    case 3:
										EO_Arithmetic.ThreePrismNearArithmetic(nRectXSpace, nVolCut, nAccurateFlag, ref nVolumeFU, ref nVolumeCU);
										break;
								}
							}
							else
							{
								EO_Arithmetic.FourPrismNearArithmetic(nRectXSpace, nRectYSpace, nVolCut, ref nVolumeFU, ref nVolumeCU);
							}
							// nWork is ordered minX, maxX, minY, maxY, the same order
							// GetVolumeEWSurf2006 passes to LabelVolume.
							nWork[0] = nMinX;
							nWork[1] = nMaxX;
							nWork[2] = nMinY;
							nWork[3] = nMaxY;
							LabelVolume(nWork, nVolumeFU, nVolumeCU, ref oSetting, sBoundaryName);
							nVolumeFUArray[i,j] = nVolumeFU;
							nVolumeCUArray[i,j] = nVolumeCU;
						}
						else
						{
							// Reset so that a clip which fails before creating its polyline does
							// not add the previous cell's polyline to the deletion list again.
							oLWPoly = null;
							// The clip call labels the cell itself. When it returns false, the
							// arrays keep zero for this cell.
							if (GetVolumeEWSurf2006(ref oTinVolSurf, nMinX, nMinY, nMaxX, nMaxY, i, j, ref oSetting, sBoundaryName, ref oLWPoly, ref nVolumeFU, ref nVolumeCU))
							{
								nVolumeFUArray[i,j] = nVolumeFU;
								nVolumeCUArray[i,j] = nVolumeCU;
							}
							if (oLWPoly != null)
								oClippedLWPolylineObjCollect.Add(oLWPoly, (string) null, null, null);
						}
					}
					CurProgressBar.Value = CurProgressBar.Value + 1;
					TotalProgressBar.Value = TotalProgressBar.Value + 1;
				}
			}
            // The polylines created for clipping are deleted once every cell volume is in. The
            // Collection is 1-based, so the loop starts at 1.
            int i0 = oClippedLWPolylineObjCollect.Count;
			for (i = 1; i <= i0; i = i + 1)
			{
                AcadEntity oDeleteObj = (AcadEntity)oClippedLWPolylineObjCollect[i];
				if (oDeleteObj != null)
				{
                    oDeleteObj.Delete();
				}
			}
			oClippedLWPolylineObjCollect = null;
			CurProgressBar.Maximum = 2 * iMax * jMax;
			CurProgressBar.Value = 0;
			for (i = 0; i <= iMax - 1; i = i + 1)
			{
				for (j = 0; j <= jMax - 1; j = j + 1)
				{
					// Both side edges of a cell with any non-zero fill or cut are flagged, so an
					// edge shared by two active cells gets one line.
					if (((oElevArray[i,j,0] == 1d) | (oElevArray[i,j + 1,0] == 1d) | (oElevArray[i + 1,j + 1,0] == 1d) | (oElevArray[i + 1,j,0] == 1d)))//if 各ノードに図化対象になるか否かのデータが入る、 True or False
					{
						if (EO_General.IsNotEqual(nVolumeFUArray[i,j], 0d) | EO_General.IsNotEqual(nVolumeCUArray[i,j], 0d))
						{
							oRowLogicalArray[i,j] = true;
							oRowLogicalArray[i + 1,j] = true;
						}
					}
					CurProgressBar.Value = CurProgressBar.Value + 1;
					TotalProgressBar.Value = TotalProgressBar.Value + 1;
				}
			}
			for (j = 0; j <= jMax - 1; j = j + 1)
			{
				for (i = 0; i <= iMax - 1; i = i + 1)
				{
					// Same test for horizontal lines, flagging the bottom (j) and top (j + 1)
					// edges of the cell.
					if (oElevArray[i,j,0] == 1d | oElevArray[i,j + 1,0] == 1d | oElevArray[i + 1,j + 1,0] == 1d | oElevArray[i + 1,j,0] == 1d)
					{
						if (EO_General.IsNotEqual(nVolumeFUArray[i,j], 0d) | EO_General.IsNotEqual(nVolumeCUArray[i,j], 0d))
						{
							oColLogicalArray[j,i] = true;
							oColLogicalArray[j + 1,i] = true;
						}
					}
					CurProgressBar.Value = CurProgressBar.Value + 1;
					TotalProgressBar.Value = TotalProgressBar.Value + 1;
				}
			}
			nWork = new double[4];
			// These record the outermost node columns and rows that carry lines; they bound the
			// statistics tables.
			int iStartGrid = -1;
			int iEndGrid = -1;
			int jStartGrid = -1;
			int jEndGrid = -1;
			CurProgressBar.Maximum = (iMax + 1) * jMax + iMax * (jMax + 1);
			CurProgressBar.Value = 0;
			// One vertical segment is drawn for each flagged node column and cell row. Because
			// columns are scanned upward, iStartGrid ends up as the first column with a line.
			for (i = 0; i <= iMax; i = i + 1)
			{
				nMinX = nApexX + i * nRectXSpace;
				for (j = 0; j <= jMax - 1; j = j + 1)
				{
					nMinY = nApexY + j * nRectYSpace;
					nMaxY = nMinY + nRectYSpace;
					if (oRowLogicalArray[i,j])
					{
						if (iStartGrid == -1)
							iStartGrid = i;
						nWork[0] = nMinX;
						nWork[1] = nMinY;
						nWork[2] = nMinX;
						nWork[3] = nMaxY;
						oLWPolyline = EO_General.AddGridLine(nWork, 0d, sGridLineLayerName, sBoundaryName);
                        oLWPolyline.Linetype = oSetting.GridLineTypeName;
                        oLWPolyline.TrueColor = oDLWPolylineColor;

                        // When grid_line is false the line is still created, only hidden. A
                        // non-zero rotation_angle_value turns each line about Utilities.BasePoint.
                        if(!grid_line)
                            oLWPolyline.Visible= false;

                        if(rotation_angle_value != 0)
                        {
                            oLWPolyline.Rotate(Utilities.BasePoint, rotation_angle_value);
                        }
					}
					CurProgressBar.Value = CurProgressBar.Value + 1;
					TotalProgressBar.Value = TotalProgressBar.Value + 1;
				}
			}
			// Scans the node columns from iMax downward. The first flagged column sets iEndGrid,
			// and the -1 check stops it from being overwritten.
			for (i = iMax; i >= 0; i = i + -1)
			{
				for (j = 0; j <= jMax - 1; j = j + 1)
				{
					if (oRowLogicalArray[i,j] & iEndGrid == -1)
					{
						iEndGrid = i;
						break;
					}
				}
				if (j < jMax - 1)
					break;
			}
			// Horizontal lines follow the same pattern, from (minX, y) to (maxX, y), and
			// jStartGrid becomes the lowest node row with a line.
			for (j = 0; j <= jMax; j = j + 1)
			{
				nMinY = nApexY + j * nRectYSpace;
				for (i = 0; i <= iMax - 1; i = i + 1)
				{
					nMinX = nApexX + i * nRectXSpace;
					nMaxX = nMinX + nRectXSpace;
					if (oColLogicalArray[j,i])
					{
						if (jStartGrid == -1)
						{
							jStartGrid = j;
						}
						nWork[0] = nMinX;
						nWork[1] = nMinY;
						nWork[2] = nMaxX;
						nWork[3] = nMinY;
						oLWPolyline = EO_General.AddGridLine(nWork, 0d, sGridLineLayerName, sBoundaryName);
						oLWPolyline.Linetype = oSetting.GridLineTypeName;
                        oLWPolyline.TrueColor = oDLWPolylineColor;

                        if(!grid_line)
                            oLWPolyline.Visible= false;

                        if(rotation_angle_value != 0)
                        {
                            oLWPolyline.Rotate(Utilities.BasePoint, rotation_angle_value);
                        }
					}
					CurProgressBar.Value = CurProgressBar.Value + 1;
					TotalProgressBar.Value = TotalProgressBar.Value + 1;
				}
			}
			// Mirrors the column scan to find jEndGrid, the highest node row with a line.
			for (j = jMax; j >= 0; j = j + -1)
			{
				for (i = 0; i <= iMax - 1; i = i + 1)
				{
					if (oColLogicalArray[j,i] & jEndGrid == -1)
					{
						jEndGrid = j;
						break;
					}
				}
				if (i < iMax - 1)
					break;
			}
			if (oSetting.DrawHorVerStatTable | oSetting.DrawStatGridSpace)
			{
                double nMinStatX = 0d;
                double nMinStatY = 0d;
                double nMaxStatX = 0d;
                double nMaxStatY = 0d;
				// An index still at -1 means no line was drawn, and it leaves that extent
				// coordinate at 0.
				if (iStartGrid != -1)
				{
					nMinStatX = nApexX + iStartGrid * nRectXSpace;
				}
				if (iEndGrid != -1)
				{
                    nMaxStatX = nApexX + iEndGrid * nRectXSpace;
				}
				if (jStartGrid != -1)
				{
					nMinStatY = nApexY + jStartGrid * nRectYSpace;
				}
				if (jEndGrid != -1)
				{
					nMaxStatY = nApexY + jEndGrid * nRectYSpace;
				}
                // iMax and jMax are redefined as the number of cells between the outermost lines,
                // and the sums below offset their indices by the start values. Example: lines at
                // columns 2 through 6 give iMax 4, covering cells 2 to 5.
                iMax = iEndGrid - iStartGrid;
                jMax = jEndGrid - jStartGrid;
				// When no lines were drawn, both ends are -1, the difference is 0, and the
				// temporary surface is removed before failing.
				if (iMax < 1 | jMax < 1)
				{
					C13NApplication.AeccXDocument.Surfaces.Remove(sDummySurfName);
					return false;
				}
				nHorVolume = new double[iMax,2];
				nVolVolume = new double[jMax,2];
                CurProgressBar.Maximum = 2 * iMax * jMax;
                CurProgressBar.Value = 0;

                // nHorVolume holds the sum over all rows for each cell column, with slot 0 for
                // fill and slot 1 for cut.
                for (i = 0; i <= iMax - 1; i = i + 1)
                {
                    pCutVolume = 0d;
                    pFilVolume = 0d;
                    for (j = 0; j <= jMax - 1; j = j + 1)
                    {
                        pCutVolume = pCutVolume + nVolumeCUArray[i + iStartGrid, j + jStartGrid];
                        pFilVolume = pFilVolume + nVolumeFUArray[i + iStartGrid, j + jStartGrid];
                        CurProgressBar.Value = CurProgressBar.Value + 1;
                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }
                    nHorVolume[i, 0] = pFilVolume;
                    nHorVolume[i, 1] = pCutVolume;
                }

                // nVolVolume holds the sum over all columns for each cell row; here i runs over
                // rows and j over columns.
                for (i = 0; i <= jMax - 1; i = i + 1)
                {
                    pCutVolume = 0d;
                    pFilVolume = 0d;
                    for (j = 0; j <= iMax - 1; j = j + 1)
                    {
                        pCutVolume = pCutVolume + nVolumeCUArray[j + iStartGrid, i + jStartGrid];
                        pFilVolume = pFilVolume + nVolumeFUArray[j + iStartGrid, i + jStartGrid];
                        CurProgressBar.Value = CurProgressBar.Value + 1;
                        TotalProgressBar.Value = TotalProgressBar.Value + 1;
                    }
                    nVolVolume[i, 0] = pFilVolume;
                    nVolVolume[i, 1] = pCutVolume;
                }

                // pXY gives the statistics extent in the order minX, minY, maxX, maxY.
                pXY[0] = nMinStatX;
                pXY[1] = nMinStatY;
                pXY[2] = nMaxStatX;
                pXY[3] = nMaxStatY;
                LabelStat(pXY, nHorVolume, nVolVolume, ref oSetting, sBoundaryName, ref CurProgressBar, ref TotalProgressBar);
			}

            // The total bar is forced to full, whatever step count was estimated above.
            TotalProgressBar.Value = TotalProgressBar.Maximum;
			C13NApplication.AeccXDocument.Surfaces.Remove(sDummySurfName);

			return true;
		}
		
		private void FindLinePosition(AeccSurface surface, double MinY, double MaxY, Direction find_direction)
        {
        }

        /// <summary>
        /// Clips the volume surface with a closed polygon given as flat x,y pairs and reads the
        /// fill and cut volumes. A UBound of at least 5 means six values, or three vertices. The
        /// polyline goes on the grid line layer, is tagged with sXDataName, and is returned through
        /// oPline so the caller can delete it. An AutoCAD runtime error leaves the result false.
        /// </summary>
        public bool GetVolumeEWPline2006(ref AeccTinVolumeSurface oTinVolSurf, ref double[] oPtObject, int i, int j, ref EO_Setting oSetting, string sXDataName, ref AcadLWPolyline oPline, ref double nFillVolume, ref double nCutVolume)
        {
            bool functionReturnValue = false; // 集計できた場合はTrueを返す
            int n;
            AeccTinVolumeSurfaceStatistics oEarthVolStat;
            string sBoundaryName;

            if (oTinVolSurf != null)
            {
                if (Information.UBound(oPtObject, 1) >= 5)
                {
                    oEarthVolStat = oTinVolSurf.Statistics;
                    if (oEarthVolStat != null)//サーフェイスでない場合 null
                    {
                        try
                        {
                            oPline = (AcadLWPolyline)(((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddLightWeightPolyline(oPtObject));
                            oPline.Layer = oSetting.GridLineLayerName;
                            oPline.Closed = true;
                            AcadEntity with_1 = (AcadEntity) oPline;
                            EO_General.SetXData(ref  with_1, sXDataName);
                            oPline = (AcadLWPolyline) with_1;

                            // Once there are more than 20 boundaries, each pass removes the
                            // boundary at position 1 while n stays at most Count - 1. Count is
                            // reread on every pass, so starting from 21 the loop removes 10 and
                            // leaves 11.
                            if (oTinVolSurf.Boundaries.Count > 20)
                            {
                                for (n = 1; n <= oTinVolSurf.Boundaries.Count - 1; n += 1)
                                {
                                    oTinVolSurf.Boundaries.Remove(1, AeccDeleteDefinitionFromType.aeccBoundaries);
                                }
                            }

                            // i and j are joined without a separator, so cells (1, 12) and (11, 2)
                            // both produce "Boy112".
                            sBoundaryName = "Boy" + i + j;
                            try
                            {
                                oTinVolSurf.Boundaries.Add((AcadEntity)oPline, sBoundaryName, AeccBoundaryType.aeccBoundaryDataClip, true, 1d);
                            }
                            catch (SystemException)
                            {
                                // If the first Add throws, the current tick count is appended to
                                // the name and Add is tried once more. A second failure is
                                // swallowed, and the volumes are still read and true returned.
                                sBoundaryName = sBoundaryName + System.DateTime.Now.Ticks;
                                try
                                {
                                    oTinVolSurf.Boundaries.Add((AcadEntity)oPline, sBoundaryName, AeccBoundaryType.aeccBoundaryDataClip, true, 1d);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            nFillVolume = oEarthVolStat.FillVolume;
                            nCutVolume = oEarthVolStat.CutVolume;
                            functionReturnValue = true;
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception)
                        {
                        }
                    }
                }
            }

            return functionReturnValue;
        }
		
		/// <summary>
		/// Rectangle form of the polygon clip: it builds the four cell corners, adds the clip
		/// boundary, reads the volumes and labels the cell. A failing Add is not retried here. Only
		/// AutoCAD runtime exceptions are caught, and they return false; other exception types
		/// propagate.
		/// </summary>
		public bool GetVolumeEWSurf2006(ref AeccTinVolumeSurface oTinVolSurf, double nMinX, double nMinY, double nMaxX, double nMaxY, int i, int j, ref EO_Setting oSetting, string sXDataName, ref AcadLWPolyline oPline, ref double nFillVolume, ref double nCutVolume)
		{
			bool functionReturnValue = false; // 集計できた場合はTrueを返す
		
			int n;
			AeccTinVolumeSurfaceStatistics oEarthVolStat;
			string sBoundaryName;
			double[] pPtCoordinates = new double[4];

            // The label extent uses the order minX, maxX, minY, maxY.
            pPtCoordinates[0] = nMinX;
            pPtCoordinates[1] = nMaxX;
            pPtCoordinates[2] = nMinY;
            pPtCoordinates[3] = nMaxY;

            double[] ptObjectCoordinates = new double[8];
			if (oTinVolSurf != null)
			{
                // The vertices are x,y pairs in the order lower-left, lower-right, upper-right,
                // upper-left.
                ptObjectCoordinates[0] = nMinX;
                ptObjectCoordinates[1] = nMinY;
                ptObjectCoordinates[2] = nMaxX;
                ptObjectCoordinates[3] = nMinY;
                ptObjectCoordinates[4] = nMaxX;
                ptObjectCoordinates[5] = nMaxY;
                ptObjectCoordinates[6] = nMinX;
                ptObjectCoordinates[7] = nMaxY;
                oEarthVolStat = oTinVolSurf.Statistics;
				if (oEarthVolStat != null)
				{
					try
					{
						oPline = (AcadLWPolyline) ((AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddLightWeightPolyline(ptObjectCoordinates);
                        oPline.Layer = oSetting.GridLineLayerName;
						oPline.Closed = true;
                        AcadEntity with_1 = (AcadEntity) oPline;
                        EO_General.SetXData(ref with_1, sXDataName);
						oPline = (AcadLWPolyline) with_1;
                        // This is a buddha code for avoiding map3d interior exception error that occur next code 
                        // when the boundary count reach up to specific number
						if ((oTinVolSurf.Boundaries.Count > 20))
						{
							for (n = 1; n <= oTinVolSurf.Boundaries.Count - 1; n += 1)
							{
								oTinVolSurf.Boundaries.Remove(1, AeccDeleteDefinitionFromType.aeccBoundaries);
							}
						}
						sBoundaryName = "Boy" + i + j;
                        oTinVolSurf.Boundaries.Add((AcadEntity)oPline, sBoundaryName, AeccBoundaryType.aeccBoundaryDataClip, true, 1d);
						nFillVolume = oEarthVolStat.FillVolume;
						nCutVolume = oEarthVolStat.CutVolume;
						LabelVolume(pPtCoordinates, nFillVolume, nCutVolume, ref oSetting, sXDataName);
						functionReturnValue = true;
					}
					catch (Autodesk.AutoCAD.Runtime.Exception)
					{
						return functionReturnValue;
					}
				}

			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Gets the volumes inside a polygon from BoundedVolumes, without creating a polyline or
		/// boundary. It needs an even count of at least six values. Example: UBound 7 gives eight
		/// values and four points at z 0, while UBound 6 (seven values) fails the parity check and
		/// returns false.
		/// </summary>
		public bool GetVolumeEWPline2007(ref AeccTinVolumeSurface oTinVolSurf, ref double[] oPtObject, ref EO_Setting oSetting, string sXDataName, ref double nFillVolume, ref double nCutVolume)
        {
            bool functionReturnValue = false; // 集計できた場合はTrueを返す
            int i;
            int ubound_size;
            AeccTinVolumeSurfaceStatistics oEarthVolStat;
            object[] oBoundaryConstraints;
            double dDynamicVolume;
            double[] pPtCoordinate = new double[3];

            if (oTinVolSurf != null)
            {
                ubound_size = Information.UBound(oPtObject, 1);
                if (ubound_size >= 5)
                {
                    oEarthVolStat = oTinVolSurf.Statistics;
                    if ((oEarthVolStat != null) && Conversion.Int((((ubound_size + 1) / 2))) * 2 == ubound_size + 1)
                    {
                        // The length is the number of pairs; for UBound 7 that is (7 + 1) / 2 = 4.
                        oBoundaryConstraints = new object[System.Convert.ToInt32((Conversion.Int(((ubound_size + 1) / 2)) - 1)) + 1];
                        for (i = 0; i <= ubound_size - 1; i = i + 2)
                        {
                            pPtCoordinate[0] = oPtObject[i];
                            pPtCoordinate[1] = oPtObject[i + 1];
                            pPtCoordinate[2] = 0;
                            // CopyArray copies into a fresh three-element array, so each vertex
                            // keeps its own values even though pPtCoordinate is reused.
                            oBoundaryConstraints[Conversion.Int(i / 2)] = Utils.CopyArray(pPtCoordinate, new double[2 + 1]);
                        }
                        // The outputs come in the order dDynamicVolume, cut, fill, so cut and fill
                        // land directly in the caller's refs.
                        oEarthVolStat.BoundedVolumes(oBoundaryConstraints, out dDynamicVolume, out nCutVolume, out nFillVolume);
                        functionReturnValue = true;
                    }
                }
            }

            return functionReturnValue;
        }
		
		/// <summary>
		/// Rectangle form of the bounded-volume query, which also labels the cell. The result is
		/// set to true as soon as the statistics exist, before BoundedVolumes runs, and any
		/// exception that BoundedVolumes throws is not caught here.
		/// </summary>
		public bool GetVolumeEWSurf2007(ref AeccTinVolumeSurface oTinVolSurf, double nMinX, double nMinY, double nMaxX, double nMaxY, ref EO_Setting oSetting, string sXDataName, ref double nFillVolume, ref double nCutVolume)
        {
            bool functionReturnValue = false; // 集計できた場合はTrueを返す
            double[] pCoordinates = new double[4];
            object[] oPtVertices;

            AeccTinVolumeSurfaceStatistics oEarthVolStat;

            double[] ptObjectCoordinates = new double[3];
			double dDynamicVolume;
			
			if (oTinVolSurf != null)
			{
                oEarthVolStat = oTinVolSurf.Statistics;
				if (oEarthVolStat != null)
				{
					// Holds the four corners counter-clockwise from lower-left, each copied from
					// the reused buffer.
					oPtVertices = new object[4];
					functionReturnValue = true;
					ptObjectCoordinates[0] = nMinX;
					ptObjectCoordinates[1] = nMinY;
					ptObjectCoordinates[2] = 0d;//配列を初期化している
					oPtVertices[0] = Utils.CopyArray(ptObjectCoordinates, new double[2 + 1]);//Clone代用コピー関数のはず
					ptObjectCoordinates[0] = nMaxX;
					ptObjectCoordinates[1] = nMinY;
					ptObjectCoordinates[2] = 0d;
					oPtVertices[1] = Utils.CopyArray(ptObjectCoordinates, new double[2 + 1]);
					ptObjectCoordinates[0] = nMaxX;
					ptObjectCoordinates[1] = nMaxY;
					ptObjectCoordinates[2] = 0d;
					oPtVertices[2] = Utils.CopyArray(ptObjectCoordinates, new double[2 + 1]);
					ptObjectCoordinates[0] = nMinX;
					ptObjectCoordinates[1] = nMaxY;
					ptObjectCoordinates[2] = 0d;
					oPtVertices[3] = Utils.CopyArray(ptObjectCoordinates, new double[2 + 1]);
					pCoordinates[0] = nMinX;
                    pCoordinates[1] = nMaxX;
                    pCoordinates[2] = nMinY;
                    pCoordinates[3] = nMaxY;

                    oEarthVolStat.BoundedVolumes(oPtVertices, out dDynamicVolume, out nCutVolume, out nFillVolume);

                    LabelVolume(pCoordinates, nFillVolume, nCutVolume, ref oSetting, sXDataName);
				}

			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Samples both surfaces at one point and returns true only when neither returns the
		/// -99999.99 marker. Exceptions are swallowed and give false. In that case nGrdElev may
		/// already hold a new value if the design lookup was the one that threw.
		/// </summary>
		public bool GetElevationAtXY(ref AeccSurface oGrdSurf, ref AeccSurface oDgnSurf, double nX, double nY, ref double nGrdElev, ref double nDgnElev)
		{
			bool functionReturnValue = false; // 正常に取得できた場合はTrueを返す
			const double INDETERMINATE_ELEVATION = -99999.99d;
            try
            {
                nGrdElev = oGrdSurf.FindElevationAtXY(nX, nY);
                nDgnElev = oDgnSurf.FindElevationAtXY(nX, nY);
                if (Utilities.IsEqual(nGrdElev, INDETERMINATE_ELEVATION) || Utilities.IsEqual(nDgnElev, INDETERMINATE_ELEVATION))
                {
                    functionReturnValue = false;
                }
                else
                {
                    functionReturnValue = true;
                }
            }
            catch
            {
            }
			return functionReturnValue;
		}
	}
}
