namespace BelriRio
{
    partial class CreateLandsUseLabelUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateLandsUseLabelUI));
            this.label1 = new System.Windows.Forms.Label();
            this.labelGroupName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.selectCorridor = new System.Windows.Forms.ComboBox();
            this.pickCorridor = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.selectBaseline = new System.Windows.Forms.ComboBox();
            this.selectLeftFeatureLine = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.selectRightFeatureLine = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.selectSamplelineGroup = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.EndStationTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.StartStationTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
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
            // labelGroupName
            // 
            this.labelGroupName.AcceptsTab = true;
            this.labelGroupName.AccessibleDescription = null;
            this.labelGroupName.AccessibleName = null;
            resources.ApplyResources(this.labelGroupName, "labelGroupName");
            this.labelGroupName.BackgroundImage = null;
            this.labelGroupName.Font = null;
            this.labelGroupName.Name = "labelGroupName";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // selectCorridor
            // 
            this.selectCorridor.AccessibleDescription = null;
            this.selectCorridor.AccessibleName = null;
            resources.ApplyResources(this.selectCorridor, "selectCorridor");
            this.selectCorridor.BackgroundImage = null;
            this.selectCorridor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectCorridor.Font = null;
            this.selectCorridor.FormattingEnabled = true;
            this.selectCorridor.Name = "selectCorridor";
            this.selectCorridor.SelectedIndexChanged += new System.EventHandler(this.selectCorridor_SelectedIndexChanged);
            // 
            // pickCorridor
            // 
            this.pickCorridor.AccessibleDescription = null;
            this.pickCorridor.AccessibleName = null;
            resources.ApplyResources(this.pickCorridor, "pickCorridor");
            this.pickCorridor.BackgroundImage = null;
            this.pickCorridor.Font = null;
            this.pickCorridor.Image = global::BelriRio.Properties.Resources.AeccBasePickPopup;
            this.pickCorridor.Name = "pickCorridor";
            this.pickCorridor.UseVisualStyleBackColor = true;
            this.pickCorridor.Click += new System.EventHandler(this.pickCorridor_Click);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // selectBaseline
            // 
            this.selectBaseline.AccessibleDescription = null;
            this.selectBaseline.AccessibleName = null;
            resources.ApplyResources(this.selectBaseline, "selectBaseline");
            this.selectBaseline.BackgroundImage = null;
            this.selectBaseline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectBaseline.Font = null;
            this.selectBaseline.FormattingEnabled = true;
            this.selectBaseline.Name = "selectBaseline";
            this.selectBaseline.SelectedIndexChanged += new System.EventHandler(this.selectBaseline_SelectedIndexChanged);
            // 
            // selectLeftFeatureLine
            // 
            this.selectLeftFeatureLine.AccessibleDescription = null;
            this.selectLeftFeatureLine.AccessibleName = null;
            resources.ApplyResources(this.selectLeftFeatureLine, "selectLeftFeatureLine");
            this.selectLeftFeatureLine.BackgroundImage = null;
            this.selectLeftFeatureLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectLeftFeatureLine.Font = null;
            this.selectLeftFeatureLine.FormattingEnabled = true;
            this.selectLeftFeatureLine.Name = "selectLeftFeatureLine";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // selectRightFeatureLine
            // 
            this.selectRightFeatureLine.AccessibleDescription = null;
            this.selectRightFeatureLine.AccessibleName = null;
            resources.ApplyResources(this.selectRightFeatureLine, "selectRightFeatureLine");
            this.selectRightFeatureLine.BackgroundImage = null;
            this.selectRightFeatureLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectRightFeatureLine.Font = null;
            this.selectRightFeatureLine.FormattingEnabled = true;
            this.selectRightFeatureLine.Name = "selectRightFeatureLine";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // selectSamplelineGroup
            // 
            this.selectSamplelineGroup.AccessibleDescription = null;
            this.selectSamplelineGroup.AccessibleName = null;
            resources.ApplyResources(this.selectSamplelineGroup, "selectSamplelineGroup");
            this.selectSamplelineGroup.BackgroundImage = null;
            this.selectSamplelineGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectSamplelineGroup.Font = null;
            this.selectSamplelineGroup.FormattingEnabled = true;
            this.selectSamplelineGroup.Name = "selectSamplelineGroup";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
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
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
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
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.Font = null;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = null;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // helpButton
            // 
            this.helpButton.AccessibleDescription = null;
            this.helpButton.AccessibleName = null;
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.BackgroundImage = null;
            this.helpButton.Font = null;
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // CreateLandsUseLabelUI
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.EndStationTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.StartStationTextBox);
            this.Controls.Add(this.selectSamplelineGroup);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.selectRightFeatureLine);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.selectLeftFeatureLine);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.selectBaseline);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pickCorridor);
            this.Controls.Add(this.selectCorridor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelGroupName);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateLandsUseLabelUI";
            this.ShowInTaskbar = false;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CreateLandsUseLabelUI_KeyPress);
            this.Load += new System.EventHandler(this.CreateLandsUseLabelUI_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox labelGroupName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox selectCorridor;
        private System.Windows.Forms.Button pickCorridor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox selectBaseline;
        private System.Windows.Forms.ComboBox selectLeftFeatureLine;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox selectRightFeatureLine;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox selectSamplelineGroup;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox EndStationTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox StartStationTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button helpButton;
    }
}
