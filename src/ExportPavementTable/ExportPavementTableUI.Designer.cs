using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.AECC.Interop.UiRoadway;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.Land;

namespace BelriRio.ExportPavementTable
{
	partial class ExportPavementTableUI
	{
		private System.Collections.Generic.Dictionary<ObjectId, CustomClass> m_AssemblyProperties;
		private System.Collections.Generic.List<ObjectId> m_AssemblyIdArray = new List<ObjectId>();
		
		private AeccSampleLineGroups m_SLGs;
		private string m_strSaveFileName;
		
		private CivilDocument m_CorridorDoc;
		private CorridorCollection m_CorridorCollection;
		private BaselineCollection m_BaselineCollection;

		private double m_dStartStation;
		private double m_dEndStation;

		public static string m_strErrorNotImp = Properties.Resources.ErrorNotImpPavementReport;

		public static string m_strNameTable = Properties.Resources.NamePavementTable;
		public static string m_strNameCorridor = Properties.Resources.NameCorridor;
		public static string m_strNameAlignment = Properties.Resources.NameAlignment;

		public static string m_strNameStation = Properties.Resources.NameStation;
		public static string m_strNameEGElevation = Properties.Resources.NameEGElevation;
		public static string m_strNameFGElevation = Properties.Resources.NameFGElevation;
		public static string m_strNameFillCutHeight = Properties.Resources.NameFillCutHeight;
		public static string m_strNameTopPavementWidth = Properties.Resources.NameTopPavementWidth;
		public static string m_strNameRelativeElevation = Properties.Resources.NameRelativeElevation;
		public static string m_strNameCut = Properties.Resources.NameCut;
		public static string m_strNameFill = Properties.Resources.NameFill;
		public static string m_strNameLeft = Properties.Resources.NameLeft;
		public static string m_strNameMiddle = Properties.Resources.NameMiddle;
		public static string m_strNameRight = Properties.Resources.NameRight;

		public static string m_strErrorNotResolved = Properties.Resources.ErrorStationNotResolved;


		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportPavementTableUI));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.selectCorridorComboBox = new System.Windows.Forms.ComboBox();
			this.selectBaselineComboBox = new System.Windows.Forms.ComboBox();
			this.pickCorridorButton = new System.Windows.Forms.Button();
			this.selectSLGComboBox = new System.Windows.Forms.ComboBox();
			this.startStationEditbox = new System.Windows.Forms.TextBox();
			this.endStationEditbox = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.PavementPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.selectAssemblyCombobox = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.SaveTo = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.SaveFileNameBox = new System.Windows.Forms.TextBox();
			this.Help = new System.Windows.Forms.Button();
			this.DoneButton = new System.Windows.Forms.Button();
			this.CreateButton = new System.Windows.Forms.Button();
			this.CreatingReportGroupBox = new System.Windows.Forms.GroupBox();
			this.CreatingReportProgressBar = new System.Windows.Forms.ProgressBar();
			this.SaveReportToDialog = new System.Windows.Forms.SaveFileDialog();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.CreatingReportGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.richTextBox1);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// richTextBox1
			// 
			this.richTextBox1.AccessibleDescription = null;
			this.richTextBox1.AccessibleName = null;
			resources.ApplyResources(this.richTextBox1, "richTextBox1");
			this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox1.BackgroundImage = null;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Name = "richTextBox1";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// selectCorridorComboBox
			// 
			this.selectCorridorComboBox.AccessibleDescription = null;
			this.selectCorridorComboBox.AccessibleName = null;
			resources.ApplyResources(this.selectCorridorComboBox, "selectCorridorComboBox");
			this.selectCorridorComboBox.BackgroundImage = null;
			this.selectCorridorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selectCorridorComboBox.Font = null;
			this.selectCorridorComboBox.FormattingEnabled = true;
			this.selectCorridorComboBox.Name = "selectCorridorComboBox";
			this.selectCorridorComboBox.SelectedIndexChanged += new System.EventHandler(this.selectCorridorComboBox_SelectedIndexChanged);
			// 
			// selectBaselineComboBox
			// 
			this.selectBaselineComboBox.AccessibleDescription = null;
			this.selectBaselineComboBox.AccessibleName = null;
			resources.ApplyResources(this.selectBaselineComboBox, "selectBaselineComboBox");
			this.selectBaselineComboBox.BackgroundImage = null;
			this.selectBaselineComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selectBaselineComboBox.Font = null;
			this.selectBaselineComboBox.FormattingEnabled = true;
			this.selectBaselineComboBox.Name = "selectBaselineComboBox";
			this.selectBaselineComboBox.SelectedIndexChanged += new System.EventHandler(this.selectBaselineComboBox_SelectedIndexChanged);
			// 
			// pickCorridorButton
			// 
			this.pickCorridorButton.AccessibleDescription = null;
			this.pickCorridorButton.AccessibleName = null;
			resources.ApplyResources(this.pickCorridorButton, "pickCorridorButton");
			this.pickCorridorButton.BackgroundImage = null;
			this.pickCorridorButton.Font = null;
			this.pickCorridorButton.Image = global::BelriRio.Properties.Resources.AeccBasePickPopup;
			this.pickCorridorButton.Name = "pickCorridorButton";
			this.pickCorridorButton.UseVisualStyleBackColor = true;
			this.pickCorridorButton.Click += new System.EventHandler(this.pickCorridorButton_Click);
			// 
			// selectSLGComboBox
			// 
			this.selectSLGComboBox.AccessibleDescription = null;
			this.selectSLGComboBox.AccessibleName = null;
			resources.ApplyResources(this.selectSLGComboBox, "selectSLGComboBox");
			this.selectSLGComboBox.BackgroundImage = null;
			this.selectSLGComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selectSLGComboBox.Font = null;
			this.selectSLGComboBox.FormattingEnabled = true;
			this.selectSLGComboBox.Name = "selectSLGComboBox";
			// 
			// startStationEditbox
			// 
			this.startStationEditbox.AccessibleDescription = null;
			this.startStationEditbox.AccessibleName = null;
			resources.ApplyResources(this.startStationEditbox, "startStationEditbox");
			this.startStationEditbox.BackgroundImage = null;
			this.startStationEditbox.Font = null;
			this.startStationEditbox.Name = "startStationEditbox";
			this.startStationEditbox.Validating += new System.ComponentModel.CancelEventHandler(this.startStationEditbox_Validating);
			// 
			// endStationEditbox
			// 
			this.endStationEditbox.AccessibleDescription = null;
			this.endStationEditbox.AccessibleName = null;
			resources.ApplyResources(this.endStationEditbox, "endStationEditbox");
			this.endStationEditbox.BackgroundImage = null;
			this.endStationEditbox.Font = null;
			this.endStationEditbox.Name = "endStationEditbox";
			this.endStationEditbox.Validating += new System.ComponentModel.CancelEventHandler(this.endStationEditbox_Validating);
			// 
			// groupBox2
			// 
			this.groupBox2.AccessibleDescription = null;
			this.groupBox2.AccessibleName = null;
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.BackgroundImage = null;
			this.groupBox2.Controls.Add(this.PavementPropertyGrid);
			this.groupBox2.Controls.Add(this.selectAssemblyCombobox);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox2.Font = null;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// PavementPropertyGrid
			// 
			this.PavementPropertyGrid.AccessibleDescription = null;
			this.PavementPropertyGrid.AccessibleName = null;
			resources.ApplyResources(this.PavementPropertyGrid, "PavementPropertyGrid");
			this.PavementPropertyGrid.BackgroundImage = null;
			this.PavementPropertyGrid.Font = null;
			this.PavementPropertyGrid.Name = "PavementPropertyGrid";
			this.PavementPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.PavementPropertyGrid.ToolbarVisible = false;
			this.PavementPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyValueChanged);
			// 
			// selectAssemblyCombobox
			// 
			this.selectAssemblyCombobox.AccessibleDescription = null;
			this.selectAssemblyCombobox.AccessibleName = null;
			resources.ApplyResources(this.selectAssemblyCombobox, "selectAssemblyCombobox");
			this.selectAssemblyCombobox.BackgroundImage = null;
			this.selectAssemblyCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.selectAssemblyCombobox.Font = null;
			this.selectAssemblyCombobox.FormattingEnabled = true;
			this.selectAssemblyCombobox.Name = "selectAssemblyCombobox";
			this.selectAssemblyCombobox.SelectedIndexChanged += new System.EventHandler(this.selectAssemblyCombobox_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AccessibleDescription = null;
			this.label6.AccessibleName = null;
			resources.ApplyResources(this.label6, "label6");
			this.label6.Font = null;
			this.label6.Name = "label6";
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
			// label7
			// 
			this.label7.AccessibleDescription = null;
			this.label7.AccessibleName = null;
			resources.ApplyResources(this.label7, "label7");
			this.label7.Font = null;
			this.label7.Name = "label7";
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
			this.DoneButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
			// ExportPavementTableUI
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.DoneButton;
			this.Controls.Add(this.CreatingReportGroupBox);
			this.Controls.Add(this.Help);
			this.Controls.Add(this.DoneButton);
			this.Controls.Add(this.CreateButton);
			this.Controls.Add(this.SaveTo);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.SaveFileNameBox);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.endStationEditbox);
			this.Controls.Add(this.startStationEditbox);
			this.Controls.Add(this.selectSLGComboBox);
			this.Controls.Add(this.pickCorridorButton);
			this.Controls.Add(this.selectBaselineComboBox);
			this.Controls.Add(this.selectCorridorComboBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportPavementTableUI";
			this.ShowInTaskbar = false;
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ExportPavementTableUI_KeyPress);
			this.Load += new System.EventHandler(this.ExportPavementTableUI_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.CreatingReportGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		#endregion

        private GroupBox groupBox1;
        private RichTextBox richTextBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private ComboBox selectCorridorComboBox;
        private ComboBox selectBaselineComboBox;
        private Button pickCorridorButton;
        private ComboBox selectSLGComboBox;
        private TextBox startStationEditbox;
        private TextBox endStationEditbox;
        private GroupBox groupBox2;
        private ComboBox selectAssemblyCombobox;
        private Label label6;
		private PropertyGrid PavementPropertyGrid;
        private Button SaveTo;
        private Label label7;
        private TextBox SaveFileNameBox;
        private Button Help;
        private Button DoneButton;
        private Button CreateButton;
        private GroupBox CreatingReportGroupBox;
        private ProgressBar CreatingReportProgressBar;
        private SaveFileDialog SaveReportToDialog;

		private System.ComponentModel.IContainer components;		// Required designer variable.
	}

}
