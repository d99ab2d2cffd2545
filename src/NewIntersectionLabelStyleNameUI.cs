/*
 * Dialog asking for a new label style name, prefilled from a resource string. Leaving the text box
 * runs the caller's validator and an empty-name check; a failure cancels the focus change and
 * shows an error icon. The Cancel button does not cause validation, so the dialog can be dismissed
 * with any text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace BelriRio {
    public class NewIntersectionLabelStyleNameUI : Form {
        public delegate bool NameValidator(string name);
        NameValidator validateName;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxNewName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// validateName must return false for names to reject; a rejection shows the name-exists
        /// message.
        /// </summary>
        public NewIntersectionLabelStyleNameUI(NameValidator validateName) {
            InitializeComponent();
            this.validateName = validateName;
            textBoxNewName.Text = Properties.Resources.Str_NewLabelStyle;
        }
        public string NewStyleName {
            get {
                return textBoxNewName.Text;
            }
            set {
                textBoxNewName.Text = value;
            }
        }
        /// <summary>
        /// The validator runs first, so it also receives an empty string; the empty check only
        /// gives its own message when the validator accepts.
        /// </summary>
        private void TextBoxNewName_ValidateStyleName(object sender, CancelEventArgs e) {
            if (!validateName(textBoxNewName.Text)) {
                e.Cancel = true;
                string msg = Properties.Resources.Str_NewLabelStyle_NameExist;
                errorProvider1.SetError(textBoxNewName, msg);
                return;
            }
            if (textBoxNewName.Text.Length == 0) {
                e.Cancel = true;
                string msg = Properties.Resources.Str_NewLabelStyle_NameEmpty;
                errorProvider1.SetError(textBoxNewName, msg);
            }
        }
        /// <summary>
        /// Clears the error icon once the text has passed both checks.
        /// </summary>
        private void TextBoxNewName_Validated(object sender, EventArgs e) {
            errorProvider1.SetError(textBoxNewName, string.Empty);
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewIntersectionLabelStyleNameUI));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxNewName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = null;
            this.buttonOk.AccessibleName = null;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackgroundImage = null;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.errorProvider1.SetError(this.buttonOk, resources.GetString("buttonOk.Error"));
            this.buttonOk.Font = null;
            this.errorProvider1.SetIconAlignment(this.buttonOk, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonOk.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonOk, ((int)(resources.GetObject("buttonOk.IconPadding"))));
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errorProvider1.SetError(this.buttonCancel, resources.GetString("buttonCancel.Error"));
            this.buttonCancel.Font = null;
            this.errorProvider1.SetIconAlignment(this.buttonCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonCancel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonCancel, ((int)(resources.GetObject("buttonCancel.IconPadding"))));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxNewName
            // 
            this.textBoxNewName.AccessibleDescription = null;
            this.textBoxNewName.AccessibleName = null;
            resources.ApplyResources(this.textBoxNewName, "textBoxNewName");
            this.textBoxNewName.BackgroundImage = null;
            this.errorProvider1.SetError(this.textBoxNewName, resources.GetString("textBoxNewName.Error"));
            this.textBoxNewName.Font = null;
            this.errorProvider1.SetIconAlignment(this.textBoxNewName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxNewName.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.textBoxNewName, ((int)(resources.GetObject("textBoxNewName.IconPadding"))));
            this.textBoxNewName.Name = "textBoxNewName";
            this.textBoxNewName.Validated += new System.EventHandler(this.TextBoxNewName_Validated);
            this.textBoxNewName.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxNewName_ValidateStyleName);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.errorProvider1.SetError(this.label1, resources.GetString("label1.Error"));
            this.label1.Font = null;
            this.errorProvider1.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // NewIntersectionLabelStyleNameUI
            // 
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxNewName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Font = null;
            this.Icon = null;
            this.Name = "NewIntersectionLabelStyleNameUI";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
