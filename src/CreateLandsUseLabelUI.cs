/*
 * Builds a modal dialog that creates a new sample line group on a corridor baseline's alignment,
 * copying the stations of an existing group and sizing each new sample line so its ends reach a
 * chosen left and right feature line. The dialog's lists cascade: loading fills the corridor list,
 * and a corridor choice refills the baseline list. A baseline choice then fills the station range,
 * the source sample line groups, and the left and right feature line lists, with feature lines
 * sorted by distance from the alignment. The OK handler turns those choices into sample lines and
 * tags each one through an extension-dictionary record that a matching reader can later resolve
 * back to its new group and alignment. The station text boxes and the corridor pick button only
 * change the shared selection state that the OK handler reads.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using AecLand = Autodesk.AECC.Interop.Land;
using AecUlb = Autodesk.AECC.Interop.UiLand;
using AecRwy = Autodesk.AECC.Interop.Roadway;
using AecRuw = Autodesk.AECC.Interop.UiRoadway;
namespace BelriRio
{
    public partial class CreateLandsUseLabelUI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Editor prompt texts start with a newline so they begin on a fresh command line rather
        /// than after earlier output.
        /// </summary>
        public static string m_strPromptPickCorridor = "\n" + Properties.Resources.PromptPickCorridor;
        public static string m_strPromptRejMsg = "\n" + Properties.Resources.PromptCorridorRejMsg;
        public static string m_strErrorNoCorridor = "\n" + Properties.Resources.ErrorNoCorridor;
        public static string m_strErrorImp = Properties.Resources.ErrorImpLandsUseLable;

        /// <summary>
        /// Holds the document's corridors between calls; the corridor list's indexes line up with
        /// this collection because items are added in its enumeration order.
        /// </summary>
        private AecRwy.AeccCorridors    m_corridors;
        /// <summary>
        /// Holds the baselines of the current corridor; it is replaced on every corridor change,
        /// and baseline list indexes map straight onto it.
        /// </summary>
        private AecRwy.AeccBaselines    m_baselines;

        /// <summary>
        /// Maps each label shown in the left feature line list to its feature line. Labels are made
        /// unique by a numeric suffix, so two lines with the same code name get separate entries.
        /// </summary>
        SortedList<string, AecRwy.AeccFeatureLine> m_LeftStrFeatureLineMap;
        SortedList<string, AecRwy.AeccFeatureLine> m_RightStrFeatureLineMap;
        /// <summary>
        /// Maps the names of the current alignment's existing sample line groups to those groups,
        /// so the OK handler can resolve the chosen group from the list text.
        /// </summary>
        SortedList<string, AecLand.AeccSampleLineGroup> m_NameSampleLineGroup;

        /// <summary>
        /// Station range in raw (equation-free) alignment stations; only source sample lines inside
        /// this range, ends included, are copied.
        /// </summary>
        double m_dStartStation;
        double m_dEndStation;

        /// <summary>
        /// The lookup lists are created before InitializeComponent, so they already exist when the
        /// layout's events start to fire.
        /// </summary>
        public CreateLandsUseLabelUI()
        {
            m_LeftStrFeatureLineMap = new SortedList<string, AecRwy.AeccFeatureLine>();
            m_RightStrFeatureLineMap = new SortedList<string, AecRwy.AeccFeatureLine>();
            m_NameSampleLineGroup = new SortedList<string, AecLand.AeccSampleLineGroup>();
            InitializeComponent();
        }

        /// <summary>
        /// Entry point for the command: it checks for corridors before building the form, so an
        /// empty drawing only prints an editor message and never opens a dialog.
        /// </summary>
        public static void CreateLandsUseLabels()
        {
            try
            {
                if (C13NApplication.AeccXRoadwayDocument.Corridors.Count < 1)
                {
                    throw new System.Exception(m_strErrorNoCorridor);
                }
                CreateLandsUseLabelUI UI = new CreateLandsUseLabelUI();
                UI.Enabled = true;
                UI.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog blocks until the form closes; any exception raised before or during
                // it ends up as one editor line.
                UI.ShowDialog();
            }
            catch (System.Exception err)
            {
                C13NApplication.ActiveAcadEditor.WriteMessage("\n" + Properties.Resources.Error
                    + ": " + err.Message + "\n");
            }
        }

        private void CreateLandsUseLabelUI_Load(object sender, EventArgs e)
        {
            labelGroupName.Text = "Lands-use Label";
            // Filling the corridor list here starts the chain of list refreshes, so every other
            // list is filled by the time the form is first shown.
            initC3DEntities();
        }

        /// <summary>
        /// Fills the corridor list and selects the first corridor. On any failure the form closes
        /// and the reason goes to the editor, which is how a missing application object or an empty
        /// corridor set ends the dialog.
        /// </summary>
        void initC3DEntities()
        {
            try
            {
                if (C13NApplication.AeccXApplication == null || C13NApplication.AeccXRoadwayApplication == null)
                {
                    throw new System.Exception("GetApp Error or User Cancelled");
                }
                m_corridors = C13NApplication.AeccXRoadwayDocument.Corridors;
                if (m_corridors.Count < 1)
                {
                    throw new System.Exception(m_strErrorNoCorridor);
                }
                selectCorridor.BeginUpdate();
                foreach (AecRwy.AeccCorridor corridor in m_corridors)
                {
                    selectCorridor.Items.Add(corridor.Name);
                }
                // FindString searches from the top by prefix, and item 0 is the first corridor's
                // own name, so this yields index 0. Setting SelectedIndex fires
                // selectCorridor_SelectedIndexChanged, which fills the baselines.
                int nIndex = selectCorridor.FindString(m_corridors.Item(0).Name);
                selectCorridor.SelectedIndex = nIndex;
                selectCorridor.EndUpdate();
            }
            catch (System.Exception err)
            {
                Close();
                C13NApplication.ActiveAcadEditor.WriteMessage("\n" + Properties.Resources.Error
                    + ": " + err.Message + "\n");
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resets every list and field that depends on the corridor before reloading the baselines,
        /// so no values from the old corridor survive. A corridor with no baselines leaves
        /// everything empty, and the OK handler then refuses to run.
        /// </summary>
        private void selectCorridor_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nCorridor = selectCorridor.SelectedIndex;
            AecRwy.AeccCorridor corridor = m_corridors.Item(nCorridor);
            selectBaseline.Items.Clear();
            selectBaseline.Text = string.Empty;
            selectSamplelineGroup.Items.Clear(); selectSamplelineGroup.Text = string.Empty;
            m_NameSampleLineGroup.Clear();
            StartStationTextBox.Text = string.Empty;
            EndStationTextBox.Text = string.Empty;
            m_LeftStrFeatureLineMap.Clear();
            // Feature line lists are bound through DataSource, so they are cleared by unbinding,
            // not by Items.Clear.
            selectLeftFeatureLine.DataSource = null;
            selectLeftFeatureLine.Text = string.Empty;
            m_RightStrFeatureLineMap.Clear();
            selectRightFeatureLine.DataSource = null;
            selectRightFeatureLine.Text = string.Empty;
            m_baselines = corridor.Baselines;
            selectBaseline.BeginUpdate();
            if (m_baselines.Count < 1)
            {
                selectBaseline.EndUpdate();
                return;
            }
            foreach (AecRwy.AeccBaseline baseline in m_baselines)
            {
                // Baselines are listed by their alignment's name, in collection order, so the
                // selected index maps back through m_baselines.Item.
                selectBaseline.Items.Add(baseline.Alignment.Name);
            }
            int nIndex = selectBaseline.FindString(m_baselines.Item(0).Alignment.Name);
            // Selecting the first baseline fires selectBaseline_SelectedIndexChanged, which fills
            // the rest of the form.
            selectBaseline.SelectedIndex = nIndex;
            selectBaseline.EndUpdate();
        }

        /// <summary>
        /// Refreshes everything tied to the chosen baseline: the default station range, the source
        /// sample line groups, and the left and right feature line lists. Any exception goes to the
        /// editor and leaves later lists partly filled or empty.
        /// </summary>
        private void selectBaseline_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                AecRwy.AeccBaseline baseline = m_baselines.Item(selectBaseline.SelectedIndex);
                double dStartingStation = baseline.Alignment.StartingStation;
                double dEndingStation = baseline.Alignment.EndingStation;

                StartStationTextBox.Text = baseline.Alignment.GetStationStringWithEquations(dStartingStation);
                EndStationTextBox.Text = baseline.Alignment.GetStationStringWithEquations(dEndingStation);
                // Stored raw stations are what the filter and the validators compare against; the
                // text boxes show only their formatted, equation-aware form.
                m_dStartStation = baseline.Alignment.StartingStation;
                m_dEndStation = baseline.Alignment.EndingStation;

                m_NameSampleLineGroup.Clear();
                selectSamplelineGroup.Items.Clear();
                selectSamplelineGroup.Text = string.Empty;
                AecLand.AeccSampleLineGroups aeccSampleLineGroups = baseline.Alignment.SampleLineGroups;
                // The list holds the group objects themselves and shows their Name, so the list
                // Text is the group name that the OK handler looks up in m_NameSampleLineGroup.
                selectSamplelineGroup.DisplayMember = "Name";

                if (aeccSampleLineGroups.Count > 0)
                {
                    foreach (AecLand.AeccSampleLineGroup slg in aeccSampleLineGroups)
                    {
                        // SortedList.Add throws on a repeated name, so two groups with the same
                        // name end this handler in its catch.
                        m_NameSampleLineGroup.Add(slg.Name, slg);
                        selectSamplelineGroup.Items.Add(slg);
                    }

                    int id = selectSamplelineGroup.FindString(aeccSampleLineGroups.Item(0).Name);

                    selectSamplelineGroup.SelectedIndex = id;
                }

                // Feature lines are grouped by absolute offset from the alignment, one map per
                // side, so the lists come out ordered from nearest to farthest. Lines sharing an
                // offset share a bucket in the order they were met.
                SortedList<double, List<AecRwy.AeccFeatureLine>> LefFLColMap = new SortedList<double, List<AecRwy.AeccFeatureLine>>();
                SortedList<double, List<AecRwy.AeccFeatureLine>> RigFLColMap = new SortedList<double, List<AecRwy.AeccFeatureLine>>();

                AecRwy.AeccBaselineFeatureLines  mainFLs    = baseline.MainBaselineFeatureLines;
                AecRwy.AeccFeatureLinesCol   mainFLCol      = mainFLs.FeatureLinesCol;

                foreach (AecRwy.AeccFeatureLines fls in mainFLCol)
                {
                    foreach (AecRwy.AeccFeatureLine fl in fls)
                    {
                        AecRwy.AeccFeatureLinePoints points = fl.FeatureLinePoints;
                        // Side and distance come from the feature line's first point only; a line
                        // with no points is left out of both lists.
                        if (points.Count > 0)
                        {
                            double[] XYZ = points.Item(0).XYZ as double[];
                            double dStation = 0, dOffSet = 0;
                            m_baselines.Item(selectBaseline.SelectedIndex).Alignment.StationOffset(XYZ[0], XYZ[1], ref dStation, ref dOffSet);

                            // A positive offset counts as right. Zero and negative offsets both go
                            // to the left map, so a line lying on the alignment is offered as a
                            // left line.
                            if (dOffSet > 0)
                            {
                                if (RigFLColMap.ContainsKey(Math.Abs(dOffSet)))
                                {
                                    RigFLColMap[Math.Abs(dOffSet)].Add(fl);
                                }
                                else
                                {
                                    List<AecRwy.AeccFeatureLine> temp = new List<AecRwy.AeccFeatureLine>();
                                    temp.Add(fl);
                                    RigFLColMap.Add(Math.Abs(dOffSet), temp);
                                }
                            }
                            else
                            {
                                if (LefFLColMap.ContainsKey(Math.Abs(dOffSet)))
                                {
                                    LefFLColMap[Math.Abs(dOffSet)].Add(fl);
                                }
                                else
                                {
                                    List<AecRwy.AeccFeatureLine> temp = new List<AecRwy.AeccFeatureLine>();
                                    temp.Add(fl);
                                    LefFLColMap.Add(Math.Abs(dOffSet), temp);
                                }
                            }
                        }
                    }
                }

                // Feature lines of offset baselines go through the same side-and-distance sorting
                // as the main ones, so both kinds appear in one list per side.
                AecRwy.AeccBaselineFeatureLinesCol offsetFLs = baseline.OffsetBaselineFeatureLinesCol;
                foreach (AecRwy.AeccBaselineFeatureLines fls in offsetFLs)
                {
                    AecRwy.AeccFeatureLinesCol fcCol = fls.FeatureLinesCol;
                    foreach (AecRwy.AeccFeatureLines fcs in fcCol)
                    {
                        foreach (AecRwy.AeccFeatureLine fl in fcs)
                        {
                            AecRwy.AeccFeatureLinePoints fps = fl.FeatureLinePoints;
                            if (fps.Count > 0)
                            {
                                double[] xyz = fps.Item(0).XYZ as double[];
                                double station = 0, offset = 0;
                                m_baselines.Item(selectBaseline.SelectedIndex).Alignment.StationOffset(xyz[0], xyz[1], ref station, ref offset);

                                if (offset > 0)
                                {
                                    if (RigFLColMap.ContainsKey(Math.Abs(offset)))
                                    {
                                        RigFLColMap[Math.Abs(offset)].Add(fl);
                                    }
                                    else
                                    {
                                        List<AecRwy.AeccFeatureLine> temp = new List<AecRwy.AeccFeatureLine>();
                                        temp.Add(fl);
                                        RigFLColMap.Add(Math.Abs(offset), temp);
                                    }
                                }
                                else
                                {
                                    if (LefFLColMap.ContainsKey(Math.Abs(offset)))
                                    {
                                        LefFLColMap[Math.Abs(offset)].Add(fl);
                                    }
                                    else
                                    {
                                        List<AecRwy.AeccFeatureLine> temp = new List<AecRwy.AeccFeatureLine>();
                                        temp.Add(fl);
                                        LefFLColMap.Add(Math.Abs(offset), temp);
                                    }
                                }
                            }
                        }
                    }
                }

                m_LeftStrFeatureLineMap.Clear();
                List<string> LeftStrList = new List<string>();
                List<List<AecRwy.AeccFeatureLine>> LefFLColList = new List<List<AecRwy.AeccFeatureLine>>(LefFLColMap.Values);
                // Builds unique labels in nearest-first order. If the code name is already taken,
                // the loop tries "name (2)", "name (3)" and so on; for example, three left lines
                // coded EOP become "EOP", "EOP (2)" and "EOP (3)".
                for (int i = 0; i < LefFLColList.Count; i++)
                {
                    for (int k = 0; k < LefFLColList[i].Count; k++)
                    {
                        int n = 1;
                        string strKey = LefFLColList[i][k].CodeName;

                        while (true)
                        {
                            // n is increased before the first check, so the first suffix tried is
                            // 2, and a plain name is kept whenever it is still free.
                            n++;
                            if (!LeftStrList.Contains(strKey))
                            {
                                break;
                            }
                            strKey = string.Format(LefFLColList[i][k].CodeName + " ({0})", n);
                        }
                        m_LeftStrFeatureLineMap.Add(strKey, LefFLColList[i][k]);
                        LeftStrList.Add(strKey);
                    }
                }

                // The right side gets the same labelling, with its own list, so the same label can
                // appear on both sides.
                m_RightStrFeatureLineMap.Clear();
                List<string> RightStrList = new List<string>();
                List<List<AecRwy.AeccFeatureLine>> RigFLColList = new List<List<AecRwy.AeccFeatureLine>>(RigFLColMap.Values);
                m_RightStrFeatureLineMap.Clear();
                for (int i = 0; i < RigFLColList.Count; i++)
                {
                    for (int k = 0; k < RigFLColList[i].Count; k++)
                    {
                        int n = 1;
                        string strKey = RigFLColList[i][k].CodeName;

                        while (true)
                        {
                            n++;
                            if (!RightStrList.Contains(strKey))
                            {
                                break;
                            }
                            strKey = string.Format(RigFLColList[i][k].CodeName + " ({0})", n);
                        }
                        m_RightStrFeatureLineMap.Add(strKey, RigFLColList[i][k]);
                        RightStrList.Add(strKey);
                    }
                }

                if (LeftStrList.Count > 0)
                {
                    // Binding the offset-ordered list shows the nearest feature line first and
                    // makes it the default; m_LeftStrFeatureLineMap is keyed by the same strings
                    // for lookup.
                    selectLeftFeatureLine.DataSource = LeftStrList;
                    int nIndex = selectLeftFeatureLine.FindString(LeftStrList[0]);
                    selectLeftFeatureLine.SelectedIndex = nIndex;
                }

                if (RightStrList.Count > 0)
                {
                    selectRightFeatureLine.DataSource = RightStrList;
                    int nIndex = selectRightFeatureLine.FindString(RightStrList[0]);
                    selectRightFeatureLine.SelectedIndex = nIndex;
                }
            }
            catch (System.Exception err)
            {
                C13NApplication.ActiveAcadEditor.WriteMessage("\nError: " + err.Message + "\n");
            }
        }

        /// <summary>
        /// Creates the new sample line group and its lines inside one transaction. Every path,
        /// success or failure, closes the dialog, because Close runs after the try/catch.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Every lookup below needs a corridor, a baseline, a source group and a feature
                // line on each side; without them the user gets a message, and the dialog stays
                // open for another choice.
                if (m_corridors.Count < 1 || m_baselines.Count < 1 
                    || m_NameSampleLineGroup.Count < 1 
                    || m_LeftStrFeatureLineMap.Count < 1 
                    || m_RightStrFeatureLineMap.Count < 1)
                {
                    C13NApplication.MessageBox(m_strErrorImp, MessageBoxButtons.OK);
                    return;
                }
                using (Transaction tr = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
                {
                    // Left
                    AecRwy.AeccFeatureLine LeftFeatureLine = m_LeftStrFeatureLineMap[selectLeftFeatureLine.SelectedItem as string];
                    AecRwy.AeccFeatureLinePoints Lfpoints = LeftFeatureLine.FeatureLinePoints;
                    // Feature line points keyed by station give an ordered polyline per side,
                    // which the station loop below searches and interpolates along. A repeated
                    // station makes Add throw, and the catch reports it.
                    SortedList<double, Point2d> sortLpoints = new SortedList<double, Point2d>();
                    foreach (AecRwy.AeccFeatureLinePoint fp in Lfpoints)
                    {
                        double[] dXYZ = fp.XYZ as double[];
                        sortLpoints.Add(fp.Station, new Point2d(dXYZ[0], dXYZ[1]));
                    }

                    // Right
                    AecRwy.AeccFeatureLine RightFeatureLine = m_RightStrFeatureLineMap[selectRightFeatureLine.SelectedItem as string];
                    AecRwy.AeccFeatureLinePoints Rfpoints = RightFeatureLine.FeatureLinePoints;
                    SortedList<double, Point2d> sortRpoints = new SortedList<double, Point2d>();
                    foreach (AecRwy.AeccFeatureLinePoint fp in Rfpoints)
                    {
                        double[] dXYZ = fp.XYZ as double[];
                        sortRpoints.Add(fp.Station, new Point2d(dXYZ[0], dXYZ[1]));
                    }

                    // Only the stations of the chosen source group are used; its own sample line
                    // widths are not copied.
                    AecLand.AeccSampleLineGroup additionSampleLineGroup = m_NameSampleLineGroup[selectSamplelineGroup.Text];
                    AecLand.AeccSampleLines sampleLines = additionSampleLineGroup.SampleLines;
                    List<double> stations = new List<double>();
                    foreach (AecLand.AeccSampleLine sampleLine in sampleLines)
                    {
                        // The filter uses the raw stations held by the validators, so stations
                        // typed into the boxes narrow which sample lines are copied.
                        if (sampleLine.Station >= m_dStartStation && sampleLine.Station <= m_dEndStation)
                        {
                            stations.Add(sampleLine.Station);
                        }
                    }

                    AecRwy.AeccBaseline baseline = m_baselines.Item(selectBaseline.SelectedIndex);
                    AecLand.AeccAlignment alignment = baseline.Alignment;
                    AecLand.AeccSampleLineGroups aeccSampleLineGroups = alignment.SampleLineGroups;

                    // The default sample line group name
                    string strSampleLineGroupName = labelGroupName.Text;
                    // If the requested name already starts a listed group name, the loop tries
                    // "name (1)", "name (2)" and so on until no listed group starts with the
                    // candidate. With "Lands-use Label" and "Lands-use Label (1)" present, the
                    // result is "Lands-use Label (2)".
                    if (selectSamplelineGroup.FindString(strSampleLineGroupName) != -1)
                    {
                        int i = 0;
                        do
                        {
                            i++;
                        } while (selectSamplelineGroup.FindString(string.Format(strSampleLineGroupName + " ({0})", i)) != -1);
                        strSampleLineGroupName = string.Format(strSampleLineGroupName + " ({0})", i);
                    }
                    // Styles default to the first entry of each collection and are replaced by the
                    // entry whose name matches the resource string, if one exists.
                    string strStationValue = "0";
                    AecLand.AeccGroupPlotStyles aecGroupPlotStyles = C13NApplication.AeccXDocument.GroupPlotStyles;
                    AecLand.AeccGroupPlotStyle aecGroupPlotStyle = aecGroupPlotStyles[0];
                    AecLand.AeccSampleLineStyles aeccSampleLineStyles = C13NApplication.AeccXDocument.SampleLineStyles;
                    AecLand.AeccSampleLineStyle aeccSampleLineStyle = aeccSampleLineStyles[0];
                    foreach (AecLand.AeccSampleLineStyle at in aeccSampleLineStyles)
                    {
                        if (at.Name == Properties.Resources.str_CreateLandsUserLabelUI_SampleLine)
                        {
                            aeccSampleLineStyle = at;
                            break;
                        }
                    }
                    AecLand.AeccLabelStyles aeccSampleLineGroupLabelStyles = C13NApplication.AeccXDocument.SampleLineLabelStyles;
                    AecLand.AeccLabelStyle aeccSampleLineGroupLabelStyle = aeccSampleLineGroupLabelStyles[0];
                    foreach (AecLand.AeccLabelStyle at in aeccSampleLineGroupLabelStyles)
                    {
                        if (at.Name == Properties.Resources.str_CreateLandsUserLabelUI_StationOffset)
                        {
                            aeccSampleLineGroupLabelStyle = at;
                            break;
                        }
                    }
                    AecLand.AeccSampleLineGroup aeccSampleLineGroup = aeccSampleLineGroups.Add(strSampleLineGroupName, strStationValue, aecGroupPlotStyle, aeccSampleLineStyle, aeccSampleLineGroupLabelStyle);
                    aeccSampleLineGroup.DefaultSampleLineLabelStyle = aeccSampleLineGroupLabelStyle;
                    // The COM object's ObjectID is turned into a managed ObjectId so the group can
                    // be stored in each sample line's extension record.
                    ObjectId SLGId = new ObjectId(new IntPtr(aeccSampleLineGroup.ObjectID));
                    AecLand.AeccSampleLines aeccSampleLines = aeccSampleLineGroup.SampleLines;

                    foreach (double dStation in stations)
                    {
                        // Each sample line is named as alignment, group and formatted station,
                        // joined by hyphens.
                        string SLname = alignment.Name + "-" + strSampleLineGroupName + "-" + alignment.GetStationStringWithEquations(dStation);
                        double dLeftOffset = 30, dRightOffset = 30;

                        double x, y;
                        // Offsets 0, -1 and 1 give the centre point and one point on each side at
                        // this station, so the lines from Center to Left and from Center to Right
                        // run crosswise to the alignment.
                        alignment.PointLocation(dStation, 0, out x, out y);
                        Point2d Center = new Point2d(x, y);

                        alignment.PointLocation(dStation, -1, out x, out y);
                        Point2d Left = new Point2d(x, y);

                        alignment.PointLocation(dStation, 1, out x, out y);
                        Point2d Right = new Point2d(x, y);

                        // When the left feature line has no vertex at exactly this station, the
                        // code decides whether the station lies inside its station span and, if
                        // so, interpolates the crossing.
                        if (!sortLpoints.ContainsKey(dStation))
                        {
                            // Stations within tolerance of the first or last vertex go to the
                            // end-vertex branches below. Otherwise a placeholder is inserted at
                            // this station, and its sorted position shows whether neighbours exist
                            // on both sides.
                            if (sortLpoints.Count <= 0 || (Math.Abs(dStation - sortLpoints.Keys[0]) >= Tolerance.Global.EqualVector && Math.Abs(dStation - sortLpoints.Keys[sortLpoints.Count - 1]) >= Tolerance.Global.EqualVector))
                            {
                                sortLpoints.Add(dStation, Center);
                                int nIndex = sortLpoints.IndexOfKey(dStation);

                                // Interior case: the placeholder is removed, and the crosswise
                                // line is intersected with the chord between the neighbouring
                                // vertices. With vertices at stations 0, 20 and 40, station 30
                                // lands at index 2 of 4 and uses the chord from 20 to 40.
                                if (nIndex != (sortLpoints.Count - 1) && nIndex != 0)
                                {
                                    Point2d preStation = sortLpoints.Values[nIndex - 1];
                                    Point2d nxtStation = sortLpoints.Values[nIndex + 1];
                                    sortLpoints.RemoveAt(nIndex);

                                    Autodesk.AutoCAD.Geometry.Line2d RigTravLine = new Line2d(Center, Left);
                                    Autodesk.AutoCAD.Geometry.Line2d LefideWalk = new Line2d(preStation, nxtStation);

                                    Point2d[] results = LefideWalk.IntersectWith(RigTravLine);
                                    if (results.Length < 1)
                                    {
                                        // With no crossing point, the whole station is skipped and
                                        // no sample line is made for it.
                                        continue;
                                    }
                                    dLeftOffset = Center.GetDistanceTo(results[0]);
                                }
                                else
                                {
                                    // A station before the first vertex or after the last one, or
                                    // any station when the feature line has no points, has no
                                    // neighbour on one side. It is removed again and skipped, so
                                    // sample lines never reach past a feature line's ends.
                                    sortLpoints.RemoveAt(nIndex);
                                    continue;
                                }
                            }
                            else if (Math.Abs(dStation - sortLpoints.Keys[0]) < Tolerance.Global.EqualVector)
                            {
                                // A station within tolerance of the first vertex uses that
                                // vertex's direct distance to the centre, without interpolating.
                                dLeftOffset = sortLpoints[sortLpoints.Keys[0]].GetDistanceTo(Center);
                            }
                            else if (Math.Abs(dStation - sortLpoints.Keys[sortLpoints.Count - 1]) < Tolerance.Global.EqualVector)
                            {
                                dLeftOffset = sortLpoints[sortLpoints.Keys[sortLpoints.Count - 1]].GetDistanceTo(Center);
                            }
                            else
                            {
                                dLeftOffset = sortLpoints[dStation].GetDistanceTo(Center);
                            }

                        }
                        else
                        {
                            // An exact vertex at this station gives the offset as its straight
                            // distance from the centre point.
                            dLeftOffset = sortLpoints[dStation].GetDistanceTo(Center);
                        }

                        // Right
                        if (!sortRpoints.ContainsKey(dStation))
                        {
                            if (sortRpoints.Count <= 0 || (Math.Abs(dStation - sortRpoints.Keys[0]) >= Tolerance.Global.EqualVector && Math.Abs(dStation - sortRpoints.Keys[sortRpoints.Count-1])>= Tolerance.Global.EqualVector ))
                            {
                                sortRpoints.Add(dStation, Center);
                                int nIndex = sortRpoints.IndexOfKey(dStation);

                                if (nIndex != (sortRpoints.Count - 1) && nIndex != 0)
                                {
                                    Point2d preStation = sortRpoints.Values[nIndex - 1];
                                    Point2d nxtStation = sortRpoints.Values[nIndex + 1];
                                    sortRpoints.RemoveAt(nIndex);

                                    Autodesk.AutoCAD.Geometry.Line2d RigTravLine = new Line2d(Center, Right);
                                    Autodesk.AutoCAD.Geometry.Line2d LefideWalk = new Line2d(preStation, nxtStation);

                                    Point2d[] results = LefideWalk.IntersectWith(RigTravLine);
                                    if (results.Length < 1)
                                    {
                                        continue;
                                    }
                                    dRightOffset = Center.GetDistanceTo(results[0]);
                                }
                                else
                                {
                                    sortRpoints.RemoveAt(nIndex);
                                    continue;
                                }
                            }
                            else if (Math.Abs(dStation - sortRpoints.Keys[0]) < Tolerance.Global.EqualVector)
                            {
                                dRightOffset = sortRpoints[sortRpoints.Keys[0]].GetDistanceTo(Center);
                            }
                            else if (Math.Abs(dStation - sortRpoints.Keys[sortRpoints.Count - 1]) < Tolerance.Global.EqualVector)
                            {
                                dRightOffset = sortRpoints[sortRpoints.Keys[sortRpoints.Count - 1]].GetDistanceTo(Center);
                            }
                            else
                            {
                                dRightOffset = sortRpoints[dStation].GetDistanceTo(Center);
                            }
                        }
                        else
                        {
                            dRightOffset = sortRpoints[dStation].GetDistanceTo(Center);
                        }
                        // The sample line is added with both computed widths, and then the new
                        // group and alignment are recorded on it in a separate transaction.
                        AecLand.AeccSampleLine aeccSampleLine = aeccSampleLines.AddByStation(SLname, dStation, dLeftOffset, dRightOffset);
                        ObjectId sampleLineId = new ObjectId(new IntPtr(aeccSampleLine.ObjectID));
                        ObjectId aligmentId = new ObjectId(new IntPtr(alignment.ObjectID));
                        appendSLGId(sampleLineId, SLGId,aligmentId);
                    }
                    // Sorting puts the new lines in station order, since they were added in the
                    // source group's enumeration order.
                    aeccSampleLines.Sort();

                    tr.Commit();
                }
            }
            catch (System.Exception err)
            {
                C13NApplication.ActiveAcadEditor.WriteMessage("\nError: " + err.Message + "\n");
            }
            Close();
        }

        /// <summary>
        /// Runs only when the user edited the text. A parsed value is accepted only if it is below
        /// the current end station (within fuzzy tolerance) and is then stored as a raw station.
        /// The box is always rewritten from the stored value, so bad or rejected input falls back
        /// to the previous start.
        /// </summary>
        private void StartStationTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (!((TextBox)sender).Modified)
                return;
            AecLand.AeccAlignment alignment = m_baselines.Item(selectBaseline.SelectedIndex).Alignment;
            try
            {
                double dRawStartingStation = Utilities.StationString2Double(((TextBox)sender).Text);

                if (Utilities.fuzzyLessThan(dRawStartingStation, m_dEndStation))
                {
                    m_dStartStation = BelriRio.Lib.StationEquationHelper.GetRawStationFromDerived(alignment, dRawStartingStation);
                }
                else
                {
                    C13NApplication.MessageBox(Properties.Resources.str_InvalidStartStation);
                }
            }
            catch (System.Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
            }
            ((TextBox)sender).Text = alignment.GetStationStringWithEquations(m_dStartStation);
        }

        /// <summary>
        /// Mirrors the start validator: the parsed value must be above the current start station,
        /// and the box is always rewritten from the stored end station.
        /// </summary>
        private void EndStationTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (!((TextBox)sender).Modified)
                return;

            AecLand.AeccAlignment alignment = m_baselines.Item(selectBaseline.SelectedIndex).Alignment;
            try
            {
                double dRawEndingStation = Utilities.StationString2Double(((TextBox)sender).Text);

                if (Utilities.fuzzyGreaterThan(dRawEndingStation, m_dStartStation))
                {
                    m_dEndStation = BelriRio.Lib.StationEquationHelper.GetRawStationFromDerived(alignment, dRawEndingStation);
                }
                else
                {
                    C13NApplication.MessageBox(Properties.Resources.str_InvalidEndStation);
                }
            }
            catch (System.Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
            }
            ((TextBox)sender).Text = alignment.GetStationStringWithEquations(m_dEndStation);
        }

        /// <summary>
        /// Tags a sample line with its group and alignment by storing an Xrecord in its extension
        /// dictionary, creating the dictionary if needed. SetAt under the fixed key replaces any
        /// earlier tag. Group code 330 stores each id as a soft-pointer reference, with the group
        /// first and the alignment second, which is the order getSLGId reads back.
        /// </summary>
        public static void appendSLGId(ObjectId sampleLineId, ObjectId sampleLineGroupId, ObjectId alignmentId)
        {
            using (Transaction tr = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                DBObject entity = tr.GetObject(sampleLineId, OpenMode.ForWrite);
                if (entity.ExtensionDictionary == ObjectId.Null)
                    entity.CreateExtensionDictionary();
                DBDictionary extensionDictionary = (DBDictionary)tr.GetObject(entity.ExtensionDictionary, OpenMode.ForWrite);

                Xrecord xOptions = new Xrecord();
                xOptions.Data = new ResultBuffer(new TypedValue[] {
                                                            new TypedValue(330, sampleLineGroupId),
                                                            new TypedValue(330, alignmentId)});
                extensionDictionary.SetAt("Lands_use_sampleLineGroupId", xOptions);
                tr.AddNewlyCreatedDBObject(xOptions, true);
                tr.Commit();
            }
        }

        /// <summary>
        /// Reads the tag written by appendSLGId and returns the group id, giving the alignment id
        /// through the out parameter. A line with no extension dictionary or no record yields
        /// ObjectId.Null with a null alignment. A record with only one entry yields the group and a
        /// null alignment.
        /// </summary>
        public static ObjectId getSLGId(ObjectId sampleLineId,out ObjectId alignmentId)
        {
            using (Transaction tr = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                alignmentId = ObjectId.Null;
                DBObject entity = tr.GetObject(sampleLineId, OpenMode.ForRead);
                if (entity.ExtensionDictionary == ObjectId.Null)
                    return ObjectId.Null;
                DBDictionary extensionDictionary = (DBDictionary)tr.GetObject(entity.ExtensionDictionary, OpenMode.ForRead);

                ObjectId recordId = extensionDictionary.GetAt("Lands_use_sampleLineGroupId");

                if (recordId == ObjectId.Null)
                    return ObjectId.Null;
                Xrecord xOptions = (Xrecord)tr.GetObject(recordId, OpenMode.ForRead);
                ResultBuffer rb = xOptions.Data;
                TypedValue[] data = rb.AsArray();

                ObjectId result = ObjectId.Null;

                if (data.Length > 0)
                {
                    result = (ObjectId)data[0].Value;

                    if (data.Length>1)
                    {
                        alignmentId =(ObjectId)data[1].Value;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// KeyPreview on the form sends keys here first, so pressing Escape (character 27) closes
        /// the dialog from any control.
        /// </summary>
        private void CreateLandsUseLabelUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                Close();
            }
        }

        /// <summary>
        /// Hides the dialog while the user picks a corridor in the drawing; only Corridor entities
        /// themselves are accepted, not derived classes. A match by name selects that corridor in
        /// the list, which fires the same refresh as choosing it by hand. Disposing the interaction
        /// brings the dialog back.
        /// </summary>
        private void pickCorridor_Click(object sender, EventArgs e)
        {
            EditorUserInteraction interaction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this);
            PromptEntityOptions prOptsCorridor = new PromptEntityOptions(m_strPromptPickCorridor);
            prOptsCorridor.SetRejectMessage(m_strPromptRejMsg);
            prOptsCorridor.AddAllowedClass(typeof(Autodesk.Civil.DatabaseServices.Corridor), false);
            PromptEntityResult prCorridors = C13NApplication.ActiveAcadEditor.GetEntity(prOptsCorridor);
            if (prCorridors.Status == PromptStatus.OK)
            {
                using (Transaction tr = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
                {
                    Autodesk.Civil.DatabaseServices.Corridor corridor =
                            (Autodesk.Civil.DatabaseServices.Corridor)tr.GetObject(prCorridors.ObjectId, OpenMode.ForRead);
                    if (corridor != null)
                    {
                        string sel = corridor.Name;
                        // FindString matches by prefix from the top, so among corridors sharing a
                        // leading name, the first listed one is selected.
                        int pos = selectCorridor.FindString(sel);
                        if (pos > -1)
                        {
                            selectCorridor.BeginUpdate();
                            selectCorridor.SelectedIndex = pos;
                            selectCorridor.EndUpdate();
                        }
                    }
                }
            }
            interaction.Dispose();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }
    }
}
