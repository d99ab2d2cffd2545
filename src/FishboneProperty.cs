/*
 * A user control that collects two settings: a whole-number count from a spin box and a positive
 * vertical spacing from a text box wrapped in NumericTextBox. Load sets the defaults (5 and
 * "5.000") and creates that wrapper, so VerticalInterval and the validation handlers depend on
 * Load having run. Validating rejects spacing at or below zero and flags it through the
 * ErrorProvider, and Validated clears the flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace BelriRio
{
	public class FishboneProperty : System.Windows.Forms.UserControl
	{
		#region プロパティ

		/// <summary>
		/// 等分数を取得する
		/// </summary>
		public int DividingNumber
		{
			get
			{
				// InitializeComponent sets Maximum to Int32.MaxValue, so this conversion stays in
				// range.
				return Convert.ToInt32(this.numericUpDown_Number.Value);
			}
		}

		/// <summary>
		/// 横取先の間隔（垂直方向）を取得する。
		/// </summary>
		public double VerticalInterval
		{
			get
			{
				return this.verticalInterval.DoubleValue;
			}
		}

		#endregion

		/// <summary>
		/// Stays null until Load runs.
		/// </summary>
		NumericTextBox verticalInterval;

		#region 生成

		/// <summary>
		/// 唯一のコンストラクタ
		/// </summary>
		public FishboneProperty()
		{
			InitializeComponent();
		}

		#endregion

		#region 状態の変化＜ユーザ操作によるもの＞

		private void FishboneProperty_Load(object sender, System.EventArgs e)
		{
			this.numericUpDown_Number.Value = 5;
			this.textBox_Vertical.Text      = "5.000";

			// 垂直方向の間隔に対して適用を行う
			this.verticalInterval = new NumericTextBox( this.textBox_Vertical );
			return;
		}

		/// <summary>
		/// 距離の数値が負値にならないかどうか検証する
		/// </summary>
		private void TextBox_Vertical_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Zero is rejected as well as negatives, so "0.000" cancels here.
			if ( this.verticalInterval.DoubleValue <= 0.0 ) {
				// Cancelling keeps focus in the text box until a positive value is entered.
				e.Cancel = true;
				// Selecting the whole text lets the user type over the bad value.
				this.verticalInterval.TextBox.Select( 0, this.verticalInterval.TextBox.Text.Length );
				string str = Properties.Resources.ErrorNegativeValue;
				this.errorProvider1.SetError( this.verticalInterval.TextBox, str );
			}
			return;
		}

		/// <summary>
		/// 数値が適切になったのでエラーを消す
		/// </summary>
		private void TextBox_Vertical_Validated(object sender, System.EventArgs e)
		{
			// An empty string removes the error icon.
			this.errorProvider1.SetError( this.verticalInterval.TextBox, string.Empty );
			return;
		}

		#endregion

		#region 破棄

		/// <summary>
		/// 破棄する
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(this.components != null) {
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
			return;
		}

		#endregion

		#region デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FishboneProperty));
			this.label_Number = new System.Windows.Forms.Label();
			this.numericUpDown_Number = new System.Windows.Forms.NumericUpDown();
			this.label_Vertical = new System.Windows.Forms.Label();
			this.textBox_Vertical = new System.Windows.Forms.TextBox();
			this.groupBox_Interval = new System.Windows.Forms.GroupBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Number)).BeginInit();
			this.groupBox_Interval.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// label_Number
			// 
			this.label_Number.AccessibleDescription = null;
			this.label_Number.AccessibleName = null;
			resources.ApplyResources(this.label_Number, "label_Number");
			this.errorProvider1.SetError(this.label_Number, resources.GetString("label_Number.Error"));
			this.label_Number.Font = null;
			this.errorProvider1.SetIconAlignment(this.label_Number, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_Number.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.label_Number, ((int)(resources.GetObject("label_Number.IconPadding"))));
			this.label_Number.Name = "label_Number";
			// 
			// numericUpDown_Number
			// 
			this.numericUpDown_Number.AccessibleDescription = null;
			this.numericUpDown_Number.AccessibleName = null;
			resources.ApplyResources(this.numericUpDown_Number, "numericUpDown_Number");
			this.errorProvider1.SetError(this.numericUpDown_Number, resources.GetString("numericUpDown_Number.Error"));
			this.numericUpDown_Number.Font = null;
			this.errorProvider1.SetIconAlignment(this.numericUpDown_Number, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("numericUpDown_Number.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.numericUpDown_Number, ((int)(resources.GetObject("numericUpDown_Number.IconPadding"))));
			this.numericUpDown_Number.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.numericUpDown_Number.Name = "numericUpDown_Number";
			// 
			// label_Vertical
			// 
			this.label_Vertical.AccessibleDescription = null;
			this.label_Vertical.AccessibleName = null;
			resources.ApplyResources(this.label_Vertical, "label_Vertical");
			this.errorProvider1.SetError(this.label_Vertical, resources.GetString("label_Vertical.Error"));
			this.label_Vertical.Font = null;
			this.errorProvider1.SetIconAlignment(this.label_Vertical, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label_Vertical.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.label_Vertical, ((int)(resources.GetObject("label_Vertical.IconPadding"))));
			this.label_Vertical.Name = "label_Vertical";
			// 
			// textBox_Vertical
			// 
			this.textBox_Vertical.AccessibleDescription = null;
			this.textBox_Vertical.AccessibleName = null;
			resources.ApplyResources(this.textBox_Vertical, "textBox_Vertical");
			this.textBox_Vertical.BackgroundImage = null;
			this.errorProvider1.SetError(this.textBox_Vertical, resources.GetString("textBox_Vertical.Error"));
			this.textBox_Vertical.Font = null;
			this.errorProvider1.SetIconAlignment(this.textBox_Vertical, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBox_Vertical.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.textBox_Vertical, ((int)(resources.GetObject("textBox_Vertical.IconPadding"))));
			this.textBox_Vertical.Name = "textBox_Vertical";
			this.textBox_Vertical.Validated += new System.EventHandler(this.TextBox_Vertical_Validated);
			this.textBox_Vertical.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Vertical_Validating);
			// 
			// groupBox_Interval
			// 
			this.groupBox_Interval.AccessibleDescription = null;
			this.groupBox_Interval.AccessibleName = null;
			resources.ApplyResources(this.groupBox_Interval, "groupBox_Interval");
			this.groupBox_Interval.BackgroundImage = null;
			this.groupBox_Interval.Controls.Add(this.textBox_Vertical);
			this.groupBox_Interval.Controls.Add(this.numericUpDown_Number);
			this.groupBox_Interval.Controls.Add(this.label_Number);
			this.groupBox_Interval.Controls.Add(this.label_Vertical);
			this.errorProvider1.SetError(this.groupBox_Interval, resources.GetString("groupBox_Interval.Error"));
			this.groupBox_Interval.Font = null;
			this.errorProvider1.SetIconAlignment(this.groupBox_Interval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox_Interval.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.groupBox_Interval, ((int)(resources.GetObject("groupBox_Interval.IconPadding"))));
			this.groupBox_Interval.Name = "groupBox_Interval";
			this.groupBox_Interval.TabStop = false;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			resources.ApplyResources(this.errorProvider1, "errorProvider1");
			// 
			// FishboneProperty
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox_Interval);
			this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
			this.Font = null;
			this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "FishboneProperty";
			this.Load += new System.EventHandler(this.FishboneProperty_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Number)).EndInit();
			this.groupBox_Interval.ResumeLayout(false);
			this.groupBox_Interval.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Label label_Number;
		private System.Windows.Forms.NumericUpDown numericUpDown_Number;
		private System.Windows.Forms.Label label_Vertical;
		private System.Windows.Forms.TextBox textBox_Vertical;
		private System.Windows.Forms.GroupBox groupBox_Interval;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.ComponentModel.IContainer components;
		#endregion
	}
}
