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
    /// Drop-down editor offering the anchor component names from
    /// LP_GlobalVars._ListOfAnchorComponent, leaving out the name of the line being edited.
    /// </summary>
    internal class ListBoxEditorAC : UITypeEditor
    {
        // Field to hold the listbox control
        private ListBox listBox;
        private IWindowsFormsEditorService service;

        public ListBoxEditorAC()
        {
            // One list box is built per editor instance and reused on every edit, so its items are
            // rebuilt in EditValue before each drop-down.
            listBox = new ListBox();
            listBox.BorderStyle = BorderStyle.None;
            listBox.Items.Clear();
            listBox.BeginUpdate();
            foreach (string Item in LP_GlobalVars._ListOfAnchorComponent)
            {
                listBox.Items.Add(Item);
            }

            listBox.EndUpdate();

            // Set the size of the editor to accomodate all the strings in the list box
            listBox.Size = new Size(10, listBox.Font.Height * listBox.Items.Count);

            // Add the event handler - called when the selection in the listbox changes
            listBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
        }

        /// <summary>
        /// The context instance must be a LineProp; any other instance type makes the cast throw.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            LineProp mat = (LineProp)context.Instance;
            var pdc = mat.Properties;
            // If the Name resource is not among the properties, IndexOf returns -1 and the indexer
            // below fails.
            int indexProperty = pdc.IndexOf(Properties.Resources.Name);
            // The line's name is read from the property's DefaultValue, not from its current
            // value.
            string linePropName = (string)pdc[indexProperty].DefaultValue;
            listBox.Items.Clear();

            // Prevent duplication of line name
            foreach (string Item in LP_GlobalVars._ListOfAnchorComponent)
            {
                // Comparison is exact and case-sensitive, so only an identical string is left out.
                if (linePropName != Item)
                {
                    listBox.Items.Add(Item);
                }
            }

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
            // Clearing the service after closing makes later selection changes, such as those from
            // refilling the list, do nothing until EditValue fetches it again.
            if (null != service)
            {
                service.CloseDropDown();
                service = null;
            }
        }
    }
}
