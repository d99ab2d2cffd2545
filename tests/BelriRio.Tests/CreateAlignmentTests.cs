/*
 * Tests for CHNCREATEALIGNMENT on copies of alignment.dwg, picking a curve by its handle and
 * driving the dialog. Run hooks WinForms Application.Idle; the handler waits for a visible
 * CreateAlignmentUI, unhooks itself, lets the test's fill callback set controls found by name, and
 * clicks the named button. The handler is also removed in finally, so it cannot outlive the run if
 * the dialog never showed. The tests then check the new alignment, its elements and the curves
 * left in the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace BelriRio.Tests
{
    [Collection("host")]
    public class CreateAlignmentTests
    {
        /// <summary>Runs CHNCREATEALIGNMENT picking the handle; once the dialog shows, fill fills it and it is closed with the button named.</summary>
        static string Run(string pick, Action<Func<string, Control>> fill, string button)
        {
            // The handler is declared first, set to null, so the lambda can refer to itself when
            // it unhooks.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<CreateAlignmentUI>().FirstOrDefault();
                // Idle fires many times before the dialog is shown; returning until it is visible
                // keeps the fill from running on a form that is not yet up.
                if (form == null || !form.Visible) return;
                // Unhooking before filling keeps later idle events from filling and clicking a
                // second time.
                System.Windows.Forms.Application.Idle -= idle;
                // Find searches nested controls too; [0] throws if no control has the name, which
                // fails the test.
                fill(name => form.Controls.Find(name, true)[0]);
                ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            };
            System.Windows.Forms.Application.Idle += idle;
            // HostFixture.Run returns only after the command ends, so the dialog is filled by the
            // idle handler during this call.
            try { return HostFixture.Run("CHNCREATEALIGNMENT", pick); }
            finally { System.Windows.Forms.Application.Idle -= idle; }
        }

        /// <summary>
        /// Read again on each use, so it is always the database of the copy opened last.
        /// </summary>
        static Database Db { get { return AcadApp.DocumentManager.MdiActiveDocument.Database; } }

        [Fact]
        public void ChainOfLinesAndArcsBecomesAnAlignmentAndTheSourcesAreErased()
        {
            HostFixture.OpenCopy("alignment.dwg");
            Run("110", c =>
            {
                ((ComboBox)c("Site")).SelectedIndex = 1;
                c("AlignName").Text = "Main Road";
                c("Layer").Text = "C-ROAD";
                c("StartingStation").Text = "1000";
                ((CheckBox)c("Erase")).Checked = true;
            }, "OK");

            var a = Db.Objects.OfType<Alignment>().Single();
            Assert.Equal(new[] { "Main Road", "C-ROAD" }, new[] { a.Name, a.Layer });
            Assert.Equal(Db.Objects.OfType<Site>().Single().ObjectId, a.SiteId);
            // The third argument is the number of decimal places compared.
            Assert.Equal(1000, a.StartingStation, 6);
            // line, free arc fitted between the lines, line, line from the polyline, fixed arc
            var e = a.Elements;
            Assert.Equal(new[] { false, true, false, false, true }, e.Select(x => x.IsArc).ToArray());
            // Each arc is a quarter circle of radius 50, so its length is 2π·50/4 = 25π, about
            // 78.54.
            Assert.Equal(new[] { 100, Math.PI * 25, 100, 100, Math.PI * 25 }, e.Select(x => x.Length).ToArray(), new Tol());
            Assert.Equal(2, e[1].Constraint);
            Assert.Equal(50, e[1].Radius, 6);
            Assert.Equal(50, e[4].Radius, 6);
            Assert.True(e[4].Clockwise);
            // The chain has to start at (0,0) and end at (300,100), to within six decimal places.
            Assert.Equal(0, e[0].Start.GetDistanceTo(new Autodesk.AutoCAD.Geometry.Point2d(0, 0)), 6);
            Assert.Equal(0, e[4].End.GetDistanceTo(new Autodesk.AutoCAD.Geometry.Point2d(300, 100)), 6);
            // the chain's pieces are gone; the unconnected line and the other layer's line stay
            Assert.Equal(new[] { "115", "116" }, Db.Objects.OfType<Curve>().Where(x => !(x is Alignment)).Select(x => x.Handle.ToString()).ToArray());
        }

        /// <summary>
        /// Compares doubles to an absolute tolerance of 1e-6 for sequence asserts.
        /// </summary>
        class Tol : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return Math.Abs(x - y) < 1e-6; }
            /// <summary>
            /// Every value hashes to 0, so any two values that are within tolerance also have equal
            /// hashes.
            /// </summary>
            public int GetHashCode(double x) { return 0; }
        }

        [Fact]
        public void CancelInTheDialogLeavesTheDrawingAsItWasAndUnhighlighted()
        {
            HostFixture.OpenCopy("alignment.dwg");
            Run("112", c => { }, "Cancel");
            Assert.Empty(Db.Objects.OfType<Alignment>());
            // All 7 curves of the drawing are counted, so the picked pieces are not left
            // highlighted after the cancel.
            Assert.Equal(7, Db.Objects.OfType<Curve>().Count(x => !x.IsHighlighted));
        }

        [Fact]
        public void PiecesNotLongerThanTheMinimumLengthAreLeftOut()
        {
            HostFixture.OpenCopy("alignment.dwg");
            // With a minimum of 90, the 100-long lines stay and the arcs, about 78.54 long, are
            // left out.
            Run("112", c => { ((CheckBox)c("CheckLen")).Checked = true; c("MinLen").Text = "90"; }, "OK");
            var a = Db.Objects.OfType<Alignment>().Single();
            // Three lines are left out of the five pieces.
            Assert.Equal(3, a.Elements.Count);
            Assert.DoesNotContain(a.Elements, x => x.IsArc);
            // the sources stay when erase is not ticked
            Assert.Equal(7, Db.Objects.OfType<Curve>().Count(x => !(x is Alignment)));
        }

        [Fact]
        public void InADrawingInFeetTheMinimumLengthIsTakenInFeet()
        {
            HostFixture.OpenCopy("alignment.dwg");
            // Both the drawing unit and the coordinate unit are set to feet on this copy only; the
            // next test opens a new copy.
            Db.CivilSettings.DrawingUnits = Autodesk.AECC.Interop.Land.AeccDrawingUnitType.aecc13DwgUnitFeet;
            Db.CivilSettings.Unit.Value = Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.aecc13CoordUnitFeet;
            // Had the 90 been converted by the meter-foot factor, the limit would be about 27.4 or
            // 295, leaving 5 or 0 elements, so 3 shows that it is compared in feet.
            Run("112", c => { ((CheckBox)c("CheckLen")).Checked = true; c("MinLen").Text = "90"; }, "OK");
            // the lines are 100 feet long, the arcs 78.5
            Assert.Equal(3, Db.Objects.OfType<Alignment>().Single().Elements.Count);
        }
    }
}
