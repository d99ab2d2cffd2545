/*
 * Draws the earthwork grid annotations for a pair of surfaces and runs the dialog that chooses
 * them. The form's handlers collect a surface pair, a base-point corner or picked point, and an
 * optional closed boundary. DrawEarthWork then turns these into an origin and a tag name, deletes
 * entities already tagged for that pair, and hands off to the drawing routines. The labelling
 * methods (LabelStat, DrawTextFrameRect, GetVolumeLocation) add dimensions, tables and frames to
 * model space. Each added entity is tagged with the pair name through EO_General.SetXData, so
 * DeleteEarthWorkEntities can find it later, and is rotated by rotation_angle_value.
 */
using System;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Microsoft.VisualBasic;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

namespace BelriRio.EarthWork
{
    public partial class EarthWorkConstructionPlanUI : Form
    {
        #region Methods

        /// <summary>
        /// Places a volume label beside a grid point at (nX, nY). When bIsFill is set, it takes the
        /// text height of the first label kind (grid, then design, then network) whose adjusted
        /// index is 1 or 3, and offsets up and right: for example nX=100, nY=50, grid index 1 and
        /// height 2.5 give (100.8, 54.5). Otherwise it looks for index 0 or 2 and offsets down and
        /// left by the same margins. If no index matches, the height stays 0, so only the margins
        /// apply.
        /// </summary>
        public void GetVolumeLocation(bool bIsFill, double nX, double nY, ref double nLocX, ref double nLocY, ref BelriRio.EarthWork.EO_Setting oSetting)
        {
            double cfMargin = 0.8, cfMarginBounding = 2.0;
            int gridPointIndex = oSetting.PointGrdLocIndex;
            int designPointIndex = oSetting.PointDgnLocIndex;
            int networkPointIndex = oSetting.PointNetLocIndex;
            double textHeigth = 0;

            // The indices are normalised by CheckLocIndex before the comparisons below, so only
            // the adjusted values decide which text height is used.
            CheckLocIndex(ref gridPointIndex, ref designPointIndex, ref networkPointIndex);
            if (bIsFill)
            {
                if (gridPointIndex == 1 || gridPointIndex == 3)
                    textHeigth = oSetting.PointGrdTxtHeight;
                else if (designPointIndex == 1 || designPointIndex == 3)
                    textHeigth = oSetting.PointDgnTxtHeight;
                else if (networkPointIndex == 1 || networkPointIndex == 3)
                    textHeigth = oSetting.PointNetTxtHeight;

                nLocX = nX + cfMargin;
                nLocY = nY + textHeigth + cfMarginBounding;
            }
            else
            {
                if (gridPointIndex == 0 || gridPointIndex == 2)
                    textHeigth = oSetting.PointGrdTxtHeight;
                else if (designPointIndex == 0 || designPointIndex == 2)
                    textHeigth = oSetting.PointDgnTxtHeight;
                else if (networkPointIndex == 0 || networkPointIndex == 2)
                    textHeigth = oSetting.PointNetTxtHeight;

                nLocX = nX - cfMargin;
                nLocY = nY - textHeigth - cfMarginBounding;
            }
        }

        /// <summary>
        /// Draws a closed rectangle around oText, padded by 0.2 on every side, on the text's layer
        /// and tagged with sXDataName. For rotated text, the text is turned back to zero, measured,
        /// and turned again, so the frame fits the text's own axes rather than its rotated extents.
        /// The frame is then rotated about the same base point.
        /// </summary>
        public void DrawTextFrameRect(ref AcadText oText, string sXDataName)
        {
            object BoxLowerLeft, BoxUpperRight;

            oText.GetBoundingBox(out BoxLowerLeft, out BoxUpperRight);
            
            // The lower-left corner of the box measured in the rotated state is used as the pivot
            // for every rotation below. Un-rotating and re-rotating about one fixed point leaves
            // the text where it was.
            double[] PointRotationBase = (double[])BoxLowerLeft;

            if (rotation_angle_value != 0)
            {
                oText.Rotate(PointRotationBase, -rotation_angle_value );
                // Measured while the text is axis aligned. The following Rotate restores the text,
                // and these corners are later rotated with the frame.
                oText.GetBoundingBox(out BoxLowerLeft, out BoxUpperRight);
                oText.Rotate(PointRotationBase, rotation_angle_value);
            }

            double[] PointLowerLeft = (double[])BoxLowerLeft;
            double[] PointUpperRight = (double[])BoxUpperRight;

            // Both corners must be three-element arrays (upper bound 2). Otherwise no frame is
            // drawn.
            if ((Information.UBound(PointLowerLeft, 1) == 2 & Information.UBound(PointUpperRight, 1) == 2))
            {
                double SpaceX, SpaceY;

                // The lightweight polyline takes flat x,y pairs, so four corners need eight
                // doubles. For a box from (10,20) to (15,22.5), the vertices are (9.8,19.8),
                // (15.2,19.8), (15.2,22.7) and (9.8,22.7).
                double[] PointVertex = new double[8];
                SpaceX = 0.2;
                SpaceY = 0.2;

                PointVertex[0 + 0] = PointLowerLeft[0] - SpaceX;
                PointVertex[0 + 1] = PointLowerLeft[1] - SpaceY;

                PointVertex[2 + 0] = PointUpperRight[0] + SpaceX;
                PointVertex[2 + 1] = PointLowerLeft[1] - SpaceY;

                PointVertex[4 + 0] = PointUpperRight[0] + SpaceX;
                PointVertex[4 + 1] = PointUpperRight[1] + SpaceY;

                PointVertex[6 + 0] = PointLowerLeft[0] - SpaceX;
                PointVertex[6 + 1] = PointUpperRight[1] + SpaceY;

                AcadLWPolyline oPLine = C13NApplication.AeccXDocument.ModelSpace.AddLightWeightPolyline(PointVertex);
                oPLine.Layer = oText.Layer;
                oPLine.Closed = true;

                AcadEntity entity = (AcadEntity)oPLine;
                // SetXData takes an AcadEntity by ref, so the polyline is cast there and back.
                EO_General.SetXData(ref entity, sXDataName);
                oPLine = (AcadLWPolyline)entity;

                if (rotation_angle_value != 0)
                {
                    oPLine.Rotate(PointRotationBase, rotation_angle_value );
                }
            }
        }

        /// <summary>
        /// Checks the shapes of the inputs, then draws the grid-spacing dimensions and the
        /// statistics tables in that order. arBounding must hold exactly four values, and each
        /// volume array must have exactly two columns (second-dimension upper bound 1). The
        /// first-dimension upper bounds, not the counts, are passed on. The callees' loops run from
        /// 0 through that bound, so n+1 rows yield n+1 items.
        /// </summary>
        public void LabelStat(double[] arBounding, double[,] arVerVolume, double[,] arHorVolume,
                              ref BelriRio.EarthWork.EO_Setting oSetting, string sXDataName,
                              ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            if (Information.UBound(arBounding, 1) != 3) return;

            int nLenVer, nLenHor;

            nLenVer = Information.UBound(arVerVolume, 1);
            nLenHor = Information.UBound(arHorVolume, 1);
            if (Information.UBound(arVerVolume, 2) != 1 | Information.UBound(arHorVolume, 2) != 1) return;

            LabelStatGridSpaceDim(arBounding, nLenVer, nLenHor, ref oSetting, sXDataName, ref CurProgressBar, ref TotalProgressBar);
            LabelStatTable(arBounding, arVerVolume, arHorVolume, ref oSetting, sXDataName, ref CurProgressBar, ref TotalProgressBar);
        }

        /// <summary>
        /// Adds one aligned dimension per grid column and one per grid row, each spanning a single
        /// SpaceX or SpaceY. Nothing is drawn when DrawStatGridSpace is off. arBounding is read as
        /// [0] first column x, [1] first row y, [2] x of the row dimensions, [3] y of the column
        /// dimensions. Dimensions get the stat-axis layer, text style and height, and are hidden
        /// when distance_lable is false.
        /// </summary>
        public void LabelStatGridSpaceDim(double[] arBounding, int nXCount, int nYCount,
                                          ref BelriRio.EarthWork.EO_Setting oSetting, string sXDataName,
                                          ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            if (oSetting.DrawStatGridSpace == false)
                return;

            AcadDimAligned oDimAl;
            short idx;

            double SpaceX, SpaceY;
            double MarginLeft, MarginBottom, StartLeft, StartBottom;
            double MarginAxis, LabelLength;
            string sLayerName;

            double TxtHeight;
            string sTextStyle;

            double[] PointBeginP = new double[3];
            double[] PointEndP = new double[3];
            double[] PointDimLine = new double[3];

            AcadAcCmColor acadClr = new AcadAcCmColorClass();
            AcadAcCmColor acadTextClr = new AcadAcCmColorClass();

            int iRed = 0;
            int iGreen = 0;
            int iBlue = 0;

            // The stat axis text colour from the shared setting is converted to RGB once. The
            // value -1 below selects the ByLayer colour instead.
            Utilities.EarthWorkSetting.GetRGBValue(Utilities.EarthWorkSetting.StatAxisTxtColor, ref iRed, ref iGreen, ref iBlue);
            acadTextClr.SetRGB(iRed, iGreen, iBlue);

            acadClr.ColorIndex = AcColor.acByLayer;

            SpaceX = oSetting.XSpace;
            SpaceY = oSetting.YSpace;
            sLayerName = oSetting.StatAxisLayerName;
            TxtHeight = oSetting.StatAxisTxtHeight;
            sTextStyle = oSetting.TextStyleName;

            MarginLeft = arBounding[0];
            StartBottom = arBounding[1];
            StartLeft = arBounding[2];
            MarginBottom = arBounding[3];

            MarginAxis = oSetting.StatAxisSpace;
            LabelLength = oSetting.StatAxisLength;

            PointBeginP[2] = 0;
            PointEndP[2] = 0;

            // The current bar's maximum is set for this routine alone; the total bar is only
            // advanced.
            CurProgressBar.Maximum = nXCount + nYCount + 4;
            CurProgressBar.Value = 0;

            // horizontal dimension
            for (idx = 0; (idx <= nXCount); idx++)
            {
                // Column idx spans [arBounding[0] + idx*SpaceX, that plus SpaceX], offset by
                // StatAxisSpace. The dimension line sits LabelLength further along y, at the
                // column's middle.
                PointBeginP[0] = MarginLeft + idx * SpaceX;
                PointBeginP[1] = MarginBottom + MarginAxis;

                PointEndP[0] = PointBeginP[0] + SpaceX;
                PointEndP[1] = PointBeginP[1];

                PointDimLine[0] = PointBeginP[0] + SpaceX / 2;
                PointDimLine[1] = PointBeginP[1] + LabelLength;
                PointDimLine[2] = 0;

                // The dimension is tagged before it is styled. The cast back keeps oDimAl pointing
                // at the tagged entity.
                oDimAl = C13NApplication.AeccXDocument.ModelSpace.AddDimAligned(PointBeginP, PointEndP, PointDimLine);
                AcadEntity entity = (AcadEntity)oDimAl;
                EO_General.SetXData(ref entity, sXDataName);
                oDimAl = (AcadDimAligned)entity;

                oDimAl.Arrowhead1Type = AcDimArrowheadType.acArrowOblique;
                oDimAl.Arrowhead2Type = AcDimArrowheadType.acArrowOblique;

                oDimAl.TextStyle = oSetting.TextStyleName;
                oDimAl.TextHeight = TxtHeight;
                oDimAl.Layer = sLayerName;

                if (Utilities.EarthWorkSetting.StatAxisTxtColor != -1)
                    oDimAl.TrueColor = acadTextClr;
                else
                    oDimAl.TrueColor = acadClr;

                if (rotation_angle_value != 0)
                {
                    // All rotations use the shared Utilities.BasePoint set by DrawEarthWork, so
                    // dimensions and tables turn together with the grid around one origin.
                    oDimAl.Rotate(Utilities.BasePoint, rotation_angle_value );
                }

                if (!distance_lable)
                {
                    oDimAl.Visible = false;
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            // vertical dimension
            for (idx = 0; (idx <= nYCount); idx++)
            {
                // Row dimensions run along y at a fixed x, with the dimension line moved
                // LabelLength in x and centred on the row.
                PointBeginP[0] = StartLeft + MarginAxis;
                PointBeginP[1] = StartBottom + idx * SpaceY;

                PointEndP[0] = PointBeginP[0];
                PointEndP[1] = PointBeginP[1] + SpaceY;

                PointDimLine[0] = PointBeginP[0] + LabelLength;
                PointDimLine[1] = PointBeginP[1] + SpaceY / 2;
                PointDimLine[2] = 0;

                oDimAl = C13NApplication.AeccXDocument.ModelSpace.AddDimAligned(PointBeginP, PointEndP, PointDimLine);
                AcadEntity entity = (AcadEntity)oDimAl;
                EO_General.SetXData(ref entity, sXDataName);
                oDimAl = (AcadDimAligned)entity;

                oDimAl.Arrowhead1Type = AcDimArrowheadType.acArrowOblique;
                oDimAl.Arrowhead2Type = AcDimArrowheadType.acArrowOblique;

                oDimAl.TextStyle = oSetting.TextStyleName;
                oDimAl.TextHeight = TxtHeight;
                oDimAl.Layer = sLayerName;

                if (Utilities.EarthWorkSetting.StatAxisTxtColor != -1)
                    oDimAl.TrueColor = acadTextClr;
                else
                    oDimAl.TrueColor = acadClr;

                if (rotation_angle_value != 0)
                {
                    oDimAl.Rotate(Utilities.BasePoint, rotation_angle_value );
                }

                if (!distance_lable)
                {
                    oDimAl.Visible = false;
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }

            acadClr = null;
        }

        /// <summary>
        /// Builds two AutoCAD tables. The first has four rows and one column per arVerVolume entry
        /// plus a leading column. Rows 0–1 are merged to show column 0 of each entry, and rows 2–3
        /// to show column 1. The leading column holds both totals and the two resource labels. The
        /// second table has two columns and one row per arHorVolume entry, in reverse order, plus a
        /// final label row. Both tables are hidden when statistical_table is false.
        /// </summary>
        public void LabelStatTable(double[] arBounding,
                                   double[,] arVerVolume, double[,] arHorVolume,
                                   ref BelriRio.EarthWork.EO_Setting oSetting, string sXDataName,
                                   ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
        {
            int nLenVer, nLenHor;
            int idx;

            double SpaceX, SpaceY;
            double MarginTop, MarginLeft;
            string sLayerName, sStatTableStyle;

            double TxtHeight;
            double StringRow, StringColumn;
            string sTextStyle;
            double cutVertVolume = 0, fillVertVolume = 0;
            double[] PointBeginP = new double[3];
            double vertTableRight, horTableTop;
            double tableLengh, tableWidth;
            double StatTableHeight;

            AcadAcCmColor acadClr = new AcadAcCmColorClass();

            int iRed = 0;
            int iGreen = 0;
            int iBlue = 0;

            // acadClr colours cell contents, while clr below gives the table entities themselves
            // the ByLayer colour.
            if (Utilities.EarthWorkSetting.StatTableTxtColor != -1)
            {
                Utilities.EarthWorkSetting.GetRGBValue(oSetting.StatTableTxtColor, ref iRed, ref iGreen, ref iBlue);
                acadClr.SetRGB(iRed, iGreen, iBlue);
            }
            else
            {
                acadClr.ColorIndex = AcColor.acByLayer;
            }

            // The content colour is set up before this check, but nothing is drawn when
            // DrawHorVerStatTable is off.
            if (oSetting.DrawHorVerStatTable == false)
            {
                return;
            }

            nLenVer = Information.UBound(arVerVolume, 1);
            nLenHor = Information.UBound(arHorVolume, 1);
            SpaceX = oSetting.XSpace;
            SpaceY = oSetting.YSpace;
            sLayerName = oSetting.StatTableLayerName;
            sStatTableStyle = oSetting.StatTableStyleName;

            TxtHeight = oSetting.StatTableTxtHeight;
            StringRow = 2.0;
            StringColumn = 9.0;
            sTextStyle = oSetting.TextStyleName;

            MarginLeft = oSetting.StatTableSpace;

            AcadAcCmColor clr = new AcadAcCmColorClass();
            clr.ColorIndex = AcColor.acByLayer;

            PointBeginP[2] = 0;

            // arBounding is read here as [0] the x where the data columns start, [1] a top y from
            // which StatTableSpace is subtracted, and [3] the top y of the second table. Element
            // [2] is unused.
            vertTableRight = arBounding[0];
            MarginTop = arBounding[1];
            horTableTop = arBounding[3];

            // Sizes scale with the text height. A row of the first table is 2× the height, and a
            // label column is 9× the height. For example, height 2.5 gives rows of 5 and label
            // columns of 22.5.
            tableLengh = StringRow * TxtHeight;
            tableWidth = StringColumn * TxtHeight;
            StatTableHeight = StringColumn * TxtHeight;

            AcadModelSpace oSpace = C13NApplication.AeccXDocument.ModelSpace;
            // The insertion point is moved left by the leading column's width, so that the data
            // columns, each SpaceX wide, begin at arBounding[0] and line up with the grid columns.
            PointBeginP[0] = vertTableRight - StatTableHeight;
            PointBeginP[1] = MarginTop - MarginLeft;
            IAcadTable oTable = oSpace.AddTable(PointBeginP, 4, nLenVer + 2, tableLengh , SpaceX);
            oTable.TitleSuppressed = true;
            oTable.HeaderSuppressed = true;
            // Row 0 is unmerged across every column first, because the loop below merges per
            // column and writes each entry to its own cell.
            oTable.UnmergeCells(0, 0, 0, nLenVer + 1);

            AcadEntity entity = (AcadEntity)oTable;
            EO_General.SetXData(ref entity, sXDataName);
            oTable = (IAcadTable)entity;

            oTable.SetColumnWidth(0, StatTableHeight);
            oTable.Layer = sLayerName;
            oTable.StyleName = sStatTableStyle;
            oTable.TrueColor = clr;

            if (rotation_angle_value != 0)
            {
                oTable.Rotate(Utilities.BasePoint, rotation_angle_value );
            }

            if (!statistical_table)
            {
                oTable.Visible = false;
            }

            CurProgressBar.Maximum = nLenVer + 2 ;
            CurProgressBar.Value = 0;
            // Regeneration is suppressed while cells are filled, and turned back on after the
            // loop, so the table is rebuilt once rather than per cell.
            oTable.RegenerateTableSuppressed = true;
            // The loop runs one step past the last entry. Steps 0..nLenVer add to the totals, and
            // step idx>0 writes entry idx-1 into column idx. At the last step, nLenVer+1, both
            // sums are complete, so the totals go into column 0 there. With three entries, for
            // instance, columns 1–3 show entries 0–2 and column 0 is filled at idx 3.
            for (idx = 0; idx <= nLenVer + 1; idx++)
            {
                if (idx <= nLenVer)
                {
                    cutVertVolume = cutVertVolume + arVerVolume[idx, 0];
                    fillVertVolume = fillVertVolume + arVerVolume[idx, 1];
                }

                if (idx > 0)
                {
                    oTable.MergeCells(0, 1, idx, idx);

                    oTable.MergeCells(2, 3, idx, idx);

                    oTable.SetText(0, idx, EO_General.FormatDouble(arVerVolume[idx - 1, 0], 1));
                    oTable.SetCellContentColor(0, idx, acadClr);

                    oTable.SetText(2, idx, EO_General.FormatDouble(arVerVolume[idx - 1, 1], 1));
                    oTable.SetCellContentColor(2, idx, acadClr);

                    if (idx == nLenVer + 1)
                    {
                        oTable.SetText(0, 0, EO_General.FormatDouble(cutVertVolume, 1));
                        oTable.SetCellContentColor(0, 0, acadClr);

                        //填方
                        oTable.SetText(1, 0, BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_Fill);
                        oTable.SetCellContentColor(1, 0, acadClr);

                        oTable.SetText(2, 0, EO_General.FormatDouble(fillVertVolume, 1));
                        oTable.SetCellContentColor(2, 0, acadClr);

                        //挖方
                        oTable.SetText(3, 0, BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_Cut);
                        oTable.SetCellContentColor(3, 0, acadClr);
                    }
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }
            oTable.RegenerateTableSuppressed = false;
            

            double[] PointInsertPos = new double[3];
            // The second table's two columns, each 9× the text height, are placed directly left of
            // the first table's leading column. Its right edge therefore meets the first table's
            // insertion x: 27× the text height left of arBounding[0].
            PointInsertPos[0] = vertTableRight - (StringColumn * TxtHeight * 2) - StatTableHeight ;
            PointInsertPos[1] = horTableTop;
            IAcadTable oHorTable = oSpace.AddTable(PointInsertPos, nLenHor + 2, 2, SpaceY, StringColumn * TxtHeight);
            oHorTable.TitleSuppressed = true;
            oHorTable.HeaderSuppressed = true;
            oHorTable.UnmergeCells(0, 0, 0, 1);

            entity = (AcadEntity)oHorTable;
            EO_General.SetXData(ref entity, sXDataName);
            oHorTable = (IAcadTable)entity;
            // The last row holds only the labels, so it gets a text-based height instead of the
            // grid spacing.
            oHorTable.SetRowHeight(nLenHor + 1, TxtHeight * 2.0);
            oHorTable.Layer = sLayerName;
            oHorTable.StyleName = sStatTableStyle;
            oHorTable.TrueColor = clr;

            if (rotation_angle_value != 0)
            {
                oHorTable.Rotate(Utilities.BasePoint, rotation_angle_value );
            }

            if(!statistical_table)
            {
                oHorTable.Visible = false;
            }

            CurProgressBar.Maximum = nLenHor + 2 ;
            CurProgressBar.Value = 0;
            oHorTable.RegenerateTableSuppressed = true;

            // Rows 0..nLenHor show arHorVolume in reverse, so row idx shows entry nLenHor-idx.
            // With nLenHor=2, rows 0,1,2 show entries 2,1,0, and row 3 holds the labels.
            for (idx = 0; idx <= nLenHor + 1; idx++)
            {
                if (idx < nLenHor + 1)
                {
                    oHorTable.SetText(idx, 0, EO_General.FormatDouble(arHorVolume[nLenHor - idx, 0], 1));
                    oHorTable.SetCellContentColor(idx, 0, acadClr);

                    oHorTable.SetText(idx, 1, EO_General.FormatDouble(arHorVolume[nLenHor - idx, 1], 1));
                    oHorTable.SetCellContentColor(idx, 1, acadClr);
                }
                else
                {
                    oHorTable.SetText(idx, 0, BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_Fill);
                    oHorTable.SetCellContentColor(idx, 0, acadClr);

                    oHorTable.SetText(idx, 1, BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_Cut);
                    oHorTable.SetCellContentColor(idx, 1, acadClr);
                }

                CurProgressBar.Value = CurProgressBar.Value + 1;
                TotalProgressBar.Value = TotalProgressBar.Value + 1;
            }
            oHorTable.RegenerateTableSuppressed = false;
            clr = null;
        }

        /// <summary>
        /// Removes the entities drawn for one pair, identified by sXDataName.
        /// </summary>
        public void DeleteThisEarthWorkEntities(ref BelriRio.EarthWork.EO_Setting oSetting, string sXDataName)
        {
            DeleteEarthWorkEntities(ref oSetting, sXDataName, false);
        }

        /// <summary>
        /// Forwards with bDelAll set, leaving the choice of entities to EO_General.IsThisEntity.
        /// </summary>
        public void DeleteAllEarthWorkEntities(ref BelriRio.EarthWork.EO_Setting oSetting)
        {
            DeleteEarthWorkEntities(ref oSetting, "", true);
        }

        /// <summary>
        /// Runs in two passes: it first collects matching entities, then deletes them. Deleting
        /// inside the first loop would renumber the model-space items while they are still being
        /// read by index. Only entities on one of the nine output layers are tested, and
        /// EO_General.IsThisEntity decides whether each belongs to sXDataName or, with bDelAll, to
        /// any earthwork drawing.
        /// </summary>
        public void DeleteEarthWorkEntities(ref BelriRio.EarthWork.EO_Setting oSetting, string sXDataName, bool bDelAll)
        {
            int idx, nCount;
            AcadObject tmpItem;
            AcadEntity oItem;
            Collection rmItems = new Collection();

            nCount = C13NApplication.AeccXDocument.ModelSpace.Count;
            for (idx = 0; idx <= nCount - 1; idx++)
            {
                try
                {
                    tmpItem = (AcadObject)C13NApplication.AeccXDocument.ModelSpace.Item(idx);
                    oItem = (AcadEntity)tmpItem;
                    if (oItem != null)
                    {
                        string layerName = oItem.Layer;
                        if (layerName == oSetting.GridLineLayerName | layerName == oSetting.PointGrdLayerName |
                            layerName == oSetting.PointDgnLayerName | layerName == oSetting.PointNetLayerName |
                            layerName == oSetting.PtSymbolLayerName | layerName == oSetting.StatAxisLayerName |
                            layerName == oSetting.StatTableLayerName | layerName == oSetting.VolumeCutLayerName |
                            layerName == oSetting.VolumeFillLayerName)
                        {
                            bool bThisEntity = EO_General.IsThisEntity(ref oItem, sXDataName, bDelAll);
                            // Stat dimensions and tables are hidden as soon as they are matched,
                            // before the deletion pass.
                            if((layerName == oSetting.StatAxisLayerName | layerName == oSetting.StatTableLayerName) && bThisEntity)
                            {
                                oItem.Visible = false;
                            }

                            if (bThisEntity)
                                rmItems.Add(oItem);
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                }
            }

            nCount = rmItems.Count;
            // The Visual Basic Collection is indexed from 1, hence the loop bounds.
            for (idx = 1; idx <= nCount; idx++)
            {
                try
                {
                    oItem = (AcadEntity)rmItems[idx];
                    if (oItem != null)
                    {
                        oItem.Delete();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                }
            }
        }

        #endregion

        #region Form & Control Events

        // 网格线显示、旋转角度、间距标注显示、统计表显示
        private bool grid_line = true;
        /// <summary>
        /// Rotation applied about Utilities.BasePoint to every dimension, table and frame drawn
        /// here. Zero skips all rotation calls.
        /// </summary>
        private double rotation_angle_value = 0;
        /// <summary>
        /// When false, the grid-spacing dimensions are still created but hidden.
        /// </summary>
        private bool distance_lable = true;
        /// <summary>
        /// When false, both statistics tables are still created but hidden.
        /// </summary>
        private bool statistical_table = true;

        private AcadApplication AcadApp;
        /// <summary>
        /// Set to Clicked only after a successful OK. FormClosing turns any other state into
        /// Others, so callers can tell an accepted dialog from a dismissed one.
        /// </summary>
        private ButtonStatus m_buttonclick;

        /// <summary>The base and comparison surface of each item of cbxLayerName ("base@compare").</summary>
        private readonly System.Collections.Generic.List<string[]> m_arSurfPairs = new System.Collections.Generic.List<string[]>();
        /// <summary>网格线计算基准点: 0 top left, 1 top right, 2 bottom left, 3 bottom right, 4 the set point.</summary>
        private int m_nBasePointIndex = 3;
        /// <summary>
        /// The point picked for base-point option 4. It is read only when m_nBasePointIndex is 4,
        /// and is kept across later picks that are cancelled.
        /// </summary>
        private double[] m_arSetPoint;
        /// <summary>方格网统计表范围: the closed boundary polyline; null for the whole design surface.</summary>
        private AcadLWPolyline m_oBoundary;

        /// <summary>
        /// Lists every ordered pair of distinct non-volume surfaces, for example 3 surfaces give 6
        /// items. m_arSurfPairs is filled in the same order as cbxLayerName, so a combo index
        /// selects its pair directly. The first pair is preselected when any exist.
        /// </summary>
        public EarthWorkConstructionPlanUI()
        {
            InitializeComponent();
            this.Load += new EventHandler(this.EarthWorkConstructionPlanUI_Load);
            this.FormClosing += new FormClosingEventHandler(this.EarthWorkConstructionPlanUI_FormClosing);

            // Each ordered pair of two surfaces that are not volume surfaces: base (existing
            // ground) @ comparison (design); the name also tags what is drawn for the pair.
            System.Collections.Generic.List<string> arNames = new System.Collections.Generic.List<string>();
            foreach (AeccSurface oSurf in C13NApplication.AeccXDocument.Surfaces)
            {
                if (oSurf.Type != AeccSurfaceType.aeccTinVolumeSurface && oSurf.Type != AeccSurfaceType.aeccGridVolumeSurface)
                    arNames.Add(oSurf.Name);
            }
            foreach (string sBase in arNames)
            {
                foreach (string sCompare in arNames)
                {
                    if (sBase == sCompare)
                        continue;
                    m_arSurfPairs.Add(new string[] { sBase, sCompare });
                    cbxLayerName.Items.Add(sBase + "@" + sCompare);
                }
            }
            if (cbxLayerName.Items.Count > 0)
                cbxLayerName.SelectedIndex = 0;
        }

        /// <summary>
        /// Shared by the base-point radio buttons. Each switch raises the event for the button
        /// turned off too, so unchecked senders are ignored. The last option asks for a point in
        /// the drawing while the dialog steps aside.
        /// </summary>
        private void radTopLeft_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rad = (RadioButton)sender;
            if (!rad.Checked)
                return;
            if (rad == radTopLeft)
                m_nBasePointIndex = 0;
            else if (rad == radTopRight)
                m_nBasePointIndex = 1;
            else if (rad == radBotLeft)
                m_nBasePointIndex = 2;
            else if (rad == radBotRight)
                m_nBasePointIndex = 3;
            else
            {
                m_nBasePointIndex = 4;
                Autodesk.AutoCAD.EditorInput.EditorUserInteraction oInteraction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this);
                Autodesk.AutoCAD.Geometry.Point3d oPoint;
                if (BelriRio.Lib.PromptInput.GetPoint(BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_PromptBasePoint, out oPoint) == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    m_arSetPoint = new double[] { oPoint.X, oPoint.Y, 0.0 };
                oInteraction.Dispose();
                // With no point ever picked, the choice falls back to bottom right. Checking that
                // button re-enters this handler and sets index 3.
                if (m_arSetPoint == null)
                    radBotRight.Checked = true;
            }
        }

        /// <summary>
        /// Lets the user pick a polyline as the drawing boundary. The boundary is cleared first, so
        /// a cancelled pick or an open polyline returns to whole-surface mode. The picked ObjectId
        /// is turned into its COM object through its old id pointer.
        /// </summary>
        private void cmdSetStatTableRange_Click(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.EditorInput.EditorUserInteraction oInteraction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this);
            Autodesk.AutoCAD.DatabaseServices.ObjectId oId;
            m_oBoundary = null;
            if (BelriRio.Lib.PromptEntity.Get(typeof(Autodesk.AutoCAD.DatabaseServices.Polyline), BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_PromptBoundary,
                BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_BoundaryReject, out oId) == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                m_oBoundary = (AcadLWPolyline)C13NApplication.AeccXDocument.ObjectIdToObject(oId.OldIdPtr.ToInt64());
                if (!m_oBoundary.Closed)
                {
                    C13NApplication.ActiveAcadEditor.WriteMessage("\n" + BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_BoundaryReject);
                    m_oBoundary = null;
                }
            }
            oInteraction.Dispose();
        }

        /// <summary>
        /// Edits the shared Utilities.EarthWorkSetting in a modal dialog. Later draws read the
        /// changed values from that same object.
        /// </summary>
        private void cmdEarthWorkSetting_Click(object sender, EventArgs e)
        {
            using (EarthWorkSettingUI oSettingUI = new EarthWorkSettingUI(Utilities.EarthWorkSetting))
            {
                oSettingUI.ShowDialog(this);
            }
        }

        /// <summary>Draws the grid for the chosen surfaces and keeps the dialog open.</summary>
        private void cmdDrawGridLine_Click(object sender, EventArgs e)
        {
            DrawEarthWork();
        }

        /// <summary>
        /// The dialog stays open when drawing fails, so the user can correct the input.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (DrawEarthWork())
            {
                m_buttonclick = ButtonStatus.Clicked;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Draws the earthwork grid of the chosen pair of surfaces: inside the boundary polyline
        /// when one is set (DrawEarthWorkPline), else over the whole comparison surface
        /// (DrawEarthWorkSurf), from the chosen base point. What was drawn before for the same pair
        /// is deleted first.
        /// </summary>
        private bool DrawEarthWork()
        {
            if (cbxLayerName.SelectedIndex < 0)
            {
                C13NApplication.MessageBox(BelriRio.Properties.Resources.str_EarthWorkConstructionPlanUI_NoSurfaces);
                return false;
            }
            string sBaseSurfName = m_arSurfPairs[cbxLayerName.SelectedIndex][0];
            string sCompareSurfName = m_arSurfPairs[cbxLayerName.SelectedIndex][1];

            object oMin, oMax;
            if (m_oBoundary != null)
                m_oBoundary.GetBoundingBox(out oMin, out oMax);
            else
                C13NApplication.AeccXDocument.Surfaces[sCompareSurfName].GetBoundingBox(out oMin, out oMax);
            double[] arMin = (double[])oMin;
            double[] arMax = (double[])oMax;
            double nOriX, nOriY;
            // Corner indices map to the bounding box. 0 and 2 take min x, 1 and 3 max x; 2 and 3
            // take min y, 0 and 1 max y. Index 1 on a box from (0,0) to (200,150) gives the origin
            // (200,150).
            if (m_nBasePointIndex == 4)
            {
                nOriX = m_arSetPoint[0];
                nOriY = m_arSetPoint[1];
            }
            else
            {
                nOriX = (m_nBasePointIndex == 0 || m_nBasePointIndex == 2) ? arMin[0] : arMax[0];
                nOriY = (m_nBasePointIndex == 2 || m_nBasePointIndex == 3) ? arMin[1] : arMax[1];
            }
            // Stored for the rotation calls in the labelling methods.
            Utilities.BasePoint = new double[] { nOriX, nOriY, 0.0 };

            // The output layers are made where the drawing lacks them.
            EO_Setting oSetting = Utilities.EarthWorkSetting;
            foreach (string sLayer in new string[] { oSetting.GridLineLayerName, oSetting.PointGrdLayerName, oSetting.PointDgnLayerName,
                oSetting.PointNetLayerName, oSetting.PtSymbolLayerName, oSetting.StatAxisLayerName, oSetting.StatTableLayerName,
                oSetting.VolumeFillLayerName, oSetting.VolumeCutLayerName })
            {
                C13NApplication.AeccXDocument.Layers.Add(sLayer);
            }
            // The tag is the same "base@compare" text as the combo item, so redrawing a pair
            // replaces its earlier output instead of adding to it.
            DeleteThisEarthWorkEntities(ref Utilities.EarthWorkSetting, sBaseSurfName + "@" + sCompareSurfName);

            if (m_oBoundary != null)
                return DrawEarthWorkPline(sBaseSurfName, sCompareSurfName, m_oBoundary, ref Utilities.EarthWorkSetting, nOriX, nOriY, ref ProgressBar1, ref ProgressBar2);
            return DrawEarthWorkSurf(sBaseSurfName, sCompareSurfName, ref Utilities.EarthWorkSetting, nOriX, nOriY, ref ProgressBar1, ref ProgressBar2);
        }

        private void EarthWorkConstructionPlanUI_Load(object sender, EventArgs e)
        {
            // The running AutoCAD application is captured when the form loads, and the button
            // state is reset for this showing.
            AcadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            m_buttonclick = ButtonStatus.None;
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }

        /// <summary>
        /// Any close other than a successful OK is recorded as Others.
        /// </summary>
        private void EarthWorkConstructionPlanUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_buttonclick != ButtonStatus.Clicked)
            {
                m_buttonclick = ButtonStatus.Others;
            }
        }
        #endregion
    }
}
