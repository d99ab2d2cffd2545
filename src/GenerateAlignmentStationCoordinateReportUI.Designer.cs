using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using BelriRio.Lib;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Diagnostics;
using System.Resources;

namespace BelriRio
{
	public class GenerateAlignmentStationCoordinateReportUI : Form
	{
		private string strSaveFileName;

		private IAeccSampleLine current_sampleline;

		private AeccAlignment alignment;

		private AeccAlignment current_alignment;

		private AeccSampleLineGroup current_samplelinegroup;

		private ArrayList alignment_array = new ArrayList();

		private double StartStation;

		private double EndStation;

		private double current_station;

		private double easting;

		private double northing;

		private uint column_group_number;

		private IContainer components;

		public GenerateAlignmentStationCoordinateReportUI()
		{
			InitializeComponent();
		}

		public static void ExportCoorninates()
		{
			var generateAlignmentStationCoordinateReportUI = new GenerateAlignmentStationCoordinateReportUI();
			generateAlignmentStationCoordinateReportUI.ReadFromCurrentFile();
			generateAlignmentStationCoordinateReportUI.ShowDialog();
		}

		private void ReadFromCurrentFile()
		{
			if (C13NApplication.AcadXApplication != null)
			{
				SetDefaultPath();
				ReadAlignmentSite();
				ReadAlignmentSiteless();
				Utilities.SetDefaultAlignment(alignment_array, ref current_alignment, ref AlignmentComboBox);
				if (AlignmentComboBox.Items.Count == 0)
				{
					StartStationTextBox.Enabled = false;
					EndStationTextBox.Enabled = false;
				}
			}
		}

		private void SetDefaultPath()
		{
			var tempFolder = Interaction.Environ("temp");
			var reportPath = tempFolder + "\\civilreport.html";
			SaveFileNameBox.Text = reportPath;
			strSaveFileName = reportPath;
			SaveReportToDialog.InitialDirectory = tempFolder;
		}

		private void ReadAlignmentSiteless()
		{
			if (C13NApplication.AeccXDocument.AlignmentsSiteless.Count > 0)
			{
				AlignmentComboBox.BeginUpdate();
				foreach (AeccAlignment alignment in C13NApplication.AeccXDocument.AlignmentsSiteless)
				{
					AlignmentComboBox.Items.Add(alignment.DisplayName);
					alignment_array.Add(alignment);
				}

				AlignmentComboBox.EndUpdate();
			}

			if (AlignmentComboBox.Items.Count > 0)
			{
				PickAlignment.Enabled = true;
			}
		}

		private void ReadAlignmentSite()
		{
			if (C13NApplication.AeccXDocument.Sites.Count > 0)
			{
				AlignmentComboBox.BeginUpdate();
				foreach (AeccSite site in C13NApplication.AeccXDocument.Sites)
				{
					for (var i = 0; i < site.Alignments.Count; i++)
					{
						alignment = site.Alignments.Item(i);
						alignment_array.Add(alignment);
						AlignmentComboBox.Items.Add(alignment.DisplayName);
					}

					AlignmentComboBox.EndUpdate();
				}
			}
		}

		private void SaveTo_Click(object sender, EventArgs e)
		{
			if (SaveReportToDialog.ShowDialog() == DialogResult.OK)
			{
				strSaveFileName = SaveReportToDialog.FileName;
				SaveFileNameBox.Text = SaveReportToDialog.FileName;
			}

			if (strSaveFileName != null && SampleLineGroupComboBox.Items.Count > 0)
			{
				CreateButton.Enabled = true;
			}
		}

		private bool GetRowNumber()
		{
			try
			{
				var rowCount = (int)double.Parse(RowNumberTextBox.Text);
				if (rowCount <= 0)
				{
					throw new SystemException();
				}

				row_number = (uint)rowCount;
				return true;
			}
			catch (SystemException)
			{
				C13NApplication.MessageBox(Properties.Resources.ErrorInvalidValue);
				RowNumberTextBox.Text = "25";
				return false;
			}
		}

		private void CreateButton_Click(object sender, EventArgs e)
		{
			if (!Utilities.VerifyStartAndEndStaions(ref StartStation, ref EndStation, current_alignment, ref StartStationTextBox, ref EndStationTextBox))
			{
				return;
			}

			if (!GetRowNumber())
			{
				return;
			}

			CreatingReportGroupBox.Visible = true;
			CreatingReportProgressBar.Visible = true;
			try
			{
				GenerateHTMLFile();
				Process.Start("IExplore.exe", strSaveFileName);
			}
			catch (DirectoryNotFoundException)
			{
				C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);
				SetDefaultPath();
			}
			catch (ArgumentException)
			{
				C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);
				SetDefaultPath();
			}
			catch (IOException)
			{
				C13NApplication.MessageBox("An IO exception has been thrown!\n");
				SetDefaultPath();
			}

			CreatingReportProgressBar.Visible = false;
			CreatingReportGroupBox.Visible = false;
			CreatingReportProgressBar.Value = 0;
		}

		private void GenerateHTMLFile()
		{
			var sampleLineCount = 0;
			var firstIndex = 0;
			var lastIndex = 0;
			var paddingCount = 0;
			for (var i = 0; i < current_samplelinegroup.SampleLines.Count; i++)
			{
				var aeccSampleLine = current_samplelinegroup.SampleLines.Item(i);
				if (aeccSampleLine.Station >= StartStation && aeccSampleLine.Station <= EndStation)
				{
					if (sampleLineCount == 0)
					{
						firstIndex = i;
					}

					sampleLineCount++;
				}
			}

			CreatingReportProgressBar.Value = 0;
			if (sampleLineCount != 0)
			{
				CreatingReportProgressBar.Step = (CreatingReportProgressBar.Maximum - CreatingReportProgressBar.Minimum) / sampleLineCount + 1;
			}

			lastIndex = firstIndex + sampleLineCount - 1;
			if (sampleLineCount % row_number == 0)
			{
				column_group_number = (uint)(sampleLineCount / (long)row_number);
				paddingCount = 0;
			}
			else
			{
				column_group_number = (uint)(sampleLineCount / (long)row_number + 1);
				paddingCount = (int)((long)(column_group_number * row_number) - sampleLineCount);
			}

			if (File.Exists(strSaveFileName))
			{
				File.Delete(strSaveFileName);
			}

			var streamReader = new StreamWriter(strSaveFileName, true);
			var metaTag = "<meta http-equiv=\"Content-Type\" content=\"text/html\" charset=\"utf-8\" />";
			streamReader.Write("<HTML>" + metaTag + "<Body><H1 align=center><U>" + Properties.Resources.NameStationCoordinatesTable + "</U></H1><br><table border=1 width=100% id=table1>");
			streamReader.WriteLine("<b><tr>");
			for (var j = 0; j < column_group_number; j++)
			{
				streamReader.WriteLine(string.Concat("<td rowspan=2 align=center>", Properties.Resources.NameStation, "</td><td colspan=2 align=center>", Properties.Resources.NameCoordinate, "</td>"));
			}

			streamReader.WriteLine("</tr></b>");
			streamReader.WriteLine("<b><tr>");
			for (var k = 0; k < column_group_number; k++)
			{
				streamReader.WriteLine(string.Concat("<td align=center>", Properties.Resources.NameNorth, "</td> <td align =center>", Properties.Resources.NameEast, "</td>"));
			}

			streamReader.WriteLine("</tr></b>");
			streamReader.WriteLine("<b><tr>");
			var settings = C13NApplication.AeccXDocument.Settings;
			var precision = settings.SampleLineSettings.AmbientSettings.CoordinateSettings.Precision;
			for (var l = firstIndex; l < row_number + (long)firstIndex; l++)
			{
				for (var m = 0; m < column_group_number; m++)
				{
					var index = (int)(l + m * (long)row_number);
					if (index <= lastIndex)
					{
						current_sampleline = current_samplelinegroup.SampleLines.Item(index);
						current_station = current_sampleline.Station;
						var stationString = current_alignment.GetStationStringWithEquations(current_station);
						current_alignment.PointLocation(current_station, 0.0, out easting, out northing);
						streamReader.WriteLine("<td>K" + stationString + "</td>");
						var eastingValue = new decimal(easting);
						var northingValue = new decimal(northing);
						var roundedValue = decimal.Round(northingValue, precision.Value);
						streamReader.WriteLine("<td>" + roundedValue + "'</td>");
						roundedValue = decimal.Round(eastingValue, precision.Value);
						streamReader.WriteLine("<td>" + roundedValue + "'</td>");
						if (m == column_group_number - 1)
						{
							streamReader.WriteLine("</tr></b><b><tr>");
						}

						CreatingReportProgressBar.PerformStep();
					}
					else
					{
						streamReader.WriteLine("<td>  </td><td>  </td><td>  </td></tr></b><b><tr>");
					}
				}
			}

			streamReader.WriteLine("</tr></b>");
			streamReader.Write("</table><br></Body></HTML>");
			streamReader.Close();
		}

		private void Help_Click(object sender, EventArgs e)
		{
			Utilities.OpenPDFPage1();
		}

		private void DoneButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void AlignmentComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			var alignmentName = AlignmentComboBox.Text;
			SampleLineGroupComboBox.Items.Clear();
			GetSelectedAlignment(alignmentName);
			if (current_alignment.SampleLineGroups.Count <= 0)
			{
				CreateButton.Enabled = false;
			}
		}

		private void GetSelectedAlignment(string alignmentName)
		{
			int index;
			for (index = 0; index < alignment_array.Count; index++)
			{
				if (((AeccAlignment)alignment_array[index]).DisplayName.ToString() == alignmentName)
				{
					break;
				}
			}

			current_alignment = (AeccAlignment)alignment_array[index];
			StartStationTextBox.Text = current_alignment.GetStationStringWithEquations(current_alignment.StartingStation);
			StartStation = current_alignment.StartingStation;
			EndStationTextBox.Text = current_alignment.GetStationStringWithEquations(current_alignment.EndingStation);
			EndStation = current_alignment.EndingStation;
			if (((AeccAlignment)alignment_array[index]).SampleLineGroups.Count > 0)
			{
				SampleLineGroupComboBox.Items.Clear();
				SampleLineGroupComboBox.BeginUpdate();
				for (var i = 0; i < ((AeccAlignment)alignment_array[index]).SampleLineGroups.Count; i++)
				{
					var aeccSampleLineGroup = ((AeccAlignment)alignment_array[index]).SampleLineGroups.Item(i);
					SampleLineGroupComboBox.Items.Add(aeccSampleLineGroup.DisplayName.ToString());
				}

				SampleLineGroupComboBox.EndUpdate();
			}

			if (SampleLineGroupComboBox.Items.Count > 0)
			{
				SampleLineGroupComboBox.Text = ((AeccAlignment)alignment_array[index]).SampleLineGroups.Item(0).DisplayName.ToString();
			}
		}

		private void SampleLineGroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			for (var i = 0; i < current_alignment.SampleLineGroups.Count; i++)
			{
				if (current_alignment.SampleLineGroups.Item(i).DisplayName.ToString() == SampleLineGroupComboBox.Text)
				{
					current_samplelinegroup = current_alignment.SampleLineGroups.Item(i);
					break;
				}
			}

			if (SampleLineGroupComboBox.Items.Count > 0)
			{
				CreateButton.Enabled = true;
			}
		}

		private void PickAlignment_Click(object sender, EventArgs e)
		{
			if (PromptEntity.GetAlignment(out var id) == PromptStatus.OK)
			{
				try
				{
					using (var c13NAlignmentReader = new C13NAlignmentReader(id))
					{
						AlignmentComboBox.Text = c13NAlignmentReader.DbObject.DisplayName;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		private void StartStationTextBox_Validating(object sender, CancelEventArgs e)
		{
			if (!((TextBox)sender).Modified)
			{
				return;
			}

			try
			{
				var station = Utilities.StationString2Double(((TextBox)sender).Text);
				StartStation = StationEquationHelper.GetRawStationFromDerived(current_alignment, station);
			}
			catch (Exception exception)
			{
				C13NApplication.MessageBox(exception.Message);
			}

			((TextBox)sender).Text = current_alignment.GetStationStringWithEquations(StartStation);
		}

		private void EndStationTextBox_Validating(object sender, CancelEventArgs e)
		{
			if (!((TextBox)sender).Modified)
			{
				return;
			}

			try
			{
				var station = Utilities.StationString2Double(((TextBox)sender).Text);
				EndStation = StationEquationHelper.GetRawStationFromDerived(current_alignment, station);
			}
			catch (Exception exception)
			{
				C13NApplication.MessageBox(exception.Message);
			}

			((TextBox)sender).Text = current_alignment.GetStationStringWithEquations(EndStation);
		}

		private void GenerateAlignmentStationCoordinateReportUI_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\u001b')
			{
				Close();
			}
		}

		private void SaveFileNameBox_Validating(object sender, CancelEventArgs e)
		{
			strSaveFileName = SaveFileNameBox.Text;
			var invalidPath = false;
			try
			{
				if (File.Exists(strSaveFileName))
				{
					File.Open(strSaveFileName, FileMode.Open, FileAccess.Write).Close();
				}

				var streamWriter = new StreamWriter(strSaveFileName, true);
				streamWriter.Close();
			}
			catch (DirectoryNotFoundException)
			{
				C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);
				SetDefaultPath();
				invalidPath = true;
			}
			catch (ArgumentException)
			{
				C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);
				SetDefaultPath();
				invalidPath = true;
			}
			catch (IOException)
			{
				C13NApplication.MessageBox("An IO exception has been thrown!\n");
				SetDefaultPath();
				invalidPath = true;
			}

			if (!invalidPath)
			{
				strSaveFileName = Utilities.CheckForHTMLFileName(strSaveFileName);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GenerateAlignmentStationCoordinateReportUI));
			this.label1 = new System.Windows.Forms.Label();
			this.Help = new System.Windows.Forms.Button();
			this.StartStationTextBox = new System.Windows.Forms.TextBox();
			this.SampleLineGroupComboBox = new System.Windows.Forms.ComboBox();
			this.AlignmentComboBox = new System.Windows.Forms.ComboBox();
			this.CreatingReportProgressBar = new System.Windows.Forms.ProgressBar();
			this.SaveReportToDialog = new System.Windows.Forms.SaveFileDialog();
			this.DoneButton = new System.Windows.Forms.Button();
			this.CreateButton = new System.Windows.Forms.Button();
			this.CreatingReportGroupBox = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.EndStationTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ReportSettings = new System.Windows.Forms.GroupBox();
			this.SaveTo = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.PickAlignment = new System.Windows.Forms.Button();
			this.SaveFileNameBox = new System.Windows.Forms.TextBox();
			this.AlignmentStationReport = new System.Windows.Forms.GroupBox();
			this.RowNumberTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.CreatingReportGroupBox.SuspendLayout();
			this.ReportSettings.SuspendLayout();
			this.AlignmentStationReport.SuspendLayout();
			this.SuspendLayout();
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
			this.SaveReportToDialog.DefaultExt = "html";
			this.SaveReportToDialog.FileName = "CivilReport.html";
			resources.ApplyResources(this.SaveReportToDialog, "SaveReportToDialog");
			this.SaveReportToDialog.FilterIndex = 2;
			this.SaveReportToDialog.InitialDirectory = "C:\\Documents and Settings";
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
			// ReportSettings
			// 
			this.ReportSettings.AccessibleDescription = null;
			this.ReportSettings.AccessibleName = null;
			resources.ApplyResources(this.ReportSettings, "ReportSettings");
			this.ReportSettings.BackgroundImage = null;
			this.ReportSettings.Controls.Add(this.RowNumberTextBox);
			this.ReportSettings.Controls.Add(this.label7);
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
			this.SaveTo.Image = global::BelriRio.Properties.Resources.FileSelection;
			this.SaveTo.Name = "SaveTo";
			this.SaveTo.UseVisualStyleBackColor = true;
			this.SaveTo.Click += new System.EventHandler(this.SaveTo_Click);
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
			this.PickAlignment.BackgroundImage = null;
			this.PickAlignment.Font = null;
			this.PickAlignment.Image = global::BelriRio.Properties.Resources.AeccBasePickPopup;
			this.PickAlignment.Name = "PickAlignment";
			this.PickAlignment.UseVisualStyleBackColor = true;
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
			// RowNumberTextBox
			// 
			this.RowNumberTextBox.AccessibleDescription = null;
			this.RowNumberTextBox.AccessibleName = null;
			resources.ApplyResources(this.RowNumberTextBox, "RowNumberTextBox");
			this.RowNumberTextBox.BackgroundImage = null;
			this.RowNumberTextBox.Font = null;
			this.RowNumberTextBox.Name = "RowNumberTextBox";
			// 
			// label7
			// 
			this.label7.AccessibleDescription = null;
			this.label7.AccessibleName = null;
			resources.ApplyResources(this.label7, "label7");
			this.label7.Font = null;
			this.label7.Name = "label7";
			// 
			// GenerateAlignmentStationCoordinateReportUI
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
			this.Name = "GenerateAlignmentStationCoordinateReportUI";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GenerateAlignmentStationCoordinateReportUI_KeyPress);
			this.CreatingReportGroupBox.ResumeLayout(false);
			this.ReportSettings.ResumeLayout(false);
			this.ReportSettings.PerformLayout();
			this.AlignmentStationReport.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button Help;
		private System.Windows.Forms.TextBox StartStationTextBox;
		private System.Windows.Forms.ComboBox SampleLineGroupComboBox;
		private System.Windows.Forms.ComboBox AlignmentComboBox;
		private System.Windows.Forms.ProgressBar CreatingReportProgressBar;
		private System.Windows.Forms.SaveFileDialog SaveReportToDialog;
		private System.Windows.Forms.Button DoneButton;
		private System.Windows.Forms.Button CreateButton;
		private System.Windows.Forms.GroupBox CreatingReportGroupBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox EndStationTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox ReportSettings;
		private System.Windows.Forms.Button SaveTo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button PickAlignment;
		private System.Windows.Forms.TextBox SaveFileNameBox;
		private System.Windows.Forms.GroupBox AlignmentStationReport;
		private uint row_number = 25;
		private System.Windows.Forms.TextBox RowNumberTextBox;
		private System.Windows.Forms.Label label7;
	}
}
