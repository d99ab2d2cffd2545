/*
 * Shows a modal dialog that collects sampling options in a property grid and then adds sample
 * lines along a chosen alignment to one of its sample line groups. CreateSampleLines builds the
 * form, ReadFromCurrentFile fills the alignment list, and then the dialog is shown. While the
 * dialog is open, the PropertyBag GetValue and SetValue callbacks read and write the string fields
 * below, parse them into the matching double fields, and switch rows between read-only and
 * editable. On OK, CreateSampleLine either gathers stations into station_array (from increments,
 * horizontal geometry points, arc midpoints and surface grade breaks), removes duplicates and adds
 * one sample line per station, or reads stations line by line from a text file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using Autodesk.Civil.DatabaseServices;
using Autodesk.AECC.Interop.Land;

using HelperClasses;

using BelriRio.Lib;

namespace BelriRio
{
	public class GenerateTheSampleLinesUI : System.Windows.Forms.Form
	{

		/// <summary>
		/// Scratch reference that ReadAlignmentSite overwrites for each sited alignment it adds to
		/// alignment_array.
		/// </summary>
		AeccAlignment alignment;
		/// <summary>
		/// Alignment that every station calculation, group lookup and sample line insertion works
		/// on. It is set by Utilities.SetDefaultAlignment through a ref argument and later by
		/// GetSelectedAlignment.
		/// </summary>
		AeccAlignment current_alignment;
		/// <summary>
		/// Group that receives the sample lines. It is chosen by matching display names in
		/// UpdateSampleLineGroupComboBox and in SampleLineGroupComboBox_SelectedIndexChanged.
		/// </summary>
		AeccSampleLineGroup current_samplelinegroup;
		/// <summary>
		/// Group most recently added through CreateSampleLineGroupButton_Click; only its
		/// description is set through this field.
		/// </summary>
		AeccSampleLineGroup new_samplelinegroup;
		/// <summary>
		/// Surface found by display name during CreateSampleLine; it is null when no surface
		/// carries the name held in the surface field.
		/// </summary>
		AeccSurface current_surface;
		/// <summary>
		/// Temporary existing-ground profile built from current_surface so its tangent grades can
		/// be compared; it is removed from the alignment after the scan.
		/// </summary>
		AeccProfile current_profile;
		/// <summary>
		/// Bag shown in SampleLinesPropertyGrid. Its rows hold no values of their own, because
		/// every read and write goes through the GetValue and SetValue callbacks.
		/// </summary>
		PropertyBag SampleLinePropertyBag;
		/// <summary>
		/// Raw (equation-free) stations behind the Start Station and End Station rows, as returned
		/// by StationEquationHelper.GetRawStationFromDerived or read straight from the alignment.
		/// </summary>
		double start_station_value;
		double end_station_value;
		/// <summary>
		/// Parsed copies of the swath width and increment strings, refreshed by GetValue and parsed
		/// again in CreateSampleLine before use.
		/// </summary>
		double left_swath_width_value;
		double right_swath_width_value;
		double increment_value;
		/// <summary>
		/// Defaults to false, so the Surface and Maximum slope change rows start read-only, which
		/// matches their ReadOnlyAttribute.Yes in the constructor.
		/// </summary>
		bool at_surface_slope_change_point;
		/// <summary>
		/// Angle that StringToAngle returns for maximum_slope_change, where -1 is treated as
		/// invalid. CreateSampleLine divides it by 180 and multiplies by pi, so it is handled as
		/// degrees before that step.
		/// </summary>
		double maximum_slope_change_value;
        /// <summary>
        /// When true, CreateSampleLine ignores all station range and sampling rows and reads
        /// stations from file_name instead.
        /// </summary>
        bool at_the_imported_station_file;

		string file_name;
		/// <summary>
		/// Effective station range for the current OK press: either the whole alignment or the
		/// user's raw start and end stations. AddStationForArc and the filters in CreateSampleLine
		/// compare against it.
		/// </summary>
		double StartStation;
        double EndStation;
		/// <summary>
		/// Both are read from the document settings in ReadFromCurrentFile; insertion reads the
		/// name template again directly from the settings.
		/// </summary>
		AeccSettingsSampleLine sampleline_settings;
		AeccPropertyString property_string;

        /// <summary>
        /// Holds what CreateSampleLineGroupUI returns. A null SampleLineGroup_Name means no group
        /// is created.
        /// </summary>
        SampleLineGroupProperties sampleline_group_properties = new SampleLineGroupProperties();
        /// <summary>
        /// AeccAlignment objects in the same order as the AlignmentComboBox entries (sited
        /// alignments first, then siteless ones), so a display name can be mapped back to its
        /// object.
        /// </summary>
        ArrayList alignment_array = new ArrayList();

		/// <summary>
		/// First group plot style in the document, passed to SampleLineGroups.Add; it stays null if
		/// the document has none.
		/// </summary>
		AeccGroupPlotStyle GPS;
		/// <summary>
		/// Boxed doubles collected for one OK press. ExcludeDuplicateSampleLine replaces repeats
		/// with NaN instead of removing them.
		/// </summary>
		ArrayList station_array = new ArrayList();
    private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.PropertyGrid SampleLinesPropertyGrid;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button PickAlignment;
		private System.Windows.Forms.ComboBox AlignmentComboBox;
		private System.Windows.Forms.ComboBox SampleLineGroupComboBox;
		private System.Windows.Forms.Button CreateSampleLineGroupButton;
		private System.Windows.Forms.Button Help;
		/// <summary>
		/// Initial row values; the property grid shows these fields, not the defaults passed to
		/// each PropertySpec.
		/// </summary>
		bool from_alignment_start = true;
		string start_station = "0+00.00'";
		bool to_alignment_end = true;
		string end_station = "0+00.00'";
		string left_swath_width = "30.000";
		string right_swath_width = "30.000";
		string increment = "50.000";
		bool at_horizontal_geometry_points = true;
		bool at_midpoint_of_arc_curve = true;
		string surface = "Surface";
		string maximum_slope_change = BelriRio.Properties.Resources.str_GenerateTheSampleLineUI_ThirtyDMS;

		public GenerateTheSampleLinesUI()
		{
            InitializeComponent();

			// Init the PropertyBag
			SampleLinePropertyBag = new PropertyBag();
			// Without these handlers the grid would have no way to read or store values, since the
			// bag keeps none itself.
			SampleLinePropertyBag.GetValue +=new PropertySpecEventHandler(this.SampleLinesPropertyGrid_GetValue);
			SampleLinePropertyBag.SetValue +=new PropertySpecEventHandler(this.SampleLinesPropertyGrid_SetValue);

			// Each PropertySpec takes a resource-based name, a type, a category, a description and
			// a default value. The name is also the key that GetValue, SetValue and
			// Properties.IndexOf match on.
			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameFromAlignmentStart, "System.Boolean", Properties.Resources.NameStationRange, "From alignment start", this.from_alignment_start));

			PropertySpec prop = new PropertySpec(Properties.Resources.NameStartStation, typeof(string), Properties.Resources.NameStationRange, "Start Station", this.start_station);
			// Locked while from_alignment_start is true; SetValue unlocks the row when that flag
			// is cleared.
			prop.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			SampleLinePropertyBag.Properties.Add(prop);

			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameToAlignmentEnd, "System.Boolean", Properties.Resources.NameStationRange, "To alignment end", this.to_alignment_end));

			prop = new PropertySpec(Properties.Resources.NameEndStation, typeof(string), Properties.Resources.NameStationRange, "End Station", this.end_station);
			prop.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			SampleLinePropertyBag.Properties.Add(prop);

			// The displayed value comes from left_swath_width through GetValue, not from the
			// default string given here.
			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameLeftSwathWidth, typeof(string), Properties.Resources.NameSwathWidth, "Left swath width", "0.00'"));

			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameRightSwathWidth, typeof(string), Properties.Resources.NameSwathWidth, "Right swath width", "0.00'"));

			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.str_Common_Increment, typeof(string), Properties.Resources.NameSamplingIncrements, "Increment", "0.000'"));

			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameAtHorizontalGeometryPoints, "System.Boolean", Properties.Resources.NameAddtionalSampleControls, "At Horizontal Geometry Points", this.at_horizontal_geometry_points));

			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameAtMidpointOfArcCurve, "System.Boolean", Properties.Resources.NameAddtionalSampleControls, "At midpoint of arc curve", this.at_midpoint_of_arc_curve));

			SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameAtSurfaceSlopeChangePoints, "System.Boolean", Properties.Resources.NameAddtionalSampleControls, "At surface slope change Points", this.at_surface_slope_change_point));

			// The Surface row uses ListBoxEditor as its drop-down editor. It stays read-only until
			// slope-change sampling is switched on.
			prop = new PropertySpec(Properties.Resources.NameSurface, typeof(ListBoxEditor), Properties.Resources.NameAddtionalSampleControls, "Surface", null, typeof(ListBoxEditor), typeof(System.Drawing.Design.UITypeEditor));
			prop.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			SampleLinePropertyBag.Properties.Add(prop);

			prop = new PropertySpec(Properties.Resources.NameMaximumSlopeChange, typeof(string), Properties.Resources.NameAddtionalSampleControls, "Maximum slope change", "30'");
			prop.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			SampleLinePropertyBag.Properties.Add(prop);

            SampleLinePropertyBag.Properties.Add(new PropertySpec(Properties.Resources.NameAtTheImportedStationFile, "System.Boolean", Properties.Resources.NameAddtionalSampleControls, "At the imported station file", this.at_the_imported_station_file));

			// The file name row uses UIFilenameEditor and stays read-only until station-file
			// import is switched on.
			prop = new PropertySpec(Properties.Resources.NameFileName, typeof(UIFilenameEditor), Properties.Resources.NameAddtionalSampleControls, "File Name", null, typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor));
			prop.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			SampleLinePropertyBag.Properties.Add(prop);

			// Assigning SelectedObject makes the grid query every row through
			// SampleLinesPropertyGrid_GetValue.
			SampleLinesPropertyGrid.SelectedObject = SampleLinePropertyBag;


			// Add the available surfaces
			if (BelriRio.C13NApplication.AeccXDocument.Surfaces.Count > 0)
			{
				// This list is used only to sort the names. The alphabetically first non-volume
				// surface becomes the default, and it is null when the drawing has no such surface.
				ListBox lb = new ListBox();
				lb.BeginUpdate();
				foreach(AeccSurface surface in BelriRio.C13NApplication.AeccXDocument.Surfaces)
				{
					// Volume surfaces are left out, using the same filter as ListBoxEditor, so the
					// default surface is always one the drop-down can also show.
					if ((surface.Type != AeccSurfaceType.aeccTinVolumeSurface) && (surface.Type != AeccSurfaceType.aeccGridVolumeSurface))
					{
						lb.Items.Add(surface.DisplayName);
					}
				}
				lb.EndUpdate();
				lb.Sorted = true;
				this.surface = lb.Items.Count > 0 ? (string)lb.Items[0] : null;
			}
			else
			{
				this.surface = null;
			}

		}

		/// <summary>
		/// Releases the designer components container before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-generated layout. Besides placing controls, it wires the click, selection,
		/// KeyPress and Load handlers below, and sets KeyPreview so the form sees key presses
		/// before its child controls.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateTheSampleLinesUI));
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SampleLinesPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.PickAlignment = new System.Windows.Forms.Button();
			this.AlignmentComboBox = new System.Windows.Forms.ComboBox();
			this.SampleLineGroupComboBox = new System.Windows.Forms.ComboBox();
			this.CreateSampleLineGroupButton = new System.Windows.Forms.Button();
			this.Help = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// OK
			// 
			this.OK.AccessibleDescription = null;
			this.OK.AccessibleName = null;
			resources.ApplyResources(this.OK, "OK");
			this.OK.BackgroundImage = null;
			this.OK.Font = null;
			this.OK.Name = "OK";
			this.OK.UseVisualStyleBackColor = true;
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.AccessibleDescription = null;
			this.Cancel.AccessibleName = null;
			resources.ApplyResources(this.Cancel, "Cancel");
			this.Cancel.BackgroundImage = null;
			this.Cancel.Font = null;
			this.Cancel.Name = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// SampleLinesPropertyGrid
			// 
			this.SampleLinesPropertyGrid.AccessibleDescription = null;
			this.SampleLinesPropertyGrid.AccessibleName = null;
			resources.ApplyResources(this.SampleLinesPropertyGrid, "SampleLinesPropertyGrid");
			this.SampleLinesPropertyGrid.BackgroundImage = null;
			this.SampleLinesPropertyGrid.Font = null;
			this.SampleLinesPropertyGrid.Name = "SampleLinesPropertyGrid";
			this.SampleLinesPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.SampleLinesPropertyGrid.ToolbarVisible = false;
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// PickAlignment
			// 
			this.PickAlignment.AccessibleDescription = null;
			this.PickAlignment.AccessibleName = null;
			resources.ApplyResources(this.PickAlignment, "PickAlignment");
			this.PickAlignment.BackgroundImage = null;
			this.PickAlignment.Font = null;
			this.PickAlignment.Image = global::BelriRio.Properties.Resources.AeccBasePickPopup;
			this.PickAlignment.Name = "PickAlignment";
			this.PickAlignment.UseVisualStyleBackColor = true;
			this.PickAlignment.Click += new System.EventHandler(this.PickAlignment_Click);
			// 
			// AlignmentComboBox
			// 
			this.AlignmentComboBox.AccessibleDescription = null;
			this.AlignmentComboBox.AccessibleName = null;
			resources.ApplyResources(this.AlignmentComboBox, "AlignmentComboBox");
			this.AlignmentComboBox.BackgroundImage = null;
			this.AlignmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AlignmentComboBox.Font = null;
			this.AlignmentComboBox.FormattingEnabled = true;
			this.AlignmentComboBox.Name = "AlignmentComboBox";
			this.AlignmentComboBox.SelectedIndexChanged += new System.EventHandler(this.AlignmentComboBox_SelectedIndexChanged);
			// 
			// SampleLineGroupComboBox
			// 
			this.SampleLineGroupComboBox.AccessibleDescription = null;
			this.SampleLineGroupComboBox.AccessibleName = null;
			resources.ApplyResources(this.SampleLineGroupComboBox, "SampleLineGroupComboBox");
			this.SampleLineGroupComboBox.BackgroundImage = null;
			this.SampleLineGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SampleLineGroupComboBox.Font = null;
			this.SampleLineGroupComboBox.FormattingEnabled = true;
			this.SampleLineGroupComboBox.Name = "SampleLineGroupComboBox";
			this.SampleLineGroupComboBox.SelectedIndexChanged += new System.EventHandler(this.SampleLineGroupComboBox_SelectedIndexChanged);
			// 
			// CreateSampleLineGroupButton
			// 
			this.CreateSampleLineGroupButton.AccessibleDescription = null;
			this.CreateSampleLineGroupButton.AccessibleName = null;
			resources.ApplyResources(this.CreateSampleLineGroupButton, "CreateSampleLineGroupButton");
			this.CreateSampleLineGroupButton.BackgroundImage = null;
			this.CreateSampleLineGroupButton.Font = null;
			this.CreateSampleLineGroupButton.Image = global::BelriRio.Properties.Resources.CreateSampleLineGroup;
			this.CreateSampleLineGroupButton.Name = "CreateSampleLineGroupButton";
			this.CreateSampleLineGroupButton.UseVisualStyleBackColor = true;
			this.CreateSampleLineGroupButton.Click += new System.EventHandler(this.CreateSampleLineGroupButton_Click);
			// 
			// Help
			// 
			this.Help.AccessibleDescription = null;
			this.Help.AccessibleName = null;
			resources.ApplyResources(this.Help, "Help");
			this.Help.BackgroundImage = null;
			this.Help.Font = null;
			this.Help.Name = "Help";
			this.Help.UseVisualStyleBackColor = true;
			this.Help.Click += new System.EventHandler(this.Help_Click);
			// 
			// GenerateTheSampleLinesUI
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.Help);
			this.Controls.Add(this.CreateSampleLineGroupButton);
			this.Controls.Add(this.SampleLineGroupComboBox);
			this.Controls.Add(this.PickAlignment);
			this.Controls.Add(this.AlignmentComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SampleLinesPropertyGrid);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GenerateTheSampleLinesUI";
			this.ShowInTaskbar = false;
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GenerateTheSampleLinesUI_KeyPress);
			this.Load += new System.EventHandler(this.GenerateTheSampleLinesUI_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Called by the bag each time the grid needs a row's value; it matches the row by name
		/// against every branch in turn. The swath, increment and slope rows also parse their
		/// string into the matching numeric field as a side effect, so those numbers follow the
		/// last displayed text.
		/// </summary>
		private void SampleLinesPropertyGrid_GetValue(object sender, PropertySpecEventArgs e)
		{
			if (e.Property.Name == Properties.Resources.NameFromAlignmentStart) 
				e.Value = this.from_alignment_start;
			if (e.Property.Name == Properties.Resources.NameStartStation)
				e.Value = this.start_station;

			if (e.Property.Name == Properties.Resources.NameToAlignmentEnd)
				e.Value = this.to_alignment_end;
			if (e.Property.Name == Properties.Resources.NameEndStation)
				e.Value = this.end_station;

			if (e.Property.Name == Properties.Resources.NameLeftSwathWidth)
			{
				e.Value = this.left_swath_width;
				this.left_swath_width_value = Convert.ToDouble(this.left_swath_width);
			}

			if (e.Property.Name == Properties.Resources.NameRightSwathWidth)
			{
				e.Value = this.right_swath_width;
				this.right_swath_width_value = Convert.ToDouble(this.right_swath_width);
			}

			if (e.Property.Name == Properties.Resources.str_Common_Increment)
            {
                e.Value = this.increment;
                this.increment_value = Convert.ToDouble(this.increment);
            }
            
			if (e.Property.Name == Properties.Resources.NameAtHorizontalGeometryPoints)
				e.Value = this.at_horizontal_geometry_points;

			if (e.Property.Name == Properties.Resources.NameAtMidpointOfArcCurve)
				e.Value = this.at_midpoint_of_arc_curve;

			if (e.Property.Name == Properties.Resources.NameAtSurfaceSlopeChangePoints)
				e.Value = this.at_surface_slope_change_point;
			if (e.Property.Name == Properties.Resources.NameSurface)
				e.Value = this.surface;

			if (e.Property.Name == Properties.Resources.NameMaximumSlopeChange)
			{
				e.Value = this.maximum_slope_change;
				// Keeps maximum_slope_change_value aligned with the text each time the row is
				// drawn.
				this.maximum_slope_change_value = Utilities.StringToAngle(this.maximum_slope_change);
			}

            if (e.Property.Name == Properties.Resources.NameAtTheImportedStationFile)
                e.Value = at_the_imported_station_file;

			if (e.Property.Name == Properties.Resources.NameFileName)
				e.Value = this.file_name;

		}
        
		/// <summary>
		/// Called when the user commits an edit. Each branch validates the input and stores it;
		/// invalid input shows a message and leaves the field as it was, so the grid shows the old
		/// value again after the Refresh at the end. Boolean rows also change which other rows are
		/// read-only.
		/// </summary>
		private void SampleLinesPropertyGrid_SetValue(object sender, PropertySpecEventArgs e)
		{
			if (e.Property.Name == Properties.Resources.NameFromAlignmentStart)
			{
				// Clearing "From alignment start" unlocks Start Station for typing; setting it
				// again locks the row, and CreateSampleLine then uses the alignment's
				// StartingStation.
				this.from_alignment_start = (bool)e.Value;
				if (from_alignment_start)
				{
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameStartStation)].Attributes = new Attribute [] {ReadOnlyAttribute.Yes};
				}
				else
				{
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameStartStation)].Attributes = new Attribute [] {ReadOnlyAttribute.No};
				}
			}

			if (e.Property.Name == Properties.Resources.NameStartStation)
			{
				try
				{
					// The typed text is a derived station, which may include station equations. It
					// is parsed and then converted to a raw station before it is stored.
					double station_value = Utilities.StationString2Double((string)e.Value);

					start_station_value = BelriRio.Lib.StationEquationHelper.GetRawStationFromDerived(
						this.current_alignment, station_value);
				}
				catch (System.Exception ex)
				{
					BelriRio.C13NApplication.MessageBox(ex.Message);
				}

				// The text is rebuilt from start_station_value, not copied from the input. After a
				// failed parse the value is unchanged, so the row shows the previous station
				// again.
				this.start_station = this.current_alignment.GetStationStringWithEquations(this.start_station_value);
			}

			if (e.Property.Name == Properties.Resources.NameToAlignmentEnd)
			{
				// Mirrors the start-station toggle for the End Station row.
				this.to_alignment_end = (bool)e.Value;
				if (this.to_alignment_end)
				{
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameEndStation)].Attributes = new Attribute [] {ReadOnlyAttribute.Yes};
				}
				else
				{
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameEndStation)].Attributes = new Attribute [] {ReadOnlyAttribute.No};
				}
			}

			if (e.Property.Name == Properties.Resources.NameEndStation)
			{
				try
				{
					// Same conversion as the start station: parse the derived station text, then
					// map it to a raw station on current_alignment.
					double station_value = Utilities.StationString2Double((string)e.Value);

					end_station_value = BelriRio.Lib.StationEquationHelper.GetRawStationFromDerived(
						this.current_alignment, station_value);
				}
				catch (System.Exception ex)
				{
					BelriRio.C13NApplication.MessageBox(ex.Message);
				}

				// The text is rebuilt from end_station_value, so a failed conversion falls back to
				// the previous end station.
				this.end_station = this.current_alignment.GetStationStringWithEquations(this.end_station_value);
			}

			if (e.Property.Name == Properties.Resources.NameLeftSwathWidth)
			{
				try
				{
					// Zero and negative widths are rejected by throwing into the same catch as a
					// parse failure. For example, "-5" parses to -5, throws, shows
					// ErrorInvalidValue and keeps left_swath_width at its old value such as
					// "30.000".
					double str = Convert.ToDouble((string)e.Value);
					if (str <= 0)
						throw (new Exception());
					this.left_swath_width = (string)e.Value;
				}
				catch (System.Exception)
				{
					BelriRio.C13NApplication.MessageBox(Properties.Resources.ErrorInvalidValue);
				}
			}

			if (e.Property.Name == Properties.Resources.NameRightSwathWidth)
			{
				try
				{
					// Same positive-only rule as the left width.
					double str = Convert.ToDouble((string)e.Value);
					if (str <= 0)
						throw (new Exception());
					this.right_swath_width = (string)e.Value;
				}
				catch (System.Exception)
				{  
					BelriRio.C13NApplication.MessageBox(Properties.Resources.ErrorInvalidValue);
				}
			}

			if (e.Property.Name == Properties.Resources.str_Common_Increment)
			{
				try
				{
					// Only negative increments are rejected, so zero is accepted and simply
					// produces no increment stations in CreateSampleLine. increment_value is
					// assigned before the check, but GetValue parses it again from increment when
					// the grid refreshes.
					this.increment_value = Convert.ToDouble((string)e.Value);
					if (this.increment_value < 0)
						throw (new Exception());
					this.increment = (string)e.Value;
				}
				catch (System.Exception)
				{
					BelriRio.C13NApplication.MessageBox(Properties.Resources.ErrorInvalidValue);
				}
			}

			if (e.Property.Name == Properties.Resources.NameAtHorizontalGeometryPoints)
				this.at_horizontal_geometry_points = (bool)e.Value;

			if (e.Property.Name == Properties.Resources.NameAtMidpointOfArcCurve)
				this.at_midpoint_of_arc_curve = (bool)e.Value;

			if (e.Property.Name == Properties.Resources.NameAtSurfaceSlopeChangePoints)
			{
				// Switching slope-change sampling off locks both Surface and Maximum slope change;
				// switching it on unlocks both.
				this.at_surface_slope_change_point = (bool)e.Value;
				if (!at_surface_slope_change_point)
				{
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameSurface)].Attributes = new Attribute [] {ReadOnlyAttribute.Yes};
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameMaximumSlopeChange)].Attributes = new Attribute [] {ReadOnlyAttribute.Yes};
				}
				else
				{
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameSurface)].Attributes = new Attribute [] {ReadOnlyAttribute.No};
					SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameMaximumSlopeChange)].Attributes = new Attribute [] {ReadOnlyAttribute.No};
				}
			}

			if (e.Property.Name == Properties.Resources.NameSurface)
				this.surface = (string)e.Value;
			if (e.Property.Name == Properties.Resources.NameMaximumSlopeChange)
			{
				// -1 from StringToAngle is the rejection signal here, so the stored text and value
				// change only for input it accepts.
				if (Utilities.StringToAngle((string)e.Value) == -1)
				{
					BelriRio.C13NApplication.MessageBox(Properties.Resources.ErrorInvalidAngleValue);
				}
				else
				{
					this.maximum_slope_change = (string)e.Value;
					this.maximum_slope_change_value = Utilities.StringToAngle(this.maximum_slope_change);
				}
			}

            if (e.Property.Name == Properties.Resources.NameAtTheImportedStationFile)
            {
                this.at_the_imported_station_file = (bool)e.Value;
                // Import mode locks every station-range and sampling row except the swath widths,
                // because those are the only settings the file branch of CreateSampleLine uses,
                // and it unlocks File Name.
                if (this.at_the_imported_station_file)
                {
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameFromAlignmentStart)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameStartStation)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameToAlignmentEnd)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameEndStation)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.str_Common_Increment)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameAtHorizontalGeometryPoints)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameAtMidpointOfArcCurve)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameAtSurfaceSlopeChangePoints)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameSurface)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameMaximumSlopeChange)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameFileName)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                }
                else
                {
                    // Leaving import mode restores each dependent row from its controlling flag
                    // instead of unlocking everything, so Start Station, End Station, Surface and
                    // slope stay locked when their toggles say so.
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameFromAlignmentStart)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    if (this.from_alignment_start)
                    {
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameStartStation)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    }
                    else
                    {
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameStartStation)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    }

                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameToAlignmentEnd)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    if (this.to_alignment_end)
                    {
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameEndStation)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    }
                    else
                    {
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameEndStation)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    }

                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.str_Common_Increment)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameAtHorizontalGeometryPoints)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameAtMidpointOfArcCurve)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameAtSurfaceSlopeChangePoints)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    if (this.at_surface_slope_change_point)
                    {
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameSurface)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameMaximumSlopeChange)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    }
                    else
                    {
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameSurface)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                        SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameMaximumSlopeChange)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    }
                    SampleLinePropertyBag.Properties[SampleLinePropertyBag.Properties.IndexOf(Properties.Resources.NameFileName)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                }
            }
			if (e.Property.Name == Properties.Resources.NameFileName)
				this.file_name = (string)e.Value;

			// Needed so the grid picks up changed ReadOnly attributes and the reformatted station
			// strings.
			SampleLinesPropertyGrid.Refresh();
		}

		/// <summary>
		/// Entry point. The alignment list has to be filled by ReadFromCurrentFile before
		/// ShowDialog, because an empty list leaves the grid and the OK and create buttons
		/// disabled.
		/// </summary>
		public static void CreateSampleLines()
		{
			GenerateTheSampleLinesUI form=new GenerateTheSampleLinesUI();

			form.ReadFromCurrentFile();

			form.ShowDialog();
		}

		void ReadFromCurrentFile()
		{
			// With no AutoCAD application object, nothing is loaded and the form opens with empty
			// lists.
			if (BelriRio.C13NApplication.AcadXApplication != null)
			{
				// Only the first group plot style is kept; the loop breaks after one item.
				foreach (AeccGroupPlotStyle temp in C13NApplication.AeccXDocument.GroupPlotStyles)
				{
					GPS = temp;
					break;
				}

				sampleline_settings = C13NApplication.AeccXDocument.Settings.SampleLineSettings;
				property_string = sampleline_settings.NameTemplate;

                // Sited alignments are read before siteless ones, and each reader appends to
                // alignment_array and the combo box in the same order.
                ReadAlignmentSite();
                ReadAlignmentSiteless(); 

                // Chooses current_alignment and the combo selection by ref; the combo's selection
                // handler then fills the group list.
                Utilities.SetDefaultAlignment(alignment_array, ref current_alignment, ref AlignmentComboBox);
                if (AlignmentComboBox.Items.Count == 0)
                    SampleLinesPropertyGrid.Enabled = false;
                
                // Both buttons depend on list contents, so they are set only after the lists are
                // filled.
                UpdateCreateSLGButon();
                UpdateOKButton();
                
			}

		}

        /// <summary>
        /// Walks every site and appends each of its alignments, by index from 0 to Count-1, to both
        /// alignment_array and AlignmentComboBox.
        /// </summary>
        void ReadAlignmentSite()
        {
            if (C13NApplication.AeccXDocument.Sites.Count > 0)
            {
                AlignmentComboBox.BeginUpdate();
                foreach (AeccSite oSite in C13NApplication.AeccXDocument.Sites)
                {
                    for (int i = 0; i < oSite.Alignments.Count; i++)
                    {
                        alignment = oSite.Alignments.Item(i);
                        alignment_array.Add(alignment);
                        AlignmentComboBox.Items.Add(alignment.DisplayName.ToString());
                    }
                }

               AlignmentComboBox.EndUpdate();
            }
        }


        /// <summary>
        /// Appends siteless alignments after the sited ones, keeping the array and combo box
        /// parallel. The pick button is enabled once either source has added an entry.
        /// </summary>
        void ReadAlignmentSiteless()
        {
            if (C13NApplication.AeccXDocument.AlignmentsSiteless.Count > 0)
            {
                AlignmentComboBox.BeginUpdate();
                foreach (AeccAlignment oAlignment in C13NApplication.AeccXDocument.AlignmentsSiteless)
                {

                    AlignmentComboBox.Items.Add(oAlignment.DisplayName.ToString());
                    alignment_array.Add(oAlignment);
                }

                AlignmentComboBox.EndUpdate();
            }

            if (AlignmentComboBox.Items.Count > 0)
                PickAlignment.Enabled = true;
        }

        /// <summary>
        /// Lets the user pick an alignment in the drawing. Setting the combo's Text to its display
        /// name selects the matching entry in the drop-down list, which fires
        /// AlignmentComboBox_SelectedIndexChanged to reload everything.
        /// </summary>
        private void PickAlignment_Click(object sender, EventArgs e)
        {
            ObjectId id;
            
            PromptStatus prompt_status = PromptEntity.GetAlignment(out id);
            
            // A cancelled or failed pick leaves the current selection unchanged.
            if (prompt_status != PromptStatus.OK) return;
            
            try
            {
                // The reader is only held long enough to read the display name, and the using
                // block disposes it afterwards; any failure while opening it is ignored.
                using (C13NAlignmentReader alignment_reader = new C13NAlignmentReader(id))
                {
                    AlignmentComboBox.Text = alignment_reader.DbObject.DisplayName;
                }
            }
            catch (System.Exception)
            {
                return;
            }

        }

        /// <summary>
        /// Opens the group creation dialog and, if it returns OK with a name, adds a group to
        /// current_alignment with the chosen layer, styles and the first group plot style. It then
        /// rebuilds the group list and selects the new group.
        /// </summary>
        private void CreateSampleLineGroupButton_Click(object sender, EventArgs e)
        {
            CreateSampleLineGroupUI export_form = new CreateSampleLineGroupUI(C13NApplication.AeccXDocument, SampleLineGroupComboBox);
            
            if (export_form.ShowDialog() == DialogResult.OK)
            {
                sampleline_group_properties = export_form.ReturnForTheCaller();
                if (sampleline_group_properties.SampleLineGroup_Name != null)
                {
                    AeccSampleLineGroups sample_line_groups = current_alignment.SampleLineGroups;
                    new_samplelinegroup = sample_line_groups.Add(sampleline_group_properties.SampleLineGroup_Name,
                        sampleline_group_properties.SampleLineGroup_Layer, GPS,
                        sampleline_group_properties.SampleLineGroup_SampleLineStyle,
                        sampleline_group_properties.SampleLineGroup_SampleLineLabelStyle);


                    new_samplelinegroup.Description = sampleline_group_properties.SampleLineGroup_Description;

                    // Rebuilding the list picks the alphabetically first group, so the new group's
                    // name is set as the text afterwards to select it instead.
                    UpdateSampleLineGroupComboBox();
                    SampleLineGroupComboBox.Text=sampleline_group_properties.SampleLineGroup_Name;

                    UpdateOKButton();
                }
            }
        }

        /// <summary>
        /// Handles a new alignment selection: it looks up the alignment by name, resets the station
        /// range to the whole alignment and refreshes the grid.
        /// </summary>
        private void AlignmentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string str = AlignmentComboBox.Text;

            // Cleared here because UpdateSampleLineGroupComboBox only rebuilds the list when the
            // new alignment has groups; without this, names from the previous alignment would
            // remain.
            SampleLineGroupComboBox.Items.Clear();
            GetSelectedAlignment(str);

            SetPropertyGridAccordingToCurrentAlignment();
            SampleLinesPropertyGrid.Refresh();
            UpdateOKButton();
        }

        /// <summary>
        /// Linear search by display name. The first match wins, so a duplicate name resolves to the
        /// earlier entry, meaning sited before siteless.
        /// </summary>
        void GetSelectedAlignment(string str)
        {
            int i;
            for (i = 0; i < alignment_array.Count; i++)
            {
                if (((AeccAlignment)alignment_array[i]).DisplayName.ToString() == str)
                    break;
            }
            current_alignment = (AeccAlignment)alignment_array[i];
            SetPropertyGridAccordingToCurrentAlignment();
            UpdateSampleLineGroupComboBox();
        }

        /// <summary>
        /// Rebuilds the group list from current_alignment, sorts it and selects the first name.
        /// current_samplelinegroup is then set to the group with that name; with duplicate names
        /// the last one wins, because the loop does not stop at the first match.
        /// </summary>
        void UpdateSampleLineGroupComboBox()
        {
            if (current_alignment.SampleLineGroups.Count > 0)
            {
                SampleLineGroupComboBox.Items.Clear();
                SampleLineGroupComboBox.BeginUpdate();
                {
                    AeccSampleLineGroup oSampleLineGroup;
                    for (int i = 0; i < current_alignment.SampleLineGroups.Count; i++)
                    {
                        oSampleLineGroup=current_alignment.SampleLineGroups.Item(i);
                        SampleLineGroupComboBox.Items.Add(oSampleLineGroup.DisplayName.ToString());
                    }
                }
                SampleLineGroupComboBox.EndUpdate();
            }
            
            // Sorted is set after the items are added, so the list is sorted in place and Items[0]
            // is the alphabetically first group.
            SampleLineGroupComboBox.Sorted = true;
            if (SampleLineGroupComboBox.Items.Count > 0)
            {
                SampleLineGroupComboBox.Text = (string)SampleLineGroupComboBox.Items[0];
                foreach (AeccSampleLineGroup new_samplelinegroup in current_alignment.SampleLineGroups)
                {
                    if (new_samplelinegroup.DisplayName == SampleLineGroupComboBox.Text)
                        current_samplelinegroup = new_samplelinegroup;
                }
            }
        }

        /// <summary>
        /// Resets the range rows to the whole alignment. The strings are formatted with station
        /// equations, while the numeric fields keep the raw starting and ending stations.
        /// </summary>
        void SetPropertyGridAccordingToCurrentAlignment()
        {
            this.start_station = current_alignment.GetStationStringWithEquations(this.current_alignment.StartingStation);
            start_station_value = this.current_alignment.StartingStation;

            this.end_station = current_alignment.GetStationStringWithEquations(this.current_alignment.EndingStation);
            end_station_value = this.current_alignment.EndingStation;
        }

        /// <summary>
        /// Picks the first group on current_alignment whose display name equals the combo text.
        /// </summary>
        private void SampleLineGroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < current_alignment.SampleLineGroups.Count; i++)
            {
                if (SampleLineGroupComboBox.Text == current_alignment.SampleLineGroups.Item(i).DisplayName)
                {
                    current_samplelinegroup = current_alignment.SampleLineGroups.Item(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Adds the arc's midpoint station only if it lies inside StartStation..EndStation. For
        /// example, an arc from 100 to 300 gives 200, which is added for a range of 0 to 500 and
        /// skipped for 0 to 150.
        /// </summary>
        void AddStationForArc(AeccAlignmentArc arc)
        {
            if ((arc.StartingStation + arc.EndingStation) / 2 >= StartStation && (arc.StartingStation + arc.EndingStation) / 2 <= EndStation)
                this.station_array.Add((arc.StartingStation + arc.EndingStation) / 2);
        }

		/// <summary>
		/// The dialog closes with OK only when CreateSampleLine reports success; on failure it
		/// stays open so the user can correct the input.
		/// </summary>
		private void OK_Click(object sender, System.EventArgs e)
		{
			if (CreateSampleLine() == true)
				DialogResult = DialogResult.OK;
		}

        // true success
        // false fail
		bool CreateSampleLine()
		{
            // Returns true on success and false on failure, as the comment above says. The station
            // list is cleared so stations from an earlier failed attempt are not inserted again.
            station_array.Clear();
            if (!this.at_the_imported_station_file)
            {

                // Works out the effective range: either the alignment's own ends or the raw values
                // entered in the grid.
                if (this.from_alignment_start)
                    this.StartStation = this.current_alignment.StartingStation;
                else
                    this.StartStation = this.start_station_value;

                if (this.to_alignment_end)
                    this.EndStation = this.current_alignment.EndingStation;
                else
                    this.EndStation = this.end_station_value;

                // An empty or reversed range, such as a start of 500 and an end of 200, shows an
                // error, resets both rows to the whole alignment and keeps the dialog open.
                if (StartStation >= EndStation)
                {
                    C13NApplication.MessageBox(Properties.Resources.ErrorInvalidStations);
                    this.StartStation = this.current_alignment.StartingStation;
                    start_station_value = this.StartStation;
                    this.EndStation = this.current_alignment.EndingStation;
                    end_station_value = this.EndStation;


                    this.start_station = this.current_alignment.GetStationStringWithEquations(this.StartStation);
                    end_station = current_alignment.GetStationStringWithEquations(this.EndStation);
                    SampleLinesPropertyGrid.Refresh();
                    return false;
                }

                // Parsed again here so the numbers match the stored strings, whatever GetValue
                // last parsed.
                this.left_swath_width_value = double.Parse(this.left_swath_width);
                this.right_swath_width_value = double.Parse(this.right_swath_width);
                this.increment_value = double.Parse(this.increment);

                //by increment
                if (increment_value > 0)
                {
                    // Each station is computed as start plus i times the increment rather than by
                    // repeated addition, so rounding error does not build up. For a start of 0, an
                    // end of 120 and an increment of 50, this gives 0, 50 and 100; 150 is past the
                    // end, so the end station is only included if it falls on a step.
                    for (int i = 0; (this.StartStation + i * this.increment_value) <= this.EndStation; i++)
                        this.station_array.Add(this.StartStation + i * this.increment_value);
                }


                //by horizental geometry points
                if (this.at_horizontal_geometry_points)
                {
                    // Horizontal geometry stations from the alignment are kept only when they lie
                    // inside the effective range.
                    AeccAlignmentStations alignment_stations = this.current_alignment.GetStations(AeccStationType.aeccStationHorizGeom, 10000000, 10000000);
                    foreach (AeccAlignmentStation station in alignment_stations)
                    {
                        if ((station.Station >= this.StartStation) && (station.Station <= this.EndStation))
                        {
                            this.station_array.Add(station.Station);
                        }
                    }
                }

                //by midpoint of arc curve
                if (this.at_midpoint_of_arc_curve)
                {
                    // The entity type's enum name is matched as a string. A plain arc adds its own
                    // midpoint, and each spiral or curve group adds the midpoint of its arc member
                    // or members; entities of any other type add nothing.
                    foreach (AeccAlignmentEntity one_entity in current_alignment.Entities)
                    {
                        AeccAlignmentEntityType type = one_entity.Type;
                        switch (type.ToString())
                        {
                            case "aeccArc":
                                {
                                    AeccAlignmentArc alignment_arc = (AeccAlignmentArc)one_entity;
                                    AddStationForArc(alignment_arc);
                                    break;
                                }
                            case "aeccSpiralCurveSpiralGroup":
                                {
                                    AeccAlignmentSCSGroup alignment_SCSGroup = (AeccAlignmentSCSGroup)one_entity;
                                    AddStationForArc(alignment_SCSGroup.Arc);
                                    break;
                                }
                            case "aeccSpiralCurveGroup":
                                {
                                    AeccAlignmentSCGroup alignment_SCGroup = (AeccAlignmentSCGroup)one_entity;
                                    AddStationForArc(alignment_SCGroup.ArcOut);
                                    break;
                                }
                            case "aeccCurveSpiralGroup":
                                {
                                    AeccAlignmentCSGroup Alignment_CSGroup = (AeccAlignmentCSGroup)one_entity;
                                    AddStationForArc(Alignment_CSGroup.ArcIn);
                                    break;
                                }
                            case "aeccSpiralSpiralCurveGroup":
                                {
                                    AeccAlignmentSSCGroup alignment_SSCGroup = (AeccAlignmentSSCGroup)one_entity;
                                    AddStationForArc(alignment_SSCGroup.Arc);
                                    break;
                                }
                            case "aeccCurveSpiralSpiralGroup":
                                {
                                    AeccAlignmentCSSGroup alignment_CSSGroup = (AeccAlignmentCSSGroup)one_entity;
                                    AddStationForArc(alignment_CSSGroup.Arc);
                                    break;
                                }
                            case "aeccSpiralCurveSpiralCurveSpiralGroup":
                                {
                                    AeccAlignmentSCSCSGroup alignment_SCSCSGroup = (AeccAlignmentSCSCSGroup)one_entity;
                                    // This group type and the next one contain two arcs, so each
                                    // can add two midpoints.
                                    AddStationForArc(alignment_SCSCSGroup.Arc1);
                                    AddStationForArc(alignment_SCSCSGroup.Arc2);
                                    break;
                                }
                            case "aeccSpiralCurveSpiralSpiralCurveSpiralGroup":
                                {
                                    AeccAlignmentSCSSCSGroup alignment_SCSSCSGroup = (AeccAlignmentSCSSCSGroup)one_entity;
                                    AddStationForArc(alignment_SCSSCSGroup.Arc1);
                                    AddStationForArc(alignment_SCSSCSGroup.Arc2);
                                    break;
                                }
                        }
                    }
                }
                //by surface slope
                if (at_surface_slope_change_point)
                {
                    // Finds the surface by the display name chosen in the Surface row;
                    // current_surface stays null if none matches, and no profile is built then.
                    current_surface = null;
                    foreach (AeccSurface surface in BelriRio.C13NApplication.AeccXDocument.Surfaces)
                    {
                        if (this.surface == surface.DisplayName)
                        {
                            current_surface = surface;
                            break;
                        }
                    }
                    if (current_surface != null)
                    {
                        try
                        {
                            // Builds a temporary existing-ground profile across the whole
                            // alignment, independent of the chosen range, so its tangents can be
                            // scanned for grade changes; filtering to the range happens later.
                            current_profile = current_alignment.Profiles.AddFromSurface("Temp_profile",
                            AeccProfileType.aeccExistingGround,
                            C13NApplication.AeccXDocument.Settings.ProfileSettings.StyleSettings.Style.Value,
                            current_surface.Name,
                            current_alignment.StartingStation,
                            current_alignment.EndingStation, "0");
                        }
                        catch (System.Exception)
                        {
                            C13NApplication.MessageBox("Failed to create temp profile!");
                        }
                    }
                    if (current_profile != null)
                    {
                        // Converts the threshold from degrees to radians so it can be compared
                        // with arctangent results; for example, 30 becomes about 0.5236.
                        maximum_slope_change_value = maximum_slope_change_value / 180 * Math.PI;
                        bool start = true;
                        double last_grade = 0;
                        foreach (IAeccProfileEntity one_entity in current_profile.Entities)
                        {
                            // Every profile entity is treated as a tangent. The first one only
                            // records its grade, and each later tangent is compared with the grade
                            // of the one before it.
                            aeccProfileTangent profile_tangent = (aeccProfileTangent)one_entity;
                            if (start)
                            {
                                last_grade = profile_tangent.Grade;
                                start = false;
                                continue;
                            }
                            // Grades are compared as angles. For example, grades of 0.02 and 0.60
                            // give arctangents of about 0.0200 and 0.5404, a difference of 0.5204,
                            // which is below 0.5236, so a 30 degree threshold would not add that
                            // station.
                            if (Math.Abs(Math.Atan(profile_tangent.Grade) - Math.Atan(last_grade)) >= this.maximum_slope_change_value)
                            {
                                if (profile_tangent.StartStation >= StartStation && profile_tangent.StartStation <= EndStation)
                                    station_array.Add(profile_tangent.StartStation);
                            }
                            last_grade = profile_tangent.Grade;
                        }
                        // The temporary profile is removed by name once the scan is done, so it
                        // does not remain on the alignment.
                        this.current_alignment.Profiles.Remove(this.current_profile.Name);
                    }
                }
                // Sorting and marking duplicates has to happen after all four sources have added
                // their stations, because they can yield the same station.
                this.ExcludeDuplicateSampleLine();

                for (int i = 0; i < this.station_array.Count; i++)
                {
                    // Double.Equals treats NaN as equal to NaN, unlike the == operator, so this
                    // test skips the entries marked by ExcludeDuplicateSampleLine.
                    if (!this.station_array[i].Equals(double.NaN))
                    {
                        try
                        {
                            // Each line is named from the document's sample line name template. A
                            // failure on one station is ignored, so the remaining stations are
                            // still inserted and the method still reports success.
                            this.current_samplelinegroup.SampleLines.AddByStation(C13NApplication.AeccXDocument.Settings.SampleLineSettings.NameTemplate.Value, (double)station_array[i],
                                this.left_swath_width_value, this.right_swath_width_value);
                        }
                        catch (System.Exception)
                        {
                            ;
                        }
                    }
                }
                // Lines are added in station order, and the collection is sorted once afterwards.
                this.current_samplelinegroup.SampleLines.Sort();
                return true;
            }
            else
            {
                //import from file
                left_swath_width_value = double.Parse(this.left_swath_width);
                // File mode uses only the swath widths from the grid; the station range and
                // sampling rows play no part.
                right_swath_width_value = double.Parse(this.right_swath_width);
                string str;
                double temp_station_double = 0;

                // A null or empty file name fails before any file is opened.
                if (string.IsNullOrEmpty(file_name))
                {
                    C13NApplication.MessageBox(Properties.Resources.ErrorInvalidFileName);
                    return false;
                }
                // Each line is expected to hold one station as a number, read with encoding
                // detection from the byte order mark. These values go straight to AddByStation
                // with no station-equation conversion.
                System.IO.StreamReader sr = new System.IO.StreamReader(file_name, true);
                while ((str = sr.ReadLine()) != null)
                {
                    try
                    {
                        // A line that does not parse aborts the import, but lines added before it
                        // remain in the group.
                        temp_station_double = Convert.ToDouble(str);
                    }
                    catch (System.Exception)
                    {
                        C13NApplication.MessageBox(BelriRio.Properties.Resources.ErrorInvalidFileFormat);
                        sr.Close();
                        return false;
                    }
                    if (!(temp_station_double >= current_alignment.StartingStation && temp_station_double <= current_alignment.EndingStation))
                        break;
                    try
                    {
                        // Any insertion failure is reported with the duplicate-name message and
                        // stops the import.
                        current_samplelinegroup.SampleLines.AddByStation(C13NApplication.AeccXDocument.Settings.SampleLineSettings.NameTemplate.Value,
                            temp_station_double, this.left_swath_width_value, this.right_swath_width_value);
                    }
                    catch (System.Exception)
                    {
                        C13NApplication.MessageBox(BelriRio.Properties.Resources.ErrorDuplicateSampleLineName);
                        sr.Close();
                        return false;
                    }
                }
                sr.Close();
                current_samplelinegroup.SampleLines.Sort();
                return true;
            }
		}

		/// <summary>
		/// Sorts the stations so equal values sit next to each other, then replaces every repeat
		/// after the first with NaN while keeping the positions. For example, [0, 50, 50, 100]
		/// becomes [0, 50, NaN, 100]. Only exactly equal doubles count as repeats.
		/// </summary>
		void ExcludeDuplicateSampleLine()
		{
			station_array.Sort();
			if (station_array.Count > 0)
			{
				double temp = (double)station_array[0];
				// temp always holds the last distinct value seen, so a run of three equal stations
				// marks the second and third.
				for (int i = 0, j = 1; (i < station_array.Count) && (j < station_array.Count); j++ )
				{
					if ((double)station_array[j]==temp)
						station_array[j]=double.NaN;
					else
						temp = (double)station_array[j];
				}
			}
		}

		/// <summary>
		/// Adds an entity's end stations clipped to the effective range: the start if the entity
		/// begins inside the range and runs past its end, the end if it begins before the range and
		/// ends inside it, and both if it lies wholly inside. With a range of 100 to 500, an entity
		/// from 50 to 200 adds 200, and one from 50 to 600 adds nothing.
		/// </summary>
		void AddStationsForStartingAndEndingStaions(double StartingStation, double EndingStation)
		{
			if (StartingStation >= this.StartStation && StartingStation <= this.EndStation && EndingStation>= this.EndStation)
				this.station_array.Add(StartingStation);

			if (StartingStation <= this.StartStation && EndingStation >= this.StartStation && EndingStation <= this.EndStation)
				this.station_array.Add(EndingStation);

			// An entity that exactly matches the range meets all three tests, so its ends are
			// added twice; ExcludeDuplicateSampleLine marks such repeats.
			if (StartingStation >= this.StartStation && EndingStation <= this.EndStation)
			{
				this.station_array.Add(StartingStation);
				this.station_array.Add(EndingStation);
			}
		}

		private void GenerateTheSampleLinesUI_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Closes without setting DialogResult, so no sample lines are created.
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Character code 27 is Escape; KeyPreview lets the form catch it even when a child control
		/// has focus.
		/// </summary>
		private void GenerateTheSampleLinesUI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if ((int)e.KeyChar == 27)
				this.Close();
		}

		/// <summary>
		/// Drop-down editor for the Surface row that lists the document's non-volume surfaces in a
		/// borderless list box and closes as soon as the user picks one.
		/// </summary>
		internal class ListBoxEditor : System.Drawing.Design.UITypeEditor
		{
			System.Windows.Forms.ListBox listBox;
			private System.Windows.Forms.Design.IWindowsFormsEditorService service;

			public ListBoxEditor()
			{
				listBox = new System.Windows.Forms.ListBox();
				// The count starts at all surfaces and drops by one for each volume surface
				// skipped, so it equals the number of rows shown.
				int num_surfaces = BelriRio.C13NApplication.AeccXDocument.Surfaces.Count;
				listBox.BorderStyle = BorderStyle.None;

				// Add the available surfaces
				listBox.Items.Clear();
				listBox.BeginUpdate();
				foreach(AeccSurface surface in BelriRio.C13NApplication.AeccXDocument.Surfaces)
				{
					if ((surface.Type != AeccSurfaceType.aeccTinVolumeSurface) && (surface.Type != AeccSurfaceType.aeccGridVolumeSurface))
					{
						listBox.Items.Add(surface.DisplayName);
					}
					else
						num_surfaces--; //dont add volume surfaces
				}
				listBox.EndUpdate();

				listBox.Sorted = true;
				// The height fits every entry: for example, 4 surfaces with 1 volume surface give
				// 3 rows of one font height each.
				listBox.Size = new Size(10, listBox.Font.Height * num_surfaces);
				listBox.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
			}

			/// <summary>
			/// DropDownControl blocks until the drop-down closes. The picked item is returned, or
			/// the old value if nothing is selected or no editor service is available.
			/// </summary>
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				service = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

				if (service != null)
				{
					service.DropDownControl(listBox);
					if (listBox.SelectedItem != null)
					{
						return listBox.SelectedItem;
					}
				}

				return value;
			}

			/// <summary>
			/// A read-only row gets no drop-down button. Without a context, the base editor's style
			/// is used.
			/// </summary>
			public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				if (context != null && context.Instance != null)
				{
					if (context.PropertyDescriptor.IsReadOnly)
					{
						return UITypeEditorEditStyle.None;
					}
					else
                    {
                        return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
                    }
				}
				else
					return base.GetEditStyle(context);
			}

			/// <summary>
			/// Selecting an item closes the drop-down, which ends the wait in EditValue. Clearing
			/// the service stops any later selection change from closing it again.
			/// </summary>
			private void OnSelectedIndexChanged(Object sender, EventArgs e)
			{
				if (service != null)
				{
					service.CloseDropDown();
					service = null;
				}
			}
		}

        /// <summary>
        /// OK needs at least one group in the list, since sample lines are added to the selected
        /// group.
        /// </summary>
        void UpdateOKButton()
        {
            if (SampleLineGroupComboBox.Items.Count > 0)
                OK.Enabled = true;
            else
                OK.Enabled = false;
        }
        /// <summary>
        /// Creating a group needs an alignment to add it to.
        /// </summary>
        void UpdateCreateSLGButon()
        {
            if (AlignmentComboBox.Items.Count > 0)
                CreateSampleLineGroupButton.Enabled = true;
            else
                CreateSampleLineGroupButton.Enabled = false;
        }

        /// <summary>
        /// Opens the help document through Utilities.OpenPDFPage1.
        /// </summary>
        private void Help_Click(object sender, EventArgs e)
        {
            Utilities.OpenPDFPage1();
        }
	}
}
