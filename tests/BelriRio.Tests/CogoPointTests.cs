/*
 * Tests for two commands that make COGO points, each run through the host's command line on a
 * fresh copy of a test drawing. Each test opens a copy, sends a command and its answers, then
 * reads the new points, point groups and polylines back from the active database. The
 * CHNDOCOVPOINTS tests go through CovPointsOn, which gives the answers as console input and not as
 * queued command lines. Tests in the "host" collection share one HostFixture and run one at a
 * time.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Xunit;

namespace BelriRio.Tests
{
    [Collection("host")]
    public class CogoPointTests
    {
        /// <summary>
        /// Read again on each use, so it follows whichever drawing OpenCopy opened last.
        /// </summary>
        static Database Db { get { return Application.DocumentManager.MdiActiveDocument.Database; } }
        /// <summary>
        /// Sorted by point number, so the asserts compare in numbering order whatever order the
        /// database lists the points in.
        /// </summary>
        static CogoPoint[] Points { get { return Db.Objects.OfType<CogoPoint>().OrderBy(p => p.PointNumber).ToArray(); } }

        [Fact]
        public void ConvertMakesOnePointPerNumericTextOfThePickedLayerLessTheOffsetAndTheirGroup()
        {
            HostFixture.OpenCopy("spots.dwg");
            HostFixture.Run("CHNCONVERTCOGOPOINTS", "102", "100,200", "SPOT");
            // Text 102 at (105,210) picked at (100,200): offset (5,10); the MText goes by its box's lower left (150,256).
            Assert.Equal(new[] { new Point3d(100, 200, 12.35), new Point3d(120, 230, 14.5), new Point3d(145, 246, 13.1) }, Points.Select(p => p.Location));
            // Every point takes the picked layer's name as its raw description.
            Assert.All(Points, p => Assert.Equal("SPOT", p.RawDescription));
            // Single fails the test if the command made no group or more than one.
            var group = Db.Objects.OfType<PointGroup>().Single();
            Assert.Equal("SPOT group", group.Name);
            Assert.Equal(new uint[] { 1, 2, 3 }, group.PointNumbers);
        }

        /// <summary>Runs CHNDOCOVPOINTS as the menu does; the command it sends reads the answers as typed input.</summary>
        static void CovPoints(params string[] answers) { CovPointsOn("survey.dwg", answers); }

        /// <summary>
        /// The finally block puts Console.In back even when the command throws, so a later test
        /// cannot read answers left over from this one.
        /// </summary>
        static void CovPointsOn(string drawing, params string[] answers)
        {
            HostFixture.OpenCopy(drawing);
            // The trailing newline ends the last answer as a full line, like the ones before it.
            HostConsole.In = new StringReader(string.Join("\n", answers) + "\n");
            // Only the command name is queued; every answer comes through HostConsole.In.
            try { HostFixture.Run("CHNDOCOVPOINTS"); }
            finally { HostConsole.In = Console.In; }
        }

        [Fact]
        public void CovPointsWithALargerRadiusMatchesAgainAndMakesPointsAtTheTextElevations()
        {
            // Radius 4 links three points; 13 (more than three times 4) searches again and links the fourth too.
            CovPoints("102", "4", "N", "13", "Y", "SURVEY");
            // The points lie 30 apart on y = 10, and each takes the elevation of the text it was
            // linked to.
            Assert.Equal(new[] { new Point3d(10, 10, 101.25), new Point3d(40, 10, 102.5), new Point3d(70, 10, 103.75), new Point3d(100, 10, 104) }, Points.Select(p => p.Location));
            Assert.Equal(new uint[] { 1, 2, 3, 4 }, Db.Objects.OfType<PointGroup>().Single(g => g.Name == "SURVEY").PointNumbers);
            // No link line is left in the drawing once the command ends.
            Assert.Empty(Db.Objects.OfType<Polyline>());
        }

        [Fact]
        public void CovPointsMatchedAgainForgetsWhichPointEachTextWasGivenBefore()
        {
            // At radius 1 only the second point finds a text; at 4 both are searched again and each
            // keeps its nearest text.
            CovPointsOn("survey-rematch.dwg", "100", "1", "N", "4", "Y", "");
            // Each point has the elevation of its own nearest text at radius 4, 7 and 8, not the
            // one text that the first search found.
            Assert.Equal(new[] { 7.0, 8.0 }, Points.Select(p => p.Location.Z));
        }

        [Fact]
        public void CovPointsWithASmallerRadiusOnlyRelinksAndLeavesTheFartherPointOut()
        {
            // Radius 13 is asked first and 4 second, so the second search only links again and the
            // fourth point gets no text.
            CovPoints("102", "13", "N", "4", "Y", "");
            Assert.Equal(new[] { 101.25, 102.5, 103.75 }, Points.Select(p => p.Location.Z));
            // The empty last answer gives the group the name "Group".
            Assert.Equal(new uint[] { 1, 2, 3 }, Db.Objects.OfType<PointGroup>().Single(g => g.Name == "Group").PointNumbers);
            Assert.Empty(Db.Objects.OfType<Polyline>());
        }

        [Fact]
        public void CovPointsCancelledLeavesNeitherPointsNorLinkLines()
        {
            // The cancel comes at the second radius prompt, after a first search has already
            // linked points.
            CovPoints("102", "4", "*Cancel*");
            Assert.Empty(Points);
            Assert.Empty(Db.Objects.OfType<Polyline>());
        }
    }
}
