using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRio
{
    /// <summary>
    /// A details ListView that can hold controls in its cells. An embedded control becomes a child of
    /// the list view and is kept over its cell (column, row) as the list scrolls, resizes or repaints;
    /// it is taken away when its row leaves the list.
    /// </summary>
    public class ListViewEx : ListView
    {
        private const int WM_PAINT = 0x000F;

        private class EmbeddedControl
        {
            public Control Control;
            public int Column;
            public ListViewItem Item;
            public DockStyle Dock;
        }

        private readonly List<EmbeddedControl> embeddedControls = new List<EmbeddedControl>();

        public void AddEmbeddedControl(Control c, int col, int row)
        {
            AddEmbeddedControl(c, col, row, DockStyle.Fill);
        }

        public void AddEmbeddedControl(Control c, int col, int row, DockStyle dock)
        {
            // A control placed again (its rows were rebuilt) moves to its new cell.
            embeddedControls.RemoveAll(ec => ec.Control == c);
            embeddedControls.Add(new EmbeddedControl { Control = c, Column = col, Item = Items[row], Dock = dock });
            if (c.Parent != this)
                Controls.Add(c);
            c.BringToFront();
            PlaceEmbeddedControls();
        }

        /// <summary>The cell's rectangle: the row's top and height, the column's left and width.</summary>
        private Rectangle CellBounds(ListViewItem item, int col)
        {
            Rectangle row = item.Bounds;
            int left = row.Left;
            for (int i = 0; i < col; i++)
                left += Columns[i].Width;
            return new Rectangle(left, row.Top, Columns[col].Width, row.Height);
        }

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
                Rectangle rc = CellBounds(ec.Item, ec.Column);
                switch (ec.Dock)
                {
                    case DockStyle.Top:
                        rc.Height = ec.Control.Height;
                        break;
                    case DockStyle.Bottom:
                        rc.Y = rc.Bottom - ec.Control.Height;
                        rc.Height = ec.Control.Height;
                        break;
                    case DockStyle.Left:
                        rc.Width = ec.Control.Width;
                        break;
                    case DockStyle.Right:
                        rc.X = rc.Right - ec.Control.Width;
                        rc.Width = ec.Control.Width;
                        break;
                    case DockStyle.None:
                        rc.Size = ec.Control.Size;
                        break;
                }
                ec.Control.Bounds = rc;
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT && View == View.Details)
                PlaceEmbeddedControls();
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

namespace BelriRio.PlanDraftTools
{
    public class ListViewEx : BelriRio.ListViewEx { }
}

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    public class ListViewEx : BelriRio.ListViewEx { }
}
