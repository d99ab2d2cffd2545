/*
 * A dialog that lists corridor labels and passes every editing action to a LabelForCorridor
 * instance, which does the real work on the label set. The caller must assign LFCInstance before
 * the user presses New, Copy, Edit, Delete, Import, Export or OK, because those handlers call
 * straight into it. Copy, Edit and Delete pass the list's current selection. The list control is
 * exposed through labelList so that the instance can fill it and read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static BelriRio.Tools.Corridor.CorridorLabel.Common;
using BelriRio.Tools.Corridor.CorridorLabel;
namespace BelriRio.Tools.Corridor.CorridorLabel
{
    public class CorridorLabelsUI : Form
    {
        /// <summary>
        /// This UI is designed for a CorridorLabels instance
        /// </summary>
        private LabelForCorridor inst;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button BtnOk;
        private Button BtnCancel;
        private Button BtnHelp;
        private Button BtnNew;
        private Button BtnCopy;
        private Button BtnEdit;
        private Button BtnDelete;
        private Button BtnImport;
        private Button BtnExport;
        /// <summary>
        /// This is internal so other code in the assembly can fill it. MultiSelect is off, so the
        /// SelectedItems handed to copy, edit and delete holds zero or one item.
        /// </summary>
        internal ListViewEx LabelList;
        private ColumnHeader Increment;
        private ColumnHeader SSCheck;
        private ColumnHeader StartStation;
        private ColumnHeader ESCheck;
        private ColumnHeader EndStation;
        private ColumnHeader FLine1;
        private ColumnHeader FLine2;
        private ColumnHeader LabelName;

        /// <summary>
        /// This property is write-only. The handlers below dereference the stored instance, so if
        /// the dialog is shown without it set, the first label action throws a
        /// NullReferenceException.
        /// </summary>
        public LabelForCorridor LFCInstance
        {
            set
            {
                this.inst = value;
            }
        }

        public ListViewEx labelList
        {
            get
            {
                return this.LabelList;
            }
        }

        public CorridorLabelsUI()
        {
            InitializeComponent();
        }

        #region  Event

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnNew_Click(object sender, EventArgs e)
        {
            this.inst.CreateLabel();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            //更新繪製標籤並且回寫XData
            this.inst.DrawLabels();
            // Drawing runs before the XData write-back, and the form closes only after both calls
            // return. If either call throws, Close is never reached and the dialog stays open.
            this.inst.WriteLabelsToXData();
            this.Close();
        }

        private void BtnCopy_Click(object sender, EventArgs e)
        {
            this.inst.CopyLabel(labelList.SelectedItems);
        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {
            this.inst.EditLabel(labelList.SelectedItems);
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            this.inst.DeleteLabel(labelList.SelectedItems);
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            this.inst.ImportLabels();
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            this.inst.ExportLables();
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }
        
        private void CorridorLabelsUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape. KeyPreview is set in InitializeComponent, so the form sees
            // the key even when the list has focus.
            if (e.KeyChar == 27)
            {
                this.Close();
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region  Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ColumnHeader blank;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorridorLabelsUI));
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnHelp = new System.Windows.Forms.Button();
            this.BtnNew = new System.Windows.Forms.Button();
            this.BtnCopy = new System.Windows.Forms.Button();
            this.BtnEdit = new System.Windows.Forms.Button();
            this.BtnDelete = new System.Windows.Forms.Button();
            this.BtnImport = new System.Windows.Forms.Button();
            this.BtnExport = new System.Windows.Forms.Button();
            this.LabelName = new System.Windows.Forms.ColumnHeader();
            this.Increment = new System.Windows.Forms.ColumnHeader();
            this.SSCheck = new System.Windows.Forms.ColumnHeader("(none)");
            this.StartStation = new System.Windows.Forms.ColumnHeader();
            this.ESCheck = new System.Windows.Forms.ColumnHeader();
            this.EndStation = new System.Windows.Forms.ColumnHeader();
            this.FLine1 = new System.Windows.Forms.ColumnHeader();
            this.FLine2 = new System.Windows.Forms.ColumnHeader();
            this.LabelList = new BelriRio.Tools.Corridor.CorridorLabel.ListViewEx();
            blank = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // blank
            // 
            resources.ApplyResources(blank, "Blank");
            // 
            // BtnOk
            // 
            this.BtnOk.AccessibleDescription = null;
            this.BtnOk.AccessibleName = null;
            resources.ApplyResources(this.BtnOk, "BtnOk");
            this.BtnOk.BackgroundImage = null;
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOk.Font = null;
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.AccessibleDescription = null;
            this.BtnCancel.AccessibleName = null;
            resources.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.BackgroundImage = null;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Font = null;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnHelp
            // 
            this.BtnHelp.AccessibleDescription = null;
            this.BtnHelp.AccessibleName = null;
            resources.ApplyResources(this.BtnHelp, "BtnHelp");
            this.BtnHelp.BackgroundImage = null;
            this.BtnHelp.Font = null;
            this.BtnHelp.Name = "BtnHelp";
            this.BtnHelp.UseVisualStyleBackColor = true;
            this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // BtnNew
            // 
            this.BtnNew.AccessibleDescription = null;
            this.BtnNew.AccessibleName = null;
            resources.ApplyResources(this.BtnNew, "BtnNew");
            this.BtnNew.BackgroundImage = null;
            this.BtnNew.Font = null;
            this.BtnNew.Name = "BtnNew";
            this.BtnNew.UseVisualStyleBackColor = true;
            this.BtnNew.Click += new System.EventHandler(this.BtnNew_Click);
            // 
            // BtnCopy
            // 
            this.BtnCopy.AccessibleDescription = null;
            this.BtnCopy.AccessibleName = null;
            resources.ApplyResources(this.BtnCopy, "BtnCopy");
            this.BtnCopy.BackgroundImage = null;
            this.BtnCopy.Font = null;
            this.BtnCopy.Name = "BtnCopy";
            this.BtnCopy.UseVisualStyleBackColor = true;
            this.BtnCopy.Click += new System.EventHandler(this.BtnCopy_Click);
            // 
            // BtnEdit
            // 
            this.BtnEdit.AccessibleDescription = null;
            this.BtnEdit.AccessibleName = null;
            resources.ApplyResources(this.BtnEdit, "BtnEdit");
            this.BtnEdit.BackgroundImage = null;
            this.BtnEdit.Font = null;
            this.BtnEdit.Name = "BtnEdit";
            this.BtnEdit.UseVisualStyleBackColor = true;
            this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.AccessibleDescription = null;
            this.BtnDelete.AccessibleName = null;
            resources.ApplyResources(this.BtnDelete, "BtnDelete");
            this.BtnDelete.BackgroundImage = null;
            this.BtnDelete.Font = null;
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.UseVisualStyleBackColor = true;
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // BtnImport
            // 
            this.BtnImport.AccessibleDescription = null;
            this.BtnImport.AccessibleName = null;
            resources.ApplyResources(this.BtnImport, "BtnImport");
            this.BtnImport.BackgroundImage = null;
            this.BtnImport.Font = null;
            this.BtnImport.Name = "BtnImport";
            this.BtnImport.UseVisualStyleBackColor = true;
            this.BtnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // BtnExport
            // 
            this.BtnExport.AccessibleDescription = null;
            this.BtnExport.AccessibleName = null;
            resources.ApplyResources(this.BtnExport, "BtnExport");
            this.BtnExport.BackgroundImage = null;
            this.BtnExport.Font = null;
            this.BtnExport.Name = "BtnExport";
            this.BtnExport.UseVisualStyleBackColor = true;
            this.BtnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // LabelName
            // 
            resources.ApplyResources(this.LabelName, "LabelName");
            // 
            // Increment
            // 
            resources.ApplyResources(this.Increment, "Increment");
            // 
            // SSCheck
            // 
            resources.ApplyResources(this.SSCheck, "SSCheck");
            // 
            // StartStation
            // 
            resources.ApplyResources(this.StartStation, "StartStation");
            // 
            // ESCheck
            // 
            resources.ApplyResources(this.ESCheck, "ESCheck");
            // 
            // EndStation
            // 
            resources.ApplyResources(this.EndStation, "EndStation");
            // 
            // FLine1
            // 
            resources.ApplyResources(this.FLine1, "FLine1");
            // 
            // FLine2
            // 
            resources.ApplyResources(this.FLine2, "FLine2");
            // 
            // LabelList
            // 
            this.LabelList.AccessibleDescription = null;
            this.LabelList.AccessibleName = null;
            resources.ApplyResources(this.LabelList, "LabelList");
            this.LabelList.BackgroundImage = null;
            this.LabelList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            blank,
            this.LabelName,
            this.Increment,
            this.SSCheck,
            this.StartStation,
            this.ESCheck,
            this.EndStation,
            this.FLine1,
            this.FLine2});
            this.LabelList.FullRowSelect = true;
            this.LabelList.GridLines = true;
            this.LabelList.HideSelection = false;
            this.LabelList.MultiSelect = false;
            this.LabelList.Name = "LabelList";
            this.LabelList.UseCompatibleStateImageBehavior = false;
            this.LabelList.View = System.Windows.Forms.View.Details;
            // 
            // CorridorLabelsUI
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.BtnExport);
            this.Controls.Add(this.BtnImport);
            this.Controls.Add(this.BtnDelete);
            this.Controls.Add(this.BtnEdit);
            this.Controls.Add(this.BtnCopy);
            this.Controls.Add(this.BtnNew);
            this.Controls.Add(this.BtnHelp);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.LabelList);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CorridorLabelsUI";
            this.ShowInTaskbar = false;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CorridorLabelsUI_KeyPress);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
