/*
 * Builds a temporary TIN volume surface from two chosen surfaces, extracts contours from it as
 * lightweight polylines with the chosen layer, color, linetype and lineweight, then removes that
 * surface. CmdCreateZeroLine constructs the form, and the constructor fills the surface and layer
 * lists and sets defaults. A shortfall of surfaces is reported back through the Visual Basic Err
 * number, so the dialog is never shown in that case. The pick buttons, combo boxes and dialogs
 * keep the Selected* fields in step with what the form shows, and Create_Click reads only those
 * fields.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Windows;
using Autodesk.Civil.DatabaseServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BelriRio
{
    public partial class CreateZeroLine : System.Windows.Forms.Form
    {
        /// <summary>
        /// The active document and its surface collection are captured once, when the form is
        /// constructed, and are used for the dialog's whole life.
        /// </summary>
        private AcadDocument ThisDrawing = C13NApplication.AcadXApplication.ActiveDocument;
        private AeccSurfaces g_oAllSurfs = C13NApplication.AeccXDocument.Surfaces;

        /// <summary>
        /// LayerList and SurfaceList hold the COM objects in the same order the names were added to
        /// SelLayer and the two surface combos, so the handlers can map a shown name back to its
        /// object by scanning them.
        /// </summary>
        private ArrayList LayerList = new ArrayList();
        private ArrayList SurfaceList = new ArrayList();
        /// <summary>
        /// These fields are the state Create_Click reads; UserForm_Initialize gives them defaults
        /// and the click and selection handlers overwrite them.
        /// </summary>
        private Autodesk.AutoCAD.Colors.Color SelectedColor;
        private AcadLineType SelectedLineType;
        private ACAD_LWEIGHT SelectedLineWeight;
        private AcadLayer SelectedLayer;
        private AeccSurface SelectedExistSurface;
        private AeccSurface SelectedFinishedSurface;

        public CreateZeroLine()
        {
            // InitializeComponent must run first, because UserForm_Initialize fills the combo
            // boxes and sets the color button image.
            InitializeComponent();
            UserForm_Initialize();
        }

        public static void CmdCreateZeroLine()
        {
            CreateZeroLine createZeroLine = new CreateZeroLine();

            // A constructor cannot cancel itself, so a nonzero Err number here means
            // UserForm_Initialize found fewer than two surfaces and has already shown a message;
            // it is cleared so it does not carry over into later commands.
            if (Information.Err().Number != 0)
            {
                Information.Err().Clear();
                return;
            }

            if (!Utilities.Initialize())
            {
                return;
            }

            createZeroLine.ShowDialog();
            createZeroLine.Close();
        }

        private void UserForm_Initialize()
        {

            // One surface is needed for each combo, so zero or one surfaces shows a message and
            // sets Err number 1 for CmdCreateZeroLine to detect.
            int count = g_oAllSurfs.Count;
            if (count == 0)
            {
                C13NApplication.MessageBox(BelriRio.Properties.Resources.str_CreateZeroLine_NoSurface);
                Information.Err().Number = 1;
                return;
            }
            else if (count == 1)
            {
                C13NApplication.MessageBox(BelriRio.Properties.Resources.str_CreateZeroLine_AddSurface);
                Information.Err().Number = 1;
                return;
            }

            // BeginUpdate and EndUpdate hold off repainting while every surface name is appended
            // to both lists.
            ExistSurface.BeginUpdate();
            FinishedSurface.BeginUpdate();

            // Index i in SurfaceList matches item i in both combos, because each surface is added
            // to all three in the same pass.
            int i = 0;
            while (i <= count - 1)
            {
                AeccSurface surface = g_oAllSurfs[i];
                SurfaceList.Add(surface);
                string displayName = surface.DisplayName;
                ExistSurface.Items.Add(displayName);
                FinishedSurface.Items.Add(displayName);
                i++;
            }
            ExistSurface.EndUpdate();
            FinishedSurface.EndUpdate();

            // Defaults are the first surface as existing and the second as finished, so the pair
            // differs; with at least two surfaces both branches run.
            if (ExistSurface.Items.Count > 0)
            {
                ExistSurface.Text = ((AeccSurface)SurfaceList[0]).Name;
                SelectedExistSurface = (AeccSurface)SurfaceList[0];
            }
            if (FinishedSurface.Items.Count > 1)
            {
                FinishedSurface.Text = ((AeccSurface)SurfaceList[1]).Name;
                SelectedFinishedSurface = (AeccSurface)SurfaceList[1];
            }
            // The color starts as ByLayer (index 256), and the 21 by 21 swatch on the button is
            // filled pixel by pixel with that color's value.
            SelectedColor = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByLayer, 256);
            Bitmap bitmap = new Bitmap(21, 21);
            for (int i2 = 0; i2 < bitmap.Width; i2++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    bitmap.SetPixel(i2, j, SelectedColor.ColorValue);
                }
            }
            SelColor.Image = Bitmap.FromHbitmap(bitmap.GetHbitmap());

            SelLayer.BeginUpdate();

            // Every layer in the drawing is listed, and one named ZERO_LINE becomes the default
            // layer.
            foreach (AcadLayer layer in ThisDrawing.Layers)
            {
                LayerList.Add(layer);
                SelLayer.Items.Add(layer.Name);

                if ("ZERO_LINE" == layer.Name)
                {
                    SelectedLayer = layer;
                }
            }

            // When no ZERO_LINE layer exists, it is created as cyan with a 0.30 mm lineweight and
            // appended to both LayerList and the combo, keeping their indexes aligned.
            if (SelLayer.FindStringExact("ZERO_LINE") == -1)
            {
                AcadLayer layer1 = ThisDrawing.Layers.Add("ZERO_LINE");
                layer1.color = AcColor.acCyan;
                layer1.Lineweight = ACAD_LWEIGHT.acLnWt030;
                LayerList.Add(layer1);
                SelLayer.Items.Add(layer1.Name);
                SelectedLayer = layer1;
            }

            // Setting Text on a drop-down list selects the matching item, which runs
            // SelLayer_SelectedIndexChanged; that handler reads SelectedColor, so the color must
            // already be set above.
            SelLayer.Text = "ZERO_LINE";

            SelLayer.EndUpdate();

            // The default linetype is the drawing's ByLayer entry; if no entry has that name,
            // SelectedLineType stays null.
            foreach (AcadLineType acadLineType in ThisDrawing.Linetypes)
            {
                if ("ByLayer" == acadLineType.Name)
                {
                    SelectedLineType = acadLineType;
                    break;
                }
            }

            SelectedLineWeight = ACAD_LWEIGHT.acLnWtByLayer;
        }

        /// <summary>
        /// The user picks a surface in the drawing; its display name goes into the combo and is
        /// matched against each surface Name to set SelectedExistSurface. Any exception is caught
        /// and ignored, and with no match the previous selection stays.
        /// </summary>
        private void SelExtSur_Click(object sender, EventArgs e)
        {
            try
            {
                Autodesk.AutoCAD.DatabaseServices.ObjectId surfaceId;
                var status = BelriRio.Lib.PromptEntity.GetSurface(out surfaceId);
                if (status == PromptStatus.OK)
                {
                    using (var surfaceR = new C13NSurfaceReader(surfaceId))
                    {
                        string surfaceName = ((Entity)surfaceR.DbObject).DisplayName;
                        ExistSurface.Text = surfaceName;
                        foreach (AeccSurface eachSurf in g_oAllSurfs)
                        {
                            if (eachSurf.Name == surfaceName)
                            {
                                SelectedExistSurface = eachSurf;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same steps as SelExtSur_Click for the finished surface, but without a try block, so an
        /// exception here leaves this handler.
        /// </summary>
        private void SelFinSur_Click(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.DatabaseServices.ObjectId surfaceId;
            var status = BelriRio.Lib.PromptEntity.GetSurface(out surfaceId);
            if (status == PromptStatus.OK)
            {
                using (var surfaceR = new C13NSurfaceReader(surfaceId))
                {
                    string surfaceName = ((Entity)surfaceR.DbObject).DisplayName;
                    FinishedSurface.Text = surfaceName;
                    foreach (AeccSurface eachSurf in g_oAllSurfs)
                    {
                        if (eachSurf.Name == surfaceName)
                        {
                            SelectedFinishedSurface = eachSurf;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when either combo is empty, and false with a message when both show the
        /// same name; for example "EG" and "EG" gives the message and false, while "EG" and "FG"
        /// gives true.
        /// </summary>
        private bool CheckSurfaceName()
        {
            string existingName = this.ExistSurface.Text;
            string finishedName = this.FinishedSurface.Text;
            bool result;
            if (existingName != "" && finishedName != "")
            {
                if (existingName == finishedName)
                {
                    C13NApplication.MessageBox(BelriRio.Properties.Resources.str_CreateZeroLine_SameSurface);
                    result = false;
                    return result;
                }
            }
            else
            {
                result = false;
                return result;
            }
            result = true;
            return result;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Create_Click(object sender, EventArgs e)
        {
            //Set a new surface style for the new zeroline
            string strStyleName = "ZeroLine";
            // The style is fetched or created first because the creation data below refers to it
            // only by name.
            AeccSurfaceStyle firstNewSurfaceStyle = GetNewSurfaceStyle(strStyleName);

            AeccTinVolumeCreationData volumeSurfaceParams = new AeccTinVolumeCreationData();
            volumeSurfaceParams.Layer = SelectedLayer.Name;
            volumeSurfaceParams.BaseSurface = this.SelectedExistSurface;
            volumeSurfaceParams.ComparisonSurface = this.SelectedFinishedSurface;

            // The fixed name "VS" is what the surface is later removed by.
            volumeSurfaceParams.Name = "VS";
            volumeSurfaceParams.BaseLayer = SelectedLayer.Name;
            volumeSurfaceParams.Style = strStyleName;
            volumeSurfaceParams.Description = "volume surface created for zero line";

            AeccTinVolumeSurface volumeSurface = null;
            // A thrown exception and a null result are handled alike: a failure message, then the
            // form closes with nothing else changed.
            try
            {
                volumeSurface = this.g_oAllSurfs.AddTinVolumeSurface(volumeSurfaceParams);
            }
            catch (Exception)
            {
                C13NApplication.MessageBox(BelriRio.Properties.Resources.str_CreateZeroLine_CreateVolumeSurfaceFail);
                Close();
                return;
            }

            if (null == volumeSurface)
            {
                C13NApplication.MessageBox(BelriRio.Properties.Resources.str_CreateZeroLine_CreateVolumeSurfaceFail);
                Close();
                return;
            }

            // These settings change volumeSurface.Style, the style the surface was created with:
            // triangles and minor contours are hidden, and the boundary and major contours are
            // shown with the selected color index and linetype.
            volumeSurface.Style.TriangleStyle.DisplayStyle2d.Visible = false;

            var boundStyle = volumeSurface.Style.BoundaryStyle;
            var contourStyle = volumeSurface.Style.ContourStyle;

            boundStyle.DisplayStyle2d.Visible = true;

            contourStyle.MajorContourDisplayStyle2d.Visible = true;
            contourStyle.MajorContourDisplayStyle2d.Color = (int)SelectedColor.ColorIndex;
            contourStyle.MajorContourDisplayStyle2d.Linetype = SelectedLineType.Name;

            contourStyle.MinorContourDisplayStyle2d.Visible = false;

            // ExtractContour returns the created entities as an object array; each one is cast to
            // AcadLWPolyline and given the selected layer, linetype, lineweight and color.
            object[] vertices = volumeSurface.ExtractContour(AeccDisplayOrientation.aeccDisplayOrientation2d,
                AeccSurfaceFilterType.aeccFilterParallelLines, 0, 0) as object[];

            AcadLWPolyline[] linettt = vertices as AcadLWPolyline[];

            for (int i = 0; i < vertices.Length; i++)
            {
                var each = vertices[i] as AcadLWPolyline;
                each.Layer = SelectedLayer.Name;
                each.Linetype = SelectedLineType.Name;
                each.Lineweight = SelectedLineWeight;
                // The color index is cast straight to ACAD_COLOR, so the ByLayer index 256 becomes
                // the ByLayer color value.
                each.color = (ACAD_COLOR)(int)SelectedColor.ColorIndex;
            }

            // The temporary volume surface is removed by name once its contours have been
            // extracted.
            g_oAllSurfs.Remove(volumeSurface.Name);

            // The viewport is regenerated, and lineweight display is switched on so a chosen
            // lineweight can be seen.
            ThisDrawing.Regen(AcRegenType.acActiveViewport);

            Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.LineWeightDisplay = true;

            Close();
        }

        /// <summary>
        /// Leaves only the boundary visible in 2D on the given surface's style, hiding contours,
        /// elevations, slope arrows, slopes, triangles and watersheds.
        /// </summary>
        private void SettingDisplayStyle(AeccSurface selectedSurface)
        {
            selectedSurface.Style.BoundaryStyle.DisplayStyle2d.Visible = true;
            selectedSurface.Style.ContourStyle.MajorContourDisplayStyle2d.Visible = false;
            selectedSurface.Style.ContourStyle.MinorContourDisplayStyle2d.Visible = false;
            selectedSurface.Style.ElevationStyle.DisplayStyle2d.Visible = false;
            selectedSurface.Style.SlopeArrowStyle.DisplayStyle2d.Visible = false;
            selectedSurface.Style.SlopeStyle.DisplayStyle2d.Visible = false;
            selectedSurface.Style.TriangleStyle.DisplayStyle2d.Visible = false;
            selectedSurface.Style.WatershedStyle.DisplayStyle2d.Visible = false;
        }

        private void ExistSurface_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CheckSurfaceName runs here only for its same-surface message; the loop then maps the
            // shown name to its surface, and with no match the previous selection stays.
            CheckSurfaceName();
            for (int i = 0; i < SurfaceList.Count; i++)
            {
                var eachSurf = (AeccSurface)SurfaceList[i];
                if (eachSurf.Name == ExistSurface.Text)
                {
                    SelectedExistSurface = (AeccSurface)SurfaceList[i];
                    break;
                }
            }
        }

        private void FinishedSurface_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors ExistSurface_SelectedIndexChanged for the finished surface.
            CheckSurfaceName();
            for (int i = 0; i < SurfaceList.Count; i++)
            {
                var eachSurf = (AeccSurface)SurfaceList[i];
                if (eachSurf.Name == FinishedSurface.Text)
                {
                    SelectedFinishedSurface = (AeccSurface)SurfaceList[i];
                    break;
                }
            }
        }

        /// <summary>
        /// The AutoCAD color dialog offers ByBlock and ByLayer; for ByLayer the swatch shows the
        /// current layer's true color rather than the ByLayer color value.
        /// </summary>
        private void SelColor_Click(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.Windows.ColorDialog colorDialog = new Autodesk.AutoCAD.Windows.ColorDialog();
            colorDialog.IncludeByBlockByLayer = true;
            if (DialogResult.OK == colorDialog.ShowDialog())
            {
                SelectedColor = colorDialog.Color;
                if (SelectedColor.IsByLayer)
                {
                    System.Drawing.Color layerColor = GetLayerColorValue(SelectedLayer);
                    SetSelectColorButtonColor(layerColor);
                }
                else
                {
                    SetSelectColorButtonColor(SelectedColor.ColorValue);
                }

                SelColor.Text = SelectedColor.ColorNameForDisplay;
            }
        }

        /// <summary>
        /// Replaces the button image with a 21 by 21 swatch of one solid color.
        /// </summary>
        private void SetSelectColorButtonColor(System.Drawing.Color colorValue)
        {
            Bitmap bitmap = new Bitmap(21, 21);
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    bitmap.SetPixel(i, j, colorValue);
                }
            }
            SelColor.Image = bitmap;
        }

        /// <summary>
        /// The layer's true color is read as its packed EntityColor integer, which FromArgb unpacks
        /// into alpha, red, green and blue.
        /// </summary>
        private System.Drawing.Color GetLayerColorValue(AcadLayer layer)
        {
            AcadAcCmColor colorValue = layer.TrueColor;
            return System.Drawing.Color.FromArgb(colorValue.EntityColor);
        }

        /// <summary>
        /// The dialog returns a database ObjectId, so each COM linetype's ObjectID is compared with
        /// that id's old pointer value taken as a 64-bit integer; with no match the previous
        /// linetype stays.
        /// </summary>
        private void SelLineType_Click(object sender, EventArgs e)
        {
            LinetypeDialog lineTypeDialog = new LinetypeDialog();
            lineTypeDialog.IncludeByBlockByLayer = true;
            if (DialogResult.OK == lineTypeDialog.ShowDialog())
            {
                Autodesk.AutoCAD.DatabaseServices.ObjectId selectedLineType = lineTypeDialog.Linetype;
                foreach (AcadLineType lt in ThisDrawing.Linetypes)
                {
                    if (lt.ObjectID == selectedLineType.OldIdPtr.ToInt64())
                    {
                        SelectedLineType = lt;
                        break;
                    }
                }
                this.SelLineType.Text = SelectedLineType.Name;
            }
        }

        /// <summary>
        /// Maps the chosen layer name back to its object; when the color is ByLayer the swatch is
        /// refreshed so it follows the newly chosen layer.
        /// </summary>
        private void SelLayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < LayerList.Count; i++)
            {
                AcadLayer layer = (AcadLayer)LayerList[i];
                if (SelLayer.SelectedItem.ToString() == layer.Name)
                {
                    SelectedLayer = layer;
                    if (SelectedColor.IsByLayer)
                    {
                        System.Drawing.Color layerColor = GetLayerColorValue(layer);
                        SetSelectColorButtonColor(layerColor);
                    }
                    break;
                }
            }
        }

        private void SelLineWeight_Click(object sender, EventArgs e)
        {
            LineWeightDialog lineWeightDialog = new LineWeightDialog();
            lineWeightDialog.IncludeByBlockByLayer = true;
            if (DialogResult.OK == lineWeightDialog.ShowDialog())
            {
                // The dialog's lineweight is cast to ACAD_LWEIGHT, and the button shows that enum
                // member's name.
                SelectedLineWeight = (ACAD_LWEIGHT)lineWeightDialog.LineWeight;
                SelLineWeight.Text = SelectedLineWeight.ToString();
            }
        }

        private void Help_Click(object sender, EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }

        private void CreateZeroLine_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape (character 27) before its controls do, and
            // closes.
            if (e.KeyChar == (char)27) Close();
        }

        /// <summary>
        /// Returns the existing surface style with the given name, or adds a new one with that
        /// name, so repeated runs reuse a single style.
        /// </summary>
        private Autodesk.AECC.Interop.Land.AeccSurfaceStyle GetNewSurfaceStyle(string strSurfaceStyleName)
        {
            foreach (AeccSurfaceStyle eachSurfStyle in C13NApplication.AeccXDocument.SurfaceStyles)
            {
                if (eachSurfStyle.Name == strSurfaceStyleName)
                {
                    return eachSurfStyle;
                }
            }
            return C13NApplication.AeccXDocument.SurfaceStyles.Add(strSurfaceStyleName);
        }
    }
}
