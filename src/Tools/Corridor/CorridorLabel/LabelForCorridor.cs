/*
 * Lets the user pick a Civil 3D corridor and one of its baseline alignments, then keeps an
 * editable list of corridor labels behind a list-view dialog in which each label row carries
 * embedded text boxes, check boxes and feature-line combo boxes. Labels can be parsed from a
 * "Labels" Xrecord in the corridor's extension dictionary, imported from an XML file, or created,
 * copied and edited in the dialog. Deleted or replaced labels move to a separate removed list, and
 * their drawing entities are erased the next time the labels are drawn. The flat field order
 * written into a TypedValue array is the same order the Xrecord reader walks, and a parallel
 * attribute layout serves XML export and import. A static instance and a static form are shared by
 * the instance methods, so the entry method must set both before any dialog action runs.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using BelriRio.Lib;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// <summary>
    /// data & method to support the entire dialog
    /// </summary>    
    public partial class LabelForCorridor
    {
        /// <summary>
        /// Interop corridor found in GetCorridorWithBaseline by matching the picked corridor's
        /// name. It supplies the feature-line codes for the combo boxes and is attached to every
        /// new or imported label.
        /// </summary>
        private Autodesk.AECC.Interop.Roadway.AeccCorridor m_corSelected;
        
        /// <summary>
        /// Alignment of the chosen baseline. Its starting and ending stations seed a new label's
        /// station range. CreateLabel falls back to stations of 0 while it is null.
        /// </summary>
        private Autodesk.AECC.Interop.Land.AeccAlignment m_aliSelected;

        /// <summary>
        /// Labels currently shown in the dialog. Dialog rows are matched back to entries here by
        /// label name, so when two labels share a name, the first one in this list is the one
        /// found.
        /// </summary>
        private ArrayList m_clLabelList=new ArrayList();
        /// <summary>
        /// Hands out the live list itself rather than a copy, so a caller that adds or removes
        /// entries changes what DrawLabels, the XML export and ConstructXDataFromLabels see.
        /// </summary>
        public System.Collections.ArrayList LabelList
        {
            get { return m_clLabelList; }            
        }
        /// <summary>
        /// Labels deleted in the dialog or replaced on import. They are kept only so that
        /// DrawLabels can erase the drawing entities they still own; they are never drawn or
        /// exported again.
        /// </summary>
        private ArrayList m_clLabelListRemoved = new ArrayList();
        
        /// <summary>
        /// Working instance created by each run of CreateCorridorLabels. CreateLabel and ShowLabels
        /// call the combo-box helper through this field, so it must be set before either runs.
        /// </summary>
        private static LabelForCorridor m_lfcInst;

        /// <summary>
        /// Dialog that every row-building and selection-reading method works on. It is replaced on
        /// each run of the entry method, and ShowLabels and CreateLabel fail if it was never set.
        /// </summary>
        private static CorridorLabelsUI m_clForm;

        /// <summary>
        /// main entrance of this function module, has no parameter since 
        /// ui dialog will guide to all needed info
        /// </summary>
        internal static void CreateCorridorLabels()
        {
            // Without the roadway interop document there is no corridor collection to match the
            // picked corridor against, so the command ends without a message.
            if (C13NApplication.AeccXRoadwayDocument == null) return;

            // A fresh instance per run starts with empty label and removed lists, so nothing from
            // an earlier session is carried into this one.
            m_lfcInst= new LabelForCorridor ();
            //ask user to select a corridor and its baseline
            bool corSelectOk=m_lfcInst.GetCorridorWithBaseline();
            // The corridor and the alignment must both be resolved before the form is built,
            // because the title line below reads both of their names.
            if (!corSelectOk) return;
            
            m_clForm=new CorridorLabelsUI ();
            
            // The title joins the resource name, the corridor name and the alignment name; for a
            // corridor Road1 on alignment CL it ends in "- Road1 / CL".
            m_clForm.Text = Properties.Resources.NameCorridorLabel + " - " + 
                m_lfcInst.m_corSelected.Name +
                " / " +
                m_lfcInst.m_aliSelected.Name;

            // The form is linked to the instance before the labels are read and shown. ShowLabels
            // writes rows into m_clForm.labelList, so the form must exist before that call.
            m_clForm.LFCInstance=m_lfcInst;
            m_lfcInst.ReadLabelsFromCorridor();
            //fill existed labels into the dialog
            m_lfcInst.ShowLabels();

            //do ui               
            DialogResult operDR = m_clForm.ShowDialog();

            // Runs only after the modal dialog has returned; the returned DialogResult does not
            // change what happens here.
            m_clForm.Close();
            
        }
        /// <summary>
        /// return obj collection to let earthwork reserve original labels
        /// </summary>
        /// <param name="corInst"></param>
        /// <returns></returns>
        public static ObjectIdCollection ReadLabelsForEarthwork(Autodesk.Civil.DatabaseServices.Corridor corInst)
        {
            // Parsed labels are collected first. Their entity ids are flattened into the returned
            // collection only after the transaction block has ended.
            ArrayList retLabels = new ArrayList();

            //open the extension dictionary
            Autodesk.Civil.DatabaseServices.Corridor selCor = null;
            DBDictionary corExtDict = null;
            Xrecord corLabelXRec = null;

            // The Xrecord is opened through the working database, while
            // FillComponentDataFromResbuf resolves each handle through
            // C13NApplication.ActiveAcadDatabase.
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    selCor = corInst;
                    // A null corridor shows an error and yields null rather than an empty
                    // collection, so callers must test the result for null.
                    if (selCor == null)
                    {
                        tr.Dispose();
                        C13NApplication.MessageBox("passed invalid corridor");
                        return null;
                    }
                    try
                    {
                        // Both opens are read-only. Any exception from either open is caught just
                        // below and yields null, so a corridor that has never stored a "Labels"
                        // entry returns null and shows no message.
                        corExtDict = (DBDictionary)tr.GetObject(selCor.ExtensionDictionary, OpenMode.ForRead, false);
                        corLabelXRec = (Xrecord)tr.GetObject(corExtDict.GetAt("Labels"), OpenMode.ForRead, false);

                        //non-user labels
                        if (corLabelXRec == null)
                        {
                            return null;// here means still no user label
                        }

                        tr.Commit();
                        tr.Dispose();                        
                    }
                    catch (System.Exception)
                    {
                        tr.Dispose();
                        return null;
                    }

                    //labels number in first cell
                    TypedValue readXRTV = corLabelXRec.Data.AsArray()[0];

                    /* store and read the text via new lines instead of space because space
                     * maybe exists already in the text content of command */

                    //split string by lines
                    string[] splitString = new string[1];
                    // The stored count is formatted with a trailing newline. Convert.ToInt16
                    // accepts trailing white space, so a cell holding 3 becomes "3\n" and still
                    // parses as 3.
                    splitString.SetValue(String.Format("{0}\n", readXRTV.Value), 0);
                    // The count is the first cell and is written as Int16 by
                    // ConstructXDataFromLabels. The first label's fields begin at position 1,
                    // which is why lineCount starts there.
                    int LabelNumber = Convert.ToInt16(splitString[0]);
                    //store label number, since all key data was after that
                    int lineCount = 1;
                    // Each call returns the position just past the label it consumed, so labels
                    // are read back to back. With a count of 2, the first label starts at position
                    // 1 and the second starts at whatever position the first call returns.
                    for (int i = 0; i < LabelNumber; i++)
                    {
                        CorridorLabel cl = new CorridorLabel();
                        lineCount = FillLabelDataFromExtDict(ref cl, corLabelXRec, lineCount);
                        retLabels.Add(cl);
                    }

                }
                catch (System.Exception ex)
                {
                    // Any parse error, such as a failed cast or an index past the end of the data,
                    // is reported and turns the whole result into null rather than a partial list.
                    C13NApplication.MessageBox("reading labels from corridor's extension dictionary error: " + ex.Message);
                    return null;
                }

            }

            // Ids are gathered label by label, then component by component, so the ids of one
            // component stay next to each other in the collection.
            ObjectIdCollection retIds = new ObjectIdCollection();
            foreach (CorridorLabel cl in retLabels)
                foreach (LabelComponent lc in cl.ComponentsList)
                    foreach (ObjectId id in lc.EntityIds)
                        retIds.Add(id);

            return retIds;
        }
        /// <summary>
        /// Fill data into label instance from extension dictionary record
        /// </summary>
        /// <param name="cl"></param>
        /// <param name="LabelXRec"></param>
        /// <returns></returns>
        private static int FillLabelDataFromExtDict(ref CorridorLabel cl, Xrecord LabelXRec, int startpos)
        {
            // Each label begins with eleven cells in a fixed order: name, increment, from-start
            // flag, start station, to-end flag, end station, two feature-line codes, layer,
            // orientation reference and component count. This mirrors ConstructXDataFromLabels,
            // and the two must change together.
            int offset = startpos;
            TypedValue tv;

            tv=LabelXRec.Data.AsArray ()[offset++];
            cl.LabelName=((string )(tv.Value));
            tv=LabelXRec.Data.AsArray ()[offset++];
            cl.Increment=((double  )(tv.Value));
            tv=LabelXRec.Data.AsArray ()[offset++];
            // The flag is also copied into the label's check box, because ShowLabels builds the
            // row text from the check box state and not from SSCheck.
            cl.SSCheck=Convert.ToBoolean(tv.Value);
            cl.Controls.m_chbSSCheck.Checked=cl.SSCheck;
            tv=LabelXRec.Data.AsArray ()[offset++];
            cl.StartStation=((double  )(tv.Value));
            tv = LabelXRec.Data.AsArray()[offset++];
            // The to-end flag is mirrored into its check box for the same reason as the from-start
            // flag.
            cl.ESCheck=Convert.ToBoolean(tv.Value);
            cl.Controls.m_chbESCheck.Checked=cl.ESCheck;            
            tv = LabelXRec.Data.AsArray()[offset++];
            cl.EndStation=((double  )(tv.Value));
            tv = LabelXRec.Data.AsArray()[offset++];
            cl.Featureline1Id=((string)(tv.Value));
            tv = LabelXRec.Data.AsArray()[offset++];
            cl.Featureline2Id=((string)(tv.Value));
            tv = LabelXRec.Data.AsArray()[offset++];
            cl.LayerName = ((string)(tv.Value));
            tv = LabelXRec.Data.AsArray()[offset++];
            cl.OrientationReference = ((string)(tv.Value));
            tv = LabelXRec.Data.AsArray()[offset++];
            // The component count was written as Int16. A label with zero components returns the
            // offset right after this cell, and the next label starts immediately.
            int componentNumber = Convert.ToInt16(tv.Value);
            for (int i = 0; i < componentNumber; i++)
            {
                // Each call advances offset past one component's own cells and its trailing entity
                // handles.
                offset = FillComponentDataFromResbuf(ref cl, LabelXRec, offset);
            }

            // The returned offset points at the next label's name cell, or past the end of the
            // data after the last label.
            return offset;
        }
        /// <summary>
        /// read one component and its entity handles from corridor's extdictionary record
        /// and add it into the label's component list
        /// </summary>
        /// <param name="cl"></param>
        /// <param name="LabelXRec"></param>
        /// <param name="startpos"></param>
        /// <returns>position after the component's data</returns>            
        private static int FillComponentDataFromResbuf(ref CorridorLabel cl, Xrecord LabelXRec, int startpos)
        {
            // A component is stored as its type name and its component name, then the fields of
            // that type, then an entity count followed by that many handle strings.
            int offset = startpos;
            TypedValue tv;
            LabelComponent lc=null;

            tv = LabelXRec.Data.AsArray()[offset++];
            // The type string selects which field sequence follows. The names "text", "block",
            // "line", "reftext" and "Dimension" must equal what WriteComponentToXData stores from
            // Common.ComponentTypeXmlName, or the component cannot be read back.
            string comType = ((string)(tv.Value));
            //comName tcName
            tv = LabelXRec.Data.AsArray()[offset++];
            string comName = ((string)(tv.Value));
            switch (comType)
            {
                // Static text has fifteen cells after the name, in exactly the order
                // WriteComponentToXData writes them for static and reference text.
                case "text":
                    LabelStaticText lt = new LabelStaticText(comName);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.TextStyle =((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.Visibile = Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.AnchorComponent =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.AnchorPoint =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.Contents =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.TextHeight =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.RotateAngle =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    // Colors are stored as their display names and turned back into color objects
                    // by ConvertHelper.ToColor.
                    lt.Color =ConvertHelper.ToColor((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    // Attachment is stored as its PositionNormal name. MapAttachment returns the
                    // enum value one above that name's index, undoing the minus one used when
                    // writing.
                    lt.Attachment =MapAttachment((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.XOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.YOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.BorderVisibility =Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.BorderColor =ConvertHelper.ToColor((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lt.BorderLinetype =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    // Lineweight is stored as the string made by LineWeightConverter and parsed
                    // back by ConvertHelper.ToLineWeight before the cast.
                    lt.BorderLineweight =(LineWeight )(ConvertHelper.ToLineWeight((string)(tv.Value)));
                    lc = lt;
                    break;
                // A block has eleven cells after the name. MapAttachmentBlock maps the stored
                // position name onto the block-specific attachment enum.
                case "block":
                    LabelBlock lb = new LabelBlock(comName);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.Visibile = Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.AnchorComponent =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.AnchorPoint =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.BlockName =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.BlockDynamicHeight =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.BlockHeight =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.RotateAngle =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.Color =ConvertHelper.ToColor((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.Attachment =MapAttachmentBlock((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.XOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lb.YOffset =(double )(tv.Value);
                    lc = lb;
                    break;
                // A line has fifteen cells after the name, with a second anchor component and
                // point for the end point, and separate X and Y offsets for both ends.
                case "line":
                    LabelLine ll = new LabelLine(comName);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.Visibile = Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.AnchorComponent =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.AnchorPoint =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.UseEndPointAnchor =Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.EndPointAnchorComponent =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.EndPointAnchorPoint =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.Length =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.Angle =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.StartPointXOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.StartPointYOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.EndPointXOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.EndPointYOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.Color =ConvertHelper.ToColor((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.Linetype =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ll.Lineweight =(LineWeight )(ConvertHelper.ToLineWeight((string)(tv.Value)));
                    lc = ll;
                    break;
                // Reference text uses the same fifteen-cell order as static text, because the
                // writer serializes both through the LabelStaticText cast.
                case "reftext":
                    LabelReferenceText lre = new LabelReferenceText(comName);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.TextStyle =((string )(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.Visibile = Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.AnchorComponent =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.AnchorPoint =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.Contents =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.TextHeight =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.RotateAngle =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.Color =ConvertHelper.ToColor((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.Attachment =MapAttachment((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.XOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.YOffset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.BorderVisibility =Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.BorderColor =ConvertHelper.ToColor((string)(tv.Value));
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.BorderLinetype =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    lre.BorderLineweight =(LineWeight )(ConvertHelper.ToLineWeight((string)(tv.Value)));
                    lc = lre;
                    break;
                // A dimension has eight cells after the name. The capital D must match exactly,
                // because the switch compares strings case-sensitively.
                case "Dimension":
                    LabelDimension ld = new LabelDimension(comName);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.Visibile = Convert.ToBoolean(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.AnchorComponent =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.AnchorPoint =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.EndPointAnchorComponent =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.EndPointAnchorPoint =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.DimStyle =(string )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.Offset =(double )(tv.Value);
                    tv = LabelXRec.Data.AsArray()[offset++];
                    ld.Mirror=Convert.ToBoolean(tv.Value);
                    lc = ld;
                    break;

            }

            // The entity count follows the type-specific cells. Each handle after it was written
            // as the decimal text of the entity's Handle.Value.
            tv = LabelXRec.Data.AsArray()[offset++];
            int EntityNumber = Convert.ToInt16(tv.Value);
            for (int i = 0; i < EntityNumber; i++)
            {
                tv = LabelXRec.Data.AsArray()[offset++];
                string acadEntityHandleString = ((string)(tv.Value));
                // Because handles are stored as decimal text, Convert.ToInt64 rebuilds the number;
                // for example "652" becomes Handle 652. GetObjectId then resolves it in the active
                // database with createIfNotFound set to false.
                ObjectId oid = C13NApplication.ActiveAcadDatabase.GetObjectId(false, new Handle(Convert.ToInt64(acadEntityHandleString)), 0);
                lc.EntityIds.Add(oid);
            }

            // The parent link is set to the label being filled before the component joins that
            // label's list.
            lc.ParentLabel = cl;
            cl.ComponentsList.Add(lc);
            
            return offset;
        }
        //end - read labels from corridor's extension dictionary

        private void AddTextBox(ListViewEx lv, ref TextBox tb, Rectangle bounds, string text,
                        int col, int row, Font font)
        {
            // The bounds come from the caller's sub-item rectangle, which places the box over that
            // cell of the row.
            tb.Bounds = bounds;
            tb.Font = font;

            tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            tb.Text = text;

            //add the textbox to the listview
            lv.AddEmbeddedControl(tb, col, row);
        }
        // Add a CheckBox to the ListView.
        private void AddCheckBox(ListViewEx lv, ref CheckBox cb, int col, int row)
        {
            // Flat style with the window background color lets the check box blend into the list
            // view cell it is embedded in.
            cb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cb.BackColor = System.Drawing.SystemColors.Window;

            // Add the CheckBox to the ListView's controls.
            lv.AddEmbeddedControl(cb, col, row);
        }
        // Add a ComboBox to the ListView.
        private void AddComboBox(ListViewEx lv, 
            ref ComboBox cb, string[] items, Rectangle bounds, int select_index,
            int col, int row, System.Drawing.Font font)
        {
            // BeginUpdate and EndUpdate hold off repainting while the codes are added one at a
            // time.
            cb.BeginUpdate();
            for (int i = 0; i < items.Length; i++)
            {
                cb.Items.Add(items[i]);
            }
            cb.EndUpdate();
            // The selection is set only after the items exist. An index of -1 leaves nothing
            // selected, which happens in ShowLabels when a stored code is not among the corridor's
            // codes.
            cb.SelectedIndex = select_index;
            // DropDownList limits the box to the listed codes, so no free text can be typed in.
            cb.DropDownStyle = ComboBoxStyle.DropDownList;

            cb.Font = font;
            cb.Bounds = bounds;

            lv.AddEmbeddedControl(cb, col, row);
        }
        /// <summary>
        /// prepare available corridor list to let user select which one to edit/label
        /// </summary>
        private bool GetCorridorWithBaseline()
        {   
            string corName;
            ObjectId corridorOid;
            // If the corridor pick is cancelled or fails, the method returns false and
            // CreateCorridorLabels stops before any form is built.
            if (PromptEntity.GetCorridor(out corridorOid) != PromptStatus.OK)
            {
                return false;
            }
            using (
                C13NCorridorReader corridorReader = new C13NCorridorReader(corridorOid))
            {
                // The reader is disposed as soon as the name is copied, because only the name is
                // needed to find the interop object.
                corName = corridorReader.DbObject.Name;
            }

            //ensure we get cross-platform correridor instance from aecc-interop-dll
            foreach (AeccCorridor corInst in 
                C13NApplication.AeccXRoadwayDocument.Corridors)
            {
                // Corridors are matched by name, so the first interop corridor with the picked
                // name is the one used.
                if (corName == corInst.Name)
                {
                    m_corSelected = corInst;
                    break;
                }
            }                        

            // If no interop corridor has that name, nothing is selected and the command ends.
            if (m_corSelected == null) return false;

            //get first baseline if it's a single baseline corridor
            //or let user select which one to use as baseline
            if (m_corSelected.Baselines.Count > 1)
            {
                //user select available alignment to use as baseline
                string aliName;
                ObjectId alignmentOid;
                // A corridor with several baselines needs an alignment pick; cancelling it returns
                // false.
                if (PromptEntity.GetAlignment(out alignmentOid) != PromptStatus.OK)
                {
                    return false;
                }
                using (
                    C13NAlignmentReader aliReader = new C13NAlignmentReader(alignmentOid))
                {
                    aliName = aliReader.DbObject.Name;
                }

                // Repeats until the picked alignment is the alignment of one of the corridor's
                // baselines. The only other way out is a cancelled prompt, which returns false.
                while (true)
                {
                    bool aliExist = false;
                    foreach (AeccBaseline baseLine in m_corSelected.Baselines)
                        if (aliName == baseLine.Alignment.Name)
                        {
                            aliExist = true;
                            break;
                        }
                    if (aliExist) break;
                    else
                    {
                        //selected alignment is no baseline of the corridor, ask again
                        ObjectId nextAlignmentOid;
                        if (PromptEntity.GetAlignment(out nextAlignmentOid) != PromptStatus.OK)
                        {
                            return false;
                        }
                        // A reader failure is swallowed and the previous name is kept, so the loop
                        // fails the baseline test again and asks once more.
                        try
                        {
                            using (C13NAlignmentReader aliReader = new C13NAlignmentReader(nextAlignmentOid))
                            {
                                aliName = aliReader.DbObject.Name;
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    
                }
                
                //locate the alignment instance, siteless alignments first, then those in sites
                foreach (AeccAlignment aliInst in C13NApplication.AeccXDocument.AlignmentsSiteless)
                    if (aliName == aliInst.Name)
                    {
                        // Siteless alignments are searched before site alignments, and the first
                        // name match in that order wins. If neither search finds a match, control
                        // falls through to the final return false.
                        m_aliSelected = aliInst;
                        return true;
                    }
                foreach (AeccSite site in C13NApplication.AeccXDocument.Sites)
                    foreach (AeccAlignment aliInst in site.Alignments)
                        if (aliName == aliInst.Name)
                        {
                            m_aliSelected = aliInst;
                            return true;
                        }
                
            }
            else if (m_corSelected.Baselines.Count == 1)
            {
                // A single-baseline corridor needs no prompt; Item(0) is its only baseline, and
                // that baseline's alignment is used.
                m_aliSelected = ((AeccBaseline)m_corSelected.Baselines.Item(0)).Alignment;
                return true;
            }

            // Reached for a corridor with no baselines, or when the chosen alignment name appears
            // in neither alignment collection.
            return false;

        }        
        /// <summary>
        /// add a new label with default settings into label list and dialog
        /// </summary>
        internal void CreateLabel()
        {
            // The new row's index equals the item count taken before the row is added; it is used
            // below to address that row's sub-items.
            int curItemCount = m_clForm.labelList.Items.Count;
            double startStation, endStation;
            if (m_aliSelected != null)
            {
                startStation = m_aliSelected.StartingStation;
                endStation = m_aliSelected.EndingStation;
            }
            else
            {
                startStation = 0;
                endStation = 0;
            }

            // The alignment's stations become the default range; an alignment running from 0 to
            // 1250 gives a new label spanning 0 to 1250.
            CorridorLabel cl = new CorridorLabel(startStation, endStation);
            cl.CorridorInst = m_corSelected;
            cl.AlignmentInst = m_aliSelected;
            cl.MainInst = this;
            // The label is added to the list before its row is added to the dialog, so CopyLabel
            // can take the new label as the last list entry.
            m_clLabelList.Add(cl);

            // The leading null leaves the first sub-item empty. The two empty strings hold the
            // feature-line cells that the combo boxes cover.
            string[] addedLabelTexts = new string[]{null, cl.LabelName,
                    cl.Increment.ToString(),
                    cl.Controls.m_chbSSCheck.Checked.ToString(),
                    cl.StartStation.ToString(),
                    cl.Controls.m_chbESCheck.Checked.ToString(),
                    cl.EndStation.ToString(),
                    "",
                    ""
                };
            ListViewItem curItem = new ListViewItem(addedLabelTexts);

            m_clForm.labelList.Items.Add(curItem);

            // The text boxes use a 9-point font and the combo boxes below use 8.25, both based on
            // the form's font family.
            Font textboxFont = new System.Drawing.Font(m_clForm.Font.Name, 9, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Each control's bounds are taken from the sub-item one position before the column
            // index passed to AddEmbeddedControl; every embedded control in this file uses that
            // same pairing.
            AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbLName,
                m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.NAME - 1].Bounds,
                cl.LabelName, (int)CLColumnIndex.NAME, curItemCount, textboxFont);
            // The "F" format uses the culture's default number of decimal digits, so an increment
            // of 5 shows as 5.00 under a culture with two.
            AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbIncrement,
                m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.INCREMENT - 1].Bounds,
                cl.Increment.ToString("F"), (int)CLColumnIndex.INCREMENT, curItemCount, textboxFont);
            AddCheckBox(m_clForm.labelList, ref cl.Controls.m_chbSSCheck, (int)CLColumnIndex.STARTSTATION_FROM2, curItemCount);
            // Stations are formatted with the drawing's ambient alignment station settings, so the
            // box shows a station string rather than a raw double.
            String startStaString = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings,
                cl.StartStation);
            AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbSStation,
                m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.STARTSTATION - 1].Bounds,
                startStaString, (int)CLColumnIndex.STARTSTATION, curItemCount, textboxFont);
            AddCheckBox(m_clForm.labelList, ref cl.Controls.m_chbESCheck, (int)CLColumnIndex.ENDSTATION_FROM2, curItemCount);
            String endStaString = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings,
                cl.EndStation);
            AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbEStation,
                m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.ENDSTATION - 1].Bounds,
                endStaString, (int)CLColumnIndex.ENDSTATION, curItemCount, textboxFont);
            // The corridor's feature-line codes fill both combo boxes in the same order.
            String[] flCodes = ((AeccFeatureLineCodeInfos)m_corSelected.FeatureLineCodeInfos).CodeNames;

            Font comboboxFont = new System.Drawing.Font(m_clForm.Font.Name, 8.25f, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            //first feature line code for FL1, second one (if any) for FL2
            int selectIndex = 0;
            m_lfcInst.AddComboBox(m_clForm.labelList, ref cl.Controls.m_cobFL1, flCodes,
                m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.FEATURE1 - 1].Bounds,
                selectIndex,
                (int)CLColumnIndex.FEATURE1, curItemCount, comboboxFont);
            // FL2 defaults to the second code when there are at least two codes, and otherwise
            // shares the first. Codes {A, B, C} give A and B, while {A} gives A and A.
            if (flCodes.Length > 1)
                selectIndex = 1;
            else
                selectIndex = 0;
            m_lfcInst.AddComboBox(m_clForm.labelList, ref cl.Controls.m_cobFL2, flCodes,
                m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.FEATURE2 - 1].Bounds,
                selectIndex,
                (int)CLColumnIndex.FEATURE2, curItemCount, comboboxFont);

            m_clForm.labelList.Items[curItemCount].Selected = true;
        }
        /// <summary>
        /// erase selected label from item list
        /// </summary>
        /// <param name="selectedListViewItemCollection"></param>
        internal void DeleteLabel(ListView.SelectedListViewItemCollection selectedListViewItemCollection)
        {
            if (selectedListViewItemCollection.Count < 1)
            {
                C13NApplication.MessageBox("no item was selected");
                return;
            }

            // Nothing changes unless the user confirms with OK.
            DialogResult dr = C13NApplication.MessageBox(Properties.Resources.PromptDelabel, MessageBoxButtons.OKCancel);
            if (dr != DialogResult.OK)
            {
                return;
            }

            // Only the first selected row is handled, even when several rows are selected.
            ListViewItem selItem = selectedListViewItemCollection[0];

            // The label is found by the text in the name column, so when names repeat, the first
            // label in the list with that name is the one removed.
            String selLabelName = selItem.SubItems[(int)CLColumnIndex.NAME].Text;
            //erase the label from list of label data
            foreach (CorridorLabel cl in m_clLabelList)
            {
                if (selLabelName == cl.LabelName)
                {
                    // Moving the label to the removed list lets DrawLabels erase its entities
                    // later. The break right after Remove ensures the foreach does not continue
                    // over the changed list.
                    m_clLabelListRemoved.Add(cl);
                    m_clLabelList .Remove(cl);
                    break;
                }
            }            
            //erase the item from item list in dialog
            m_clForm.labelList.Items.Remove(selItem);
            // After the removal, the first remaining row is selected, if there is one.
            if (m_clForm.labelList.Items.Count >= 1)
            {
                m_clForm.labelList.Items[0].Selected = true;
            }

            m_clForm.Refresh();
        }
        /// <summary>
        /// copy selected label and paste it into list
        /// </summary>
        /// <param name="selectedListViewItemCollection"></param>
        internal void CopyLabel(ListView.SelectedListViewItemCollection selectedListViewItemCollection)
        {
            if (selectedListViewItemCollection.Count < 1)
            {
                C13NApplication.MessageBox("no item was selected");
                return;
            }

            // The source label is matched by the name shown in its row, exactly as DeleteLabel and
            // EditLabel do.
            ListViewItem selItem = selectedListViewItemCollection[0];
            String selLabelName = selItem.SubItems[(int)CLColumnIndex.NAME].Text;
            CorridorLabel selLabelInst = null;
            foreach (CorridorLabel label in m_clLabelList)
            {
                if (selLabelName == label.LabelName)
                {
                    selLabelInst = label;
                    break;
                }
            }

            if (selLabelInst == null)
            {
                C13NApplication.MessageBox("can't find the original label" + selLabelName);
                return;
            }
            //clone a label from selected one, is 1st need done order
            CreateLabel();
            // CreateLabel appends both a list entry and a dialog row, so the last of each is the
            // new copy that is filled in below.
            int curItemCount = m_clLabelList.Count;
            CorridorLabel copyLabelInst = (CorridorLabel)m_clLabelList[curItemCount - 1];
            curItemCount = m_clForm.labelList.Items.Count;
            ListViewItem copyLabelItem = m_clForm.labelList.Items[curItemCount - 1];

            // The copy's name gets a "Copy of " prefix, so "Left" becomes "Copy of Left" and name
            // lookups can tell it apart from the source unless a label with that name already
            // exists.
            copyLabelInst.LabelName = "Copy of " + selLabelInst.LabelName;
            copyLabelInst.Increment = selLabelInst.Increment;
            copyLabelInst.SSCheck = selLabelInst.SSCheck;
            copyLabelInst.StartStation = selLabelInst.StartStation;
            copyLabelInst.ESCheck = selLabelInst.ESCheck;
            copyLabelInst.EndStation = selLabelInst.EndStation;
            copyLabelInst.Featureline1Id = selLabelInst.Featureline1Id;
            copyLabelInst.Featureline2Id = selLabelInst.Featureline2Id;
            // The name cell is set first, and the loop below copies the remaining cells from index
            // 2 onward from the source row.
            copyLabelItem.SubItems[(int)CLColumnIndex.NAME].Text = copyLabelInst.LabelName;
            //copy value out after the list item adding done
            for (int i = 2; i < copyLabelItem.SubItems.Count; i++)
                copyLabelItem.SubItems[i].Text = selItem.SubItems[i].Text;

            //copy value into new item's controls
            copyLabelInst.Controls.m_tbLName.Text = copyLabelInst.LabelName;
            selItem.SubItems[(int)CLColumnIndex.NAME].Text = selLabelInst.LabelName;
            // The control contents are copied from the source row's controls, so the copy shows
            // what those controls hold now, not only the label fields set above.
            copyLabelInst.Controls.m_tbIncrement.Text = selLabelInst.Controls.m_tbIncrement.Text;
            copyLabelInst.Controls.m_chbSSCheck.Checked = selLabelInst.Controls.m_chbSSCheck.Checked;
            copyLabelInst.Controls.m_tbSStation.Text = selLabelInst.Controls.m_tbSStation.Text;
            copyLabelInst.Controls.m_chbESCheck.Checked = selLabelInst.Controls.m_chbESCheck.Checked;
            copyLabelInst.Controls.m_tbEStation.Text = selLabelInst.Controls.m_tbEStation.Text;
            copyLabelInst.Controls.m_cobFL1.Text = selLabelInst.Controls.m_cobFL1.Text;
            copyLabelInst.Controls.m_cobFL2.Text = selLabelInst.Controls.m_cobFL2.Text;

            //copy label components
            foreach (LabelComponent componentInst in selLabelInst.ComponentsList)
            {
                // Each component is duplicated with Copy, re-parented to the new label and emptied
                // of entity ids, so the copy starts with no drawn entities of its own.
                LabelComponent copyComponentInst = componentInst.Copy();

                copyComponentInst.ParentLabel = copyLabelInst;
                copyComponentInst.EntityIds.Clear();
                copyLabelInst.ComponentsList.Add(copyComponentInst);
            }
        }
        /// <summary>
        /// show label editing detail dialog
        /// </summary>
        /// <param name="selectedListViewItemCollection"></param>
        internal void EditLabel(ListView.SelectedListViewItemCollection selectedListViewItemCollection)
        {
            if (selectedListViewItemCollection.Count < 1)
            {
                C13NApplication.MessageBox("no item was selected");
                return;
            }

            // The selected row is matched to a label by its name cell. A row whose name has no
            // matching label reports an error and opens no dialog.
            ListViewItem selItem = selectedListViewItemCollection[0];
            String selLabelName = selItem.SubItems[(int)CLColumnIndex.NAME].Text;
            CorridorLabel selLabelInst = null;
            foreach (CorridorLabel label in m_clLabelList)
            {
                if (selLabelName == label.LabelName)
                {
                    selLabelInst = label;
                    break;
                }
            }

            if (selLabelInst == null)
            {
                C13NApplication.MessageBox("Label correspond with selected item can't be found in label list");
                return;
            }

            //do back up
            CorridorLabel selLabelInst_bak = new CorridorLabel(selLabelInst);

            // The properties dialog edits the backup made by the copy constructor, so a cancelled
            // dialog leaves the listed label untouched.
            Label_Properties lProp = new Label_Properties(selLabelInst_bak);

            DialogResult curDr = lProp.ShowDialog();
            
            // While validation fails, the flag is reset and the dialog is shown again. Only the
            // result of the last showing decides whether anything is written back.
            while (lProp.validateOk == false)
            {
                lProp.validateOk = true;
                curDr = lProp.ShowDialog();
            }

            // Only OK copies the edited backup into the original label.
            if (curDr == DialogResult.OK)
            {
                WriteBackLabel(selLabelInst, selLabelInst_bak);
            }
            lProp.Close();
        }
        /// <summary>
        /// write a CorridorLabel instance back to a existed one
        /// </summary>
        /// <param name="clInst"></param>
        /// <param name="clInst_bak"></param>
        private void WriteBackLabel(CorridorLabel clInst, CorridorLabel clInst_bak)
        {
            // Only the layer, the orientation reference, the components and the deleted components
            // are copied back; the label's other fields are not touched here.
            clInst.LayerName = clInst_bak.LayerName;
            clInst.OrientationReference = clInst_bak.OrientationReference;
            //write back components
            clInst.ComponentsList.Clear();
            foreach (LabelComponent lc in clInst_bak.ComponentsList)
            {
                // Each component is cloned so the original holds its own objects rather than the
                // backup's, and each clone's parent is pointed at the original label.
                LabelComponent clone = lc.Copy();

                clone.ParentLabel = clInst;
                clInst.ComponentsList.Add(clone);
            }
            // Deleted components are carried over as well. DrawLabels later erases the entities of
            // a removed label's deleted components.
            clInst.ComponentsDeleted.Clear();
            foreach (LabelComponent lc in clInst_bak.ComponentsDeleted)
            {
                LabelComponent clone = lc.Copy();

                clone.ParentLabel = clInst;
                clInst.ComponentsDeleted.Add(clone);
            }
        }
        /// <summary>
        /// draw all label components
        /// </summary>
        internal void DrawLabels()
        {
            // Current labels draw themselves first. After that, labels in the removed list give up
            // their entities.
            foreach (CorridorLabel label in m_clLabelList)
            {
                label.Draw();
            }
            foreach (CorridorLabel label in m_clLabelListRemoved)
            {
                // Both the live and the deleted components of a removed label are erased. Their id
                // lists are then cleared, so a later call does not try to erase the same ids
                // again.
                foreach (LabelComponent componentInst in label.ComponentsList)
                {
                    foreach (ObjectId id in componentInst.EntityIds)
                        Utilities.Erase(id);
                    componentInst.EntityIds.Clear();
                }
                foreach (LabelComponent componentInst in label.ComponentsDeleted)
                {
                    foreach (ObjectId id in componentInst.EntityIds)
                        Utilities.Erase(id);
                    componentInst.EntityIds.Clear();
                }
            }
        }
        /// <summary>
        /// save all labels into a xml file
        /// </summary>
        internal void ExportLables()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.AddExtension = true;
            saveFileDialog.OverwritePrompt = true;            
            saveFileDialog.Filter = "xml file(*.xml)|*.xml";
            string origin = C13NApplication.AeccXDocument .Name;
            // The suggested file name drops the last four characters of the drawing name;
            // "Site.dwg" gives "Labels Of Site".
            saveFileDialog.FileName = "Labels Of " + origin.Substring(0, origin.Length-4);
            DialogResult drDialogCom = saveFileDialog.ShowDialog();

            if (DialogResult.OK == drDialogCom)
            {
                string xmlFilePath = saveFileDialog.FileName;

                WriteLabelsToXml(xmlFilePath);
            }
        }
        /// <summary>
        /// save all labels into xml file
        /// </summary>
        /// <param name="filename"></param>
        private void WriteLabelsToXml(string filename)
        {
            // A UTF-8 writer creates the chosen file, or overwrites it after the dialog's
            // overwrite prompt.
            System.Xml.XmlTextWriter objXmlTW = new System.Xml.XmlTextWriter(filename, System.Text.Encoding.UTF8);
            objXmlTW.Formatting = System.Xml.Formatting.Indented;
            objXmlTW.Indentation = 4;

            //writes the XML declaration 
            objXmlTW.WriteStartDocument();
            // The layout is a Labels root holding one Label element per list entry, each with its
            // range attributes, one Components child carrying layer and orientation, and one
            // Component element per component with type-specific attributes.
            objXmlTW.WriteStartElement("Labels");
            //labels in m_sLabels list            
            foreach (CorridorLabel label in m_clLabelList)
            {
                // These attribute names must match the literals that ReadLabelsFromXml passes to
                // GetAttribute.
                objXmlTW.WriteStartElement("Label");
                objXmlTW.WriteAttributeString("name", label.LabelName);
                objXmlTW.WriteAttributeString("increment", label.Increment.ToString());
                objXmlTW.WriteAttributeString("fromstart", label.SSCheck.ToString());
                objXmlTW.WriteAttributeString("startstation", label.StartStation.ToString());
                objXmlTW.WriteAttributeString("toend", label.ESCheck.ToString());
                objXmlTW.WriteAttributeString("endstation", label.EndStation.ToString());
                objXmlTW.WriteAttributeString("featureline1", label.Featureline1Id);
                objXmlTW.WriteAttributeString("featureline2", label.Featureline2Id.ToString());
                //components of corridorilabel                        
                objXmlTW.WriteStartElement("Components");
                objXmlTW.WriteAttributeString("layername", label.LayerName);
                objXmlTW.WriteAttributeString("orientationreference", label.OrientationReference);


                foreach (LabelComponent component in label.ComponentsList)
                {
                    objXmlTW.WriteStartElement("Component");
                    WriteComponent(component, objXmlTW);
                    // WriteFullEndElement writes an explicit end tag even when the element is
                    // empty.
                    objXmlTW.WriteFullEndElement();
                }
                objXmlTW.WriteFullEndElement();//components

                objXmlTW.WriteFullEndElement();//label
            }
            objXmlTW.WriteFullEndElement();//labels
            objXmlTW.WriteEndDocument();
            objXmlTW.Flush();
            objXmlTW.Close();
        }
        /// <summary>
        /// save each component's attributes into xml file
        /// </summary>
        /// <param name="lc"></param>
        /// <param name="objXmlTW"></param>
        private void WriteComponent(LabelComponent lc, System.Xml.XmlTextWriter objXmlTW)
        {
            // The converter renders lineweights as strings for the text attributes.
            LineWeightConverter cv = new LineWeightConverter();
            switch (lc.CurrType)
            {
                // Static and reference text share one attribute layout. A reference text component
                // is cast to LabelStaticText, so that cast must hold for it.
                case Common.ComponentType.StaticText:
                case Common.ComponentType.ReferenceText:
                    LabelStaticText lt = (LabelStaticText)lc;
                    // Entry 0 of each property-name array names the type attribute and entry 1 the
                    // name attribute. ReadLabelsFromXml reads these as "type" and "name", so they
                    // must carry those names.
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[0], Common.ComponentTypeXmlName[(int)lt.CurrType]);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[1], lt.ComponentName);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[2], lt.TextStyle);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[3], lt.Visibile.ToString());
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[4], lt.AnchorComponent);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[5], lt.AnchorPoint);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[6], lt.Contents);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[7], lt.TextHeight.ToString());
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[8], lt.RotateAngle.ToString());
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[9], lt.Color.ColorNameForDisplay);
                    // Attachment enum values start at 1, hence the minus one; a value of 1 writes
                    // PositionNormal[0].
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[10], Common.PositionNormal[(int)lt.Attachment - 1]);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[11], lt.XOffset.ToString());
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[12], lt.YOffset.ToString());
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[13], lt.BorderVisibility.ToString());
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[14], lt.BorderColor.ColorNameForDisplay);
                    objXmlTW.WriteAttributeString(Common.STextPropXmlName[15], lt.BorderLinetype);
                    objXmlTW .WriteAttributeString(Common.STextPropXmlName[16], cv.ConvertToString (lt.BorderLineweight));
                    break;
                // Block attribute names come from BlockPropXmlName, but FillComponentAttribute
                // reads them back by literals such as "visibility" and "blockname", which must
                // equal these entries.
                case Common.ComponentType.Block:
                    LabelBlock lb = (LabelBlock)lc;
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[0], Common.ComponentTypeXmlName[(int)lb.CurrType]);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[1], lb.ComponentName);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[2], lb.Visibile.ToString());
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[3], lb.AnchorComponent);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[4], lb.AnchorPoint);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[5], lb.BlockName);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[6], lb.BlockDynamicHeight);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[7], lb.BlockHeight.ToString());
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[8], lb.RotateAngle.ToString());
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[9], lb.Color.ColorNameForDisplay);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[10], Common.PositionNormal[(int)lb.Attachment - 1]);
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[11], lb.XOffset.ToString());
                    objXmlTW.WriteAttributeString(Common.BlockPropXmlName[12], lb.YOffset.ToString());
                    break;
                // Line attribute names must match the literals FillComponentAttribute reads, such
                // as "startpointanchorcomponent" and "useendpointanchor".
                case Common.ComponentType.Line:
                    LabelLine ll = (LabelLine)lc;
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[0], Common.ComponentTypeXmlName[(int)ll.CurrType]);
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[1], ll.ComponentName);
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[2], ll.Visibile.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[3], ll.AnchorComponent);
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[4], ll.AnchorPoint);
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[5], ll.UseEndPointAnchor.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[6], ll.EndPointAnchorComponent);
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[7], ll.EndPointAnchorPoint);
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[8], ll.Length.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[9], ll.Angle.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[10], ll.StartPointXOffset.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[11], ll.StartPointYOffset.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[12], ll.EndPointXOffset.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[13], ll.EndPointYOffset.ToString());
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[14], ll.Color.ColorNameForDisplay);
                    objXmlTW.WriteAttributeString(Common.LinePropXmlName[15], ll.Linetype);
                    objXmlTW .WriteAttributeString(Common.LinePropXmlName[16], cv.ConvertToString (ll.Lineweight));
                    break;
                // Dimension attribute names must match the literals read back, such as "style",
                // "offset" and "Mirror".
                case Common.ComponentType.Dimension:
                    LabelDimension ld = (LabelDimension)lc;
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[0], Common.ComponentTypeXmlName[(int)ld.CurrType]);
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[1], ld.ComponentName);
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[2], ld.Visibile.ToString());
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[3], ld.AnchorComponent);
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[4], ld.AnchorPoint);
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[5], ld.EndPointAnchorComponent);
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[6], ld.EndPointAnchorPoint);
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[7], ld.DimStyle);
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[8], ld.Offset.ToString());
                    objXmlTW.WriteAttributeString(Common.DimensionPropXmlName[9], ld.Mirror.ToString());
                    break;
            }
        }

        /// <summary>
        /// import all labels from a existed xml file
        /// </summary>
        internal void ImportLabels()
        {
            OpenFileDialog openFileDialog =
                    new OpenFileDialog();

            openFileDialog.DefaultExt = "xml";
            openFileDialog.AddExtension = true;
            openFileDialog.Filter = "xml file(*.xml)|*.xml"; 

            DialogResult drDialogCom = openFileDialog.ShowDialog();
        

            if (DialogResult.OK == drDialogCom)
            {
                // The file is read first and all rows are then rebuilt. An exception from either
                // step shows the import error message.
                try
                {
                    string xmlFilePath = openFileDialog.FileName;

                    ReadLabelsFromXml(xmlFilePath);
                    ShowLabels();
                }
                catch (System.Exception)
                {
                    C13NApplication.MessageBox(Properties.Resources.str_CorridorLabel_ImportFileError);
                }
            }
        }
        /// <summary>
        /// Clears the dialog rows and rebuilds one row per label, re-embedding the label's own
        /// controls at the new row index, then selects the first row. ImportLabels and
        /// CreateCorridorLabels both call it after the label list has changed.
        /// </summary>
        private void ShowLabels()
        {
            m_clForm.labelList.Items.Clear();
            foreach (CorridorLabel cl in m_clLabelList)
            {
                // The row index for this label is the item count taken before its row is added.
                int curItemCount = m_clForm.labelList.Items.Count;

                // Unlike CreateLabel, this fills the last two cells with the stored feature-line
                // codes.
                string[] addedLabelTexts = new string[]{null, cl.LabelName,
                        cl.Increment.ToString(),
                        cl.Controls.m_chbSSCheck.Checked.ToString(),                                   
                        cl.StartStation.ToString(),
                        cl.Controls.m_chbESCheck.Checked.ToString(),                                    
                        cl.EndStation.ToString(),
                        cl.Featureline1Id,
                        cl.Featureline2Id
                    };
                ListViewItem curItem = new ListViewItem(addedLabelTexts);

                m_clForm.labelList.Items.Add(curItem);

                Font comboboxFont = new System.Drawing.Font(m_clForm.Font.Name, 9, System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));

                AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbLName,
                    m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.NAME - 1].Bounds,
                    cl.LabelName, (int)CLColumnIndex.NAME, curItemCount, comboboxFont);
                AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbIncrement,
                    m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.INCREMENT - 1].Bounds,
                    cl.Increment.ToString("F"), (int)CLColumnIndex.INCREMENT, curItemCount, comboboxFont);
                AddCheckBox(m_clForm.labelList, ref cl.Controls.m_chbSSCheck, (int)CLColumnIndex.STARTSTATION_FROM2, curItemCount);
                String startStaString = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings,
                    cl.StartStation);
                AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbSStation,
                    m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.STARTSTATION - 1].Bounds,
                    startStaString, (int)CLColumnIndex.STARTSTATION, curItemCount, comboboxFont);
                AddCheckBox(m_clForm.labelList, ref cl.Controls.m_chbESCheck, (int)CLColumnIndex.ENDSTATION_FROM2, curItemCount);
                String endStaString = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings,
                    cl.EndStation);
                AddTextBox(m_clForm.labelList, ref cl.Controls.m_tbEStation,
                    m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.ENDSTATION - 1].Bounds,
                    endStaString, (int)CLColumnIndex.ENDSTATION, curItemCount, comboboxFont);
                // Each combo box starts on the label's stored code; a stored code that is missing
                // from the corridor selects nothing.
                String[] flCodes = ((AeccFeatureLineCodeInfos)m_corSelected.FeatureLineCodeInfos).CodeNames;
                Font flComboboxFont = new System.Drawing.Font(m_clForm.Font.Name, 8.25f, System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                //set init select index to default
                m_lfcInst.AddComboBox(m_clForm.labelList, ref cl.Controls.m_cobFL1, flCodes,
                    m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.FEATURE1 - 1].Bounds,
                    LocateIndexForFL(flCodes, cl.Featureline1Id),
                    (int)CLColumnIndex.FEATURE1, curItemCount, flComboboxFont);
                //set init select index to default
                int indexForFL2 = cl.Controls.m_cobFL1.Items.IndexOf(cl.Featureline2Id);
                // IndexOf on FL1's item list gives the first position of the stored FL2 code, or
                // -1 when it is absent.
                m_lfcInst.AddComboBox(m_clForm.labelList, ref cl.Controls.m_cobFL2, flCodes,
                    m_clForm.labelList.Items[curItemCount].SubItems[(int)CLColumnIndex.FEATURE2 - 1].Bounds,
                    indexForFL2,
                    (int)CLColumnIndex.FEATURE2, curItemCount, flComboboxFont);
                
            }
            // Selects the first row only when at least one label exists.
            if (m_clForm.labelList.Items.Count >= 1)
                m_clForm.labelList.Items[0].Selected = true;
        }
        /// <summary>
        /// locate index of a feature line code in code list
        /// </summary>
        /// <param name="fl"></param>
        /// <param name="p"></param>
        /// <returns>-1 if failed to locate</returns>
        private int LocateIndexForFL(String[] fl, string p)
        {
            // This is an exact, case-sensitive linear search: in {"Crown", "ETW"}, "ETW" gives 1
            // and "etw" gives -1.
            for (int i = 0; i < fl.Length; i++)
            {
                if (fl[i] == p) return i;
            }
            return -1;
        }
        /// <summary>
        /// read label attributes from xml file
        /// </summary>
        /// <param name="filename"></param>
        private void ReadLabelsFromXml(string filename)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // A null resolver keeps the loader from fetching external resources that the file
            // refers to.
            xmlDoc.XmlResolver = null;
            System.Xml.XmlNodeList labelNodeList;
            try
            {
                xmlDoc.Load(filename); //Loads the XML file
                // "//Label" matches Label elements at any depth, not only those directly under the
                // root.
                labelNodeList = xmlDoc.SelectNodes("//Label"); //gets all nodes with "label" tag, return one list
            }
            catch (System.Exception ex)
            {
                // A load or query failure shows the message and leaves the label list unchanged.
                C13NApplication.MessageBox(ex.Message);
                return;
            }

            //handle each "label"
            foreach (System.Xml.XmlNode labelNode in labelNodeList)
            {
                //flag for label delete/replace
                //in case imported label has same name with previous one, user select cancel button
                bool noWrite = false;
                // A node reader over one Label element walks only that label's subtree, so its
                // Components and Component children are visited in document order.
                System.Xml.XmlNodeReader objNdRd = new System.Xml.XmlNodeReader(labelNode);
                // Each imported label is tied to the current corridor, the current alignment and
                // this instance, the same way CreateLabel ties a new label.
                CorridorLabel label = new CorridorLabel();
                label.AlignmentInst = m_aliSelected;
                label.CorridorInst = m_corSelected;
                label.MainInst = this;
                while (objNdRd.Read())
                {
                    // The element test skips the Label end tag, which has the same name but
                    // NodeType EndElement.
                    if (objNdRd.Name == "Label" && objNdRd.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        label.LabelName = objNdRd.GetAttribute("name");
                        // A name that already exists lets the user choose between replacing the
                        // existing label and skipping the imported one.
                        if (CheckLabelName(label.LabelName))
                        {
                            DialogResult nameExistDR = C13NApplication.MessageBox(
                                Properties.Resources.WarningLabelDuplicateName,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                            if (nameExistDR != DialogResult.OK)
                            {
                                // Cancel stops reading this label, which is then dropped; the
                                // existing label stays as it is.
                                noWrite = true;
                                break;
                            }
                            
                            // On OK the existing label moves to the removed list, so its entities
                            // are erased the next time the labels are drawn.
                            foreach (CorridorLabel cl in m_clLabelList)
                            {
                                if (label.LabelName == cl.LabelName)
                                {
                                    m_clLabelListRemoved.Add(cl);
                                    m_clLabelList.Remove(cl);
                                    break;
                                }
                            }      
                            ListViewItem[] label_for_replace = m_clForm.LabelList.Items.Find(label.LabelName, true);
                            // The first row is removed only when more than one row matches.
                            // ImportLabels rebuilds every row through ShowLabels afterwards
                            // anyway.
                            if (label_for_replace.GetLength(0) > 1)
                            {
                                m_clForm.labelList.Items.Remove(label_for_replace[0]);
                            }
                            m_clForm.Refresh();
                        }                        
                        label.Increment = Convert.ToDouble (objNdRd.GetAttribute("increment"));
                        label.SSCheck = Convert.ToBoolean(objNdRd.GetAttribute("fromstart"));
                        // The check boxes mirror the flags, because ShowLabels reads their state
                        // for the row text.
                        label.Controls.m_chbSSCheck.Checked = label.SSCheck;
                        label.StartStation = Convert.ToDouble(objNdRd.GetAttribute("startstation"));
                        label.ESCheck = Convert.ToBoolean(objNdRd.GetAttribute("toend"));
                        label.Controls.m_chbESCheck.Checked = label.ESCheck;
                        label.EndStation = Convert.ToDouble(objNdRd.GetAttribute("endstation"));                        
                        label.Featureline1Id = objNdRd.GetAttribute("featureline1");
                        label.Featureline2Id = objNdRd.GetAttribute("featureline2");
                    }

                    // Layer and orientation come from the Components element, matching where
                    // WriteLabelsToXml puts them.
                    if (objNdRd.Name == "Components" && objNdRd.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        label.LayerName = objNdRd.GetAttribute("layername");
                        label.OrientationReference = objNdRd.GetAttribute("orientationreference");
                    }
                    if (objNdRd.Name == "Component" && objNdRd.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        LabelComponent lc = null;
                        // A type outside the five known names leaves lc null, and that component
                        // is skipped.
                        switch (objNdRd.GetAttribute("type"))
                        {
                            case "text":
                                lc = new LabelStaticText(objNdRd.GetAttribute("name"));
                                break;
                            case "block":
                                lc = new LabelBlock(objNdRd.GetAttribute("name"));
                                break;
                            case "line":
                                lc = new LabelLine(objNdRd.GetAttribute("name"));
                                break;
                            case "reftext":
                                lc = new LabelReferenceText(objNdRd.GetAttribute("name"));
                                break;
                            case "Dimension":
                                lc = new LabelDimension(objNdRd.GetAttribute("name"));
                                break;
                        }
                        if (lc != null)
                        {
                            lc.ParentLabel = label;
                            // The parent is set before the attributes are filled and before the
                            // component joins the label's list.
                            FillComponentAttribute(objNdRd, ref lc);
                            label.ComponentsList.Add(lc);
                        }
                    }
                    
                }
                // A label the user declined to import is not added; every other label is appended
                // after the existing ones.
                if(!noWrite) 
                    m_clLabelList.Add(label);
            }
        }
        
        /// <summary>
        /// Exact, case-sensitive test for whether any current label already uses the name.
        /// </summary>
        public bool CheckLabelName(String p)
        {
            foreach (CorridorLabel cl in m_clLabelList)
            {
                if (cl.LabelName == p) return true;
            }
            return false;
        }
        /// <summary>
        /// read component attributes from xml file
        /// </summary>
        /// <param name="objNdRd"></param>
        /// <param name="lc"></param>
        private void FillComponentAttribute(System.Xml.XmlNodeReader objNdRd, ref LabelComponent lc)
        {
            // CurrType is fixed by the constructor chosen in ReadLabelsFromXml. Static text is
            // read through the STextPropXmlName entries; the other types are read by literal
            // names.
            switch (lc.CurrType)
            {
                case (Common.ComponentType.StaticText):
                    LabelStaticText lt = (LabelStaticText)lc;
                    // Reading starts at index 2 because entries 0 and 1, the type and the name,
                    // were already consumed when the component was created.
                    lt.TextStyle = objNdRd.GetAttribute(Common.STextPropXmlName[2]);
                    lt.Visibile = Convert.ToBoolean(objNdRd.GetAttribute(Common.STextPropXmlName[3]));
                    lt.AnchorComponent = objNdRd.GetAttribute(Common.STextPropXmlName[4]);
                    lt.AnchorPoint = objNdRd.GetAttribute(Common.STextPropXmlName[5]);
                    lt.Contents = objNdRd.GetAttribute(Common.STextPropXmlName[6]);
                    lt.TextHeight = Convert.ToDouble(objNdRd.GetAttribute(Common.STextPropXmlName[7]));
                    lt.RotateAngle = Convert.ToDouble(objNdRd.GetAttribute(Common.STextPropXmlName[8]));
                    lt.Color = BelriRio.Lib.ConvertHelper.ToColor(objNdRd.GetAttribute(Common.STextPropXmlName[9]));
                    lt.Attachment = MapAttachment(objNdRd.GetAttribute(Common.STextPropXmlName[10]));
                    lt.XOffset = Convert.ToDouble(objNdRd.GetAttribute(Common.STextPropXmlName[11]));
                    lt.YOffset = Convert.ToDouble(objNdRd.GetAttribute(Common.STextPropXmlName[12]));
                    lt.BorderVisibility = Convert.ToBoolean(objNdRd.GetAttribute(Common.STextPropXmlName[13]));
                    lt.BorderColor = BelriRio.Lib.ConvertHelper.ToColor(objNdRd.GetAttribute(Common.STextPropXmlName[14]));
                    lt.BorderLinetype = objNdRd.GetAttribute(Common.STextPropXmlName[15]);
                    lt.BorderLineweight = ConvertHelper.ToLineWeight(objNdRd.GetAttribute(Common.STextPropXmlName[16]));
                    break;
                case (Common.ComponentType.Block):
                    LabelBlock lb = (LabelBlock)lc;
                    // These literals must equal the BlockPropXmlName entries that WriteComponent
                    // used for the same properties.
                    lb.Visibile = Convert.ToBoolean(objNdRd.GetAttribute("visibility"));
                    lb.AnchorComponent = objNdRd.GetAttribute("anchorcomponent");
                    lb.AnchorPoint = objNdRd.GetAttribute("anchorpoint");
                    lb.BlockName = objNdRd.GetAttribute("blockname");
                    lb.BlockDynamicHeight = objNdRd.GetAttribute("blockdynamicheight");
                    lb.BlockHeight = Convert.ToDouble(objNdRd.GetAttribute("blockheight"));
                    lb.RotateAngle = Convert.ToDouble(objNdRd.GetAttribute("rotateangle"));
                    lb.Color = BelriRio.Lib.ConvertHelper.ToColor(objNdRd.GetAttribute("color"));
                    lb.Attachment = MapAttachmentBlock(objNdRd.GetAttribute("attachment"));
                    lb.XOffset = Convert.ToDouble(objNdRd.GetAttribute("XOffset"));
                    lb.YOffset = Convert.ToDouble(objNdRd.GetAttribute("YOffset"));
                    break;
                case (Common.ComponentType.Line):
                    LabelLine ll = (LabelLine)lc;
                    ll.Visibile = Convert.ToBoolean(objNdRd.GetAttribute("visibility"));
                    ll.AnchorComponent = objNdRd.GetAttribute("startpointanchorcomponent");
                    ll.AnchorPoint = objNdRd.GetAttribute("startpointanchorpoint");
                    ll.UseEndPointAnchor = Convert.ToBoolean(objNdRd.GetAttribute("useendpointanchor"));
                    ll.EndPointAnchorComponent = objNdRd.GetAttribute("endpointanchorcomponent");
                    ll.EndPointAnchorPoint = objNdRd.GetAttribute("endpointanchorpoint");
                    ll.Length = Convert.ToDouble(objNdRd.GetAttribute("length"));
                    ll.Angle = Convert.ToDouble(objNdRd.GetAttribute("angle"));
                    ll.StartPointXOffset = Convert.ToDouble(objNdRd.GetAttribute("startpointxoffset"));
                    ll.StartPointYOffset = Convert.ToDouble(objNdRd.GetAttribute("startpointyoffset"));
                    ll.EndPointXOffset = Convert.ToDouble(objNdRd.GetAttribute("endpointxoffset"));
                    ll.EndPointYOffset = Convert.ToDouble(objNdRd.GetAttribute("endpointyoffset"));
                    ll.Color = ConvertHelper.ToColor(objNdRd.GetAttribute("color"));
                    ll.Linetype = objNdRd.GetAttribute("linetype");
                    ll.Lineweight = BelriRio.Lib.ConvertHelper.ToLineWeight(objNdRd.GetAttribute("lineweitght"));
                    break;
                // Reference text was written through STextPropXmlName, so these literals must
                // equal those entries for the round trip to work.
                case (Common.ComponentType.ReferenceText):
                    LabelReferenceText lrt = (LabelReferenceText)lc;
                    lrt.TextStyle = objNdRd.GetAttribute("textstyle");
                    lrt.Visibile = Convert.ToBoolean(objNdRd.GetAttribute("visibility"));
                    lrt.AnchorComponent = objNdRd.GetAttribute("anchorcomponent");
                    lrt.AnchorPoint = objNdRd.GetAttribute("anchorpoint");
                    lrt.Contents = objNdRd.GetAttribute("contents");
                    lrt.TextHeight = Convert.ToDouble(objNdRd.GetAttribute("textheight"));
                    lrt.RotateAngle = Convert.ToDouble(objNdRd.GetAttribute("rotateangle"));
                    lrt.Color = BelriRio.Lib.ConvertHelper.ToColor(objNdRd.GetAttribute("color"));
                    lrt.Attachment = MapAttachment(objNdRd.GetAttribute("attachment"));
                    lrt.XOffset = Convert.ToDouble(objNdRd.GetAttribute("XOffset"));
                    lrt.YOffset = Convert.ToDouble(objNdRd.GetAttribute("YOffset"));
                    lrt.BorderVisibility = Convert.ToBoolean(objNdRd.GetAttribute("BorderVisibility"));
                    lrt.BorderColor = BelriRio.Lib.ConvertHelper.ToColor(objNdRd.GetAttribute("bordercolor"));
                    lrt.BorderLinetype = objNdRd.GetAttribute("borderlinetype");
                    lrt.BorderLineweight = BelriRio.Lib.ConvertHelper.ToLineWeight(objNdRd.GetAttribute("borderlineweight"));
                    break;
                // Dimension anchors are read from the "startpoint…" and "endpoint…" names, which
                // must equal the DimensionPropXmlName entries the writer used.
                case (Common.ComponentType.Dimension):
                    LabelDimension ld = (LabelDimension)lc;
                    ld.Visibile = Convert.ToBoolean(objNdRd.GetAttribute("visibility"));
                    ld.AnchorComponent = objNdRd.GetAttribute("startpointanchorcomponent");
                    ld.AnchorPoint = objNdRd.GetAttribute("startpointanchorpoint");
                    ld.EndPointAnchorComponent = objNdRd.GetAttribute("endpointanchorcomponent");
                    ld.EndPointAnchorPoint = objNdRd.GetAttribute("endpointanchorpoint");
                    ld.DimStyle = objNdRd.GetAttribute("style");
                    ld.Offset = Convert.ToDouble(objNdRd.GetAttribute("offset"));
                    ld.Mirror=Convert.ToBoolean (objNdRd.GetAttribute ("Mirror"));
                    break;
            }
        }
        /// <summary>
        /// mapping string to enum
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static Common.AttachPosition MapAttachment(string p)
        {
            // The enum value is the name's index plus one, so a name at index 4 maps to value 5.
            // An unknown name shows a warning and falls back to Middlecenter.
            for (int i = 0; i < Common.PositionNormal.Length; i++)
            {
                if (Common.PositionNormal[i] == p)
                    return (Common.AttachPosition)(i + 1);
            }
            C13NApplication.MessageBox("Unknown Attachment: " + p + "\nMiddlecenter was given as default");
            return Common.AttachPosition.Middlecenter;
        }
        /// <summary>
        /// Uses the same lookup against PositionNormal but returns the block enum, so
        /// AttachPosition_Block must number its positions in the same order as PositionNormal.
        /// </summary>
        private static Common.AttachPosition_Block MapAttachmentBlock(string p)
        {
            for (int i = 0; i < Common.PositionNormal.Length; i++)
            {
                if (Common.PositionNormal[i] == p)
                    return (Common.AttachPosition_Block)(i + 1);
            }
            C13NApplication.MessageBox("Unknown Attachment: " + p + "\nMiddlecenter was given as default");
            return Common.AttachPosition_Block.Middlecenter;
        }
        /// <summary>
        /// wrap a label into ext dictionary
        /// </summary>
        /// <returns></returns>
        private TypedValue[] ConstructXDataFromLabels()
        {
            // Builds one flat array: a label count, then each label's fields and component count,
            // with each of its components appended by WriteComponentToXData.
            ArrayList labsdata = new ArrayList();
            //input stream labelList
            TypedValue lvs = new TypedValue((int)(DxfCode.Int16), m_clLabelList.Count);
            // The Int16 label count is cell 0, which ReadLabelsForEarthwork reads before any
            // label.
            labsdata.Add(lvs);

            foreach (CorridorLabel lab in m_clLabelList)
            {
                // label name                
                labsdata.Add(new TypedValue((int)DxfCode.Text, lab.LabelName));
                //increment
                labsdata.Add(new TypedValue((int)DxfCode.Real, lab.Increment));
                //fromstart
                labsdata.Add(new TypedValue((int)DxfCode.Bool, lab.SSCheck));
                //startstation
                labsdata.Add(new TypedValue((int)DxfCode.Real, lab.StartStation));
                // toend
                labsdata.Add(new TypedValue((int)DxfCode.Bool, lab.ESCheck));
                //endstation
                labsdata.Add(new TypedValue((int)DxfCode.Real, lab.EndStation));
                // The feature-line codes, layer and orientation are stored as text, in the order
                // FillLabelDataFromExtDict reads them back.
                labsdata.Add(new TypedValue((int)DxfCode.Text, lab.Featureline1Id));
                labsdata.Add(new TypedValue((int)DxfCode.Text, lab.Featureline2Id));
                labsdata.Add(new TypedValue((int)DxfCode.Text, lab.LayerName));
                labsdata.Add(new TypedValue((int)DxfCode.Text, lab.OrientationReference));
                // label Components number
                lvs = new TypedValue((int)DxfCode.Int16, lab.ComponentsList.Count);
                // The component count comes right before the components, so the reader knows how
                // many to parse.
                labsdata.Add(lvs);

                foreach (LabelComponent lc in lab.ComponentsList)
                {
                    WriteComponentToXData(lc, labsdata);

                }


            }

            // The untyped ArrayList is copied into a TypedValue array of the same length and
            // order.
            TypedValue[] labsTypedData = new TypedValue[labsdata.Count];
            for (int i = 0; i < labsdata.Count; i++)
            {
                labsTypedData[i] = (TypedValue)(labsdata[i]);
            }
            return labsTypedData;
        }
        /// <summary>
        /// wrap a label component into ext dictionary
        /// </summary>
        /// <param name="lc"></param>
        /// <param name="labsdata"></param>
        private void WriteComponentToXData(LabelComponent lc, ArrayList labsdata)
        {
            LineWeightConverter cv = new LineWeightConverter();
            TypedValue lvs;
            switch (lc.CurrType)
            {
                case Common.ComponentType.StaticText:                
                case Common.ComponentType.ReferenceText:
                    // Reference text is also cast to LabelStaticText and written with the
                    // static-text layout; its CurrType still gives it its own type name.
                    LabelStaticText lt = (LabelStaticText)lc;
                    //string type
                    labsdata.Add(new TypedValue((int)DxfCode.Text, Common.ComponentTypeXmlName[(int)lt.CurrType]));
                    //cname
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lt.ComponentName));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lt.TextStyle));
                    labsdata.Add(new TypedValue((int)DxfCode.Bool, lt.Visibile));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lt.AnchorComponent));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lt.AnchorPoint));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lt.Contents));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lt.TextHeight));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lt.RotateAngle));
                    // Colors are stored as display names under the ColorName code, and the reader
                    // casts the value back to a string.
                    labsdata.Add(new TypedValue((int)DxfCode.ColorName, lt.Color.ColorNameForDisplay));
                    // Attachment values start at 1; a value of 3 stores PositionNormal[2], which
                    // MapAttachment turns back into 3.
                    labsdata.Add(new TypedValue((int)DxfCode.Text, Common.PositionNormal[((int)lt.Attachment - 1)]));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lt.XOffset));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lt.YOffset));
                    labsdata.Add(new TypedValue((int)DxfCode.Bool, lt.BorderVisibility));
                    labsdata.Add(new TypedValue((int)DxfCode.ColorName, lt.BorderColor.ColorNameForDisplay));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lt.BorderLinetype));
                    // Lineweight becomes its converter string, which ConvertHelper.ToLineWeight
                    // parses on read.
                    labsdata.Add(new TypedValue((int)DxfCode.Text, cv.ConvertToString (lt.BorderLineweight)));
                    break;
                case Common.ComponentType.Block:
                    LabelBlock lb = (LabelBlock)lc;
                    labsdata.Add(new TypedValue((int)DxfCode.Text, Common.ComponentTypeXmlName[(int)lb.CurrType]));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lb.ComponentName));

                    labsdata.Add(new TypedValue((int)DxfCode.Bool, lb.Visibile));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lb.AnchorComponent));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lb.AnchorPoint));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lb.BlockName));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, lb.BlockDynamicHeight));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lb.BlockHeight));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lb.RotateAngle));
                    labsdata.Add(new TypedValue((int)DxfCode.ColorName, lb.Color.ColorNameForDisplay));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, Common.PositionNormal[((int)lb.Attachment - 1)]));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lb.XOffset));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, lb.YOffset));
                    break;
                case Common.ComponentType.Line:
                    LabelLine ll = (LabelLine)lc;
                    labsdata.Add(new TypedValue((int)DxfCode.Text, Common.ComponentTypeXmlName[(int)ll.CurrType]));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ll.ComponentName));
                    
                    labsdata.Add(new TypedValue((int)DxfCode.Bool, ll.Visibile));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ll.AnchorComponent));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ll.AnchorPoint));
                    labsdata.Add(new TypedValue((int)DxfCode.Bool, ll.UseEndPointAnchor));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ll.EndPointAnchorComponent));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ll.EndPointAnchorPoint));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, ll.Length));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, ll.Angle));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, ll.StartPointXOffset));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, ll.StartPointYOffset));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, ll.EndPointXOffset));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, ll.EndPointYOffset));
                    labsdata.Add(new TypedValue((int)DxfCode.ColorName, ll.Color.ColorNameForDisplay));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ll.Linetype));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, cv .ConvertToString(ll.Lineweight)));
                    break;
                case Common.ComponentType.Dimension:
                    LabelDimension ld = (LabelDimension)lc;
                    labsdata.Add(new TypedValue((int)DxfCode.Text, Common.ComponentTypeXmlName[(int)ld.CurrType]));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ld.ComponentName));
                    labsdata.Add(new TypedValue((int)DxfCode.Bool, ld.Visibile));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ld.AnchorComponent));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ld.AnchorPoint));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ld.EndPointAnchorComponent));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ld.EndPointAnchorPoint));
                    labsdata.Add(new TypedValue((int)DxfCode.Text, ld.DimStyle));
                    labsdata.Add(new TypedValue((int)DxfCode.Real, ld.Offset));
                    labsdata.Add(new TypedValue((int)DxfCode.Bool, ld.Mirror));
                    break;
            }

            //entity handles of the component
            lvs = new TypedValue((int)DxfCode.Int32, lc.EntityIds.Count);
            // The entity count is written as Int32, and each handle follows as the decimal text of
            // Handle.Value; handle 0x28C is stored as "652".
            labsdata.Add(lvs);

            foreach (ObjectId acadEntLab in lc.EntityIds)
            {
                labsdata.Add(new TypedValue((int)DxfCode.Text, acadEntLab.Handle.Value.ToString()));
            }
        }
    }
}
