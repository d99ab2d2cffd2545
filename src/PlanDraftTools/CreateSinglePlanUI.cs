/*
 * Lets the user pick a corridor and a viewframe polyline in the drawing, shows the start and end
 * stations for that viewframe, and on Create writes a single plan into a copy of the drawing saved
 * under a chosen file name. Run does the picks and calls the CommonFunctions setup steps in order,
 * then shows the form modally. The working state lives in static CommonFunctions fields (corridor,
 * viewframe, l1, l2, station1, station2, station_settings), which the pick and validating handlers
 * read and change. The form keeps the database handles of the picked objects because
 * CreateButton_Click must find them again in the saved copy. It also keeps the last accepted
 * station text so that a rejected entry can be put back.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;


using acAppDbMgd = Autodesk.AutoCAD.ApplicationServices;
using acDbMgd = Autodesk.AutoCAD.DatabaseServices;
using acGeMgd = Autodesk.AutoCAD.Geometry;
using acGiMgd = Autodesk.AutoCAD.GraphicsInterface;
using acGnMgd = Autodesk.AutoCAD.Geometry;
using acLdMgd = Autodesk.AutoCAD.LayerManager;
using acPlotMgd = Autodesk.AutoCAD.PlottingServices;
using acEdMgd = Autodesk.AutoCAD.EditorInput;
using acInMgd = Autodesk.AutoCAD.Interop;
using acInCmmgd = Autodesk.AutoCAD.Interop.Common;

using Lands = Autodesk.AECC.Interop.Land;

using Roadway = Autodesk.AECC.Interop.Roadway;
using UiRoadway = Autodesk.AECC.Interop.UiRoadway;
using UiLand = Autodesk.AECC.Interop.UiLand;

using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.DatabaseServices;

using Autodesk.AutoCAD.ApplicationServices;
using Application = System.Windows.Forms.Application;
using Exception = System.Exception;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using AcadWindows = System.Windows;
using BelriRio.Lib;

using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.UiRoadway;

namespace BelriRio.PlanDraftTools
{
	public class CreateSinglePlanUI : System.Windows.Forms.Form
	{
        /// <summary>
        /// Handles are kept rather than ObjectIds because an ObjectId is valid only in the open
        /// session's database, while a handle stays the same in the drawing copy made by SaveAs.
        /// l1_handle and l2_handle stay at their default value when no line was found.
        /// </summary>
        Autodesk.AutoCAD.DatabaseServices.Handle corridor_handle;
        Autodesk.AutoCAD.DatabaseServices.Handle viewframe_handle;
        Autodesk.AutoCAD.DatabaseServices.Handle l1_handle;
        Autodesk.AutoCAD.DatabaseServices.Handle l2_handle;
        /// <summary>
        /// Text of the last entry that passed ValidatingStationTextBox. A failed entry is replaced
        /// with this text, so the boxes only ever keep an accepted station.
        /// </summary>
        string lastValidStartStation;
        string lastValidEndStation;

        #region windows

        /// <summary>
        /// Controls are created and laid out in InitializeComponent. Their text and positions come
        /// from the form's resources.
        /// </summary>
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox StartStationTextBox;
		private System.Windows.Forms.TextBox EndStationTextBox;
		private System.Windows.Forms.Button PickStartStationButton;
		private System.Windows.Forms.Button PickEndStationButton;
		private System.Windows.Forms.CheckBox TrimCheckBox;
		private System.Windows.Forms.CheckBox WipeoutCheckBox;
		private System.Windows.Forms.Button SaveTo;
		private System.Windows.Forms.Button Help;
		private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button CreateButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox SaveFileNameBox;
        /// <summary>
        /// Hidden until Create is pressed. Its range is 0 to 25000, it starts at 500, and it is
        /// passed by ref to CreateOnePlan.
        /// </summary>
        private System.Windows.Forms.ProgressBar CreatingProgressBar;
        private System.Windows.Forms.CheckBox DrawBreakLineCheckBox;
        private System.Windows.Forms.CheckBox RotatePlanCheckBox;
        private System.Windows.Forms.SaveFileDialog SavePlanFileDialog;

        #endregion windows

        public CreateSinglePlanUI()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();           
		}

        /// <summary>
        /// Builds a new form on each call and hands control to Run. Run decides whether the form is
        /// ever shown.
        /// </summary>
        public static void CmdCreateSinglePlan()
        {
            CreateSinglePlanUI csp = new CreateSinglePlanUI();
            csp.Run();
        }

        /// <summary>
        /// Flow: pick a corridor, then pick viewframes until one passes
        /// ValidateCorridorAndViewframe or the pick returns null. Next, run the setup steps, fill
        /// in the boxes and the default file name, and show the dialog. Cancelling the corridor
        /// prompt returns before any transaction is started.
        /// </summary>
        public void Run()
        {
            CreatingProgressBar.Hide();

            acDbMgd.ObjectId CorridorId;
            if (PromptEntity.GetCorridor(out CorridorId) != acEdMgd.PromptStatus.OK)
            {
                return;
            }

            acDbMgd.Database acadDb = acDbMgd.HostApplicationServices.WorkingDatabase;
            // The transaction stays open while the modal dialog is shown, because ShowDialog runs
            // inside this try. It is committed only after the dialog closes. Any exception,
            // including a failed cast to Corridor, skips the commit and the form.
            acDbMgd.Transaction trans = acadDb.TransactionManager.StartTransaction();
            try
            {
                CommonFunctions.corridor = (Corridor)trans.GetObject(CorridorId, OpenMode.ForRead);
                corridor_handle = CommonFunctions.corridor.Handle;

                if (CommonFunctions.corridor != null)
                {
                    // Each pass prompts for a polyline. A null pick ends the loop without showing
                    // the form. An invalid viewframe shows a message and prompts again.
                    do
                    {
                        CommonFunctions.viewframe = Utilities.PickPolyLine(BelriRio.Properties.Resources.PromptFor + CommonFunctions.corridor.Name + BelriRio.Properties.Resources.PromptPickViewframe);
                        if (CommonFunctions.viewframe != null)
                        {
                            if (CommonFunctions.ValidateCorridorAndViewframe())
                            {
                                try
                                {
                                    viewframe_handle = CommonFunctions.viewframe.Handle;
                                }
                                catch (Exception) { }

                                // These setup calls run in the same order that CreateButton_Click
                                // repeats on the copied drawing. TrimCheckBox is passed by ref, so
                                // SetStationValueForL1AndL2 can change it.
                                CommonFunctions.AddExtraLayers();
                                if (CommonFunctions.viewframe != null)
                                {
                                    CommonFunctions.FindLongAndShortSidesForViewframe();
                                    CommonFunctions.FindRelativeAlignment();
                                    CommonFunctions.SetRotateViewframeAndRotationAngle();
                                    CommonFunctions.SetStartPointOfCurrentAlignmentInViewframe();
                                    CommonFunctions.FindL1AndL2ForViewframe();
                                    CommonFunctions.SetStationValueForL1AndL2(ref TrimCheckBox);
                                    CommonFunctions.FindTwoMatchlinesForCurrentViewframe();

                                    // Kept in a shared field because the pick handlers use it
                                    // later to format picked stations as text.
                                    CommonFunctions.station_settings = C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings;
                                    // There are four cases. With no lines, station1 and station2
                                    // are shown as they stand. With only l2, the start is the
                                    // alignment's starting station. With only l1, the end is the
                                    // alignment's ending station. With both, each station comes
                                    // from its line. A handle is stored only for a line that was
                                    // found.
                                    if (CommonFunctions.l1 == null)
                                    {
                                        if (CommonFunctions.l2 == null)
                                        {
                                            StartStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.station1);
                                            EndStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.station2);
                                        }
                                        else
                                        {
                                            l2_handle = CommonFunctions.l2.Handle;
                                            CommonFunctions.station2 = CommonFunctions.LineToStation(CommonFunctions.l2);
                                            StartStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.current_alignment.StartingStation);
                                            EndStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.station2);
                                        }
                                    }
                                    else
                                    {
                                        l1_handle = CommonFunctions.l1.Handle;
                                        if (CommonFunctions.l2 == null)
                                        {
                                            CommonFunctions.station1 = CommonFunctions.LineToStation(CommonFunctions.l1);
                                            StartStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.station1);
                                            EndStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.current_alignment.EndingStation);
                                        }
                                        else
                                        {
                                            l2_handle = CommonFunctions.l2.Handle;
                                            CommonFunctions.station1 = CommonFunctions.LineToStation(CommonFunctions.l1);
                                            CommonFunctions.station2 = CommonFunctions.LineToStation(CommonFunctions.l2);
                                            StartStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.station1);
                                            EndStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.station2);
                                        }
                                    }
                                    // The initial values become the fallback for the first
                                    // rejected edit.
                                    lastValidStartStation = StartStationTextBox.Text;
                                    lastValidEndStation = EndStationTextBox.Text;                                    
                                    string DwgPath = C13NApplication.AeccXDocument.Path;
                                    SavePlanFileDialog.InitialDirectory = DwgPath;
                                    // The default output sits next to the drawing. For example,
                                    // the folder C:\Work and corridor "Main" give
                                    // C:\Work\Main_Plan.dwg.
                                    SaveFileNameBox.Text = DwgPath + "\\" + CommonFunctions.corridor.Name + "_Plan.dwg";
                                    this.Text = string.Format(BelriRio.Properties.Resources.strCreateSinglePlanUITitle, CommonFunctions.corridor.Name);
                                    // Run blocks here until the form closes. Only after that do
                                    // the break and the commit run.
                                    this.ShowDialog();
                                }
                                break;
                            }
                            else
                            {
                                C13NApplication.MessageBox(BelriRio.Properties.Resources.PromptWrongViewframe, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else break;
                    }
                    while (true);
                }
                trans.Commit();
            }
            catch (Exception) { }
            finally
            {
                trans.Dispose();
            }
        }

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}

        /// <summary>
        /// Builds the plan in a copy, not in the current drawing. Steps: save the current drawing
        /// if it has unsaved changes, reopen its file, save it under the chosen name, find the
        /// stored objects again by handle, repeat the setup steps, then call CreateOnePlan and
        /// save.
        /// </summary>
        private void CreateButton_Click(object sender, System.EventArgs e)
        {
            // Any existing file at the target path is deleted without a prompt. This includes the
            // empty file that SaveFileNameBox_Validating may have created.
            if (System.IO.File.Exists(SaveFileNameBox.Text))
            {
                System.IO.File.Delete(SaveFileNameBox.Text);
            }
            CreatingProgressBar.Show();
            if (!C13NApplication.AeccXDocument.Saved)
            {
                C13NApplication.AeccXDocument.Save();
            }
            // Opens the drawing from its saved file, with the path built as folder plus "\\" plus
            // name. The second argument is the read-only flag, which is false here.
            C13NApplication.AeccXDocuments.Open(C13NApplication.AeccXDocument.Path + "\\" + C13NApplication.AeccXDocument.Name, false, null);
            // Written in AutoCAD 2007 DWG format. The lookups below use ActiveAcadDatabase with
            // the handles stored in Run and in the pick handlers.
            C13NApplication.AeccXDocument.SaveAs(SaveFileNameBox.Text, acInCmmgd.AcSaveAsType.ac2007_dwg, null);
            // Passing false means no ObjectId is created when the handle is not found in this
            // database.
            CommonFunctions.SetCorridor(C13NApplication.ActiveAcadDatabase.GetObjectId(false, corridor_handle, 0));
            CommonFunctions.SetViewframe(C13NApplication.ActiveAcadDatabase.GetObjectId(false, viewframe_handle, 0));
            CommonFunctions.FindLongAndShortSidesForViewframe();
            CommonFunctions.FindRelativeAlignment();
            CommonFunctions.SetRotateViewframeAndRotationAngle();
            CommonFunctions.SetStartPointOfCurrentAlignmentInViewframe();
            // When no start line was found, l1_handle still holds its default value and the lookup
            // can throw. The exception is swallowed and SetL1 is skipped.
            try
            {
                CommonFunctions.SetL1(C13NApplication.ActiveAcadDatabase.GetObjectId(false, l1_handle, 0)); ;
            }
            catch (Exception) { }
            try
            {
                CommonFunctions.SetL2(C13NApplication.ActiveAcadDatabase.GetObjectId(false, l2_handle, 0)); ;
            }
            catch (Exception) { }
            // The four check boxes become the plan options: wipeout, trim, break line and rotate,
            // in that order.
            CommonFunctions.CreateOnePlan(WipeoutCheckBox.Checked, TrimCheckBox.Checked, DrawBreakLineCheckBox.Checked, RotatePlanCheckBox.Checked, ref CreatingProgressBar);

            // Saves the copy a second time so that the objects CreateOnePlan added are written to
            // the file.
            C13NApplication.AeccXDocument.Save();            
            this.Close();
        }

        private void PickStartStationButton_Click(object sender, System.EventArgs e)
        {
            // The form is hidden so the user can pick a line in the drawing, then shown again
            // when the interaction ends.
            acDbMgd.Line startline;
            using (acEdMgd.EditorUserInteraction pickInteraction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this))
            {
                startline = Utilities.PickLine(BelriRio.Properties.Resources.PromptPickStartStationLine);
            }
            // A null pick leaves the text as it was, but that text is still validated below.
            if (startline != null)
            {
                StartStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.LineToStation(startline));
            }
            // Setting Text in code resets Modified, so it is set again here to mark the box as
            // edited for the validation. It is cleared afterwards.
            StartStationTextBox.Modified = true;
            // The validation receives CommonFunctions.l1 by ref, the end box for comparison, and
            // true to mark this as the start station. On failure the last accepted text is
            // restored.
            if (!CommonFunctions.ValidatingStationTextBox(ref StartStationTextBox, ref CommonFunctions.l1, EndStationTextBox, true))
            {
                StartStationTextBox.Text = lastValidStartStation;
            }
            else
            {
                lastValidStartStation = StartStationTextBox.Text;
            }
            StartStationTextBox.Modified = false;
            // When l1 is null, reading Handle throws. The exception is swallowed and l1_handle
            // keeps its earlier value.
            try
            {
                l1_handle = CommonFunctions.l1.Handle;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Mirrors the start-station pick, but updates the end box, CommonFunctions.l2 and
        /// l2_handle. It passes false to mark the end station.
        /// </summary>
        private void PickEndStationButton_Click(object sender, System.EventArgs e)
        {
            acDbMgd.Line endline;
            using (acEdMgd.EditorUserInteraction pickInteraction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this))
            {
                endline = Utilities.PickLine(BelriRio.Properties.Resources.PromptPickEndStationLine);
            }
            if (endline != null)
            {
                EndStationTextBox.Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, CommonFunctions.LineToStation(endline));
            }
            EndStationTextBox.Modified = true;
            if (!CommonFunctions.ValidatingStationTextBox(ref EndStationTextBox, ref CommonFunctions.l2, StartStationTextBox, false))
            {
                EndStationTextBox.Text = lastValidEndStation;
            }
            else
            {
                lastValidEndStation = EndStationTextBox.Text;
            }
            EndStationTextBox.Modified = false;
            try
            {
                l2_handle = CommonFunctions.l2.Handle;
            }
            catch (Exception) { }
        }

        private void Help_Click(object sender, System.EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }

        /// <summary>
        /// Only an OK result replaces the path. Cancelling the dialog keeps the current text.
        /// </summary>
        private void SaveTo_Click(object sender, System.EventArgs e)
        {
            if (SavePlanFileDialog.ShowDialog() == DialogResult.OK)
            {
                SaveFileNameBox.Text = SavePlanFileDialog.FileName;
            }
        }

        /// <summary>
        /// The local variable has the same name as the field. The sender is this same box, so the
        /// field is the one that gets updated. e.Cancel is never set, so focus always moves on and
        /// a bad entry is replaced rather than blocked.
        /// </summary>
        private void StartStationTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox StartStationTextBox = (TextBox)sender;
            if (!CommonFunctions.ValidatingStationTextBox(ref StartStationTextBox, ref CommonFunctions.l1, EndStationTextBox, true))
            {
                StartStationTextBox.Text = lastValidStartStation;
            }
            else
            {
                lastValidStartStation = StartStationTextBox.Text;
            }
            try
            {
                l1_handle = CommonFunctions.l1.Handle;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same rules as the start box. The end text is checked against the start box with false,
        /// and l2 and l2_handle are updated.
        /// </summary>
        private void EndStationTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox EndStationTextBox = (TextBox)sender;
            if (!CommonFunctions.ValidatingStationTextBox(ref EndStationTextBox, ref CommonFunctions.l2, StartStationTextBox, false))
            {
                EndStationTextBox.Text = lastValidEndStation;
            }
            else
            {
                lastValidEndStation = EndStationTextBox.Text;
            }
            try
            {
                l2_handle = CommonFunctions.l2.Handle;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Checks only text the user typed. For a path that does not exist yet, an empty file is
        /// created there in append mode to prove the path can be written.
        /// </summary>
        private void SaveFileNameBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (txt.Modified)
            {
                if (!File.Exists(SaveFileNameBox.Text))
                {
                    try
                    {
                        string createText = SaveFileNameBox.Text;
                        System.IO.StreamWriter file = new System.IO.StreamWriter(createText, true);
                        file.Close();                        
                    }
                    catch (Exception)
                    {
                        // An invalid or unwritable path shows an error, and Undo returns the box
                        // to its previous text.
                        C13NApplication.MessageBox(BelriRio.Properties.Resources.ErrorInvalidFileName);
                        SaveFileNameBox.Undo();
                    }
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// The components container is null unless the designer added non-control components.
			// The controls themselves are disposed by the base Form.
			if (disposing)
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSinglePlanUI));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.StartStationTextBox = new System.Windows.Forms.TextBox();
            this.EndStationTextBox = new System.Windows.Forms.TextBox();
            this.PickStartStationButton = new System.Windows.Forms.Button();
            this.PickEndStationButton = new System.Windows.Forms.Button();
            this.TrimCheckBox = new System.Windows.Forms.CheckBox();
            this.WipeoutCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveTo = new System.Windows.Forms.Button();
            this.Help = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.CreateButton = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.SaveFileNameBox = new System.Windows.Forms.TextBox();
            this.CreatingProgressBar = new System.Windows.Forms.ProgressBar();
            this.DrawBreakLineCheckBox = new System.Windows.Forms.CheckBox();
            this.RotatePlanCheckBox = new System.Windows.Forms.CheckBox();
            this.SavePlanFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // StartStationTextBox
            // 
            resources.ApplyResources(this.StartStationTextBox, "StartStationTextBox");
            this.StartStationTextBox.Name = "StartStationTextBox";
            this.StartStationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.StartStationTextBox_Validating);
            // 
            // EndStationTextBox
            // 
            resources.ApplyResources(this.EndStationTextBox, "EndStationTextBox");
            this.EndStationTextBox.Name = "EndStationTextBox";
            this.EndStationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.EndStationTextBox_Validating);
            // 
            // PickStartStationButton
            // 
            resources.ApplyResources(this.PickStartStationButton, "PickStartStationButton");
            this.PickStartStationButton.BackColor = System.Drawing.SystemColors.Control;
            this.PickStartStationButton.Image = BelriRio.Properties.Resources.AeccBasePickPopup;
            this.PickStartStationButton.Name = "PickStartStationButton";
            this.PickStartStationButton.UseVisualStyleBackColor = false;
            this.PickStartStationButton.Click += new System.EventHandler(this.PickStartStationButton_Click);
            // 
            // PickEndStationButton
            // 
            resources.ApplyResources(this.PickEndStationButton, "PickEndStationButton");
            this.PickEndStationButton.BackColor = System.Drawing.SystemColors.Control;
            this.PickEndStationButton.Image = BelriRio.Properties.Resources.AeccBasePickPopup;
            this.PickEndStationButton.Name = "PickEndStationButton";
            this.PickEndStationButton.UseVisualStyleBackColor = false;
            this.PickEndStationButton.Click += new System.EventHandler(this.PickEndStationButton_Click);
            // 
            // TrimCheckBox
            // 
            resources.ApplyResources(this.TrimCheckBox, "TrimCheckBox");
            this.TrimCheckBox.Checked = true;
            this.TrimCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TrimCheckBox.Name = "TrimCheckBox";
            this.TrimCheckBox.UseVisualStyleBackColor = true;
            // 
            // WipeoutCheckBox
            // 
            resources.ApplyResources(this.WipeoutCheckBox, "WipeoutCheckBox");
            this.WipeoutCheckBox.Checked = true;
            this.WipeoutCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WipeoutCheckBox.Name = "WipeoutCheckBox";
            this.WipeoutCheckBox.UseVisualStyleBackColor = true;
            // 
            // SaveTo
            // 
            resources.ApplyResources(this.SaveTo, "SaveTo");
            this.SaveTo.Image = BelriRio.Properties.Resources.FileSelection;
            this.SaveTo.Name = "SaveTo";
            this.SaveTo.UseVisualStyleBackColor = true;
            this.SaveTo.Click += new System.EventHandler(this.SaveTo_Click);
            // 
            // Help
            // 
            resources.ApplyResources(this.Help, "Help");
            this.Help.Name = "Help";
            this.Help.UseVisualStyleBackColor = true;
            this.Help.Click += new System.EventHandler(this.Help_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // CreateButton
            // 
            resources.ApplyResources(this.CreateButton, "CreateButton");
            this.CreateButton.Name = "CreateButton";
            this.CreateButton.UseVisualStyleBackColor = true;
            this.CreateButton.Click += new System.EventHandler(this.CreateButton_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // SaveFileNameBox
            // 
            resources.ApplyResources(this.SaveFileNameBox, "SaveFileNameBox");
            this.SaveFileNameBox.Name = "SaveFileNameBox";
            this.SaveFileNameBox.Validating += new System.ComponentModel.CancelEventHandler(this.SaveFileNameBox_Validating);
            // 
            // CreatingProgressBar
            // 
            resources.ApplyResources(this.CreatingProgressBar, "CreatingProgressBar");
            this.CreatingProgressBar.Maximum = 25000;
            this.CreatingProgressBar.Name = "CreatingProgressBar";
            this.CreatingProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.CreatingProgressBar.Value = 500;
            // 
            // DrawBreakLineCheckBox
            // 
            resources.ApplyResources(this.DrawBreakLineCheckBox, "DrawBreakLineCheckBox");
            this.DrawBreakLineCheckBox.Checked = true;
            this.DrawBreakLineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DrawBreakLineCheckBox.Name = "DrawBreakLineCheckBox";
            this.DrawBreakLineCheckBox.UseVisualStyleBackColor = true;
            // 
            // RotatePlanCheckBox
            // 
            resources.ApplyResources(this.RotatePlanCheckBox, "RotatePlanCheckBox");
            this.RotatePlanCheckBox.Checked = true;
            this.RotatePlanCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RotatePlanCheckBox.Name = "RotatePlanCheckBox";
            this.RotatePlanCheckBox.UseVisualStyleBackColor = true;
            // 
            // SavePlanFileDialog
            // 
            this.SavePlanFileDialog.DefaultExt = "dwg";
            resources.ApplyResources(this.SavePlanFileDialog, "SavePlanFileDialog");
            // 
            // CreateSinglePlanUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SaveFileNameBox);
            this.Controls.Add(this.RotatePlanCheckBox);
            this.Controls.Add(this.DrawBreakLineCheckBox);
            this.Controls.Add(this.CreatingProgressBar);
            this.Controls.Add(this.CreateButton);
            this.Controls.Add(this.Help);
            this.Controls.Add(this.SaveTo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.WipeoutCheckBox);
            this.Controls.Add(this.TrimCheckBox);
            this.Controls.Add(this.PickEndStationButton);
            this.Controls.Add(this.PickStartStationButton);
            this.Controls.Add(this.EndStationTextBox);
            this.Controls.Add(this.StartStationTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateSinglePlanUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
