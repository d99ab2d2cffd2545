namespace BelriRio.EarthWork
{
    partial class EarthWorkConstructionPlanUI
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EarthWorkConstructionPlanUI));
            this.label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.radBotRight = new System.Windows.Forms.RadioButton();
            this.radTopLeft = new System.Windows.Forms.RadioButton();
            this.radTopRight = new System.Windows.Forms.RadioButton();
            this.radBotLeft = new System.Windows.Forms.RadioButton();
            this.Label3 = new System.Windows.Forms.Label();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.Image1 = new System.Windows.Forms.PictureBox();
            this.GroupBoxBasePoint = new System.Windows.Forms.GroupBox();
            this.radCenter = new System.Windows.Forms.RadioButton();
            this.cmdDrawGridLine = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.ProgressBar2 = new System.Windows.Forms.ProgressBar();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.cbxLayerName = new System.Windows.Forms.ComboBox();
            this.cmdEarthWorkSetting = new System.Windows.Forms.Button();
            this.cmdSetStatTableRange = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Image1)).BeginInit();
            this.GroupBoxBasePoint.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "网格线宽度";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(138, 24);
            this.Label2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(67, 12);
            this.Label2.TabIndex = 7;
            this.Label2.Text = "网格线高度";
            // 
            // radBotRight
            // 
            this.radBotRight.AutoSize = true;
            this.radBotRight.Checked = true;
            this.radBotRight.Location = new System.Drawing.Point(123, 88);
            this.radBotRight.Name = "radBotRight";
            this.radBotRight.Size = new System.Drawing.Size(47, 16);
            this.radBotRight.TabIndex = 5;
            this.radBotRight.TabStop = true;
            this.radBotRight.Text = "右下";
            this.radBotRight.UseVisualStyleBackColor = true;
            this.radBotRight.CheckedChanged += new System.EventHandler(this.radTopLeft_CheckedChanged);
            // 
            // radTopLeft
            // 
            this.radTopLeft.AutoSize = true;
            this.radTopLeft.Location = new System.Drawing.Point(19, 56);
            this.radTopLeft.Name = "radTopLeft";
            this.radTopLeft.Size = new System.Drawing.Size(47, 16);
            this.radTopLeft.TabIndex = 2;
            this.radTopLeft.Text = "左上";
            this.radTopLeft.UseVisualStyleBackColor = true;
            this.radTopLeft.CheckedChanged += new System.EventHandler(this.radTopLeft_CheckedChanged);
            // 
            // radTopRight
            // 
            this.radTopRight.AutoSize = true;
            this.radTopRight.Location = new System.Drawing.Point(123, 56);
            this.radTopRight.Name = "radTopRight";
            this.radTopRight.Size = new System.Drawing.Size(47, 16);
            this.radTopRight.TabIndex = 4;
            this.radTopRight.Text = "右上";
            this.radTopRight.UseVisualStyleBackColor = true;
            this.radTopRight.CheckedChanged += new System.EventHandler(this.radTopLeft_CheckedChanged);
            // 
            // radBotLeft
            // 
            this.radBotLeft.AutoSize = true;
            this.radBotLeft.Location = new System.Drawing.Point(19, 88);
            this.radBotLeft.Name = "radBotLeft";
            this.radBotLeft.Size = new System.Drawing.Size(47, 16);
            this.radBotLeft.TabIndex = 2;
            this.radBotLeft.Text = "左下";
            this.radBotLeft.UseVisualStyleBackColor = true;
            this.radBotLeft.CheckedChanged += new System.EventHandler(this.radTopLeft_CheckedChanged);
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(74, 149);
            this.Label3.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(125, 12);
            this.Label3.TabIndex = 8;
            this.Label3.Text = "计算施工图（完成后）";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(8, 168);
            this.cmdHelp.Margin = new System.Windows.Forms.Padding(0);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(60, 25);
            this.cmdHelp.TabIndex = 7;
            this.cmdHelp.Text = "帮助(&H)";
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(128, 168);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(60, 25);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "取消(&C)";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // Image1
            // 
            this.Image1.Image = ((System.Drawing.Image)(resources.GetObject("Image1.Image")));
            this.Image1.Location = new System.Drawing.Point(192, 32);
            this.Image1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.Image1.Name = "Image1";
            this.Image1.Size = new System.Drawing.Size(9, 17);
            this.Image1.TabIndex = 8;
            this.Image1.TabStop = false;
            // 
            // GroupBoxBasePoint
            // 
            this.GroupBoxBasePoint.Controls.Add(this.radCenter);
            this.GroupBoxBasePoint.Controls.Add(this.radBotLeft);
            this.GroupBoxBasePoint.Controls.Add(this.radTopRight);
            this.GroupBoxBasePoint.Controls.Add(this.radTopLeft);
            this.GroupBoxBasePoint.Controls.Add(this.Image1);
            this.GroupBoxBasePoint.Controls.Add(this.radBotRight);
            this.GroupBoxBasePoint.Location = new System.Drawing.Point(8, 48);
            this.GroupBoxBasePoint.Name = "GroupBoxBasePoint";
            this.GroupBoxBasePoint.Size = new System.Drawing.Size(200, 112);
            this.GroupBoxBasePoint.TabIndex = 10;
            this.GroupBoxBasePoint.TabStop = false;
            this.GroupBoxBasePoint.Text = "网格线计算基准点";
            // 
            // radCenter
            // 
            this.radCenter.AutoSize = true;
            this.radCenter.Location = new System.Drawing.Point(67, 20);
            this.radCenter.Name = "radCenter";
            this.radCenter.Size = new System.Drawing.Size(59, 16);
            this.radCenter.TabIndex = 6;
            this.radCenter.Text = "设定点";
            this.radCenter.UseVisualStyleBackColor = true;
            this.radCenter.CheckedChanged += new System.EventHandler(this.radTopLeft_CheckedChanged);
            // 
            // cmdDrawGridLine
            // 
            this.cmdDrawGridLine.Location = new System.Drawing.Point(57, 210);
            this.cmdDrawGridLine.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawGridLine.Name = "cmdDrawGridLine";
            this.cmdDrawGridLine.Size = new System.Drawing.Size(80, 25);
            this.cmdDrawGridLine.TabIndex = 1;
            this.cmdDrawGridLine.Text = "网格线(&G)";
            this.cmdDrawGridLine.UseVisualStyleBackColor = true;
            this.cmdDrawGridLine.Click += new System.EventHandler(this.cmdDrawGridLine_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(174, 210);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(0);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(100, 25);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "计算土方工程量(&O)";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(8, 399);
            this.ProgressBar1.Margin = new System.Windows.Forms.Padding(0);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(265, 17);
            this.ProgressBar1.TabIndex = 11;
            // 
            // ProgressBar2
            // 
            this.ProgressBar2.Location = new System.Drawing.Point(8, 420);
            this.ProgressBar2.Margin = new System.Windows.Forms.Padding(0);
            this.ProgressBar2.Name = "ProgressBar2";
            this.ProgressBar2.Size = new System.Drawing.Size(265, 17);
            this.ProgressBar2.Step = 1;
            this.ProgressBar2.TabIndex = 12;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(9, 402);
            this.Label4.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(47, 12);
            this.Label4.TabIndex = 13;
            this.Label4.Text = "当前(%)";
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(9, 423);
            this.Label5.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(47, 12);
            this.Label5.TabIndex = 14;
            this.Label5.Text = "总体(%)";
            // 
            // Panel1
            // 
            this.Panel1.Location = new System.Drawing.Point(8, 439);
            this.Panel1.Margin = new System.Windows.Forms.Padding(0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(265, 3);
            this.Panel1.TabIndex = 15;
            this.Panel1.Visible = false;
            // 
            // cbxLayerName
            // 
            this.cbxLayerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLayerName.Location = new System.Drawing.Point(83, 20);
            this.cbxLayerName.Name = "cbxLayerName";
            this.cbxLayerName.Size = new System.Drawing.Size(190, 20);
            this.cbxLayerName.TabIndex = 16;
            // 
            // cmdEarthWorkSetting
            // 
            this.cmdEarthWorkSetting.Location = new System.Drawing.Point(8, 168);
            this.cmdEarthWorkSetting.Margin = new System.Windows.Forms.Padding(0);
            this.cmdEarthWorkSetting.Name = "cmdEarthWorkSetting";
            this.cmdEarthWorkSetting.Size = new System.Drawing.Size(120, 25);
            this.cmdEarthWorkSetting.TabIndex = 17;
            this.cmdEarthWorkSetting.Text = "土方计算参数设置";
            this.cmdEarthWorkSetting.UseVisualStyleBackColor = true;
            this.cmdEarthWorkSetting.Click += new System.EventHandler(this.cmdEarthWorkSetting_Click);
            // 
            // cmdSetStatTableRange
            // 
            this.cmdSetStatTableRange.Location = new System.Drawing.Point(138, 168);
            this.cmdSetStatTableRange.Margin = new System.Windows.Forms.Padding(0);
            this.cmdSetStatTableRange.Name = "cmdSetStatTableRange";
            this.cmdSetStatTableRange.Size = new System.Drawing.Size(136, 25);
            this.cmdSetStatTableRange.TabIndex = 18;
            this.cmdSetStatTableRange.Text = "方格网统计表范围";
            this.cmdSetStatTableRange.UseVisualStyleBackColor = true;
            this.cmdSetStatTableRange.Click += new System.EventHandler(this.cmdSetStatTableRange_Click);
            // 
            // EarthWorkConstructionPlanUI
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(282, 242);
            this.ControlBox = false;
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.ProgressBar2);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.GroupBoxBasePoint);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdDrawGridLine);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cbxLayerName);
            this.Controls.Add(this.cmdEarthWorkSetting);
            this.Controls.Add(this.cmdSetStatTableRange);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EarthWorkConstructionPlanUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "xxxx项目 - 土方工程施工图";
            ((System.ComponentModel.ISupportInitialize)(this.Image1)).EndInit();
            this.GroupBoxBasePoint.ResumeLayout(false);
            this.GroupBoxBasePoint.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected internal System.Windows.Forms.Label label1;
        protected internal System.Windows.Forms.Label Label2;
        protected internal System.Windows.Forms.RadioButton radBotRight;
        protected internal System.Windows.Forms.RadioButton radTopLeft;
        protected internal System.Windows.Forms.RadioButton radTopRight;
        protected internal System.Windows.Forms.RadioButton radBotLeft;
        protected internal System.Windows.Forms.Label Label3;
        protected internal System.Windows.Forms.Button cmdHelp;
        protected internal System.Windows.Forms.Button cmdCancel;
        protected internal System.Windows.Forms.PictureBox Image1;
        protected internal System.Windows.Forms.GroupBox GroupBoxBasePoint;
        protected internal System.Windows.Forms.Button cmdDrawGridLine;
        protected internal System.Windows.Forms.Button cmdOK;
        protected internal System.Windows.Forms.RadioButton radCenter;
        protected internal System.Windows.Forms.ProgressBar ProgressBar1;
        protected internal System.Windows.Forms.ProgressBar ProgressBar2;
        protected internal System.Windows.Forms.Label Label4;
        protected internal System.Windows.Forms.Label Label5;
        protected internal System.Windows.Forms.Panel Panel1;
        private System.Windows.Forms.ComboBox cbxLayerName;
        protected internal System.Windows.Forms.Button cmdEarthWorkSetting;
        protected internal System.Windows.Forms.Button cmdSetStatTableRange;
    }
}
