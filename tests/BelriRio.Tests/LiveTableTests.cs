using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace BelriRio.Tests
{
    /// <summary>
    /// The live tables on tables.dwg: alignment Road A (200: tangent, left arc R100, tangent, right
    /// arc R100, tangent; equations at raw 300 ahead 1000 and raw 600 ahead 1250; five critical
    /// stations), its EG profile (220) and FG profile (221, crest curve L80 at 200, sag L60 at 400);
    /// Road B (300: east, left arc of 60 degrees, a PI without a curve turning 25 degrees right;
    /// equation at raw 150 ahead 500) and its FG profile (321).
    /// Each command makes its table at the picked point; the host's EDIT of the object rebuilds it.
    /// </summary>
    [Collection("host")]
    public class LiveTableTests
    {
        const string RoadA = "L:0,0,100,0;A:100,0,200,100,100,100,0;L:200,100,200,300;A:200,300,300,400,300,300,1";
        const string RoadB = "L:0,-1000,100,-1000;A:100,-1000,186.6025403784,-950,100,-900,0;L:186.6025403784,-950,286.6025403784,-776.7949192431";
        const string TwoCriticalStations = "superelevation=60,-0.02,-0.02,-0.04,-0.04;80,0,-0.02,-0.04,-0.04";

        static Database Db { get { return AcadApp.DocumentManager.MdiActiveDocument.Database; } }

        static string Id(long handle) { return ((Autodesk.AutoCAD.Interop.Common.IAcadObject)Db.Objects.Single(o => o.Handle.Value == handle)).ObjectID.ToString(); }

        /// <summary>The one table in model space tagged with tag and the id of the object with this handle.</summary>
        static Table Tagged(string tag, long handle = 0x200)
        {
            return Db.Objects.OfType<Table>().Single(t => !t.IsErased && t.GetXDataForApplication(tag) != null
                && (string)t.GetXDataForApplication(tag).AsArray()[1].Value == Id(handle));
        }

        static string[] Row(Table t, int row, params int[] cols) { return cols.Select(c => t.GetText(row, c)).ToArray(); }

        [Fact]
        public void AlignmentTableListsEachPIAndIsRebuiltWhenTheAlignmentIsEdited()
        {
            HostFixture.OpenCopy("tables.dwg");
            HostFixture.Run("CHNALIGNMENTTABLE", "200", "1000,0");
            var t = Tagged("ZQB");
            Assert.Equal(new Point3d(1000, 0, 0), t.Position);
            // start, two PIs, end: a pair of rows each after the 4 header rows
            Assert.Equal(12, t.Rows);
            Assert.Equal(new[] { "1", "0.00", "200.00", "K0+200.00", "90%%d0'0\" (L)", "100.00", "100.00", "157.08", "41.42", "42.92", "K0+100.00", "K0+178.54", "K0+257.08" },
                Row(t, 6, 0, 1, 2, 3, 4, 5, 8, 9, 10, 11, 13, 14, 15));
            // bearings from north: the first tangent goes east, the second north
            Assert.Equal(new[] { "90%%d0'0\"" }, Row(t, 5, 19));
            Assert.Equal(new[] { "200.00", "400.00", "0%%d0'0\"" }, Row(t, 7, 17, 18, 19));
            // the second PI lies past the first equation, its curve ends past the second
            Assert.Equal(new[] { "2", "400.00", "200.00", "K1+257.08", "90%%d0'0\" (R)", "K1+264.16" }, Row(t, 8, 0, 1, 2, 3, 4, 16));
            Assert.Equal(new[] { "3", "400.00", "500.00", "K1+464.16" }, Row(t, 10, 0, 1, 2, 3));

            HostFixture.Run("EDIT 200 elements=" + RoadA + ";L:300,400,600,400");
            var rebuilt = Tagged("ZQB");
            Assert.NotSame(t, rebuilt);
            Assert.Equal(new Point3d(1000, 0, 0), rebuilt.Position);
            Assert.Equal(new[] { "300.00", "400.00" }, Row(rebuilt, 9, 17, 18));
            Assert.Equal(new[] { "3", "400.00", "600.00", "K1+564.16" }, Row(rebuilt, 10, 0, 1, 2, 3));
        }

        [Fact]
        public void ProfileTableAsksAgainForAnEGProfileAndListsEachPVI()
        {
            HostFixture.OpenCopy("tables.dwg");
            HostFixture.Run("CHNPROFILETABLE", "220", "221", "1000,-200");
            var t = Tagged("SQB", 0x221);
            Assert.Equal(new Point3d(1000, -200, 0), t.Position);
            Assert.Equal(11, t.Rows);
            Assert.Equal(new[] { "0", "K0+000.00", "100.00" }, Row(t, 3, 0, 1, 2));
            Assert.Equal(new[] { "2.00", "", "200.00", "160.00" }, Row(t, 4, 9, 10, 11, 12));
            // crest curve: R = 80 / 4%, T = 40, E = 80 x 4% / 8
            Assert.Equal(new[] { "1", "K0+200.00", "104.00", "2000.00", "", "40.00", "0.40", "K0+160.00", "K0+240.00" }, Row(t, 5, 0, 1, 2, 3, 4, 5, 6, 7, 8));
            Assert.Equal(new[] { "", "2.00", "130.00" }, Row(t, 6, 9, 10, 12));
            // sag curve past the first equation: R = 60 / 2.5%
            Assert.Equal(new[] { "K1+100.00", "", "2400.00", "K1+070.00", "K1+130.00" }, Row(t, 7, 1, 3, 4, 7, 8));
            Assert.Equal(new[] { "0.50", "400.00", "370.00" }, Row(t, 8, 9, 11, 12));
            Assert.Equal(new[] { "3", "K1+450.00", "102.00" }, Row(t, 9, 0, 1, 2));

            HostFixture.Run("EDIT 221 pvis=0,100;200,106,100;400,100,60;800,102");
            var rebuilt = Tagged("SQB", 0x221);
            Assert.Equal(new Point3d(1000, -200, 0), rebuilt.Position);
            Assert.Equal(new[] { "106.00", "1666.67", "50.00", "0.75", "K0+150.00" }, Row(rebuilt, 5, 2, 3, 5, 6, 7));
            Assert.Equal(new[] { "3.00", "150.00" }, Row(rebuilt, 4, 9, 12));

            // a PVI without a curve after one with a curve: its straight starts at that curve's end
            HostFixture.Run("EDIT 221 pvis=0,100;200,106,100;400,100;800,102");
            Assert.Equal(new[] { "150.00" }, Row(Tagged("SQB", 0x221), 6, 12));
        }

        [Fact]
        public void StationEquationTableSumsLongAndShortChainsAndIsRebuiltWhenAnEquationGoes()
        {
            HostFixture.OpenCopy("tables.dwg");
            HostFixture.Run("CHNSTATIONEQUATIONTABLE", "200", "1000,-400");
            var t = Tagged("DLB");
            Assert.Equal(new Point3d(1000, -400, 0), t.Position);
            Assert.Equal(7, t.Rows);
            Assert.Equal(new[] { "K0+000.000", "K0+000.000" }, Row(t, 3, 0, 7));
            Assert.Equal(new[] { "K1+000.000", "K0+300.000", "", "700.00", "0.00", "700.00", "K0+300.000" }, Row(t, 4, 1, 2, 3, 4, 5, 6, 7));
            Assert.Equal(new[] { "K1+250.000", "K1+300.000", "50.00", "", "50.00", "700.00", "K0+600.000" }, Row(t, 5, 1, 2, 3, 4, 5, 6, 7));
            Assert.Equal(new[] { "K1+464.159", "K0+814.159" }, Row(t, 6, 0, 7));

            HostFixture.Run("EDIT 200 equations=300,1000");
            var rebuilt = Tagged("DLB");
            Assert.Equal(new Point3d(1000, -400, 0), rebuilt.Position);
            Assert.Equal(6, rebuilt.Rows);
            Assert.Equal(new[] { "K1+514.159", "K0+814.159" }, Row(rebuilt, 5, 0, 7));
        }

        [Fact]
        public void SuperelevationTableListsEachCriticalStationAndKeepsOnlyItsHeaderWithTwo()
        {
            HostFixture.OpenCopy("tables.dwg");
            HostFixture.Run("CHNSUPERELEVATIONTABLE", "200", "1000,-600");
            var t = Tagged("CGB");
            Assert.Equal(new Point3d(1000, -600, 0), t.Position);
            Assert.Equal(8, t.Rows);
            Assert.Equal(new[] { "K0+060.00", "-0.020", "-0.020", "-0.040", "-0.040" }, Row(t, 3, 0, 1, 2, 3, 4));
            Assert.Equal(new[] { "K0+100.00", "0.040", "-0.040", "0.040", "-0.060" }, Row(t, 5, 0, 1, 2, 3, 4));
            Assert.Equal(new[] { "K0+280.00", "-0.020" }, Row(t, 7, 0, 1));

            string output = HostFixture.Run("EDIT 200 " + TwoCriticalStations);
            Assert.Contains("The alignment has no superelevation data.", output);
            var rebuilt = Tagged("CGB");
            Assert.Equal(new Point3d(1000, -600, 0), rebuilt.Position);
            Assert.Equal(3, rebuilt.Rows);
        }

        [Fact]
        public void EditingAnObjectRebuildsItsOwnTablesAndNoOther()
        {
            HostFixture.OpenCopy("tables.dwg");
            HostFixture.Run("CHNALIGNMENTTABLE", "200", "1000,0", "CHNPROFILETABLE", "221", "1000,-200",
                "CHNSTATIONEQUATIONTABLE", "200", "1000,-400", "CHNSUPERELEVATIONTABLE", "200", "1000,-600");
            HostFixture.Run("CHNALIGNMENTTABLE", "300", "2000,0", "CHNPROFILETABLE", "321", "2000,-200",
                "CHNSTATIONEQUATIONTABLE", "300", "2000,-400", "CHNSUPERELEVATIONTABLE", "300", "2000,-600");
            var roadB = new[] { Tagged("ZQB", 0x300), Tagged("SQB", 0x321), Tagged("DLB", 0x300), Tagged("CGB", 0x300) };

            HostFixture.Run("EDIT 200 equations=300,1000 " + TwoCriticalStations);
            Assert.Equal(new[] { "3", "K1+514.16" }, Row(Tagged("ZQB"), 10, 0, 3));
            Assert.Equal(6, Tagged("DLB").Rows);
            Assert.Equal(3, Tagged("CGB").Rows);
            HostFixture.Run("EDIT 221 pvis=0,100;200,106,100;400,100,60;800,102");
            Assert.Equal(new[] { "106.00" }, Row(Tagged("SQB", 0x221), 5, 2));
            // the sag at raw 400 is stationed by Road A's own equation
            Assert.Equal(new[] { "K1+100.00" }, Row(Tagged("SQB", 0x221), 7, 1));
            Assert.All(roadB, t => Assert.False(t.IsErased));
        }

        [Fact]
        public void AlignmentTableTurnAngleOfACurveIsItsDeflection()
        {
            HostFixture.OpenCopy("tables.dwg");
            HostFixture.Run("CHNALIGNMENTTABLE", "300", "1000,0");
            Assert.Equal(new[] { "1", "60%%d0'0\" (L)" }, Row(Tagged("ZQB", 0x300), 6, 0, 4));

            HostFixture.Run("EDIT 300 elements=L:0,-1000,100,-1000;A:100,-1000,170.7106781187,-1029.2893218813,100,-1100,1;L:170.7106781187,-1029.2893218813,241.4213562373,-1100");
            Assert.Equal(new[] { "1", "45%%d0'0\" (R)" }, Row(Tagged("ZQB", 0x300), 6, 0, 4));
        }

        [Fact]
        public void AlignmentTableTurnsAtAPIWithoutACurveToTheSideOfTheBearings()
        {
            HostFixture.OpenCopy("tables.dwg");
            HostFixture.Run("CHNALIGNMENTTABLE", "300", "1000,0");
            var t = Tagged("ZQB", 0x300);
            Assert.Equal(new[] { "2", "25%%d0'0\" (R)" }, Row(t, 8, 0, 4));
            // bearings from north of the tangents leaving the start, the curve and the PI
            Assert.Equal(new[] { "90%%d0'0\"", "30%%d0'0\"", "55%%d0'0\"" }, new[] { t.GetText(5, 19), t.GetText(7, 19), t.GetText(9, 19) });

            HostFixture.Run("EDIT 300 elements=" + RoadB + ";L:286.6025403784,-776.7949192431,295.3181146532,-677.1754494339");
            Assert.Equal(new[] { "2", "25%%d0'0\" (L)" }, Row(Tagged("ZQB", 0x300), 8, 0, 4));
        }
    }
}
