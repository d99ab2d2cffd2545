using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BelriRio.UiClasses
{
    /// <summary>
    /// Drop-down editor offering the line end anchor points from
    /// LP_GlobalVars._ListOfAnchorPointLineEnd; no entry is filtered out.
    /// </summary>
    internal class ListBoxEditorAPE : UITypeEditor
    {
        // Field to hold the listbox control
        private ListBox listBox;
        private IWindowsFormsEditorService service;

        /// <summary>
        /// The list is filled here only to size the control; EditValue refills it, so later changes
        /// to the global list still show up.
        /// </summary>
        public ListBoxEditorAPE()
        {
            listBox = new ListBox();
            listBox.BorderStyle = BorderStyle.None;
            listBox.Items.Clear();
            listBox.BeginUpdate();

            foreach (string Item in LP_GlobalVars._ListOfAnchorPointLineEnd)
            {
                listBox.Items.Add(Item);
            }

            listBox.EndUpdate();

            // Set the size of the editor to accomodate all the strings in the list box
            listBox.Size = new Size(10, listBox.Font.Height * listBox.Items.Count);

            // Add the event handler - called when the selection in the listbox changes
            listBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Refilling on each edit picks up the current contents of the global list.
            listBox.Items.Clear();
            listBox.BeginUpdate();
            foreach (string Item in LP_GlobalVars._ListOfAnchorPointLineEnd)
            {
                listBox.Items.Add(Item);
            }
            listBox.EndUpdate();

            // Fetched after the refill, whose clearing can raise the selection handler. Without
            // the editor service no drop-down is shown and the incoming value is kept.
            service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service != null)
            {
                // Drop the listbox down
                service.DropDownControl(listBox);

                // If a value is selected then return this value
                if (listBox.SelectedItem != null)
                {
                    return listBox.SelectedItem;
                }
            }

            // Return the original value if no selection has been made
            return value;
        }

        // Function to determine which editor style to  use.
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a context or instance the choice falls back to the base style.
            if ((context != null) && (context.Instance != null))
            {
                // Read-only properties get no editor button, so they cannot be changed through the
                // list.
                if (context.PropertyDescriptor.IsReadOnly)
                {
                    return UITypeEditorEditStyle.None;
                }

                // Return the DropDown option
                return UITypeEditorEditStyle.DropDown;
            }

            return base.GetEditStyle(context);
        }

        // Function to react to the selection being changed
        private void OnSelectedIndexChanged(Object sender, EventArgs e)
        {
            // Clearing the service after closing makes later selection changes do nothing until
            // EditValue fetches it again.
            if (null != service)
            {
                service.CloseDropDown();
                service = null;
            }
        }
    }
}
