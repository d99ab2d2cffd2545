/*
 * Drives the sample line commands through their dialogs with DialogDriver. Its On<T> callbacks
 * fill each dialog as it appears, OnDropDown and OnFileDialog answer pickers opened from the
 * property grid, and it collects message texts and a Done flag. Each test opens a fresh copy of a
 * drawing, runs the command inside the driver's using block, and then reads the sample line groups
 * from the active document's database. Two tests save under a random temp name and reopen, so the
 * checks read what the file stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Xunit;
using static BelriRio.Tests.DialogDriver;

namespace BelriRio.Tests
{
    /// <summary>
    /// CHNSAMPLELINES on samplelines.dwg: alignment Road (tangent to 100, a 90-degree arc of radius
    /// 100 to 257.08, a tangent to 357.08) over surface EG, flat west of x=50 and rising 1:1 east of it.
    /// </summary>
    [Collection("host")]
    public class SampleLinesTests
    {
        /// <summary>
        /// Looked up on every access, so after OPEN it returns the reopened drawing's database
        /// rather than the database of the copy that was saved.
        /// </summary>
        static Database Db { get { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>
        /// Single throws when no group, or more than one group, has the name.
        /// </summary>
        static SampleLineGroup Group(string name) { return Db.Objects.OfType<SampleLineGroup>().Single(g => g.Name == name); }

        /// <summary>
        /// Enumerated through the interop group's SampleLines collection and cast back to
        /// SampleLine. The tests rely on its order, which is by station and not by name.
        /// </summary>
        static SampleLine[] Lines(SampleLineGroup group) { return ((Autodesk.AECC.Interop.Land.AeccSampleLineGroup)group).SampleLines.Cast<SampleLine>().ToArray(); }

        static string Stations(SampleLineGroup group)
        {
            // Rounded to two places and printed with the invariant culture, so 178.54 keeps its
            // dot on any locale and whole stations print bare, as 50.
            return string.Join(" ", Lines(group).Select(l => Math.Round(l.Station, 2).ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void NewGroupGetsLinesAtTheIncrementGeometryPointsArcMidpointAndSlopeChange()
        {
            HostFixture.OpenCopy("samplelines.dwg");
            using (var driver = new DialogDriver()
                .On<GenerateTheSampleLinesUI>(f =>
                {
                    Assert.Equal("Road", Find<ComboBox>(f, "AlignmentComboBox").Text);
                    // Opens the group dialog handled by the second callback; once that dialog
                    // closes, the new group is the one selected here.
                    Click(f, "CreateSampleLineGroupButton");
                    Assert.Equal("Sections", Find<ComboBox>(f, "SampleLineGroupComboBox").Text);
                    var grid = Find<PropertyGrid>(f, "SampleLinesPropertyGrid");
                    // Swaths of 15 left and 25 right give the vertices at y=15 and y=-25 that are
                    // checked after reopening.
                    SetProperty(grid, "Left Swath Width", "15");
                    SetProperty(grid, "Right Swath Width", "25");
                    SetProperty(grid, "Increment", "100");
                    SetProperty(grid, "At Surface Slope Change Points", true);
                    Click(f, "OK");
                })
                .On<CreateSampleLineGroupUI>(f =>
                {
                    Find<TextBox>(f, "GroupName").Text = "Sections";
                    Find<ComboBox>(f, "Layer").Text = "C-ROAD-SAMP";
                    Find<ComboBox>(f, "SampleLineStyle").SelectedItem = "SampleLine";
                    Click(f, "OK");
                }))
            {
                HostFixture.Run("CHNSAMPLELINES");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }

            // Saving and reopening makes the layer, style and line checks read what was written to
            // the file, not what is still held in memory.
            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dwg");
            HostFixture.Run("SAVE " + saved);
            HostFixture.Run("OPEN " + saved);
            var group = Group("Sections");
            Assert.Equal("C-ROAD-SAMP", group.Layer);
            Assert.Equal("SampleLine", group.StyleName);
            // increment 0, 100, 200, 300; geometry points 0, 100, 257.08, 357.08; the arc's midpoint
            // 178.54; the grade's change from flat to 1:1 (45 degrees) at x=50
            Assert.Equal("0 50 100 178.54 200 257.08 300 357.08", Stations(group));
            Assert.All(Lines(group), l => Assert.True(l.LeftSwathWidth == 15 && l.RightSwathWidth == 25));
            // Numbered in station order within the new group, starting at SL-1.
            Assert.Equal("SL-1 SL-2 SL-3 SL-4 SL-5 SL-6 SL-7 SL-8", string.Join(" ", Lines(group).Select(l => l.Name)));
            var at50 = Lines(group).ElementAt(1).Vertices;
            // The line at station 50 lies on the first tangent: vertex 0 is 15 to the left at
            // y=15, and vertex 2 is 25 to the right at y=-25.
            Assert.True(at50[0].IsEqualTo(new Autodesk.AutoCAD.Geometry.Point3d(50, 15, 0)) && at50[2].IsEqualTo(new Autodesk.AutoCAD.Geometry.Point3d(50, -25, 0)));
            // The drawing's existing group SLG-1 keeps its single line at 10.
            Assert.Equal("10", Stations(Group("SLG-1")));
            Assert.DoesNotContain(Db.Objects.OfType<Profile>(), p => p.Name == "Temp_profile");
        }
    
        [Fact]
        public void ImportedStationsGoIntoTheChosenGroupUpToTheFirstStationOffTheAlignment()
        {
            HostFixture.OpenCopy("samplelines.dwg");
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            File.WriteAllText(file, "75.5\n25\n400\n300\n");
            using (var driver = new DialogDriver().On<GenerateTheSampleLinesUI>(f =>
            {
                Assert.Equal("SLG-1", Find<ComboBox>(f, "SampleLineGroupComboBox").Text);
                var grid = Find<PropertyGrid>(f, "SampleLinesPropertyGrid");
                SetProperty(grid, "At Stations from Imported File", true);
                SetProperty(grid, "File Name", file);
                Click(f, "OK");
            }))
            {
                HostFixture.Run("CHNSAMPLELINES");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            // 400 is past the end (357.08): reading stops there, so 300 is not added either
            var group = Group("SLG-1");
            // 10 is the line SLG-1 already had; the imported 75.5 and 25 join it.
            Assert.Equal("10 25 75.5", Stations(group));
            // Lines are listed by station but named in creation order: 75.5, read first, became
            // SL-2, and 25 became SL-3.
            Assert.Equal("SL-1 SL-3 SL-2", string.Join(" ", Lines(group).Select(l => l.Name)));
            // The line at 25 gets a right swath of 30, a value this test never sets in the grid.
            Assert.Equal(30, Lines(group)[1].RightSwathWidth);
        }

        [Fact]
        public void SurfaceAndStationFileChosenInTheGridAreTheOnesSampled()
        {
            HostFixture.OpenCopy("samplelines.dwg");
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            File.WriteAllText(file, "120\n");
            // flag is the grid option to switch on, and item is the property whose editor is
            // opened. choose adds the driver's answer to that editor, and expected holds the
            // stations SLG-1 must then contain.
            Action<string, string, Func<DialogDriver, DialogDriver>, string> run = (flag, item, choose, expected) =>
            {
                using (var driver = choose(new DialogDriver().On<GenerateTheSampleLinesUI>(f =>
                {
                    var grid = Find<PropertyGrid>(f, "SampleLinesPropertyGrid");
                    // Increment 0 and the two options turned off below leave flag as the only
                    // source of new stations.
                    SetProperty(grid, "Increment", "0");
                    SetProperty(grid, "At Horizontal Geometry Points", false);
                    SetProperty(grid, "At Midpoint of Arc Curves", false);
                    SetProperty(grid, flag, true);
                    // Opens the editor for item, which the driver answers with the drop-down
                    // choice or file that choose added.
                    EditProperty(grid, item);
                    Click(f, "OK");
                })))
                {
                    HostFixture.Run("CHNSAMPLELINES");
                    Assert.True(driver.Done);
                    Assert.Empty(driver.Messages);
                }
                Assert.Equal(expected, Stations(Group("SLG-1")));
            };
            // FG (not EG, the first in the list) changes from flat to 1:1 at x=30
            run("At Surface Slope Change Points", "Surface", d => d.OnDropDown("FG"), "10 30");
            // Same opened copy as the run above, so its 30 stays and the file's 120 is added.
            run("At Stations from Imported File", "File Name", d => d.OnFileDialog(file), "10 30 120");
        }

        [Fact]
        public void LandsUseGroupReachesFromTheLeftToTheRightFeatureLineAtTheExistingGroupsStations()
        {
            HostFixture.OpenCopy("landsuse.dwg");
            using (var driver = new DialogDriver().On<CreateLandsUseLabelUI>(f =>
            {
                Assert.Equal("SLG-1", Find<ComboBox>(f, "selectSamplelineGroup").Text);
                // nearest first: ETW at 3.5 on both sides, then the offset baseline's Walk
                Assert.Equal(new[] { "ETW", "Walk" }, Find<ComboBox>(f, "selectLeftFeatureLine").Items.Cast<string>());
                // The left side reaches out to Walk, the farther line, while the right side stops
                // at the nearer ETW.
                Find<ComboBox>(f, "selectLeftFeatureLine").SelectedItem = "Walk";
                Find<ComboBox>(f, "selectRightFeatureLine").SelectedItem = "ETW";
                Click(f, "okButton");
            }))
            {
                HostFixture.Run("CHNLANDSUSELABELS");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }

            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dwg");
            HostFixture.Run("SAVE " + saved);
            HostFixture.Run("OPEN " + saved);
            // A new group with this name holds the result, taking over SLG-1's stations.
            var group = Group("Lands-use Label");
            Assert.Equal("SampleLine", group.StyleName);
            Assert.Equal("StationOffset", group.LabelStyleName);
            Assert.Equal("0 50 100 150 200", Stations(group));
            // left to Walk at 12; right to ETW at 3.5, 5.5 at station 100, and 4.5 between
            Assert.Equal(new[] { 12.0, 12, 12, 12, 12 }, Lines(group).Select(l => Math.Round(l.LeftSwathWidth, 9)));
            // Rounded to nine places so floating error in the computed widths can't fail the exact
            // comparison; 4.5 at 50 and at 150 is halfway between 3.5 and 5.5.
            Assert.Equal(new[] { 3.5, 4.5, 5.5, 4.5, 3.5 }, Lines(group).Select(l => Math.Round(l.RightSwathWidth, 9)));
            foreach (var line in Lines(group))
            {
                ObjectId alignmentId;
                // getSLGId maps each line back to its group and returns the group's alignment
                // through the out parameter.
                Assert.Equal(group.ObjectId, CreateLandsUseLabelUI.getSLGId(line.ObjectId, out alignmentId));
                Assert.Equal(group.AlignmentId, alignmentId);
            }
        }

        [Fact]
        public void ImportWithoutAFileNameSaysSoAndKeepsTheDialogOpen()
        {
            HostFixture.OpenCopy("samplelines.dwg");
            using (var driver = new DialogDriver().On<GenerateTheSampleLinesUI>(f =>
            {
                SetProperty(Find<PropertyGrid>(f, "SampleLinesPropertyGrid"), "At Stations from Imported File", true);
                // With import on and no file name, OK raises the message and leaves the dialog
                // shown; Cancel then closes it so the command can end.
                Click(f, "OK");
                Assert.True(f.Visible);
                Click(f, "Cancel");
            }))
            {
                HostFixture.Run("CHNSAMPLELINES");
                Assert.True(driver.Done);
                Assert.Equal(new[] { "Invalid file name." }, driver.Messages);
            }
        }
    }
}
