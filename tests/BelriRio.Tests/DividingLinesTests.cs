/*
 * Runs CHNDIVIDINGLINES with typed picks on a copy of intersection.dwg and checks the polylines it
 * leaves on layer INTERSECTION_DIVIDING_LINES. RunWithDialog hooks Application.Idle before the
 * command starts. On the first idle tick that finds the dialog visible, it unhooks itself, fills
 * the controls through the caller's callback and clicks OK. Boundary asserts that exactly one
 * closed polyline has the expected corners and arcs and hands it back, so each test can treat the
 * remaining polylines as grid lines or fishbone lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using WinForms = System.Windows.Forms.Application;

namespace BelriRio.Tests
{
    /// <summary>
    /// CHNDIVIDINGLINES on a four-leg intersection (intersection.dwg): four alignments crossing at
    /// 0,0, a curb return at each corner; the cross lines are at station 75 (25 from the centre).
    /// </summary>
    [Collection("host")]
    public class DividingLinesTests
    {
        /// <summary>
        /// The first answer after the command is a leg count; the fishbone test puts a 2 before it
        /// to draw the at-least-3-legs message.
        /// </summary>
        static readonly string[] Picks = { "CHNDIVIDINGLINES", "4", "200", "75", "201", "75", "202", "75", "203", "75", "210", "211", "212", "213" };

        /// <summary>Runs typed lines; once the dialog shows, fill sets its controls (found by name) and OK is clicked.</summary>
        static string RunWithDialog(Action<Func<string, object>> fill, IEnumerable<string> lines)
        {
            // Declared null first so the lambda can refer to itself when it unhooks.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = WinForms.OpenForms.OfType<CreateDividingLinesUI>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Unhooked before acting, so the dialog is filled once even if more idle ticks
                // come while fill runs.
                WinForms.Idle -= idle;
                // A control is looked up on the form first, then on the object in its
                // gridTypePropertyControl field.
                Func<string, object> control = name => Field(form, name) ?? Field(Field(form, "gridTypePropertyControl"), name);
                fill(control);
                ((Button)control("button_OK")).PerformClick();
            };
            WinForms.Idle += idle;
            // The finally also unhooks when the dialog never appears, so no later test gets this
            // handler.
            try { return HostFixture.Run(lines.ToArray()); }
            finally { WinForms.Idle -= idle; }
        }

        static object Field(object o, string name)
        {
            var f = o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            // Null when there is no such field, which lets the lookup fall back to the inner
            // control.
            return f == null ? null : f.GetValue(o);
        }

        static List<Polyline> DividingLines()
        {
            return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.Objects.OfType<Polyline>()
                .Where(p => p.Layer == "INTERSECTION_DIVIDING_LINES").ToList();
        }

        /// <summary>The closed boundary: cross lines and curb returns, with a curb arc at each corner.</summary>
        static Polyline Boundary(List<Polyline> lines)
        {
            // Exactly one polyline may be closed.
            var boundary = Assert.Single(lines, p => p.Closed);
            foreach (var corner in new[] { new Point3d(10, 25, 0), new Point3d(25, -10, 0), new Point3d(-10, -25, 0), new Point3d(-25, 10, 0) })
                Assert.Contains(Enumerable.Range(0, boundary.NumberOfVertices), i => boundary.GetPoint3dAt(i).IsEqualTo(corner, new Tolerance(1e-9, 1e-9)));
            // A bulge of tan(π/8) ≈ 0.4142 is a 90° counterclockwise arc (bulge = tan(angle/4));
            // there must be exactly four, one at each corner.
            Assert.Equal(4, Enumerable.Range(0, boundary.NumberOfVertices).Count(i => Math.Abs(boundary.GetBulgeAt(i) - Math.Tan(Math.PI / 8)) < 1e-9));
            return boundary;
        }

        /// <summary>
        /// The extra answers depend on the direction: one pick and a point for orthogonal, two
        /// picks and points for parallel, and a lone point for customized.
        /// </summary>
        [Theory]
        [InlineData("radioButton_Orthogonal", 0.0, 90.0, new[] { "200", "-50,0" })]
        [InlineData("radioButton_Parallel", 0.0, 90.0, new[] { "200", "-50,0", "201", "0,50" })]
        [InlineData("radioButton_Customized", 30.0, 120.0, new[] { "3,4" })]
        public void GridLinesFillTheBoundaryInTheChosenDirections(string direction, double xAngle, double yAngle, string[] answers)
        {
            HostFixture.OpenCopy("intersection.dwg");
            RunWithDialog(control =>
            {
                ((RadioButton)control(direction)).Checked = true;
                ((TextBox)control("textBox_XDirection")).Text = xAngle.ToString();
                ((TextBox)control("textBox_YDirection")).Text = yAngle.ToString();
            }, Picks.Concat(answers));
            var lines = DividingLines();
            var boundary = Boundary(lines);
            var grid = lines.Where(p => p != boundary).ToList();
            // The angle is measured counterclockwise from X and folded mod 180, so both directions
            // of a line agree. A second mod 180 after rounding turns 179.9999999, rounded to 180,
            // into 0.
            Func<Polyline, double> angle = p => Math.Round((p.StartPoint.GetVectorTo(p.EndPoint).GetAngleTo(Vector3d.XAxis, -Vector3d.ZAxis) * 180 / Math.PI) % 180, 6) % 180;
            Assert.All(grid, p => Assert.Contains(angle(p), new[] { xAngle % 180, yAngle % 180 }));
            // GetParameterAtPoint is relied on to throw for a point off the curve, so this checks
            // that both ends of every grid line lie on the boundary.
            Assert.All(grid, p => { boundary.GetParameterAtPoint(p.StartPoint); boundary.GetParameterAtPoint(p.EndPoint); });
            Assert.True(grid.Count(p => angle(p) == xAngle % 180) >= 5 && grid.Count(p => angle(p) == yAngle % 180) >= 5);
            if (direction != "radioButton_Customized")
                Assert.Contains(grid, p => new[] { p.StartPoint, p.EndPoint }.All(q => Math.Abs(q.X - 15) < 1e-9 && Math.Abs(Math.Abs(q.Y) - (20 - Math.Sqrt(75))) < 1e-9));
        }

        [Fact]
        public void FishboneJoinsTheCentreLinesToEachCurbReturn()
        {
            HostFixture.OpenCopy("intersection.dwg");
            var picks = Picks.ToList();
            picks.InsertRange(1, new[] { "2" });
            // 214 goes in before the first curb-return pick to bring up the
            // not-a-valid-curb-return message.
            picks.InsertRange(picks.IndexOf("210"), new[] { "214" });
            string output = RunWithDialog(control => ((ComboBox)control("comboBox_Type")).SelectedIndex = 1, picks);

            Assert.Contains("An intersection needs at least 3 legs.", output);
            Assert.Contains("The object is not a valid curb return.", output);
            var lines = DividingLines();
            var boundary = Boundary(lines);
            var bones = lines.Where(p => p != boundary).ToList();
            // m = 20 - 10/√2 ≈ 12.93 puts the point on a radius-10 arc about m's corner, 20,20, at
            // 45°, which is the arc point nearest the origin.
            double m = 20 - 10 / Math.Sqrt(2);
            foreach (var mid in new[] { new Point3d(m, m, 0), new Point3d(-m, m, 0), new Point3d(-m, -m, 0), new Point3d(m, -m, 0) })
                Assert.Contains(bones, p => p.StartPoint.IsEqualTo(Point3d.Origin) && p.EndPoint.IsEqualTo(mid, new Tolerance(1e-9, 1e-9)));
            // Fishbone lines in all, the boundary not counted.
            Assert.Equal(52, bones.Count);
        }
    }
}
