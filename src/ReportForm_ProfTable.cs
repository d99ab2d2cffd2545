/*
 * Builds an HTML vertical curve report for the finished ground profiles in the current Civil
 * document. On construction the form fills a checked list with one row per such profile, keeping
 * the profile objects in g_profileArr in the same order as the rows. When the report is run,
 * WriteReportHeader recreates the output file, AppendReport adds one section and PVI table per
 * checked row, and a shared footer closes the file before it is opened in the browser. The header,
 * sections and footer all write to the same path in append mode, so they must be called in that
 * order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using System.IO;
using System.Resources;
using BelriRio.Properties;

namespace BelriRio
{
	public partial class ReportForm_ProfTable : Form
	{
		private string g_sFileName;
		private string g_reportFileName;
		/// <summary>
		/// These indexes serve both as positions in sCaptionArr and as ListView column and sub-item
		/// positions. Index 0 is the item's own empty text, which carries the checkbox, so the
		/// first added sub-item lands at nNameIndex.
		/// </summary>
		private const int nIncludeIndex = 0;
		private const int nNameIndex = 1;
		private const int nDescriptionIndex = 2;
		private const int nStationStartIndex = 3;
		private const int nStationEndIndex = 4;
		private const int nAlignNameIndex = 5;
		private const int nLastIndex = 5;
		private string[] sCaptionArr;
		private bool g_bShowUser;
		/// <summary>
		/// Holds one AeccProfile per ListView row, in row order, so a row's Index finds its
		/// profile; this holds only while the list keeps insertion order.
		/// </summary>
		private ArrayList g_profileArr = new ArrayList();

		public ReportForm_ProfTable()
		{
			InitializeComponent();
			// Builds the form state after the designer has created the controls that it
			// configures.
			UserForm_Initialize();
		}

		private void UserForm_Initialize()
		{
			g_sFileName = C13NApplication.AcadXApplication.Path;
			g_reportFileName = Utilities.SetPathForCivilReport();
			g_bShowUser = true;
			ShowUser.Checked = g_bShowUser;
			ReportFileNameEdit.Text = g_reportFileName;
			ProgressBar.Minimum = 0;
			ProgressBar.Maximum = 100;
			ProgressBar.Visible = false;
			progressBarLabel.Visible = false;

			// Must run before the columns are added, because sCaptionArr is null until GetCaptions
			// fills it.
			GetCaptions();
			ListView.Columns.Add(sCaptionArr[nIncludeIndex], 40, HorizontalAlignment.Left);
			ListView.Columns.Add(sCaptionArr[nNameIndex], 100, HorizontalAlignment.Left);
			ListView.Columns.Add(sCaptionArr[nDescriptionIndex], 100, HorizontalAlignment.Left);
			ListView.Columns.Add(sCaptionArr[nStationStartIndex], 80, HorizontalAlignment.Left);
			ListView.Columns.Add(sCaptionArr[nStationEndIndex], 80, HorizontalAlignment.Left);
			ListView.Columns.Add(sCaptionArr[nAlignNameIndex], 100, HorizontalAlignment.Left);

			// Runs after the columns exist, so each new row's sub-items line up with the column
			// headers.
			FillGrid();
		}

		/// <summary>
		/// Scans siteless alignments first and then the alignments inside each site, listing only
		/// profiles of type AeccProfileFG. lProfileCount counts profiles of every type.
		/// </summary>
		private void FillGrid()
		{
			AeccSite oSite;
			AeccAlignment oAlignment;
			AeccProfile oProfile;

			long lProfileCount = 0;
			long nCheckedCount = 0;

			nCheckedCount = 0;

			if (C13NApplication.AeccXDocument.Sites.Count != 0 || C13NApplication.AeccXDocument.AlignmentsSiteless.Count != 0)
			{
				// Add alignments which are not in sites
				foreach (AeccAlignment oTempAlignment in C13NApplication.AeccXDocument.AlignmentsSiteless)
				{
					oAlignment = oTempAlignment;
					lProfileCount += oAlignment.Profiles.Count;
					foreach (AeccProfile oTempProfile in oAlignment.Profiles)
					{
						oProfile = oTempProfile;
						// choose a finished ground profile
						if (oProfile.Type == AeccProfileType.AeccProfileFG)
						{
							ListViewItem oItem = new ListViewItem();
							oItem.SubItems.Add(oProfile.Name);
							oItem.SubItems.Add(oProfile.Description);
							oItem.SubItems.Add(oAlignment.GetStationStringWithEquations(oProfile.StartingStation));
							oItem.SubItems.Add(oAlignment.GetStationStringWithEquations(oProfile.EndingStation));
							oItem.SubItems.Add(oProfile.Alignment.Name);
							oItem.Checked = true;
							ListView.Items.Add(oItem);						
							g_profileArr.Add(oProfile);
							nCheckedCount++;
						}
					}
				}

				// Add alignments which are in sites
				foreach (AeccSite oTempSite in C13NApplication.AeccXDocument.Sites)
				{
					oSite = oTempSite;

					foreach (AeccAlignment oTempAlignment in oSite.Alignments)
					{
						oAlignment = oTempAlignment;
						lProfileCount += oAlignment.Profiles.Count;
						foreach (AeccProfile oTempProfile in oAlignment.Profiles)
						{
							oProfile = oTempProfile;
							// choose a finished ground profile
							if (oProfile.Type == AeccProfileType.AeccProfileFG)
							{
								ListViewItem oItem = new ListViewItem();
								oItem.SubItems.Add(oProfile.Name);
								oItem.SubItems.Add(oProfile.Description);
								oItem.SubItems.Add(oAlignment.GetStationStringWithEquations(oProfile.StartingStation));
								oItem.SubItems.Add(oAlignment.GetStationStringWithEquations(oProfile.EndingStation));
								oItem.SubItems.Add(oProfile.Alignment.Name);
								oItem.Checked = true;
								ListView.Items.Add(oItem);
								g_profileArr.Add(oProfile);
								nCheckedCount++;
							}
						}
					}
				}


				// The message is skipped once any profile of any type was found, even if none was
				// a finished ground profile and the list stays empty.
				if (lProfileCount > 0)
					return;
			}

			// Reached when the document has no sites and no siteless alignments, or when the
			// alignments it has hold no profiles.
			C13NApplication.MessageBox(Resources.NameNoVerticalCurveIn + C13NApplication.AeccXDocument.Name + Resources.NameExist);
		}

		private void GetCaptions()
		{
			sCaptionArr = new string[nLastIndex + 1];
			sCaptionArr[nIncludeIndex] = Resources.NameInclude;
			sCaptionArr[nNameIndex] = Resources.Name;
			sCaptionArr[nDescriptionIndex] = Resources.str_Common_Description;
			sCaptionArr[nStationStartIndex] = Resources.NameStartStation;
			sCaptionArr[nStationEndIndex] = Resources.NameEndStation;
			sCaptionArr[nAlignNameIndex] = Resources.NameAlignment;
		}

		private void ExecuteButton_Click(System.Object sender, System.EventArgs e)
		{
			int i = 0;
			// progress bar step
			int nStep = 0;
			int nCheckedCount = 0;
			if (ListView.Items.Count == 0) return;

			// Count the number of checked items
			for (i = 0; i < ListView.Items.Count; i++)
			{
				if (ListView.Items[i].Checked)
				{
					nCheckedCount += 1;
					// Integer division, so after the loop nStep is 80 divided by the final checked
					// count: with 3 checked rows it is 26, and the bar goes 10, 36, 62, 88 and
					// then 100. With no checked rows it stays 0 and is never divided by zero.
					nStep = 80 / nCheckedCount;
				}
			}

			progressBarLabel.Enabled = false;
			progressBarLabel.Enabled = true;
			progressBarLabel.Visible = true;
			ProgressBar.Visible = true;
			ProgressBar.Value = 0;

			// Recreates the file; every later write to g_reportFileName appends to it.
			WriteReportHeader(g_reportFileName);
			ProgressBar.Value = 10;

			for (i = 0; i < ListView.Items.Count; i++)
			{
				var item = ListView.Items[i];
				if (item.Checked == true)
				{
					AeccProfile oProfile = (AeccProfile)g_profileArr[item.Index];

					if (oProfile != null)
					{
						double dStart = 0.0;
						double dEnd = 0.0;

						// The start and end stations are read back from the row's displayed text
						// and converted to numbers through the profile's alignment before being
						// passed on to AppendReport.
						dStart = Lib.StationEquationHelper.GetRawStationFromDerived(oProfile.Alignment, Utilities.GetRawStation(item.SubItems[nStationStartIndex].Text));
						dEnd = Lib.StationEquationHelper.GetRawStationFromDerived(oProfile.Alignment, Utilities.GetRawStation(item.SubItems[nStationEndIndex].Text));
						AppendReport(oProfile, dStart, dEnd, g_reportFileName);

						ProgressBar.Value = ProgressBar.Value + nStep;
					}
				}
			}

			ProgressBar.Value = 100;
			ProgressBar.Visible = false;
			progressBarLabel.Visible = false;
			Utilities.WriteReportFooter(g_reportFileName);

			// Opens the finished HTML file in Internet Explorer.
			Process.Start("IExplore.exe", g_reportFileName);
		}

		private void CancelButton_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		private void HelpButton_Click(System.Object sender, System.EventArgs e)
		{
			Utilities.OpenPDFPage1();
		}

		/// <summary>
		/// Keeps g_bShowUser in step with the checkbox; WriteReportHeader reads it to decide
		/// whether user settings go into the header.
		/// </summary>
		private void ShowUser_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			g_bShowUser = ShowUser.Checked;
		}

		private void FileSelectionButton_Click(object sender, EventArgs e)
		{
			// Both arguments are passed by reference so the helper can change the report path that
			// ExecuteButton_Click later writes to, along with the text box.
			Utilities.FileSelectionButton_Click(ref g_reportFileName, ref ReportFileNameEdit);
		}

		private bool WriteReportHeader(string rptName)
		{
			bool bRet = true;
			string sLine;

			// if file already exists, delete it and recreate it
			if (File.Exists(rptName))
			{
				// Deleting first lets the append-mode writer below start an empty file, so a
				// previous report is replaced rather than extended.
				File.Delete(rptName);
			}

			StreamWriter sw = new StreamWriter(rptName, true);

			//HTML Header
			sLine = "<HTML><title>" + Resources.NameVerticalCurveReport + "</title>";
			sLine += @"<meta http-equiv=""Content-Type"" content=""text/html"" charset=""utf-8"" />";
			sLine += "<Body>";
			sLine = sLine + "<H1 align='center'><U>" + Resources.NameVerticalCurveReport + "</U></H1>";
			sw.WriteLine(sLine);

			if (g_bShowUser == true)
			{
				C13NReportSettings.WriteUserSetting(sw);
			}

			// Numbers are written without padding, so March gives "3", joined by the localized
			// date separators from Resources.
			sLine = Resources.NameDate + DateTime.Now.Year.ToString() + Resources.NameYear + DateTime.Now.Month.ToString() + Resources.NameMonth + DateTime.Now.Day.ToString() + Resources.NameDay + "<br/>";
			sw.WriteLine(sLine);

			sw.Close();
			sw = null;

			bRet = true;
			return bRet;
		}
		/// <summary>
		/// Appends one profile's heading and a table with one row per PVI. Every row must total 14
		/// cells to match the colspan of the title row, and MakeSpaceString(n) is used in place of
		/// n empty cells to keep that count.
		/// </summary>
		private bool AppendReport(AeccProfile oProfile, double stationStart, double stationEnd, string rptName)
		{
			bool bRet = true;
			string sLine = "";
			Int32 i = 0;
			StreamWriter sw = new StreamWriter(rptName, true);

			sLine = Resources.NameVerticalCurve + Resources.Name + ": " + oProfile.Name + "<br/>";
			sLine = sLine + Resources.str_Common_Description + ": " + oProfile.Description + "<br/>";
			sLine = sLine + Resources.NameRangeOfStation + ": " + Resources.str_Common_StartPoint + ": K" + oProfile.Alignment.GetStationStringWithEquations(stationStart)
						  + ",  " + Resources.str_Common_EndPoint + ": K" + oProfile.Alignment.GetStationStringWithEquations(stationEnd) + "<br/>";
			sw.WriteLine("<HR/>");
			sw.Write(sLine);

			sLine = "<br><table border='1' width='100%' id='table1'>";
			sLine += "<b><tr>";
			sLine = sLine + "<td colspan=14 align='center'>" + Resources.NameVerticalCurveReport + "</td>";
			sLine += "</tr></b>";

			sLine += "<b><tr>";
			// Header row one: 2 rowspan cells, 7 vertical curve columns, 2 slope columns, 2
			// distance columns and the rowspan remarks cell make the 14 columns.
			sLine = sLine + "<td rowspan='2' align='center'>" + Resources.NameNumber
						  + "</td><td rowspan='2' align='center'>" + Resources.NameStation
						  + "</td><td colspan='7' align='center'>" + Resources.NameVerticalCurve
						  + "</td><td colspan='2' align='center'>" + Resources.NameSlope + "(%)"
						  + "</td><td align='center'>" + Resources.NameSlopeChangePoint + Resources.NameDistance
						  + "</td><td align='center'>" + Resources.NameSlopeLength
						  + "</td><td rowspan='2' align='center'>" + Resources.NameRemarks;
			sLine += "</tr></b>";

			sLine += "<b><tr>";
			// Header row two fills the 11 columns beneath the grouped headers: 7 curve values, the
			// + and − slope columns, and two metre columns.
			sLine = sLine + "<td align='center'>" + Resources.str_Common_Elevation + "(" + Resources.NameUnitMeter + ")"
						  + "</td><td align='center'>" + Resources.NameConvex + Resources.NameCurve + Resources.NameRadius + "R(m)"
						  + "</td><td align='center'>" + Resources.NameConcave + Resources.NameCurve + Resources.NameRadius + "R(m)"
						  + "</td><td align='center'>" + Resources.NameTangent + Resources.NameLength + "T(m)"
						  + "</td><td align='center'>" + Resources.NameOuterDistance + "E(m)"
						  + "</td><td align='center'>" + Resources.NameStartStation
						  + "</td><td align='center'>" + Resources.NameEndStation
						  + "</td><td align='center'>+"
						  + "</td><td align='center'>-"
						  + "</td><td align='center'>(m)"
						  + "</td><td align='center'>(m)</td>";
			sLine += "</tr></b>";
			sw.Write(sLine);
			var oAlignment = oProfile.Alignment;
			Int32 nTotalPVI = oProfile.PVIs.Count;
			for (i = 0; i <= nTotalPVI - 1; i++)
			{
				string stemp;
				AeccProfilePVI oPVI = oProfile.PVIs.Item(i);
				// Null when the PVI has no curve, which sends the row to the six empty curve
				// cells.
				AeccProfilePVICurve oPVICurve = oPVI as AeccProfilePVICurve;

				sLine = "<b><tr>";
				// number text
				stemp = Convert.ToString(i);
				sLine = sLine + "<td align='center'>" + stemp + "</td>";

				// station text
				stemp = Utilities.StationEquationCalculation(oAlignment, oPVI.Station);
				sLine = sLine + "<td align='center'>" + stemp + "</td>";
				// elevation
				stemp = Utilities.fdouble(oPVI.Elevation);
				sLine = sLine + "<td align='center'>" + stemp + "</td>";
				if (oPVICurve != null)
				{
					// The first and last PVIs never get curve values, even when they are curves.
					if (i > 0 && i < (nTotalPVI - 1))
					{
						if (oPVICurve.EntityType == AeccProfilePVICurveType.AeccProfilePVICurveCircular ||
						    oPVICurve.EntityType == AeccProfilePVICurveType.AeccProfilePVICurveParabolic)
						{
							stemp = "";
							if (oPVICurve.EntityType ==
							    AeccProfilePVICurveType.AeccProfilePVICurveCircular)
							{
								// The explicit casts follow the EntityType check, so each type is
								// cast only to its own curve class.
								var oCircularPVICurve = (AeccProfilePVICurveCircular)oPVICurve;
								if (oCircularPVICurve != null)
								{
									stemp = Utilities.fdouble(oCircularPVICurve.Radius);
								}
							}
							else if (oPVICurve.EntityType ==
							         AeccProfilePVICurveType.AeccProfilePVICurveParabolic)
							{
								var oParabolicPVICurve = (AeccProfilePVICurveParabolic)oPVICurve;
								if (oParabolicPVICurve != null)
								{
									stemp = Utilities.fdouble(oParabolicPVICurve.Radius);
								}
							}

							// Convex curves fill the first radius column and all others the
							// second, leaving the other one empty; a missing radius leaves both
							// empty.
							if (stemp != "")
							{
								if (oPVICurve.VerticalCurveType ==
									AeccProfileVerticalCurveType.AeccProfileConvex)
								{
									sLine = sLine + "<td align='center'>" + stemp + "</td>";
									sLine = sLine + Utilities.MakeSpaceString(1);
								}
								else
								{
									sLine = sLine + Utilities.MakeSpaceString(1);
									sLine = sLine + "<td align='center'>" + stemp + "</td>";
								}
							}
							else
							{
								sLine = sLine + Utilities.MakeSpaceString(2);
							}
						}
						else
							sLine = sLine + Utilities.MakeSpaceString(2);

						// Tangent Length
						stemp = Utilities.fdouble(oPVICurve.CurveLength / 2);
						sLine = sLine + "<td align='center'>" + stemp + "</td>";

						// Outer Distance
						stemp = Utilities.fdouble(Math.Abs(oPVICurve.Elevation -
													 oProfile.ElevationAt(oPVICurve.Station))
												 );
						sLine = sLine + "<td align='center'>" + stemp + "</td>";

						// Start Station Text
						stemp = Utilities.StationEquationCalculation(oAlignment, oPVICurve.BeginStation);
						sLine = sLine + "<td align='center'>" + stemp + "</td>";

						// End Station Text
						stemp = Utilities.StationEquationCalculation(oAlignment, oPVICurve.EndStation);
						sLine = sLine + "<td align='center'>" + stemp + "</td>";
					}
					else
					{
						sLine = sLine + Utilities.MakeSpaceString(6);
					}
				}
				else
				{
					sLine = sLine + Utilities.MakeSpaceString(6);
				}

				// Slope Text
				if (i < (nTotalPVI - 1))
				{
					// The grade is stored as a ratio and shown as a positive percent; the sign
					// picks the column, so −0.025 shows "2.5%" in the minus column.
					stemp = Utilities.fdouble(Math.Abs(oPVI.GradeOut) * 100);
					if (oPVI.GradeOut < 0)
					{
						sLine = sLine + Utilities.MakeSpaceString(1);
						sLine = sLine + "<td align='center'>" + stemp + "%</td>";
					}
					else
					{
						sLine = sLine + "<td align='center'>" + stemp + "%</td>";
						sLine = sLine + Utilities.MakeSpaceString(1);
					}
				}
				else
				{
					// The last PVI has no outgoing grade, so both slope cells stay empty.
					sLine = sLine + Utilities.MakeSpaceString(2);
				}

				if (i > 0)
				{
					// GradeChangeText 
					stemp = Utilities.fdouble(oPVI.Station - oProfile.PVIs.Item(i - 1).Station);
					sLine = sLine + "<td align='center'>" + stemp + "</td>";
				}
				else
				{
					sLine = sLine + Utilities.MakeSpaceString(1);
				}

				// TangentLengthText
				if (i > 0)
				{
					stemp = "";
					AeccProfilePVI oPrevPVI = oProfile.PVIs.Item(i - 1);
					AeccProfilePVICurve opPrevPVICurve = oPrevPVI as AeccProfilePVICurve;
					// The straight length before this PVI is measured from the previous PVI for i
					// == 1, to this PVI for the last PVI, and otherwise from the previous curve's
					// end to this curve's begin, e.g. 480 − 420 = 60. If a needed curve is missing
					// the cell stays empty.
					if (i == 1)
					{
						if (oPVICurve != null)
						{
							stemp = Utilities.fdouble(oPVICurve.BeginStation - oPrevPVI.Station);
						}
					}
					else if (i == (nTotalPVI - 1))
					{
						if (opPrevPVICurve != null)
						{
							stemp = Utilities.fdouble(oPVI.Station - opPrevPVICurve.EndStation);
						}
					}
					else if (oPVICurve != null && opPrevPVICurve != null)
					{
						stemp = Utilities.fdouble(oPVICurve.BeginStation - opPrevPVICurve.EndStation);
					}

					if (stemp != "")
						sLine = sLine + "<td align='center'>" + stemp + "</td>";
					else
						sLine = sLine + Utilities.MakeSpaceString(1);
				}
				else
				{
					sLine = sLine + Utilities.MakeSpaceString(1);
				}

				// Remark Text
				sLine = sLine + Utilities.MakeSpaceString(1);

				sLine += "</tr></b>";
				sw.Write(sLine);
			}

			sw.Write("</Table><br>");
			sw.Close();

			sw = null;
			bRet = true;
			return bRet;
		}
	}
}
