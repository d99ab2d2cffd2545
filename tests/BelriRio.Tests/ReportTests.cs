/*
 * Runs the plugin's report commands through their own dialogs on a fresh copy of reports.dwg and
 * checks the HTML or text files they write. RunDialog hooks Application.Idle for the length of one
 * command. On each idle tick it records and closes any message box, and passes the first visible
 * dialog of the wanted type to the test's callback. That callback fills the boxes and clicks the
 * button, and then the dialog is closed. The expected values are traced from the drawing's
 * alignment, station equation and profiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BelriRio.Tests
{
    /// <summary>
    /// The station and profile reports on reports.dwg: alignment Road A (tangent, arc, tangent) with a
    /// station equation at raw 300 (ahead 1000), sample lines every 50 and an EG and an FG profile.
    /// </summary>
    [Collection("host")]
    public class ReportTests
    {
        /// <summary>
        /// The tests read each command's output from these fixed paths under the local application
        /// data Temp folder, so the paths must match where the commands write.
        /// </summary>
        static readonly string Temp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp");
        static readonly string HtmlReport = Path.Combine(Temp, "civilreport.html");
        static readonly string StationFile = Path.Combine(Temp, "CivilReport.txt");

        /// <summary>
        /// Runs a command whose dialog is a T: once it is shown, fill does the user's part and the
        /// dialog is closed. Returns the texts of the message boxes shown meanwhile (each answered OK).
        /// </summary>
        static List<string> RunDialog<T>(string command, Action<T> fill) where T : Form
        {
            // Message box texts in the order the idle handler meets them, returned so a test can
            // assert exactly which messages appeared and in what order.
            var messages = new List<string>();
            // Set before fill runs, because a click inside fill can show a message box whose own
            // modal loop raises Idle again; without the flag that nested tick would call fill a
            // second time on the same dialog. Checked after the run, so the test fails when the
            // dialog never showed.
            bool done = false;
            EventHandler idle = (s, e) =>
            {
                // The open forms are copied to a list first because closing a form changes
                // Application.OpenForms while the loop is still walking it.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Message boxes are recognised by their runtime type name, and their text is
                    // read from the non-public msgbox_text field by reflection; closing one is the
                    // OK answer the summary describes.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                    else if (f is T && f.Visible && !done)
                    {
                        done = true;
                        fill((T)f);
                        // Closing ends the dialog's modal loop, so the command can finish and
                        // HostFixture.Run can return.
                        f.Close();
                    }
                }
            };
            // Each run starts from an unmodified copy of the drawing, so one test's edits don't
            // change another test's reports.
            HostFixture.OpenCopy("reports.dwg");
            // Hooked only around the command and removed in finally, so a throwing command or a
            // failed assertion inside fill doesn't leave the handler driving dialogs in later
            // tests.
            Application.Idle += idle;
            try { HostFixture.Run(command); }
            finally { Application.Idle -= idle; }
            Assert.True(done);
            return messages;
        }

        /// <summary>
        /// Searches the whole control tree. Single throws when the name matches no control or more
        /// than one, and the cast throws on another control type, so a renamed or retyped control
        /// fails the test at once.
        /// </summary>
        static TC Find<TC>(Form form, string name) where TC : Control { return (TC)form.Controls.Find(name, true).Single(); }

        /// <summary>
        /// Sets Text and then Modified so the box looks as if the user typed in it; per the notes
        /// below, setting Text from code clears Modified on Windows, and the form's checks then
        /// treat the box as user input.
        /// </summary>
        static void Type(Form form, string box, string text)
        {
            var t = Find<TextBox>(form, box);
            t.Text = text;
            t.Modified = true;
        }

        [Fact]
        public void StationCoordinateReportListsEachSampleLineWithNorthingAndEastingWrappedAtTheRowCount()
        {
            File.Delete(HtmlReport);
            string html = null;
            var messages = RunDialog<GenerateAlignmentStationCoordinateReportUI>("CHNSTATIONCOORDINATEREPORT", f =>
            {
                Assert.Equal("Road A", Find<ComboBox>(f, "AlignmentComboBox").Text);
                Assert.Equal("SLG-1", Find<ComboBox>(f, "SampleLineGroupComboBox").Text);
                Find<TextBox>(f, "RowNumberTextBox").Text = "4";
                Find<Button>(f, "CreateButton").PerformClick();
                // read while the dialog is open: Mono validates every box when a form closes, and
                // the file name box's check empties the file
                html = File.ReadAllText(HtmlReport).Replace("\r", "");
            });
            Assert.Empty(messages);
            // 10 sample lines in column groups of 4 rows: 3 groups, the last one with 2 lines
            Assert.Equal(3, html.Split(new[] { ">Station</td>" }, StringSplitOptions.None).Length - 1);
            // first row: stations 0, 200 and (past the equation) raw 400 = 1+100
            Assert.Contains("<td>K0+000.00</td>\n<td>0'</td>\n<td>0'</td>\n<td>K0+200.00</td>\n<td>45.970'</td>\n<td>184.147'</td>\n<td>K1+100.00</td>\n<td>242.920'</td>\n<td>200'</td>", html);
            // on the arc (centre 100,100, radius 100), 50 past its start
            Assert.Contains("<td>K0+150.00</td>\n<td>12.242'</td>\n<td>147.943'</td>", html);
        }

        [Fact]
        public void StationFileWritesTheStationsWithEquationsOfTheSampleLinesInTheRange()
        {
            File.Delete(StationFile);
            var messages = RunDialog<GenerateTheStationFileUI>("CHNSTATIONFILE", f =>
            {
                Type(f, "StartStationTextBox", "0+050");
                Type(f, "EndStationTextBox", "1+050");
                // Runs the Validating handlers of every child control, standing in for the user
                // leaving the boxes before clicking Create.
                f.ValidateChildren();
                Find<Button>(f, "CreateButton").PerformClick();
            });
            Assert.Empty(messages);
            // Sample lines lie every 50 raw, and before the equation the station equals raw, so
            // raw 50 to 250 pass through unchanged. Raw 300 and 350 read 1000 and 1050 ahead of
            // the equation. Raw 0 lies before 0+050 and raw 400 (1+100) after 1+050, so both are
            // left out.
            Assert.Equal(new[] { "50.00", "100.00", "150.00", "200.00", "250.00", "1000.00", "1050.00" }, File.ReadAllLines(StationFile));
        }

        [Fact]
        public void StationFileWithTheStartPastTheEndGivesTheInvalidStationsMessageAndWritesNothing()
        {
            File.Delete(StationFile);
            var messages = RunDialog<GenerateTheStationFileUI>("CHNSTATIONFILE", f =>
            {
                Type(f, "StartStationTextBox", "1+100");
                Type(f, "EndStationTextBox", "0+100");
                f.ValidateChildren();
                Find<Button>(f, "CreateButton").PerformClick();
                // After the rejected range both boxes fall back to the whole span: the start is
                // 0+000.00 and the end is 1+157.08, which is raw 457.08 (1157.08 - 1000 + 300)
                // past the equation at raw 300.
                Assert.Equal("0+000.00", Find<TextBox>(f, "StartStationTextBox").Text);
                Assert.Equal("1+157.08", Find<TextBox>(f, "EndStationTextBox").Text);
                // Windows clears Modified when code sets Text; Mono keeps it, and would check the
                // boxes again when the dialog closes
                Find<TextBox>(f, "StartStationTextBox").Modified = false;
                Find<TextBox>(f, "EndStationTextBox").Modified = false;
            });
            Assert.Equal(new[] { ": invalid station value" }, messages);
            // Checked against the file deleted at the start of the test, so the rejected range
            // must have written nothing at all.
            Assert.False(File.Exists(StationFile));
        }

        [Fact]
        public void StationFileWithAnEmptyFileNameGivesTheInvalidPathMessageAndRestoresTheDefault()
        {
            var messages = RunDialog<GenerateTheStationFileUI>("CHNSTATIONFILE", f =>
            {
                Find<TextBox>(f, "SaveFileNameBox").Text = "";
                f.ValidateChildren();
                Find<Button>(f, "CreateButton").PerformClick();
                // Separators are normalised on both sides because the host may build the default
                // path with either slash; the restored name must be the same path the tests read
                // from.
                Assert.Equal(StationFile.Replace('/', '\\'), Find<TextBox>(f, "SaveFileNameBox").Text.Replace('/', '\\'));
            });
            Assert.Equal(new[] { "Invalid file path. The default path is used instead." }, messages);
        }

        [Fact]
        public void ProfileElevationReportTabulatesEachProfileAtTheIncrementAndItsPviAndCurvePoints()
        {
            File.Delete(HtmlReport);
            var messages = RunDialog<ReportForm_ProfStaInc>("CHNPROFILEELEVATIONREPORT", f =>
            {
                Assert.Equal(2, Find<ListView>(f, "ListView").Items.Count);
                // An increment of 25 gives the 0+175 row on the crest curve, while 0+160, not a
                // multiple of 25, appears only as the curve's PVC row.
                Find<NumericUpDown>(f, "numericUpDown1").Value = 25;
                Find<Button>(f, "ExecuteButton").PerformClick();
            });
            Assert.Empty(messages);
            string html = File.ReadAllText(HtmlReport);
            Assert.Contains("Profile Name: EG<br/>", html);
            Assert.Contains("<td>0+150.00</td> <td>12.242</td> <td>147.943</td> <td>104.000</td> <td>2.667</td> <td>PVI</td>", html);
            // Cuts the HTML at the FG heading so the rows below must come from FG, whose section
            // follows EG's; a missing heading gives IndexOf -1, and Substring then throws.
            string fg = html.Substring(html.IndexOf("Profile Name: FG<br/>"));
            // the crest curve (PVI 200, length 80) and the sag curve (raw PVI 400 = 1+100, length 60)
            Assert.Contains("<td>0+160.00</td> <td>17.466</td> <td>156.464</td> <td>103.200</td> <td>2</td> <td>PVC</td>", fg);
            // On the crest, 15 past the PVC at 103.200 with a 2% grade in and a -4% change over
            // 80: 103.2 + 0.3 - 0.04 × 15² / 160 = 103.444.
            Assert.Contains("<td>0+175.00</td> <td>26.831</td> <td>168.164</td> <td>103.444</td>", fg);
            Assert.Contains("<td>0+200.00</td> <td>45.970</td> <td>184.147</td> <td>104.000</td> <td>2.225</td> <td>Crest</td>", fg);
            Assert.Contains("<td>1+100.00</td> <td>242.920</td> <td>200.000</td> <td>100.000</td> <td>-2.033</td> <td>Sag</td>", fg);
            // PVT of the sag, 0.600 above the PVI elevation of 100.000 over 30, which is a 2%
            // grade out.
            Assert.Contains("<td>1+130.00</td> <td>272.920</td> <td>200.000</td> <td>100.600</td> <td>1.833</td> <td>PVT</td>", fg);
        }

        [Fact]
        public void ProfileReportsReadTheListedAndTypedStationsPastTheEquationAsStationsWithEquations()
        {
            File.Delete(HtmlReport);
            string shown = null;
            var messages = RunDialog<ReportForm_ProfStaInc>("CHNPROFILEELEVATIONREPORT", f =>
            {
                TextBox start = Find<TextBox>(f, "textBox1"), end = Find<TextBox>(f, "textBox2");
                var create = Find<Button>(f, "ExecuteButton");
                // typed for EG (the selected row) and left: past its end (1+150) the start resets, inside it stays
                start.Focus(); Type(f, "textBox1", "1+155"); end.Focus();
                // 1+050 lies inside EG's range, so it is kept.
                start.Focus(); Type(f, "textBox1", "1+050"); end.Focus();
                Type(f, "textBox2", "1+100"); create.Focus();
                // Read after validation has rewritten both boxes with two decimals.
                shown = start.Text + " " + end.Text;
                // Mono keeps Modified when code sets Text, and would check the boxes again on closing
                start.Modified = end.Modified = false;
                create.PerformClick();
            });
            Assert.Equal("1+050.00 1+100.00", shown);
            Assert.Equal(new[] { "Start Station is outside the profile station range!" }, messages);
            string html = File.ReadAllText(HtmlReport);
            // EG, the row the stations were typed for, reports the typed range, written in the K
            // form of stations with equations.
            Assert.Contains("Existing ground<br/>Station Range: Start Point: K1+050.00,  End Point: K1+100.00<br/>", html);
            // FG was not edited and keeps its full range.
            Assert.Contains("Finished grade<br/>Station Range: Start Point: K0+000.00,  End Point: K1+150.00<br/>", html);

            File.Delete(HtmlReport);
            // A second command on a freshly opened copy; the vertical curve report also states
            // FG's full range with the K prefix.
            RunDialog<ReportForm_ProfTable>("CHNVERTICALCURVEREPORT", f => Find<Button>(f, "ExecuteButton").PerformClick());
            Assert.Contains("Start Point: K0+000.00,  End Point: K1+150.00<br/>", File.ReadAllText(HtmlReport));
        }

        [Fact]
        public void ProfileElevationReportListsAStartOnAWholeIncrementOnce()
        {
            File.Delete(HtmlReport);
            var messages = RunDialog<ReportForm_ProfStaInc>("CHNPROFILEELEVATIONREPORT", f =>
            {
                // EG only, from 0+040 (no key point there) every 20
                Find<ListView>(f, "ListView").Items[1].Checked = false;
                // With row 1 unchecked only EG remains, and with increment 20, 0+040 is both the
                // typed start and a whole increment.
                Find<NumericUpDown>(f, "numericUpDown1").Value = 20;
                TextBox start = Find<TextBox>(f, "textBox1");
                var create = Find<Button>(f, "ExecuteButton");
                start.Focus(); Type(f, "textBox1", "0+040"); create.Focus();
                start.Modified = false;
                create.PerformClick();
            });
            Assert.Empty(messages);
            // Splitting on the cell gives one more piece than there are occurrences, so Skip(1)
            // with Single demands that the 0+040 row appears once, not as both the start row and
            // an increment row.
            Assert.Single(File.ReadAllText(HtmlReport).Split(new[] { "<td>0+040.00</td>" }, StringSplitOptions.None).Skip(1));
        }

        [Fact]
        public void VerticalCurveReportTabulatesTheCurvesOfTheFinishedGroundProfiles()
        {
            File.Delete(HtmlReport);
            var messages = RunDialog<ReportForm_ProfTable>("CHNVERTICALCURVEREPORT", f =>
            {
                // Only FG is listed for this report, so EG is left out; the second column holds
                // the profile name.
                Assert.Equal("FG", Find<ListView>(f, "ListView").Items.Cast<ListViewItem>().Single().SubItems[1].Text);
                Find<Button>(f, "ExecuteButton").PerformClick();
            });
            Assert.Empty(messages);
            string html = File.ReadAllText(HtmlReport);
            // The report header names the current user, as read from the environment.
            Assert.Contains("Prepared By: " + Environment.UserName + "<br/>", html);
            string c = "<td align='center'>";
            // crest: R = 80 / 4% = 2000, T = 40, E = 4% * 80 / 8 = 0.40, grade out -2%
            Assert.Contains(c + "1</td>" + c + "K0+200.00</td>" + c + "104.00</td>" + c + "2000.00</td><td> &nbsp </td>" + c + "40.00</td>" + c + "0.40</td>" + c + "K0+160.00</td>" + c + "K0+240.00</td><td> &nbsp </td>" + c + "2.00%</td>" + c + "200.00</td>" + c + "160.00</td>", html);
            // sag past the station equation: raw 400 = K1+100, R = 60 / 4% = 1500
            Assert.Contains(c + "2</td>" + c + "K1+100.00</td>" + c + "100.00</td><td> &nbsp </td>" + c + "1500.00</td>" + c + "30.00</td>" + c + "0.30</td>" + c + "K1+070.00</td>" + c + "K1+130.00</td>" + c + "2.00%</td>", html);
        }
    }
}
