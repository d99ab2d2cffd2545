/*
 * Builds a dialog that draws dividing lines inside a road intersection. The static Run method
 * first prompts in the drawing for the number of entrances, then for an alignment and station at
 * each entrance, then for one curb return curve per entrance. From these it assembles an
 * IntersectionRegion, highlights its boundaries and only then shows the form. The form lets the
 * user choose a target layer and either a grid or fishbone pattern. OK generates polylines from
 * the stored region, drops endpoint duplicates, adds the region outline and appends everything to
 * model space on the chosen layer. The highlight object lives as long as the form and is disposed
 * with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelriRio.Properties;
using BelriRio.Lib;

using AcadDB = Autodesk.AutoCAD.DatabaseServices;
using AcadGeom = Autodesk.AutoCAD.Geometry;
using AcadEd = Autodesk.AutoCAD.EditorInput;
using AcadCol = Autodesk.AutoCAD.Colors;
using AcadApp = Autodesk.AutoCAD.ApplicationServices;
using AeccDb = Autodesk.Civil.DatabaseServices;

namespace BelriRio
{
    /// <summary>
    /// Modal dialog whose drawing work depends on intersectionRegion, which Run assigns before
    /// ShowDialog. Constructing the form alone leaves that field null.
    /// </summary>
    public class CreateDividingLinesUI : C13NForm
    {
        /// <summary>
        /// Null until Run has built and validated a region. CreateFishbone and CreateGridType both
        /// read it when OK is pressed.
        /// </summary>
        private IntersectionRegion intersectionRegion;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Layer;
        private System.Windows.Forms.ComboBox comboBox_Layer;
        private System.Windows.Forms.Label label_Type;
        private System.Windows.Forms.ComboBox comboBox_Type;
        private System.Windows.Forms.PictureBox pictureBox_Type;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Button button_Help;
        private GridTypeProperty gridTypePropertyControl;
        private FishboneProperty fishbonePropertyControl;
        /// <summary>
        /// Created in red by InitializeLayer when absent from the drawing, then preselected in the
        /// layer list.
        /// </summary>
        private readonly string dividingLineLayerName = "INTERSECTION_DIVIDING_LINES";
        /// <summary>
        /// Collects the boundaries highlighted while the user picks entrances and curb returns. It
        /// stays on screen while the dialog is open and is released by the Disposed handler.
        /// </summary>
        private IntersectionRegionHighlight highlight = new IntersectionRegionHighlight();

        /// <summary>
        /// The Disposed subscription ties clearing the highlight to form disposal. The
        /// GridTypeChanged subscription keeps the preview picture in step with the grid direction
        /// chosen in the grid property control.
        /// </summary>
        public CreateDividingLinesUI()
        {
            this.InitializeComponent();
            this.Disposed += new EventHandler(this.CreateDividingLinesUI_Disposed);
            this.gridTypePropertyControl.GridTypeChanged += new EventHandler<GridTypeChangedEventArgs>(this.GridTypePropertyControl_GridTypeChanged);
        }

        /// <summary>
        /// Reads the enum from the DividingTypeItem wrapper in the type list. It expects an item to
        /// be selected, which InitializeDividingType arranges during Load.
        /// </summary>
        public DividingLinesType DividingLinesType
        {
            get
            {
                DividingTypeItem item = this.comboBox_Type.SelectedItem as DividingTypeItem;
                
                return item.Type;
            }
        }

        /// <summary>
        /// The layer list is a DropDownList, so this text is one of the layer names loaded at
        /// startup, or empty if nothing is selected.
        /// </summary>
        public string LayerName
        {
            get
            {
                return this.comboBox_Layer.Text;
            }
        }

        /// <summary>
        /// Runs the whole command: prompts first, dialog last. Any cancel or failed prompt returns
        /// before the form appears. The using block disposes the form on every path, and disposal
        /// also releases any highlights already added.
        /// </summary>
        public static void Run()
        {
            using (CreateDividingLinesUI dialog = new CreateDividingLinesUI())
            {
                List<AlignmentStationBoundary> stationBoundaries = dialog.GetStationBoundaries();
                
                // Null means the user cancelled a prompt or a prompt threw; no region is built.
                if (stationBoundaries == null)
                    return;

                IntersectionRegion newInterRegion = new IntersectionRegion();
                newInterRegion.SetStationBoundaries(stationBoundaries);
                try
                {
                    // One curb return is requested per entrance, so a 4-leg intersection asks for
                    // 4 curb return curves.
                    List<CurbReturnBoundary> curbReturnBoundaries = dialog.GetCurbReturns(newInterRegion, stationBoundaries.Count);
                    
                    if (curbReturnBoundaries == null)
                        return;

                    newInterRegion.SetCurbReturnBoundaries(curbReturnBoundaries);
                }
                catch (InvalidOperationException)
                {
                    // GetCurbReturns swallows exceptions from its prompts, but the parent lookup
                    // and boundary setup run outside those try blocks. An
                    // InvalidOperationException from them ends up here and ends the command with a
                    // message.
                    C13NApplication.ActiveAcadEditor.WriteMessage(BelriRio.Properties.Resources.str_CreateDividingLines_GetCurbReturnFail);
                    return;
                }

                // An invalid region ends the command without showing the dialog.
                if (newInterRegion.IsValid() == false)
                    return;

                // Only the station boundaries are added here; each curb return boundary was
                // already highlighted inside GetCurbReturns as it was picked.
                foreach (AlignmentStationBoundary item in newInterRegion.StationBoundaries)
                {
                    dialog.highlight.Add(item.Boundary);
                }
                // Redraws the screen so the highlights are visible before the modal dialog takes
                // focus.
                AcadApp.Core.Application.UpdateScreen();
                dialog.intersectionRegion = newInterRegion;

                // Blocks until the form closes. Button_OK_Click closes it only after lines were
                // created successfully, and the Close button closes it via its Cancel
                // DialogResult.
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// For each of count entrances, the inner loop prompts until a curve passes
        /// CanCurveTypeAccept; a rejected type prints a message and prompts again. A non-OK prompt
        /// status or any prompt exception returns null and discards curb returns already collected.
        /// Each accepted curve is paired with the two station boundaries FindCurbReturnParents
        /// reports for it, wrapped in a CurbReturnBoundary and highlighted at once.
        /// </summary>
        private List<CurbReturnBoundary> GetCurbReturns(IntersectionRegion intersectionRegion,  int count)
        {
            List<CurbReturnBoundary> curbReturnBoundaries = new List<CurbReturnBoundary>();
            for (int i = 0; i < count; ++i)
            {
                AcadDB.ObjectId pickedId;
                // Only the rejected-type path repeats; OK with an accepted curve breaks out, and
                // every other outcome leaves the method.
                while (true)
                {
                    try
                    {
                        AcadEd.PromptStatus status = PromptEntity.Get(typeof(AcadDB.Curve), Properties.Resources.Str_CreateDividingLines_Pick_CurbReturn, Properties.Resources.Str_CreateDividingLines_WrongEntityType, out pickedId);
                        if (status == AcadEd.PromptStatus.OK)
                        {
                            if (CurbReturnBoundary.CanCurveTypeAccept(pickedId) == true)
                            {
                                break;
                            }
                            else
                            {
                                C13NApplication.ActiveAcadEditor.WriteMessage(BelriRio.Properties.Resources.Str_CreateDividingLines_WrongEntityType);
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }

                AlignmentStationBoundary father, mother;
                // This lookup sits outside the try block, so its exceptions propagate to Run
                // rather than being turned into null.
                intersectionRegion.FindCurbReturnParents(pickedId, out father, out mother);

                CurbReturnBoundary curbReturnBoundary = new CurbReturnBoundary();
                curbReturnBoundary.SetBoundaryCurves(father, pickedId, mother);
                curbReturnBoundaries.Add(curbReturnBoundary);
                highlight.Add(curbReturnBoundary.Boundary);
            }
                    
            return curbReturnBoundaries;
        }

        /// <summary>
        /// Asks for the entrance count (default 4) and repeats until the value is at least 3:
        /// entering 2 prints a message and asks again, while 3 is accepted. It then asks for one
        /// alignment and one station on it per entrance. Any non-OK status or exception at any step
        /// returns null, dropping the partial list.
        /// </summary>
        private List<AlignmentStationBoundary> GetStationBoundaries()
        {
            int intersectionNum;
            while (true)
            {
                AcadEd.PromptIntegerOptions promptOptions = new AcadEd.PromptIntegerOptions("\n" + Properties.Resources.Str_CreateDividingLines_PromptEntrance);
                //This is a 4-legs intersection in default.
                promptOptions.DefaultValue = 4;
                AcadEd.PromptIntegerResult result = C13NApplication.ActiveAcadEditor.GetInteger(promptOptions);

                if (result.Status == AcadEd.PromptStatus.OK)
                {
                    if (result.Value < 3)
                    {
                        C13NApplication.ActiveAcadEditor.WriteMessage(BelriRio.Properties.Resources.Str_CreateDividingLines_InvalidEntranceNumber);
                    }
                    else
                    {
                        intersectionNum = result.Value;
                        break;
                    }
                }
                else
                {
                    return null;
                }
            }

            List<AlignmentStationBoundary> stationBoundaries = new List<AlignmentStationBoundary>();
            for (int i = 0; i < intersectionNum; ++i)
            {
                AcadDB.ObjectId alignmentId;
                try
                {
                    AcadEd.PromptStatus status = PromptEntity.GetAlignment(out alignmentId);
                    if (status != AcadEd.PromptStatus.OK)
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                
                try
                {
                    // The station prompt is bound to the alignment just picked. Its RawStation,
                    // with that alignment, defines the entrance boundary.
                    PromptStation promptStation = new PromptStation(alignmentId);
                    AcadEd.PromptStatus status = promptStation.Go();
                    if (status != AcadEd.PromptStatus.OK)
                    {
                        return null;
                    }

                    AlignmentStationBoundary stationBoundary = new AlignmentStationBoundary(alignmentId, promptStation.RawStation);
                    stationBoundaries.Add(stationBoundary);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            
            return stationBoundaries;
        }

        /// <summary>
        /// The layer list is filled first. InitializeDividingType then sets SelectedIndex to 0,
        /// which raises SelectedIndexChanged and shows the grid property panel and its preview
        /// before the form is displayed.
        /// </summary>
        private void CreateDividingLinesUI_Load(object sender, EventArgs e)
        {
            this.InitializeLayer();
            this.InitializeDividingType();
        }

        /// <summary>
        /// Ensures the dividing line layer exists, then lists every layer in the drawing and
        /// selects that one. The commit is needed: a transaction disposed without Commit is
        /// aborted, so a newly added layer would be rolled back while its name still appeared in
        /// the list.
        /// </summary>
        private void InitializeLayer()
        {
            using (AcadDB.Transaction trans = C13NApplication.StartTransaction())
            {
                AcadDB.LayerTable layerTable = (AcadDB.LayerTable)trans.GetObject(C13NApplication.ActiveAcadDatabase.LayerTableId, AcadDB.OpenMode.ForRead);
                
                if (layerTable.Has(this.dividingLineLayerName) == false)
                {
                    AcadDB.LayerTableRecord layerTableRecord = new AcadDB.LayerTableRecord();
                    layerTableRecord.Name = this.dividingLineLayerName;
                    layerTableRecord.Color = AcadCol.Color.FromColor(System.Drawing.Color.Red);
                    
                    // The layer table was opened for read, so it must be upgraded to write before
                    // Add and is returned to read afterwards.
                    layerTable.UpgradeOpen();
                    layerTable.Add(layerTableRecord);
                    layerTable.DowngradeOpen();
                    // Registers the new record with the transaction so it is committed, or rolled
                    // back, together with the rest.
                    trans.AddNewlyCreatedDBObject(layerTableRecord, true);
                }

                // A newly created layer is already in the table at this point, so it appears in
                // the list too.
                foreach (AcadDB.ObjectId objId in layerTable)
                {
                    AcadDB.LayerTableRecord record = trans.GetObject(objId, AcadDB.OpenMode.ForRead) as AcadDB.LayerTableRecord;
                    this.comboBox_Layer.Items.Add(record.Name);
                }

                // The name is always found here because the layer was created above when missing.
                int i = this.comboBox_Layer.FindStringExact(this.dividingLineLayerName);
                this.comboBox_Layer.SelectedIndex = i;
                
                trans.Commit();
            }
        }

        /// <summary>
        /// Insertion order fixes index 0 as GridType, so grid is the default selection.
        /// </summary>
        private void InitializeDividingType()
        {
            this.comboBox_Type.Items.Add(new DividingTypeItem(DividingLinesType.GridType));
            this.comboBox_Type.Items.Add(new DividingTypeItem(DividingLinesType.Fishbone));
            this.comboBox_Type.SelectedIndex = 0;
        }

        /// <summary>
        /// Hides both property panels before showing the matching one, so only one panel is visible
        /// at a time. The preview image is chosen per type; an unrecognised type throws.
        /// </summary>
        private void SetPropertyTypeUI(DividingLinesType type)
        {
            this.fishbonePropertyControl.Hide();
            this.gridTypePropertyControl.Hide();
            
            switch (type)
            {
                case DividingLinesType.GridType:
                    this.gridTypePropertyControl.Show();
                    this.SetPropertyTypeUIForGridType(this.gridTypePropertyControl.Direction);
                    break;
                case DividingLinesType.Fishbone:
                    this.fishbonePropertyControl.Show();
                    this.pictureBox_Type.Image = Resources.IMG_Fishbone;
                    break;
                default:
                    throw new ArgumentException("Unknown dividing lines type.");
            }
        }

        /// <summary>
        /// Maps each grid direction mode to its preview picture; any other value throws.
        /// </summary>
        private void SetPropertyTypeUIForGridType(GridDirectionType gridType)
        {
            switch (gridType)
            {
                case GridDirectionType.Orthogonal:
                    this.pictureBox_Type.Image = Resources.IMG_GridTypeOrthogonal;
                    break;
                case GridDirectionType.Parallel:
                    this.pictureBox_Type.Image = Resources.IMG_GridTypeParallel;
                    break;
                case GridDirectionType.Customized:
                    this.pictureBox_Type.Image = Resources.IMG_GridTypeCustomized;
                    break;
                default:
                    throw new ArgumentException("Unknown dividing lines type.");
            }
        }

        /// <summary>
        /// When fishbone is selected, a grid direction change leaves the fishbone preview
        /// untouched.
        /// </summary>
        private void GridTypePropertyControl_GridTypeChanged(object sender, GridTypeChangedEventArgs e)
        {
            if (this.DividingLinesType == DividingLinesType.GridType)
            {
                SetPropertyTypeUIForGridType(this.gridTypePropertyControl.Direction);
            }
        }

        private void ComboBox_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetPropertyTypeUI(this.DividingLinesType);
        }

        private void CreateDividingLinesUI_Disposed(object sender, EventArgs e)
        {
            this.highlight.Dispose();
        }

        /// <summary>
        /// Dispatches to the generator for the selected type. The dialog closes only when
        /// generation returns OK; a cancelled or failed generation leaves it open so the user can
        /// change settings and press OK again.
        /// </summary>
        private void Button_OK_Click(object sender, EventArgs e)
        {
            AcadEd.PromptStatus status;
            switch (this.DividingLinesType)
            {
                case DividingLinesType.GridType:
                    status = this.CreateGridType();
                    break;
                case DividingLinesType.Fishbone:
                    status = this.CreateFishbone();
                    break;
                default:
                    status = AcadEd.PromptStatus.Error;
                    break;
            }

            if (status == AcadEd.PromptStatus.OK)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Compares every pair of polylines by endpoints only: two count as overlapping when start
        /// and end match directly or swapped, and intermediate vertices are ignored. For A from
        /// (0,0) to (5,0) and B from (5,0) to (0,0), the later B is removed and the earlier A kept.
        /// len is decremented with each removal so the loop bounds track the shrinking list.
        /// </summary>
        private void RemoveOverlapLines(ref List<AcadDB.Polyline> listPolyline)
        {
            int len = listPolyline.Count;

            for (int i = 0; i < len - 1; ++i)
            {
                AcadDB.Polyline polylineI = listPolyline[i];
                for (int j = i + 1; j < len; ++j)
                {
                    AcadDB.Polyline polylineJ = listPolyline[j];
                    if (!((((polylineI.StartPoint.Equals(polylineJ.StartPoint)) && 
                            (polylineI.EndPoint.Equals(polylineJ.EndPoint))) || 
                            ((polylineI.EndPoint.Equals(polylineJ.StartPoint)) && 
                            (polylineI.StartPoint.Equals(polylineJ.EndPoint))))))
                    continue;

                    if (!listPolyline.Contains(polylineJ))
                        continue;

                    listPolyline.Remove(polylineJ);
                    len--;
                }
            }
        }

        /// <summary>
        /// Builds one fishbone sub-region per curb return, using the dividing number and vertical
        /// interval from the fishbone panel. It merges their lines, removes endpoint duplicates and
        /// then adds the region outline, so the outline is never compared against the fishbone
        /// lines. Everything is appended in one transaction, and the method always reports OK.
        /// </summary>
        private AcadEd.PromptStatus CreateFishbone()
        {
            using (AcadDB.Transaction trans = C13NApplication.StartTransaction())
            {
                List<AcadDB.Polyline> polylines = new List<AcadDB.Polyline>();
                foreach (CurbReturnBoundary curbReturnBoundary in this.intersectionRegion.CurbReturnBoundaries)
                {
                    IntersectionFishboneSubRegion fishboneSubRegion = new IntersectionFishboneSubRegion(curbReturnBoundary, this.fishbonePropertyControl.DividingNumber, this.fishbonePropertyControl.VerticalInterval);
                    List<AcadDB.Polyline> lines = fishboneSubRegion.CreateLines();
                    polylines.AddRange(lines);
                }

                this.RemoveOverlapLines(ref polylines);

                using (AcadDB.DBObjectCollection lines = CreateCollection(polylines))
                {
                    AcadDB.Polyline intersectionBoundary = this.intersectionRegion.CreateBoundary();
                    lines.Add(intersectionBoundary);
                    // If the chosen layer has been removed from the drawing, AddToLayer appends
                    // nothing, yet the transaction still commits.
                    this.AddToLayer(trans, lines);
                }

                trans.Commit();
            }

            return AcadEd.PromptStatus.OK;
        }

        /// <summary>
        /// Hides the dialog so the point and alignment prompts can be answered in the drawing. It
        /// then builds the region outline and asks the mode-specific helper for grid lines. On OK,
        /// the outline is added, duplicates are removed and the lines are appended. On any other
        /// status, the transaction is left uncommitted, so nothing is written, and the dialog is
        /// shown again.
        /// </summary>
        private AcadEd.PromptStatus CreateGridType()
        {
            this.Visible = false;
            using (AcadDB.Transaction trans = C13NApplication.StartTransaction())
            {
                List<AcadDB.Polyline> gridLines = new List<AcadDB.Polyline>();
                AcadEd.PromptStatus status;

                AcadDB.Polyline boundary = this.intersectionRegion.CreateBoundary();

                switch (this.gridTypePropertyControl.Direction)
                {
                    case GridDirectionType.Orthogonal:
                        status = this.CreatOrthogonalGrid(boundary, out gridLines);
                        break;
                    case GridDirectionType.Parallel:
                        status = this.CreatParallelGrid(boundary, out gridLines);
                        break;
                    case GridDirectionType.Customized:
                        status = this.CreatCustomizedGrid(boundary, out gridLines);
                        break;
                    default:
                        // Fallback for an unlisted direction: the outline's start point serves as
                        // both base points, with the axis directions read from the grid panel.
                        IntersectionGridSubRegion gridSubRegion = new IntersectionGridSubRegion(boundary,
                                                                                       GeometryUtility.Point3dTo2d(boundary.StartPoint),
                                                                                       GeometryUtility.Point3dTo2d(boundary.StartPoint),
                                                                                       this.gridTypePropertyControl.XInterval,
                                                                                       this.gridTypePropertyControl.YInterval,
                                                                                       this.gridTypePropertyControl.GetXDirection(), this.gridTypePropertyControl.GetYDirection());
                        gridLines = gridSubRegion.CreatGridLines();
                        status = AcadEd.PromptStatus.OK;
                        break;
                }

                if (status == AcadEd.PromptStatus.OK)
                {
                    // The outline joins the list before duplicate removal, so it is compared
                    // against the grid lines as well.
                    gridLines.Add(boundary);
                    this.RemoveOverlapLines(ref gridLines);
                    using (AcadDB.DBObjectCollection lines = CreateCollection(gridLines))
                    {
                        this.AddToLayer(trans, lines);
                    }
                    
                    trans.Commit();
                }
                else
                {
                    this.Visible = true;
                }

                return status;
            }
        }

        /// <summary>
        /// Asks for an alignment and then a point on it, repeating the point prompt until the point
        /// lies on the alignment. Both grid axes share that point as base. The X axis follows the
        /// alignment's tangent there, and the Y axis is turned a further quarter turn. A cancelled
        /// or failed prompt returns its status with gridLines null.
        /// </summary>
        private AcadEd.PromptStatus CreatOrthogonalGrid(AcadDB.Polyline boundary, out List<AcadDB.Polyline> gridLines)
        {
            gridLines = null;
            using (AcadDB.Transaction trans = C13NApplication.StartTransaction())
            {
                List<AcadDB.Polyline> lines = new List<AcadDB.Polyline>();
                AcadDB.ObjectId alignmentId = AcadDB.ObjectId.Null;
                try
                {
                    AcadEd.PromptStatus status = PromptEntity.GetAlignment(out alignmentId);
                    
                    if (status != AcadEd.PromptStatus.OK)
                        return status;
                }
                catch(Exception)
                {
                    return AcadEd.PromptStatus.Error;
                }

                AeccDb.Alignment alignment = (AeccDb.Alignment)trans.GetObject(alignmentId, AcadDB.OpenMode.ForRead);
                AcadGeom.Point3d pointOnAlignment = new AcadGeom.Point3d();
                // Starting at a non-zero offset is harmless, because every pass of the loop
                // overwrites offset, either from StationOffset or from the catch block.
                double offset = 1.0;
                double station = 0.0;
                do
                {
                    try
                    {
                        AcadEd.PromptStatus status = PromptInput.GetPoint(Resources.Str_CreateDividingLines_PromptPointOnAlignment, out pointOnAlignment);
            
                        if (status != AcadEd.PromptStatus.OK)
                            return status;
                    }
                    catch (Exception)
                    {
                        return AcadEd.PromptStatus.Error;
                    }

                    try
                    {
                        alignment.StationOffset(pointOnAlignment.X, pointOnAlignment.Y, ref station, ref offset);
                    }
                    catch (Autodesk.Civil.PointNotOnEntityException)
                    {
                        //AutoCAD automatically creates a new point which not on alignment when user pick a point not on the alignment.
                        //In this circumstance, force let the loop to run again.
                        offset = -1.0;
                    }
                }
                while (GeometryUtility.FuzzyZero(offset) == false);

                double pX = 0.0, pY = 0.0;
                // Asks for the point 100 units off the alignment at the picked station. Because
                // the picked point has zero offset, the line between them is perpendicular to the
                // alignment.
                alignment.PointLocation(station, 100.0, ref pX, ref pY);
                AcadGeom.Point3d pointOnPerpendicular = new AcadGeom.Point3d(pX, pY, 0.0);
                AcadDB.Line perpendicular = new AcadDB.Line(pointOnAlignment, pointOnPerpendicular);
                // A quarter-turn rotation about the picked point turns that perpendicular into a
                // line along the tangent. For example, a perpendicular at angle 3π/2 becomes angle
                // 0, so xAngle is 0 and the Y direction is π/2.
                AcadGeom.Matrix3d rotMat = AcadGeom.Matrix3d.Rotation(Math.PI / 2, AcadGeom.Vector3d.ZAxis, pointOnAlignment);
                perpendicular.TransformBy(rotMat);

                double xAngle = perpendicular.Angle;

                IntersectionGridSubRegion gridSubRegion = new IntersectionGridSubRegion(boundary,
                                                                     GeometryUtility.Point3dTo2d(pointOnAlignment),
                                                                     GeometryUtility.Point3dTo2d(pointOnAlignment),
                                                                     this.gridTypePropertyControl.XInterval,
                                                                     this.gridTypePropertyControl.YInterval,
                                                                     xAngle,
                                                                     xAngle + Math.PI / 2);
                lines = gridSubRegion.CreatGridLines();
                gridLines = lines;

                return AcadEd.PromptStatus.OK;
            }
        }
        /// <summary>
        /// Derives each grid axis from its own alignment. Each side follows the same steps: pick
        /// the alignment, pick a point on it (repeating until the offset is zero), then take the
        /// tangent angle there from the rotated 100-unit perpendicular. X uses the first alignment
        /// and its point as base; Y uses a second, different alignment and its point. Any cancelled
        /// or failed prompt returns that status with gridLines null.
        /// </summary>
        private AcadEd.PromptStatus CreatParallelGrid(AcadDB.Polyline boundary, out List<AcadDB.Polyline> gridLines)
        {
            gridLines = null;
            using (AcadDB.Transaction trans = C13NApplication.StartTransaction())
            {
                List<AcadDB.Polyline> lines = new List<AcadDB.Polyline>();

                AcadDB.ObjectId xAlignmentId = AcadDB.ObjectId.Null;
                try
                {
                    AcadEd.PromptStatus status = PromptEntity.Get(typeof(AeccDb.Alignment), Resources.Str_CreateDividingLines_PromptXAxisAlignment, Resources.Str_CreateDividingLines_PromptXAxisAlignment, out xAlignmentId);
                    
                    if (status != AcadEd.PromptStatus.OK)
                        return status;
                }
                catch(Exception)
                {
                    return AcadEd.PromptStatus.Error;
                }
                
                AeccDb.Alignment xAlignment = (AeccDb.Alignment)trans.GetObject(xAlignmentId, AcadDB.OpenMode.ForRead);

                AcadGeom.Point3d pointOnXAlignment = new AcadGeom.Point3d();
                double offset = 1.0;
                double station = 0.0;
                
                do
                {
                    try
                    {
                        AcadEd.PromptStatus status = PromptInput.GetPoint(Resources.Str_CreateDividingLines_PromptPointOnAlignment, out pointOnXAlignment);

                        if (status != AcadEd.PromptStatus.OK)
                            return status;
                    }
                    catch (Exception)
                    {
                        return AcadEd.PromptStatus.Error;
                    }

                    try
                    {
                        xAlignment.StationOffset(pointOnXAlignment.X, pointOnXAlignment.Y, ref station, ref offset);
                    }
                    catch (Autodesk.Civil.PointNotOnEntityException)
                    {
                        offset = -1.0;
                    }
                }
                //As long as offset is not zero, which indicate the picked point is not on the alignment.
                while (GeometryUtility.FuzzyZero(offset) == false);

                double pX = 0.0, pY = 0.0;
                xAlignment.PointLocation(station, 100.0, ref pX, ref pY);
                AcadGeom.Point3d pointOnXPerpendicular = new AcadGeom.Point3d(pX, pY, 0.0);
                AcadDB.Line xPerpendicular = new AcadDB.Line(pointOnXAlignment, pointOnXPerpendicular);
                AcadGeom.Matrix3d xRotMat = AcadGeom.Matrix3d.Rotation(Math.PI / 2, AcadGeom.Vector3d.ZAxis, pointOnXAlignment);
                xPerpendicular.TransformBy(xRotMat);

                double xAngle = xPerpendicular.Angle;

                AcadDB.ObjectId yAlignmentId = AcadDB.ObjectId.Null;
                while (true)
                {
                    try
                    {
                        AcadEd.PromptStatus status = PromptEntity.Get(typeof(AeccDb.Alignment), Resources.Str_CreateDividingLines_PromptYAxisAlignment, Resources.Str_CreateDividingLines_PromptYAxisAlignment, out yAlignmentId);
                        
                        if (status != AcadEd.PromptStatus.OK)
                            return status;
                    }
                    catch (Exception)
                    {
                        return AcadEd.PromptStatus.Error;
                    }
                    
                    //X alignment and Y alignment should not be the same.
                    if (yAlignmentId == xAlignmentId)
                    {
                        // After the message the loop prompts for the Y alignment again.
                        C13NApplication.MessageBox(Resources.Str_CreateDividingLines_PromptInvalidAlignment);
                    }
                    else
                    {
                        break;
                    }
                }

                AeccDb.Alignment yAlignment = (AeccDb.Alignment)trans.GetObject(yAlignmentId, AcadDB.OpenMode.ForRead);

                AcadGeom.Point3d pointOnYAlignment = new AcadGeom.Point3d();
                // Resets the values before reading the second alignment; the loop below reassigns
                // offset on every pass in any case.
                offset = 1.0;
                station = 0.0;
                
                do
                {
                    try
                    {
                        AcadEd.PromptStatus status = PromptInput.GetPoint(Resources.Str_CreateDividingLines_PromptPointOnAlignment, out pointOnYAlignment);

                        if (status != AcadEd.PromptStatus.OK)
                            return status;
                    }
                    catch (Exception)
                    {
                        return AcadEd.PromptStatus.Error;
                    }

                    try
                    {
                        yAlignment.StationOffset(pointOnYAlignment.X, pointOnYAlignment.Y, ref station, ref offset);
                    }
                    catch(Autodesk.Civil.PointNotOnEntityException)
                    {
                        //AutoCAD does not finished the current command if user pick a point not on the alignment,
                        //but create a new point not on the alignment. So set offset to -1 in this circumstance, force 
                        //the loop to run again.
                        offset = -1.0;
                    }   
                }
                while (GeometryUtility.FuzzyZero(offset) == false);

                // Same tangent derivation as for X, now on the Y alignment at the point picked on
                // it.
                double pXY = 0.0, pYY = 0.0;
                yAlignment.PointLocation(station, 100.0, ref pXY, ref pYY);
                AcadGeom.Point3d pointOnYPerpendicular = new AcadGeom.Point3d(pXY, pYY, 0.0);
                AcadDB.Line yPerpendicular = new AcadDB.Line(pointOnYAlignment, pointOnYPerpendicular);
                AcadGeom.Matrix3d yTotMat = AcadGeom.Matrix3d.Rotation(Math.PI / 2, AcadGeom.Vector3d.ZAxis, pointOnYAlignment);
                yPerpendicular.TransformBy(yTotMat);

                double yAngle = yPerpendicular.Angle;

                IntersectionGridSubRegion gridSubRegion = new IntersectionGridSubRegion(boundary,
                                                                     GeometryUtility.Point3dTo2d(pointOnXAlignment),
                                                                     GeometryUtility.Point3dTo2d(pointOnYAlignment),
                                                                     this.gridTypePropertyControl.XInterval,
                                                                     this.gridTypePropertyControl.YInterval,
                                                                     xAngle,
                                                                     yAngle);
                lines = gridSubRegion.CreatGridLines();
                gridLines = lines;

                return AcadEd.PromptStatus.OK;
            }
        }
        
        /// <summary>
        /// The simplest mode: one picked point is the base for both axes, and the axis directions
        /// and intervals come from the grid panel. It reads nothing from the database, so no
        /// transaction is opened.
        /// </summary>
        private AcadEd.PromptStatus CreatCustomizedGrid(AcadDB.Polyline boundary, out List<AcadDB.Polyline> gridLines)
        {
            gridLines = null;
            AcadGeom.Point3d pointOnGrid = new AcadGeom.Point3d();
            try
            {
                AcadEd.PromptStatus status = PromptInput.GetPoint(Resources.Str_CreateDividingLines_PromptBasePoint, out pointOnGrid);

                if (status != AcadEd.PromptStatus.OK)
                    return status;
            }
            catch (Exception)
            {
                return AcadEd.PromptStatus.Error;
            }

            IntersectionGridSubRegion gridSubRegion = new IntersectionGridSubRegion(boundary,
                                                                     GeometryUtility.Point3dTo2d(pointOnGrid),
                                                                     GeometryUtility.Point3dTo2d(pointOnGrid),
                                                                     this.gridTypePropertyControl.XInterval,
                                                                     this.gridTypePropertyControl.YInterval,
                                                                     this.gridTypePropertyControl.GetXDirection(),
                                                                     this.gridTypePropertyControl.GetYDirection());
            gridLines = gridSubRegion.CreatGridLines();
            return AcadEd.PromptStatus.OK;
        }

        /// <summary>
        /// Resolves the dialog's chosen layer name to its id and hands the objects on. When the
        /// name is no longer in the layer table, nothing is appended and no message is given.
        /// </summary>
        private void AddToLayer(AcadDB.Transaction tr, AcadDB.DBObjectCollection objects)
        {
            AcadDB.LayerTable layerTable = (AcadDB.LayerTable)tr.GetObject(C13NApplication.ActiveAcadDatabase.LayerTableId, AcadDB.OpenMode.ForRead);
            //Layer exsit
            if (layerTable.Has(this.LayerName) == true)
            {
                AcadDB.ObjectId layerId = layerTable[this.LayerName];
                AddToModelSpace(tr, objects, layerId);
            }
        }

        /// <summary>
        /// Opens model space for write and gives each object the layer id before appending it. Each
        /// object is then registered with the caller's transaction, so the caller's Commit decides
        /// whether the entities stay.
        /// </summary>
        private void AddToModelSpace(AcadDB.Transaction tr, AcadDB.DBObjectCollection objects, AcadDB.ObjectId layerId)
        {
            List<AcadDB.ObjectId> entityIds = new List<AcadDB.ObjectId>();

            AcadDB.BlockTable blockTable = (AcadDB.BlockTable)tr.GetObject(C13NApplication.ActiveAcadDatabase.BlockTableId, AcadDB.OpenMode.ForRead);
            AcadDB.BlockTableRecord blockRecord = (AcadDB.BlockTableRecord)tr.GetObject(blockTable[AcadDB.BlockTableRecord.ModelSpace], AcadDB.OpenMode.ForWrite);
            foreach (AcadDB.DBObject obj in objects)
            {
                AcadDB.Entity entity = obj as AcadDB.Entity;
                entity.LayerId = layerId;
                entityIds.Add(blockRecord.AppendEntity(entity));
                tr.AddNewlyCreatedDBObject(entity, true);
            }
        }

        /// <summary>
        /// Copies the polylines into the DBObjectCollection form that AddToLayer takes.
        /// </summary>
        private AcadDB.DBObjectCollection CreateCollection(List<AcadDB.Polyline> polylines)
        {
            AcadDB.DBObjectCollection objects = new AcadDB.DBObjectCollection();

            foreach (AcadDB.Polyline polyline in polylines)
            {
                objects.Add(polyline);
            }

            return objects;
        }

        /// <summary>
        /// Overload for Line lists, filling the collection the same way.
        /// </summary>
        private AcadDB.DBObjectCollection CreateCollection(List<AcadDB.Line> lines)
        {
            AcadDB.DBObjectCollection objects = new AcadDB.DBObjectCollection();

            foreach (AcadDB.Line line in lines)
            {
                objects.Add(line);
            }

            return objects;
        }

        /// <summary>
        /// Delegates to Utilities.OpenPDFPage1 to open the help document.
        /// </summary>
        private void Button_Help_Click(object sender, EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }

        /// <summary>
        /// Disposes the designer container when present, then the base form. The base disposal
        /// raises Disposed, whose handler releases the highlight.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: ApplyResources supplies the localized text, sizes and positions for
        /// each control. Both combo boxes are DropDownList, so LayerName can only be a listed
        /// layer. The Close button is the CancelButton with a Cancel DialogResult, so Esc also
        /// closes the form. The OK button is the AcceptButton but carries no DialogResult, so it
        /// closes the form only through Button_OK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateDividingLinesUI));
            this.label_Layer = new System.Windows.Forms.Label();
            this.comboBox_Layer = new System.Windows.Forms.ComboBox();
            this.label_Type = new System.Windows.Forms.Label();
            this.comboBox_Type = new System.Windows.Forms.ComboBox();
            this.pictureBox_Type = new System.Windows.Forms.PictureBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.button_Help = new System.Windows.Forms.Button();
            this.gridTypePropertyControl = new BelriRio.GridTypeProperty();
            this.fishbonePropertyControl = new BelriRio.FishboneProperty();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Type)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Layer
            // 
            this.label_Layer.AccessibleDescription = null;
            this.label_Layer.AccessibleName = null;
            resources.ApplyResources(this.label_Layer, "label_Layer");
            this.label_Layer.Font = null;
            this.label_Layer.Name = "label_Layer";
            // 
            // comboBox_Layer
            // 
            this.comboBox_Layer.AccessibleDescription = null;
            this.comboBox_Layer.AccessibleName = null;
            resources.ApplyResources(this.comboBox_Layer, "comboBox_Layer");
            this.comboBox_Layer.BackgroundImage = null;
            this.comboBox_Layer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Layer.Font = null;
            this.comboBox_Layer.FormattingEnabled = true;
            this.comboBox_Layer.Name = "comboBox_Layer";
            // 
            // label_Type
            // 
            this.label_Type.AccessibleDescription = null;
            this.label_Type.AccessibleName = null;
            resources.ApplyResources(this.label_Type, "label_Type");
            this.label_Type.Font = null;
            this.label_Type.Name = "label_Type";
            // 
            // comboBox_Type
            // 
            this.comboBox_Type.AccessibleDescription = null;
            this.comboBox_Type.AccessibleName = null;
            resources.ApplyResources(this.comboBox_Type, "comboBox_Type");
            this.comboBox_Type.BackgroundImage = null;
            this.comboBox_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Type.Font = null;
            this.comboBox_Type.FormattingEnabled = true;
            this.comboBox_Type.Name = "comboBox_Type";
            this.comboBox_Type.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Type_SelectedIndexChanged);
            // 
            // pictureBox_Type
            // 
            this.pictureBox_Type.AccessibleDescription = null;
            this.pictureBox_Type.AccessibleName = null;
            resources.ApplyResources(this.pictureBox_Type, "pictureBox_Type");
            this.pictureBox_Type.BackgroundImage = null;
            this.pictureBox_Type.Font = null;
            this.pictureBox_Type.ImageLocation = null;
            this.pictureBox_Type.InitialImage = null;
            this.pictureBox_Type.Name = "pictureBox_Type";
            this.pictureBox_Type.TabStop = false;
            // 
            // button_OK
            // 
            this.button_OK.AccessibleDescription = null;
            this.button_OK.AccessibleName = null;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.BackgroundImage = null;
            this.button_OK.Font = null;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // button_Close
            // 
            this.button_Close.AccessibleDescription = null;
            this.button_Close.AccessibleName = null;
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.BackgroundImage = null;
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Close.Font = null;
            this.button_Close.Name = "button_Close";
            this.button_Close.UseVisualStyleBackColor = true;
            // 
            // button_Help
            // 
            this.button_Help.AccessibleDescription = null;
            this.button_Help.AccessibleName = null;
            resources.ApplyResources(this.button_Help, "button_Help");
            this.button_Help.BackgroundImage = null;
            this.button_Help.Font = null;
            this.button_Help.Name = "button_Help";
            this.button_Help.UseVisualStyleBackColor = true;
            this.button_Help.Click += new System.EventHandler(this.Button_Help_Click);
            // 
            // gridTypePropertyControl
            // 
            this.gridTypePropertyControl.AccessibleDescription = null;
            this.gridTypePropertyControl.AccessibleName = null;
            resources.ApplyResources(this.gridTypePropertyControl, "gridTypePropertyControl");
            this.gridTypePropertyControl.BackgroundImage = null;
            this.gridTypePropertyControl.Font = null;
            this.gridTypePropertyControl.Name = "gridTypePropertyControl";
            // 
            // fishbonePropertyControl
            // 
            this.fishbonePropertyControl.AccessibleDescription = null;
            this.fishbonePropertyControl.AccessibleName = null;
            resources.ApplyResources(this.fishbonePropertyControl, "fishbonePropertyControl");
            this.fishbonePropertyControl.BackgroundImage = null;
            this.fishbonePropertyControl.Font = null;
            this.fishbonePropertyControl.Name = "fishbonePropertyControl";
            // 
            // CreateDividingLinesUI
            // 
            this.AcceptButton = this.button_OK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.button_Close;
            this.Controls.Add(this.button_Help);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.pictureBox_Type);
            this.Controls.Add(this.comboBox_Type);
            this.Controls.Add(this.label_Type);
            this.Controls.Add(this.comboBox_Layer);
            this.Controls.Add(this.label_Layer);
            this.Controls.Add(this.gridTypePropertyControl);
            this.Controls.Add(this.fishbonePropertyControl);
            this.Font = null;
            this.Icon = null;
            this.MinimizeBox = false;
            this.Name = "CreateDividingLinesUI";
            this.Load += new System.EventHandler(this.CreateDividingLinesUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Type)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Wraps a DividingLinesType for the type list. The ComboBox displays ToString, which
        /// returns the localized label for each type and throws for any other value.
        /// </summary>
        private class DividingTypeItem
        {
            public DividingTypeItem(DividingLinesType type)
            {
                this.Type = type;
            }

            public DividingLinesType Type { get; private set; }

            public override string ToString()
            {
                switch (this.Type)
                {
                    case DividingLinesType.GridType:
                        return Resources.Str_CreateDividingLines_Grid;
                    case DividingLinesType.Fishbone:
                        return Resources.Str_CreateDividingLines_Fishbone;
                    default:
                        throw new InvalidOperationException("Unknown dividing lines type.");
                }
            }
        }
    }
}
