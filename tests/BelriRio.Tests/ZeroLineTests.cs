/*
 * Runs the CHNZEROLINE command in a host drawing and answers its forms from Application.Idle
 * handlers, which fire while the forms are shown during the command. The first test fills the
 * CreateZeroLine form and AutoCAD's color, linetype and lineweight dialogs. It then checks the
 * drawn polylines against both surfaces' elevations and checks the layer listing. The second test
 * removes one surface and expects only a message box. Each handler is detached in a finally block
 * so it cannot act during later commands.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using ColorDialog = Autodesk.AutoCAD.Windows.ColorDialog;
using Autodesk.AutoCAD.Windows;
using Autodesk.Civil.DatabaseServices;
using Xunit;

namespace BelriRio.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one at a time, so these tests never drive the shared
    /// host at the same moment.
    /// </summary>
    [Collection("host")]
    public class ZeroLineTests
    {
        /// <summary>Selects an item of one of AutoCAD's list dialogs and clicks OK.</summary>
        static void Choose(Form dialog, string item)
        {
            ((ListBox)dialog.Controls.Find("List", true)[0]).SelectedItem = item;
            ((Button)dialog.Controls.Find("OK", true)[0]).PerformClick();
        }

        /// <summary>
        /// zeroline.dwg: EG flat at 50, FG a plane rising across it (z = 40 + 0.1x + 0.1y). The dialog
        /// keeps EG and FG and the new ZERO_LINE layer, takes red, DASHED and 0.50 mm from AutoCAD's
        /// dialogs, and Create draws the line where the surfaces meet.
        /// </summary>
        [Fact]
        public void CreateDrawsTheLineWhereTheSurfacesMeet()
        {
            HostFixture.OpenCopy("zeroline.dwg");
            bool filled = false;
            EventHandler idle = (s, e) =>
            {
                // When no form is open this is null, every type test below fails, and the tick
                // does nothing.
                var form = Application.OpenForms.Cast<Form>().LastOrDefault();
                Func<string, Button> button = name => (Button)form.Controls.Find(name, true)[0];
                if (form is ColorDialog) Choose(form, "red");
                else if (form is LinetypeDialog) Choose(form, "DASHED");
                else if (form is LineWeightDialog) Choose(form, "0.50 mm");
                else if (form is CreateZeroLine && !filled)
                {
                    // Set before the clicks so that later idle ticks, while the form is still
                    // open, do not repeat them; the assert after the run also uses it to prove the
                    // form appeared.
                    filled = true;
                    Assert.Equal(new[] { "EG", "FG", "ZERO_LINE" }, new[] { "ExistSurface", "FinishedSurface", "SelLayer" }.Select(n => form.Controls.Find(n, true)[0].Text));
                    // Each click opens one of AutoCAD's dialogs, which the branches above answer
                    // through Choose.
                    button("SelColor").PerformClick();
                    button("SelLineType").PerformClick();
                    button("SelLineWeight").PerformClick();
                    button("Create").PerformClick();
                }
            };
            Application.Idle += idle;
            try { HostFixture.Run("CHNZEROLINE"); }
            finally { Application.Idle -= idle; }
            Assert.True(filled);

            var db = HostApplicationServices.WorkingDatabase;
            var eg = db.Objects.OfType<Surface>().Single(x => x.Name == "EG");
            var fg = db.Objects.OfType<Surface>().Single(x => x.Name == "FG");
            Assert.Equal(2, db.Objects.OfType<Surface>().Count());
            var lines = db.Objects.OfType<Polyline>().ToList();
            Assert.NotEmpty(lines);
            foreach (var line in lines)
            {
                Assert.Equal("ZERO_LINE", line.Layer);
                // Index 1 is red in the AutoCAD Color Index.
                Assert.Equal(1, line.Color.ColorIndex);
                Assert.Equal("DASHED", line.Linetype);
                Assert.Equal(LineWeight.LineWeight050, line.LineWeight);
                for (int i = 0; i < line.NumberOfVertices; i++)
                {
                    var p = line.GetPoint2dAt(i);
                    // Both surfaces must give the same elevation, to six decimal places, at every
                    // vertex, so each vertex lies where they meet.
                    Assert.Equal(eg.FindElevationAtXY(p.X, p.Y), fg.FindElevationAtXY(p.X, p.Y), 6);
                }
            }
            // the line crosses the whole overlap of the two surfaces, from FG's west edge to its south edge
            Assert.Equal(90 * Math.Sqrt(2), lines.Sum(l => l.Length), 6);
            // The layer keeps its own color 4, Continuous and 30, so the red, DASHED and 0.50 mm
            // chosen in the dialogs are set on the polylines only.
            Assert.Contains("LAYER name=ZERO_LINE color=4 linetype=Continuous lineweight=30", HostFixture.Run("LIST"));
        }

        /// <summary>A zero line needs two surfaces: with one, the code's message shows and no dialog opens.</summary>
        [Fact]
        public void OneSurfaceShowsTheMessage()
        {
            HostFixture.OpenCopy("zeroline.dwg");
            // Leaves EG as the drawing's only surface.
            C13NApplication.AeccXDocument.Surfaces.Remove("FG");
            const string onlyOne = "The drawing has only one surface. Add another surface to create a zero line.";
            string message = null;
            bool dialog = false;
            EventHandler idle = (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The flag accumulates over ticks, so a CreateZeroLine shown on any tick fails
                    // the test.
                    dialog |= form is CreateZeroLine;
                    if (!form.GetType().Name.Contains("MessageBox")) continue;
                    // The text is read from the form's private string fields, and only a field
                    // equal to onlyOne counts; otherwise message becomes null.
                    message = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string))
                        .Select(f => (string)f.GetValue(form)).FirstOrDefault(v => v == onlyOne);
                    // Closing the modal box lets the command return.
                    form.DialogResult = DialogResult.OK;
                }
            };
            Application.Idle += idle;
            try { HostFixture.Run("CHNZEROLINE"); }
            finally { Application.Idle -= idle; }
            Assert.Equal(onlyOne, message);
            Assert.False(dialog);
            // Without a second surface the command must not create the ZERO_LINE layer.
            Assert.DoesNotContain("ZERO_LINE", HostFixture.Run("LIST"));
        }
    }
}
