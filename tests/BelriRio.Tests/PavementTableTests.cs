using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelriRio.ExportPavementTable;
using Xunit;
using static BelriRio.Tests.DialogDriver;

namespace BelriRio.Tests
{
    /// <summary>
    /// CHNPAVEMENTTABLE on pavement.dwg: corridor Road along alignment Road (0..200, FG 10 to 12, EG 9
    /// to 13) with regions 0..100 and 100..190, lanes 3.5 and shoulders 1.5 wide (the left lane
    /// widening to 5.5 at 100), and sample lines at 0, 25, 75, 100, 150 and 200.
    /// </summary>
    [Collection("host")]
    public class PavementTableTests
    {
        // the default report file
        static readonly string report = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp", "civilreport.html");

        static string Row(params string[] cells) { return string.Concat(cells.Select(c => "<td align=center>" + c + "</td>\n")); }

        [Fact]
        public void TableListsEachRegionsSampleLinesInTheRangeWithWidthsAndEdgeElevationsInterpolatedBetweenAssemblies()
        {
            HostFixture.OpenCopy("pavement.dwg");
            File.Delete(report);
            string html = null, output;
            using (var driver = new DialogDriver()
                .On<ExportPavementTableUI>(f =>
                {
                    Assert.Equal("Road", Find<ComboBox>(f, "selectBaselineComboBox").Text);
                    Assert.Equal("SLG-1", Find<ComboBox>(f, "selectSLGComboBox").Text);
                    Assert.Equal("Road Assembly", Find<ComboBox>(f, "selectAssemblyCombobox").Text);
                    var start = Find<TextBox>(f, "startStationEditbox");
                    var end = Find<TextBox>(f, "endStationEditbox");
                    // typed and left (validated); past the baseline's end: the station helper's
                    // message, and the box keeps 0
                    start.Focus();
                    start.Text = "0+300"; start.Modified = true;
                    end.Focus();
                    Assert.Equal("0+000.00", start.Text);
                    start.Focus();
                    start.Text = "0+020"; start.Modified = true;
                    end.Focus();
                    // Windows clears Modified when code sets Text; Mono keeps it
                    start.Modified = false;
                    // the default file
                    Click(f, "CreateButton");
                    html = File.ReadAllText(report).Replace("\r", "");
                    Click(f, "DoneButton");
                }))
            {
                output = HostFixture.Run("CHNPAVEMENTTABLE");
                Assert.True(driver.Done);
                Assert.Single(driver.Messages);
                Assert.Contains("Station out of range.", driver.Messages[0]);
            }
            // checking the file name box again, as Mono does on closing, keeps the report
            Assert.Equal(html, File.ReadAllText(report).Replace("\r", ""));
            // station 200 lies past the second region
            Assert.Contains("0+200.00: the station is not inside any corridor region and was skipped.", output);
            Assert.Contains("<table border=1 width=100% id=table1>", html);
            Assert.Contains("<table border=1 width=100% id=table2>", html);
            // station 0 is before the range's start at 20
            Assert.DoesNotContain("<td align=center>0+000.00</td>", html);
            // station, EG, FG, cut, fill; widths W1 W2 (left: shoulder, lane), W2 W1 (right); their
            // outer edges' elevations in the same order
            Assert.Contains(Row("0+025.00", "9.500", "10.250", "&nbsp", "0.750", "1.500", "3.500", "3.500", "1.500", "-0.130", "-0.070", "-0.070", "-0.130"), html);
            // halfway between the assemblies at 50 and 100, where the left lane widens from 3.5 to 5.5
            Assert.Contains(Row("0+075.00", "10.500", "10.750", "&nbsp", "0.250", "1.500", "4.500", "3.500", "1.500", "-0.150", "-0.090", "-0.070", "-0.130"), html);
            Assert.Contains(Row("0+100.00", "11.000", "11.000", "0.000", "&nbsp", "1.500", "5.500", "3.500", "1.500", "-0.170", "-0.110", "-0.070", "-0.130"), html);
            // in the second table: FG below EG
            Assert.True(html.IndexOf(Row("0+150.00", "12.000", "11.500", "0.500", "&nbsp", "1.500", "3.500", "3.500", "1.500", "-0.130", "-0.070", "-0.070", "-0.130")) > html.IndexOf("id=table2>"));
        }

        [Fact]
        public void AssemblyChosenAfterARepeatedOneShowsItsOwnPartsAndItsRegionsTableUsesThem()
        {
            // regions of Urban, Urban and Rural Assembly
            HostFixture.OpenCopy("pavement-rural.dwg");
            File.Delete(report);
            string html = null;
            using (var driver = new DialogDriver()
                .On<ExportPavementTableUI>(f =>
                {
                    var assemblies = Find<ComboBox>(f, "selectAssemblyCombobox");
                    Assert.Equal(new object[] { "Urban Assembly", "Rural Assembly" }, assemblies.Items.Cast<object>());
                    assemblies.SelectedItem = "Rural Assembly";
                    var grid = Find<PropertyGrid>(f, "PavementPropertyGrid");
                    // the third part on the left starts out of the table
                    SetProperty(grid, "Ditch L", "W1");
                    Click(f, "CreateButton");
                    html = File.ReadAllText(report).Replace("\r", "");
                    Click(f, "DoneButton");
                }))
            {
                HostFixture.Run("CHNPAVEMENTTABLE");
                Assert.True(driver.Done);
                Assert.Empty(driver.Messages);
            }
            Assert.Contains(Row("0+125.00", "11.500", "11.250", "0.250", "&nbsp", "0.500", "3.500", "3.500", "0.500", "-0.080", "-0.070", "-0.070", "-0.080"), html);
            // Rural's ditch, verge and gravel on the left, its gravel on the right
            Assert.True(html.IndexOf(Row("0+175.00", "12.500", "11.750", "0.750", "&nbsp", "2.000", "1.000", "3.000", "3.000", "-0.630", "-0.130", "-0.090", "-0.090")) > html.IndexOf("id=table3>"));
        }

        /// <summary>Creates the report on pavement.dwg, its text changed by edit, after choose has set up the dialog; returns the report.</summary>
        static string Create(Func<string, string> edit, Action<ExportPavementTableUI> choose)
        {
            HostFixture.OpenEdited("pavement.dwg", edit);
            File.Delete(report);
            string html = null;
            using (var driver = new DialogDriver().On<ExportPavementTableUI>(f =>
            {
                choose(f);
                Click(f, "CreateButton");
                html = File.ReadAllText(report).Replace("\r", "");
                Click(f, "DoneButton");
            }))
            {
                HostFixture.Run("CHNPAVEMENTTABLE");
                Assert.True(driver.Done);
            }
            return html;
        }

        [Fact]
        public void WithNoPartChosenOnTheLeftItsColumnsStayEmpty()
        {
            string html = Create(s => s, f =>
            {
                var grid = Find<PropertyGrid>(f, "PavementPropertyGrid");
                SetProperty(grid, "Lane L", "");
                SetProperty(grid, "Shoulder L", "");
            });
            Assert.Contains(Row("0+025.00", "9.500", "10.250", "&nbsp", "0.750", "", "3.500", "1.500", "", "-0.070", "-0.130"), html);
        }

        [Fact]
        public void WithoutAProfileOtherThanTheCorridorsTheReportKeepsItsHeadings()
        {
            string html = Create(s => s.Replace("PROFILE 112 ", "# PROFILE 112 "), f => { });
            Assert.Contains("<H2 align=left>Corridor:   Road</H2>", html);
        }
    }
}
