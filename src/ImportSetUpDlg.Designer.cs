namespace BelriRio
{
    partial class ImportSetUpDlg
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
            this.label1 = new System.Windows.Forms.Label();
            this.PointFilePathTextBox = new System.Windows.Forms.TextBox();
            this.SelPointFilePathBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.LogFilePathTextBox = new System.Windows.Forms.TextBox();
            this.SelLogFilePathBtn = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Point file folder:";
            // 
            // PointFilePathTextBox
            // 
            this.PointFilePathTextBox.Location = new System.Drawing.Point(12, 33);
            this.PointFilePathTextBox.Name = "PointFilePathTextBox";
            this.PointFilePathTextBox.Size = new System.Drawing.Size(330, 20);
            this.PointFilePathTextBox.TabIndex = 1;
            // 
            // SelPointFilePathBtn
            // 
            this.SelPointFilePathBtn.Image = global::BelriRio.Properties.Resources.FileSelection;
            this.SelPointFilePathBtn.Location = new System.Drawing.Point(348, 31);
            this.SelPointFilePathBtn.Name = "SelPointFilePathBtn";
            this.SelPointFilePathBtn.Size = new System.Drawing.Size(24, 24);
            this.SelPointFilePathBtn.TabIndex = 2;
            this.SelPointFilePathBtn.UseVisualStyleBackColor = true;
            this.SelPointFilePathBtn.Click += new System.EventHandler(this.SelPointFilePathBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 65);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "Log file folder:";
            // 
            // LogFilePathTextBox
            // 
            this.LogFilePathTextBox.Location = new System.Drawing.Point(12, 83);
            this.LogFilePathTextBox.Name = "LogFilePathTextBox";
            this.LogFilePathTextBox.Size = new System.Drawing.Size(330, 20);
            this.LogFilePathTextBox.TabIndex = 4;
            // 
            // SelLogFilePathBtn
            // 
            this.SelLogFilePathBtn.Image = global::BelriRio.Properties.Resources.FileSelection;
            this.SelLogFilePathBtn.Location = new System.Drawing.Point(348, 81);
            this.SelLogFilePathBtn.Name = "SelLogFilePathBtn";
            this.SelLogFilePathBtn.Size = new System.Drawing.Size(24, 24);
            this.SelLogFilePathBtn.TabIndex = 5;
            this.SelLogFilePathBtn.UseVisualStyleBackColor = true;
            this.SelLogFilePathBtn.Click += new System.EventHandler(this.SelLogFilePathBtn_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(216, 120);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton_
            // 
            this.CancelButton_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton_.Location = new System.Drawing.Point(297, 120);
            this.CancelButton_.Name = "CancelButton_";
            this.CancelButton_.Size = new System.Drawing.Size(75, 23);
            this.CancelButton_.TabIndex = 7;
            this.CancelButton_.Text = "Cancel";
            this.CancelButton_.UseVisualStyleBackColor = true;
            // 
            // ImportSetUpDlg
            // 
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton_;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 155);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PointFilePathTextBox);
            this.Controls.Add(this.SelPointFilePathBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LogFilePathTextBox);
            this.Controls.Add(this.SelLogFilePathBtn);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton_);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportSetUpDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Up";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox PointFilePathTextBox;
        private System.Windows.Forms.Button SelPointFilePathBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox LogFilePathTextBox;
        private System.Windows.Forms.Button SelLogFilePathBtn;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton_;
    }
}
