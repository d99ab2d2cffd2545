using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRio
{
    /// <summary>
    /// A split button: the main part runs the current menu item, the arrow at its right opens the
    /// menu. Choosing an item from the menu runs it and makes it the current one, whose image the
    /// button shows.
    /// </summary>
    public class DropDownButton : Button
    {
        private const int ArrowWidth = 14;

        private readonly ContextMenuStrip menu = new ContextMenuStrip();
        private ToolStripItem currentItem;
        private bool arrowPressed;

        public DropDownButton()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            menu.ItemClicked += Menu_ItemClicked;
        }

        public ToolStripItem CurrentItem
        {
            get { return currentItem; }
        }

        public ToolStripItem AddMenuItem(string text, Image image, EventHandler onClick)
        {
            return menu.Items.Add(text, image, onClick);
        }

        public void SetCurrentItemIndex(int index)
        {
            SetCurrentMenuItem(menu.Items[index]);
        }

        public void SetCurrentMenuItem(ToolStripItem item)
        {
            currentItem = item;
            Image = item.Image;
            Invalidate();
        }

        private void Menu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SetCurrentMenuItem(e.ClickedItem);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            arrowPressed = mevent.Button == MouseButtons.Left && mevent.X >= Width - ArrowWidth;
            base.OnMouseDown(mevent);
        }

        /// <summary>
        /// A click on the arrow opens the menu below the button; any other click runs the current
        /// item when it is enabled.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (arrowPressed)
            {
                arrowPressed = false;
                menu.Show(this, new Point(0, Height));
            }
            else if (currentItem != null && currentItem.Enabled)
            {
                currentItem.PerformClick();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int x = Width - ArrowWidth / 2 - 3, y = Height / 2 - 1;
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                new[] { new Point(x - 3, y), new Point(x + 4, y), new Point(x, y + 4) });
        }
    }
}
