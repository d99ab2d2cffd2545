/*
 * Builds a TIN surface in the active Civil 3D document from two text files tied to one alignment.
 * The constructor lists the document's alignments in the form. On import, the chosen alignment is
 * looked up by name. The elevation file is read into station/elevation pairs, and the section
 * file's station lines and distance/elevation lines are turned into x, y, z points through the
 * alignment's PointLocation. Those points go into a randomly named point file, a TIN surface is
 * created and that file is added to it, and problems are appended to a log the user may open in
 * Notepad. ImportSection is the entry point, and it shows the dialog only when the constructor
 * found at least one alignment.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using BelriRio.Lib;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;

namespace BelriRio
{
	/// <summary>
	/// The user form for importing section data
	/// </summary>
    public partial class ImportSectionData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Section file path (station lines and distance/elevation lines), copied from
        /// GrdFileTextBox when Import is clicked and passed to GetPointCollection.
        /// </summary>
        private string m_sGrdFileName;
        /// <summary>
        /// Elevation file path, copied from ElevFileTextBox when Import is clicked; each of its
        /// lines should hold one station and the alignment elevation there.
        /// </summary>
        private string m_sElevFileName;
 
        public ImportSectionData()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it fills AlignComboBox and SurfTextBox,
            // which exist only after that call.
            UserForm_Initialize();
        }
 
        public static void ImportSection()
        {
            // The form's constructor already reads the document's alignments, before
            // Utilities.Initialize is checked below.
            ImportSectionData frmPortTool = new ImportSectionData();
            // Initialized application 2014/08/20
            if (!Utilities.Initialize())
            {
                return;
            }
            // An empty combo means UserForm_Initialize found no alignment and already showed its
            // message, so no dialog is shown.
            if (frmPortTool.AlignComboBox.Items.Count > 0)
            {
                frmPortTool.ShowDialog();
                frmPortTool.Close();
            }
        }
 
        void Label8_Click()
        {
 
        }
 
        /// <summary>
        /// Turns the radio buttons into the codes GetPointCollection reads. Distance 0 means each
        /// distance in a line is added to the ones before it, and 1 means it is used as is.
        /// Elevation 0 means values accumulate as offsets from the alignment elevation, 1 means
        /// each value alone is an offset from it, and 2 means each value is the elevation itself.
        /// </summary>
        private void GetFormatFlag(ref int nDistFlag, ref int nElevFlag)
        {
            if (RelDistOptBtn.Checked)
                nDistFlag = 0;
            else
                nDistFlag = 1;
 
            // The elevation group holds three buttons, so when neither RelElevOptBtn nor
            // AbsElevOptBtn is checked, ElevOptBtn is assumed and the code is 2.
            if (RelElevOptBtn.Checked)
                nElevFlag = 0;
            else
                if (AbsElevOptBtn.Checked)
                    nElevFlag = 1;
                else
                    nElevFlag = 2;
        }
 
        /// <summary>
        /// Adds the names of the alignments in every site, then the siteless alignments, in
        /// enumeration order, and counts them.
        /// </summary>
        private void UserForm_Initialize()
        {
            AeccSite oSite;
            AeccAlignment oAlignment;
            var nAlignCount = 0L;
 
            foreach (AeccSite oSite_VB in C13NApplication.AeccXDocument.Sites)
            {
                oSite = oSite_VB;
                nAlignCount += oSite.Alignments.Count;
                foreach (AeccAlignment oAlignment_VB in oSite.Alignments)
                {
                    oAlignment = oAlignment_VB;
                    AlignComboBox.Items.Add(oAlignment.Name);
                }
            }
            nAlignCount += C13NApplication.AeccXDocument.AlignmentsSiteless.Count;
            foreach (AeccAlignment oAlignment_VB in C13NApplication.AeccXDocument.AlignmentsSiteless)
            {
                oAlignment = oAlignment_VB;
                AlignComboBox.Items.Add(oAlignment.Name);
            }
            // With no alignment the combo stays empty; the message is shown and Err.Number is set
            // to 1, and ImportSection then skips the dialog because the combo has no items.
            if (nAlignCount == 0L)
            {
                C13NApplication.MessageBox(Properties.Resources.str_ImportSectionData_NoAlignment);
                Microsoft.VisualBasic.Information.Err().Number = 1;
                return;
            }
            // A single alignment is preselected; with two or more the user must choose one, or
            // ImportButton_Click rejects the empty text.
            if (nAlignCount == 1L)
                AlignComboBox.SelectedIndex = 0;
            // Default surface name; ImportButton_Click refuses it if a TIN surface with that
            // display name already exists.
            SurfTextBox.Text = "SecDataImportSurf";
        }
 
        /// <summary>
        /// Checks the inputs in a fixed order and stops at the first failure with its message:
        /// alignment text, section path, elevation path, surface name, then that both files exist.
        /// It then finds the alignment, refuses an existing TIN surface name, and runs the import.
        /// </summary>
        private void ImportButton_Click(object sender, System.EventArgs e)
        {
            m_sGrdFileName = GrdFileTextBox.Text;
            m_sElevFileName = ElevFileTextBox.Text;
            if (AlignComboBox.Text == "")
            {
                C13NApplication.MessageBox(Properties.Resources.str_ImportSectionData_SelectAlignment);
                return;
            }
            if (m_sGrdFileName == "")
            {
                C13NApplication.MessageBox(Properties.Resources.str_ImportSectionData_SelectSectionData);
                return;
            }
            if (m_sElevFileName == "")
            {
                C13NApplication.MessageBox(Properties.Resources.str_ImportSectionData_SelectElevationData);
                return;
            }
            if (SurfTextBox.Text == "")
            {
                C13NApplication.MessageBox(Properties.Resources.str_ImportSectionData_NoSurfaceName);
                return;
            }
            if (!System.IO.File.Exists(m_sGrdFileName))
            {
                C13NApplication.MessageBox(Properties.Resources.str_ImportSectionData_SectionDataFileMiss);
                return;
            }
            if (!System.IO.File.Exists(m_sElevFileName))
            {
                C13NApplication.MessageBox(Properties.Resources.str_ImportSectionData_ElevationDataFileMiss);
                return;
            }
            AeccSite oSite;
            AeccAlignment oAlignment = new AeccAlignmentClass();
            var bAlignFoundFlag = false;
            // Exact name match over site alignments first, then siteless ones; the first match
            // wins, so a siteless alignment that shares a site alignment's name is never picked.
            foreach (AeccSite oSite_VB in C13NApplication.AeccXDocument.Sites)
            {
                oSite = oSite_VB;
                foreach (AeccAlignment oAlignment_VB in oSite.Alignments)
                {
                    oAlignment = oAlignment_VB;
                    if (oAlignment.Name == AlignComboBox.Text)
                    {
                        bAlignFoundFlag = true;
                        break;
                    }
                }
                if (bAlignFoundFlag)
                    break;
            }
            if (!bAlignFoundFlag)
            {
                foreach (AeccAlignment oAlignment_VB in C13NApplication.AeccXDocument.AlignmentsSiteless)
                {
                    oAlignment = oAlignment_VB;
                    if (oAlignment.Name == AlignComboBox.Text)
                    {
                        bAlignFoundFlag = true;
                        break;
                    }
                    if (bAlignFoundFlag)
                        break;
                }
            }
            // If no alignment matches the combo text, the method ends here with no message and the
            // form stays open.
            if (bAlignFoundFlag)
            {
                double[] arPoint = new double[1000];
                string sTinSurfName;
                string sTinSurfDesc = "SectionDataImport_Surface";
                sTinSurfName = SurfTextBox.Text;
                bool bTinSurfFoundFlag = false;
                // Only TIN surfaces are compared, by DisplayName; a surface of another type with
                // the same name does not block the import.
                foreach (AeccSurface oSurface_VB in C13NApplication.AeccXDocument.Surfaces)
                {
                    AeccSurface oSurface = oSurface_VB;
                    if (oSurface.Type == AeccSurfaceType.aeccTinSurface)
                    {
                        if (oSurface.DisplayName == sTinSurfName)
                        {
                            bTinSurfFoundFlag = true;
                            break;
                        }
                    }
                }
                if (!bTinSurfFoundFlag)
                {
                    // Randomize seeds Rnd from the system timer, so the three numbers appended
                    // below differ between runs.
                    Microsoft.VisualBasic.VBMath.Randomize();
                    int nIndex;
                    string sPtFileName;
                    string sTmpT;
                    int nDistFlag = 0;
                    int nElevFlag = 0;
                    string sLogFilePath;
                    // nPointCount starts at -1 and is passed by reference to Utilities.AddPoint
                    // inside GetPointCollection; the surface is built only if it has moved to 0 or
                    // above.
                    long nPointCount = -1;
                    bool bErrExist = false;
                    // Both folders go through Utilities.CheckDirectory before GetPointCollection
                    // writes the log and CreatePointFile writes the point file.
                    Utilities.CheckDirectory(ImportSectionDataSettings.PointFilePath);
                    Utilities.CheckDirectory(ImportSectionDataSettings.LogFilePath);
                    GetFormatFlag(ref nDistFlag, ref nElevFlag);
                    sPtFileName = ImportSectionDataSettings.PointFilePath + "\\AlignSectionDataPortTool_";
                    // Appends three random integers from 0 to 999 joined by hyphens, for example
                    // AlignSectionDataPortTool_123-7-904.txt under the point folder.
                    for (nIndex = 1; nIndex <= 3; nIndex++)
                    {
                        // Str puts a leading space before a non-negative number, so Trim is needed
                        // to keep the name free of spaces.
                        sPtFileName += Microsoft.VisualBasic.Conversion.Str(Microsoft.VisualBasic.Conversion.Int(1000 * Microsoft.VisualBasic.VBMath.Rnd())).Trim();
                        if (nIndex < 3)
                            sPtFileName += "-";
                    }
                    sTmpT = Microsoft.VisualBasic.Interaction.Environ("SystemRoot");
                    sPtFileName += ".txt";
                    // The log name is fixed and GetPointCollection opens it in append mode, so
                    // each import adds a new block after those of earlier runs.
                    sLogFilePath = ImportSectionDataSettings.LogFilePath + "\\AlignSectionDataPortTool_Log.txt";
                    sTmpT = sTmpT + "\\system32\\notepad.exe " + sLogFilePath;
                    arPoint = GetPointCollection(m_sGrdFileName, m_sElevFileName, sLogFilePath, ref oAlignment, nDistFlag, nElevFlag, ref nPointCount, ref bErrExist);
                    // At least one point was produced: the file is written and the surface built
                    // even if some lines had errors, and in that case the user is offered the log.
                    if (nPointCount >= 0)
                    {
                        CreatePointFile(sPtFileName, ref arPoint);
                        CreateSurfaceByPtFile(sTinSurfName, sTinSurfDesc, sPtFileName);
                        if (bErrExist)
                        {
                            string sErrMsg = string.Format(Properties.Resources.str_ImportSectionData_SurfaceDataErrorMessage, sTinSurfName, sLogFilePath);
                            if (Microsoft.VisualBasic.Interaction.MsgBox(sErrMsg, Microsoft.VisualBasic.MsgBoxStyle.YesNo, null) == Microsoft.VisualBasic.MsgBoxResult.Yes)
                            {
                                // Yes opens the log in Notepad.
                                System.Diagnostics.Process.Start("notepad.exe", sLogFilePath);
                            }
                        }
                        else
                        {
                            string sMsg = string.Format(Properties.Resources.str_ImportSectionData_ImportSurfaceSucceed, sTinSurfName);
                            C13NApplication.MessageBox(sMsg);
                        }
                    }
                    else if (bErrExist)
                    {
                        // No point was produced. The log is offered only when errors were
                        // recorded; otherwise nothing is shown.
                        string sErrMsg = string.Format(Properties.Resources.str_ImportSectionData_SurfaceDataErrorMessage2, sLogFilePath);
                        if (Microsoft.VisualBasic.Interaction.MsgBox(sErrMsg, Microsoft.VisualBasic.MsgBoxStyle.YesNo, null) == Microsoft.VisualBasic.MsgBoxResult.Yes)
                        {
                            System.Diagnostics.Process.Start("notepad.exe", sLogFilePath);
                        }
                    }
                    // Reached after any import attempt, successful or not; validation failures and
                    // an existing surface name leave the dialog open.
                    Close();
                }
                else
                {
                    string sMsg = string.Format(Properties.Resources.str_ImportSectionData_SurfaceNameExist, sTinSurfName);
                    C13NApplication.MessageBox(sMsg);
                }
            }
        }
        private void SetUpButton_Click(object sender, System.EventArgs e)
        {
            // Opens the setup dialog modally; nothing is read back from it here.
            var importSetUpDlg = new ImportSetUpDlg();
            importSetUpDlg.ShowDialog();
        }

        private void HelpButton_Click(object sender, System.EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }

        /// <summary>
        /// Lets the user choose the section file among .txt files; cancelling leaves the text box
        /// as it was.
        /// </summary>
        private void SelGrdFileBtn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "txt";
            fileDialog.Title = Properties.Resources.str_ImportSectionData_SelectTxtFile;
            fileDialog.Filter = "Text Files|*.txt";
            fileDialog.FilterIndex = 1;
            DialogResult dlgResult = fileDialog.ShowDialog();
            if (dlgResult == DialogResult.OK)
                GrdFileTextBox.Text = fileDialog.FileName;
        }

        private void SelElevFileBtn_Click(object sender, System.EventArgs e)
        {
            // Same dialog for the elevation file; cancelling leaves ElevFileTextBox as it was.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "txt";
            fileDialog.Title = Properties.Resources.str_ImportSectionData_SelectTxtFile;
            fileDialog.Filter = "Text Files|*.txt";
            fileDialog.FilterIndex = 1;

            DialogResult dlgResult = fileDialog.ShowDialog();
            if (dlgResult == DialogResult.OK)
                ElevFileTextBox.Text = fileDialog.FileName;
        }

        /// <summary>
        /// Returns the array that Utilities.AddPoint fills with x, y, z values for each point, and
        /// appends a report to the log. The elevation file is read first into arPointElev as flat
        /// station/elevation pairs. The section file is read only if at least one pair was stored.
        /// Each bad line is counted and logged with its line number, and bErrExist tells the caller
        /// that the log holds errors.
        /// </summary>
        private double[] GetPointCollection(string sGrdFileName, string sElevFileName, string sLogFileName, ref AeccAlignment oAlignment, int nDistFlag, int nElevFlag, ref long nPointCount, ref bool bErrExist)
        {
            var arPoint = new double[1000];

            // The non-short-circuiting & evaluates every operand; any empty path or a null
            // alignment returns the initial array without opening a file.
            if (sGrdFileName != "" & sElevFileName != "" & sLogFileName != "" & oAlignment != null)
            {
                var i = 0;
                int nCurrent;
                double nStaVal;
                double nOffsetVal;
                double nCurrentElev;
                long nLimit;
                double nStation = 0.0;
                double nAlignElev = 0.0;
                double nAlignX = 0.0;
                double nAlignY = 0.0;
                string sTmpT;
                ArrayList arPointElev = new ArrayList();
                long nElevLimit = -1;
                nCurrent = -1;
                nElevLimit = -1;
                nElevLimit = -1;
                nOffsetVal = 0.0;
                long nPointIndex = 1;
                bool bFormatFirstFlag;
                bool bCoorDataErrFlag, bElevDataErrFlag; string sLine;
                int nTotalErr = 0;
                bFormatFirstFlag = false;
                bCoorDataErrFlag = false;
                bElevDataErrFlag = false;
                // The second argument lets the reader detect the encoding from a byte order mark.
                var trdrElev = new System.IO.StreamReader(sElevFileName, true);
                var logSw = new System.IO.StreamWriter(sLogFileName, true);//error log writer
                logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_ImportDate, DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString(), DateTime.Now.Day.ToString(), DateTime.Now.TimeOfDay.ToString()));
                logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_AlignmentName, oAlignment.Name));
                logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_SectionDataFile, sGrdFileName));
                logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_ElevationDataFile, sElevFileName));
                logSw.WriteLine(Properties.Resources.str_ImportSectionData_ImportSummary);
                // Each elevation line must parse to exactly two numbers, station then elevation,
                // such as "120.5 34.2". Any other count is flagged with "Error" as its bad text,
                // and a non-numeric token is flagged with that token.
                while ((sLine = trdrElev.ReadLine()) != null)
                {
                    var arElevDist = new ArrayList();
                    sTmpT = "";
                    double[] distArr;
                    distArr = AnalyseString(sLine, ref sTmpT);
                    if (distArr.Length != 2)
                        sTmpT = "Error";
                    else
                    {
                        arElevDist.Add(distArr[0]);
                        arElevDist.Add(distArr[1]);
                    }
                    if (sTmpT == "")
                    {
                        // With two values nLimit is 1, and the odd test 1 - Int(1/2)*2 = 1 passes,
                        // so both values are appended to arPointElev through Utilities.AddDouble,
                        // which also receives nElevLimit.
                        nLimit = arElevDist.Count - 1;
                        if ((nLimit - Microsoft.VisualBasic.Conversion.Int(nLimit / 2) * 2) == 1)
                        {
                            for (i = 0; i <= nLimit; i++)
                            {
                                Utilities.AddDouble(ref arPointElev, ref nElevLimit, (double)arElevDist[i]);
                            }
                        }
                        else
                        {
                            bErrExist = true;
                            nTotalErr += 1;
                            // The heading that names the file is written once, before that file's
                            // first error line; each error line carries the running error total
                            // and the 1-based line number.
                            if (!bElevDataErrFlag)
                            {
                                bElevDataErrFlag = true;
                                logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_ElevationFileError, sElevFileName));
                            }
                            logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_NotNumericChar, Microsoft.VisualBasic.Conversion.Str(nTotalErr), Microsoft.VisualBasic.Conversion.Str(nPointIndex), sTmpT));
                        }
                    }
                    else
                    {
                        bErrExist = true;
                        nTotalErr += 1;
                        if (!bElevDataErrFlag)
                        {
                            bElevDataErrFlag = true;
                            logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_ElevationFileError, sElevFileName));
                        }
                        logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_NotNumericChar, Microsoft.VisualBasic.Conversion.Str(nTotalErr), Microsoft.VisualBasic.Conversion.Str(nPointIndex), sTmpT));
                    }
                    nPointIndex++;
                }
                trdrElev.Close();
                // nElevLimit leaves -1 only after Utilities.AddDouble stored elevation data; with
                // none, the section file is not opened and no point is produced.
                if (nElevLimit >= 0)
                {
                    // Error numbering and line numbers restart from 1 for the section file.
                    double[] arGrd; nTotalErr = 0;
                    nPointIndex = 1;
                    var tr = new System.IO.StreamReader(sGrdFileName, true);
                    while ((sLine = tr.ReadLine()) != null)
                    {
                        arGrd = new double[1000];
                        sTmpT = "";
                        arGrd = AnalyseString(sLine, ref sTmpT);
                        if (sTmpT == "")
                        {
                            // A line with one value is a station line; a line with more values is
                            // distance/elevation data that belongs to the last station line.
                            nLimit = arGrd.Length - 1;
                            nStaVal = 0.0;
                            nOffsetVal = 0.0;
                            nCurrentElev = 0.0;
                            // Resetting nCurrent to -1 makes the first data line after each
                            // station line fall on the negative offset side.
                            if (nLimit == 0)
                            {
                                nCurrent = -1;
                                bFormatFirstFlag = false;
                                nStation = arGrd[0];
                                nElevLimit = arPointElev.Count - 1;
                                // Looks for the station by exact double equality among the even
                                // positions of arPointElev and takes the next entry as nAlignElev.
                                // With pairs [100, 50, 120, 51], "120" gives 51, but "120.01"
                                // matches nothing.
                                for (i = 0; i <= (nElevLimit - 1); i += 2)
                                {
                                    if (((double)arPointElev[i]).Equals(nStation))
                                    {
                                        bFormatFirstFlag = true;
                                        nAlignElev = (double)arPointElev[i + 1];
                                        break;
                                    }
                                }
                                // An unmatched station leaves bFormatFirstFlag false, so every
                                // data line up to the next station line is skipped without a log
                                // entry.
                                if (!bFormatFirstFlag)
                                {
                                    bErrExist = true;
                                    nTotalErr += 1;
                                    if (!bCoorDataErrFlag)
                                    {
                                        bCoorDataErrFlag = true;
                                        string firstTxt = string.Format(Properties.Resources.str_ImportSectionData_SectionFileErrorNo1, sGrdFileName);
                                        string appendTxt = string.Format(Properties.Resources.str_ImportSectionData_SectionFileErrorNo2, sGrdFileName);
                                        logSw.WriteLine(bElevDataErrFlag ? appendTxt : firstTxt);
                                    }
                                    logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_ElevationFileMiss, Microsoft.VisualBasic.Conversion.Str(nTotalErr), Microsoft.VisualBasic.Conversion.Str(nPointIndex), Utilities.FormatDouble(nStation, 2), sElevFileName));
                                }
                            }
                            else if (nLimit > 0)
                            {
                                if (bFormatFirstFlag)
                                {
                                    // A data line needs an even number of values (nLimit odd),
                                    // read as distance/elevation pairs; nStaVal, nOffsetVal and
                                    // nCurrentElev restart at 0 on every line.
                                    if ((nLimit - Microsoft.VisualBasic.Conversion.Int(nLimit / 2) * 2) == 1)
                                    {
                                        for (i = 0; i <= (nLimit - 1); i += 2)
                                        {
                                            if (nDistFlag == 0)
                                                nStaVal += (double)arGrd[i];
                                            else
                                                if (nDistFlag == 1)
                                                nStaVal = arGrd[i];
                                            // With alignment elevation 50 and the line "5 -0.5 5
                                            // -0.2", code 0 gives 49.5 then 49.3, code 1 gives
                                            // 49.5 then 49.8, and code 2 gives -0.5 then -0.2.
                                            // Distance code 0 places them at 5 and 10, and code 1
                                            // places both at 5.
                                            if (nElevFlag == 0)
                                            {
                                                nOffsetVal += (double)arGrd[i + 1];
                                                nCurrentElev = nAlignElev + nOffsetVal;
                                            }
                                            else
                                                        if (nElevFlag == 1)
                                                nCurrentElev = nAlignElev + (double)arGrd[i + 1];
                                            else
                                                           if (nElevFlag == 2)
                                                nCurrentElev = (double)arGrd[i + 1];
                                            try
                                            {
                                                // The offset is nCurrent * nStaVal, so on the first
                                                // line after a station distances 5 and 10 become
                                                // offsets -5 and -10, and on later lines +5 and +10.
                                                // A SystemException drops only that pair, and its
                                                // distance and elevation stay in the running totals.
                                                oAlignment.PointLocation(nStation, nCurrent * nStaVal, out nAlignX, out nAlignY);
                                            }
                                            catch (System.SystemException)
                                            {
                                                continue;
                                            }
                                            Utilities.AddPoint(ref arPoint, ref nPointCount, nAlignX, nAlignY, nCurrentElev);
                                        }
                                    }
                                    else
                                    {
                                        // An odd count of values rejects the whole line, and no
                                        // point from it is added.
                                        bErrExist = true;
                                        nTotalErr += 1;
                                        if (!bCoorDataErrFlag)
                                        {
                                            bCoorDataErrFlag = true;
                                            logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_SectionFileErrorNo2, sGrdFileName));
                                        }
                                        logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_DataErrorDistanceElevationDiffer, Microsoft.VisualBasic.Conversion.Str(nTotalErr), Microsoft.VisualBasic.Conversion.Str(nPointIndex)));
                                    }
                                    // Set to 1 even when the line failed the pair check, so only
                                    // the first data line after a station line, valid or not, uses
                                    // the negative side.
                                    nCurrent = 1;
                                }
                            }
                        }
                        else
                        {
                            bErrExist = true;
                            nTotalErr += 1;
                            if (!bCoorDataErrFlag)
                            {
                                bCoorDataErrFlag = true;
                                // The heading variant depends on whether elevation file errors
                                // were already written to this log.
                                string firstTxt = string.Format(Properties.Resources.str_ImportSectionData_SectionFileErrorNo1, sGrdFileName);
                                string appendTxt = string.Format(Properties.Resources.str_ImportSectionData_SectionFileErrorNo2, sGrdFileName);
                                logSw.WriteLine(bElevDataErrFlag ? appendTxt : firstTxt);
                            }
                            // A non-numeric token makes the whole line an error, whether it is a
                            // station line or a data line.
                            logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_DataFileErorrNotNumericChar, Microsoft.VisualBasic.Conversion.Str(nTotalErr), Microsoft.VisualBasic.Conversion.Str(nPointIndex), sTmpT));
                        }
                        nPointIndex++;
                    }
                    tr.Close();
                }
                // no data
                if (!bElevDataErrFlag && !bCoorDataErrFlag)
                    logSw.WriteLine(string.Format(Properties.Resources.str_ImportSectionData_DataFileEmpty));
                // The message above is written whenever neither file logged an error, so it also
                // appears after a successful import.
                logSw.Close();
            }
            // When the guard fails, the untouched 1000-element array comes back.
            return arPoint;
        }

        /// <summary>
        /// Writes one line per x, y, z triple: a point number counting up from 1000, then x, y and
        /// z through Utilities.FormatDouble with 4 digits, separated by spaces. Str gives the
        /// number a leading space. The loop runs over the whole array length in steps of 3, not
        /// over nPointCount, and ignores a trailing group shorter than three. An array of fewer
        /// than three entries writes nothing.
        /// </summary>
        private void CreatePointFile(string sPtFileName, ref double[] arPoint)
        {
            if (sPtFileName != "")
            {
                int i;
                var nLimit = arPoint.Length - 1;
                if (nLimit > 1)
                {
                    long nPointIndex = 1000;
                    double[] arPtValue = new double[3];
                    // Opened in append mode, so any existing file of the same name keeps its lines
                    // and the new points follow them.
                    var tw = new System.IO.StreamWriter(sPtFileName, true);
                    for (i = 0; i <= (nLimit - 2); i +=3)
                    {
                        arPtValue[0] = arPoint[i];
                        arPtValue[1] = arPoint[i + 1];
                        arPtValue[2] = arPoint[i + 2];
                        tw.WriteLine(Microsoft.VisualBasic.Conversion.Str(nPointIndex) + " " + Utilities.FormatDouble(arPtValue[0], 4) + " " + Utilities.FormatDouble(arPtValue[1], 4) + " " + ((string)Utilities.FormatDouble(arPtValue[2], 4)).Trim());
                        nPointIndex += 1;
                    }
                    tw.Close();
                }
            }
        }

        /// <summary>
        /// Returns the new TIN surface, or null. If a TIN surface with that display name exists,
        /// the user is asked whether to delete it, and declining creates nothing. The new surface
        /// takes its layer and base layer from one resource string, and its style from
        /// GetNewSurfaceStyle.
        /// </summary>
        private AeccSurface CreateSurface(string sSurfName, string sSurfDesc)
        {
            AeccSurface returnTempSurface;

            AeccSurface oLandSur;
            bool bSurfFoundFlag = false;
            foreach (AeccSurface oLandSur_VB in C13NApplication.AeccXDocument.Surfaces)
            {
                oLandSur = oLandSur_VB;
                if (oLandSur.Type == AeccSurfaceType.aeccTinSurface)
                {
                    if (oLandSur.DisplayName == sSurfName)
                    {
                        bSurfFoundFlag = true;
                        break;
                    }
                }
            }
            // Ask whether doing replacement
            if (bSurfFoundFlag)
            {
                if (Microsoft.VisualBasic.Interaction.MsgBox(string.Format(Properties.Resources.str_ImportSectionData_DeleteDuplicateSurfaceName, sSurfName), Microsoft.VisualBasic.MsgBoxStyle.YesNo, null) == Microsoft.VisualBasic.MsgBoxResult.Yes)
                {
                    // The old surface is removed by name before AddTinSurface, so the new one can
                    // take the name.
                    C13NApplication.AeccXDocument.Surfaces.Remove(sSurfName);
                    bSurfFoundFlag = false;
                }
            }
            if (!bSurfFoundFlag)
            {
                var oSurInfo = new AeccTinCreationDataClass();
                string sLaryer;
                string sBaseLayer;
                sLaryer = Properties.Resources.str_ImportSectionData_Surface;
                sBaseLayer = Properties.Resources.str_ImportSectionData_Surface;
                var sStyleName = Properties.Resources.str_ImportSectionData_Standard;
                var oSurfStyle = GetNewSurfaceStyle(sStyleName);
                oSurInfo.Layer = sLaryer;
                oSurInfo.BaseLayer = sBaseLayer;
                oSurInfo.Style = oSurfStyle.Name;
                oSurInfo.Name = sSurfName;
                oSurInfo.Description = sSurfDesc;
                var aeccTinSurface = C13NApplication.AeccXDocument.Surfaces.AddTinSurface(oSurInfo);
                oSurInfo = null;
                returnTempSurface = (AeccSurface)aeccTinSurface;
            }
            else
            {
                returnTempSurface = null;
            }
            return returnTempSurface;
        }
        /// <summary>
		/// Get the surface style with specified name, if not found, create it.
        /// </summary>
        /// <param name="strSurfaceStyleName"></param>
        /// <returns></returns>
        private AeccSurfaceStyle GetNewSurfaceStyle(string strSurfaceStyleName)
        {
            // The first style whose name matches exactly is reused; Add runs only when none
            // matches, so repeated imports share one style.
            foreach (AeccSurfaceStyle aeccSurfaceStyle in C13NApplication.AeccXDocument.SurfaceStyles)
            {
                if (aeccSurfaceStyle.Name == strSurfaceStyleName)
                    return aeccSurfaceStyle;
            }
            return C13NApplication.AeccXDocument.SurfaceStyles.Add(strSurfaceStyleName) as AeccSurfaceStyle;
        }

        /// <summary>
        /// Creates the surface through CreateSurface and adds the point file from CreatePointFile
        /// to it, using the format named by the str_PENZ_SpaceDelimilted resource. If the user
        /// declined to replace an existing surface, nothing is added and null is returned.
        /// </summary>
        private AeccSurface CreateSurfaceByPtFile(string sSurfName, string sSurfDesc, string sPtFileName)
        {
            AeccSurface returnTempSurface;

            AeccTinSurface aeccTin = CreateSurface(sSurfName, sSurfDesc) as AeccTinSurface;
			AeccTinSurface oTinSurface = aeccTin;
            if (oTinSurface != null)
            {
                oTinSurface.PointFiles.Add(sPtFileName, Properties.Resources.str_PENZ_SpaceDelimilted, false, false, false);
            }
            returnTempSurface = (AeccSurface)oTinSurface;
            return returnTempSurface;
        }

        /// <summary>
        /// Splits on single spaces and returns the values as doubles; a run of spaces counts as one
        /// separator. Trailing spaces end the loop when stripping reaches the end and sContent[0]
        /// throws, so no extra token is parsed: "10  20 " gives [10, 20]. Only spaces separate, so
        /// tab-separated values stay one token. When several tokens fail, sError keeps the last.
        /// </summary>
        double[] AnalyseString(string sContent, ref string sError)
        {
            int i = 0;
            double d;
            ArrayList arDouble = new ArrayList();
            bool bTrailingSpace = false;
            while (!bTrailingSpace && (i = (sContent.IndexOf(" "))) != -1)
            {
                string cont = sContent.Remove(i);
                // A value that is not a number is reported in sError; 0 keeps its place.
                if (!double.TryParse(cont, out d))
                    sError = cont;
                arDouble.Add(d);
                // Removes the token but keeps its separator, which the inner loop strips with any
                // spaces after it.
                sContent = sContent.Remove(0, i);
                try
                {
                    while (sContent[0] == ' ')
                        sContent = sContent.Remove(0, 1);
                }
                catch (System.SystemException)
                {
                    bTrailingSpace = true;
                }
            }
            if (!bTrailingSpace)
            {
                if (!double.TryParse(sContent, out d))
                    sError = sContent;
                arDouble.Add(d);
            }
            return (double[])arDouble.ToArray(typeof(double));
        }

        /// <summary>
        /// Lets the user pick an alignment in the drawing and puts its DisplayName into the combo
        /// text. A cancelled pick, or any exception while reading it, leaves the text as it was;
        /// ImportButton_Click later matches this text against alignment names.
        /// </summary>
        private void SelAlignButton_Click(object sender, System.EventArgs e)
        {
            ObjectId objId;
            var resAlign = PromptEntity.GetAlignment(out objId);
            if (resAlign != PromptStatus.OK)
                return;
            try
            {
                using (var mAlign = new C13NAlignmentReader(objId))
                {
                    AlignComboBox.Text = mAlign.DbObject.DisplayName;
                }
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
