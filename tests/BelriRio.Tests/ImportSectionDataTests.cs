/*
 * Runs CHNIMPORTSECTIONDATA on a copy of sections.dwg and checks the point file, the log and the
 * TIN surface the import makes. Import fills both dialogs from an Application.Idle handler that
 * walks all open forms on each tick. A step counter makes each dialog be filled once and in order:
 * the main dialog first, then the set-up dialog it opens. The tests differ only in the option
 * buttons and the data files they pass to Import.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelriRio.Tests
{
    [Collection("host")]
    public class ImportSectionDataTests
    {
        /// <summary>
        /// Runs CHNIMPORTSECTIONDATA on sections.dwg as a user would: sets the folders in the Set up
        /// dialog, picks alignment CL (in the first of two sites), the two data files, the surface
        /// name and the option buttons, clicks Import and answers No to the message. Returns the
        /// folder that holds the point file and the log.
        /// </summary>
        static string Import(string surface, string distOption, string elevOption, string grd = "sections_grd.txt", string elev = "sections_elev.txt")
        {
            HostFixture.OpenCopy("sections.dwg");
            // A new folder for each run, so the Single() file lookups cannot match files left by
            // an earlier run.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            int step = 0;
            EventHandler idle = (s, e) =>
            {
                // The forms are copied first, since acting on a form can open or close others
                // while the loop runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    Func<string, Control> find = name => form.Controls.Find(name, true)[0];
                    if (form is ImportSetUpDlg && step == 1)
                    {
                        step = 2;
                        find("PointFilePathTextBox").Text = Path.Combine(folder, "points");
                        find("LogFilePathTextBox").Text = Path.Combine(folder, "log");
                        ((Button)find("OKButton")).PerformClick();
                    }
                    else if (form is ImportSectionData && step == 0)
                    {
                        // Set before SetUp is clicked, because that click shows the set-up dialog
                        // and the handler must find step 1 there.
                        step = 1;
                        find("AlignComboBox").Text = "CL";
                        find("GrdFileTextBox").Text = Path.Combine(HostFixture.DataDir, grd);
                        find("ElevFileTextBox").Text = Path.Combine(HostFixture.DataDir, elev);
                        find("SurfTextBox").Text = surface;
                        ((RadioButton)find(distOption)).Checked = true;
                        ((RadioButton)find(elevOption)).Checked = true;
                        ((Button)find("SetUpButton")).PerformClick();
                        // Reached only after the set-up dialog has closed and its click has
                        // returned; Import then runs the import and its message box.
                        step = 3;
                        ((Button)find("ImportButton")).PerformClick();
                    }
                    else if (form.GetType().Name.Contains("MessageBox"))
                        form.DialogResult = DialogResult.No;
                }
            };
            Application.Idle += idle;
            try { HostFixture.Run("CHNIMPORTSECTIONDATA"); }
            finally { Application.Idle -= idle; }
            // 3 shows the main dialog's handler ran through to the Import click.
            Assert.Equal(3, step);
            return folder;
        }

        [Fact]
        public void ImportWritesThePointFileAndLogAndMakesTheSurface()
        {
            string folder = Import("SecTest", "RelDistOptBtn", "RelElevOptBtn");
            // cumulative distances and heights: left offsets from the first line of each block,
            // right offsets from the second; station 60 is not in the elevation file
            string[] points = File.ReadAllLines(Directory.GetFiles(Path.Combine(folder, "points"), "AlignSectionDataPortTool_*.txt").Single());
            // 12 points, 1000 to 1011, four for each station at x 1000, 1020 and 1040.
            Assert.Equal(12, points.Length);
            // Relative: distances 5 and 10 add up to 5 and 15, and heights -0.5 and -1 from 50 add
            // up to 49.5 and 48.5. The right side runs the other way in Y: 1995 and 1985 at 50.5
            // and 51.5.
            Assert.Equal(new[] { " 1000 1000.0000 2005.0000 49.5000", " 1001 1000.0000 2015.0000 48.5000", " 1002 1000.0000 1995.0000 50.5000", " 1003 1000.0000 1985.0000 51.5000" }, points.Take(4));
            Assert.Equal(" 1011 1040.0000 1985.0000 54.0000", points[11]);
            string log = File.ReadAllText(Path.Combine(folder, "log", "AlignSectionDataPortTool_Log.txt"));
            Assert.Contains("Alignment: CL", log);
            Assert.Contains("line  10, station 60.00 is not in elevation data file", log);

            string list = HostFixture.Run("LIST");
            Assert.Contains("TINSURFACE layer=0 name=SecTest description=SectionDataImport_Surface points=1000,2005,49.5;", list);
            // 12 triangles, with elevations from 48.5 to 54.
            Assert.Contains("triangles=12 elevations=48.5..54", list);
            var surface = (Autodesk.Civil.DatabaseServices.Surface)C13NApplication.AeccXDocument.Surfaces["SecTest"];
            // Halfway between station 0 at 49.5 and station 20 at 50.5 along Y = 2005, the surface
            // gives 50.
            Assert.Equal(50.0, surface.FindElevationAtXY(1010, 2005), 9);
        }

        [Fact]
        public void DistancesFromTheCenterLineAndHeightsFromTheCenterElevation()
        {
            string folder = Import("SecAbs", "AbsDistOptBtn", "AbsElevOptBtn");
            string[] points = File.ReadAllLines(Directory.GetFiles(Path.Combine(folder, "points")).Single());
            // Absolute: 10 is a distance from the centre line, giving 2010 rather than 2015, and
            // -1 is a height from 50, giving 49.0.
            Assert.Equal(new[] { " 1000 1000.0000 2005.0000 49.5000", " 1001 1000.0000 2010.0000 49.0000", " 1002 1000.0000 1995.0000 50.5000", " 1003 1000.0000 1990.0000 51.0000" }, points.Take(4));
        }

        [Fact]
        public void AValueThatIsNotANumberIsLoggedAndItsLineLeftOut()
        {
            string grd = Path.GetTempFileName(), elev = Path.GetTempFileName();
            // Only the last value on station 40's right-side line becomes "abc".
            File.WriteAllText(grd, File.ReadAllText(Path.Combine(HostFixture.DataDir, "sections_grd.txt")).Replace("40\n5 -0.5 10 -1\n5 0.5 10 1", "40\n5 -0.5 10 -1\n5 0.5 10 abc"));
            File.WriteAllText(elev, "0 50\nabc 51.5\n20 51\n40 52.5\n");
            string folder = Import("SecBad", "RelDistOptBtn", "RelElevOptBtn", grd, elev);
            string log = File.ReadAllText(Path.Combine(folder, "log", "AlignSectionDataPortTool_Log.txt"));
            Assert.Contains("Error  1: line  2 of the elevation data file has a non-numeric value: abc", log);
            Assert.Contains("Error  1: line  9 of the section data file has a non-numeric value: abc", log);
            // the right side of station 40 is left out; every other line makes the surface
            Assert.Contains("name=SecBad description=SectionDataImport_Surface points=1000,2005,49.5;1000,2015,48.5;1000,1995,50.5;1000,1985,51.5;1020,2005,50.5;1020,2015,49.5;1020,1995,51.5;1020,1985,52.5;1040,2005,52;1040,2015,51 triangles=10", HostFixture.Run("LIST"));
        }
    }
}
