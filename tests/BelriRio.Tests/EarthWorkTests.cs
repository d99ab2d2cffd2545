/*
 * Tests for CHNEARTHWORK: each test opens a copy of an earthwork drawing, runs the command with
 * typed answers followed by SAVE to a temporary file, and checks the saved drawing's lines, which
 * give each entity's kind, layer, xdata, text and position. Run hooks Application.Idle: whenever
 * the settings dialog is visible, it hands that dialog's EO_Setting to the test's callback and
 * clicks OK; otherwise it fills the main dialog once. Tests that change settings put them back to
 * spacing 10 and flags 0 in finally blocks, so later tests start from those values. Sum adds up
 * the volume labels, and Boundary and WholeSurface set up the two usual runs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelriRio.EarthWork;
using Xunit;
using WinForms = System.Windows.Forms.Application;

namespace BelriRio.Tests
{
    /// <summary>
    /// CHNEARTHWORK on earthwork.dwg: EG and FG over 0..100 x 0..70 with FG - EG = 0.1(x - 50), and
    /// the closed boundary polyline 103 (12,8 88,5 93,40 60,62 15,50). Inside the boundary the
    /// exact volumes are fill 3705.839 and cut 3025.956; over the whole surface 8750 each.
    /// </summary>
    [Collection("host")]
    public class EarthWorkTests
    {
        [Fact]
        public void AnArcClosingTheBoundaryIsTakenAsTheSameArcElsewhereInIt()
        {
            // boundaries 104 and 105 are one region, 104 closed by its arc and 105 starting with it
            Func<string, double> fill = boundary =>
            {
                // Each call opens its own copy, so the two boundaries are measured on the same
                // untouched drawing.
                HostFixture.OpenCopy("earthwork.dwg");
                // The answers are the boundary's handle and then the base point 5,5.
                return Sum(Run((form, control) =>
                {
                    ((ComboBox)control("cbxLayerName")).SelectedItem = "EG@FG";
                    Click(control, "cmdSetStatTableRange");
                    ((RadioButton)control("radCenter")).Checked = true;
                    Click(control, "cmdOK");
                }, s => { }, boundary, "5,5"), "EW-FILL");
            };
            // Both boundaries must give the same fill to within 0.01.
            Assert.Equal(fill("105"), fill("104"), tolerance: 0.01);
        }

        [Fact]
        public void TheSymbolTableHeadsEachColumnWithWhatItHolds()
        {
            HostFixture.OpenCopy("earthwork.dwg");
            // Holds the settings object that was changed, so finally can set LabelPointFlag back
            // even when an assert fails.
            EO_Setting edited = null;
            try
            {
                string[] drawing = Run((form, control) =>
                {
                    ((ComboBox)control("cbxLayerName")).SelectedItem = "EG@FG";
                    Click(control, "cmdSetStatTableRange");
                    Click(control, "cmdEarthWorkSetting");
                    Click(control, "cmdOK");
                }, s => { edited = s; s.LabelPointFlag = 1; }, "103");
                // Cells appear as row:column:text; row 1 must carry the four headings in this
                // order.
                Assert.Contains(drawing, l => l.StartsWith("ACAD_TABLE ") && l.Contains(" layer=EW-SYMBOL ")
                    && l.Contains(";1:0:Symbol;1:1:Existing Elevation;1:2:Finished Elevation;1:3:Cut/Fill Height;"));
            }
            finally
            {
                if (edited != null) edited.LabelPointFlag = 0;
            }
        }

        /// <summary>
        /// Runs CHNEARTHWORK with the typed answers; once the dialog shows, fill sets it up and clicks
        /// its buttons, and the settings dialog, when it shows, gets settings applied and OK. Returns
        /// the saved drawing's lines.
        /// </summary>
        static string[] Run(Action<EarthWorkConstructionPlanUI, Func<string, Control>> fill, Action<EO_Setting> settings, params string[] answers)
        {
            // Set on the first fill, so the main dialog is not filled again while it stays open,
            // for example after Grid lines keeps it shown.
            bool filled = false;
            // The settings dialog is checked first because the main dialog stays visible beneath
            // it, and filled would otherwise keep it from being answered.
            EventHandler idle = (s, e) =>
            {
                var dialog = WinForms.OpenForms.OfType<EarthWorkSettingUI>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    // The callback changes the very object the grid edits, so OK applies those
                    // values.
                    settings((EO_Setting)dialog.SettingGrid.SelectedObject);
                    dialog.cmdOK.PerformClick();
                    return;
                }
                var form = WinForms.OpenForms.OfType<EarthWorkConstructionPlanUI>().FirstOrDefault(f => f.Visible);
                if (form == null || filled) return;
                filled = true;
                fill(form, name => form.Controls.Find(name, true)[0]);
            };
            WinForms.Idle += idle;
            // A unique name keeps tests from reading one another's saved output.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dwg");
            // SAVE comes after all the answers, so the file holds the drawing as the command left
            // it.
            try { HostFixture.Run(new[] { "CHNEARTHWORK" }.Concat(answers).Concat(new[] { "SAVE " + file }).ToArray()); }
            finally { WinForms.Idle -= idle; }
            // Fails a run in which the main dialog never showed, whose output would otherwise go
            // unchecked.
            Assert.True(filled);
            return File.ReadAllLines(file);
        }

        static void Click(Func<string, Control> control, string name) { ((Button)control(name)).PerformClick(); }

        /// <summary>The sum of the volume labels on a layer (fill "+v", cut "-v").</summary>
        static double Sum(string[] drawing, string layer)
        {
            // The spaces around the layer name keep " layer=EW-CUT " from also matching
            // EW-CUTFILL. Abs turns a cut label such as -683.59 into 683.59. A label on the layer
            // with no leading sign leaves the group empty, and double.Parse then throws.
            return drawing.Where(l => l.StartsWith("TEXT ") && l.Contains(" layer=" + layer + " "))
                .Sum(l => Math.Abs(double.Parse(Regex.Match(l, @" text=([-+][\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Runs the pair EG@FG inside boundary 103 and lets click finish the dialog.
        /// </summary>
        static string[] Boundary(Action<Func<string, Control>> click)
        {
            HostFixture.OpenCopy("earthwork.dwg");
            return Run((form, control) =>
            {
                ((ComboBox)control("cbxLayerName")).SelectedItem = "EG@FG";
                Click(control, "cmdSetStatTableRange");
                click(control);
            }, s => { }, "103");
        }

        [Fact]
        public void InsideTheBoundaryTheGridLabelsAndCellVolumesAddUpToTheVolumeBetweenTheSurfaces()
        {
            // base point: the boundary's lower right corner (93,5), so grid lines at x = 13..83, y = 15..55
            string[] drawing = Boundary(control => Click(control, "cmdOK"));
            // The xdata that every drawn entity of the EG@FG pair carries, placed in the line
            // between the layer and the rest.
            const string tag = " xdata=1001:BELRIRIO_EARTHWORK|1000:EarthWork:EG@FG ";
            // The grid line x = 53 starts on the boundary's bottom edge from (12,8) to (88,5): y =
            // 8 − 3·41/76 ≈ 6.38.
            Assert.Contains(drawing, l => l.StartsWith("LWPOLYLINE ") && l.Contains(" layer=EW-GRID" + tag + "vertices=53,6.38"));
            // The grid line y = 15 is clipped by the left edge (15,50)–(12,8) at x = 12 + 3·7/42 =
            // 12.5, and by the right edge (88,5)–(93,40) at x = 88 + 5·10/35 ≈ 89.4286.
            Assert.Contains(drawing, l => l.Contains(" layer=EW-GRID" + tag + "vertices=12.5,15;89.428571428571431,15"));
            // node 23,15: EG 100.46, FG 97.76, cut 2.70
            Assert.Contains(drawing, l => l.Contains(" layer=EW-EG" + tag + "text=100.46 position=23.2,14.8,0"));
            Assert.Contains(drawing, l => l.Contains(" layer=EW-FG" + tag + "text=97.76 position=23.2,15.2,0"));
            Assert.Contains(drawing, l => l.Contains(" layer=EW-CUTFILL" + tag + "text=-2.70 position=22.8,15.2,0"));
            // a cell cut by the boundary at its vertex 88,5 on the bottom grid line
            Assert.Contains(drawing, l => l.Contains(" layer=EW-FILL" + tag + "text=+203.27 position=88,10,0"));
            // Cells clipped by the boundary count only their part inside it, so the labels still
            // add up to the exact volumes.
            Assert.Equal(3705.839, Sum(drawing, "EW-FILL"), tolerance: 0.1);
            Assert.Equal(3025.956, Sum(drawing, "EW-CUT"), tolerance: 0.1);
            // the column totals table (fill and cut) and the dimensions of the 9 columns and 6 rows
            Assert.Contains(drawing, l => l.StartsWith("ACAD_TABLE ") && l.Contains("cells=0:0:3705.8;") && l.Contains(";1:0:Fill;2:0:3026.0;") && l.Contains(";3:0:Cut"));
            // Nine column dimensions plus six row dimensions make 15.
            Assert.Equal(15, drawing.Count(l => l.StartsWith("DIMENSION ") && l.Contains(" layer=EW-STATAXIS" + tag)));
            Assert.DoesNotContain(drawing, l => l.StartsWith("TINVOLUMESURFACE "));
        }

        [Fact]
        public void OverTheWholeSurfaceFromASetBasePointWithTheSpacingSetInTheSettings()
        {
            HostFixture.OpenCopy("earthwork.dwg");
            EO_Setting edited = null;
            try
            {
                string[] drawing = Run((form, control) =>
                {
                    ((RadioButton)control("radCenter")).Checked = true;
                    Click(control, "cmdEarthWorkSetting");
                    Click(control, "cmdOK");
                }, s => { edited = s; s.XSpace = 20; s.YSpace = 20; }, "5,5");
                // grid from 5,5 by 20 over the surface's 0..100 x 0..70: lines x = -15..105, y = -15..85
                Assert.Contains(drawing, l => l.Contains(" layer=EW-GRID linetype=Continuous xdata=1001:BELRIRIO_EARTHWORK|1000:EarthWork:EG@FG vertices=-15,-15;-15,5"));
                // The node (45,25) is labelled with its EG value, placed 0.2 right of and 0.2
                // below the node.
                Assert.Contains(drawing, l => l.Contains(" layer=EW-EG xdata=1001:BELRIRIO_EARTHWORK|1000:EarthWork:EG@FG text=100.90 position=45.2,24.8,0"));
                // Fill lies where x > 50: 70 · ∫₅₀¹⁰⁰ 0.1(x − 50) dx = 70 · 125 = 8750; the cut is
                // the mirror of it.
                Assert.Equal(8750, Sum(drawing, "EW-FILL"), tolerance: 0.1);
                Assert.Equal(8750, Sum(drawing, "EW-CUT"), tolerance: 0.1);
                Assert.Contains(drawing, l => l.StartsWith("ACAD_TABLE ") && l.Contains("cells=0:0:8750.0;") && l.Contains(";2:0:8750.0;"));
                Assert.DoesNotContain(drawing, l => l.StartsWith("TINVOLUMESURFACE "));
            }
            finally
            {
                // Puts the spacing back to 10 so later tests get their usual grid.
                if (edited != null) { edited.XSpace = 10; edited.YSpace = 10; }
            }
        }

        [Fact]
        public void DrawingAnotherPairLeavesTheFirstPairsDimensionsAndTablesShown()
        {
            string[] first = Boundary(control => Click(control, "cmdOK"));
            // Run opens no drawing of its own, so the second pair, FG@EG, is drawn into the
            // drawing the first run left.
            string[] drawing = Run((form, control) =>
            {
                ((ComboBox)control("cbxLayerName")).SelectedItem = "FG@EG";
                Click(control, "cmdSetStatTableRange");
                Click(control, "cmdOK");
            }, s => { }, "103");
            // Counts the first pair's entities that are not marked invisible.
            Func<string[], int> shown = lines => lines.Count(l => l.Contains("|1000:EarthWork:EG@FG ") && !l.Contains(" invisible="));
            Assert.Equal(shown(first), shown(drawing));
        }

        [Fact]
        public void DrawingAgainReplacesWhatWasDrawnForThePair()
        {
            // Grid lines draws and keeps the dialog; OK draws again and closes
            string[] drawing = Boundary(control => { Click(control, "cmdDrawGridLine"); Click(control, "cmdOK"); });
            Assert.Equal(3705.839, Sum(drawing, "EW-FILL"), tolerance: 0.1);
            // Drawing twice does not double the labels, because the second drawing replaces the
            // first.
            Assert.Equal(61, drawing.Count(l => l.Contains(" layer=EW-EG ")));
            // Vertical lines x = 13..83 (8) plus horizontal lines y = 15..55 (5) make 13, the
            // count of a single drawing.
            Assert.Equal(13, drawing.Count(l => l.Contains(" layer=EW-GRID ")));
            // the totals tables drawn first are deleted
            Assert.Equal(2, drawing.Count(l => l.StartsWith("ACAD_TABLE ")));
        }

        /// <summary>The whole surface from the base point 0,0 with square cells of the spacing, by the formula.</summary>
        static string[] WholeSurface(double space, int formula, string drawing = "earthwork.dwg")
        {
            // Opens a fresh copy; the settings are put back to 10 and 0 in finally even when Run
            // throws.
            HostFixture.OpenCopy(drawing);
            EO_Setting edited = null;
            try
            {
                return Run((form, control) =>
                {
                    ((RadioButton)control("radCenter")).Checked = true;
                    Click(control, "cmdEarthWorkSetting");
                    Click(control, "cmdOK");
                }, s => { edited = s; s.XSpace = s.YSpace = space; s.NearArithmeticFlag = formula; }, "0,0");
            }
            finally
            {
                if (edited != null) { edited.XSpace = edited.YSpace = 10; edited.NearArithmeticFlag = 0; }
            }
        }

        [Fact]
        public void CellsOfAFractionalAreaGetTheirWholeVolumeByTheFourPrismFormula()
        {
            // At a spacing of 12.5, 70/12.5 = 5.6, so the top row of cells covers only part of a
            // cell.
            string[] drawing = WholeSurface(12.5, 0);
            // The cell 0..12.5 has heights −5 at x = 0 and −3.75 at x = 12.5; their mean of −4.375
            // times the area 156.25 gives −683.59, labelled at the cell's centre.
            Assert.Contains(drawing, l => l.Contains(" layer=EW-CUT ") && l.Contains(" text=-683.59 position=6.25,6.25,0"));
            // The partial top row still brings the total fill to 8750.
            Assert.Equal(8750, Sum(drawing, "EW-FILL"), tolerance: 0.1);
        }

        [Fact]
        public void ACellFilledAtTwoOppositeCornersGetsItsFillAndCutByTheFourPrismFormula()
        {
            // split either way into two triangles, the square's fill and cut are 25 each
            string[] drawing = WholeSurface(10, 0, "earthwork-saddle.dwg");
            Assert.Equal(25, Sum(drawing, "EW-FILL"), tolerance: 0.01);
            Assert.Equal(25, Sum(drawing, "EW-CUT"), tolerance: 0.01);
        }

        [Fact]
        public void CellsWithAZeroCornerGetTheirVolumeByTheThreePrismFormula()
        {
            // the nodes on x = 50 have a cut/fill height of 0
            string[] drawing = WholeSurface(10, 1);
            Assert.Equal(8750, Sum(drawing, "EW-FILL"), tolerance: 0.1);
            Assert.Equal(8750, Sum(drawing, "EW-CUT"), tolerance: 0.1);
        }
    }
}
