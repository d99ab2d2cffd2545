using System;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Windows;

namespace BelriRio
{
    partial class CreateZeroLine : System.Windows.Forms.Form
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateZeroLine));
            this.label1 = new System.Windows.Forms.Label();
            this.SelExtSur = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SelLineWeight = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.SelLineType = new System.Windows.Forms.Button();
            this.SelColor = new System.Windows.Forms.Button();
            this.SelLayer = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Create = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.Help = new System.Windows.Forms.Button();
            this.SelFinSur = new System.Windows.Forms.Button();
            this.ExistSurface = new System.Windows.Forms.ComboBox();
            this.FinishedSurface = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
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
            // SelExtSur
            // 
            this.SelExtSur.AccessibleDescription = null;
            this.SelExtSur.AccessibleName = null;
            resources.ApplyResources(this.SelExtSur, "SelExtSur");
            this.SelExtSur.BackgroundImage = null;
            this.SelExtSur.Font = null;
            this.SelExtSur.Image = global::BelriRio.Properties.Resources.AeccBasePickPopup;
            this.SelExtSur.Name = "SelExtSur";
            this.SelExtSur.UseVisualStyleBackColor = true;
            this.SelExtSur.Click += new System.EventHandler(this.SelExtSur_Click);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.SelLineWeight);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.SelLineType);
            this.groupBox1.Controls.Add(this.SelColor);
            this.groupBox1.Controls.Add(this.SelLayer);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // SelLineWeight
            // 
            this.SelLineWeight.AccessibleDescription = null;
            this.SelLineWeight.AccessibleName = null;
            resources.ApplyResources(this.SelLineWeight, "SelLineWeight");
            this.SelLineWeight.BackgroundImage = null;
            this.SelLineWeight.Font = null;
            this.SelLineWeight.Name = "SelLineWeight";
            this.SelLineWeight.UseVisualStyleBackColor = true;
            this.SelLineWeight.Click += new System.EventHandler(this.SelLineWeight_Click);
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // SelLineType
            // 
            this.SelLineType.AccessibleDescription = null;
            this.SelLineType.AccessibleName = null;
            resources.ApplyResources(this.SelLineType, "SelLineType");
            this.SelLineType.BackgroundImage = null;
            this.SelLineType.Font = null;
            this.SelLineType.Name = "SelLineType";
            this.SelLineType.UseVisualStyleBackColor = true;
            this.SelLineType.Click += new System.EventHandler(this.SelLineType_Click);
            // 
            // SelColor
            // 
            this.SelColor.AccessibleDescription = null;
            this.SelColor.AccessibleName = null;
            resources.ApplyResources(this.SelColor, "SelColor");
            this.SelColor.BackgroundImage = null;
            this.SelColor.Font = null;
            this.SelColor.Name = "SelColor";
            this.SelColor.UseVisualStyleBackColor = true;
            this.SelColor.Click += new System.EventHandler(this.SelColor_Click);
            // 
            // SelLayer
            // 
            this.SelLayer.AccessibleDescription = null;
            this.SelLayer.AccessibleName = null;
            resources.ApplyResources(this.SelLayer, "SelLayer");
            this.SelLayer.BackgroundImage = null;
            this.SelLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelLayer.Font = null;
            this.SelLayer.FormattingEnabled = true;
            this.SelLayer.Name = "SelLayer";
            this.SelLayer.SelectedIndexChanged += new System.EventHandler(this.SelLayer_SelectedIndexChanged);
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
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // Create
            // 
            this.Create.AccessibleDescription = null;
            this.Create.AccessibleName = null;
            resources.ApplyResources(this.Create, "Create");
            this.Create.BackgroundImage = null;
            this.Create.Font = null;
            this.Create.Name = "Create";
            this.Create.UseVisualStyleBackColor = true;
            this.Create.Click += new System.EventHandler(this.Create_Click);
            // 
            // Cancel
            // 
            this.Cancel.AccessibleDescription = null;
            this.Cancel.AccessibleName = null;
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.BackgroundImage = null;
            this.Cancel.Font = null;
            this.Cancel.Name = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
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
            // SelFinSur
            // 
            this.SelFinSur.AccessibleDescription = null;
            this.SelFinSur.AccessibleName = null;
            resources.ApplyResources(this.SelFinSur, "SelFinSur");
            this.SelFinSur.BackgroundImage = null;
            this.SelFinSur.Font = null;
            this.SelFinSur.Image = global::BelriRio.Properties.Resources.AeccBasePickPopup;
            this.SelFinSur.Name = "SelFinSur";
            this.SelFinSur.UseVisualStyleBackColor = true;
            this.SelFinSur.Click += new System.EventHandler(this.SelFinSur_Click);
            // 
            // ExistSurface
            // 
            this.ExistSurface.AccessibleDescription = null;
            this.ExistSurface.AccessibleName = null;
            resources.ApplyResources(this.ExistSurface, "ExistSurface");
            this.ExistSurface.BackgroundImage = null;
            this.ExistSurface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExistSurface.Font = null;
            this.ExistSurface.FormattingEnabled = true;
            this.ExistSurface.Name = "ExistSurface";
            this.ExistSurface.SelectedIndexChanged += new System.EventHandler(this.ExistSurface_SelectedIndexChanged);
            // 
            // FinishedSurface
            // 
            this.FinishedSurface.AccessibleDescription = null;
            this.FinishedSurface.AccessibleName = null;
            resources.ApplyResources(this.FinishedSurface, "FinishedSurface");
            this.FinishedSurface.BackgroundImage = null;
            this.FinishedSurface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FinishedSurface.Font = null;
            this.FinishedSurface.FormattingEnabled = true;
            this.FinishedSurface.Name = "FinishedSurface";
            this.FinishedSurface.SelectedIndexChanged += new System.EventHandler(this.FinishedSurface_SelectedIndexChanged);
            // 
            // CreateZeroLine
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.FinishedSurface);
            this.Controls.Add(this.ExistSurface);
            this.Controls.Add(this.SelFinSur);
            this.Controls.Add(this.Help);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Create);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SelExtSur);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateZeroLine";
            this.ShowInTaskbar = false;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CreateZeroLine_KeyPress);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SelExtSur;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Create;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button SelFinSur;
        private System.Windows.Forms.ComboBox ExistSurface;
        private System.Windows.Forms.ComboBox FinishedSurface;
        private System.Windows.Forms.Button SelLineType;
        private System.Windows.Forms.Button SelColor;
        private System.Windows.Forms.ComboBox SelLayer;
        private System.Windows.Forms.Button SelLineWeight;
        private System.Windows.Forms.Label label6;
    }
}
