/*
 * Builds a modal dialog in which the user picks a corridor, one of its baselines, a sample line
 * group, a station range and, for each assembly used on the baseline, which subassemblies count as
 * left, middle and right pavement parts, and then writes an HTML table per baseline region.
 * ExportPavementElevation creates the form and calls CheckDwg, which caches the corridor
 * collection that the Load handler reads, so that call must come before ShowDialog. The selection
 * handlers cascade: a corridor fills the baselines, and a baseline fills the sample line groups,
 * the station range and the assemblies, each step first clearing everything below it. The fields
 * m_BaselineCollection, m_SLGs, m_AssemblyIdArray, m_AssemblyProperties, the two stations and
 * m_strSaveFileName carry that state to CreateButton_Click, which calls GenerateHTMLFile and then
 * starts a process on the written file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.AECC.Interop.UiRoadway;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.Land;

namespace BelriRio.ExportPavementTable
{
	public partial class ExportPavementTableUI : System.Windows.Forms.Form
	{
		/// <summary>
		/// The dictionary is created before InitializeComponent because the baseline and assembly
		/// handlers wired there call Clear, Add and lookups on it.
		/// </summary>
		public ExportPavementTableUI()
		{
			m_AssemblyProperties = new Dictionary<ObjectId, CustomClass>();
			InitializeComponent();
		}

		/// <summary>
		/// Fills the corridor list when the form first loads. This depends on m_CorridorCollection,
		/// which CheckDwg sets before the dialog is shown.
		/// </summary>
		private void ExportPavementTableUI_Load(object sender, System.EventArgs e)
		{
			initC3DEntities();
		}

		/// <summary>
		/// The form is shown only when CheckDwg finds at least one corridor. Any exception thrown
		/// while the form is built or while the modal session runs ends up here and is shown as a
		/// warning box with its message.
		/// </summary>
		public static void ExportPavementElevation()
		{
			try
			{
				ExportPavementTableUI dlg = new ExportPavementTableUI();
				dlg.Enabled = true;
				dlg.StartPosition = FormStartPosition.CenterParent;

				if (dlg.CheckDwg())
					dlg.ShowDialog();
			}
			catch(System.Exception e)
			{
				BelriRio.C13NApplication.MessageBox(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Runs only when the user has edited the box. The typed text is parsed, then converted
		/// through the baseline alignment's station equations to a raw station. A start that is not
		/// below the current end is rejected and the previous value is restored. If parsing or
		/// conversion throws, the stored value stays as it was. Either way the box is rewritten
		/// from m_dStartStation. For example, with a range of 0 to 1000, an entry that resolves to
		/// 1200 shows the message and the box goes back to the station-equation form of 0. e.Cancel
		/// is never set, so focus always moves on.
		/// </summary>
		private void startStationEditbox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
			if (!((TextBox)sender).Modified)
				return;

			// The COM alignment is looked up from the selected baseline's ObjectId pointer, so a
			// baseline must be selected before this box is edited.
			AeccAlignment align = C13NApplication.AeccXDocument.ObjectIdToObject(((Baseline)m_BaselineCollection[selectBaselineComboBox.SelectedIndex]).AlignmentId.OldIdPtr.ToInt64()) as AeccAlignment;
			try
			{
				double oldStartStation = m_dStartStation;
				double stationInput = Utilities.StationString2Double(((TextBox)sender).Text);
				m_dStartStation = BelriRio.Lib.StationEquationHelper.GetRawStationFromDerived(align,stationInput);
				
				if (m_dStartStation >= m_dEndStation)
				{
					C13NApplication.MessageBox(Properties.Resources.str_ExportPavementTable_StationValid);
					m_dStartStation = oldStartStation;
				}
			}
			catch (System.Exception ex)
			{
				C13NApplication.MessageBox(ex.Message);
			}
			((TextBox)sender).Text = align.GetStationStringWithEquations(m_dStartStation);
		}

		/// <summary>
		/// Mirrors the start-station check. The end must be strictly greater than the current
		/// start, otherwise the previous end is restored, and the box always ends up showing the
		/// stored end station.
		/// </summary>
		private void endStationEditbox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
			if (!((TextBox)sender).Modified)
				return;

			AeccAlignment align = C13NApplication.AeccXDocument.ObjectIdToObject(((Baseline)m_BaselineCollection[selectBaselineComboBox.SelectedIndex]).AlignmentId.OldIdPtr.ToInt64()) as AeccAlignment;
			try
			{
				double oldEndStation = m_dEndStation;
				double stationInput = Utilities.StationString2Double(((TextBox)sender).Text);
				m_dEndStation = BelriRio.Lib.StationEquationHelper.GetRawStationFromDerived(align, stationInput);

				if (m_dEndStation <= m_dStartStation)
				{
					C13NApplication.MessageBox(Properties.Resources.str_ExportPavementTable_StationValid);
					m_dEndStation = oldEndStation;
				}
			}
			catch (System.Exception ex)
			{
				C13NApplication.MessageBox(ex.Message);
			}
			((TextBox)sender).Text = align.GetStationStringWithEquations(m_dEndStation);
		}

		/// <summary>
		/// StartUserInteraction hides the dialog while the drawing prompt runs. Disposing the
		/// interaction brings the dialog back whether or not a corridor was picked.
		/// </summary>
		private void pickCorridorButton_Click(object sender, System.EventArgs e)
		{
			EditorUserInteraction interaction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this);

			PromptEntityOptions entOpt = new PromptEntityOptions(CreateLandsUseLabelUI.m_strPromptPickCorridor);
			entOpt.SetRejectMessage(CreateLandsUseLabelUI.m_strPromptRejMsg);
			// Only Corridor entities are accepted; false excludes derived classes.
			entOpt.AddAllowedClass(typeof(Corridor), false);

			PromptEntityResult entResult = C13NApplication.ActiveAcadEditor.GetEntity(entOpt);
			if (entResult.Status == PromptStatus.OK)
			{
				using (Transaction Tx = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
				{
					Corridor pickedCorridor = (Corridor)Tx.GetObject(entResult.ObjectId, OpenMode.ForRead);
					if (pickedCorridor != null)
					{
						string srtName = pickedCorridor.Name;
						// FindString matches a case-insensitive prefix, so it picks the first
						// listed name that starts with the picked corridor's name. Setting
						// SelectedIndex fires the corridor handler, which rebuilds every list
						// below it.
						int idx = selectCorridorComboBox.FindString(srtName);
						if (idx > -1)
						{
							selectCorridorComboBox.BeginUpdate();
							selectCorridorComboBox.SelectedIndex = idx;
							selectCorridorComboBox.EndUpdate();
						}
					}
				}
			} 

			interaction.Dispose();		
		}


		/// <summary>
		/// Caches the active Civil document and its corridor collection for the rest of the dialog.
		/// It returns false, after a warning, when the drawing has no corridors, and in that case
		/// the form is never shown.
		/// </summary>
		private bool CheckDwg()
		{
			m_CorridorDoc = CivilApplication.ActiveDocument;
			m_CorridorCollection = m_CorridorDoc.CorridorCollection;

			if (m_CorridorCollection.Count < 1)
			{
				C13NApplication.MessageBox(Properties.Resources.ErrorNoCorridor,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sets the default output path, then lists corridor names in the same order as the
		/// collection, so that a combo index is also a collection index; the corridor handler
		/// depends on this. Selecting the first name fires that handler and starts the cascade. Any
		/// failure shows its message and closes the form.
		/// </summary>
		private void initC3DEntities()
		{
			try
			{
				using (Transaction Tx = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
				{
					SetDefaultPath();
					selectCorridorComboBox.BeginUpdate();
					bool isFirst = true;
					// CheckDwg guarantees at least one corridor, so this placeholder is always
					// replaced before FindString runs.
					string nameOfCorridor = "null";

					foreach (ObjectId corridorId in m_CorridorCollection)
					{
						Corridor corridor = (Corridor)Tx.GetObject(corridorId, OpenMode.ForRead) ;
						selectCorridorComboBox.Items.Add(corridor.Name);
						if (isFirst)
						{
							isFirst = false;
							nameOfCorridor = corridor.Name;
						}
					}

					int idx = selectCorridorComboBox.FindString(nameOfCorridor);		
					selectCorridorComboBox.SelectedIndex = idx;
					selectCorridorComboBox.EndUpdate();						
				}			
			}
			catch(System.Exception e)
			{
				C13NApplication.MessageBox(e.Message,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Close();			
			}
		}

		/// <summary>
		/// Resets every list and field that depends on the corridor before it reloads, so no
		/// baseline, sample line group or assembly from the previous corridor survives.
		/// </summary>
		private void selectCorridorComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			using (Transaction Tx = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
			{	
				int idx = selectCorridorComboBox.SelectedIndex;
				// The index maps straight into the collection because initC3DEntities added the
				// names in enumeration order.
				ObjectId corridorId = m_CorridorCollection[idx];
				
				Corridor corridor = (Corridor)Tx.GetObject(corridorId, OpenMode.ForRead);

				m_BaselineCollection = null;
				selectBaselineComboBox.Items.Clear();
				selectBaselineComboBox.Text = string.Empty; 
				m_SLGs = null;
				selectSLGComboBox.Items.Clear();
				selectSLGComboBox.Text = string.Empty; 
				startStationEditbox.Text = string.Empty;
				endStationEditbox.Text = string.Empty;
				selectAssemblyCombobox.Items.Clear();
				selectAssemblyCombobox.Text = string.Empty; 
				m_AssemblyIdArray.Clear();
				m_AssemblyProperties.Clear();

				// The collection is stored before the empty check, so a corridor without baselines
				// leaves an empty, non-null collection, and CreateButton_Click refuses to run on
				// it.
				m_BaselineCollection = corridor.Baselines;
				if (m_BaselineCollection.Count < 1)
					return;

				selectBaselineComboBox.BeginUpdate();
				bool isFirst = true;
				string nameOfBaseline = "null";

				// Each baseline appears under its alignment's name, in collection order, so the
				// baseline handler can index m_BaselineCollection with the combo index.
				foreach (Baseline baseline in m_BaselineCollection)
				{		

					ObjectId alignId = baseline.AlignmentId;
					Alignment align = (Alignment)Tx.GetObject(alignId, OpenMode.ForRead);

					selectBaselineComboBox.Items.Add(align.Name);
					
					if (isFirst)
					{
						isFirst = false;
						nameOfBaseline = align.Name;
					}
				}		

				// Selecting the first baseline fires selectBaselineComboBox_SelectedIndexChanged,
				// which carries the cascade on to the sample line groups and the assemblies.
				idx = selectBaselineComboBox.FindString(nameOfBaseline);		
				selectBaselineComboBox.SelectedIndex = idx;
				selectBaselineComboBox.EndUpdate();
			}
		}

		/// <summary>
		/// Clears everything below the baseline and resets the station range to the baseline's full
		/// extent. It then lists the alignment's sample line groups and builds one property set per
		/// distinct assembly in the baseline regions. When there are no sample line groups it
		/// returns before any assembly is added, and CreateButton_Click then refuses to run.
		/// </summary>
		private void selectBaselineComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			using (Transaction Tx = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
			{
				int idx = selectBaselineComboBox.SelectedIndex;
				Baseline baseline = m_BaselineCollection[idx];
				AeccAlignment align = C13NApplication.AeccXDocument.ObjectIdToObject(baseline.AlignmentId.OldIdPtr.ToInt64()) as AeccAlignment;


				m_SLGs = null;
				selectSLGComboBox.Items.Clear();
				selectSLGComboBox.Text = string.Empty; 
				startStationEditbox.Text = string.Empty;
				endStationEditbox.Text = string.Empty;
				selectAssemblyCombobox.Items.Clear();
				selectAssemblyCombobox.Text = string.Empty; 
				m_AssemblyIdArray.Clear();
				m_AssemblyProperties.Clear();

				// The two station boxes are filled programmatically, so their Modified flag stays
				// false and their Validating handlers do nothing until the user types.
				m_dStartStation = baseline.StartStation;
				m_dEndStation = baseline.EndStation;
				startStationEditbox.Text = align.GetStationStringWithEquations(m_dStartStation);
				endStationEditbox.Text = align.GetStationStringWithEquations(m_dEndStation);

				m_SLGs = align.SampleLineGroups;
				if (m_SLGs.Count < 1)
					return;

				foreach (AeccSampleLineGroup slg in m_SLGs)
				{		
					selectSLGComboBox.Items.Add(slg.Name);
				}

				// Selects the group at position 0 of the collection by its name.
				idx = selectSLGComboBox.FindString(((AeccSampleLineGroup)m_SLGs.Item(0)).Name);
				selectSLGComboBox.SelectedIndex = idx;
				selectSLGComboBox.EndUpdate();		

				BaselineRegionCollection baselineRegions = baseline.BaselineRegions;
				if (baselineRegions.Count < 1)
					return;

				selectAssemblyCombobox.BeginUpdate();

				bool isFirst = true;
				string nameOfAssbmlies = "null";

				// The id list, the combo and the property set get each distinct assembly once, so a
				// combo index is also an index into the id list.
				foreach (BaselineRegion baselineRegion in baselineRegions)
				{		
					ObjectId assemblyId = baselineRegion.AssemblyId;

					Assembly assembly = (Assembly)Tx.GetObject(assemblyId, OpenMode.ForRead);
					if (!selectAssemblyCombobox.Items.Contains(assembly.Name))
					{
						m_AssemblyIdArray.Add(assemblyId);
						selectAssemblyCombobox.Items.Add(assembly.Name);

						// Only the first applied assembly of the region is read to find the
						// subassembly names and sides for this assembly's property set.
						AppliedAssemblyCollection appliedAssemblies = baselineRegion.AppliedAssemblies;
						AppliedAssembly appliedAssembly = appliedAssemblies[0];
						AppliedSubassemblyCollection appliedSubassemblies = appliedAssembly.GetAppliedSubassemblies();

						List<MyAppliedSubassembly> middle = new List<MyAppliedSubassembly>();
						List<MyAppliedSubassembly> left = new List<MyAppliedSubassembly>();
						List<MyAppliedSubassembly> right = new List<MyAppliedSubassembly>();

						// MyAppliedSubassembly.init determines each part's side. Anything that is
						// neither left nor right goes to the middle list. Each list is then sorted
						// by that type's own ordering.
						foreach (AppliedSubassembly ass in appliedSubassemblies)
						{
							MyAppliedSubassembly subAss = new MyAppliedSubassembly(ass);
							subAss.init();
							if (subAss.position == SubassemblyPosition.left)
								left.Add(subAss);
							else if (subAss.position == SubassemblyPosition.right)
								right.Add(subAss);
							else
								middle.Add(subAss);
						}

						left.Sort();
						right.Sort();
						middle.Sort();

						CustomClass custom = new CustomClass();
						m_AssemblyProperties.Add(assemblyId, custom);
						// Left parts are labelled from the highest number down. For 3 left parts
						// the labels are W3, W2 and W1. Only i = 0 and i = 1 start with their
						// label as Value and so count as chosen; the rest start empty. Each
						// converter is built from the pair {label, empty}.
						for (int i = 0; i < left.Count; i++)
						{
							string widthLabel = string.Format("W{0:d}", left.Count - i);
							string[] para = {widthLabel, ""};
							PropertyConverter pc = new PropertyConverter(ref para);
							CustomProperty pro;
							if ((i == 0) || (i==1))
								pro = new CustomProperty(BelriRio.Properties.Resources.NameLeft, left[i].name, widthLabel, pc);
							else
								pro = new CustomProperty(BelriRio.Properties.Resources.NameLeft, left[i].name, "", pc);

							custom.Add(pro);
						}
						
						// Every middle part is labelled W0 and only the first starts out chosen.
						// updatePropertyGrid later clears any chosen middle part after the first.
						for (int i = 0; i < middle.Count; i++)
						{
							string widthLabel = string.Format("W{0:d}", 0);
							string[] para = {widthLabel, ""};
							PropertyConverter pc = new PropertyConverter(ref para);								
							CustomProperty pro;
							if (i == 0)
								pro = new CustomProperty(BelriRio.Properties.Resources.NameMiddle, middle[i].name, widthLabel, pc);
							else
								pro = new CustomProperty(BelriRio.Properties.Resources.NameMiddle, middle[i].name, "", pc);

							custom.Add(pro);
						}

						// Right parts follow the same numbering as the left: for 2 right parts the
						// labels are W2 and W1, and both start out chosen.
						for (int i = 0; i < right.Count; i++)
						{
							string widthLabel = string.Format("W{0:d}", right.Count - i);
							string[] para = {widthLabel, ""};
							PropertyConverter pc = new PropertyConverter(ref para);								
							CustomProperty pro;
							if ((i == 0) || (i==1))
								pro = new CustomProperty(BelriRio.Properties.Resources.NameRight, right[i].name, widthLabel, pc);
							else
								pro = new CustomProperty(BelriRio.Properties.Resources.NameRight, right[i].name, "", pc);

							custom.Add(pro);
						}

						if (isFirst)
						{
							isFirst = false;
							nameOfAssbmlies = assembly.Name;
						}
					}
				}		

				// Selecting the first distinct assembly fires the assembly handler, which shows
				// its property set and renumbers the labels.
				idx = selectAssemblyCombobox.FindString(nameOfAssbmlies);
				selectAssemblyCombobox.SelectedIndex = idx;
				selectAssemblyCombobox.EndUpdate();
			}
		}
		
		/// <summary>
		/// The combo index maps to m_AssemblyIdArray because both were filled together, once per
		/// distinct assembly.
		/// </summary>
		private void selectAssemblyCombobox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			using (Transaction Tx = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
			{
				int idx = selectAssemblyCombobox.SelectedIndex;
				ObjectId assemblyId = m_AssemblyIdArray[idx];

				PavementPropertyGrid.SelectedObject = m_AssemblyProperties[assemblyId];
				updatePropertyGrid();
			}
		}

		/// <summary>
		/// Makes two passes over the selected property set. The first counts the chosen left and
		/// right parts and clears every chosen middle part after the first one. The second
		/// renumbers the chosen parts on each side from the count down, in list order, and gives
		/// each unchosen part a converter offering the label one above the remaining count.
		/// Example: left parts A, B, C and D with B and D chosen give a count of 2. A is offered
		/// W3, B becomes W2, C is offered W2 and D becomes W1.
		/// </summary>
		private void updatePropertyGrid()
		{
			CustomClass custom = (CustomClass)PavementPropertyGrid.SelectedObject;
			int numberLeft = 0;
			int numberRight = 0;
			int numberMiddle = 0;

			for (int i = 0; i < custom.Count; i++)
			{
				if (custom[i].Category == BelriRio.Properties.Resources.NameMiddle)
				{
					if (custom[i].Value.ToString() != "")
					{
						if (numberMiddle != 0)
						{
							custom[i].Value = "";
						}
						else
							numberMiddle++;
					}
				}
				else if ((custom[i].Category == BelriRio.Properties.Resources.NameLeft) && custom[i].Value.ToString() != "")
				{
					numberLeft++;
				}
				else if ((custom[i].Category == BelriRio.Properties.Resources.NameRight) && custom[i].Value.ToString() != "")
				{
					numberRight++;
				}	
			}

			for (int i = 0; i < custom.Count; i++)
			{
				if (custom[i].Category == BelriRio.Properties.Resources.NameLeft)
				{
					if (custom[i].Value.ToString() != "")
					{
						string srtWidth = string.Format("W{0:d}", numberLeft);
						numberLeft--;
						custom[i].Value = srtWidth;
						string[] para = {srtWidth, ""};
						custom[i].typeConverter = new PropertyConverter(ref para);
					}
					else
					{
						string srtWidth =string.Format("W{0:d}", numberLeft + 1);
						string[] para = {srtWidth, ""};
						custom[i].typeConverter = new PropertyConverter(ref para);
					}
				}
				else if (custom[i].Category == BelriRio.Properties.Resources.NameRight)
				{
					if (custom[i].Value.ToString() != "")
					{
						string srtWidth =string.Format("W{0:d}", numberRight);
						numberRight--;
						custom[i].Value = srtWidth;		
						string[] para = {srtWidth, ""};
						custom[i].typeConverter = new PropertyConverter(ref para);
					}
					else
					{
						string srtWidth =  string.Format("W{0:d}", numberRight + 1);
						string[] para = {srtWidth, ""};
						custom[i].typeConverter = new PropertyConverter(ref para);
					}
				}
			}
			PavementPropertyGrid.Refresh();
		}

		/// <summary>
		/// Any edit in the grid re-runs the renumbering, so the chosen labels on each side stay
		/// consecutive down to W1.
		/// </summary>
		private void propertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			updatePropertyGrid();
		}

		/// <summary>
		/// The default output goes to civilreport.html in the folder named by the TEMP environment
		/// variable. This sets the field, the text box and the initial directory and filter of the
		/// designer's save dialog.
		/// </summary>
		private void SetDefaultPath()
		{
			string path = Microsoft.VisualBasic.Interaction.Environ("temp");
			string strSaveFileName = path + "\\civilreport.html";
			SaveFileNameBox.Text = strSaveFileName;
			m_strSaveFileName = strSaveFileName;
			SaveReportToDialog.InitialDirectory = path;
			SaveReportToDialog.Filter = "html files (*.html)|*.html|All files (*.*)|*.*";
		}

		/// <summary>
		/// Refuses to run when there is no baseline, no sample line group or no assembly. Only IO
		/// exceptions are reported here; the message box shows the full exception text.
		/// </summary>
		private void CreateButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_BaselineCollection.Count < 1 || m_SLGs.Count < 1 || m_AssemblyIdArray.Count < 1)
				{				
					C13NApplication.MessageBox(m_strErrorNotImp,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				GenerateHTMLFile();
				System.Diagnostics.Process.Start("IExplore.exe", m_strSaveFileName);
			}
			catch (System.IO.IOException err)
			{
				C13NApplication.MessageBox("An IO exception has been thrown!\n");
				C13NApplication.MessageBox(err.ToString());
			}
		}

		/// <summary>
		/// Writes the report. It deletes any existing file and then opens it for appending, so the
		/// output always starts empty. After the heading it takes the first alignment profile that
		/// is not the baseline's profile as the second profile, and it returns without writing
		/// tables when there is none or when the baseline has no regions. Sample line stations are
		/// grouped per region, and each region gets one table whose rows are interpolated between
		/// the two applied assemblies around each station.
		/// </summary>
		private void GenerateHTMLFile()
		{
			
			if (System.IO.File.Exists(m_strSaveFileName))
			{
				// If file already exist, the delete the old ones
				System.IO.File.Delete(m_strSaveFileName);
			}
			
			System.IO.StreamWriter srHTML = new System.IO.StreamWriter(m_strSaveFileName, true);
			// The writer is closed however the method ends, so what was written reaches the file.
			try
			{

					string charset="<meta http-equiv=\"Content-Type\" content=\"text/html\" charset=\"utf-8\" />";
			srHTML.Write("<HTML>"+charset+"<Body><H1 align=center><U>" + m_strNameTable + "</U></H1>");
			srHTML.Write("<H2 align=left>"+m_strNameCorridor + ":   " + selectCorridorComboBox.Text + "</H2>");
			srHTML.Write("<H2 align=left>"+m_strNameAlignment + ":   " + selectBaselineComboBox.Text + "</H2>");

            using (Transaction Tx = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
			{
				int idx = selectBaselineComboBox.SelectedIndex;
				Baseline baseline = m_BaselineCollection[idx];

				BaselineRegionCollection baselineRegions = baseline.BaselineRegions;
				if (baselineRegions.Count < 1)
					return;

                	IAeccDocument aeccDoc = C13NApplication.AeccXDocument;

				AeccAlignment aeccAlignment = aeccDoc.ObjectIdToObject(baseline.AlignmentId.OldIdPtr.ToInt64()) as AeccAlignment;
				AeccProfile corridorProfile = aeccDoc.ObjectIdToObject(baseline.ProfileId.OldIdPtr.ToInt64()) as AeccProfile;
				AeccProfiles profiles = aeccAlignment.Profiles;
				AeccProfile egProfile = null;
				foreach(AeccProfile prof in profiles)
				{
					if (prof != corridorProfile)
					{
						egProfile = prof;
						break;
					}
				}

				if (egProfile == null)
					return;

				// The bar runs from 1 to 1 plus the number of sample lines. PerformStep is also
				// called for each applied assembly, and ProgressBar clamps Value at Maximum.
				CreatingReportProgressBar.Minimum = 1;
				CreatingReportProgressBar.Maximum = 1;
				CreatingReportProgressBar.Value = 1;
				CreatingReportProgressBar.Step = 1;
				
				idx = selectSLGComboBox.SelectedIndex;
				AeccSampleLineGroup sampleLineGroup = m_SLGs.Item(idx);
				AeccSampleLines sampleLines = sampleLineGroup.SampleLines;

				CreatingReportProgressBar.Maximum += sampleLines.Count;

                // The buckets are keyed by region start station. Dictionary.Add throws if two
                // regions share a start station.
                Dictionary<double,System.Collections.Generic.List<double>> VecData = new Dictionary<double,List<double>>();
				
				foreach (BaselineRegion baselineRegion in baselineRegions)
				{
                    List<double> aux = new List<double>();
                    VecData.Add(baselineRegion.StartStation, aux);
				}

				// Each sample line goes to the first region whose closed range contains it. With
				// regions 0–500 and 500–1000, station 500 falls in the first. A station outside
				// every region is reported on the command line and gets no row.
				foreach (AeccSampleLine sampleLine in sampleLines)
				{
					bool found = false;
					foreach(BaselineRegion baselineRegion in baselineRegions)
					{
						if (sampleLine.Station >= baselineRegion.StartStation && sampleLine.Station <= baselineRegion.EndStation)
						{
							found = true;
                            VecData[baselineRegion.StartStation].Add(sampleLine.Station);
							break;
						}
				}

					if (!found)
					{
						string srtStation = aeccAlignment.GetStationStringWithEquations(sampleLine.Station);
						C13NApplication.ActiveAcadEditor.WriteMessage("\n" + srtStation + m_strErrorNotResolved);
					}
				}

				int idT = 1;
				foreach (BaselineRegion baselineRegion in baselineRegions)
				{
                    srHTML.Write("<br><table border=1 width=100% id=table{0}>", idT);
                    idT++;
					ObjectId assemblyId = baselineRegion.AssemblyId;
					// Every region's assembly was added to m_AssemblyProperties by the baseline
					// handler, so this lookup finds its property set.
					CustomClass custom = m_AssemblyProperties[assemblyId];
					List<string> vecLeft = new List<string>();
					List<string> vecMiddle = new List<string>();
					List<string> vecRight = new List<string>();
					// Collects the chosen part names per side in property order. Any category
					// other than left or middle counts as right.
					for (int i = 0;i < custom.Count; i++)
					{
						if (custom[i].Category == BelriRio.Properties.Resources.NameLeft)
						{
							if (custom[i].Value.ToString() != "")
							{
								vecLeft.Add(custom[i].Name);
							}
						}
						else if (custom[i].Category == BelriRio.Properties.Resources.NameMiddle)
						{
							if (custom[i].Value.ToString() != "")
							{
								vecMiddle.Add(custom[i].Name);
							}
						}
						else
						{
							if (custom[i].Value.ToString() != "")
							{
								vecRight.Add(custom[i].Name);
							}
						}
					}
					// Left and right always get at least one column so the header stays well
					// formed, while the middle column is left out when none is chosen. For 2 left,
					// 1 middle and 0 right parts, the width header spans 2 + 1 + 1 = 4 columns and
					// the relative elevation header spans 2 + 1 = 3.
					int leftNum = vecLeft.Count > 0 ? vecLeft.Count : 1;
					int middleNum = vecMiddle.Count;
					int rightNum = vecRight.Count > 0 ? vecRight.Count : 1;

                    srHTML.WriteLine("<b><tr>");
                    srHTML.WriteLine("<th rowspan=\"3\" align=center>" + m_strNameStation + "</th>");
                    srHTML.WriteLine("<th rowspan=\"3\" align=center>" + m_strNameEGElevation + "</th>");
                    srHTML.WriteLine("<th rowspan=\"3\" align=center>" + m_strNameFGElevation + "</th>");
                    srHTML.WriteLine("<th colspan=\"2\" align=center>" + m_strNameFillCutHeight + "</th>");
                    srHTML.WriteLine("<th colspan={0} align=center>" + m_strNameTopPavementWidth + "</th>", leftNum + middleNum + rightNum);
                    srHTML.WriteLine("<th colspan={0} align=center>" + m_strNameRelativeElevation + "</th>", leftNum + rightNum);
                    srHTML.WriteLine("</tr></b>");

                    srHTML.WriteLine("<b><tr>");
                    srHTML.WriteLine("<th rowspan=\"2\" align=center>" + m_strNameCut + "</th>");
                    srHTML.WriteLine("<th rowspan=\"2\" align=center>" + m_strNameFill + "</th>");
                    srHTML.WriteLine("<th colspan={0} align=center>" + m_strNameLeft + "</th>", leftNum);

                    if (middleNum > 0)
                    {

                        srHTML.WriteLine("<th colspan={0} align=center>" + m_strNameMiddle + "</th>", middleNum);
                    }
                    srHTML.WriteLine("<th colspan={0} align=center>" + m_strNameRight + "</th>", rightNum);
                    srHTML.WriteLine("<th colspan={0} align=center>" + m_strNameLeft + "</th>", leftNum);
                    srHTML.WriteLine("<th colspan={0} align=center>" + m_strNameRight + "</th>", rightNum);
                    srHTML.WriteLine("</tr></b>");

                    srHTML.WriteLine("<b><tr>");

					// Left labels run W1 up to Wn, then W0, then the right labels run Wn down to
					// W1, followed by the A labels in the same pattern. This matches the row order
					// below, because the renumbering gives the first left and right properties the
					// highest numbers.
					for (int i= 1;i <= leftNum;i++ )
					{
                        srHTML.WriteLine("<th align=center>W{0:d}</th>", i);
					}

					if (middleNum > 0)
					{
                        srHTML.WriteLine("<th align=center>W0</th>");
					}

					for (int i= rightNum;i >= 1;i-- )
					{

                        srHTML.WriteLine("<th align=center>W{0:d}</th>", i);
					}

					for (int i= 1;i <= leftNum;i++ )
					{

                        srHTML.WriteLine("<th align=center>A{0:d}</th>", i);
					}

					for (int i= rightNum;i >= 1;i-- )
					{

                        srHTML.WriteLine("<th align=center>A{0:d}</th>", i);
					}

					// Applied assemblies that MyAppliedAssembly marks as invalid are dropped. The
					// rest are sorted by that type's ordering before findMyAssemblies searches
					// them.
					AppliedAssemblyCollection appliedAssemblies = baselineRegion.AppliedAssemblies;
					List<MyAppliedAssembly> assemblies = new List<MyAppliedAssembly>();
					foreach (AppliedAssembly assembly in appliedAssemblies)
					{
						CreatingReportProgressBar.PerformStep();
						MyAppliedAssembly asemb = new MyAppliedAssembly(assembly);
						if (asemb.isValid)
							assemblies.Add(asemb);
					}

					assemblies.Sort();
                    System.Collections.Generic.List<double> vecdata = VecData[baselineRegion.StartStation];
                    if (vecdata.Count > 0)
					{
						foreach (double station in vecdata)
						{	
							CreatingReportProgressBar.PerformStep();

                            // Only stations inside the user's range produce rows, and both ends
                            // are included.
                            if (station >= m_dStartStation && station <= m_dEndStation)
							{
								int idx1, idx2;
                                // findMyAssemblies returns two indices whose assembly stations
                                // serve as the interpolation ends; when it reports no valid pair,
                                // the station gets no row.
                                bool valid = MyAppliedAssembly.findMyAssemblies(ref assemblies, station, out idx1, out idx2);
								if (valid)
								{	
									AppliedSubassemblyCollection appliedSubassemblies1 = assemblies[idx1].AppliedAssembly.GetAppliedSubassemblies();
									AppliedSubassemblyCollection appliedSubassemblies2 = assemblies[idx2].AppliedAssembly.GetAppliedSubassemblies();
									// Subassemblies are paired by position, so a row is written
									// only when both assemblies have the same non-zero count.
									// Within that, only pairs sharing a name contribute values.
									if (appliedSubassemblies1.Count >= 1 && appliedSubassemblies1.Count == appliedSubassemblies2.Count)
									{
										double egElevation = corridorProfile.ElevationAt(station);
										double fgElevation = egProfile.ElevationAt(station);									
										string srtStation = aeccAlignment.GetStationStringWithEquations(station);
										string srtEG = string.Format("{0:f3}",egElevation);
										string srtFG = string.Format("{0:f3}",fgElevation);
										string srtCut;
										string srtFill;
										// A positive difference goes to the fill column and
										// anything else to the cut column, so equal elevations
										// give a cut of 0.000. "&nbsp" keeps the other cell
										// visibly empty.
										if (egElevation > fgElevation)
										{
											srtCut = "&nbsp";
											srtFill = string.Format("{0:f3}",(egElevation - fgElevation));
										}
										else
										{
											srtFill = "&nbsp";
											srtCut = string.Format("{0:f3}",(fgElevation - egElevation));
										}

										List<string> listLeftW = new List<string>(vecLeft.Count);
										string srtMiddleW = null;
										List<string> listRightW = new List<string>(vecRight.Count);
										List<string> listLeftE = new List<string>(vecLeft.Count);
										List<string> listRightE = new List<string>(vecRight.Count);
										// A side with no part chosen still fills the one column its
										// header gives it.
										for (int i = 0;i < leftNum; i++)
										{
											listLeftW.Add("");
											listLeftE.Add("");
										}

										for (int i = 0;i < rightNum; i++)
										{
											listRightW.Add("");
											listRightE.Add("");
										}

										// Example: assemblies at 100 and 120 and a station of 105
										// give a ratio of 0.25, so widths of 3.5 and 3.7
										// interpolate to 3.5 + 0.2 × 0.25 = 3.550. When the second
										// station is not greater than the first, the ratio stays 1
										// and the second assembly's values are used.
										double ratio = 1.0;
										if (assemblies[idx2].station - assemblies[idx1].station > 0)
											ratio = (station - assemblies[idx1].station) / (assemblies[idx2].station - assemblies[idx1].station);
										
										// Each name is looked up on the left first, then the
										// right, then the middle, so only the first side that
										// lists it gets a value. init runs only for matched parts,
										// and middle parts contribute a width but no elevation.
										for (int i = 0; i< appliedSubassemblies1.Count; i++)
										{
											MyAppliedSubassembly subAss1 = new MyAppliedSubassembly(appliedSubassemblies1[i]);
											MyAppliedSubassembly subAss2 = new MyAppliedSubassembly(appliedSubassemblies2[i]);

											if (subAss1.name == subAss2.name)
											{
												int idxW;
												idxW = vecLeft.IndexOf(subAss1.name);
												if (idxW >= 0)
												{
													subAss1.init();
													subAss2.init();
													string srtW = string.Format("{0:f3}", subAss1.width + (subAss2.width - subAss1.width) * ratio);
													string srtE = string.Format("{0:f3}", subAss1.outElevation + (subAss2.outElevation - subAss1.outElevation) * ratio);
													listLeftW[idxW] = srtW;
													listLeftE[idxW] = srtE;
												}
												else
												{
													idxW = vecRight.IndexOf(subAss1.name);								
													if (idxW >= 0)
													{
														subAss1.init();
														subAss2.init();
														string srtW = string.Format("{0:f3}", subAss1.width + (subAss2.width - subAss1.width) * ratio);
														string srtE = string.Format("{0:f3}", subAss1.outElevation + (subAss2.outElevation - subAss1.outElevation) * ratio);
														listRightW[idxW] = srtW;
														listRightE[idxW] = srtE;
													}
													else
													{
														idxW = vecMiddle.IndexOf(subAss1.name);
														if (idxW >= 0)
														{
															subAss1.init();
															subAss2.init();
															string srtW = string.Format("{0:f3}", subAss1.width + (subAss2.width - subAss1.width) * ratio);
															srtMiddleW = srtW;
														}
													}
												}
											}
										}
										// Left cells are written from the last list entry to the
										// first, so the column holding W1 comes first as in the
										// header; right cells keep list order, which starts at the
										// highest number.
										srHTML.WriteLine("<tr>");
                                        srHTML.WriteLine("<td align=center>" + srtStation + "</td>");
                                        srHTML.WriteLine("<td align=center>" + srtFG + "</td>");
                                        srHTML.WriteLine("<td align=center>" + srtEG + "</td>");
                                        srHTML.WriteLine("<td align=center>" + srtCut + "</td>");
                                        srHTML.WriteLine("<td align=center>" + srtFill + "</td>");
										for (int i=listLeftW.Count - 1;i >= 0;i--)
										{
                                            srHTML.WriteLine("<td align=center>" + listLeftW[i] + "</td>");
										}
										if (srtMiddleW != null)
										{
                                            srHTML.WriteLine("<td align=center>" + srtMiddleW + "</td>");
                                        }
										for (int i=0;i < listRightW.Count;i++)
										{
                                            srHTML.WriteLine("<td align=center>" + listRightW[i] + "</td>");
										}							
										for (int i=listLeftE.Count - 1;i >= 0;i--)
										{
                                            srHTML.WriteLine("<td align=center>" + listLeftE[i] + "</td>");
										}
										for (int i=0;i < listRightE.Count;i++)
										{
                                            srHTML.WriteLine("<td align=center>" + listRightE[i] + "</td>");
										}
                                        srHTML.WriteLine("</tr>");
									}
								}
							}
						}
					}
                    srHTML.WriteLine("</tr></b>");
                    srHTML.Write("</table><br>");
				}	
			}

			// Resets the bar to its minimum once every table is written.
			CreatingReportProgressBar.Value = 1;

            srHTML.Write("</Body></HTML>");
			}
			finally
			{
				srHTML.Close();
			}
		}

		/// <summary>
		/// Shows the AutoCAD save dialog with a default name and the html extension. On OK both the
		/// text box and m_strSaveFileName take the chosen file. Focusing the box means its
		/// Validating check runs when focus next leaves it.
		/// </summary>
		private void SaveTo_Click(object sender, System.EventArgs e)
		{
			Autodesk.AutoCAD.Windows.SaveFileDialog acSaveFileDialog = new Autodesk.AutoCAD.Windows.SaveFileDialog(Properties.Resources.str_Report_SaveAs,
				"TopPavementReprot", "html", string.Empty, 
				default(Autodesk.AutoCAD.Windows.SaveFileDialog.SaveFileDialogFlags));

			DialogResult result = acSaveFileDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				SaveFileNameBox.Text = acSaveFileDialog.Filename;
				SaveFileNameBox.Focus();
				m_strSaveFileName = acSaveFileDialog.Filename;
			}	
		}

		/// <summary>
		/// KeyPreview is set on the form, so this sees the key whichever control has focus.
		/// </summary>
		private void ExportPavementTableUI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)27)	
				this.Close();	// escape key was pressed
		}

		/// <summary>
		/// Closing the form ends the modal ShowDialog call in ExportPavementElevation.
		/// </summary>
		private void DoneButton_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void Help_Click(object sender, System.EventArgs e)
		{
			Utilities.OpenPDFPage1();		
		}

		/// <summary>
		/// Opening for append also creates an empty file when none exists, and GenerateHTMLFile
		/// later deletes and rewrites it. e.Cancel is never set, so focus always leaves the box.
		/// </summary>
		private void SaveFileNameBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			m_strSaveFileName = SaveFileNameBox.Text;

			bool needFixPath = false;
			try
			{
				// The typed path is checked by opening the file for appending, which keeps an
				// existing file as it is. A missing directory, a malformed path or an IO failure
				// reverts to the default TEMP path.
				System.IO.StreamWriter srHTML = new System.IO.StreamWriter(m_strSaveFileName, true);
				srHTML.Close();		
			}
			catch (System.IO.DirectoryNotFoundException)
			{
				BelriRio.C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);			
				SetDefaultPath();
				needFixPath = true;
			}
			catch (System.ArgumentException)
			{
				BelriRio.C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFilePath);			
				SetDefaultPath();
				needFixPath = true;
			}		
			catch (System.IO.IOException)
			{
				C13NApplication.MessageBox("An IO exception has been thrown!\n");
				SetDefaultPath();
				needFixPath = true;
			}

			// Only a path that opened successfully goes through CheckForHTMLFileName. Its result
			// is stored in the field, while the text box keeps what the user typed.
			if (!needFixPath)
				m_strSaveFileName = Utilities.CheckForHTMLFileName(m_strSaveFileName);
		}
	}
}
