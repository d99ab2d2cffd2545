/*
 * Runs a modal dialog where the user manages point and line intersection label styles and a list
 * of labelings for one surface, then draws those labelings and saves them in the drawing. On load,
 * styles come from an Xrecord under the drawing's named objects dictionary, and existing labelings
 * come from an Xrecord in the surface's extension dictionary; each labeling becomes one list row.
 * Two style lists, two per-name usage count dictionaries, the labelings list and totalLabels are
 * shared by all handlers. The OK handler rebuilds labelings from the rows and writes the styles.
 * Run then calls DrawLabels and WriteLabelingsToDwg, in that order.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BelriRio.Lib;
using Autodesk.AeccXLand.Interop;
using OpenMode = Autodesk.AutoCAD.DatabaseServices.OpenMode;
using Autodesk.AutoCAD.Colors;
using BelriRio.UiClasses;

namespace BelriRio
{
    public partial class CreateIntersectionLabelsUI : C13NForm
    {
        /// <summary>
        /// Wraps a LabelType value so the type combo box can hold it; the combo shows the text
        /// returned by ToString, and the LabelType property reads the Type back from the selected
        /// item.
        /// </summary>
        private class LabelTypeItem
        {
            public LabelTypeItem(LabelType type)
            {
                Type = type;
            }

            public LabelType Type { get; private set; }

            /// <summary>
            /// Maps a label type to its localized display text; the result is also written into the
            /// type column of each list row. Any value other than Line or Point throws
            /// InvalidOperationException.
            /// </summary>
            public static string LabelTypeToString(LabelType type)
            {
                switch(type)
                {
                case LabelType.Line:
                    return Properties.Resources.Str_CreateIntersectionLabels_LabelType_Line;
                case LabelType.Point:
                    return Properties.Resources.Str_CreateIntersectionLabels_LabelType_Point;
                default:
                    throw new InvalidOperationException("Unknown label type.");
                }
            }

            public override string ToString()
            {
                return LabelTypeToString(Type);
            }
        }
        #region column constant
        /// <summary>
        /// Index of the list view column that holds each row's selection count and its embedded
        /// select button.
        /// </summary>
        private const int ColumnIndex_Selection = 3;
        /// <summary>
        /// Index of the list view column where a lock picture is embedded for rows whose style sits
        /// on a locked layer.
        /// </summary>
        private const int ColumnIndex_Lock = 4;
        #endregion

        /// <summary>
        /// Wraps the designer's drop-down button; the constructor subscribes its create, copy, edit
        /// and delete events, and UpdateLabelStyles and EnableUIForStyle switch its menu items.
        /// </summary>
        private StyleDropDownButton styleDropDown;

        /// <summary>
        /// Layer name handed to every LabelStyleUI opened from this dialog.
        /// </summary>
        private readonly string defaultLayer = "INTERSECTION-LABELS";
        /// <summary>
        /// Line label styles, filled from the drawing on load and changed by create, copy, delete
        /// and import; the OK handler writes them back.
        /// </summary>
        private List<GridLineLabelStyle> lineLabelStyles = new List<GridLineLabelStyle>();
        private List<GridPointLabelStyle> pointLabelStyles = new List<GridPointLabelStyle>();
        /// <summary>
        /// Labelings read from the surface on load; the OK handler replaces their contents with
        /// labelings built from the list rows, and Run then draws and saves them.
        /// </summary>
        List<Labeling> labelings = new List<Labeling>();

        /// <summary>
        /// Per style name, the number of list rows that use the style. Counts start from each
        /// style's stored ReferenceCount, go up when a row is added and down when one is deleted,
        /// and a positive count blocks deleting the style.
        /// </summary>
        private Dictionary<string, int> lineLabelStyeleCounts = new Dictionary<string, int>();
        private Dictionary<string, int> pointLabelStyeleCounts = new Dictionary<string, int>();

        /// <summary>
        /// Progress bar total for DrawLabels, computed in the OK handler as rows' lines or points
        /// times the component count of their style.
        /// </summary>
        private int totalLabels = 0;

        public CreateIntersectionLabelsUI(ObjectId surfaceId)
        {
            // Designer controls must exist before the drop-down wrapper below takes hold of
            // dropDownButton_Style.
            InitializeComponent();

            Surface = surfaceId;
            styleDropDown = new StyleDropDownButton(dropDownButton_Style);
            styleDropDown.CreateStyle += new EventHandler(NewLabelStyle);
            styleDropDown.CopyStyle += new EventHandler(CopyLabelStyle);
            styleDropDown.EditStyle += new EventHandler(EditLabelStyle);
            styleDropDown.DeleteStyle += new EventHandler(DeleteLabelStyle);
            // Of the wrapper's menu items, the pick-style item is the one this dialog hides.
            styleDropDown.ItemPickStyle.Visible = false;
        }

        public ObjectId Surface { get; private set; }

        /// <summary>
        /// Throws NullReferenceException while no type is selected; the load handler selects index
        /// 0, so the property is usable from then on.
        /// </summary>
        public LabelType LabelType
        {
            get
            {
                var selectedItem = comboBox_LabelType.SelectedItem as LabelTypeItem;
                return selectedItem.Type;
            }
        }

        #region common region
        /// <summary>
        /// Run the create intersection label UI for a surface
        /// </summary>
        public static void Run()
        {
            ObjectId objSurfaceId;

            try
            {
                // Prompts the user to pick a surface; a cancelled or failed prompt, or an
                // exception from it, ends the command without opening the dialog.
                var status = PromptEntity.GetSurface(out objSurfaceId);
                if (status != PromptStatus.OK) return;
            }
            catch (Exception)
            {
                return;
            }

            // The using block disposes the form after the drawing and saving steps finish.
            using (var ui = new CreateIntersectionLabelsUI(objSurfaceId))
            {
                // Button_OK_Click has already rebuilt labelings and totalLabels by the time
                // ShowDialog returns OK, so drawing here uses the rows the user confirmed.
                if (ui.ShowDialog() == DialogResult.OK)
                {
                    // Lets pending window messages, such as repaints left by the closed dialog, be
                    // handled before drawing starts.
                    Application.DoEvents();
                    // Drawing comes before saving, so the labelings written to the surface are the
                    // ones that were just drawn.
                    ui.DrawLabels();
                    ui.WriteLabelingsToDwg();
                }
            }
        }

        /// <summary>
        /// dialog load method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateIntersectionLabelsUI_Load(object sender, EventArgs e)
        {
            using (var trans = C13NApplication.StartTransaction())
            {
                // Only the surface's display name is read here; the transaction ends once the text
                // box is filled.
                var surf = trans.GetObject(Surface, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;
                textBox_Surface.Text = surf.DisplayName;
            }

            // Styles must be loaded before the type combo gets its items, because selecting a type
            // below fills the style combo from these lists.
            ReadLabelStylesFromDwg();
            // Seeds usage counts from each style's stored ReferenceCount; with duplicate names
            // only the first style's count is kept.
            foreach(GridPointLabelStyle style in pointLabelStyles)
            {
                if (!pointLabelStyeleCounts.ContainsKey(style.Name))
                {
                    pointLabelStyeleCounts.Add(style.Name, style.ReferenceCount);
                }
            }
            foreach(GridLineLabelStyle style in lineLabelStyles)
            {
                if (!lineLabelStyeleCounts.ContainsKey(style.Name))
                {
                    lineLabelStyeleCounts.Add(style.Name, style.ReferenceCount);
                }
            }

            comboBox_LabelType.Items.Add(new LabelTypeItem(BelriRio.LabelType.Point));
            comboBox_LabelType.Items.Add(new LabelTypeItem(BelriRio.LabelType.Line));
            // Setting the index raises SelectedIndexChanged, which runs UpdateLabelStyles and
            // fills the style combo with point styles, since Point is item 0.
            comboBox_LabelType.SelectedIndex = 0;

            Bitmap btn_add = Properties.Resources.IMG_Generic_Add.ToBitmap();
            button_Add.Image = btn_add;

            Bitmap btn_delete = Properties.Resources.IMG_Generic_Delete.ToBitmap();
            button_Delete.Image = btn_delete;

            // Labelings are read after the styles because each row built from them checks its
            // style's layer lock through the loaded style lists.
            ReadLabelingsFromDwg();
            InitializeLabelsListView();
        }

        /// <summary>
        /// Returns true when the named style's layer is locked in the active document. Unknown
        /// names make the lookup methods throw rather than return null; null comes only for a type
        /// other than Line or Point, which yields false.
        /// </summary>
        private bool IsStyleInLockedLayer(string styleName, BelriRio.LabelType type)
        {
            var style = (type == BelriRio.LabelType.Line)
                ? GetIntersectionLineLabelStyleFromName(styleName)
                : (type == BelriRio.LabelType.Point)
                ? GetIntersectionPointLabelStyleFromName(styleName) : null as LabelStyle;
            if (style == null) return false;

            var layers = C13NApplication.AeccXApplication.ActiveDocument.Layers;
            // Walks every layer of the active document through the COM interface and compares
            // names with the style's LayerName.
            foreach (Autodesk.AutoCAD.Interop.Common.AcadLayer autocadLayer in layers)
            {
                if (style.Name.Equals(styleName) && style.LayerName.Equals(autocadLayer.Name) && autocadLayer.Lock)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// add a new label style
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewLabelStyle(object sender, EventArgs e)
        {
            // The name dialog is given ValidateStyleName, which rejects a name already used by a
            // style of the currently selected type.
            NewIntersectionLabelStyleNameUI uiName = new NewIntersectionLabelStyleNameUI(ValidateStyleName);

            if (uiName.ShowDialog() == DialogResult.OK)
            {
                Lib.LabelStyle style;
                // The new style's class follows the type selected in the combo, so it joins the
                // list for that type.
                if (LabelType == BelriRio.LabelType.Line)
                {
                    style = new GridLineLabelStyle();
                }
                else if (LabelType == BelriRio.LabelType.Point)
                {
                    style = new GridPointLabelStyle();
                }
                else
                {
                    throw new ArgumentOutOfRangeException("No such label type exists!!");
                }

                style.Name = uiName.NewStyleName;
                // Opens the style editor; the style is only kept if the editor returns OK.
                AddNewLabelStyleToList(style);

                // A count of one means the list was empty before, so the edit, copy and delete
                // menu items and the Add button are turned on now.
                if(comboBox_LabelStyle.Items.Count == 1)
                {
                    EnableUIForStyle(true);
                }
            }
        }

        /// <summary>
        /// edit the selected label syle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditLabelStyle(object sender, EventArgs e)
        {
            // Passes the instance held in the style list, not a copy, so whatever LabelStyleUI
            // changes on that object stays in the list for the next write.
            LabelStyleUI editLabelStyleUI = new LabelStyleUI(GetIntersectionLabelStyleFromName(comboBox_LabelStyle.SelectedItem as string), defaultLayer);
            editLabelStyleUI.ShowDialog();
        }

        /// <summary>
        /// copy the selected label style
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyLabelStyle(object sender, EventArgs e)
        {
            //label style use; create a copy from existing label style name.
            NewIntersectionLabelStyleNameUI uiName = new NewIntersectionLabelStyleNameUI(ValidateStyleName);
            // Throws NullReferenceException if no style is selected; UpdateLabelStyles disables
            // this menu item when the combo is empty.
            string oldStyle = comboBox_LabelStyle.SelectedItem.ToString();
            // Proposes the localized copy prefix followed by the old name; the user may change it
            // before ValidateStyleName checks it.
            uiName.NewStyleName = Properties.Resources.Str_CreateIntersectionLabels_CopyOf + oldStyle;

            if (uiName.ShowDialog() == DialogResult.OK)
            {
                Lib.LabelStyle copyStyle;
                if (LabelType == BelriRio.LabelType.Line)
                {
                    copyStyle = new GridLineLabelStyle();
                }
                else if (LabelType == BelriRio.LabelType.Point)
                {
                    copyStyle = new GridPointLabelStyle();
                }
                else
                {
                    throw new ArgumentOutOfRangeException("No such label type exists!!");
                }

                // Looks the source style up in the list of the selected type, the same list the
                // new copy goes into.
                Lib.LabelStyle copyFromStyle = GetIntersectionLabelStyleFromName(oldStyle);
                
                copyStyle.Name = uiName.NewStyleName;
                copyStyle.LayerName = copyFromStyle.LayerName;
                copyStyle.OrientationReference = copyFromStyle.OrientationReference;
                // Components are copied one by one and each copy is given the new style as its
                // parent, so the two styles share no component objects.
                copyStyle.ComponentsList.Clear();
                foreach (Lib.LabelStyleComponent component in copyFromStyle.ComponentsList)
                {
                    Lib.LabelStyleComponent newComponent = component.Copy();
                    newComponent.ParentLabelStyle = copyStyle;
                    copyStyle.ComponentsList.Add(newComponent);
                }

                // Like a new style, the copy opens in the editor and is discarded if the editor is
                // cancelled.
                AddNewLabelStyleToList(copyStyle);
            }
        }

        private void DeleteLabelStyle(object sender, EventArgs e)
        {
            // Deletion is only possible for a style with a usage count entry; a positive count
            // means list rows still use it and the deletion is refused with a message.
            string deleteStyle = comboBox_LabelStyle.SelectedItem as string;
            if (LabelType == BelriRio.LabelType.Line)
            {
                if (lineLabelStyeleCounts.ContainsKey(deleteStyle))
                {
                    if(lineLabelStyeleCounts[deleteStyle] > 0)
                    {
                        C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_DeleteLabelStyleFail);
                        return;
                    }

                    DialogResult resultDlg = C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_DeleteLabelStyleConfirm, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (resultDlg == DialogResult.Yes)
                        foreach (GridLineLabelStyle style in lineLabelStyles)
                        {
                            if (style.Name.Equals(deleteStyle))
                            {
                                lineLabelStyles.Remove(style);
                                lineLabelStyeleCounts.Remove(deleteStyle);
                                // Refills the style combo so the deleted name disappears and
                                // selection moves to the first remaining style, or the UI is
                                // disabled if none is left.
                                UpdateLabelStyles();

                                return;
                            }
                        }
                }
            }
            else if (LabelType == BelriRio.LabelType.Point)
            {
                if (pointLabelStyeleCounts.ContainsKey(deleteStyle))
                {
                    if (pointLabelStyeleCounts[deleteStyle] > 0)
                    {
                        C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_DeleteLabelStyleFail);
                        return;
                    }

                    DialogResult resultDlg = C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_DeleteLabelStyleConfirm, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (resultDlg == DialogResult.Yes)
                        foreach (GridPointLabelStyle style in pointLabelStyles)
                        {
                            if (style.Name.Equals(deleteStyle))
                            {
                                pointLabelStyles.Remove(style);
                                pointLabelStyeleCounts.Remove(deleteStyle);
                                UpdateLabelStyles();

                                return;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Shows the style editor for a new or copied style, then adds it to the list of the
        /// selected type with a usage count of zero when its name has no entry yet, and selects it
        /// in the combo.
        /// </summary>
        private void AddNewLabelStyleToList(Lib.LabelStyle labelStyle)
        {
            LabelStyleUI newLabelStyleUi = new LabelStyleUI(labelStyle, defaultLayer);

            if (newLabelStyleUi.ShowDialog() == DialogResult.OK)
            {
                if (LabelType == BelriRio.LabelType.Line)
                {
                    lineLabelStyles.Add(labelStyle as GridLineLabelStyle);
                    if (!lineLabelStyeleCounts.ContainsKey(labelStyle.Name))
                    {
                        lineLabelStyeleCounts.Add(labelStyle.Name, 0);
                    }
                }
                else if (LabelType == BelriRio.LabelType.Point)
                {
                    pointLabelStyles.Add(labelStyle as GridPointLabelStyle);
                    if (!pointLabelStyeleCounts.ContainsKey(labelStyle.Name))
                    {
                        pointLabelStyeleCounts.Add(labelStyle.Name, 0);
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("No such label type exists!!");
                }

                // Items.Add returns the new item's index, so the new name becomes the selected
                // style in one step.
                comboBox_LabelStyle.SelectedIndex = comboBox_LabelStyle.Items.Add(labelStyle.Name);
            }
        }

        private void Button_Import_Click(object sender, EventArgs e)
        {
            // Starts browsing in the intersection label styles folder under the application's data
            // path and filters on xml files.
            var newDialog = new Autodesk.AutoCAD.Windows.OpenFileDialog(
                Properties.Resources.Str_CreateIntersectionLabels_ImportLabelStyle,
                C13NApplication.Preferences.CivilDataPath + "Intersection Label Styles",
                "xml",
                string.Empty,
                Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.DefaultIsFolder
                );

            DialogResult result = newDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                List<GridLineLabelStyle> importLineStyle;
                List<GridPointLabelStyle> importPointStyle;
                ImportLabelStyles(newDialog.Filename, out importLineStyle, out importPointStyle);

                // One answer is shared by every duplicate in this import, line and point styles
                // alike: the first duplicate asks the user and all later ones reuse that answer.
                bool? replaceExist = null;
                foreach (GridLineLabelStyle labeStyle in importLineStyle)
                {
                    AddLabelStyle(lineLabelStyles, labeStyle, ref replaceExist);
                }

                foreach (GridPointLabelStyle labeStyle in importPointStyle)
                {
                    AddLabelStyle(pointLabelStyles, labeStyle, ref replaceExist);
                }

                // Refills the style combo for the current type once all imported styles are
                // merged.
                UpdateLabelStyles();
            }
        }

        /// <summary>
        /// Merges one imported style into the list of its kind. If a style of that name exists, it
        /// is replaced or skipped according to replaceExist, asking the user only while that is
        /// still null. Replaced and new styles are appended at the end of the list. For example,
        /// importing A and B into a list holding A and C with the answer Yes gives C, A, B.
        /// </summary>
        private void AddLabelStyle<StyleType>(List<StyleType> existedStyles, StyleType labelStyle, ref bool? replaceExist)
            where StyleType : Lib.LabelStyle
        {
            Predicate<StyleType> pred = (StyleType style) =>
            {
                return style.Name == labelStyle.Name;
            };

            // find whether existed.
            int foundIndex = existedStyles.FindIndex(pred);
            // if the style is existed...
            if (foundIndex >= 0)
            {
                if (replaceExist == null)
                {
                    DialogResult resultDlg = C13NApplication.MessageBox(Properties.Resources.Str_LabelStyle_LabelDuplicateName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (resultDlg == DialogResult.Yes)
                        replaceExist = true;
                    else
                        replaceExist = false;
                }

                // A No answer keeps the existing style and drops the imported one.
                if (replaceExist.Value == true)
                {
                    existedStyles.RemoveAt(foundIndex);
                    existedStyles.Add(labelStyle);

                    if (labelStyle as GridLineLabelStyle != null)
                    {
                        // A replaced name normally has a count entry already, so its existing
                        // usage count carries over to the imported style.
                        if (!lineLabelStyeleCounts.ContainsKey(labelStyle.Name))
                        {
                            lineLabelStyeleCounts.Add(labelStyle.Name, 0);                           
                        }
                    }
                    else if (labelStyle as GridPointLabelStyle != null)
                    {
                        if (!pointLabelStyeleCounts.ContainsKey(labelStyle.Name))
                        {
                            pointLabelStyeleCounts.Add(labelStyle.Name, 0);
                        }
                    }
                }
            }
            else
            {
                // A style with a new name is appended and gets a zero usage count when no entry
                // exists.
                existedStyles.Add(labelStyle);

                if (labelStyle as GridLineLabelStyle != null)
                {
                    if (!lineLabelStyeleCounts.ContainsKey(labelStyle.Name))
                    {
                        lineLabelStyeleCounts.Add(labelStyle.Name, 0);
                    }
                }
                else if (labelStyle as GridPointLabelStyle != null)
                {
                    if (!pointLabelStyeleCounts.ContainsKey(labelStyle.Name))
                    {
                        pointLabelStyeleCounts.Add(labelStyle.Name, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Reads LabelStyle nodes under LabelStyles/LineLabelStyles and
        /// LabelStyles/PointLabelStyles, the same layout Button_Export_Click writes. A file that
        /// cannot be loaded gives a message and two empty lists.
        /// </summary>
        private void ImportLabelStyles(
            string filename, 
            out List<GridLineLabelStyle> lineLabelStyles,
            out List<GridPointLabelStyle> pointLabelStyles)
        {
            var doc = new XmlDocument();
            // With no resolver set, the document does not fetch external resources named in the
            // file while loading it.
            doc.XmlResolver = null;

            // The out lists exist before the load attempt, so a failed load still returns empty
            // lists to the caller.
            lineLabelStyles = new List<GridLineLabelStyle>();
            pointLabelStyles = new List<GridPointLabelStyle>();

            XmlNodeList lineStyleNodeList = null;
            XmlNodeList pointStyleNodeList = null;
            try
            {
                doc.Load(filename);
                lineStyleNodeList = doc.SelectNodes("LabelStyles/LineLabelStyles/LabelStyle");
                pointStyleNodeList = doc.SelectNodes("LabelStyles/PointLabelStyles/LabelStyle");
            }
            catch (Exception exc)
            {
                C13NApplication.MessageBox(exc.Message);
                return;
            }

            // A style whose node fails with NotSupportedException or NullReferenceException is
            // reported and left out; other exceptions leave this method.
            foreach (XmlNode node in lineStyleNodeList)
            {
                GridLineLabelStyle lineStyleNode = new GridLineLabelStyle();
                try
                {
                    lineStyleNode.XmlIn(node);
                    lineLabelStyles.Add(lineStyleNode);
                }
                catch (NotSupportedException exc)
                {
                    // This message names the style, from whatever Name XmlIn had set before the
                    // failure.
                    string str = String.Format(BelriRio.Properties.Resources.Str_CreateIntersectionLabels_ImportLabelStyleFileFail, lineStyleNode.Name, exc.Message);
                    C13NApplication.MessageBox(str + "\n");
                }
                catch (NullReferenceException exc)
                {
                    string str = String.Format(BelriRio.Properties.Resources.Str_CreateIntersectionLabels_ImportLabelStyleFail, exc.Message);
                    C13NApplication.MessageBox(str + "\n");
                }
            }

            foreach (XmlNode node in pointStyleNodeList)
            {
                GridPointLabelStyle pointStyleNode = new GridPointLabelStyle();
                try
                {
                    pointStyleNode.XmlIn(node);
                    pointLabelStyles.Add(pointStyleNode);
                }
                catch (NotSupportedException exc)
                {
                    string str = String.Format(BelriRio.Properties.Resources.Str_CreateIntersectionLabels_ImportLabelStyleFileFail, pointStyleNode.Name, exc.Message);
                    C13NApplication.MessageBox(str + "\n");
                }
                catch (NullReferenceException exc)
                {
                    string str = String.Format(BelriRio.Properties.Resources.Str_CreateIntersectionLabels_ImportLabelStyleFail, exc.Message);
                    C13NApplication.MessageBox(str + "\n");
                }
            }
        }

        private void Button_Export_Click(object sender, EventArgs e)
        {
            // Proposes a file named LabelStyles with the xml extension.
            var newDialog = new Autodesk.AutoCAD.Windows.SaveFileDialog(
                 Properties.Resources.Str_CreateIntersectionLabels_ExportLabelStyle,
                "LabelStyles",
                "xml",
                string.Empty,
                0
                );

            DialogResult result = newDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // An existing file is made writable and deleted first; if that fails, a message
                // goes to the command line and nothing is written.
                if (File.Exists(newDialog.Filename))
                {
                    try
                    {
                        File.SetAttributes(newDialog.Filename, FileAttributes.Normal);
                        File.Delete(newDialog.Filename);
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                        C13NApplication.ActiveAcadEditor.WriteMessage(Properties.Resources.Str_CreateIntersectionLabels_ExportLabelStyleFail);
                        return;
                    }
                    catch (System.IO.IOException)
                    {
                        C13NApplication.ActiveAcadEditor.WriteMessage(Properties.Resources.Str_CreateIntersectionLabels_ExportLabelStyleFail);
                        return;
                    }
                }
            }
            else
            {
                return;
            }

            // Builds a LabelStyles root with LineLabelStyles and PointLabelStyles children holding
            // one LabelStyle element per style, so ImportLabelStyles can read the file back.
            var doc = new XmlDocument();

            XmlElement element = doc.CreateElement("LabelStyles");
            doc.AppendChild(element);

            XmlElement lineLabelNode = doc.CreateElement("LineLabelStyles");
            element.AppendChild(lineLabelNode);

            foreach (var lineStyle in lineLabelStyles)
            {
                XmlElement stylecomponent = doc.CreateElement("LabelStyle");
                lineStyle.XmlOut(doc, stylecomponent);
                lineLabelNode.AppendChild(stylecomponent);
            }

            XmlElement pointLabelNode = doc.CreateElement("PointLabelStyles");
            element.AppendChild(pointLabelNode);

            foreach (var pointStyle in pointLabelStyles)
            {
                XmlElement stylecomponent = doc.CreateElement("LabelStyle");
                pointStyle.XmlOut(doc, stylecomponent);
                pointLabelNode.AppendChild(stylecomponent);
            }

            // Tab-indented output keeps the exported file readable.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("\t");

            using (var writer = XmlWriter.Create(newDialog.Filename, settings))
            {
                doc.Save(writer);
                writer.Flush();
            }
        }

        /// <summary>
        /// Saves both style lists as one Xrecord under IntersectionLabelStyle in a dictionary in
        /// the named objects dictionary. The data is a point style count, the point style fields, a
        /// line style count, then the line style fields; ReadLabelStylesFromDwg reads them in the
        /// same order.
        /// </summary>
        private void WriteLabelStylesToDwg()
        {
            // The document is locked while its database is changed; a null lock gives a message
            // and nothing is written.
            var docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
            if (docLock == null)
            {
                C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_WriteLabelStyleToDWGLock);
                return;
            }

            var database = HostApplicationServices.WorkingDatabase;

            using (var trans = database.TransactionManager.StartTransaction())
            {
                var oava = new ArrayList();
                // Group code 70 carries a 16-bit integer, which the reader turns back into a count
                // with Int16TypedValueToint.
                TypedValue head_type = new TypedValue(70, pointLabelStyles.Count);
                oava.Add(head_type);
                foreach (GridPointLabelStyle style in pointLabelStyles)
                {
                    style.XDataFieldsOut(ref oava);
                }

                head_type = new TypedValue(70, lineLabelStyles.Count);
                oava.Add(head_type);
                foreach (GridLineLabelStyle style in lineLabelStyles)
                {
                    style.XDataFieldsOut(ref oava);
                }

                TypedValue[] otva = GeneralUtility.CovertArrayListToTypeValueArray(oava);

                Xrecord xrec = new Xrecord();
                xrec.Data = new ResultBuffer(otva);

                try
                {
                    var nod = trans.GetObject(C13NApplication.ActiveAcadDatabase.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                    DBDictionary LSdict = null;
                    // GetAt throws when the key is missing, so the catch creates the style
                    // dictionary on first use and adds it to the named objects dictionary.
                    try
                    {
                        LSdict = trans.GetObject(nod.GetAt("IntersectionLabelStyleDict"), OpenMode.ForWrite, false) as DBDictionary;
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception)
                    {
                        LSdict = new DBDictionary();
                        nod.SetAt("IntersectionLabelStyleDict", LSdict);
                        trans.AddNewlyCreatedDBObject(LSdict, true);
                    }

                    // The old record is removed first so the new Xrecord fully replaces it.
                    if (LSdict.Contains("IntersectionLabelStyle"))
                    {
                        LSdict.Remove("IntersectionLabelStyle");
                    }
                    LSdict.SetAt("IntersectionLabelStyle", xrec);
                    trans.AddNewlyCreatedDBObject(xrec, true);

                    trans.Commit();
                    trans.Dispose();

                    docLock.Dispose();
                }
                catch (Exception exc)
                {
                    docLock.Dispose();
                    C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_WriteLabelStyleToDWGFail + ":" + exc.Message);
                }
            }
        }

        /// <summary>
        /// Reads styles saved by WriteLabelStylesToDwg: a count, that many point styles, a count,
        /// that many line styles, each style taking its fields from the shared enumerator. When the
        /// dictionary or record is missing, the lists stay empty without a message.
        /// </summary>
        private void ReadLabelStylesFromDwg()
        {
            var database = HostApplicationServices.WorkingDatabase;

            using (var trans = database.TransactionManager.StartTransaction())
            {
                Xrecord xrec = null;
                ResultBuffer data = null;
                try
                {
                    var nod = trans.GetObject(C13NApplication.ActiveAcadDatabase.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                    var LSdict = trans.GetObject(nod.GetAt("IntersectionLabelStyleDict"), OpenMode.ForRead, false) as DBDictionary;
                    xrec = trans.GetObject(LSdict.GetAt("IntersectionLabelStyle"), OpenMode.ForRead, false) as Xrecord;
                    data = xrec.Data;

                    trans.Commit();
                    trans.Dispose();
                }
                catch (Exception)
                {
                    trans.Dispose();
                    return;
                }

                try
                {
                    // The enumerator is passed into every style in turn, so each style must
                    // consume exactly its own fields or every later value is misread.
                    var dd = data.GetEnumerator();

                    dd.MoveNext();
                    int pntNum = GeneralUtility.Int16TypedValueToint(dd.Current.Value);
                    for (int i = 0; i < pntNum; i++)
                    {
                        GridPointLabelStyle pntStyle = new GridPointLabelStyle();
                        pntStyle.XDataFieldsIn(dd);
                        pointLabelStyles.Add(pntStyle);
                    }

                    dd.MoveNext();
                    int lineNum = GeneralUtility.Int16TypedValueToint(dd.Current.Value);
                    for (int i = 0; i < lineNum; i++)
                    {
                        GridLineLabelStyle lineStyle = new GridLineLabelStyle();
                        lineStyle.XDataFieldsIn(dd);
                        lineLabelStyles.Add(lineStyle);
                    }
                }
                catch (Exception ex)
                {
                    C13NApplication.MessageBox(ex.Source + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds one list row for each labeling read from the surface, in stored order.
        /// </summary>
        private void InitializeLabelsListView()
        {
            foreach(var labeling in labelings)
            {
                InitializeLabelItemsToViewList(labeling);
            }
        }

        /// <summary>
        /// Reads the surface's IntersectionLabelings Xrecord: a count, then for each labeling its
        /// type name followed by its own fields. A missing extension dictionary or record returns
        /// quietly with no labelings.
        /// </summary>
        private void ReadLabelingsFromDwg()
        {
            var database = HostApplicationServices.WorkingDatabase;

            using (var trans = database.TransactionManager.StartTransaction())
            {
                Xrecord xrec = null;
                ResultBuffer data = null;

                try
                {
                    var surface = trans.GetObject(Surface, OpenMode.ForRead, false) as Autodesk.Civil.DatabaseServices.Surface;

                    if (surface == null)
                    {
                        C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_ReadLabelStyleFromDWGFail);
                        trans.Commit();
                        trans.Dispose();
                        return;
                    }

                    DBDictionary LSdict = null;
                    xrec = null;
                    try
                    {
                        // A surface without an extension dictionary makes this throw, which the
                        // catch treats as having no saved labelings.
                        LSdict = trans.GetObject(surface.ExtensionDictionary, OpenMode.ForWrite, false) as DBDictionary;
                        xrec = trans.GetObject(LSdict.GetAt("IntersectionLabelings"), OpenMode.ForRead, false) as Xrecord;
                        
                        if(xrec == null)
                        {
                            return;
                        }
                        data = xrec.Data;

                        trans.Commit();
                        trans.Dispose();
                    }
                    catch (Exception)
                    {
                        trans.Dispose();
                        return;
                    }

                    var dd = data.GetEnumerator();

                    dd.MoveNext();
                    int labelingNum = GeneralUtility.Int16TypedValueToint(dd.Current.Value);
                    for (int i = 0; i < labelingNum; i++)
                    {
                        dd.MoveNext();
                        // The stored name is a full type name with no assembly, so Type.GetType
                        // resolves it only from the executing assembly or mscorlib.
                        Type type = Type.GetType((string)dd.Current.Value);
                        // Only concrete Labeling subclasses are created; any other name aborts the
                        // read with a message, keeping the labelings read before it.
                        if (type == null || type.IsAbstract || !typeof(Labeling).IsAssignableFrom(type))
                        {
                            throw new InvalidDataException("Unknown labeling type.");
                        }
                        // Needs a public parameterless constructor on the labeling type.
                        object o = System.Activator.CreateInstance(type);
                        Labeling labeling = (Labeling)o;

                        labeling.XDataFieldsIn(dd);
                        labelings.Add(labeling);
                    }
                }
                catch (Exception ex)
                {
                    C13NApplication.MessageBox(ex.Message);
                }
            }
        }

        /// <summary>
        /// Saves the labelings as an Xrecord under IntersectionLabelings in the surface's extension
        /// dictionary, replacing any earlier record. Each labeling is stored as its type name
        /// (group code 1) followed by its own fields, after a count in group code 70, which is the
        /// layout ReadLabelingsFromDwg expects.
        /// </summary>
        private void WriteLabelingsToDwg()
        {
            var docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
            if (docLock == null)
            {
                C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_WriteLabelStyleToDWGLock);
                return;
            }

            var database = HostApplicationServices.WorkingDatabase;

            using (var trans = database.TransactionManager.StartTransaction())
            {
                try
                {
                    var surface = trans.GetObject(Surface, OpenMode.ForRead, false) as Autodesk.Civil.DatabaseServices.Surface;
                    if (surface == null)
                    {
                        C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_ReadLabelStyleFromDWGFail);
                        trans.Commit();
                        trans.Dispose();
                        return;
                    }

                    DBDictionary dict = null;
                    // A surface with no extension dictionary makes this throw, so the catch
                    // upgrades the surface to write mode, creates the dictionary and opens it.
                    try
                    {
                        dict = trans.GetObject(surface.ExtensionDictionary, OpenMode.ForWrite, false) as DBDictionary;
                    }
                    catch (Exception)
                    {
                        surface.UpgradeOpen();
                        surface.CreateExtensionDictionary();
                        dict = trans.GetObject(surface.ExtensionDictionary, OpenMode.ForWrite, false) as DBDictionary;
                    }

                    var oava = new ArrayList();
                    TypedValue head_type = new TypedValue(70, labelings.Count);
                    oava.Add(head_type);

                    foreach (Labeling labeling in labelings)
                    {
                        // The type name written here is what ReadLabelingsFromDwg hands to
                        // Type.GetType to create the right Labeling subclass again.
                        TypedValue type_value = new TypedValue(1, labeling.GetType().ToString());
                        oava.Add(type_value);
                        labeling.XDataFieldsOut(ref oava);
                    }

                    TypedValue[] otva = GeneralUtility.CovertArrayListToTypeValueArray(oava);

                    Xrecord xrec = new Xrecord();
                    xrec.Data = new ResultBuffer(otva);

                    if (dict.Contains("IntersectionLabelings"))
                    {
                        dict.Remove("IntersectionLabelings");
                    }
                    dict.SetAt("IntersectionLabelings", xrec);
                    trans.AddNewlyCreatedDBObject(xrec, true);

                    trans.Commit();
                    trans.Dispose();

                    docLock.Dispose();
                }
                catch (Exception exc)
                {
                    docLock.Dispose();
                    C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_WriteLabelStyleToDWGFail + ":" + exc.Message);
                }
            }
        }

        /// <summary>
        /// Refills the style combo from the list of the selected type and selects its first entry.
        /// With no styles, the edit, copy and delete items and Add are disabled, and New Style
        /// becomes the drop-down's current action.
        /// </summary>
        private void UpdateLabelStyles()
        {
            comboBox_LabelStyle.Items.Clear();

            if (LabelType == BelriRio.LabelType.Line)
            {
                foreach (GridLineLabelStyle style in lineLabelStyles)
                {
                    comboBox_LabelStyle.Items.Add(style.Name);
                }

            }
            else if (LabelType == BelriRio.LabelType.Point)
            {
                foreach (GridPointLabelStyle style in pointLabelStyles)
                {
                    comboBox_LabelStyle.Items.Add(style.Name);
                }
            }
            else
            {
                throw new InvalidOperationException("Unknown label type.");
            }

            if (comboBox_LabelStyle.Items.Count > 0)
            {
                comboBox_LabelStyle.SelectedIndex = 0;
                EnableUIForStyle(true);
            }
            else
            {
                EnableUIForStyle(false);
                styleDropDown.DropDownButton.SetCurrentMenuItem(styleDropDown.ItemNewStyle);
            }
        }

        /// <summary>
        /// Turns the style-dependent menu items and the Add button on or off. Export is decided
        /// separately from the total of both style lists, so it stays enabled while either type has
        /// styles.
        /// </summary>
        private void EnableUIForStyle(bool enable)
        {
            styleDropDown.ItemEditStyle.Enabled = enable;
            styleDropDown.ItemCopyStyle.Enabled = enable;
            styleDropDown.ItemDeleteStyle.Enabled = enable;

            // export button label style
            if (lineLabelStyles.Count + pointLabelStyles.Count > 0)
            {
                button_Export.Enabled = true;
            }
            else
            {
                button_Export.Enabled = false;
            }

            // add button label style
            button_Add.Enabled = enable;
        }

        #endregion

        // labels list view region
        #region label list view
        
        private void DecreaseLabelStyleCount(BelriRio.LabelType type, string style)
        {
            if (type == BelriRio.LabelType.Line)
            {
                if (lineLabelStyeleCounts.ContainsKey(style))
                {
                    lineLabelStyeleCounts[style]--;
                }
            }
            else if (type == BelriRio.LabelType.Point)
            {
                if (pointLabelStyeleCounts.ContainsKey(style))
                {
                    pointLabelStyeleCounts[style]--;
                }
            }
        }

        private void IncreaseLabelStyleCount(BelriRio.LabelType type, string style)
        {
            if (type == BelriRio.LabelType.Line)
            {
                if (lineLabelStyeleCounts.ContainsKey(style))
                {
                    lineLabelStyeleCounts[style]++;
                }
            }
            else if (type == BelriRio.LabelType.Point)
            {
                if (pointLabelStyeleCounts.ContainsKey(style))
                {
                    pointLabelStyeleCounts[style]++;
                }
            }
        }

        /// <summary>
        /// Removes the selected rows, lowers their styles' usage counts, then selects the row
        /// before the first removed one and numbers the rows again. For example, removing rows 2
        /// and 3 of 5 selects row 1; removing row 0 selects the new row 0.
        /// </summary>
        private void Button_Delete_Click(object sender, EventArgs e)
        {
            // Starts at the largest int so the smallest selected index wins;
            // ListView_Labels_SelectChanged enables this button only while rows are selected.
            int firstindex = Int32.MaxValue;

            foreach (ListViewItem item in listView_Labels.SelectedItems)
            {
                // The index is read before Remove, because a removed item no longer has a valid
                // index.
                if (firstindex > item.Index)
                {
                    firstindex = item.Index;
                }
                listView_Labels.Items.Remove(item);
                LabelsItem i = item.Tag as LabelsItem;
                if (i.Style != null)
                {
                    DecreaseLabelStyleCount(i.Type, i.Style);
                }
            }

            if (firstindex > 0)
            {
                firstindex--;
            }
            else
            {
                firstindex = 0;
            }

            if (listView_Labels.Items.Count > 0) 
            {
                listView_Labels.Items[firstindex].Selected = true;
            }
            else
            {
                button_Delete.Enabled = false;
            }

            // Rewrites the row numbers in the first column so they stay 1-based and consecutive
            // after the removal.
            foreach (ListViewItem item in listView_Labels.Items)
            {
                item.Text = (item.Index + 1).ToString();
            }
        }

        private void Button_Add_Click(object sender, EventArgs e)
        {
            string selectedStyle = comboBox_LabelStyle.SelectedItem as string;
            // A style on a locked layer gets a message; the row below is then added whenever a
            // style is selected.
            if (IsStyleInLockedLayer(selectedStyle, LabelType))
            {
                C13NApplication.MessageBox(Properties.Resources.Str_CreateIntersectionLabels_AddLabelFail);
            }

            if (selectedStyle != null)
            {
                AddLabelItemsToViewList(LabelType, selectedStyle, null);
            }
        }

        /// <summary>
        /// Appends one row for a new labeling of the given style with zero selected objects, embeds
        /// its select button, and adds a lock picture with the button disabled when the style's
        /// layer is locked. The style's usage count goes up by one, which blocks deleting the style
        /// while the row exists.
        /// </summary>
        private void AddLabelItemsToViewList(BelriRio.LabelType type, string style, List<ObjectId> objects)
        {
            LabelsItem labelingItem = new LabelsItem(type, style, this);

            // Column 0 holds the row number, then come the type, the style, and the selection
            // count that LabelsItem updates through SelectionSubItem.
            ListViewItem findStyleItem = new ListViewItem();

            findStyleItem.Tag = labelingItem;
            findStyleItem.SubItems.Add(LabelTypeItem.LabelTypeToString(labelingItem.Type));
            findStyleItem.SubItems.Add(style);
            var subItem = findStyleItem.SubItems.Add("0");
            labelingItem.SelectionSubItem = subItem;

            listView_Labels.Items.Add(findStyleItem);
            listView_Labels.SelectedItems.Clear();
            findStyleItem.Selected = true;
            // The row number is set after Add because the item's index is only known once it is in
            // the list.
            findStyleItem.Text = (findStyleItem.Index + 1).ToString();
            // Embedding a control raises ControlAdded, whose handler re-checks whether the Delete
            // button may be enabled.
            listView_Labels.AddEmbeddedControl(labelingItem.SelectButton, ColumnIndex_Selection, findStyleItem.Index, DockStyle.Right);
            
            if(IsStyleInLockedLayer(style, labelingItem.Type))
            {
                PictureBox lockPic = new PictureBox();
                lockPic.Image = Properties.Resources.IMG_Generic_Lock.ToBitmap();
                labelingItem.SelectButton.Enabled = false;
                lockPic.BackColor = System.Drawing.SystemColors.Control;
                lockPic.ForeColor = System.Drawing.SystemColors.ControlText;
                lockPic.Width = 50;
                listView_Labels.AddEmbeddedControl(lockPic, ColumnIndex_Lock, findStyleItem.Index, DockStyle.Right);
            }
            else
            {
                labelingItem.SelectButton.Enabled = true;
            }
            
            IncreaseLabelStyleCount(type, style);
        }

        /// <summary>
        /// for initialize list view from labelings, which gets from dwg file.
        /// </summary>
        /// <param name="labeling"></param>
        private void InitializeLabelItemsToViewList(Labeling labeling)
        {
            // Any labeling that is not a GridLineLabeling is handled as a point labeling.
            var type = (labeling is GridLineLabeling)? BelriRio.LabelType.Line : BelriRio.LabelType.Point;
            LabelsItem labelingItem = new LabelsItem(type, labeling.StyleName, this);
            int count = 0;
            if (type == BelriRio.LabelType.Line)
            {
                GridLineLabeling lineLabeling = labeling as GridLineLabeling;
                count = lineLabeling.Labels.Count;
                foreach(GridLineLabel label in lineLabeling.Labels)
                {
                    labelingItem.LabelLines.Add(label.GridLine);
                }
            }
            else
            {
                GridPointLabeling pointLabeling = labeling as GridPointLabeling;
                count = pointLabeling.Labels.Count;
                foreach(GridPointLabel label in pointLabeling.Labels)
                {
                    // The row keeps 3D points, so each stored 2D grid point is converted together
                    // with its label angle.
                    labelingItem.LabelPoints.Add(GeometryUtility.Point2dTo3d(label.GridPoint), label.Angle);
                }
            }

            ListViewItem findStyleItem = new ListViewItem();

            findStyleItem.Tag = labelingItem;
            findStyleItem.SubItems.Add(LabelTypeItem.LabelTypeToString(labelingItem.Type));
            findStyleItem.SubItems.Add(labeling.StyleName);
            var subItem = findStyleItem.SubItems.Add(count.ToString());
            labelingItem.SelectionSubItem = subItem;

            listView_Labels.Items.Add(findStyleItem);
            listView_Labels.SelectedItems.Clear();
            findStyleItem.Selected = true;
            findStyleItem.Text = (findStyleItem.Index + 1).ToString();
            listView_Labels.AddEmbeddedControl(labelingItem.SelectButton, ColumnIndex_Selection, findStyleItem.Index, DockStyle.Right);

            if (IsStyleInLockedLayer(labeling.StyleName, labelingItem.Type))
            {
                PictureBox lockPic = new PictureBox();
                lockPic.Image = Properties.Resources.IMG_Generic_Lock.ToBitmap();
                labelingItem.SelectButton.Enabled = false;
                lockPic.BackColor = System.Drawing.SystemColors.Control;
                lockPic.ForeColor = System.Drawing.SystemColors.ControlText;
                lockPic.Width = 50;
                listView_Labels.AddEmbeddedControl(lockPic, ColumnIndex_Lock, findStyleItem.Index, DockStyle.Right);
            }
            else
            {
                labelingItem.SelectButton.Enabled = true;
            }
        }

        /// <summary>
        /// Switching type refills the style combo from the other style list.
        /// </summary>
        private void ComboBox_LabelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLabelStyles();
        }
        #endregion

        /// <summary>
        /// Runs before the dialog closes with OK. It erases the labels of all unlocked existing
        /// labelings, builds new labelings from every row, totals the labels for the progress bar,
        /// copies usage counts into each style's ReferenceCount and writes the styles. Drawing and
        /// saving the labelings are left to Run.
        /// </summary>
        private void Button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (var labeling in labelings)
                {
                    // Labelings whose labels are locked keep their drawn labels; the list is still
                    // cleared below.
                    if (!labeling.IsLabelLocked())
                    {
                        labeling.EraseAllLabels();
                    }
                }
            }
            catch (Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
            }

            labelings.Clear();
            totalLabels = 0;

            foreach (ListViewItem item in listView_Labels.Items)
            {
                LabelsItem i = item.Tag as LabelsItem;
                var type = i.Type;
                var style = i.Style;
                if(type == BelriRio.LabelType.Line)
                {
                    GridLineLabeling lLabeling = new GridLineLabeling(i.LabelLines, Surface, style);
                    labelings.Add(lLabeling);
                    // Each line gets one label per style component; for example, 4 lines with a
                    // 3-component style add 12 to totalLabels.
                    totalLabels += i.LabelLines.Count * GetIntersectionLineLabelStyleFromName(style).ComponentsList.Count;
                }

                if(type == BelriRio.LabelType.Point)
                {
                    GridPointLabeling pLabeling = new GridPointLabeling(i.LabelPoints, Surface, style);
                    labelings.Add(pLabeling);
                    totalLabels += i.LabelPoints.Count * GetIntersectionPointLabelStyleFromName(style).ComponentsList.Count;
                }
            }

            // Stores the usage counts in the styles so that the next load can seed the counts from
            // ReferenceCount again.
            foreach (var lineStyle in lineLabelStyles)
            {
                if (lineLabelStyeleCounts.ContainsKey(lineStyle.Name))
                {
                    lineStyle.ReferenceCount = lineLabelStyeleCounts[lineStyle.Name];
                }
            }

            foreach (var pointStyle in pointLabelStyles)
            {
                if (pointLabelStyeleCounts.ContainsKey(pointStyle.Name))
                {
                    pointStyle.ReferenceCount = pointLabelStyeleCounts[pointStyle.Name];
                }
            }

            lineLabelStyeleCounts.Clear();
            pointLabelStyeleCounts.Clear();
            WriteLabelStylesToDwg();
        }

        /// <summary>
        /// Finds a style by name in the list of the type selected in the combo; an unknown name
        /// throws ArgumentOutOfRangeException from the lookup.
        /// </summary>
        private Lib.LabelStyle GetIntersectionLabelStyleFromName(string styleName)
        {
            if ((comboBox_LabelType.SelectedItem as LabelTypeItem).Type == BelriRio.LabelType.Line)
            {
                return GetIntersectionLineLabelStyleFromName(styleName);
            }
            else if ((comboBox_LabelType.SelectedItem as LabelTypeItem).Type == BelriRio.LabelType.Point)
            {
                return GetIntersectionPointLabelStyleFromName(styleName);
            }
            else
            {
                throw new ArgumentOutOfRangeException("No such label style type!!");
            }
        }

        /// <summary>
        /// Returns the first line style with an exact, case-sensitive name match, and throws when
        /// none matches.
        /// </summary>
        private Lib.LabelStyle GetIntersectionLineLabelStyleFromName(string styleName)
        {
            foreach (Lib.LabelStyle style in lineLabelStyles)
            {
                if (style.Name == styleName)
                {
                    return style;
                }
            }

            throw new ArgumentOutOfRangeException("No such style exists!!!");
        }

        private Lib.LabelStyle GetIntersectionPointLabelStyleFromName(string styleName)
        {
            foreach (Lib.LabelStyle style in pointLabelStyles)
            {
                if (style.Name == styleName)
                {
                    return style;
                }
            }

            throw new ArgumentOutOfRangeException("No such style exists!!!");
        }

        /// <summary>
        /// Returns false when a style of the selected type already has this name. The comparison is
        /// case-sensitive, so names differing only in case are accepted.
        /// </summary>
        private bool ValidateStyleName(string styleName)
        {
            LabelTypeItem type = comboBox_LabelType.SelectedItem as LabelTypeItem;
            if (type.Type == BelriRio.LabelType.Line)
            {
                foreach (LabelStyle style in lineLabelStyles)
                {
                    if (style.Name == styleName)
                    {
                        return false;
                    }
                }
            }
            else if (type.Type == BelriRio.LabelType.Point)
            {
                foreach (LabelStyle style in pointLabelStyles)
                {
                    if (style.Name == styleName)
                    {
                        return false;
                    }
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("No such label type exists!!");
            }
            return true;
        }

        /// <summary>
        /// Draws every labeling with a progress bar sized by totalLabels from the OK handler. Each
        /// labeling gets the lookup method for its own kind, so it can resolve its style name while
        /// drawing.
        /// </summary>
        private void DrawLabels()
        {
            DrawManager draw = DrawManager.GetInstance();
            draw.InitProgressBar(Properties.Resources.Str_CreateIntersectionLabels_GeneratingLabels, totalLabels);

            draw.DrawProcessStart();
            foreach (var labeling in labelings)
            {
                if(labeling is GridLineLabeling)
                {
                    labeling.Draw(GetIntersectionLineLabelStyleFromName);
                }
                else
                {
                    labeling.Draw(GetIntersectionPointLabelStyleFromName);
                }
            }
            draw.DrawProcessEnd();
        }

        /// <summary>
        /// Runs when a control is embedded in the list, as when a row is added, and disables Delete
        /// if any selected row's style sits on a locked layer.
        /// </summary>
        private void ListView_Labels_ControlAdded(object sender, ControlEventArgs e)
        {
            foreach (ListViewItem item in listView_Labels.SelectedItems)
            {
                LabelsItem i = item.Tag as LabelsItem;
                if (IsStyleInLockedLayer(i.Style, i.Type))
                {
                    button_Delete.Enabled = false;
                    return;
                }
            }
            button_Delete.Enabled = true;
        }

        /// <summary>
        /// Delete is enabled only when rows are selected and none of their styles sits on a locked
        /// layer.
        /// </summary>
        private void ListView_Labels_SelectChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView_Labels.SelectedItems)
            {
                LabelsItem i = item.Tag as LabelsItem;
                if (IsStyleInLockedLayer(i.Style, i.Type))
                {
                    button_Delete.Enabled = false;
                    return;
                }
            }

            if (listView_Labels.SelectedItems.Count > 0)
            {
                button_Delete.Enabled = true;
            }
            else
            {
                button_Delete.Enabled = false;
            }
        }

        private void Button_Help_Click(object sender, EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }
    }
}
