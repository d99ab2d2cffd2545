using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BelriRio.PlanDraftTools;
using Xunit;
using static BelriRio.Tests.DialogDriver;

namespace BelriRio.Tests
{
    /// <summary>
    /// plans.dwg: a road on an alignment at 36.87 degrees (station s, offset o at 1000+0.8s-0.6o,
    /// 1000+0.6s+0.8o), its corridor (ETW at 3.5, daylight at 8), three view frames on VIEWFRAME
    /// (stations -10..105, 105..205, 205..310, 20 each side) with matchlines at 105 and 205, and on
    /// TOPO a fence at offset 15, a line at offset 40, a culvert across the road at 150, a circle,
    /// texts and a ditch; an EG surface and the corridor's surface "Road Top".
    /// </summary>
    [Collection("host")]
    public class PlanSheetTests
    {
        static Database Db { get { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database; } }

        static Entity[] Visible(Database db) { return db.Objects.OfType<Entity>().Where(e => e.Visible).ToArray(); }

        static bool Near(Point3d p, double x, double y) { return Math.Abs(p.X - x) < 1e-6 && Math.Abs(p.Y - y) < 1e-6; }

        /// <summary>The line joins the two points (either way round).</summary>
        static bool Joins(Line l, double x1, double y1, double x2, double y2)
        {
            return Near(l.StartPoint, x1, y1) && Near(l.EndPoint, x2, y2) || Near(l.StartPoint, x2, y2) && Near(l.EndPoint, x1, y1);
        }

        static bool Inside(Entity e, double x0, double y0, double x1, double y1)
        {
            var x = e.GeometricExtents;
            return x.MinPoint.X > x0 - 1e-6 && x.MinPoint.Y > y0 - 1e-6 && x.MaxPoint.X < x1 + 1e-6 && x.MaxPoint.Y < y1 + 1e-6;
        }

        /// <summary>Opens a copy of plans.dwg, its text changed by edit, in a folder of its own; returns the copy's name.</summary>
        static string OpenPlans(Func<string, string> edit)
        {
            return HostFixture.OpenEdited("plans.dwg", edit);
        }

        /// <summary>Runs CHNSINGLEPLAN on plans.dwg's corridor (edited, if edit is given) and the frame, saving the plan to a new file; returns its name.</summary>
        static string SinglePlan(string frame, Func<string, string> edit = null)
        {
            OpenPlans(edit ?? (s => s));
            string plan = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dwg");
            using (var driver = new DialogDriver()
                .On<CreateSinglePlanUI>(f => Click(f, "SaveTo"))
                .OnFileDialog(plan)
                .On<CreateSinglePlanUI>(f => Click(f, "CreateButton")))
            {
                HostFixture.Run("CHNSINGLEPLAN", "120", frame);
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            return plan;
        }

        /// <summary>
        /// The middle frame, turned: its corner at station 105 on the right stays at 1096,1047 and the
        /// frame runs 100 along x and 40 along y. The plan keeps the clipped fence, the circle and the
        /// corridor's lines, the culvert's part under the road on the layer that is turned off, and
        /// the break lines at both matchlines.
        /// </summary>
        [Fact]
        public void SinglePlanHoldsWhatLiesInsideTheFrameTurnedAlongIt()
        {
            string plan = SinglePlan("131");
            string listed = HostFixture.Run("OPEN " + plan, "LIST");
            Assert.Contains("131 LWPOLYLINE layer=VIEWFRAME vertices=1096,1047;1196,1047;1196,1087;1096,1087 closed=1", listed);
            var all = Visible(Db);
            Assert.DoesNotContain(all, e => e is Autodesk.Civil.DatabaseServices.Surface || e is Autodesk.Civil.DatabaseServices.Alignment || e is DBText);
            Assert.Equal(new[] { "131" }, all.OfType<Polyline>().Select(p => p.Handle.ToString()));
            // Outside the frame only the corridor object and the break lines' ticks (layer 0).
            Assert.All(all.Where(e => !(e is Autodesk.Civil.DatabaseServices.Corridor) && e.Layer != "0"), e => Assert.True(Inside(e, 1096, 1047, 1196, 1087), e.Describe()));
            Assert.Contains(all.OfType<Line>(), l => l.Layer == "TOPO" && Joins(l, 1096, 1082, 1196, 1082));
            Assert.Contains(all.OfType<Circle>(), c => Near(c.Center, 1141, 1055));
            var culvert = all.OfType<Line>().Where(l => Math.Abs(l.StartPoint.X - 1141) < 1e-6 && Math.Abs(l.EndPoint.X - 1141) < 1e-6 && l.Layer != "C-ROAD").ToList();
            Assert.Equal(new[] { "CorridorBoundary:1052-1059", "CorridorBoundary:1075-1082", "UnderCorridor:1059-1075" },
                culvert.Select(l => l.Layer + ":" + Math.Round(Math.Min(l.StartPoint.Y, l.EndPoint.Y)) + "-" + Math.Round(Math.Max(l.StartPoint.Y, l.EndPoint.Y))).OrderBy(s => s));
            Assert.True(Db.Objects.OfType<LayerTableRecord>().Single(l => l.Name == "UnderCorridor").IsOff);
            var road = all.OfType<Line>().Where(l => l.Layer == "C-ROAD").ToList();
            Assert.Equal(1096, road.Min(l => Math.Min(l.StartPoint.X, l.EndPoint.X)), 6);
            Assert.Equal(1196, road.Max(l => Math.Max(l.StartPoint.X, l.EndPoint.X)), 6);
            Assert.Equal(10, all.OfType<Line>().Count(l => l.Layer == "0"));
        }

        /// <summary>The first frame, turned by -36.87 degrees about its corner 1004,978: the text "Farm" turns with it.</summary>
        [Fact]
        public void SinglePlanTurnsTheTextsAlongTheFrame()
        {
            var farm = Visible(Database.Open(SinglePlan("130"))).OfType<DBText>().Single(t => t.TextString == "Farm");
            Assert.True(Near(farm.Position, 1064, 1010), farm.Describe());
            Assert.Equal(-Math.Atan2(0.6, 0.8), farm.Rotation, 6);
        }

        /// <summary>A polyline's arc segment across the frame's edge (offset 20) is kept, clipped.</summary>
        [Fact]
        public void SinglePlanKeepsTheClippedArcOfAPolyline()
        {
            string plan = SinglePlan("131", s => s + "LWPOLYLINE 150 layer=TOPO vertices=1096.8,1087.6;1082.4,1106.8 bulges=1;0\n");
            Assert.Contains(Visible(Database.Open(plan)).OfType<Arc>(), a => a.Layer == "TOPO" && Math.Abs(a.Radius - 12) < 1e-6);
        }

        /// <summary>Without a chosen name, the plan is saved beside the drawing as Road_Plan.dwg.</summary>
        [Fact]
        public void SinglePlanIsSavedBesideTheDrawingByDefault()
        {
            string copy = OpenPlans(s => s);
            using (var driver = new DialogDriver().On<CreateSinglePlanUI>(f => Click(f, "CreateButton")))
            {
                HostFixture.Run("CHNSINGLEPLAN", "120", "131");
                Assert.True(driver.Done);
            }
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(copy), "Road_Plan.dwg")));
        }

        /// <summary>
        /// One file per checked row, named by the stations, each clipped to its own frame; with
        /// "rotate" cleared the frames keep their place.
        /// </summary>
        [Fact]
        public void MultiplePlansWriteOneFilePerCheckedFrame()
        {
            HostFixture.OpenCopy("plans.dwg");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            int rows = 0;
            using (var driver = new DialogDriver()
                .On<CreateMultiplePlansUI>(f =>
                {
                    var list = Find<ListView>(f, "PlanListView");
                    rows = list.Items.Count;
                    list.Items[1].Checked = false;
                    Find<CheckBox>(f, "RotatePlanCheckBox").Checked = false;
                    Find<TextBox>(f, "SaveFileNameBox").Text = folder;
                    Click(f, "CreateButton");
                }))
            {
                HostFixture.Run("CHNMULTIPLEPLANS", "120", "131");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            Assert.Equal(3, rows);
            Assert.Equal(new[] { "Road0+000-0+105.dwg", "Road0+205-0+300.dwg" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));

            var first = Database.Open(Path.Combine(folder, "Road0+000-0+105.dwg"));
            Assert.Equal(new[] { "130" }, Visible(first).OfType<Polyline>().Select(p => p.Handle.ToString()));
            Assert.Contains(Visible(first).OfType<Line>(), l => l.Layer == "TOPO" && Joins(l, 983, 1006, 1075, 1075));
            Assert.Contains(Visible(first).OfType<DBText>(), t => t.TextString == "Farm");
            var last = Database.Open(Path.Combine(folder, "Road0+205-0+300.dwg"));
            Assert.Equal(new[] { "132" }, Visible(last).OfType<Polyline>().Select(p => p.Handle.ToString()));
            Assert.Contains(Visible(last).OfType<Line>(), l => l.Layer == "TOPO" && Joins(l, 1155, 1135, 1239, 1198));
            Assert.DoesNotContain(Visible(last), e => e is DBText || e is Circle);
        }

        /// <summary>Rows of the multiple plans dialog on plans.dwg changed by edit.</summary>
        static int MultiplePlansRows(Func<string, string> edit)
        {
            OpenPlans(edit);
            int rows = -1;
            using (var driver = new DialogDriver().On<CreateMultiplePlansUI>(f => { rows = Find<ListView>(f, "PlanListView").Items.Count; f.Close(); }))
                HostFixture.Run("CHNMULTIPLEPLANS", "120", "131");
            return rows;
        }

        /// <summary>More than 50 frames on the layer: each gets a row (50 small squares on the alignment besides the three).</summary>
        [Fact]
        public void MultiplePlansListMoreThanFiftyFrames()
        {
            Assert.Equal(53, MultiplePlansRows(s => s + string.Concat(Enumerable.Range(0, 50).Select(i => string.Format(
                "LWPOLYLINE {0:X} layer=VIEWFRAME vertices={1},{2};{3},{2};{3},{4};{1},{4} closed=1\n", 0x200 + i, 1003 + 4 * i, 1002 + 3 * i, 1005 + 4 * i, 1004 + 3 * i)))));
        }

        /// <summary>A 3D polyline on the frames' layer, ahead of them, leaves the three frames listed.</summary>
        [Fact]
        public void MultiplePlansSkipAPolylineOnTheFrameLayer()
        {
            Assert.Equal(3, MultiplePlansRows(s => s.Replace("LWPOLYLINE 130", "POLYLINE 12F layer=VIEWFRAME vertices=0,0,0;1,1,0\nLWPOLYLINE 130")));
        }

        /// <summary>A polyline that does not cross the corridor's alignment is refused and asked for again.</summary>
        [Fact]
        public void FrameAwayFromTheAlignmentIsRefused()
        {
            HostFixture.OpenCopy("plans.dwg");
            using (var driver = new DialogDriver())
            {
                HostFixture.Run("CHNSINGLEPLAN", "120", "146", "*Cancel*");
                Assert.Equal(new[] { "The viewframe does not fit the corridor. Select another polyline." }, driver.Messages);
            }
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is CreateSinglePlanUI);
        }

        [Fact]
        public void StationsRoundedAboveKeepAStationWithNoMoreDecimalsThanThePrecision()
        {
            OpenPlans(s => s.Replace("startstation=0 ", "startstation=0.5 "));
            Db.CivilSettings.Rounding.Value = Autodesk.AECC.Interop.Land.AeccRoundingType.aecc13RndTAbove;
            string[] stations = null;
            using (var driver = new DialogDriver().On<CreateSinglePlanUI>(f =>
            {
                stations = new[] { Find<TextBox>(f, "StartStationTextBox").Text, Find<TextBox>(f, "EndStationTextBox").Text };
                Click(f, "btnCancel");
            }))
            {
                HostFixture.Run("CHNSINGLEPLAN", "120", "131");
                Assert.True(driver.Done);
            }
            Assert.Equal(new[] { "0+105.5", "0+205.5" }, stations);
        }

        [Fact]
        public void SinglePlanOfACorridorWithFeatureLinesOnOneSideBoundsItAtTheAlignment()
        {
            // only the first edge of travel and daylight line
            string plan = SinglePlan("131", s =>
            {
                string lines = System.Text.RegularExpressions.Regex.Match(s, "b0.featurelines=\"([^\"]*)\"").Groups[1].Value;
                return s.Replace(lines, string.Join(";", lines.Split(';').Where((l, i) => i % 2 == 0)));
            });
            HostFixture.Run("OPEN " + plan);
            var lines = Visible(Db).OfType<Line>().ToArray();
            Assert.Contains(lines, l => l.Layer == "C-ROAD" && Joins(l, 1096, 1070.5, 1141, 1070.5));
            // the culvert is under the corridor from the alignment to the daylight line
            Assert.Contains(lines, l => l.Layer == "UnderCorridor" && Joins(l, 1141, 1067, 1141, 1075));
        }
    }
}
