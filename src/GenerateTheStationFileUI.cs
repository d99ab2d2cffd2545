/*
 * Shows a modal dialog that lists the alignments in the current drawing and lets the user choose
 * one, one of its sample line groups and a station range. It then writes one formatted station
 * line for each sample line in that range to a text file and opens the file in Notepad.
 * ExportStations builds the form, fills it through ReadFromCurrentFile and shows it. Alignment
 * names and alignment objects are kept at matching positions in AlignmentComboBox and
 * alignment_array, site alignments first and siteless ones after. Selection and validation
 * handlers update the shared fields (current_alignment, current_samplelinegroup, StartStation,
 * EndStation, strSaveFileName), and CreateButton_Click reads all of them when it writes the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using System.Diagnostics;
using BelriRio.Lib;

namespace BelriRio
{
    /// <summary>
    /// Summary description for GenerateTheStationFileUI.
    /// </summary>
    public class GenerateTheStationFileUI : System.Windows.Forms.Form
    {
        #region Generate the Station File UI Data Members

        /// <summary>
        /// Output path, set by SetDefaultPath, by the Save To dialog and by validation of
        /// SaveFileNameBox; CreateButton_Click writes to whatever it holds at that moment.
        /// </summary>
        string strSaveFileName;

        /// <summary>
        /// Loop variable reused by both passes in CreateButton_Click.
        /// </summary>
        Autodesk.AECC.Interop.Land.IAeccSampleLine current_sampleline = null;

        /// <summary>
        /// Holds alignment objects at the same index as their display names in AlignmentComboBox;
        /// GetSelectedAlignment finds the selected object by matching the name.
        /// </summary>
        ArrayList alignment_array = new ArrayList();
        /// <summary>
        /// Scratch field assigned only while ReadAlignmentSite walks the sites.
        /// </summary>
        Autodesk.AECC.Interop.Land.AeccAlignment alignment = null;
        Autodesk.AECC.Interop.Land.AeccAlignment current_alignment = null;
        Autodesk.AECC.Interop.Land.AeccSampleLineGroup current_samplelinegroup = null;

        /// <summary>
        /// Raw station values, not equation-adjusted strings: GetSelectedAlignment seeds them from
        /// the alignment's start and end, and the validating handlers convert typed text back to
        /// raw. CreateButton_Click compares each sample line's Station against them.
        /// </summary>
        double StartStation = 0.0;
        double EndStation = 0.0;
        
        // Progress bar data members
        int progressbar_step_count = 0;
        #endregion

        #region Windows Form Data Members


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox ReportSettings;
        private System.Windows.Forms.Button SaveTo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox EndStationTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button PickAlignment;
        private System.Windows.Forms.TextBox SaveFileNameBox;
        private System.Windows.Forms.TextBox StartStationTextBox;
        private System.Windows.Forms.ComboBox SampleLineGroupComboBox;
        private System.Windows.Forms.ComboBox AlignmentComboBox;
        private System.Windows.Forms.GroupBox AlignmentStationReport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button DoneButton;
        private System.Windows.Forms.Button CreateButton;
        private System.Windows.Forms.GroupBox CreatingReportGroupBox;
        private System.Windows.Forms.ProgressBar CreatingReportProgressBar;
        private System.Windows.Forms.SaveFileDialog SaveReportToDialog;

        #endregion
        
        // BelriRio - Station File
        public GenerateTheStationFileUI()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();


        }

        // BelriRio - Station File
        // Shows the station file dialog
        public static void ExportStations()
        {

            // ReadFromCurrentFile must run before ShowDialog so the lists and default path are in
            // place when the form appears.
            GenerateTheStationFileUI myGenerateTheStationFileUI = new GenerateTheStationFileUI();
            myGenerateTheStationFileUI.ReadFromCurrentFile();
            myGenerateTheStationFileUI.ShowDialog();


        }


        // BelriRio - Station File
        // Read the current civil work file and initial the alignment combox
        private void ReadFromCurrentFile()
        {
            // With no application object the form still opens, but with empty lists and no default
            // path.
            if (C13NApplication.AcadXApplication != null)
            {

                // Sites are read before siteless alignments, which fixes the order of entries in
                // both the combo box and alignment_array.
                SetDefaultPath();

                // Read the alignment sites
                ReadAlignmentSite();

                // Read the alignment siteless
                ReadAlignmentSiteless();

                // Both lists are passed here only after both reads are done, so every alignment is
                // already present.
                Utilities.SetDefaultAlignment(alignment_array, ref current_alignment, ref AlignmentComboBox);

                // With no alignments there is nothing to take stations from, so the range boxes
                // are disabled.
                if (AlignmentComboBox.Items.Count == 0)
                {
                    StartStationTextBox.Enabled = false;
                    EndStationTextBox.Enabled = false;
                }
            }
        }

        // Read the default file path for saving the station file
        private void SetDefaultPath()
        {

            // Builds a Temp folder next to the local application data folder, e.g. "...\Local
            // Settings\Application Data" becomes "...\Local Settings\Temp", while any other folder
            // gets "Temp" appended as a subfolder.
            string strDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string str = "Application Data";
            if (strDirectory.EndsWith(str))
            {
                // Removing only the suffix leaves the trailing separator, so "Temp" is appended
                // directly without another backslash.
                strDirectory = strDirectory.Remove(strDirectory.Length - str.Length);
                str = strDirectory + "Temp";
            }
            else
                str = System.IO.Path.Combine(strDirectory, "Temp");
            // The default file is always CivilReport.txt in that Temp folder.
            strDirectory = str + "\\CivilReport.txt";


            SaveFileNameBox.Text = strDirectory;
            strSaveFileName = strDirectory;
            // The dialog opens in the folder, not the file, and the filter offers text files
            // first.
            SaveReportToDialog.InitialDirectory = str;
            SaveReportToDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
        }


        // BelriRio - Station File
        // Read the siteless alignments
        private void ReadAlignmentSiteless()
        {
            // Read the siteless alignments
            if (C13NApplication.AeccXDocument.AlignmentsSiteless.Count > 0)
            {
                // BeginUpdate/EndUpdate stop the combo box from redrawing once per added item.
                AlignmentComboBox.BeginUpdate();
                foreach (Autodesk.AECC.Interop.Land.AeccAlignment iAlignment in C13NApplication.AeccXDocument.AlignmentsSiteless)
                {
                    // Name and object are added together so their indexes stay aligned with
                    // alignment_array.
                    AlignmentComboBox.Items.Add(iAlignment.DisplayName.ToString());
                    alignment_array.Add(iAlignment);
                }

                AlignmentComboBox.EndUpdate();
            }

            // Runs after ReadAlignmentSite, so the count includes site alignments; the pick button
            // is enabled once any alignment is listed.
            if (AlignmentComboBox.Items.Count > 0)
                PickAlignment.Enabled = true;
        }

        // BelriRio - Station File
        // Read the alignment sites
        private void ReadAlignmentSite()
        {
            // Read the alignment sites

            if (C13NApplication.AeccXDocument.Sites.Count > 0)
            {

                AlignmentComboBox.BeginUpdate();

                foreach (Autodesk.AECC.Interop.Land.AeccSite i in C13NApplication.AeccXDocument.Sites)
                {
                    // A site's alignments are reached by index through Item(j).
                    for (int j = 0; j < i.Alignments.Count; j++)
                    {
                        alignment = i.Alignments.Item(j);
                        alignment_array.Add(alignment);
                        AlignmentComboBox.Items.Add(alignment.DisplayName.ToString());
                    }
                }

                AlignmentComboBox.EndUpdate();

            }

        }


        // BelriRio - Station File
        // Click 'Save to' button to select the file path to save the station file
        private void SaveTo_Click(object sender, System.EventArgs e)
        {
            // Get the save file name from FileSaveDialog
            if (SaveReportToDialog.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the dialog leaves the previous path unchanged.
                strSaveFileName = SaveReportToDialog.FileName;
                SaveFileNameBox.Text = SaveReportToDialog.FileName;
            }

            // Create is enabled only when a path exists and the current alignment has listed
            // sample line groups.
            if ((strSaveFileName != null) && (SampleLineGroupComboBox.Items.Count > 0))
            {
                CreateButton.Enabled = true;

            }

        }

        // BelriRio - Station File
        // Scan all the sampline line and export the staions to the CivilReport.text
        private void CreateButton_Click(object sender, System.EventArgs e)
        {
            // Stops before touching the file if the range check fails; the helper receives both
            // fields and boxes by ref.
            if (!Utilities.VerifyStartAndEndStaions(ref StartStation, ref EndStation, current_alignment, ref StartStationTextBox, ref EndStationTextBox))
            {
                return;
            }

            // The progress group is shown for the export and hidden again at the end, including
            // after any of the three caught exception types.
            CreatingReportGroupBox.Visible = true;
            CreatingReportProgressBar.Visible = true;

            try
            {
                // Delete the text file if exist.
                if (System.IO.File.Exists(strSaveFileName))
                    System.IO.File.Delete(strSaveFileName);

                // Append mode is used, but the existing file was just deleted, so each run starts
                // from an empty file.
                System.IO.StreamWriter file = new System.IO.StreamWriter(strSaveFileName, true);

                // Init the progress bar step count
                progressbar_step_count = 0;
                CreatingReportProgressBar.Value = 0;
                // Rejects an empty or reversed range. System.Exception is not one of the types
                // caught below, so it leaves this handler.
                if (StartStation >= EndStation)
                {
                    throw new System.Exception("Error, end station must be greater than start station.");
                }
                // Get how many sample lines are needed to output
                for (int i = 0; i < current_samplelinegroup.SampleLines.Count; i++)
                {
                    // Scan the sampleline one by one
                    current_sampleline = current_samplelinegroup.SampleLines.Item(i);

                    // The counting pass uses the same inclusive test as the writing pass. With
                    // Minimum 0 and Maximum 10000, 40 lines in range give a step of 10000 / 40 + 1
                    // = 251; integer division plus one keeps the step at least 1.
                    if ((current_sampleline.Station >= StartStation) && (current_sampleline.Station <= EndStation))
                        progressbar_step_count++;

                }

                // Set the progress bar step
                if (progressbar_step_count != 0)
                    CreatingReportProgressBar.Step = (
                        (CreatingReportProgressBar.Maximum - CreatingReportProgressBar.Minimum)
                        / progressbar_step_count + 1);


                // Scan all the sampleline
                for (int i = 0; i < current_samplelinegroup.SampleLines.Count; i++)
                {
                    // Scan the sampleline one by one
                    current_sampleline = current_samplelinegroup.SampleLines.Item(i);

                    // Only sample lines whose raw station lies inside [StartStation, EndStation]
                    // are written, in group order.
                    if ((current_sampleline.Station >= StartStation) && (current_sampleline.Station <= EndStation))
                    {
                        // The raw station is turned into the alignment's equation-aware string,
                        // parsed back to a number, and then formatted with the drawing's alignment
                        // station settings.
                        string staStr = current_alignment.GetStationStringWithEquations(current_sampleline.Station);
                        Double sta = Utilities.StationString2Double(staStr);
                        file.WriteLine(
                            Utilities.OutputStringAccordingToStationSettings(
                                C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings,
                                 sta
                                 )
                               );
                    }




                    // Runs for every sample line in the group, not only those written; PerformStep
                    // never moves the bar past Maximum.
                    CreatingReportProgressBar.PerformStep();
                }

                // Closing the writer flushes the text before Notepad opens the file.
                file.Close();

                // Start notepad to opent this files.
                Process.Start("Notepad.exe", strSaveFileName);

            }
            catch (System.IO.DirectoryNotFoundException)
            {
                // DirectoryNotFoundException derives from IOException, so it has to be caught
                // before the general IOException handler. Each path error shows a message and then
                // resets the path to the default, discarding the path the user chose.
                C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);

                SetDefaultPath();
            }
            catch (System.ArgumentException)
            {
                C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);

                SetDefaultPath();
            }
            catch (System.IO.IOException)
            {
                C13NApplication.MessageBox("An IO exception has been thrown!\n");

                SetDefaultPath();
            }

            // Resets the bar so the next export starts from zero.
            CreatingReportProgressBar.Visible = false;
            CreatingReportGroupBox.Visible = false;
            CreatingReportProgressBar.Value = 0;


        }

        // BelriRio - Station File
        // Click the 'Help' to open the help doc
        private void Help_Click(object sender, System.EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }


        // BelriRio - Station File
        // Click the 'Done' button to exit
        private void DoneButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }


        // BelriRio - Station File
        // Change the alignment will list all the sample line groups
        private void AlignmentComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // In a DropDownList combo box, Text is the selected item's display name.
            string str = AlignmentComboBox.Text;

            // Clearing the list does not clear current_samplelinegroup; when the new alignment has
            // no groups, disabling Create below is what blocks an export.
            SampleLineGroupComboBox.Items.Clear();

            GetSelectedAlignment(str);

            // if no sample line group has been found in this alignment, the generate button disable
            if (current_alignment.SampleLineGroups.Count <= 0)
                CreateButton.Enabled = false;
        }

        // BelriRio - Station File
        // Read the alignment and set all the UI co-reponse
        void GetSelectedAlignment(string str)
        {
            // Linear search by display name: the first match wins, so with duplicate names the
            // earliest entry is used, and site alignments come before siteless ones.
            int i = 0;
            for (i = 0; i < alignment_array.Count; i++)
            {
                if (((AeccAlignment)alignment_array[i]).DisplayName.ToString() == str)
                    break;
            }

            current_alignment = (AeccAlignment)alignment_array[i];

            // The boxes show equation-aware station strings, while the fields keep the raw values.
            StartStationTextBox.Text = current_alignment.GetStationStringWithEquations(current_alignment.StartingStation);
            StartStation = current_alignment.StartingStation;

            EndStationTextBox.Text = current_alignment.GetStationStringWithEquations(current_alignment.EndingStation);
            EndStation = current_alignment.EndingStation;

            // If more than one sample line group exist in this alignment, show them all
            if (current_alignment.SampleLineGroups.Count > 0)
            {
                SampleLineGroupComboBox.Items.Clear();

                SampleLineGroupComboBox.BeginUpdate();

                for (i = 0; i < current_alignment.SampleLineGroups.Count; i++)
                {

                    AeccSampleLineGroup samplelinegroup = current_alignment.SampleLineGroups.Item(i);
                    SampleLineGroupComboBox.Items.Add(samplelinegroup.DisplayName.ToString());
                }

                SampleLineGroupComboBox.EndUpdate();

            }

            if (SampleLineGroupComboBox.Items.Count > 0)
            {
                // Setting Text to the first group's name selects that item. Because the list was
                // just cleared, this changes SelectedIndex and raises
                // SampleLineGroupComboBox_SelectedIndexChanged, which sets
                // current_samplelinegroup.
                SampleLineGroupComboBox.Text = current_alignment.SampleLineGroups.Item(0).DisplayName.ToString();
            }


        }

        // BelriRio - Station File
        // Change the sample line group
        void SampleLineGroupComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Finds the group by display name in the current alignment; with duplicate names the
            // first match is used.
            string pStr = SampleLineGroupComboBox.Text;

            for (int i = 0; i < current_alignment.SampleLineGroups.Count; i++)
            {
                if (current_alignment.SampleLineGroups.Item(i).DisplayName.ToString() == pStr)
                {
                    current_samplelinegroup = current_alignment.SampleLineGroups.Item(i);
                    break;
                }


            }

            // Create is enabled here even if the save path has not been changed from the default.
            if (SampleLineGroupComboBox.Items.Count > 0)
            {
                CreateButton.Enabled = true;
            }

        }

        // BelriRio - Station File
        // Click the alignment picking button to enable user to select the alignment from graphic view
        void PickAlignment_Click(object sender, System.EventArgs e)
        {
            ObjectId alignmentObjectId;
            // Any prompt result other than OK, such as a cancel, leaves the selection as it is.
            Autodesk.AutoCAD.EditorInput.PromptStatus ret = BelriRio.Lib.PromptEntity.GetAlignment(out alignmentObjectId);
            if (ret != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                return;
            }

            try
            {
                using (C13NAlignmentReader onePick = new C13NAlignmentReader(alignmentObjectId))
                {
                    // Setting Text selects the matching entry and so runs
                    // AlignmentComboBox_SelectedIndexChanged, which reloads the groups and the
                    // station range. Any exception is swallowed, and the selection stays
                    // unchanged.
                    AlignmentComboBox.Text = onePick.DbObject.DisplayName;
                }
            }
            catch (System.Exception)
            {
            }

        }

        // BelriRio - Station File
        // Validate the start station
        private void StartStationTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Text that was not typed by the user is left as it is.
            if (!(sender as TextBox).Modified) return;
            try
            {
                // The typed text is read as an equation-adjusted station and converted to raw. On
                // a parse failure a message is shown and StartStation keeps its old value. Either
                // way the box is rewritten from StartStation, so invalid text reverts.
                double rawStation = Utilities.StationString2Double((sender as TextBox).Text);
                StartStation = StationEquationHelper.GetRawStationFromDerived(current_alignment, rawStation);
            }
            catch (System.Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
            }
            (sender as TextBox).Text = current_alignment.GetStationStringWithEquations(StartStation);
        }

        // BelriRio - Station File
        // Validate the end station
        private void EndStationTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (!(sender as TextBox).Modified) return;
            try
            {
                // Works the same way as the start box: on failure EndStation is kept and the box
                // reverts to it.
                double rawStation = Utilities.StationString2Double((sender as TextBox).Text);
                EndStation = StationEquationHelper.GetRawStationFromDerived(current_alignment, rawStation);
            }
            catch (System.Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
            }
            (sender as TextBox).Text = current_alignment.GetStationStringWithEquations(EndStation);
        }

        // BelriRio - Station File
        // Close this window when the ESC is pressed on its window
        private void GenerateTheStationFileUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is the Escape key; KeyPreview is set in InitializeComponent so the form
            // receives key presses before its controls.
            if (e.KeyChar == (char)27)
            {
                Close();
            }
        }

        // BelriRio - Station File
        // Save the station file into the path and filename
        private void SaveFileNameBox_Validating(object sender, CancelEventArgs e)
        {
            // Copies the typed path without any check; a bad path only surfaces as an exception
            // during export.
            strSaveFileName = SaveFileNameBox.Text;
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        // BelriRio - Station File
        // Initialize the form
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateTheStationFileUI));
            this.ReportSettings = new System.Windows.Forms.GroupBox();
            this.SaveTo = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.EndStationTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.PickAlignment = new System.Windows.Forms.Button();
            this.SaveFileNameBox = new System.Windows.Forms.TextBox();
            this.StartStationTextBox = new System.Windows.Forms.TextBox();
            this.SampleLineGroupComboBox = new System.Windows.Forms.ComboBox();
            this.AlignmentComboBox = new System.Windows.Forms.ComboBox();
            this.AlignmentStationReport = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Help = new System.Windows.Forms.Button();
            this.DoneButton = new System.Windows.Forms.Button();
            this.CreateButton = new System.Windows.Forms.Button();
            this.CreatingReportGroupBox = new System.Windows.Forms.GroupBox();
            this.CreatingReportProgressBar = new System.Windows.Forms.ProgressBar();
            this.SaveReportToDialog = new System.Windows.Forms.SaveFileDialog();
            this.ReportSettings.SuspendLayout();
            this.AlignmentStationReport.SuspendLayout();
            this.CreatingReportGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReportSettings
            // 
            this.ReportSettings.AccessibleDescription = null;
            this.ReportSettings.AccessibleName = null;
            resources.ApplyResources(this.ReportSettings, "ReportSettings");
            this.ReportSettings.BackgroundImage = null;
            this.ReportSettings.Controls.Add(this.SaveTo);
            this.ReportSettings.Controls.Add(this.label6);
            this.ReportSettings.Controls.Add(this.label5);
            this.ReportSettings.Controls.Add(this.label4);
            this.ReportSettings.Controls.Add(this.EndStationTextBox);
            this.ReportSettings.Controls.Add(this.label3);
            this.ReportSettings.Controls.Add(this.label2);
            this.ReportSettings.Controls.Add(this.PickAlignment);
            this.ReportSettings.Controls.Add(this.SaveFileNameBox);
            this.ReportSettings.Controls.Add(this.StartStationTextBox);
            this.ReportSettings.Controls.Add(this.SampleLineGroupComboBox);
            this.ReportSettings.Controls.Add(this.AlignmentComboBox);
            this.ReportSettings.Font = null;
            this.ReportSettings.Name = "ReportSettings";
            this.ReportSettings.TabStop = false;
            // 
            // SaveTo
            // 
            this.SaveTo.AccessibleDescription = null;
            this.SaveTo.AccessibleName = null;
            resources.ApplyResources(this.SaveTo, "SaveTo");
            this.SaveTo.BackgroundImage = null;
            this.SaveTo.Font = null;
            this.SaveTo.Image = Properties.Resources.FileSelection;
            this.SaveTo.Name = "SaveTo";
            this.SaveTo.UseVisualStyleBackColor = true;
            this.SaveTo.Click += new System.EventHandler(this.SaveTo_Click);
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // EndStationTextBox
            // 
            this.EndStationTextBox.AccessibleDescription = null;
            this.EndStationTextBox.AccessibleName = null;
            resources.ApplyResources(this.EndStationTextBox, "EndStationTextBox");
            this.EndStationTextBox.BackgroundImage = null;
            this.EndStationTextBox.Font = null;
            this.EndStationTextBox.Name = "EndStationTextBox";
            this.EndStationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.EndStationTextBox_Validating);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // PickAlignment
            // 
            this.PickAlignment.AccessibleDescription = null;
            this.PickAlignment.AccessibleName = null;
            resources.ApplyResources(this.PickAlignment, "PickAlignment");
            this.PickAlignment.BackColor = System.Drawing.SystemColors.Control;
            this.PickAlignment.BackgroundImage = null;
            this.PickAlignment.Font = null;
            this.PickAlignment.Image = Properties.Resources.AeccBasePickPopup;
            this.PickAlignment.Name = "PickAlignment";
            this.PickAlignment.UseVisualStyleBackColor = false;
            this.PickAlignment.Click += new System.EventHandler(this.PickAlignment_Click);
            // 
            // SaveFileNameBox
            // 
            this.SaveFileNameBox.AccessibleDescription = null;
            this.SaveFileNameBox.AccessibleName = null;
            resources.ApplyResources(this.SaveFileNameBox, "SaveFileNameBox");
            this.SaveFileNameBox.BackgroundImage = null;
            this.SaveFileNameBox.Font = null;
            this.SaveFileNameBox.Name = "SaveFileNameBox";
            this.SaveFileNameBox.Validating += new System.ComponentModel.CancelEventHandler(this.SaveFileNameBox_Validating);
            // 
            // StartStationTextBox
            // 
            this.StartStationTextBox.AccessibleDescription = null;
            this.StartStationTextBox.AccessibleName = null;
            resources.ApplyResources(this.StartStationTextBox, "StartStationTextBox");
            this.StartStationTextBox.BackgroundImage = null;
            this.StartStationTextBox.Font = null;
            this.StartStationTextBox.Name = "StartStationTextBox";
            this.StartStationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.StartStationTextBox_Validating);
            // 
            // SampleLineGroupComboBox
            // 
            this.SampleLineGroupComboBox.AccessibleDescription = null;
            this.SampleLineGroupComboBox.AccessibleName = null;
            resources.ApplyResources(this.SampleLineGroupComboBox, "SampleLineGroupComboBox");
            this.SampleLineGroupComboBox.BackgroundImage = null;
            this.SampleLineGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SampleLineGroupComboBox.Font = null;
            this.SampleLineGroupComboBox.FormattingEnabled = true;
            this.SampleLineGroupComboBox.Name = "SampleLineGroupComboBox";
            this.SampleLineGroupComboBox.SelectedIndexChanged += new System.EventHandler(this.SampleLineGroupComboBox_SelectedIndexChanged);
            // 
            // AlignmentComboBox
            // 
            this.AlignmentComboBox.AccessibleDescription = null;
            this.AlignmentComboBox.AccessibleName = null;
            resources.ApplyResources(this.AlignmentComboBox, "AlignmentComboBox");
            this.AlignmentComboBox.BackgroundImage = null;
            this.AlignmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AlignmentComboBox.Font = null;
            this.AlignmentComboBox.FormattingEnabled = true;
            this.AlignmentComboBox.Name = "AlignmentComboBox";
            this.AlignmentComboBox.SelectedIndexChanged += new System.EventHandler(this.AlignmentComboBox_SelectedIndexChanged);
            // 
            // AlignmentStationReport
            // 
            this.AlignmentStationReport.AccessibleDescription = null;
            this.AlignmentStationReport.AccessibleName = null;
            resources.ApplyResources(this.AlignmentStationReport, "AlignmentStationReport");
            this.AlignmentStationReport.BackgroundImage = null;
            this.AlignmentStationReport.Controls.Add(this.label1);
            this.AlignmentStationReport.Font = null;
            this.AlignmentStationReport.Name = "AlignmentStationReport";
            this.AlignmentStationReport.TabStop = false;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Help
            // 
            this.Help.AccessibleDescription = null;
            this.Help.AccessibleName = null;
            resources.ApplyResources(this.Help, "Help");
            this.Help.BackgroundImage = null;
            this.Help.Font = null;
            this.Help.Name = "Help";
            this.Help.UseVisualStyleBackColor = true;
            this.Help.Click += new System.EventHandler(this.Help_Click);
            // 
            // DoneButton
            // 
            this.DoneButton.AccessibleDescription = null;
            this.DoneButton.AccessibleName = null;
            resources.ApplyResources(this.DoneButton, "DoneButton");
            this.DoneButton.BackgroundImage = null;
            this.DoneButton.Font = null;
            this.DoneButton.Name = "DoneButton";
            this.DoneButton.UseVisualStyleBackColor = true;
            this.DoneButton.Click += new System.EventHandler(this.DoneButton_Click);
            // 
            // CreateButton
            // 
            this.CreateButton.AccessibleDescription = null;
            this.CreateButton.AccessibleName = null;
            resources.ApplyResources(this.CreateButton, "CreateButton");
            this.CreateButton.BackgroundImage = null;
            this.CreateButton.Font = null;
            this.CreateButton.Name = "CreateButton";
            this.CreateButton.UseVisualStyleBackColor = true;
            this.CreateButton.Click += new System.EventHandler(this.CreateButton_Click);
            // 
            // CreatingReportGroupBox
            // 
            this.CreatingReportGroupBox.AccessibleDescription = null;
            this.CreatingReportGroupBox.AccessibleName = null;
            resources.ApplyResources(this.CreatingReportGroupBox, "CreatingReportGroupBox");
            this.CreatingReportGroupBox.BackgroundImage = null;
            this.CreatingReportGroupBox.Controls.Add(this.CreatingReportProgressBar);
            this.CreatingReportGroupBox.Font = null;
            this.CreatingReportGroupBox.Name = "CreatingReportGroupBox";
            this.CreatingReportGroupBox.TabStop = false;
            // 
            // CreatingReportProgressBar
            // 
            this.CreatingReportProgressBar.AccessibleDescription = null;
            this.CreatingReportProgressBar.AccessibleName = null;
            resources.ApplyResources(this.CreatingReportProgressBar, "CreatingReportProgressBar");
            this.CreatingReportProgressBar.BackgroundImage = null;
            this.CreatingReportProgressBar.Font = null;
            this.CreatingReportProgressBar.Maximum = 10000;
            this.CreatingReportProgressBar.Name = "CreatingReportProgressBar";
            this.CreatingReportProgressBar.Step = 30;
            this.CreatingReportProgressBar.UseWaitCursor = true;
            // 
            // SaveReportToDialog
            // 
            this.SaveReportToDialog.DefaultExt = "txt";
            this.SaveReportToDialog.FileName = "CivilReport.txt";
            resources.ApplyResources(this.SaveReportToDialog, "SaveReportToDialog");
            this.SaveReportToDialog.FilterIndex = 2;
            this.SaveReportToDialog.InitialDirectory = "C:\\\\Documents and Settings";
            // 
            // GenerateTheStationFileUI
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.Help);
            this.Controls.Add(this.DoneButton);
            this.Controls.Add(this.CreateButton);
            this.Controls.Add(this.CreatingReportGroupBox);
            this.Controls.Add(this.ReportSettings);
            this.Controls.Add(this.AlignmentStationReport);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenerateTheStationFileUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GenerateTheStationFileUI_KeyPress);
            this.ReportSettings.ResumeLayout(false);
            this.ReportSettings.PerformLayout();
            this.AlignmentStationReport.ResumeLayout(false);
            this.CreatingReportGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }



}
