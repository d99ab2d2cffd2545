using BelriRio.Lib;
using BelriRio.UiClasses;

namespace BelriRio
{
    partial class CreateIntersectionLabelsUI
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateIntersectionLabelsUI));
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_Surface = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_LabelType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_LabelStyle = new System.Windows.Forms.ComboBox();
            this.listView_Labels = new ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.button_Add = new System.Windows.Forms.Button();
            this.button_Help = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.groupBox_Labels = new System.Windows.Forms.GroupBox();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button_Import = new System.Windows.Forms.Button();
            this.button_Export = new System.Windows.Forms.Button();
            this.dropDownButton_Style = new DropDownButton();
            this.groupBox_Labels.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // textBox_Surface
            // 
            this.textBox_Surface.AccessibleDescription = null;
            this.textBox_Surface.AccessibleName = null;
            resources.ApplyResources(this.textBox_Surface, "textBox_Surface");
            this.textBox_Surface.BackgroundImage = null;
            this.textBox_Surface.Font = null;
            this.textBox_Surface.Name = "textBox_Surface";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // comboBox_LabelType
            // 
            this.comboBox_LabelType.AccessibleDescription = null;
            this.comboBox_LabelType.AccessibleName = null;
            resources.ApplyResources(this.comboBox_LabelType, "comboBox_LabelType");
            this.comboBox_LabelType.BackgroundImage = null;
            this.comboBox_LabelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LabelType.Font = null;
            this.comboBox_LabelType.FormattingEnabled = true;
            this.comboBox_LabelType.Name = "comboBox_LabelType";
            this.comboBox_LabelType.SelectedIndexChanged += new System.EventHandler(this.ComboBox_LabelType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // comboBox_LabelStyle
            // 
            this.comboBox_LabelStyle.AccessibleDescription = null;
            this.comboBox_LabelStyle.AccessibleName = null;
            resources.ApplyResources(this.comboBox_LabelStyle, "comboBox_LabelStyle");
            this.comboBox_LabelStyle.BackgroundImage = null;
            this.comboBox_LabelStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LabelStyle.Font = null;
            this.comboBox_LabelStyle.FormattingEnabled = true;
            this.comboBox_LabelStyle.Name = "comboBox_LabelStyle";
            // 
            // listView_Labels
            // 
            this.listView_Labels.AccessibleDescription = null;
            this.listView_Labels.AccessibleName = null;
            resources.ApplyResources(this.listView_Labels, "listView_Labels");
            this.listView_Labels.BackgroundImage = null;
            this.listView_Labels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView_Labels.Font = null;
            this.listView_Labels.FullRowSelect = true;
            this.listView_Labels.GridLines = true;
            this.listView_Labels.HideSelection = false;
            this.listView_Labels.Name = "listView_Labels";
            this.listView_Labels.UseCompatibleStateImageBehavior = false;
            this.listView_Labels.View = System.Windows.Forms.View.Details;
            this.listView_Labels.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.ListView_Labels_ControlAdded);
            this.listView_Labels.SelectedIndexChanged += new System.EventHandler(this.ListView_Labels_SelectChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = global::BelriRio.Properties.Resources.NameLabelProperties;
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // button_Add
            // 
            this.button_Add.AccessibleDescription = null;
            this.button_Add.AccessibleName = null;
            resources.ApplyResources(this.button_Add, "button_Add");
            this.button_Add.BackgroundImage = null;
            this.button_Add.Font = null;
            this.button_Add.Name = "button_Add";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.Button_Add_Click);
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
            // button_Cancel
            // 
            this.button_Cancel.AccessibleDescription = null;
            this.button_Cancel.AccessibleName = null;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.BackgroundImage = null;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Font = null;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            this.button_OK.AccessibleDescription = null;
            this.button_OK.AccessibleName = null;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.BackgroundImage = null;
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Font = null;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // groupBox_Labels
            // 
            this.groupBox_Labels.AccessibleDescription = null;
            this.groupBox_Labels.AccessibleName = null;
            resources.ApplyResources(this.groupBox_Labels, "groupBox_Labels");
            this.groupBox_Labels.BackgroundImage = null;
            this.groupBox_Labels.Controls.Add(this.listView_Labels);
            this.groupBox_Labels.Controls.Add(this.button_Add);
            this.groupBox_Labels.Controls.Add(this.button_Delete);
            this.groupBox_Labels.Font = null;
            this.groupBox_Labels.Name = "groupBox_Labels";
            this.groupBox_Labels.TabStop = false;
            // 
            // button_Delete
            // 
            this.button_Delete.AccessibleDescription = null;
            this.button_Delete.AccessibleName = null;
            resources.ApplyResources(this.button_Delete, "button_Delete");
            this.button_Delete.BackgroundImage = null;
            this.button_Delete.Font = null;
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.Button_Delete_Click);
            // 
            // button_Import
            // 
            this.button_Import.AccessibleDescription = null;
            this.button_Import.AccessibleName = null;
            resources.ApplyResources(this.button_Import, "button_Import");
            this.button_Import.BackgroundImage = null;
            this.button_Import.Font = null;
            this.button_Import.Name = "button_Import";
            this.button_Import.UseVisualStyleBackColor = true;
            this.button_Import.Click += new System.EventHandler(this.Button_Import_Click);
            // 
            // button_Export
            // 
            this.button_Export.AccessibleDescription = null;
            this.button_Export.AccessibleName = null;
            resources.ApplyResources(this.button_Export, "button_Export");
            this.button_Export.BackgroundImage = null;
            this.button_Export.Font = null;
            this.button_Export.Name = "button_Export";
            this.button_Export.UseVisualStyleBackColor = true;
            this.button_Export.Click += new System.EventHandler(this.Button_Export_Click);
            // 
            // dropDownButton_Style
            // 
            this.dropDownButton_Style.AccessibleDescription = null;
            this.dropDownButton_Style.AccessibleName = null;
            resources.ApplyResources(this.dropDownButton_Style, "dropDownButton_Style");
            this.dropDownButton_Style.BackgroundImage = null;
            this.dropDownButton_Style.Font = null;
            this.dropDownButton_Style.Name = "dropDownButton_Style";
            // 
            // CreateIntersectionLabelsUI
            // 
            this.AcceptButton = this.button_OK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.dropDownButton_Style);
            this.Controls.Add(this.button_Export);
            this.Controls.Add(this.button_Import);
            this.Controls.Add(this.groupBox_Labels);
            this.Controls.Add(this.button_Help);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.comboBox_LabelStyle);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox_LabelType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_Surface);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.Icon = null;
            this.MinimizeBox = false;
            this.Name = "CreateIntersectionLabelsUI";
            this.Load += new System.EventHandler(this.CreateIntersectionLabelsUI_Load);
            this.groupBox_Labels.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_Surface;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_LabelType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_LabelStyle;
        private ListViewEx listView_Labels;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Button button_Help;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.GroupBox groupBox_Labels;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button_Import;
        private System.Windows.Forms.Button button_Export;
        private DropDownButton dropDownButton_Style;
        private System.Windows.Forms.ColumnHeader columnHeader5;
    }
}
