/*
 * Property-grid editor that lets the user pick a file name through an Open File dialog.
 * GetEditStyle offers the modal editor only for writable properties on a real instance. EditValue
 * then opens the dialog prefilled with the current value and returns the chosen name.
 */
using System;
using System.Windows;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace BelriRio
{
    public class UIFilenameEditor : UITypeEditor
    {
        public UIFilenameEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // show the modal editor only if the property is not read-only
            if ((context != null) && (context.Instance != null))
            {
                // Read-only properties get no editor button.
                if (context.PropertyDescriptor.IsReadOnly)
                    return UITypeEditorEditStyle.None;
                else
                    return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Makes the property grid re-query every property after an edit.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without context, provider or instance, the base editor's behaviour is used instead
            // of opening the dialog.
            if ((context == null) || (provider == null) || (context.Instance == null))
                return base.EditValue(provider, value);
            FileDialog dlg = new OpenFileDialog();
            dlg.Title = "Select Station Filename";
            // A non-string value leaves the dialog without a prefilled name.
            dlg.FileName = value as string;
            dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
                value = dlg.FileName;
            // Cancelling returns the original value, so the property stays unchanged.
            return value;
        }
    }

}
