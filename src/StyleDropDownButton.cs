/*
 * Wraps a DropDownButton as a style menu. It adds New, Copy, Edit, Pick and Delete items with
 * resource icons and texts, and selects index 0. Each item's handler is forwarded to a matching
 * public event. The original sender and arguments pass through, and with no subscriber nothing
 * happens.
 */
using System;

namespace BelriRio {
    public class StyleDropDownButton {
        /// <summary>
        /// The items are added before index 0 is selected, so the selection is made on a filled
        /// menu.
        /// </summary>
        public StyleDropDownButton(DropDownButton dropDownButton) {
            DropDownButton = dropDownButton;
            AddDropDownItems();
            DropDownButton.SetCurrentItemIndex(0);
        }
        /// <summary>
        /// Each is raised by its matching menu item's handler, with that handler's sender and
        /// arguments unchanged.
        /// </summary>
        public event EventHandler CreateStyle;
        public event EventHandler CopyStyle;
        public event EventHandler EditStyle;
        public event EventHandler PickStyle;
        public event EventHandler DeleteStyle;
        public DropDownButton DropDownButton { get; private set; }
        /// <summary>
        /// Set once by AddDropDownItems and read-only from outside.
        /// </summary>
        public System.Windows.Forms.ToolStripItem ItemNewStyle { get; private set; }
        public System.Windows.Forms.ToolStripItem ItemCopyStyle { get; private set; }
        public System.Windows.Forms.ToolStripItem ItemEditStyle { get; private set; }
        public System.Windows.Forms.ToolStripItem ItemPickStyle { get; private set; }
        public System.Windows.Forms.ToolStripItem ItemDeleteStyle { get; private set; }
        /// <summary>
        /// Each icon resource is converted with ToBitmap and paired with its text and forwarding
        /// handler; the call order here is the order the items are added.
        /// </summary>
        private void AddDropDownItems() {
            var imgNew = Properties.Resources.IMG_Style_Create_New.ToBitmap();
            ItemNewStyle = DropDownButton.AddMenuItem(Properties.Resources.Str_StyleDropDownButton_CreateNew, imgNew, OnNewStyle);
            var imgCopy = Properties.Resources.IMG_Style_Create_Copy.ToBitmap();
            ItemCopyStyle = DropDownButton.AddMenuItem(Properties.Resources.Str_StyleDropDownButton_Copy, imgCopy, OnCopyStyle);
            var imgEdit = Properties.Resources.IMG_Style_Edit.ToBitmap();
            ItemEditStyle = DropDownButton.AddMenuItem(Properties.Resources.Str_StyleDropDownButton_Edit, imgEdit, OnEditStyle);
            var imgPick = Properties.Resources.IMG_Generic_Pick_Object.ToBitmap();
            ItemPickStyle = DropDownButton.AddMenuItem(Properties.Resources.Str_StyleDropDownButton_Pick, imgPick, OnPickStyle);
            var imgDel = Properties.Resources.IMG_Style_Delete.ToBitmap();
            ItemDeleteStyle = DropDownButton.AddMenuItem(Properties.Resources.Str_StyleDropDownButton_Delete, imgDel, OnDeleteStyle);
        }
        private void OnNewStyle(object sender, EventArgs args) {
            // The handler is copied to a local before the null check, so a subscriber removed
            // between check and call cannot leave a null delegate being invoked; the other four
            // handlers follow the same pattern.
            var eventCreate = CreateStyle;
            if (eventCreate != null) {
                eventCreate(sender, args);
            }
        }
        private void OnCopyStyle(object sender, EventArgs args) {
            var eventCopy = CopyStyle;
            if (eventCopy != null) {
                eventCopy(sender, args);
            }
        }
        private void OnEditStyle(object sender, EventArgs args) {
            var eventEdit = EditStyle;
            if (eventEdit != null) {
                eventEdit(sender, args);
            }
        }
        private void OnPickStyle(object sender, EventArgs args) {
            var eventPick = PickStyle;
            if (eventPick != null) {
                eventPick(sender, args);
            }
        }
        private void OnDeleteStyle(object sender, EventArgs args) {
            var eventDel = DeleteStyle;
            if (eventDel != null) {
                eventDel(sender, args);
            }
        }
    }
}
