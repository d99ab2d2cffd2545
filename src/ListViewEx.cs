using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRio
{
    /// <summary>
    /// A details ListView whose cells can hold controls: an embedded control is a child of the list
    /// and is kept over its cell (column, row) when the list scrolls, resizes or its columns change;
    /// it goes away with its row.
    /// </summary>
    public partial class ListViewEx : ListView
    {
        private class EmbeddedControl
        {
            public Control Control;
            public int Column;
            public ListViewItem Item;
            public DockStyle Dock;
        }

        private readonly List<EmbeddedControl> embeddedControls = new List<EmbeddedControl>();

        public void AddEmbeddedControl(Control c, int col, int row, DockStyle dock)
        {
            embeddedControls.Add(new EmbeddedControl { Control = c, Column = col, Item = Items[row], Dock = dock });
            Controls.Add(c);
            PlaceEmbeddedControls();
        }

        /// <summary>
        /// Puts each control on its cell, docked inside it; a control whose row was removed is taken
        /// out of the list.
        /// </summary>
        private void PlaceEmbeddedControls()
        {
            foreach (EmbeddedControl ec in embeddedControls.ToArray())
            {
                if (ec.Item.ListView != this)
                {
                    embeddedControls.Remove(ec);
                    Controls.Remove(ec.Control);
                    continue;
                }

                Rectangle row = ec.Item.Bounds;
                int left = row.Left;
                for (int i = 0; i < ec.Column; i++)
                {
                    left += Columns[i].Width;
                }
                Rectangle cell = new Rectangle(left, row.Top, Columns[ec.Column].Width, row.Height);

                switch (ec.Dock)
                {
                    case DockStyle.Left:
                        cell.Width = ec.Control.Width;
                        break;
                    case DockStyle.Right:
                        cell.X = cell.Right - ec.Control.Width;
                        cell.Width = ec.Control.Width;
                        break;
                    case DockStyle.Top:
                        cell.Height = ec.Control.Height;
                        break;
                    case DockStyle.Bottom:
                        cell.Y = cell.Bottom - ec.Control.Height;
                        cell.Height = ec.Control.Height;
                        break;
                    case DockStyle.None:
                        cell.Size = ec.Control.Size;
                        break;
                }
                ec.Control.Bounds = cell;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // WM_PAINT: the rows may have moved (scrolled, removed).
            if (m.Msg == 0x000F)
            {
                PlaceEmbeddedControls();
            }
            base.WndProc(ref m);
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            PlaceEmbeddedControls();
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            PlaceEmbeddedControls();
        }
    }
}
