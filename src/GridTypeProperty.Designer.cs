namespace BelriRio
{
    partial class GridTypeProperty
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridTypeProperty));
            this.groupBox_Interval = new System.Windows.Forms.GroupBox();
            this.textBox_YInterval = new System.Windows.Forms.TextBox();
            this.label_YInterval = new System.Windows.Forms.Label();
            this.textBox_XInterval = new System.Windows.Forms.TextBox();
            this.label_XInterval = new System.Windows.Forms.Label();
            this.groupBox_Direction = new System.Windows.Forms.GroupBox();
            this.button_YDirection = new System.Windows.Forms.Button();
            this.button_XDirection = new System.Windows.Forms.Button();
            this.textBox_YDirection = new System.Windows.Forms.TextBox();
            this.textBox_XDirection = new System.Windows.Forms.TextBox();
            this.label_YDirection = new System.Windows.Forms.Label();
            this.label_XDirection = new System.Windows.Forms.Label();
            this.radioButton_Customized = new System.Windows.Forms.RadioButton();
            this.radioButton_Parallel = new System.Windows.Forms.RadioButton();
            this.radioButton_Orthogonal = new System.Windows.Forms.RadioButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox_Interval.SuspendLayout();
            this.groupBox_Direction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_Interval
            // 
            this.groupBox_Interval.AccessibleDescription = null;
            this.groupBox_Interval.AccessibleName = null;
            resources.ApplyResources(this.groupBox_Interval, "groupBox_Interval");
            this.groupBox_Interval.BackgroundImage = null;
            this.groupBox_Interval.Controls.Add(this.textBox_YInterval);
            this.groupBox_Interval.Controls.Add(this.label_YInterval);
            this.groupBox_Interval.Controls.Add(this.textBox_XInterval);
            this.groupBox_Interval.Controls.Add(this.label_XInterval);
            this.errorProvider1.SetError(this.groupBox_Interval, resources.GetString("groupBox_Interval.Error"));
            this.errorProvider2.SetError(this.groupBox_Interval, resources.GetString("groupBox_Interval.Error1"));
            this.groupBox_Interval.Font = null;
            this.errorProvider1.SetIconAlignment(this.groupBox_Interval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox_Interval.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.groupBox_Interval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox_Interval.IconAlignment1"))));
            this.errorProvider2.SetIconPadding(this.groupBox_Interval, ((int)(resources.GetObject("groupBox_Interval.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.groupBox_Interval, ((int)(resources.GetObject("groupBox_Interval.IconPadding1"))));
            this.groupBox_Interval.Name = "groupBox_Interval";
            this.groupBox_Interval.TabStop = false;
            // 
            // textBox_YInterval
            // 
            this.textBox_YInterval.AccessibleDescription = null;
            this.textBox_YInterval.AccessibleName = null;
            resources.ApplyResources(this.textBox_YInterval, "textBox_YInterval");
            this.textBox_YInterval.BackgroundImage = null;
            this.errorProvider2.SetError(this.textBox_YInterval, resources.GetString("textBox_YInterval.Error"));
            this.errorProvider1.SetError(this.textBox_YInterval, resources.GetString("textBox_YInterval.Error1"));
            this.textBox_YInterval.Font = null;
            this.errorProvider1.SetIconAlignment(this.textBox_YInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_YInterval.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.textBox_YInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_YInterval.IconAlignment1"))));
            this.errorProvider2.SetIconPadding(this.textBox_YInterval, ((int)(resources.GetObject("textBox_YInterval.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBox_YInterval, ((int)(resources.GetObject("textBox_YInterval.IconPadding1"))));
            this.textBox_YInterval.Name = "textBox_YInterval";
            this.textBox_YInterval.Validated += new System.EventHandler(this.TextBox_YInterval_Validated);
            this.textBox_YInterval.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_YInterval_Validating);
            // 
            // label_YInterval
            // 
            this.label_YInterval.AccessibleDescription = null;
            this.label_YInterval.AccessibleName = null;
            resources.ApplyResources(this.label_YInterval, "label_YInterval");
            this.errorProvider2.SetError(this.label_YInterval, resources.GetString("label_YInterval.Error"));
            this.errorProvider1.SetError(this.label_YInterval, resources.GetString("label_YInterval.Error1"));
            this.label_YInterval.Font = null;
            this.errorProvider2.SetIconAlignment(this.label_YInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_YInterval.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.label_YInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_YInterval.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label_YInterval, ((int)(resources.GetObject("label_YInterval.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.label_YInterval, ((int)(resources.GetObject("label_YInterval.IconPadding1"))));
            this.label_YInterval.Name = "label_YInterval";
            // 
            // textBox_XInterval
            // 
            this.textBox_XInterval.AccessibleDescription = null;
            this.textBox_XInterval.AccessibleName = null;
            resources.ApplyResources(this.textBox_XInterval, "textBox_XInterval");
            this.textBox_XInterval.BackgroundImage = null;
            this.errorProvider2.SetError(this.textBox_XInterval, resources.GetString("textBox_XInterval.Error"));
            this.errorProvider1.SetError(this.textBox_XInterval, resources.GetString("textBox_XInterval.Error1"));
            this.textBox_XInterval.Font = null;
            this.errorProvider1.SetIconAlignment(this.textBox_XInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_XInterval.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.textBox_XInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_XInterval.IconAlignment1"))));
            this.errorProvider2.SetIconPadding(this.textBox_XInterval, ((int)(resources.GetObject("textBox_XInterval.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBox_XInterval, ((int)(resources.GetObject("textBox_XInterval.IconPadding1"))));
            this.textBox_XInterval.Name = "textBox_XInterval";
            this.textBox_XInterval.Validated += new System.EventHandler(this.TextBox_XInterval_Validated);
            this.textBox_XInterval.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_XInterval_Validating);
            // 
            // label_XInterval
            // 
            this.label_XInterval.AccessibleDescription = null;
            this.label_XInterval.AccessibleName = null;
            resources.ApplyResources(this.label_XInterval, "label_XInterval");
            this.errorProvider2.SetError(this.label_XInterval, resources.GetString("label_XInterval.Error"));
            this.errorProvider1.SetError(this.label_XInterval, resources.GetString("label_XInterval.Error1"));
            this.label_XInterval.Font = null;
            this.errorProvider2.SetIconAlignment(this.label_XInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_XInterval.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.label_XInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_XInterval.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label_XInterval, ((int)(resources.GetObject("label_XInterval.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.label_XInterval, ((int)(resources.GetObject("label_XInterval.IconPadding1"))));
            this.label_XInterval.Name = "label_XInterval";
            // 
            // groupBox_Direction
            // 
            this.groupBox_Direction.AccessibleDescription = null;
            this.groupBox_Direction.AccessibleName = null;
            resources.ApplyResources(this.groupBox_Direction, "groupBox_Direction");
            this.groupBox_Direction.BackgroundImage = null;
            this.groupBox_Direction.Controls.Add(this.button_YDirection);
            this.groupBox_Direction.Controls.Add(this.button_XDirection);
            this.groupBox_Direction.Controls.Add(this.textBox_YDirection);
            this.groupBox_Direction.Controls.Add(this.textBox_XDirection);
            this.groupBox_Direction.Controls.Add(this.label_YDirection);
            this.groupBox_Direction.Controls.Add(this.label_XDirection);
            this.groupBox_Direction.Controls.Add(this.radioButton_Customized);
            this.groupBox_Direction.Controls.Add(this.radioButton_Parallel);
            this.groupBox_Direction.Controls.Add(this.radioButton_Orthogonal);
            this.errorProvider1.SetError(this.groupBox_Direction, resources.GetString("groupBox_Direction.Error"));
            this.errorProvider2.SetError(this.groupBox_Direction, resources.GetString("groupBox_Direction.Error1"));
            this.groupBox_Direction.Font = null;
            this.errorProvider1.SetIconAlignment(this.groupBox_Direction, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox_Direction.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.groupBox_Direction, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox_Direction.IconAlignment1"))));
            this.errorProvider2.SetIconPadding(this.groupBox_Direction, ((int)(resources.GetObject("groupBox_Direction.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.groupBox_Direction, ((int)(resources.GetObject("groupBox_Direction.IconPadding1"))));
            this.groupBox_Direction.Name = "groupBox_Direction";
            this.groupBox_Direction.TabStop = false;
            // 
            // button_YDirection
            // 
            this.button_YDirection.AccessibleDescription = null;
            this.button_YDirection.AccessibleName = null;
            resources.ApplyResources(this.button_YDirection, "button_YDirection");
            this.button_YDirection.BackgroundImage = null;
            this.errorProvider2.SetError(this.button_YDirection, resources.GetString("button_YDirection.Error"));
            this.errorProvider1.SetError(this.button_YDirection, resources.GetString("button_YDirection.Error1"));
            this.button_YDirection.Font = null;
            this.errorProvider2.SetIconAlignment(this.button_YDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("button_YDirection.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.button_YDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("button_YDirection.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.button_YDirection, ((int)(resources.GetObject("button_YDirection.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.button_YDirection, ((int)(resources.GetObject("button_YDirection.IconPadding1"))));
            this.button_YDirection.Name = "button_YDirection";
            this.button_YDirection.UseVisualStyleBackColor = true;
            this.button_YDirection.Click += new System.EventHandler(this.Button_YDirection_Click);
            // 
            // button_XDirection
            // 
            this.button_XDirection.AccessibleDescription = null;
            this.button_XDirection.AccessibleName = null;
            resources.ApplyResources(this.button_XDirection, "button_XDirection");
            this.button_XDirection.BackgroundImage = null;
            this.errorProvider2.SetError(this.button_XDirection, resources.GetString("button_XDirection.Error"));
            this.errorProvider1.SetError(this.button_XDirection, resources.GetString("button_XDirection.Error1"));
            this.button_XDirection.Font = null;
            this.errorProvider2.SetIconAlignment(this.button_XDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("button_XDirection.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.button_XDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("button_XDirection.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.button_XDirection, ((int)(resources.GetObject("button_XDirection.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.button_XDirection, ((int)(resources.GetObject("button_XDirection.IconPadding1"))));
            this.button_XDirection.Name = "button_XDirection";
            this.button_XDirection.UseVisualStyleBackColor = true;
            this.button_XDirection.Click += new System.EventHandler(this.Button_XDirection_Click);
            // 
            // textBox_YDirection
            // 
            this.textBox_YDirection.AccessibleDescription = null;
            this.textBox_YDirection.AccessibleName = null;
            resources.ApplyResources(this.textBox_YDirection, "textBox_YDirection");
            this.textBox_YDirection.BackgroundImage = null;
            this.errorProvider2.SetError(this.textBox_YDirection, resources.GetString("textBox_YDirection.Error"));
            this.errorProvider1.SetError(this.textBox_YDirection, resources.GetString("textBox_YDirection.Error1"));
            this.textBox_YDirection.Font = null;
            this.errorProvider1.SetIconAlignment(this.textBox_YDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_YDirection.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.textBox_YDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_YDirection.IconAlignment1"))));
            this.errorProvider2.SetIconPadding(this.textBox_YDirection, ((int)(resources.GetObject("textBox_YDirection.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBox_YDirection, ((int)(resources.GetObject("textBox_YDirection.IconPadding1"))));
            this.textBox_YDirection.Name = "textBox_YDirection";
            // 
            // textBox_XDirection
            // 
            this.textBox_XDirection.AccessibleDescription = null;
            this.textBox_XDirection.AccessibleName = null;
            resources.ApplyResources(this.textBox_XDirection, "textBox_XDirection");
            this.textBox_XDirection.BackgroundImage = null;
            this.errorProvider2.SetError(this.textBox_XDirection, resources.GetString("textBox_XDirection.Error"));
            this.errorProvider1.SetError(this.textBox_XDirection, resources.GetString("textBox_XDirection.Error1"));
            this.textBox_XDirection.Font = null;
            this.errorProvider1.SetIconAlignment(this.textBox_XDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_XDirection.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.textBox_XDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_XDirection.IconAlignment1"))));
            this.errorProvider2.SetIconPadding(this.textBox_XDirection, ((int)(resources.GetObject("textBox_XDirection.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.textBox_XDirection, ((int)(resources.GetObject("textBox_XDirection.IconPadding1"))));
            this.textBox_XDirection.Name = "textBox_XDirection";
            // 
            // label_YDirection
            // 
            this.label_YDirection.AccessibleDescription = null;
            this.label_YDirection.AccessibleName = null;
            resources.ApplyResources(this.label_YDirection, "label_YDirection");
            this.errorProvider2.SetError(this.label_YDirection, resources.GetString("label_YDirection.Error"));
            this.errorProvider1.SetError(this.label_YDirection, resources.GetString("label_YDirection.Error1"));
            this.label_YDirection.Font = null;
            this.errorProvider1.SetIconAlignment(this.label_YDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_YDirection.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.label_YDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_YDirection.IconAlignment1"))));
            this.errorProvider2.SetIconPadding(this.label_YDirection, ((int)(resources.GetObject("label_YDirection.IconPadding"))));
            this.errorProvider1.SetIconPadding(this.label_YDirection, ((int)(resources.GetObject("label_YDirection.IconPadding1"))));
            this.label_YDirection.Name = "label_YDirection";
            // 
            // label_XDirection
            // 
            this.label_XDirection.AccessibleDescription = null;
            this.label_XDirection.AccessibleName = null;
            resources.ApplyResources(this.label_XDirection, "label_XDirection");
            this.errorProvider2.SetError(this.label_XDirection, resources.GetString("label_XDirection.Error"));
            this.errorProvider1.SetError(this.label_XDirection, resources.GetString("label_XDirection.Error1"));
            this.label_XDirection.Font = null;
            this.errorProvider2.SetIconAlignment(this.label_XDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_XDirection.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this.label_XDirection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_XDirection.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.label_XDirection, ((int)(resources.GetObject("label_XDirection.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.label_XDirection, ((int)(resources.GetObject("label_XDirection.IconPadding1"))));
            this.label_XDirection.Name = "label_XDirection";
            // 
            // radioButton_Customized
            // 
            this.radioButton_Customized.AccessibleDescription = null;
            this.radioButton_Customized.AccessibleName = null;
            resources.ApplyResources(this.radioButton_Customized, "radioButton_Customized");
            this.radioButton_Customized.BackgroundImage = null;
            this.errorProvider1.SetError(this.radioButton_Customized, resources.GetString("radioButton_Customized.Error"));
            this.errorProvider2.SetError(this.radioButton_Customized, resources.GetString("radioButton_Customized.Error1"));
            this.radioButton_Customized.Font = null;
            this.errorProvider1.SetIconAlignment(this.radioButton_Customized, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButton_Customized.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.radioButton_Customized, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButton_Customized.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.radioButton_Customized, ((int)(resources.GetObject("radioButton_Customized.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.radioButton_Customized, ((int)(resources.GetObject("radioButton_Customized.IconPadding1"))));
            this.radioButton_Customized.Name = "radioButton_Customized";
            this.radioButton_Customized.UseVisualStyleBackColor = true;
            this.radioButton_Customized.CheckedChanged += new System.EventHandler(this.RadioButton_Customized_CheckedChanged);
            // 
            // radioButton_Parallel
            // 
            this.radioButton_Parallel.AccessibleDescription = null;
            this.radioButton_Parallel.AccessibleName = null;
            resources.ApplyResources(this.radioButton_Parallel, "radioButton_Parallel");
            this.radioButton_Parallel.BackgroundImage = null;
            this.errorProvider1.SetError(this.radioButton_Parallel, resources.GetString("radioButton_Parallel.Error"));
            this.errorProvider2.SetError(this.radioButton_Parallel, resources.GetString("radioButton_Parallel.Error1"));
            this.radioButton_Parallel.Font = null;
            this.errorProvider1.SetIconAlignment(this.radioButton_Parallel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButton_Parallel.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.radioButton_Parallel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButton_Parallel.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.radioButton_Parallel, ((int)(resources.GetObject("radioButton_Parallel.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.radioButton_Parallel, ((int)(resources.GetObject("radioButton_Parallel.IconPadding1"))));
            this.radioButton_Parallel.Name = "radioButton_Parallel";
            this.radioButton_Parallel.UseVisualStyleBackColor = true;
            this.radioButton_Parallel.CheckedChanged += new System.EventHandler(this.RadioButton_Parallel_CheckedChanged);
            // 
            // radioButton_Orthogonal
            // 
            this.radioButton_Orthogonal.AccessibleDescription = null;
            this.radioButton_Orthogonal.AccessibleName = null;
            resources.ApplyResources(this.radioButton_Orthogonal, "radioButton_Orthogonal");
            this.radioButton_Orthogonal.BackgroundImage = null;
            this.radioButton_Orthogonal.Checked = true;
            this.errorProvider1.SetError(this.radioButton_Orthogonal, resources.GetString("radioButton_Orthogonal.Error"));
            this.errorProvider2.SetError(this.radioButton_Orthogonal, resources.GetString("radioButton_Orthogonal.Error1"));
            this.radioButton_Orthogonal.Font = null;
            this.errorProvider1.SetIconAlignment(this.radioButton_Orthogonal, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButton_Orthogonal.IconAlignment"))));
            this.errorProvider2.SetIconAlignment(this.radioButton_Orthogonal, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButton_Orthogonal.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this.radioButton_Orthogonal, ((int)(resources.GetObject("radioButton_Orthogonal.IconPadding"))));
            this.errorProvider2.SetIconPadding(this.radioButton_Orthogonal, ((int)(resources.GetObject("radioButton_Orthogonal.IconPadding1"))));
            this.radioButton_Orthogonal.Name = "radioButton_Orthogonal";
            this.radioButton_Orthogonal.TabStop = true;
            this.radioButton_Orthogonal.UseVisualStyleBackColor = true;
            this.radioButton_Orthogonal.CheckedChanged += new System.EventHandler(this.RadioButton_Orthogonal_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            resources.ApplyResources(this.errorProvider2, "errorProvider2");
            // 
            // GridTypeProperty
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox_Direction);
            this.Controls.Add(this.groupBox_Interval);
            this.errorProvider2.SetError(this, resources.GetString("$this.Error"));
            this.errorProvider1.SetError(this, resources.GetString("$this.Error1"));
            this.Font = null;
            this.errorProvider2.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment1"))));
            this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.errorProvider2.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding1"))));
            this.Name = "GridTypeProperty";
            this.Load += new System.EventHandler(this.GridType1Property_Load);
            this.groupBox_Interval.ResumeLayout(false);
            this.groupBox_Interval.PerformLayout();
            this.groupBox_Direction.ResumeLayout(false);
            this.groupBox_Direction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox_Interval;
        private System.Windows.Forms.GroupBox groupBox_Direction;
        private System.Windows.Forms.RadioButton radioButton_Customized;
        private System.Windows.Forms.RadioButton radioButton_Parallel;
        private System.Windows.Forms.RadioButton radioButton_Orthogonal;
        private System.Windows.Forms.TextBox textBox_YDirection;
        private System.Windows.Forms.TextBox textBox_XDirection;
        private System.Windows.Forms.Label label_YDirection;
        private System.Windows.Forms.Label label_XDirection;
        private System.Windows.Forms.Button button_YDirection;
        private System.Windows.Forms.Button button_XDirection;
        private System.Windows.Forms.TextBox textBox_XInterval;
        private System.Windows.Forms.Label label_XInterval;
        private System.Windows.Forms.TextBox textBox_YInterval;
        private System.Windows.Forms.Label label_YInterval;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider2;
    }
}
