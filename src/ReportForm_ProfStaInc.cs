/*
 * Builds an HTML elevation report for Civil profiles, sampling each one at a fixed station
 * increment. FillGrid lists every profile of the active document, siteless alignments first and
 * then those under each site. It keeps g_profileArr parallel to the ListView, so an item's Index
 * is also its profile's position there. The start and end text boxes edit the selected row's
 * station range, and their TextChanged handlers copy it back into the row's sub-items, so each
 * checked profile keeps its own range. ExecuteButton_Click must call WriteReportHeader first,
 * which recreates the file and fills g_tlbHeadArr; it then calls AppendReport for each checked
 * profile, writes the footer and opens the file.
 */
using System;
using System.Collections;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;

namespace BelriRio
{
    public class ReportForm_ProfStaInc : System.Windows.Forms.Form
    {
        #region "Class level variable definitions"

        private Autodesk.AECC.Interop.Land.AeccProfile g_oProfile; //Current Profile Selected in the ListView
        private double g_StartStation; //Start Staion of Current Profile
        private double g_EndStation; //End Staion of Current Profile
        private string g_sFileName;
        private string g_reportFileName;
        /// <summary>
        /// One entry per ListView item, added in the same order by FillGrid. Code casts entries by
        /// item Index, so the list and this array must never be reordered or filled separately.
        /// </summary>
        private ArrayList g_profileArr = new ArrayList();

        /// <summary>
        /// Column positions of the ListView. Each also indexes a row's SubItems, because sub-item 0
        /// is the item's own text under the checkbox and FillGrid adds name, description, start,
        /// end and alignment after it.
        /// </summary>
        private const int nIncludeIndex = 0;
        private const int nNameIndex = 1;
        private const int nDescriptionIndex = 2;
        private const int nStationStartIndex = 3;
        private const int nStationEndIndex = 4;
        private const int nAlignNameIndex = 5;
        /// <summary>
        /// Highest column index. GetCaptions sizes sCaptionArr as nLastIndex + 1, so adding a
        /// column means moving this constant too.
        /// </summary>
        private const int nLastIndex = nAlignNameIndex;
        private const int capacity = 500;
        private const int capacity2 = (nAlignNameIndex + 1);
        private string[] sCaptionArr;
        /// <summary>
        /// Hold the last start and end accepted by the Validating handlers, which rewrite the text
        /// boxes from them.
        /// </summary>
        private double StartStation;
        private double EndStation;
        /// <summary>
        /// Table captions, null until WriteReportHeader calls GetTableHead.
        /// </summary>
        private string[] g_tlbHeadArr;
        /// <summary>
        /// Rows of the profile being written, each a My_Arraylist of six cells. AppendReport clears
        /// it and ExtractData refills it for each profile.
        /// </summary>
        private ArrayList g_oProfileDataArr = new ArrayList();
        /// <summary>
        /// Station increment used for sampling. It is seeded by GetDefaultInc and afterwards
        /// changed only through numericUpDown1_ValueChanged.
        /// </summary>
        private double g_staInc;

        //profile data structure
        private const int nStationIndex = 0;
        /// <summary>
        /// Cell positions within a sampled row, shared by staArr, staStrArr, copy and the report
        /// table. Index 4 holds the grade and index 5 the point label: PVI, PVC, PVT, Crest or Sag.
        /// </summary>
        private const int nNorthingIndex = 1;
        private const int nEastingIndex = 2;
        private const int nElevationIndex = 3;
        private const int nGradeIndex = 4;
        private const int nLocIndex = 5;

        #endregion
        /// <summary>
        /// The controls must exist before UserForm_Initialize touches them, hence this order.
        /// </summary>
        public ReportForm_ProfStaInc()
            : base()
        {
            InitializeComponent();
            UserForm_Initialize();
        }


        private void UserForm_Initialize()
        {
            g_sFileName = C13NApplication.AcadXApplication.Path;
            // Default report path shown in ReportFileNameEdit; FileSelectionButton can replace
            // both.
            g_reportFileName = Utilities.SetPathForCivilReport();

            g_staInc = GetDefaultInc();
            numericUpDown1.Value = (decimal)g_staInc;
            ReportFileNameEdit.Text = g_reportFileName;

            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = 100;

            ProgressBar.Visible = false;
            progressBarLabel.Visible = false;
            // Captions must be loaded before the columns below are added.
            GetCaptions();

            ListView.Columns.Add(sCaptionArr[nIncludeIndex], 40,
                 System.Windows.Forms.HorizontalAlignment.Left);
            ListView.Columns.Add(sCaptionArr[nNameIndex], 100,
                 System.Windows.Forms.HorizontalAlignment.Left);
            ListView.Columns.Add(sCaptionArr[nDescriptionIndex], 100,
                 System.Windows.Forms.HorizontalAlignment.Left);
            ListView.Columns.Add(sCaptionArr[nStationStartIndex], 80,
                 System.Windows.Forms.HorizontalAlignment.Left);
            ListView.Columns.Add(sCaptionArr[nStationEndIndex], 80,
                 System.Windows.Forms.HorizontalAlignment.Left);
            ListView.Columns.Add(sCaptionArr[nAlignNameIndex], 100,
                 System.Windows.Forms.HorizontalAlignment.Left);

            // FillGrid adds one checked item per profile. When there are none it shows a message
            // and the list stays empty, so the block below is skipped.
            FillGrid();
            if (ListView.Items.Count > 0)
            {
                //display start station and end station of the first profile
                System.Windows.Forms.ListViewItem oListItem = ListView.Items[0];
                textBox1.Text = oListItem.SubItems[nStationStartIndex].Text;
                textBox2.Text = oListItem.SubItems[nStationEndIndex].Text;
                //changes to variables corresponding to the above textbox data
                g_StartStation = Utilities.GetRawStation(oListItem.SubItems[nStationStartIndex].Text);
                g_EndStation = Utilities.GetRawStation(oListItem.SubItems[nStationEndIndex].Text);
                //changes for variables corresponding to the first profile in the profile arrayList
                g_oProfile = (Autodesk.AECC.Interop.Land.AeccProfile)g_profileArr[0];
                // StartStation and EndStation start as the profile's own limits until the
                // Validating handlers replace them.
                StartStation = g_oProfile.StartingStation;
                EndStation = g_oProfile.EndingStation;

                ListView.Items[0].Selected = true;
            }
        }

        private void UserForm_Terminate()
        {
            g_oProfile = null;
        }

        /// <summary>
        /// Writes the report for every checked row, using each row's own start and end sub-item
        /// text rather than the text boxes, then opens the finished file.
        /// </summary>
        private void ExecuteButton_Click(object sender, System.EventArgs e)
        {
            int i;
            int stepValue = 0;
            int numProf = 0;

            if (ListView.Items.Count == 0)
                return;

            //check station parameter
            if (g_staInc < 0.01)
            {
                C13NApplication.MessageBox(Properties.Resources.NameStation + Properties.Resources.NameDistance + Properties.Resources.str_Common_Value + Properties.Resources.NameIsInvalid);
                return;
            }


            // Counts checked rows. Integer division leaves stepValue as 80 divided by the final
            // count: 3 checked rows give 26 each, moving the bar from 10 to 88. With no checked
            // row the report holds only a header and a footer.
            for (i = 0; i < ListView.Items.Count; i++)
            {
                if ((ListView.Items[i].Checked))
                {
                    numProf++;
                    stepValue = 80 / numProf;
                }
            }

            //start
            progressBarLabel.Enabled = false;
            progressBarLabel.Enabled = true;
            // progressBarLabel is the group box that contains the bar, so it is shown along with
            // it.
            progressBarLabel.Visible = true;

            ProgressBar.Visible = true;
            ProgressBar.Value = 0;

            // Must run before AppendReport, because it deletes any existing file at the path and
            // builds the table captions that AppendReport uses.
            WriteReportHeader(g_reportFileName);
            ProgressBar.Value = 10;

            for (i = 0; i < ListView.Items.Count; i++)
            {
                Autodesk.AECC.Interop.Land.AeccProfile oProfile;
                System.Windows.Forms.ListViewItem current = ListView.Items[i];
                if ((current.Checked))
                {
                    // Item Index reaches the matching profile because g_profileArr is kept
                    // parallel to the list.
                    oProfile = (Autodesk.AECC.Interop.Land.AeccProfile)(g_profileArr[current.Index]);
                    if ((oProfile != null))
                    {
                        // The row stores display stations, possibly with station equations. They
                        // are parsed and mapped back to raw stations before sampling.
                        double ss = Lib.StationEquationHelper.GetRawStationFromDerived(oProfile.Alignment, Utilities.GetRawStation(current.SubItems[nStationStartIndex].Text));
                        double se = Lib.StationEquationHelper.GetRawStationFromDerived(oProfile.Alignment, Utilities.GetRawStation(current.SubItems[nStationEndIndex].Text));

                        AppendReport(oProfile, ss, se, g_reportFileName);
                        ProgressBar.Value = ProgressBar.Value + stepValue;
                    }
                }
            }

            // Forced to 100 because the integer step rarely adds up exactly.
            ProgressBar.Value = 100;
            ProgressBar.Visible = false;
            progressBarLabel.Visible = false;

            //------finish--------
            Utilities.WriteReportFooter(g_reportFileName);
            // The footer closes the HTML begun by WriteReportHeader; the report path is then
            // passed to a newly started browser process.
            System.Diagnostics.Process.Start("IExplore.exe", g_reportFileName);
        }
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private void HelpButton_Click(object sender, System.EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }

        private void FileSelectionButton_Click(object sender, System.EventArgs e)
        {
            // Both arguments are passed by reference, so the helper can replace the stored path
            // and the edit box.
            Utilities.FileSelectionButton_Click( ref g_reportFileName, ref ReportFileNameEdit);
        }

        /// <summary>
        /// Only values in (0, 999] are kept. Any other value, such as 0, leaves g_staInc at its
        /// last accepted increment.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
        {
            if (numericUpDown1.Value > 0 && numericUpDown1.Value <= 999)
                g_staInc = (double)numericUpDown1.Value;
            return;
        }
        /// <summary>
        /// Adds one checked ListView item and one g_profileArr entry per profile, with stations
        /// shown using the alignment's station equations. The no-profile message appears when the
        /// document has no sites and no siteless alignments, and also when alignments exist but own
        /// no profiles.
        /// </summary>
        private void FillGrid()
        {
            Autodesk.AECC.Interop.Land.AeccSite site;
            Autodesk.AECC.Interop.Land.AeccAlignment alignment;
            Autodesk.AECC.Interop.Land.AeccProfile profile;
            long numberOfProfiles = 0;
            long i = 0;

            //first locate all sitless alignments
            if (C13NApplication.AeccXDocument.Sites.Count != 0 || C13NApplication.AeccXDocument.AlignmentsSiteless.Count != 0)
            {
                foreach (Autodesk.AECC.Interop.Land.AeccAlignment sitelessAlignment in C13NApplication.AeccXDocument.AlignmentsSiteless)
                {
                    alignment = sitelessAlignment;
                    numberOfProfiles = numberOfProfiles + alignment.Profiles.Count;

                    foreach (Autodesk.AECC.Interop.Land.AeccProfile alignmentProfile in alignment.Profiles)
                    {
                        profile = alignmentProfile;
                        // A new item already holds sub-item 0 (the checkbox column), so the adds
                        // below land on indexes 1 to 5, matching the n...Index constants.
                        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                        item.SubItems.Add(profile.Name);
                        item.SubItems.Add(profile.Description);
                        item.SubItems.Add(alignment.GetStationStringWithEquations(profile.StartingStation));
                        item.SubItems.Add(alignment.GetStationStringWithEquations(profile.EndingStation));
                        item.SubItems.Add(profile.Alignment.Name);
                        item.Checked = true;
                        ListView.Items.Add(item);
                        // Added right after the item so that the list index and the array index
                        // stay equal.
                        g_profileArr.Add(profile);
                        i = i + 1;
                    }
                }

                //second locate all alignments under sites
                foreach (Autodesk.AECC.Interop.Land.AeccSite documentSite in C13NApplication.AeccXDocument.Sites)
                {
                    site = documentSite;

                    foreach (Autodesk.AECC.Interop.Land.AeccAlignment siteAlignment in site.Alignments)
                    {
                        alignment = siteAlignment;
                        numberOfProfiles = numberOfProfiles + alignment.Profiles.Count;

                        foreach (Autodesk.AECC.Interop.Land.AeccProfile alignmentProfile in alignment.Profiles)
                        {
                            profile = alignmentProfile;
                            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                            item.SubItems.Add(profile.Name);
                            item.SubItems.Add(profile.Description);
                            item.SubItems.Add(alignment.GetStationStringWithEquations(profile.StartingStation));
                            item.SubItems.Add(alignment.GetStationStringWithEquations(profile.EndingStation));
                            item.SubItems.Add(profile.Alignment.Name);
                            item.Checked = true;
                            ListView.Items.Add(item);
                            g_profileArr.Add(profile);
                            i = i + 1;
                        }
                    }
                }

                if (numberOfProfiles == 0)
                {
                    C13NApplication.MessageBox(Properties.Resources.NameNoProfileIn + C13NApplication.AeccXDocument.Name + Properties.Resources.NameExist);
                }
            }
            else
            {
                C13NApplication.MessageBox(Properties.Resources.NameNoProfileIn + C13NApplication.AeccXDocument.Name + Properties.Resources.NameExist);
            }
        }
        /// <summary>
        /// Fills the column captions from resources, in n...Index order.
        /// </summary>
        private void GetCaptions()
        {
            sCaptionArr = new string[(nLastIndex + 1)];

            sCaptionArr[nIncludeIndex] = Properties.Resources.NameInclude;
            sCaptionArr[nNameIndex] = Properties.Resources.Name;
            sCaptionArr[nDescriptionIndex] = Properties.Resources.str_Common_Description;
            sCaptionArr[nStationStartIndex] = Properties.Resources.NameStartStation;
            sCaptionArr[nStationEndIndex] = Properties.Resources.NameEndStation;
            sCaptionArr[nAlignNameIndex] = Properties.Resources.NameAlignment;
        }
        /// <summary>
        /// Shows the selected row's range in the text boxes and makes its profile current.
        /// g_StartStation and g_EndStation become raw stations through the alignment's station
        /// equations, and the Leave handlers check input against them. Setting the boxes fires
        /// TextChanged, which writes the same text back into this row.
        /// </summary>
        private void ListView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ListView.SelectedItems.Count > 0)
            {
                textBox1.Text = ListView.SelectedItems[0].SubItems[nStationStartIndex].Text;
                textBox2.Text = ListView.SelectedItems[0].SubItems[nStationEndIndex].Text;

                g_oProfile = (Autodesk.AECC.Interop.Land.AeccProfile)g_profileArr[ListView.SelectedItems[0].Index];

                g_StartStation = Lib.StationEquationHelper.GetRawStationFromDerived(g_oProfile.Alignment, Utilities.GetRawStation(textBox1.Text));
                g_EndStation = Lib.StationEquationHelper.GetRawStationFromDerived(g_oProfile.Alignment, Utilities.GetRawStation(textBox2.Text));
            }
        }

        #region TextBox Validation
        /// <summary>
        /// Runs only when the user edited the box. The text is parsed as a station string and
        /// mapped to a raw station. Parse errors are reported but do not cancel focus, and the box
        /// is then rewritten from StartStation, so a bad entry reverts to the last accepted value.
        /// </summary>
        private void textBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!((TextBox)sender).Modified)
                return;
            try
            {
                double raw = Utilities.StationString2Double(((TextBox)sender).Text);
                StartStation = Lib.StationEquationHelper.GetRawStationFromDerived(g_oProfile.Alignment, raw);
                // With a row selected, a start beyond the end box is rejected. For example, 150
                // typed while the end box shows 120 falls back to the alignment's starting
                // station.
                if (ListView.SelectedItems.Count > 0 && raw > Utilities.GetRawStation(textBox2.Text))
                {
                    C13NApplication.MessageBox(Properties.Resources.NameStartStation + Properties.Resources.NameOutOfRange + "!");
                    StartStation = g_oProfile.Alignment.StartingStation;
                }
            }
            catch (Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
            }

            ((TextBox)sender).Text = g_oProfile.Alignment.GetStationStringWithEquations(StartStation);
        }
        /// <summary>
        /// End-station counterpart of textBox1_Validating: an entry below the start box's station
        /// falls back to the alignment's ending station.
        /// </summary>
        private void textBox2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!((TextBox)sender).Modified)
                return;
            try
            {
                double raw = Utilities.StationString2Double(((TextBox)sender).Text);
                EndStation = Lib.StationEquationHelper.GetRawStationFromDerived(g_oProfile.Alignment, raw);
                if (ListView.SelectedItems.Count > 0 && raw < Utilities.GetRawStation(textBox1.Text))
                {
                    C13NApplication.MessageBox(Properties.Resources.NameEndStation + Properties.Resources.NameOutOfRange + "!");
                    EndStation = g_oProfile.Alignment.EndingStation;
                }
            }
            catch (Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
            }

            ((TextBox)sender).Text = g_oProfile.Alignment.GetStationStringWithEquations(EndStation);
        }
        /// <summary>
        /// Copies the start text into the selected row, which is where ExecuteButton_Click reads
        /// each profile's range. With no selection, the edit stays only in the box.
        /// </summary>
        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
            if (ListView.SelectedItems.Count > 0)
            {
                System.Windows.Forms.ListViewItem oListItem = ListView.SelectedItems[0];
                if ((oListItem != null))
                {
                    oListItem.SubItems[nStationStartIndex].Text = textBox1.Text;
                }
            }
        }
        /// <summary>
        /// Same as textBox1_TextChanged, for the end-station sub-item.
        /// </summary>
        private void textBox2_TextChanged(object sender, System.EventArgs e)
        {
            if (ListView.SelectedItems.Count > 0)
            {
                System.Windows.Forms.ListViewItem oListItem = ListView.SelectedItems[0];
                if ((oListItem != null))
                {
                    oListItem.SubItems[nStationEndIndex].Text = textBox2.Text;
                }
            }
        }
        #endregion
        /// <summary>
        /// Returns 50 when the unit string is exactly "Feet" and 25 otherwise.
        /// </summary>
        private double GetDefaultInc()
        {
            double GetDefaultInc;
            if (Utilities.GetUnitStr() == "Feet")
                GetDefaultInc = 50d;
            else
                GetDefaultInc = 25d;
            return GetDefaultInc;
        }

        /// <summary>
        /// Deletes any file at rptName and starts a fresh HTML document. It writes the title, a
        /// centered heading, the block that C13NReportSettings writes into the same writer, a
        /// localized date built from year, month and day pieces, and a rule. It then fills
        /// g_tlbHeadArr for AppendReport. It always returns true, and exceptions from the file
        /// calls reach the caller.
        /// </summary>
        bool WriteReportHeader(string rptName)
        {
            bool WriteReportHeader = true;

            if (System.IO.File.Exists(rptName))
                System.IO.File.Delete(rptName);

            // Append mode on a file that was just deleted simply creates it. AppendReport later
            // reopens the same path in append mode for each profile.
            System.IO.StreamWriter f = new System.IO.StreamWriter(rptName, true);
            string strLine;
            strLine = "<HTML><title>" + Properties.Resources.NameElevationReport + "</title>";
            strLine += "<meta http-equiv=\"Content-Type\" content=\"text/html\" charset=\"utf-8\" />";
            strLine += "<Body>";
            strLine = strLine + "<H1 align='center'><U>" + Properties.Resources.NameElevationReport + "</U></H1>";
            f.WriteLine(strLine);
            C13NReportSettings.WriteUserSetting(f);

            strLine = Properties.Resources.NameDate + System.DateTime.Now.Year.ToString() + Properties.Resources.NameYear + System.DateTime.Now.Month.ToString() + Properties.Resources.NameMonth + System.DateTime.Now.Day.ToString() + Properties.Resources.NameDay + "<br/>";
            f.WriteLine(strLine);
            f.WriteLine("<HR/>");
            f.Close();

            GetTableHead();

            f = null;
            WriteReportHeader = true;
            return WriteReportHeader;
        }
        /// <summary>
        /// Appends one profile's section: name, description, the range printed with a K prefix and
        /// station equations, and the increment, followed by a six-column table. ExtractData must
        /// run after the Clear, because it only adds rows to g_oProfileDataArr.
        /// </summary>
        bool AppendReport(Autodesk.AECC.Interop.Land.AeccProfile oProfile, double stationStart, double stationEnd, string rptName)
        {
            bool AppendReport = true;
            string strLine = "";

            Int32 i;

            System.IO.StreamWriter f = new System.IO.StreamWriter(rptName, true);
            strLine = Properties.Resources.NameProfile + Properties.Resources.Name + ": " + oProfile.Name + "<br/>";
            strLine = strLine + Properties.Resources.str_Common_Description + ": " + oProfile.Description + "<br/>";
            strLine = strLine + Properties.Resources.NameRangeOfStation + ": " + Properties.Resources.str_Common_StartPoint + ": K" + oProfile.Alignment.GetStationStringWithEquations(stationStart) + ",  " + Properties.Resources.str_Common_EndPoint + ": K" + oProfile.Alignment.GetStationStringWithEquations(stationEnd) + "<br/>";
            strLine = strLine + Properties.Resources.NameStation + Properties.Resources.NameDistance + ": " + g_staInc.ToString() + "<br/>";
            f.WriteLine(strLine);

            g_oProfileDataArr.Clear();
            ExtractData(oProfile, stationStart, stationEnd);

            strLine = "<br><table border='1' width='100%' id='table1'>";
            strLine += "<b><tr>";
            strLine = strLine + "<td colspan=6 align='center'>" + Properties.Resources.NameElevationReport + "</td>";
            strLine += "</tr></b>";
            // Header cells come from g_tlbHeadArr, so WriteReportHeader must have run first;
            // otherwise indexing the null array throws.
            strLine = strLine + "<b><tr><td>" + g_tlbHeadArr[0] + "</td> <td>" + g_tlbHeadArr[1] + "</td> <td>" + g_tlbHeadArr[2] + "</td> <td>" + g_tlbHeadArr[3] + "</td> <td>" + g_tlbHeadArr[4] + "</td> <td>" + g_tlbHeadArr[5] + "</td> </tr></b>";
            strLine += "<HR/>";
            f.WriteLine(strLine);

            for (i = 0; i <= g_oProfileDataArr.Count - 1; i++)
            {
                // Cells are already formatted strings at this point. The ?. operator turns a null
                // cell into null, which the concatenation renders as empty text.
                f.WriteLine("<b><tr> <td>" + ((My_Arraylist)g_oProfileDataArr[i])[0]?.ToString() + "</td> <td>" + ((My_Arraylist)g_oProfileDataArr[i])[1]?.ToString() + "</td> <td>" + ((My_Arraylist)g_oProfileDataArr[i])[2]?.ToString() + "</td> <td>" + ((My_Arraylist)g_oProfileDataArr[i])[3]?.ToString() + "</td> <td>" + ((My_Arraylist)g_oProfileDataArr[i])[4]?.ToString() + "</td> <td>" + ((My_Arraylist)g_oProfileDataArr[i])[5]?.ToString() + "</td></tr></b>");
            }
            f.WriteLine("</Table><HR/><br>");
            f.Close();
            f = null;
            AppendReport = true;
            return AppendReport;
        }
        /// <summary>
        /// Caption order matches the row cells: station, northing, easting, elevation, grade and
        /// point label. The grade caption carries the percent sign because ExtractData strips it
        /// from the values.
        /// </summary>
        private void GetTableHead()
        {
            g_tlbHeadArr = new string[6];
            g_tlbHeadArr[0] = Properties.Resources.NameStation;
            g_tlbHeadArr[1] = Properties.Resources.NameNorth;
            g_tlbHeadArr[2] = Properties.Resources.NameEast;
            g_tlbHeadArr[3] = Properties.Resources.str_Common_Elevation;
            g_tlbHeadArr[4] = Properties.Resources.NameSlope + " (%)";
            g_tlbHeadArr[5] = Properties.Resources.str_Common_Position;
        }
        /// <summary>
        /// Samples oProfile between two raw stations and leaves sorted, formatted rows in
        /// g_oProfileDataArr. It first collects PVI and vertical-curve points inside the range,
        /// then stations at multiples of g_staInc plus both ends, skipping any that match a
        /// collected point. It merges the two runs, takes grades between neighbouring rows, sorts
        /// by station, recomputes grades and formats every cell with the document settings. It
        /// always returns true.
        /// </summary>
        bool ExtractData(Autodesk.AECC.Interop.Land.AeccProfile oProfile, double stationStart, double stationEnd)
        {
            bool ExtractData;
            object[] profileData = new object[6];
            Autodesk.AECC.Interop.Land.AeccAlignment alignment;
            Autodesk.AECC.Interop.Land.AeccProfilePVI profilePVI;
            Autodesk.AECC.Interop.Land.AeccProfilePVICurve profileCurve;
            Int32 nPoints, nCounter, numPVI;
            Double Station1, NorthingP1, EastingP1;
            ArrayList staArr = new ArrayList();
            string[,] staStrArr;
            bool finalStation;
            Int64 i, j;

            ArrayList Arr;
            Int32 k, x, lastPVIindex, beginStaIndex, lastBeginStaIndex;
            ArrayList Dump_arr;


            // staArr is one reusable row. Columns 0 to 4 must hold doubles because copy unboxes
            // them, and column 5 holds a label string or null.
            for (int aIndex = 0; aIndex < 6; aIndex++)
            {
                staArr.Add((double)0);
            }

            NorthingP1 = 0;
            EastingP1 = 0;
            nCounter = 0;
            alignment = oProfile.Alignment;

            // Rows needed: one per increment over the whole profile, three per PVI for a curve's
            // begin, middle and end, and one more. For example, a profile from 0 to 1000 at 25
            // with 4 PVIs gives 40 + 12 + 1 = 53 rows.
            nPoints = Convert.ToInt32((oProfile.EndingStation - oProfile.StartingStation) / g_staInc);
            nPoints = nPoints + oProfile.PVIs.Count * 3 + 1;
            staStrArr = new string[nPoints, 6];

            // The grade stays 0 for every collected point; real grades are filled in after the
            // merge.
            staArr[4] = (double)0;


            // Points are collected in the order the profile enumerates its PVIs, so rows 0 to
            // numPVI form one run, which the merge below treats as ordered by station.
            foreach (Autodesk.AECC.Interop.Land.AeccProfilePVI loopvarPVI in oProfile.PVIs)
            {
                profilePVI = loopvarPVI;
                if (!(profilePVI is Autodesk.AECC.Interop.Land.AeccProfilePVICurve))
                {
                    // Both ends of the range are inclusive.
                    if (profilePVI.Station >= stationStart && profilePVI.Station <= stationEnd)
                    {
                        // Northing and easting come from the horizontal alignment at the same
                        // station.
                        Utilities.GetPointLocation(ref alignment, profilePVI.Station, ref NorthingP1, ref EastingP1);

                        staArr[0] = profilePVI.Station;
                        staArr[1] = NorthingP1;
                        staArr[2] = EastingP1;
                        staArr[3] = profilePVI.Elevation;
                        staArr[5] = "PVI";

                        copy(ref staStrArr, staArr, nCounter);
                        nCounter++;
                    }
                }
                else
                {
                    //just a PVI Curve

                    profileCurve = profilePVI as Autodesk.AECC.Interop.Land.AeccProfilePVICurve;

                    //check if Begin Station is within Boundaries
                    if (profileCurve.BeginStation >= stationStart && profileCurve.BeginStation <= stationEnd)
                    {
                        Utilities.GetPointLocation(ref alignment, profileCurve.BeginStation, ref NorthingP1, ref EastingP1);

                        staArr[0] = profileCurve.BeginStation;
                        staArr[1] = NorthingP1;
                        staArr[2] = EastingP1;
                        staArr[3] = profileCurve.BeginElevation;
                        staArr[5] = "PVC";

                        copy(ref staStrArr, staArr, nCounter);
                        nCounter++;
                    }

                    //check if PVI Curve Station is within Boundaries
                    if (profileCurve.Station >= stationStart && profileCurve.Station <= stationEnd)
                    {
                        Utilities.GetPointLocation(ref alignment, profileCurve.Station, ref NorthingP1, ref EastingP1);

                        staArr[0] = profileCurve.Station;
                        staArr[1] = NorthingP1;
                        staArr[2] = EastingP1;
                        staArr[3] = profileCurve.Elevation;

                        // Crest curves are labelled Crest; any other curve type is labelled Sag.
                        if (profileCurve.VerticalCurveType == Autodesk.AECC.Interop.Land.AeccProfileVerticalCurveType.aeccVerticalCurveTypeCrest)
                            staArr[5] = "Crest";
                        else
                            staArr[5] = "Sag";

                        copy(ref staStrArr, staArr, nCounter);
                        nCounter++;
                    }

                    //check if End Station is within Boundaries
                    if (profileCurve.EndStation >= stationStart && profileCurve.EndStation <= stationEnd)
                    {
                        Utilities.GetPointLocation(ref alignment, profileCurve.EndStation, ref NorthingP1, ref EastingP1);

                        staArr[0] = profileCurve.EndStation;
                        staArr[1] = NorthingP1;
                        staArr[2] = EastingP1;
                        staArr[3] = profileCurve.EndElevation;
                        staArr[5] = "PVT";

                        copy(ref staStrArr, staArr, nCounter);
                        nCounter++;
                    }
                }
            }

            // numPVI is the last index of the collected-point run. It is -1 when no point falls in
            // the range, which makes the match loops below do nothing.
            numPVI = nCounter - 1;
            Station1 = stationStart;
            // Finds j, the index of the first multiple of g_staInc strictly after stationStart.
            // Start 60 at 25: j steps 1, 2, 3 and stops because 75 > 60, so j = 3. Start -60: j
            // runs down to -3 (-75), then moves back to -2, giving -50. Start 0 gives j = 1.
            j = 0;

            //add some negative stations
            if (stationStart < 0)
            {
                double station;
                station = 0;
                while (station > stationStart)
                {
                    j = j - 1;
                    station = j * g_staInc;
                }
                j = j + 1;
            }
            else if (stationStart > 0)
            {
                double station;
                station = 0;
                while (station <= stationStart)
                {
                    j = j + 1;
                    station = j * g_staInc;
                }
            }
            else
            {
                j = 1;
            }

            // Samples stationStart itself, then each following multiple of the increment (75, 100,
            // and so on in the example) while below stationEnd. The end station is handled after
            // the loop.
            while (Station1 < stationEnd)
            {
                finalStation = false;
                // Skips a sample whose station matches a collected point, so that point is not
                // listed twice. Setting i to numPVI ends the search early.
                for (i = 0; i <= numPVI; i++)
                {
                    if (Utilities.IsEqual(Convert.ToDouble(staStrArr[i, 0]), Station1))
                    {
                        finalStation = true;
                        i = numPVI;
                    }
                }

                if (!finalStation)
                {
                    // A station the alignment or profile cannot resolve throws, and that station
                    // is silently left out.
                    try
                    {
                        Utilities.GetPointLocation(ref alignment, Station1, ref NorthingP1, ref EastingP1);

                        staArr[0] = Station1;
                        staArr[1] = NorthingP1;
                        staArr[2] = EastingP1;
                        staArr[3] = oProfile.ElevationAt(Station1);
                        // Grade and label are reset because staArr is reused and may still hold
                        // the last collected point's values.
                        staArr[4] = (double)0;
                        staArr[5] = null;
                        copy(ref staStrArr, staArr, nCounter);

                        nCounter++;
                    }
                    catch (System.Exception)
                    {
                    }
                }

                Station1 = j * g_staInc;
                j++;
            }

            //last point 
            Station1 = stationEnd;
            // The end station is added even when it is not a multiple of the increment, unless it
            // matches a collected point.
            finalStation = false;

            for (i = 0; i <= numPVI; i++)
            {
                if (Utilities.IsEqual(Convert.ToDouble(staStrArr[i, 0]), Station1))
                {
                    finalStation = true;
                    i = numPVI;
                }
            }

            if (!finalStation)
            {
                try
                {
                    Utilities.GetPointLocation(ref alignment, Station1, ref NorthingP1, ref EastingP1);

                    staArr[0] = Station1;
                    staArr[1] = NorthingP1;
                    staArr[2] = EastingP1;
                    staArr[3] = oProfile.ElevationAt(Station1);
                    staArr[4] = (double)0;
                    staArr[5] = null;
                    copy(ref staStrArr, staArr, nCounter);

                    nCounter++;
                }
                catch (System.Exception)
                {
                }
            }



            //sort the array
            Arr = new ArrayList();
            // Merges the collected-point run (rows 0 to numPVI) with the sample run (rows numPVI +
            // 1 onward) into Arr. For each point, samples are emitted until one lies beyond it,
            // then the point itself. lastBeginStaIndex counts samples used and x counts points
            // used. Example: a point at 100 with samples 60, 75, 125, 150 gives 60, 75, 100, and
            // then 125 and 150 from the tail loop.
            lastPVIindex = 0;
            beginStaIndex = 0;
            k = 0;
            x = 0;
            lastBeginStaIndex = 0;


            k = 0;
            for (lastPVIindex = x; lastPVIindex <= numPVI; lastPVIindex++)
            {
                for (beginStaIndex = numPVI + lastBeginStaIndex + 1; beginStaIndex <= nCounter - 1; beginStaIndex++)
                {
                    if (Utilities.fuzzyGreaterThan(Convert.ToDouble(staStrArr[beginStaIndex, 0]), Convert.ToDouble(staStrArr[lastPVIindex, 0])))
                    {
                        ArrayList a = new ArrayList();
                        a.Add(staStrArr[lastPVIindex, 0]);
                        a.Add(staStrArr[lastPVIindex, 1]);
                        a.Add(staStrArr[lastPVIindex, 2]);
                        a.Add(staStrArr[lastPVIindex, 3]);
                        a.Add(staStrArr[lastPVIindex, 4]);
                        a.Add(staStrArr[lastPVIindex, 5]);
                        Arr.Add(a);
                        k++;

                        x++;
                        beginStaIndex = nCounter; //exit loop
                    }

                    else
                    {
                        ArrayList a = new ArrayList();
                        a.Add(staStrArr[beginStaIndex, 0]);
                        a.Add(staStrArr[beginStaIndex, 1]);
                        a.Add(staStrArr[beginStaIndex, 2]);
                        a.Add(staStrArr[beginStaIndex, 3]);
                        a.Add(staStrArr[beginStaIndex, 4]);
                        a.Add(staStrArr[beginStaIndex, 5]);
                        Arr.Add(a);
                        lastBeginStaIndex++;
                        k++;
                    }
                }
            }

            // Emits the collected points that no remaining sample lay beyond.
            for (lastPVIindex = x; lastPVIindex <= numPVI; lastPVIindex++)
            {
                ArrayList a = new ArrayList();
                a.Add(staStrArr[lastPVIindex, 0]);
                a.Add(staStrArr[lastPVIindex, 1]);
                a.Add(staStrArr[lastPVIindex, 2]);
                a.Add(staStrArr[lastPVIindex, 3]);
                a.Add(staStrArr[lastPVIindex, 4]);
                a.Add(staStrArr[lastPVIindex, 5]);
                Arr.Add(a);
                k++;
            }

            // Emits the samples left after the last collected point.
            for (beginStaIndex = numPVI + lastBeginStaIndex + 1; beginStaIndex <= nCounter - 1; beginStaIndex++)
            {
                ArrayList a = new ArrayList();
                a.Add(staStrArr[beginStaIndex, 0]);
                a.Add(staStrArr[beginStaIndex, 1]);
                a.Add(staStrArr[beginStaIndex, 2]);
                a.Add(staStrArr[beginStaIndex, 3]);
                a.Add(staStrArr[beginStaIndex, 4]);
                a.Add(staStrArr[beginStaIndex, 5]);
                Arr.Add(a);
                k++;
            }

            //correct the first and last grade
            if (Utilities.IsEqual(Convert.ToDouble(((ArrayList)Arr[0])[0]), oProfile.StartingStation))
            {
                ((ArrayList)Arr[0])[4] = null;
            }
            // The first row has no previous row to take a grade from. If it sits at the profile
            // start, its grade is cleared so the cell stays blank. An empty location becomes
            // &nbsp; so the HTML cell is not empty.
            if ((string)((ArrayList)Arr[0])[5] == null)
            {
                ((ArrayList)Arr[0])[5] = "&nbsp;";
            }

            // Each row's grade is the elevation change over the station change from the previous
            // row. Elevation 10.0 at 100 and 10.5 at 125 give 0.5 / 25 = 0.02.
            for (lastPVIindex = 1; lastPVIindex <= nCounter - 1; lastPVIindex++)
            {
                ((ArrayList)Arr[lastPVIindex])[4] = (Convert.ToDouble(((ArrayList)Arr[lastPVIindex])[3]) - Convert.ToDouble(((ArrayList)Arr[lastPVIindex - 1])[3])) / (Convert.ToDouble(((ArrayList)Arr[lastPVIindex])[0]) - Convert.ToDouble(((ArrayList)Arr[lastPVIindex - 1])[0]));
                if ((string)((ArrayList)Arr[lastPVIindex])[5] == null)
                {
                    ((ArrayList)Arr[lastPVIindex])[5] = "&nbsp;";
                }
            }


            // Dump_arr is a reusable six-cell buffer. Each row is copied out of it into a new
            // My_Arraylist, so the rows do not share it.
            Dump_arr = new ArrayList();
            for (int dIndex = 0; dIndex < 6; dIndex++)
            {
                Dump_arr.Add("0");
            }


            //now display in correct order line by line
            for (lastPVIindex = 0; lastPVIindex <= (nCounter - 1); lastPVIindex++)
            {
                Dump_arr[0] = ((ArrayList)Arr[lastPVIindex])[0];
                Dump_arr[1] = ((ArrayList)Arr[lastPVIindex])[1];
                Dump_arr[2] = ((ArrayList)Arr[lastPVIindex])[2];
                Dump_arr[3] = ((ArrayList)Arr[lastPVIindex])[3];
                if (((ArrayList)Arr[lastPVIindex])[4] == null)
                {
                    Dump_arr[4] = "&nbsp;";
                }
                else
                {
                     Dump_arr[4] = Utilities.FormatGradSettings(
                        Convert.ToDouble(((ArrayList)Arr[lastPVIindex])[4]),
                        (((Autodesk.AECC.Interop.Land.AeccSettings)C13NApplication.AeccXDocument.Settings).ProfileSettings.AmbientSettings.GradeSlopeSettings));

                    // The percent sign is removed because the column caption already shows it.
                    Dump_arr[4] = ((string)Dump_arr[4]).Replace("%", "");
                }
                Dump_arr[5] = (string)((ArrayList)Arr[lastPVIindex])[5];
                My_Arraylist a = new My_Arraylist();
                for (int aIndex=0; aIndex < 6; aIndex++)
                {
                    a.Add(Dump_arr[aIndex]);
                }
                g_oProfileDataArr.Add(a);
            }

            // Sorts rows by numeric station through My_Arraylist.CompareTo. The station cell is
            // still an unformatted number here, which the comparison needs.
            g_oProfileDataArr.Sort();

            // Grades are recomputed in sorted order with the same formula; row 0 keeps the value
            // or placeholder it already had.
            for (lastPVIindex = 1; lastPVIindex <= (nCounter - 1); lastPVIindex++)
            {
                ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[4] = (Convert.ToDouble(((My_Arraylist)g_oProfileDataArr[lastPVIindex])[3]) - Convert.ToDouble(((My_Arraylist)g_oProfileDataArr[lastPVIindex - 1])[3])) / (Convert.ToDouble(Utilities.GetRawStation((string)((My_Arraylist)g_oProfileDataArr[lastPVIindex])[0])) - Convert.ToDouble(Utilities.GetRawStation((string)((My_Arraylist)g_oProfileDataArr[lastPVIindex - 1])[0])));
            }

            // now format
            for (lastPVIindex = 0; lastPVIindex <= (nCounter - 1); lastPVIindex++)
            {
                ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[0] = oProfile.Alignment.GetStationStringWithEquations(Convert.ToDouble(((My_Arraylist)g_oProfileDataArr[lastPVIindex])[0]));
                ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[1] =  Utilities.FormatCoordSettings(
                    Convert.ToDouble(((My_Arraylist)g_oProfileDataArr[lastPVIindex])[1]),
                    (((Autodesk.AECC.Interop.Land.AeccSettings)C13NApplication.AeccXDocument.Settings).AlignmentSettings.AmbientSettings.CoordinateSettings));
                
                ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[2] = Utilities.FormatCoordSettings(
                    Convert.ToDouble(((My_Arraylist)g_oProfileDataArr[lastPVIindex])[2]),
                    (((Autodesk.AECC.Interop.Land.AeccSettings)C13NApplication.AeccXDocument.Settings).AlignmentSettings.AmbientSettings.CoordinateSettings));
                
                ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[3] = Utilities.FormatElevationSettings(
                    Convert.ToDouble(((My_Arraylist)g_oProfileDataArr[lastPVIindex])[3]),
                    (((Autodesk.AECC.Interop.Land.AeccSettings)C13NApplication.AeccXDocument.Settings).ProfileSettings.AmbientSettings.ElevationSettings));

                // At this point grade cells hold either a number or the &nbsp; placeholder. Only
                // numbers are passed to the grade formatter.
                if (Convert.ToString( ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[4]) != "&nbsp;")
                {
                    ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[4] = Utilities.FormatGradSettings(
                        Convert.ToDouble(((My_Arraylist)g_oProfileDataArr[lastPVIindex])[4]),
                        (((Autodesk.AECC.Interop.Land.AeccSettings)C13NApplication.AeccXDocument.Settings).ProfileSettings.AmbientSettings.GradeSlopeSettings));
                    ((My_Arraylist)g_oProfileDataArr[lastPVIindex])[4] = ((string)((My_Arraylist)g_oProfileDataArr[lastPVIindex])[4]).Replace("%", "");
                }
            }

            // By now stations are display strings with station equations, and coordinates,
            // elevations and grades follow the document's ambient settings.
            ExtractData = true;
            return ExtractData;
        }

        /// <summary>
        /// Writes staArr into row stationCount of staStrArr as strings. Columns 0 to 4 are unboxed
        /// as double, so each must hold a boxed double or the cast throws; column 5 is copied as a
        /// string or null. stationCount must stay below the row count derived from nPoints.
        /// </summary>
        void copy(ref string[,] rptStrArr, ArrayList rptArr, int stationCount)
        {
            rptStrArr[stationCount, nStationIndex] = Convert.ToString((double)rptArr[nStationIndex]);
            rptStrArr[stationCount, nNorthingIndex] = Convert.ToString((double)rptArr[nNorthingIndex]);
            rptStrArr[stationCount, nEastingIndex] = Convert.ToString((double)rptArr[nEastingIndex]);
            rptStrArr[stationCount, nElevationIndex] = Convert.ToString((double)rptArr[nElevationIndex]);
            rptStrArr[stationCount, nGradeIndex] = Convert.ToString((double)rptArr[nGradeIndex]);
            rptStrArr[stationCount, nLocIndex] = (string)rptArr[nLocIndex];
        }


        /// <summary>
        /// Accepts the end box either as a plain number, taken as a raw station as is, or as a
        /// station string mapped through the alignment's station equations. An unparseable entry
        /// falls back to g_EndStation. The accepted value is stored and shown again with station
        /// equations, and TextChanged then copies it into the selected row.
        /// </summary>
        private void textBox2_Leave(object sender, EventArgs e)
        {
            double result;
            // With no current profile there is nothing to check against, so the box is cleared.
            if ((g_oProfile == null || ListView.SelectedItems == null))
            {
                textBox2.Text = "";
                return;
            }
            try
            {
                result = Convert.ToDouble(textBox2.Text);
            }
            catch (System.Exception)
            {
                try
                {
                    result = Lib.StationEquationHelper.GetRawStationFromDerived(g_oProfile.Alignment, Utilities.GetRawStation(textBox2.Text));
                }
                catch (System.Exception)
                {
                    C13NApplication.MessageBox(Properties.Resources.NameStartStation + Properties.Resources.ErrorInvalidStations + "!");
                    result = g_EndStation;
                }
            }
            // A result above the profile end rounded to two decimals, or below g_StartStation, is
            // reset to the profile's unrounded end. For example, an end of 1000.004 rounds to
            // 1000.00, so 1000.003 is rejected and replaced by 1000.004.
            if (result > Math.Round(g_oProfile.EndingStation, 2) || (result < g_StartStation))
            {
                C13NApplication.MessageBox(Properties.Resources.NameEndStation + Properties.Resources.ErrorOutOfStationRange + "!");
                result = g_oProfile.EndingStation;
            }

            g_EndStation = result;
            textBox2.Text = g_oProfile.Alignment.GetStationStringWithEquations(result);
        }
        /// <summary>
        /// Start-box counterpart of textBox2_Leave. It parses the same way, falls back to
        /// g_StartStation, and resets a value below the rounded profile start or above g_EndStation
        /// to the profile's starting station.
        /// </summary>
        private void textBox1_Leave_1(object sender, EventArgs e)
        {
            double result;
            if ((g_oProfile == null || ListView.SelectedItems == null))
            {
                textBox1.Text = "";
                return;
            }
            try
            {
                result = Convert.ToDouble(textBox1.Text);
            }
            catch (System.Exception)
            {
                try
                {
                    result = Lib.StationEquationHelper.GetRawStationFromDerived(g_oProfile.Alignment, Utilities.GetRawStation(textBox1.Text));
                }
                catch (System.Exception)
                {
                    C13NApplication.MessageBox(Properties.Resources.NameStartStation + Properties.Resources.ErrorInvalidStations + "!");
                    result = g_StartStation;
                }
            }
            if ((result < Math.Round(g_oProfile.StartingStation, 2)) || (result > g_EndStation))
            {
                C13NApplication.MessageBox(Properties.Resources.NameStartStation + Properties.Resources.ErrorOutOfStationRange + "!");
                result = g_oProfile.StartingStation;
            }

            g_StartStation = result;
            textBox1.Text = g_oProfile.Alignment.GetStationStringWithEquations(result);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the designer components when called with disposing true, then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        internal System.Windows.Forms.ProgressBar ProgressBar;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Button btnHelp;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button ExecuteButton;
        internal System.Windows.Forms.GroupBox progressBarLabel;
        internal System.Windows.Forms.Button FileSelectionButton;
        internal System.Windows.Forms.GroupBox GroupBox2;
        internal System.Windows.Forms.ListView ListView;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.GroupBox GroupBox1;
        internal System.Windows.Forms.TextBox ReportFileNameEdit;
        internal System.Windows.Forms.GroupBox GroupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Designer layout, with texts and positions taken from the form's resources. Each station
        /// box is wired to TextChanged, Leave and Validating. numericUpDown1 allows up to 999 and
        /// starts at 25 until UserForm_Initialize sets the unit default.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm_ProfStaInc));
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.Label2 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ExecuteButton = new System.Windows.Forms.Button();
            this.progressBarLabel = new System.Windows.Forms.GroupBox();
            this.FileSelectionButton = new System.Windows.Forms.Button();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.ListView = new System.Windows.Forms.ListView();
            this.Label1 = new System.Windows.Forms.Label();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.ReportFileNameEdit = new System.Windows.Forms.TextBox();
            this.GroupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.progressBarLabel.SuspendLayout();
            this.GroupBox2.SuspendLayout();
            this.GroupBox1.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.ProgressBar, "ProgressBar");
            this.ProgressBar.Name = "ProgressBar";
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.HelpButton_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelButton_Click);
            resources.ApplyResources(this.ExecuteButton, "ExecuteButton");
            this.ExecuteButton.Name = "ExecuteButton";
            this.ExecuteButton.UseVisualStyleBackColor = true;
            this.ExecuteButton.Click += new System.EventHandler(this.ExecuteButton_Click);
            resources.ApplyResources(this.progressBarLabel, "progressBarLabel");
            this.progressBarLabel.Controls.Add(this.ProgressBar);
            this.progressBarLabel.Name = "progressBarLabel";
            this.progressBarLabel.TabStop = false;
            resources.ApplyResources(this.FileSelectionButton, "FileSelectionButton");
            this.FileSelectionButton.Image = global::BelriRio.Properties.Resources.FileSelection;
            this.FileSelectionButton.Name = "FileSelectionButton";
            this.FileSelectionButton.UseVisualStyleBackColor = true;
            this.FileSelectionButton.Click += new System.EventHandler(this.FileSelectionButton_Click);
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Controls.Add(this.ListView);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            resources.ApplyResources(this.ListView, "ListView");
            this.ListView.CheckBoxes = true;
            this.ListView.FullRowSelect = true;
            this.ListView.GridLines = true;
            this.ListView.Name = "ListView";
            this.ListView.Sorting = System.Windows.Forms.SortOrder.None;
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.View = System.Windows.Forms.View.Details;
            this.ListView.SelectedIndexChanged += new System.EventHandler(this.ListView1_SelectedIndexChanged);
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            resources.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            resources.ApplyResources(this.ReportFileNameEdit, "ReportFileNameEdit");
            this.ReportFileNameEdit.Name = "ReportFileNameEdit";
            resources.ApplyResources(this.GroupBox3, "GroupBox3");
            this.GroupBox3.Controls.Add(this.textBox2);
            this.GroupBox3.Controls.Add(this.textBox1);
            this.GroupBox3.Controls.Add(this.numericUpDown1);
            this.GroupBox3.Controls.Add(this.label5);
            this.GroupBox3.Controls.Add(this.label4);
            this.GroupBox3.Controls.Add(this.label3);
            this.GroupBox3.Controls.Add(this.Label2);
            this.GroupBox3.Controls.Add(this.FileSelectionButton);
            this.GroupBox3.Controls.Add(this.ReportFileNameEdit);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.TabStop = false;
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            this.textBox2.Leave += new System.EventHandler(this.textBox2_Leave);
            this.textBox2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox2_Validating);
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave_1);
            this.textBox1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox1_Validating);
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.ExecuteButton);
            this.Controls.Add(this.progressBarLabel);
            this.Controls.Add(this.GroupBox2);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.GroupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportForm_ProfStaInc";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.progressBarLabel.ResumeLayout(false);
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox3.PerformLayout();
            this.ResumeLayout(false);

        }


        #region Build My_Arraylist Class
        /// <summary>
        /// A row of six report cells that sorts by the numeric value of cell 0, so ArrayList.Sort
        /// orders rows by station.
        /// </summary>
        public class My_Arraylist : IComparable
        {
            private ArrayList array = new ArrayList();

            public My_Arraylist()
            {
            }

            /// <summary>
            /// obj must be a My_Arraylist, and cell 0 of both rows must convert to double, so
            /// sorting has to happen before stations are formatted. Exactly equal stations compare
            /// as 0.
            /// </summary>
            public int CompareTo(object obj)
            {
                double Station = Convert.ToDouble(array[0]);
                double Object = Convert.ToDouble(((My_Arraylist)obj).array[0]);
                if (Station > Object)
                {
                    return 1;
                }
                else if (Station == Object)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            /// <summary>
            /// Indexes straight into the inner list, so a cell must already exist through Add
            /// before it is read or set.
            /// </summary>
            public object this[int index]
            {
                get
                {
                    return array[index];
                }
                set
                {
                    array[index] = value;
                }
            }
            /// <summary>
            /// Returns the new cell's index, as ArrayList.Add does.
            /// </summary>
            public int Add(object value)
            {
                return array.Add(value);
            }
        }
        #endregion
    }

}
