using System;
using System.Windows.Forms;
namespace BelriRio
{
    partial class ImportSectionData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportSectionData));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.RelElevOptBtn = new System.Windows.Forms.RadioButton();
            this.ElevOptBtn = new System.Windows.Forms.RadioButton();
            this.AbsElevOptBtn = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.AbsDistOptBtn = new System.Windows.Forms.RadioButton();
            this.RelDistOptBtn = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.SelElevFileBtn = new System.Windows.Forms.Button();
            this.SelGrdFileBtn = new System.Windows.Forms.Button();
            this.ElevFileTextBox = new System.Windows.Forms.TextBox();
            this.GrdFileTextBox = new System.Windows.Forms.TextBox();
            this.SurfTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SetUpButton = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.ImportButton = new System.Windows.Forms.Button();
            this.AlignComboBox = new System.Windows.Forms.ComboBox();
            this.SelAlignButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.RelElevOptBtn);
            this.groupBox5.Controls.Add(this.ElevOptBtn);
            this.groupBox5.Controls.Add(this.AbsElevOptBtn);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // RelElevOptBtn
            // 
            resources.ApplyResources(this.RelElevOptBtn, "RelElevOptBtn");
            this.RelElevOptBtn.Checked = true;
            this.RelElevOptBtn.Name = "RelElevOptBtn";
            this.RelElevOptBtn.TabStop = true;
            this.RelElevOptBtn.UseVisualStyleBackColor = true;
            // 
            // ElevOptBtn
            // 
            resources.ApplyResources(this.ElevOptBtn, "ElevOptBtn");
            this.ElevOptBtn.Name = "ElevOptBtn";
            this.ElevOptBtn.UseVisualStyleBackColor = true;
            // 
            // AbsElevOptBtn
            // 
            resources.ApplyResources(this.AbsElevOptBtn, "AbsElevOptBtn");
            this.AbsElevOptBtn.Name = "AbsElevOptBtn";
            this.AbsElevOptBtn.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.AbsDistOptBtn);
            this.groupBox4.Controls.Add(this.RelDistOptBtn);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // AbsDistOptBtn
            // 
            resources.ApplyResources(this.AbsDistOptBtn, "AbsDistOptBtn");
            this.AbsDistOptBtn.Name = "AbsDistOptBtn";
            this.AbsDistOptBtn.UseVisualStyleBackColor = true;
            // 
            // RelDistOptBtn
            // 
            resources.ApplyResources(this.RelDistOptBtn, "RelDistOptBtn");
            this.RelDistOptBtn.Checked = true;
            this.RelDistOptBtn.Name = "RelDistOptBtn";
            this.RelDistOptBtn.TabStop = true;
            this.RelDistOptBtn.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.SelElevFileBtn);
            this.groupBox3.Controls.Add(this.SelGrdFileBtn);
            this.groupBox3.Controls.Add(this.ElevFileTextBox);
            this.groupBox3.Controls.Add(this.GrdFileTextBox);
            this.groupBox3.Controls.Add(this.SurfTextBox);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // SelElevFileBtn
            // 
            this.SelElevFileBtn.Image = global::BelriRio.Properties.Resources.FileSelection;
            resources.ApplyResources(this.SelElevFileBtn, "SelElevFileBtn");
            this.SelElevFileBtn.Name = "SelElevFileBtn";
            this.SelElevFileBtn.UseVisualStyleBackColor = true;
            this.SelElevFileBtn.Click += new System.EventHandler(this.SelElevFileBtn_Click);
            // 
            // SelGrdFileBtn
            // 
            this.SelGrdFileBtn.Image = global::BelriRio.Properties.Resources.FileSelection;
            resources.ApplyResources(this.SelGrdFileBtn, "SelGrdFileBtn");
            this.SelGrdFileBtn.Name = "SelGrdFileBtn";
            this.SelGrdFileBtn.UseVisualStyleBackColor = true;
            this.SelGrdFileBtn.Click += new System.EventHandler(this.SelGrdFileBtn_Click);
            // 
            // ElevFileTextBox
            // 
            resources.ApplyResources(this.ElevFileTextBox, "ElevFileTextBox");
            this.ElevFileTextBox.Name = "ElevFileTextBox";
            // 
            // GrdFileTextBox
            // 
            resources.ApplyResources(this.GrdFileTextBox, "GrdFileTextBox");
            this.GrdFileTextBox.Name = "GrdFileTextBox";
            // 
            // SurfTextBox
            // 
            resources.ApplyResources(this.SurfTextBox, "SurfTextBox");
            this.SurfTextBox.Name = "SurfTextBox";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // SetUpButton
            // 
            resources.ApplyResources(this.SetUpButton, "SetUpButton");
            this.SetUpButton.Name = "SetUpButton";
            this.SetUpButton.UseVisualStyleBackColor = true;
            this.SetUpButton.Click += new System.EventHandler(this.SetUpButton_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // ImportButton
            // 
            resources.ApplyResources(this.ImportButton, "ImportButton");
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // AlignComboBox
            // 
            this.AlignComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.AlignComboBox, "AlignComboBox");
            this.AlignComboBox.Name = "AlignComboBox";
            // 
            // SelAlignButton
            // 
            this.SelAlignButton.BackColor = System.Drawing.SystemColors.Control;
            this.SelAlignButton.Image = global::BelriRio.Properties.Resources.AeccBasePickPopup;
            resources.ApplyResources(this.SelAlignButton, "SelAlignButton");
            this.SelAlignButton.Name = "SelAlignButton";
            this.SelAlignButton.UseVisualStyleBackColor = false;
            this.SelAlignButton.Click += new System.EventHandler(this.SelAlignButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SelAlignButton);
            this.groupBox1.Controls.Add(this.AlignComboBox);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ImportSectionData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ImportButton);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.SetUpButton);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportSectionData";
            this.groupBox2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Button SelElevFileBtn;
        internal System.Windows.Forms.Button SelGrdFileBtn;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton ElevOptBtn;
        private System.Windows.Forms.RadioButton AbsElevOptBtn;
        private System.Windows.Forms.RadioButton RelElevOptBtn;
        private System.Windows.Forms.RadioButton AbsDistOptBtn;
        private System.Windows.Forms.RadioButton RelDistOptBtn;
        private System.Windows.Forms.TextBox ElevFileTextBox;
        private System.Windows.Forms.TextBox GrdFileTextBox;
        private System.Windows.Forms.TextBox SurfTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button SetUpButton;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button ImportButton;
        private System.Windows.Forms.ComboBox AlignComboBox;
        private System.Windows.Forms.Button SelAlignButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
    }
}
