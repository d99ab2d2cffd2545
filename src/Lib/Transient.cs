/*
 * Shows a Glyph as transient graphics. The constructor registers the object with the current
 * TransientManager in DirectShortTerm mode at the OrderMax draw order. UpdateDisplay asks the
 * manager to redraw it after the glyph changes, and RemoveDisplay erases it from the manager.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

namespace BelriRio.Lib
{
    public class Transient : Autodesk.AutoCAD.EditorInput.Transient
    {
        enum DirectShortTermDrawOrder : int
        {
            OrderMin = 128,
            OrderMax = 0x7fffff7f,
        };
        private Glyph glyph;

        public Transient(Glyph glyph)
        {
            this.glyph = glyph;
            AddTransient();
        }

        ~Transient() { }

        public void UpdateDisplay()
        {
            TransientManager tm = TransientManager.CurrentTransientManager;
            IntegerCollection intCol = new IntegerCollection();
            tm.UpdateTransient(this, intCol);
        }

        public void RemoveDisplay()
        {
            EraseTransient();
        }

        protected override void SubViewportDraw(ViewportDraw vd)
        {
            if (glyph == null) return;
            glyph.ViewportDraw(vd);
        }

        protected override Boolean SubWorldDraw(WorldDraw wd)
        {
            // Returning false makes the graphics system call SubViewportDraw for each viewport,
            // where the glyph draws itself; a null glyph draws nothing.
            return false;
        }

        protected override Int32 SubSetAttributes(DrawableTraits traits)
        {
            return 0;
        }

        private void AddTransient()
        {
            TransientManager tm = TransientManager.CurrentTransientManager;
            IntegerCollection intCol = new IntegerCollection();
            tm.AddTransient(this, TransientDrawingMode.DirectShortTerm, (int)DirectShortTermDrawOrder.OrderMax, intCol);
        }

        private void EraseTransient()
        {
            TransientManager tm = TransientManager.CurrentTransientManager;
            IntegerCollection intCol = new IntegerCollection();
            tm.EraseTransient(this, intCol);
        }
    }
}
