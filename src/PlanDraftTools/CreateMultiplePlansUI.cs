/*
 * Lets the user pick a corridor and one viewframe polyline, then gathers every lightweight
 * polyline on that frame's layer that passes validation and lists each one with its start and end
 * station. The start and end cells of each row hold an embedded text box and a pick button, and
 * edits or picks write back into the matching entry of CommonFunctions.viewframe_line_pairs by row
 * index. On Create, each checked row reopens the saved drawing, saves a copy named after the
 * corridor text and the two stations, rebinds the shared CommonFunctions state by handle and calls
 * CreateOnePlan. Most state lives in static CommonFunctions fields, so call order matters:
 * FindViewframes must fill the pairs before the list rows are built, and list row i must stay
 * aligned with pair i.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using BelriRio.Lib;

namespace BelriRio.PlanDraftTools
{
	public class CreateMultiplePlansUI : Form
	{
		/// <summary>
		/// Records a pick button's tab index with its list row and column (2 for start buttons, 4
		/// for end buttons).
		/// </summary>
		internal class TabIndex_Row_Col
		{
			private int tabindex;

			private int row;

			private int col;

			public int TabIndex
			{
				get
				{
					return tabindex;
				}
				set
				{
					tabindex = value;
				}
			}

			public int Row
			{
				get
				{
					return row;
				}
				set
				{
					row = value;
				}
			}

			public int Col
			{
				get
				{
					return col;
				}
				set
				{
					col = value;
				}
			}

			public TabIndex_Row_Col(int tabindex, int row, int col)
			{
				this.tabindex = tabindex;
				this.row = row;
				this.col = col;
			}
		}

		/// <summary>
		/// Handle of the viewframe picked in Run; CommonFunctions.viewframe is overwritten later by
		/// FindViewframes.
		/// </summary>
		private Handle viewframe_handle;

		private ArrayList DataBag = new ArrayList();

		/// <summary>
		/// Two slots per list row (start at row*2, end at row*2+1). AddItemToListview sizes these
		/// two arrays to the number of rows.
		/// </summary>
		private Button[] buttons = new Button[100];

		/// <summary>
		/// Same layout as buttons: the start station box sits at row*2 and the end box at row*2+1,
		/// and each Validating handler finds its partner box this way.
		/// </summary>
		private TextBox[] text_boxex = new TextBox[100];

		/// <summary>
		/// Listview_AddControls appends one entry per row for the start button;
		/// End_TabIndex_Row_Col_Collection does the same for the end button.
		/// </summary>
		private ArrayList Start_TabIndex_Row_Col_Collection = new ArrayList();

		private ArrayList End_TabIndex_Row_Col_Collection = new ArrayList();

		private IContainer components;

		private Button SaveTo;

		private Button Help;

		private Button btnCancel;

		private Button CreateButton;

		private TextBox SaveFileNameBox;

		private CheckBox WipeoutCheckBox;

		private CheckBox TrimCheckBox;

		internal ListViewEx PlanListView;

		private ColumnHeader ViewFrames;

		private ColumnHeader StartStation;

		private ColumnHeader EndStation;

		private ColumnHeader select_start_button;

		private ColumnHeader select_end_button;

		private ProgressBar CreatingProgressBar;

		private CheckBox DrawBreakLineCheckBox;

		private CheckBox RotatePlanCheckBox;

		private GroupBox groupBox1;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label label1;

		private TextBox CorridorNameTextBox;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label4;

		private FolderBrowserDialog PlanfolderBrowserDialog;

		public CreateMultiplePlansUI()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds a new form for each call and runs the pick-then-dialog flow.
		/// </summary>
		public static void CreateMultiplePlans()
		{
			CreateMultiplePlansUI createMultiplePlansUI = new CreateMultiplePlansUI();
			createMultiplePlansUI.Run();
		}

		/// <summary>
		/// Returns at once unless the corridor prompt returns OK. Exceptions thrown inside the
		/// transaction are swallowed, and the transaction is always disposed.
		/// </summary>
		public void Run()
		{
			ObjectId entityId;
			if (PromptEntity.GetCorridor(out entityId) != PromptStatus.OK)
			{
				return;
			}
			Database workingDatabase = HostApplicationServices.WorkingDatabase;
			Transaction transaction = workingDatabase.TransactionManager.StartTransaction();
			try
			{
				// Stored in the shared static field because every later CommonFunctions call works
				// on it.
				CommonFunctions.corridor = (Corridor)transaction.GetObject(entityId, OpenMode.ForRead);
				if (CommonFunctions.corridor != null)
				{
					// Keeps prompting until a frame validates or the pick returns null; each
					// invalid pick shows a warning and prompts again.
					while ((CommonFunctions.viewframe = Utilities.PickPolyLine(BelriRio.Properties.Resources.PromptFor + CommonFunctions.corridor.Name + BelriRio.Properties.Resources.PromptPickViewframe)) != null)
					{
						if (CommonFunctions.ValidateCorridorAndViewframe())
						{
							if (CommonFunctions.viewframe == null)
							{
								break;
							}
							viewframe_handle = CommonFunctions.viewframe.Handle;
							CommonFunctions.FindRelativeAlignment();
							CommonFunctions.AddExtraLayers();
							// Set before the dialog opens because the pick handlers and
							// CreateButton_Click format stations with these settings.
							CommonFunctions.station_settings = C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings;
							// Replaces CommonFunctions.viewframe with each polyline it examines
							// and fills the list rows.
							FindViewframes();
							string path = C13NApplication.AeccXDocument.Path;
							PlanfolderBrowserDialog.SelectedPath = path;
							SaveFileNameBox.Text = path;
							Text = string.Format(BelriRio.Properties.Resources.strCreateMultiplePlanUITitle, CommonFunctions.corridor.Name);
							CorridorNameTextBox.Text = CommonFunctions.corridor.Name;
							// Modal, so the read transaction stays open until the dialog closes
							// and is committed afterwards.
							ShowDialog();
							break;
						}
						C13NApplication.MessageBox(BelriRio.Properties.Resources.PromptWrongViewframe, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				transaction.Commit();
			}
			catch (System.Exception)
			{
			}
			finally
			{
				transaction.Dispose();
			}
		}

		/// <summary>
		/// Resizes both control arrays to two slots per pair and adds one list row per pair in
		/// order, so row i always refers to pair i. The blank subitems supply the cells whose
		/// Bounds the embedded controls copy.
		/// </summary>
		private void AddItemToListview()
		{
			buttons = new Button[CommonFunctions.viewframe_line_pairs.Count * 2];
			text_boxex = new TextBox[CommonFunctions.viewframe_line_pairs.Count * 2];
			int row = 0;
			for (int i = 0; i < CommonFunctions.viewframe_line_pairs.Count; i++)
			{
				CommonFunctions.viewframe_l1_l2_station1_station2 linePair = (CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i];
				// For the third pair the label is the NameViewframe resource followed by "-(3)".
				ListViewItem listViewItem = new ListViewItem(BelriRio.Properties.Resources.NameViewframe + "-(" + Convert.ToString(i + 1) + ")");
				listViewItem.Checked = linePair.Selected;
				listViewItem.SubItems.Add(" ");
				listViewItem.SubItems.Add(" ");
				listViewItem.SubItems.Add(" ");
				listViewItem.SubItems.Add(" ");
				listViewItem.SubItems.Add(" ");
				PlanListView.Items.Add(listViewItem);
				Listview_AddControls(row);
				row++;
			}
		}

		/// <summary>
		/// Each row owns tab indexes row*4+1 to row*4+4, so subtracting 1 and dividing by 4 gives
		/// the row. For example, row 2's end button has tab 12, and (12-1)/4 = 2.
		/// </summary>
		private int FindButtonRow(Button button)
		{
			return (button.TabIndex - 1) / 4;
		}

		/// <summary>
		/// Same mapping for any embedded control: row 2's start box has tab 9, and (9-1)/4 = 2.
		/// </summary>
		private int FindControlRow(Control control)
		{
			return (control.TabIndex - 1) / 4;
		}

		/// <summary>
		/// Hides the dialog while a line is picked in the editor. If no line is picked, the row is
		/// left unchanged; otherwise the line, its handle and its station go into the row's pair,
		/// and the start box at row*2 shows the formatted station.
		/// </summary>
		private void button_pickstartstation_Click(object sender, EventArgs e)
		{
			EditorUserInteraction editorUserInteraction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this);
			int row = FindButtonRow((Button)sender);
			Autodesk.AutoCAD.DatabaseServices.Line line = Utilities.PickLine(BelriRio.Properties.Resources.PromptPickStartStationLine);
			if (line != null)
			{
				((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).L1 = line;
				((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).L1_Handle = line.Handle;
				((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).Station1 = CommonFunctions.LineToStation(line);
				text_boxex[row * 2].Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).Station1);
			}
			editorUserInteraction.Dispose();
		}

		/// <summary>
		/// Mirrors the start handler for the end line, writing L2, L2_Handle and Station2 and
		/// updating the box at row*2+1.
		/// </summary>
		private void button_pickendstation_Click(object sender, EventArgs e)
		{
			EditorUserInteraction editorUserInteraction = C13NApplication.ActiveAcadEditor.StartUserInteraction(this);
			int row = FindButtonRow((Button)sender);
			Autodesk.AutoCAD.DatabaseServices.Line line = Utilities.PickLine(BelriRio.Properties.Resources.PromptPickEndStationLine);
			if (line != null)
			{
				((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).L2 = line;
				((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).L2_Handle = line.Handle;
				((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).Station2 = CommonFunctions.LineToStation(line);
				text_boxex[row * 2 + 1].Text = Utilities.DoubleToStationString(CommonFunctions.station_settings, ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).Station2);
			}
			editorUserInteraction.Dispose();
		}

		/// <summary>
		/// Creates four controls per row in column order: start box (column 1, tab row*4+1), start
		/// button (2, +2), end box (3, +3) and end button (4, +4). FindButtonRow and FindControlRow
		/// depend on this tab numbering. Initial text comes from the alignment's station string
		/// with equations, while picks later use DoubleToStationString.
		/// </summary>
		private void Listview_AddControls(int row)
		{
			text_boxex[row * 2] = new TextBox();
			text_boxex[row * 2].Bounds = PlanListView.Items[row].SubItems[1].Bounds;
			text_boxex[row * 2].TextAlign = HorizontalAlignment.Center;
			text_boxex[row * 2].Text = CommonFunctions.current_alignment.GetStationStringWithEquations(((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).Station1);
			text_boxex[row * 2].TabIndex = row * 4 + 1;
			text_boxex[row * 2].Validating += StartStationTextBox_Validating;
			PlanListView.AddEmbeddedControl(text_boxex[row * 2], 1, row);
			buttons[row * 2] = new Button();
			buttons[row * 2].ImageAlign = ContentAlignment.MiddleCenter;
			buttons[row * 2].Image = BelriRio.Properties.Resources.AeccBasePickPopup;
			buttons[row * 2].Click += button_pickstartstation_Click;
			buttons[row * 2].TabIndex = row * 4 + 2;
			PlanListView.AddEmbeddedControl(buttons[row * 2], 2, row);
			Start_TabIndex_Row_Col_Collection.Add(new TabIndex_Row_Col(buttons[row * 2].TabIndex, row, 2));
			text_boxex[row * 2 + 1] = new TextBox();
			text_boxex[row * 2 + 1].Bounds = PlanListView.Items[row].SubItems[3].Bounds;
			text_boxex[row * 2 + 1].TextAlign = HorizontalAlignment.Center;
			text_boxex[row * 2 + 1].Text = CommonFunctions.current_alignment.GetStationStringWithEquations(((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[row]).Station2);
			text_boxex[row * 2 + 1].TabIndex = row * 4 + 3;
			text_boxex[row * 2 + 1].Validating += EndStationTextBox_Validating;
			PlanListView.AddEmbeddedControl(text_boxex[row * 2 + 1], 3, row);
			buttons[row * 2 + 1] = new Button();
			buttons[row * 2 + 1].ImageAlign = ContentAlignment.MiddleCenter;
			buttons[row * 2 + 1].Image = BelriRio.Properties.Resources.AeccBasePickPopup;
			buttons[row * 2 + 1].Click += button_pickendstation_Click;
			buttons[row * 2 + 1].TabIndex = row * 4 + 4;
			PlanListView.AddEmbeddedControl(buttons[row * 2 + 1], 4, row);
			End_TabIndex_Row_Col_Collection.Add(new TabIndex_Row_Col(buttons[row * 2 + 1].TabIndex, row, 4));
		}

		/// <summary>
		/// Resets the shared l1 to a new Line and passes it by ref with this box, the row's end box
		/// and true for the start side, then stores l1's handle in the row's pair.
		/// CreateButton_Click treats a stored handle value of 0 or -1 as no line.
		/// </summary>
		private void StartStationTextBox_Validating(object sender, CancelEventArgs e)
		{
			TextBox tb = (TextBox)sender;
			CommonFunctions.l1 = new Autodesk.AutoCAD.DatabaseServices.Line();
			CommonFunctions.ValidatingStationTextBox(ref tb, ref CommonFunctions.l1, text_boxex[FindControlRow((Control)sender) * 2 + 1], true);
			((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[FindControlRow(tb)]).L1_Handle = CommonFunctions.l1.Handle;
		}

		/// <summary>
		/// Mirrors the start validation for l2, passing the row's start box as partner and false
		/// for the end side.
		/// </summary>
		private void EndStationTextBox_Validating(object sender, CancelEventArgs e)
		{
			TextBox tb = (TextBox)sender;
			CommonFunctions.l2 = new Autodesk.AutoCAD.DatabaseServices.Line();
			CommonFunctions.ValidatingStationTextBox(ref tb, ref CommonFunctions.l2, text_boxex[FindControlRow((Control)sender) * 2], false);
			((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[FindControlRow(tb)]).L2_Handle = CommonFunctions.l2.Handle;
		}

		/// <summary>
		/// Selects all lightweight polylines on the picked frame's layer and opens each one for
		/// write. For each frame that passes validation it runs the CommonFunctions sequence, which
		/// leaves its results in shared fields, and snapshots those fields into a new pair. Errors
		/// are written to the editor, and the list is still built from whatever pairs were
		/// collected.
		/// </summary>
		private void FindViewframes()
		{
			Editor mdiActiveEditor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
			// Throwaway checkbox, required only because SetStationValueForL1AndL2 takes one by
			// ref.
			CheckBox checkBox = new CheckBox();
			Database workingDatabase = HostApplicationServices.WorkingDatabase;
			Transaction transaction = workingDatabase.TransactionManager.StartTransaction();
			// DXF group 0 filters by entity type and 8 by layer, so every lightweight polyline on
			// the picked frame's layer is collected.
			Autodesk.AutoCAD.DatabaseServices.TypedValue[] filterValues = new Autodesk.AutoCAD.DatabaseServices.TypedValue[2]
			{
				new Autodesk.AutoCAD.DatabaseServices.TypedValue(0, "LWPOLYLINE"),
				new Autodesk.AutoCAD.DatabaseServices.TypedValue(8, CommonFunctions.viewframe.Layer)
			};
			try
			{
				SelectionFilter filter = new SelectionFilter(filterValues);
				PromptSelectionResult promptSelectionResult = mdiActiveEditor.SelectAll(filter);
				SelectionSet selectionSet = promptSelectionResult.Value;
				// Cleared so the list holds only this selection. The selection index i stored in
				// each pair can differ from its list position when frames fail validation.
				CommonFunctions.viewframe_line_pairs.Clear();
				if (selectionSet != null)
				{
					for (int i = 0; i < selectionSet.Count; i++)
					{
						CommonFunctions.viewframe = (Autodesk.AutoCAD.DatabaseServices.Polyline)transaction.GetObject(selectionSet[i].ObjectId, OpenMode.ForWrite);
						if (CommonFunctions.ValidateCorridorAndViewframe())
						{
							// Each call reads state left by the previous ones.
							// SetStationValueForL1AndL2 runs again after
							// FindTwoMatchlinesForCurrentViewframe so the stations reflect any
							// matchlines it found.
							CommonFunctions.SetRotateViewframeAndRotationAngle();
							CommonFunctions.SetStartPointOfCurrentAlignmentInViewframe();
							CommonFunctions.FindLongAndShortSidesForViewframe();
							CommonFunctions.FindL1AndL2ForViewframe();
							CommonFunctions.SetStationValueForL1AndL2(ref checkBox);
							CommonFunctions.FindTwoMatchlinesForCurrentViewframe();
							CommonFunctions.SetStationValueForL1AndL2(ref checkBox);
							// Handle(-1) marks a missing line; CreateButton_Click checks for it
							// before resolving L1 and L2.
							CommonFunctions.viewframe_l1_l2_station1_station2 linePair = new CommonFunctions.viewframe_l1_l2_station1_station2(CommonFunctions.viewframe, CommonFunctions.viewframe.Handle, CommonFunctions.l1, CommonFunctions.l2, (CommonFunctions.l1 == null) ? new Handle(-1L) : CommonFunctions.l1.Handle, (CommonFunctions.l2 == null) ? new Handle(-1L) : CommonFunctions.l2.Handle, CommonFunctions.station1, CommonFunctions.station2, i, true, CommonFunctions.viewframe_rotationangle, CommonFunctions.p, CommonFunctions.rotated_viewframe_MinX, CommonFunctions.rotated_viewframe_MinY, CommonFunctions.rotated_viewframe_MaxX, CommonFunctions.rotated_viewframe_MaxY, CommonFunctions.BasePoint, CommonFunctions.bStartPointOfCurrentAlignmentInViewframe);
							CommonFunctions.viewframe_line_pairs.Add(linePair);
						}
					}
				}
				transaction.Commit();
			}
			catch (System.Exception ex)
			{
				C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
			}
			finally
			{
				transaction.Dispose();
			}
			// Runs outside the try, so rows are built even after a failure.
			AddItemToListview();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// For each checked row, reopens the saved source drawing and saves it as folder\ +
		/// corridor text + start station + "-" + end station + ".dwg" in 2007 format. With stations
		/// formatted as S1 and S2 and the name Main, the file is Main S1-S2 joined without spaces,
		/// as MainS1-S2.dwg. It then looks up the stored handles in the active database, rebuilds
		/// the shared state, draws the plan and saves, and closes the form after the last row.
		/// </summary>
		private void CreateButton_Click(object sender, EventArgs e)
		{
			CreatingProgressBar.Show();
			string sourcePath = C13NApplication.AeccXDocument.Path + "\\" + C13NApplication.AeccXDocument.Name;
			// Saves first so each reopened copy includes the current drawing state.
			if (!C13NApplication.AeccXDocument.Saved)
			{
				C13NApplication.AeccXDocument.Save();
			}
			// The handle is kept rather than the object because ObjectIds do not carry between
			// opened databases, while handles stay the same in a saved copy of the drawing.
			Handle corridor_Handle = CommonFunctions.corridor.Handle;
			Corridor corridor = (Corridor)CommonFunctions.corridor.Clone();
			for (int i = 0; i < PlanListView.Items.Count; i++)
			{
				if (PlanListView.Items[i].Checked)
				{
					IAeccDocument aeccDocument = (AeccDocument)C13NApplication.AeccXDocuments.Open(sourcePath, false, null);
					aeccDocument.SaveAs(SaveFileNameBox.Text + "\\" + CorridorNameTextBox.Text + Utilities.DoubleToStationString(CommonFunctions.station_settings, ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).Station1) + "-" + Utilities.DoubleToStationString(CommonFunctions.station_settings, ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).Station2) + ".dwg", (object)Autodesk.AutoCAD.Interop.Common.AcSaveAsType.ac2007_dwg, null);
					CommonFunctions.SetCorridor(C13NApplication.ActiveAcadDatabase.GetObjectId(false, corridor_Handle, 0));
					CommonFunctions.SetViewframe(C13NApplication.ActiveAcadDatabase.GetObjectId(false, ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).Viewframe_Handle, 0));
					CommonFunctions.FindLongAndShortSidesForViewframe();
					CommonFunctions.FindRelativeAlignment();
					CommonFunctions.SetRotateViewframeAndRotationAngle();
					// Both -1 (not found) and 0 mean no line, and l1 is cleared so CreateOnePlan
					// does not reuse the previous row's line.
					if (((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).L1_Handle.Value != -1 && ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).L1_Handle.Value != 0L)
					{
						CommonFunctions.SetL1(C13NApplication.ActiveAcadDatabase.GetObjectId(false, ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).L1_Handle, 0));
					}
					else
					{
						CommonFunctions.l1 = null;
					}
					if (((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).L2_Handle.Value != -1 && ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).L2_Handle.Value != 0L)
					{
						CommonFunctions.SetL2(C13NApplication.ActiveAcadDatabase.GetObjectId(false, ((CommonFunctions.viewframe_l1_l2_station1_station2)CommonFunctions.viewframe_line_pairs[i]).L2_Handle, 0));
					}
					else
					{
						CommonFunctions.l2 = null;
					}
					CommonFunctions.CreateOnePlan(WipeoutCheckBox.Checked, TrimCheckBox.Checked, DrawBreakLineCheckBox.Checked, RotatePlanCheckBox.Checked, ref CreatingProgressBar);
					C13NApplication.AeccXDocument.Save();
				}
			}
			Close();
		}

		private void Help_Click(object sender, EventArgs e)
		{
			Utilities.OpenPDFPage1();
		}

		/// <summary>
		/// Changes the output folder only when the dialog returns OK.
		/// </summary>
		private void SaveTo_Click(object sender, EventArgs e)
		{
			if (PlanfolderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				SaveFileNameBox.Text = PlanfolderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// Checks only text the user actually edited. A name that fails ValidateFileName, or any
		/// exception from it, shows an error and restores the corridor name. The event is not
		/// cancelled, so focus can still leave the box.
		/// </summary>
		private void CorridorNameTextBox_Validating(object sender, CancelEventArgs e)
		{
			if (((TextBox)sender).Modified)
			{
				try
				{
					if (!Utilities.ValidateFileName(CorridorNameTextBox.Text))
					{
						throw new System.Exception();
					}
				}
				catch (System.Exception)
				{
					C13NApplication.MessageBox(BelriRio.Properties.Resources.ErrorInvalidFileName);
					CorridorNameTextBox.Text = CommonFunctions.corridor.Name;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. All four option boxes start checked, and the list's CheckBoxes setting
		/// supplies the per-row Checked state that CreateButton_Click reads. The progress bar range
		/// is 0 to 10000 with a step of 20.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(CreateMultiplePlansUI));
			SaveTo = new System.Windows.Forms.Button();
			Help = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			CreateButton = new System.Windows.Forms.Button();
			SaveFileNameBox = new System.Windows.Forms.TextBox();
			WipeoutCheckBox = new System.Windows.Forms.CheckBox();
			TrimCheckBox = new System.Windows.Forms.CheckBox();
			PlanListView = new BelriRio.PlanDraftTools.ListViewEx();
			ViewFrames = new System.Windows.Forms.ColumnHeader();
			StartStation = new System.Windows.Forms.ColumnHeader();
			select_start_button = new System.Windows.Forms.ColumnHeader();
			EndStation = new System.Windows.Forms.ColumnHeader();
			select_end_button = new System.Windows.Forms.ColumnHeader();
			CreatingProgressBar = new System.Windows.Forms.ProgressBar();
			DrawBreakLineCheckBox = new System.Windows.Forms.CheckBox();
			RotatePlanCheckBox = new System.Windows.Forms.CheckBox();
			groupBox1 = new System.Windows.Forms.GroupBox();
			CorridorNameTextBox = new System.Windows.Forms.TextBox();
			label4 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			PlanfolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			groupBox1.SuspendLayout();
			SuspendLayout();
			componentResourceManager.ApplyResources(SaveTo, "SaveTo");
			SaveTo.Image = global::BelriRio.Properties.Resources.FileSelection;
			SaveTo.Name = "SaveTo";
			SaveTo.UseVisualStyleBackColor = true;
			SaveTo.Click += new System.EventHandler(SaveTo_Click);
			componentResourceManager.ApplyResources(Help, "Help");
			Help.Name = "Help";
			Help.UseVisualStyleBackColor = true;
			Help.Click += new System.EventHandler(Help_Click);
			componentResourceManager.ApplyResources(btnCancel, "btnCancel");
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Name = "btnCancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(CancelButton_Click);
			componentResourceManager.ApplyResources(CreateButton, "CreateButton");
			CreateButton.Name = "CreateButton";
			CreateButton.UseVisualStyleBackColor = true;
			CreateButton.Click += new System.EventHandler(CreateButton_Click);
			componentResourceManager.ApplyResources(SaveFileNameBox, "SaveFileNameBox");
			SaveFileNameBox.Name = "SaveFileNameBox";
			componentResourceManager.ApplyResources(WipeoutCheckBox, "WipeoutCheckBox");
			WipeoutCheckBox.Checked = true;
			WipeoutCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			WipeoutCheckBox.Name = "WipeoutCheckBox";
			WipeoutCheckBox.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(TrimCheckBox, "TrimCheckBox");
			TrimCheckBox.Checked = true;
			TrimCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			TrimCheckBox.Name = "TrimCheckBox";
			TrimCheckBox.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(PlanListView, "PlanListView");
			PlanListView.CheckBoxes = true;
			PlanListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[5]
			{
				ViewFrames,
				StartStation,
				select_start_button,
				EndStation,
				select_end_button
			});
			PlanListView.GridLines = true;
			PlanListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			PlanListView.Name = "PlanListView";
			PlanListView.UseCompatibleStateImageBehavior = false;
			PlanListView.View = System.Windows.Forms.View.Details;
			componentResourceManager.ApplyResources(ViewFrames, "ViewFrames");
			componentResourceManager.ApplyResources(StartStation, "StartStation");
			componentResourceManager.ApplyResources(select_start_button, "select_start_button");
			componentResourceManager.ApplyResources(EndStation, "EndStation");
			componentResourceManager.ApplyResources(select_end_button, "select_end_button");
			componentResourceManager.ApplyResources(CreatingProgressBar, "CreatingProgressBar");
			CreatingProgressBar.Maximum = 10000;
			CreatingProgressBar.Name = "CreatingProgressBar";
			CreatingProgressBar.Step = 20;
			componentResourceManager.ApplyResources(DrawBreakLineCheckBox, "DrawBreakLineCheckBox");
			DrawBreakLineCheckBox.Checked = true;
			DrawBreakLineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			DrawBreakLineCheckBox.Name = "DrawBreakLineCheckBox";
			DrawBreakLineCheckBox.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(RotatePlanCheckBox, "RotatePlanCheckBox");
			RotatePlanCheckBox.Checked = true;
			RotatePlanCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			RotatePlanCheckBox.Name = "RotatePlanCheckBox";
			RotatePlanCheckBox.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Controls.Add(CorridorNameTextBox);
			groupBox1.Controls.Add(SaveFileNameBox);
			groupBox1.Controls.Add(label4);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(SaveTo);
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			componentResourceManager.ApplyResources(CorridorNameTextBox, "CorridorNameTextBox");
			CorridorNameTextBox.Name = "CorridorNameTextBox";
			CorridorNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(CorridorNameTextBox_Validating);
			componentResourceManager.ApplyResources(label4, "label4");
			label4.Name = "label4";
			componentResourceManager.ApplyResources(label3, "label3");
			label3.Name = "label3";
			componentResourceManager.ApplyResources(label2, "label2");
			label2.Name = "label2";
			componentResourceManager.ApplyResources(label1, "label1");
			label1.Name = "label1";
			componentResourceManager.ApplyResources(PlanfolderBrowserDialog, "PlanfolderBrowserDialog");
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(groupBox1);
			base.Controls.Add(CreateButton);
			base.Controls.Add(RotatePlanCheckBox);
			base.Controls.Add(DrawBreakLineCheckBox);
			base.Controls.Add(btnCancel);
			base.Controls.Add(CreatingProgressBar);
			base.Controls.Add(Help);
			base.Controls.Add(PlanListView);
			base.Controls.Add(WipeoutCheckBox);
			base.Controls.Add(TrimCheckBox);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "CreateMultiplePlansUI";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
