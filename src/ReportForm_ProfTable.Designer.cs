using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using System.Resources;
using BelriRio.Properties;

namespace BelriRio
{
	public partial class ReportForm_ProfTable : Form
	{

		private IContainer components;
		[DebuggerStepThrough()]protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        internal ProgressBar ProgressBar;
        internal Label Label2;
        internal Button btnHelp;
        internal Button btnCancel;
        internal Button ExecuteButton;
        internal GroupBox progressBarLabel;
        internal Button FileSelectionButton;
        internal GroupBox GroupBox2;
        internal ListView ListView;
        internal Label Label1;
        internal GroupBox GroupBox1;
        internal TextBox ReportFileNameEdit;
        internal CheckBox ShowUser;
        internal GroupBox GroupBox3;


		[DebuggerStepThrough()]private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm_ProfTable));
            ProgressBar = new System.Windows.Forms.ProgressBar();
            Label2 = new System.Windows.Forms.Label();
            btnHelp = new System.Windows.Forms.Button();
            btnHelp.Click += new System.EventHandler(HelpButton_Click);
            btnCancel = new System.Windows.Forms.Button();
            btnCancel.Click += new System.EventHandler(CancelButton_Click);
            ExecuteButton = new System.Windows.Forms.Button();
            ExecuteButton.Click += new System.EventHandler(ExecuteButton_Click);
            progressBarLabel = new System.Windows.Forms.GroupBox();
            FileSelectionButton = new System.Windows.Forms.Button();
            FileSelectionButton.Click += new System.EventHandler(FileSelectionButton_Click);
            GroupBox2 = new System.Windows.Forms.GroupBox();
            ListView = new System.Windows.Forms.ListView();
            Label1 = new System.Windows.Forms.Label();
            GroupBox1 = new System.Windows.Forms.GroupBox();
            ReportFileNameEdit = new System.Windows.Forms.TextBox();
            ShowUser = new System.Windows.Forms.CheckBox();
            ShowUser.CheckedChanged += new System.EventHandler(ShowUser_CheckedChanged);
            GroupBox3 = new System.Windows.Forms.GroupBox();
            progressBarLabel.SuspendLayout();
            GroupBox2.SuspendLayout();
            GroupBox1.SuspendLayout();
            GroupBox3.SuspendLayout();
            SuspendLayout();
            //
            //ProgressBar
            //
            resources.ApplyResources(ProgressBar, "ProgressBar");
            ProgressBar.Name = "ProgressBar";
            //
            //Label2
            //
            resources.ApplyResources(Label2, "Label2");
            Label2.Name = "Label2";
            //
            //btnHelp
            //
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            //
            //btnCancel
            //
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            //
            //ExecuteButton
            //
            resources.ApplyResources(ExecuteButton, "ExecuteButton");
            ExecuteButton.Name = "ExecuteButton";
            ExecuteButton.UseVisualStyleBackColor = true;
            //
            //progressBarLabel
            //
            resources.ApplyResources(progressBarLabel, "progressBarLabel");
            progressBarLabel.Controls.Add(ProgressBar);
            progressBarLabel.Name = "progressBarLabel";
            progressBarLabel.TabStop = false;
            //
            //FileSelectionButton
            //
            resources.ApplyResources(FileSelectionButton, "FileSelectionButton");
            FileSelectionButton.Image = global::BelriRio.Properties.Resources.FileSelection;
            FileSelectionButton.Name = "FileSelectionButton";
            FileSelectionButton.UseVisualStyleBackColor = true;
            //
            //GroupBox2
            //
            resources.ApplyResources(GroupBox2, "GroupBox2");
            GroupBox2.Controls.Add(ListView);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.TabStop = false;
            //
            //ListView
            //
            resources.ApplyResources(ListView, "ListView");
            ListView.CheckBoxes = true;
            ListView.FullRowSelect = true;
            ListView.GridLines = true;
            ListView.Name = "ListView";
            ListView.Sorting = System.Windows.Forms.SortOrder.None;
            ListView.UseCompatibleStateImageBehavior = false;
            ListView.View = System.Windows.Forms.View.Details;
            //
            //Label1
            //
            resources.ApplyResources(Label1, "Label1");
            Label1.Name = "Label1";
            //
            //GroupBox1
            //
            resources.ApplyResources(GroupBox1, "GroupBox1");
            GroupBox1.Controls.Add(Label1);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.TabStop = false;
            //
            //ReportFileNameEdit
            //
            resources.ApplyResources(ReportFileNameEdit, "ReportFileNameEdit");
            ReportFileNameEdit.Name = "ReportFileNameEdit";
            //
            //ShowUser
            //
            resources.ApplyResources(ShowUser, "ShowUser");
            ShowUser.Checked = true;
            ShowUser.CheckState = System.Windows.Forms.CheckState.Checked;
            ShowUser.Name = "ShowUser";
            ShowUser.UseVisualStyleBackColor = true;
            //
            //GroupBox3
            //
            resources.ApplyResources(GroupBox3, "GroupBox3");
            GroupBox3.Controls.Add(Label2);
            GroupBox3.Controls.Add(FileSelectionButton);
            GroupBox3.Controls.Add(ReportFileNameEdit);
            GroupBox3.Controls.Add(ShowUser);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.TabStop = false;
            //
            //ReportForm_ProfTable
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(btnHelp);
            Controls.Add(btnCancel);
            Controls.Add(ExecuteButton);
            Controls.Add(progressBarLabel);
            Controls.Add(GroupBox2);
            Controls.Add(GroupBox1);
            Controls.Add(GroupBox3);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReportForm_ProfTable";
            progressBarLabel.ResumeLayout(false);
            GroupBox2.ResumeLayout(false);
            GroupBox1.ResumeLayout(false);
            GroupBox3.ResumeLayout(false);
            GroupBox3.PerformLayout();
            ResumeLayout(false);

		}
	}
}
