/*
 * Keeps highlight glyphs for curves on screen and redraws them after view changes. Add wraps each
 * curve in a glyph inside a Transient, shows it, and tracks it so Clear can later remove every
 * one. The constructor subscribes to the view-final-change event of a singleton manager.
 * Dispose(true) unsubscribes and clears, so Dispose must be called to stop the redraws and take
 * the glyphs off screen.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.GraphicsSystem;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Internal.Reactors;
using Autodesk.AutoCAD.Internal.Utility;
using mwg = Autodesk.AutoCAD.Windows;
using mrx = Autodesk.AutoCAD.Runtime;
using BelriRio.Lib;
using Transient = BelriRio.Lib.Transient;

namespace BelriRio
{
    public class IntersectionRegionHighlight : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Every transient currently shown; Clear removes each one from display and then empties
        /// the list.
        /// </summary>
        private List<Transient> transients = new List<Transient>();

        public IntersectionRegionHighlight()
        {
            var vm = ViewFinalChangeEventManager.Instance();
            vm.SendViewFinalChange += ViewFinalChange;
        }

        ~IntersectionRegionHighlight()
        {
            Dispose(false);
        }

        public void Add(Curve curve)
        {
            var glyph = new HighlightGlyph(curve);
            var transient = new Transient(glyph);
            transient.UpdateDisplay();
            transients.Add(transient);
        }

        public void Clear()
        {
            foreach (var transient in transients)
            {
                transient.RemoveDisplay();
            }
            transients.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ViewFinalChange(Object sender, ViewChangeEventArgs e)
        {
            // Redraws only when the active database's lineweight display is off; otherwise the
            // transients are left as they are.
            if (!C13NApplication.ActiveAcadDatabase.LineWeightDisplay)
            {
                foreach (var transient in transients)
                {
                    transient.UpdateDisplay();
                }
            }
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Unsubscribing and removing the display happen only through Dispose(); the finalizer
            // path only sets the flag.
            if (disposing)
            {
                var vm = ViewFinalChangeEventManager.Instance();
                vm.SendViewFinalChange -= ViewFinalChange;
                Clear();
            }

            disposed = true;
        }
    }
}
