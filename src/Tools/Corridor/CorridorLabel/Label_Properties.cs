/*
 * Edits one CorridorLabel's settings and its list of label components in a dialog. The layer and
 * orientation reference combo boxes write straight into the label, and a component combo box picks
 * which component the property grid shows. Each component type has one reusable property wrapper,
 * rebound with SetObject whenever a component is selected, created, copied or removed. Before a
 * wrapper is shown, shared choice lists in LP_GlobalVars are refilled from the active drawing
 * (text styles, dimension styles, blocks) and from the component list (anchor candidates other
 * than the selected component). Deleted components are set aside and handed to the label when OK
 * is pressed, after which each remaining component is checked with ValidateProperties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;
using Utilities = BelriRio.Utilities;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
	public class Label_Properties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox m_cobLayers;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox m_cobOriRef;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.ComboBox m_cobCompName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PropertyGrid m_pgCompProp;
		private System.Windows.Forms.Button m_btnDelete;
		private System.Windows.Forms.Button m_btnCopy;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Label being edited; its layer and orientation are written to on each combo box change.
		/// </summary>
		private CorridorLabel m_clInst = null;
		/// <summary>
		/// List taken from the label's ComponentsList; new, copied and deleted components are added
		/// to or removed from this list, and every name lookup in this form searches it.
		/// </summary>
		private ArrayList m_alCompList = null;
		/// <summary>
		/// Components removed with Delete, in deletion order; copied into the label's
		/// ComponentsDeleted when OK is pressed.
		/// </summary>
		private ArrayList m_alCompDeleted = new ArrayList();
		/// <summary>
		/// Per-type counts of components, taken in the constructor and raised by
		/// CreateNewComponent; Delete does not lower them.
		/// </summary>
		private int m_intSTCount = 0;
		private int m_intBLCount = 0;
		private int m_intLICount = 0;
		private int m_intRTCount = 0;
		private int m_intDICount = 0;
		/// <summary>
		/// Set to false by OK when a component fails ValidateProperties; nothing in this form sets
		/// it back to true.
		/// </summary>
		public bool validateOk = true;

		/// <summary>
		/// Component currently shown in the grid; GetAPType and the anchor-component list both read
		/// it, so it must be set before either runs.
		/// </summary>
		private LabelComponent m_lcCurrComp = null;
		/// <summary>
		/// One wrapper per component type, built once with this form and rebound to a component
		/// with SetObject instead of being recreated.
		/// </summary>
		private STextProp m_stpCurrSTProp = null;
		private BlockProp m_bpCurrBlockProp = null;
		private LineProp m_lpCurrLineProp = null;
		private RTextProp m_rtpCurrRTProp = null;
		private DimensionProp m_dpCurrDimensionProp = null;

		private ArrayList deletedDefaultNameIndex_ST = new ArrayList();
		private ArrayList deletedDefaultNameIndex_BL = new ArrayList();
		private ArrayList deletedDefaultNameIndex_LI = new ArrayList();
		private ArrayList deletedDefaultNameIndex_RT = new ArrayList();
		private ArrayList deletedDefaultNameIndex_DI = new ArrayList();

		/// <summary>
		/// Builds the dialog for inst: refreshes the shared style, block and height choice lists,
		/// fills the layer combo, counts components by type and shows the first component, if there
		/// is one, in the grid.
		/// </summary>
		public Label_Properties(CorridorLabel inst)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_stpCurrSTProp = new STextProp(this);
			m_bpCurrBlockProp = new BlockProp(this);
			m_lpCurrLineProp = new LineProp(this);
			m_rtpCurrRTProp = new RTextProp(this);
			m_dpCurrDimensionProp = new DimensionProp(this);

			Text = BelriRio.Properties.Resources.NameProperties + " " + inst.LabelName;

			m_clInst = inst;
			m_alCompList = m_clInst.ComponentsList;
			ArrayList al = new ArrayList();
			// Each choice list is filled into the same ArrayList and passed to LP_GlobalVars; the
			// list is cleared between kinds so each call gets only its own items.
			FillArrList(ref al,Common.VarType.TextStyle);
			LP_GlobalVars.UpdateItems(al,Common.VarType.TextStyle);
			al.Clear();
			FillArrList(ref al,Common.VarType.DimensionStyle);
			LP_GlobalVars.UpdateItems(al,Common.VarType.DimensionStyle);
			al.Clear();
			FillArrList(ref al,Common.VarType.BlockName);
			LP_GlobalVars.UpdateItems(al,Common.VarType.BlockName);
			al.Clear();
			FillArrList(ref al,Common.VarType.DynamicBlockHeight);
			LP_GlobalVars.UpdateItems(al,Common.VarType.DynamicBlockHeight);

			// Lists every drawing layer and notes whether ROAD-LABELS is among them; if not, that
			// layer is added to the active document and to the combo so it can be chosen.
			bool isExist = false;
			foreach (Autodesk.AutoCAD.Interop.Common.AcadLayer ly in (Autodesk.AutoCAD.Interop.Common.IAcadLayers)((Autodesk.AutoCAD.Interop.IAcadDocument)C13NApplication.AeccXApplication.ActiveDocument).Layers)
			{
				m_cobLayers.Items.Add(((Autodesk.AutoCAD.Interop.Common.IAcadLayer)ly).Name);
				if (((Autodesk.AutoCAD.Interop.Common.IAcadLayer)ly).Name == "ROAD-LABELS")
					isExist = true;
			}

			if (!isExist)
			{
				Autodesk.AutoCAD.Interop.Common.AcadLayer lyr = (Autodesk.AutoCAD.Interop.Common.AcadLayer)((Autodesk.AutoCAD.Interop.Common.IAcadLayers)((Autodesk.AutoCAD.Interop.IAcadDocument)C13NApplication.AcadXApplication.ActiveDocument).Layers).Add("ROAD-LABELS");
				m_cobLayers.Items.Add(((Autodesk.AutoCAD.Interop.Common.IAcadLayer)lyr).Name);
			}
			
			// Setting Text on these DropDownList boxes selects the matching item, which raises
			// SelectedIndexChanged and writes the same value back into the label.
			m_cobLayers.Text = m_clInst.LayerName;
			m_cobOriRef.Text = m_clInst.OrientationReference;
			

			// Combo items follow the order of the component list, so item 0 is the list's first
			// component.
			foreach(LabelComponent lc in m_alCompList)
			{
				m_cobCompName.Items.Add(lc.ComponentName);
				switch(lc.CurrType)
				{
					case Common.ComponentType.StaticText:
						m_intSTCount++;
						break;
					case Common.ComponentType.Block:
						m_intBLCount++;
						break;
					case Common.ComponentType.Line:
						m_intLICount++;
						break;
					case Common.ComponentType.ReferenceText:
						m_intRTCount++;
						break;
					case Common.ComponentType.Dimension:
						m_intDICount++;
						break;
				}
				
			}
			
			
			// The first component becomes current; with an empty list the grid is cleared instead.
			if(m_cobCompName.Items.Count >= 1)
				m_lcCurrComp = FindLabelAccordingName((string)m_cobCompName.Items[0]);

			if(m_lcCurrComp != null)
			{
				// The anchor-component list is refilled only now, since FillArrList reads
				// m_lcCurrComp to leave the current component out of its own anchor choices.
				al.Clear();
				FillArrList(ref al,Common.VarType.AnchorComponent);
				LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorComponent);

				// The selection handler is detached while Text is set so it does not bind the grid
				// a second time; the switch below does that binding itself.
				m_cobCompName.SelectedIndexChanged -= new EventHandler(m_cobCompName_SelectedIndexChanged);
				m_cobCompName.Text = m_lcCurrComp.ComponentName;
				m_cobCompName.SelectedIndexChanged += new EventHandler(m_cobCompName_SelectedIndexChanged);
				Common.AnchorPointType apc;

				// Binds the matching wrapper, then narrows its anchor-point choices by the kind of
				// thing it anchors to; lines and dimensions do this twice, once for the start
				// anchor and once for the end anchor.
				switch(m_lcCurrComp.CurrType)
				{
					case Common.ComponentType.StaticText:
						m_stpCurrSTProp.SetObject((LabelStaticText)m_lcCurrComp);
						apc = GetAPType(((LabelStaticText)m_lcCurrComp).AnchorComponent);
						m_stpCurrSTProp.SetItemsForAnchorPoint(apc);
						m_pgCompProp.SelectedObject = (STextProp)m_stpCurrSTProp;
						break;
					case Common.ComponentType.Block:
						m_bpCurrBlockProp.SetObject((LabelBlock)m_lcCurrComp);
						apc = GetAPType(((LabelBlock)m_lcCurrComp).AnchorComponent);
						m_bpCurrBlockProp.SetItemsForAnchorPoint(apc);
						m_pgCompProp.SelectedObject = (BlockProp)m_bpCurrBlockProp;
						break;
					case Common.ComponentType.Line:
						m_lpCurrLineProp.SetObject((LabelLine)m_lcCurrComp,m_pgCompProp);
						apc = GetAPType(((LabelLine)m_lcCurrComp).AnchorComponent);
						m_lpCurrLineProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointLineStart);
						apc = GetAPType(((LabelLine)m_lcCurrComp).EndPointAnchorComponent);
						m_lpCurrLineProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointLineEnd);
						m_pgCompProp.SelectedObject = (LineProp)m_lpCurrLineProp;
						break;
					case Common.ComponentType.ReferenceText:
						m_rtpCurrRTProp.SetObject((LabelReferenceText)m_lcCurrComp);
						apc = GetAPType(((LabelReferenceText)m_lcCurrComp).AnchorComponent);
						m_rtpCurrRTProp.SetItemsForAnchorPoint(apc);
						m_pgCompProp.SelectedObject = (RTextProp)m_rtpCurrRTProp;
						break;
					case Common.ComponentType.Dimension:
						m_dpCurrDimensionProp.SetObject((LabelDimension)m_lcCurrComp);
						apc = GetAPType(((LabelDimension)m_lcCurrComp).AnchorComponent);
						m_dpCurrDimensionProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointDimensionStart);
						apc = GetAPType(((LabelDimension)m_lcCurrComp).EndPointAnchorComponent);
						m_dpCurrDimensionProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointDimensionEnd);
						m_pgCompProp.SelectedObject = (DimensionProp)m_dpCurrDimensionProp;
						break;
				}
			}
			else
				m_pgCompProp.SelectedObject = null;

		}
      
		/// <summary>
		/// Classifies an anchor name: the three feature-line names give FeatureLine, a Line or
		/// Dimension component gives Line, a Block gives Block, and any other component gives
		/// Component. Other names are resolved through the current component's ParentLabel, so
		/// m_lcCurrComp must be set. For example, a static text anchored to a dimension gets the
		/// Line set of anchor points.
		/// </summary>
		private Common.AnchorPointType GetAPType(string anchorComp)
		{
			if((anchorComp==BelriRio.Properties.Resources.NameFeatureLine1) || 
				(anchorComp==BelriRio.Properties.Resources.NameFeatureLine2) ||
				(anchorComp == BelriRio.Properties.Resources.NameFeatureLinesMid))
				return Common.AnchorPointType.FeatureLine;

			if(m_lcCurrComp.ParentLabel.GetComponent(anchorComp).CurrType == Common.ComponentType.Line ||
				m_lcCurrComp.ParentLabel.GetComponent(anchorComp).CurrType == Common.ComponentType.Dimension)
				return Common.AnchorPointType.Line;

			if(m_lcCurrComp.ParentLabel.GetComponent(anchorComp).CurrType == Common.ComponentType.Block)
				return Common.AnchorPointType.Block;

			return Common.AnchorPointType.Component;
		}

		/// <summary>
		/// Fills al with the choices for one kind of value; al is appended to, not cleared, so
		/// callers clear it between kinds.
		/// </summary>
		private void FillArrList(ref ArrayList al,Common.VarType filltype)
		{
			switch(filltype)
			{
				case Common.VarType.TextStyle:
					// Text styles with an empty name are skipped; order is as the drawing lists
					// them.
					foreach(Autodesk.AutoCAD.Interop.Common.AcadTextStyle ts in (Autodesk.AutoCAD.Interop.Common.IAcadTextStyles)((Autodesk.AutoCAD.Interop.IAcadDocument)C13NApplication.AeccXApplication.ActiveDocument).TextStyles)
						if(((Autodesk.AutoCAD.Interop.Common.IAcadTextStyle)ts).Name.Length>0)
						al.Add(((Autodesk.AutoCAD.Interop.Common.IAcadTextStyle)ts).Name);
					break;
				case Common.VarType.DimensionStyle:
					foreach(Autodesk.AutoCAD.Interop.Common.AcadDimStyle ds in (Autodesk.AutoCAD.Interop.Common.IAcadDimStyles)((Autodesk.AutoCAD.Interop.IAcadDocument)C13NApplication.AeccXApplication.ActiveDocument).DimStyles)
						al.Add(((Autodesk.AutoCAD.Interop.Common.IAcadDimStyle)ds).Name);
					break;
				case Common.VarType.BlockName:
					// Block names containing an asterisk are left out, and only this list is
					// sorted alphabetically.
					foreach(Autodesk.AutoCAD.Interop.Common.AcadBlock b in (Autodesk.AutoCAD.Interop.Common.IAcadBlocks)((Autodesk.AutoCAD.Interop.IAcadDocument)C13NApplication.AeccXApplication.ActiveDocument).Blocks)
						if(!((Autodesk.AutoCAD.Interop.Common.IAcadBlock)b).Name.Contains("*"))
						al.Add(((Autodesk.AutoCAD.Interop.Common.IAcadBlock)b).Name);
					al.Sort();
					break;
				case Common.VarType.DynamicBlockHeight:
					// Fixed pair of choices, not read from the drawing.
					al.Add("No");
					al.Add("Distance between two feature lines");
					break;
				case Common.VarType.AnchorComponent:
					// Starts with the three feature-line entries, then every component name except
					// the current one, so a component is not offered as its own anchor; any other
					// component sharing the current name is left out too.
					al.Add(BelriRio.Properties.Resources.NameFeatureLine1);
					al.Add(BelriRio.Properties.Resources.NameFeatureLine2);
					al.Add(BelriRio.Properties.Resources.NameFeatureLinesMid);
					foreach(LabelComponent lc in m_alCompList)
						if(lc.ComponentName != m_lcCurrComp.ComponentName)
							al.Add(lc.ComponentName);
					break;
				case Common.VarType.AnchorPoint:
					// The base anchor-point list holds just the station entry.
					al.Add(BelriRio.Properties.Resources.NameAnchorStation);
					break;
			}
		}

		/// <summary>
		/// Adds a new component of comptype with a free default name, binds it to its wrapper and
		/// makes it current.
		/// </summary>
		private void CreateNewComponent(Common.ComponentType comptype)
		{
			LabelComponent lc=null;
			ArrayList al=new ArrayList();
			al.Clear();
			// Built while m_lcCurrComp still refers to the previously selected component; it is
			// rebuilt by the selection handler once the new name is selected below.
			FillArrList(ref al,Common.VarType.AnchorComponent);
			LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorComponent);
			al.Clear();
			// Every anchor-point list for the new type starts from this same base list; lines and
			// dimensions get it for both start and end.
			FillArrList(ref al,Common.VarType.AnchorPoint);

			// The name is chosen before the component is added, so the new one does not count
			// against itself.
			string defaultName = GetDefaultName(comptype);

			switch(comptype)
			{
				case Common.ComponentType.StaticText:
					LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorPointStaticText);
					lc = new LabelStaticText(defaultName);
					m_stpCurrSTProp.SetObject((LabelStaticText)lc);
					m_pgCompProp.SelectedObject = (STextProp)m_stpCurrSTProp;
					m_intSTCount++;
					break;
				case Common.ComponentType.Block:
					LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorPointBlock);
					lc = new LabelBlock(defaultName);
					m_bpCurrBlockProp.SetObject((LabelBlock)lc);
					m_pgCompProp.SelectedObject = (BlockProp)m_bpCurrBlockProp;
					m_intBLCount++;
					break;
				case Common.ComponentType.Line:
					LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorPointLineStart);
					LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorPointLineEnd);
					lc = new LabelLine(defaultName);
					m_lpCurrLineProp.SetObject((LabelLine)lc,m_pgCompProp);
					m_pgCompProp.SelectedObject = (LineProp)m_lpCurrLineProp;
					m_intLICount++;
					break;
				case Common.ComponentType.ReferenceText:
					LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorPointReferenceText);
					lc = new LabelReferenceText(defaultName);
					m_rtpCurrRTProp.SetObject((LabelReferenceText)lc);
					m_pgCompProp.SelectedObject = (RTextProp)m_rtpCurrRTProp;
					m_intRTCount++;
					break;
				case Common.ComponentType.Dimension:
					LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorPointDimensionStart);
					LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorPointDimensionEnd);
					lc = new LabelDimension(defaultName);
					m_dpCurrDimensionProp.SetObject((LabelDimension)lc);
					m_pgCompProp.SelectedObject = (DimensionProp)m_dpCurrDimensionProp;
					m_intDICount++;
					break;
			}
			// The component must be in m_alCompList before Text is set: selecting the new combo
			// item raises SelectedIndexChanged, whose lookup by name must find it to rebind the
			// grid and rebuild the anchor lists.
			m_lcCurrComp = lc;			
			// ParentLabel is set before selection because GetAPType, run by the selection handler,
			// resolves anchors through it.
			lc.ParentLabel = m_clInst;
			m_alCompList.Add(lc);
			m_cobCompName.Items.Add(m_lcCurrComp.ComponentName);
			m_cobCompName.Text = m_lcCurrComp.ComponentName;
		}

		/// <summary>
		/// Returns a type's resource name, a colon and the lowest free number; with no components
		/// at all the number is 1.
		/// </summary>
		private string GetDefaultName(Common.ComponentType ct)
		{
			if(m_alCompList.Count <= 0)
			{
				switch(ct)
				{
					case Common.ComponentType.StaticText:
						return BelriRio.Properties.Resources.NameLabelStaticText +":1";
					case Common.ComponentType.Block:
						return BelriRio.Properties.Resources.NameLabelBlock+":1";
					case Common.ComponentType.Line:
						return BelriRio.Properties.Resources.NameLabelLine+":1";
					case Common.ComponentType.ReferenceText:
						return BelriRio.Properties.Resources.NameLabelReferenceText+":1";
					case Common.ComponentType.Dimension:
						return BelriRio.Properties.Resources.NameLabelDimension+":1";
					default:
						return "unknow component type";
				}
			}

			// Components are grouped by type into five lists in the order static text, block,
			// line, reference text, dimension, so only same-type names compete for numbers.
			ArrayList[] alc = new ArrayList[5];
			for(int index=0;index<5;index++)
				alc[index] = new ArrayList();

			foreach(LabelComponent lc in m_alCompList)
			{
				switch(lc.CurrType)
				{
					case Common.ComponentType.StaticText:
						alc[0].Add(lc);
						break;
					case Common.ComponentType.Block:
						alc[1].Add(lc);
						break;
					case Common.ComponentType.Line:
						alc[2].Add(lc);
						break;
					case Common.ComponentType.ReferenceText:
						alc[3].Add(lc);
						break;
					case Common.ComponentType.Dimension:
						alc[4].Add(lc);
						break;
				}
				
			}

			int index1 = -1;
			switch(ct)
			{
				case Common.ComponentType.StaticText:
					index1 = FindDefaultIndex(alc[0],BelriRio.Properties.Resources.NameLabelStaticText +":");
					return BelriRio.Properties.Resources.NameLabelStaticText +":"+index1.ToString();
				case Common.ComponentType.Block:
					index1 = FindDefaultIndex(alc[1],BelriRio.Properties.Resources.NameLabelBlock+":");
					return BelriRio.Properties.Resources.NameLabelBlock +":"+ index1.ToString();
				case Common.ComponentType.Line:
					index1 = FindDefaultIndex(alc[2],BelriRio.Properties.Resources.NameLabelLine+":");
					return BelriRio.Properties.Resources.NameLabelLine +":"+ index1.ToString();
				case Common.ComponentType.ReferenceText:
					index1 = FindDefaultIndex(alc[3],BelriRio.Properties.Resources.NameLabelReferenceText+":");
					return BelriRio.Properties.Resources.NameLabelReferenceText +":"+ index1.ToString();
				case Common.ComponentType.Dimension:
					index1 = FindDefaultIndex(alc[4],BelriRio.Properties.Resources.NameLabelDimension+":");
					return BelriRio.Properties.Resources.NameLabelDimension +":"+ index1.ToString();
			}
			// Reached only for a type outside the five handled ones.
			return "Error Default Name";
		}

		/// <summary>
		/// Returns the smallest positive number not already used after the first colon by any name
		/// in arrayList that contains defPrefix. For example, names ending :1, :3 and :3 give the
		/// sorted distinct set 1, 3; position 1 holds 3 instead of 2, so 2 is returned, while 1, 2
		/// would give 3.
		/// </summary>
		private int FindDefaultIndex(ArrayList arrayList, string defPrefix)
		{
			if(arrayList == null)
				return 1;
			
			ArrayList alComp = new ArrayList();
			foreach(LabelComponent comp in arrayList)
			{
				// Containment, not a prefix test, so a name such as "Copy of" followed by a
				// default name also claims its number.
				if(comp.ComponentName.Contains(defPrefix))
				{
					int beginIndex = comp.ComponentName.IndexOf(":");
					if(beginIndex >= 0)
					{
						// Only a suffix that Utilities.IsNumeric accepts is converted; other text
						// after the colon takes no number.
						string strIndex = comp.ComponentName.Substring(beginIndex+1);
						if(Utilities.IsNumeric(strIndex))
						{
							int number = Convert.ToInt32(strIndex);
							if(!alComp.Contains(number))
								alComp.Add(number);
						}
					}
				}
			}
			alComp.Sort();

			if(alComp.Count == 0)
				return 1;

			// After sorting, the first position whose value is not position plus one is the gap;
			// with no gap the number after the last is used.
			for(int index=0;index<alComp.Count;index++)
			{
				if((int)alComp[index] != index+1)
					return index+1;
			}
			return alComp.Count+1;
		}

		/// <summary>
		/// Makes the chosen component current, rebuilds the anchor-component list without it and
		/// binds the matching wrapper with its anchor-point choices, as the constructor does for
		/// the first component. A text that names no component leaves everything unchanged.
		/// </summary>
		private void m_cobCompName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LabelComponent lc = FindLabelAccordingName(m_cobCompName.Text);
			if(lc == null)
				return;
			m_lcCurrComp = lc;
			ArrayList al=new ArrayList();
			FillArrList(ref al,Common.VarType.AnchorComponent);
			LP_GlobalVars.UpdateItems(al,Common.VarType.AnchorComponent);
			Common.AnchorPointType apc;
			switch(lc.CurrType)
			{
				case Common.ComponentType.StaticText:	
					m_stpCurrSTProp.SetObject((LabelStaticText)lc);
					apc = GetAPType(((LabelStaticText)m_lcCurrComp).AnchorComponent);
					m_stpCurrSTProp.SetItemsForAnchorPoint(apc);
					m_pgCompProp.SelectedObject = (STextProp)m_stpCurrSTProp;
					break;
				case Common.ComponentType.Block:
					m_bpCurrBlockProp.SetObject((LabelBlock)lc);
					apc = GetAPType(((LabelBlock)m_lcCurrComp).AnchorComponent);
					m_bpCurrBlockProp.SetItemsForAnchorPoint(apc);
					m_pgCompProp.SelectedObject = (BlockProp)m_bpCurrBlockProp;
					break;
				case Common.ComponentType.Line:
					m_lpCurrLineProp.SetObject((LabelLine)lc,m_pgCompProp);
					apc = GetAPType(((LabelLine)m_lcCurrComp).AnchorComponent);
					m_lpCurrLineProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointLineStart);
					apc = GetAPType(((LabelLine)m_lcCurrComp).EndPointAnchorComponent);
					m_lpCurrLineProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointLineEnd);
					m_pgCompProp.SelectedObject = (LineProp)m_lpCurrLineProp;
					break;
				case Common.ComponentType.ReferenceText:
					m_rtpCurrRTProp.SetObject((LabelReferenceText)lc);
					apc = GetAPType(((LabelReferenceText)m_lcCurrComp).AnchorComponent);
					m_rtpCurrRTProp.SetItemsForAnchorPoint(apc);
					m_pgCompProp.SelectedObject = (RTextProp)m_rtpCurrRTProp;
					break;
				case Common.ComponentType.Dimension:
					m_dpCurrDimensionProp.SetObject((LabelDimension)lc);
					apc = GetAPType(((LabelDimension)m_lcCurrComp).AnchorComponent);
					m_dpCurrDimensionProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointDimensionStart);
					apc = GetAPType(((LabelDimension)m_lcCurrComp).EndPointAnchorComponent);
					m_dpCurrDimensionProp.SetItemsForAnchorPoint(apc,Common.VarType.AnchorPointDimensionEnd);
					m_pgCompProp.SelectedObject = (DimensionProp)m_dpCurrDimensionProp;
					break;
			}			
		}


		/// <summary>
		/// Linear search by exact, case-sensitive name; the first match wins and null means no
		/// component has that name.
		/// </summary>
		private LabelComponent FindLabelAccordingName(string name)
		{
			foreach(LabelComponent lc in m_alCompList)
				if(name == lc.ComponentName)
					return lc;			
			return null;
		}

		/// <summary>
		/// Duplicates the current component through Copy, names it "Copy of" plus the source name,
		/// appends it and makes it current; nothing happens when no component is selected.
		/// </summary>
		private void m_btnCopy_Click(object sender, System.EventArgs e)
		{
			LabelComponent lab = null;
			if(m_lcCurrComp == null)
				return;
			switch(m_lcCurrComp.CurrType)
			{
				case Common.ComponentType.StaticText:
					LabelStaticText lst = (LabelStaticText)m_lcCurrComp.Copy();
					lst.ComponentName="Copy of "+lst.ComponentName;
					m_alCompList.Add(lst);
					m_stpCurrSTProp.SetObject(lst);
					m_pgCompProp.SelectedObject = (STextProp)m_stpCurrSTProp;
					m_lcCurrComp = lst;
					lab = lst;
					break;
				case Common.ComponentType.Block:
					LabelBlock lb = (LabelBlock)m_lcCurrComp.Copy();
					lb.ComponentName="Copy of "+lb.ComponentName;
					m_alCompList.Add(lb);
					m_bpCurrBlockProp.SetObject(lb);
					m_pgCompProp.SelectedObject = (BlockProp)m_bpCurrBlockProp;
					m_lcCurrComp = lb;
					lab = lb;
					break;
				case Common.ComponentType.Line:
					LabelLine ll = (LabelLine)m_lcCurrComp.Copy();
					ll.ComponentName="Copy of "+ll.ComponentName;
					m_alCompList.Add(ll);
					m_lpCurrLineProp.SetObject(ll,m_pgCompProp);
					m_pgCompProp.SelectedObject = (LineProp)m_lpCurrLineProp;
					m_lcCurrComp = ll;
					lab = ll;
					break;
				case Common.ComponentType.ReferenceText:
					LabelReferenceText lrt = (LabelReferenceText)m_lcCurrComp.Copy();
					lrt.ComponentName="Copy of "+lrt.ComponentName;
					m_alCompList.Add(lrt);
					m_rtpCurrRTProp.SetObject(lrt);
					m_pgCompProp.SelectedObject = (RTextProp)m_rtpCurrRTProp;
					m_lcCurrComp = lrt;
					lab = lrt;
					break;
				case Common.ComponentType.Dimension:
					LabelDimension ld = (LabelDimension)m_lcCurrComp.Copy();
					ld.ComponentName="Copy of "+ld.ComponentName;
					m_alCompList.Add(ld);
					m_dpCurrDimensionProp.SetObject(ld);
					m_pgCompProp.SelectedObject = (DimensionProp)m_dpCurrDimensionProp;
					m_lcCurrComp = ld;
					lab = ld;
					break;
			}
			// The duplicate's EntityIds list is emptied, so it starts with no ids carried over
			// from the source.
			lab.EntityIds.Clear();
			m_cobCompName.Items.Add(lab.ComponentName);
			// Selecting the new name raises the selection handler, which also rebuilds the anchor
			// lists for the copy.
			m_cobCompName.Text = lab.ComponentName;
			m_cobCompName.SelectedValue = m_cobCompName.Text;
			
		}

		/// <summary>
		/// Removes the current component, first asking for a Yes answer when other components
		/// anchor to it.
		/// </summary>
		private void m_btnDelete_Click(object sender, System.EventArgs e)
		{
			LabelComponent delLC = null;
			foreach(LabelComponent lc in m_alCompList)
			{
				if(lc.ComponentName == m_lcCurrComp.ComponentName)
				{
					delLC = lc;
					break;
				}
			}

			if(delLC != null)
			{
				bool bRefed =delLC.ParentLabel.IsAnchored(delLC);
				if(bRefed)
				{
					DialogResult re = C13NApplication.MessageBox(BelriRio.Properties.Resources.PromptDelComponent,MessageBoxButtons.YesNo,MessageBoxIcon.Hand);
					if(re != DialogResult.Yes)
						return;
				}

				// Each component the deleted one anchored to gets UpdateCount(false); a line's end
				// anchor counts only when UseEndPointAnchor is set, a dimension's end anchor
				// always. Feature-line names match no component and are ignored by
				// NotifyToChangeAttribute.
				NotifyToChangeAttribute(delLC.AnchorComponent,false);
				if(delLC.CurrType == Common.ComponentType.Line)
				{
					if(((LabelLine)delLC).UseEndPointAnchor)
						NotifyToChangeAttribute(((LabelLine)delLC).EndPointAnchorComponent,false);
				}
				else if(delLC.CurrType == Common.ComponentType.Dimension)
				{
					NotifyToChangeAttribute(((LabelDimension)delLC).EndPointAnchorComponent,false);
				}

				// Kept in m_alCompDeleted so OK can hand it to the label; the combo item is
				// removed by name.
				m_alCompDeleted.Add(delLC);
				m_alCompList.Remove(delLC);
				m_cobCompName.Items.Remove(delLC.ComponentName);
				if(m_alCompList.Count >= 1)
				{
					// The first remaining component becomes current; setting Text selects it and
					// lets the selection handler rebind the grid.
					m_lcCurrComp = (LabelComponent)m_alCompList[0];
					if(bRefed)
					{
						// Components that anchored to the deleted name are updated through the
						// label, only in this branch where at least one component remains.
						delLC.ParentLabel.UpdateAnchorComponent(delLC.ComponentName);
					}
					m_cobCompName.Text = m_lcCurrComp.ComponentName;
				}
				else
				{
					// With no components left the grid is emptied and redrawn.
					m_lcCurrComp = null;
					m_pgCompProp.SelectedObject = null;	
					m_pgCompProp.Refresh();
				}
			}
		}


		/// <summary>
		/// The deleted list is handed over before validation, so it reaches the label even when a
		/// component then fails. Validation stops at the first failing component and skips Close.
		/// </summary>
		private void m_btnOk_Click(object sender, System.EventArgs e)
		{
			//set the delete dependent ArrayList for CorridorLabel.cs
			m_clInst.ComponentsDeleted.Clear();
			foreach(LabelComponent comp in m_alCompDeleted)
				m_clInst.ComponentsDeleted.Add(comp);

			foreach(LabelComponent lc in m_alCompList)
			{
				if(!lc.ValidateProperties())
				{
					validateOk = false;
					return;
				}
			}

			this.Close();
		}

		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
        /// <summary>
        /// Key code 27 is Escape; KeyPreview is on, so the form sees it before the focused control
        /// and closes as Cancel does.
        /// </summary>
        private void Label_Properties_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                this.Close();
            }
        }


		/// <summary>
		/// Orientation and layer changes go straight into the label as soon as a new item is
		/// selected, without waiting for OK.
		/// </summary>
		private void m_cobOriRef_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_clInst.OrientationReference = m_cobOriRef.Text;
		}

		private void m_cobLayers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_clInst.LayerName = m_cobLayers.Text;
		}

		/// <summary>
		/// True only when no combo item equals value exactly, so a name already used by any
		/// component is rejected.
		/// </summary>
		internal bool ValidateName(string value)
		{
			foreach(string s in this.m_cobCompName.Items)
				if(s == value)
					return false;
			return true;
		}

		/// <summary>
		/// Renames the first combo item equal to ori to dest; does nothing when ori is not listed.
		/// The component object itself is not touched here.
		/// </summary>
		internal void UpdateComponentName(string ori,string dest)
		{
			for(int index=0;index<m_cobCompName.Items.Count;index++)
				if(ori == m_cobCompName.Items[index].ToString())
				{
					m_cobCompName.Items[index] = dest;
					return;
				}
		}

		/// <summary>
		/// Opens the add-component menu just under the button by offsetting its top-left corner by
		/// the button's height.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			int iX = 0;
			int iY = button1.Size.Height;
			Point p = new Point(iX,iY);
			contextMenuStrip1.Show(button1,p);
		}

		/// <summary>
		/// Each menu item creates one component type and sets the button image to the entry with
		/// the same index in imageList1, which holds the five types in menu order.
		/// </summary>
		private void toolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			CreateNewComponent(Common.ComponentType.StaticText);
			this.button1.ImageIndex = 0;
		}

		private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
		{
			CreateNewComponent(Common.ComponentType.Block);
			this.button1.ImageIndex = 1;
			this.button1.Refresh();

		}

		private void toolStripMenuItem3_Click(object sender, System.EventArgs e)
		{
			CreateNewComponent(Common.ComponentType.Line);
			this.button1.ImageIndex = 2;
			this.button1.Refresh();
		}

		private void toolStripMenuItem4_Click(object sender, System.EventArgs e)
		{
			CreateNewComponent(Common.ComponentType.ReferenceText);
			this.button1.ImageIndex = 3;
			this.button1.Refresh();
		}

		private void toolStripMenuItem5_Click(object sender, System.EventArgs e)
		{
			CreateNewComponent(Common.ComponentType.Dimension);
			this.button1.ImageIndex = 4;
			this.button1.Refresh();
		}

		/// <summary>
		/// Looks a component up by name and passes readOnly to its UpdateCount; names that match no
		/// component, such as feature-line names, are ignored.
		/// </summary>
		internal void NotifyToChangeAttribute(string compName,bool readOnly)
		{
			LabelComponent labComp = null;
			foreach(LabelComponent comp in m_alCompList)
				if(compName == comp.ComponentName)
				{
					labComp = comp;
					break;
				}

			if(labComp == null)
				return;

			labComp.UpdateCount(readOnly);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds the context menu, tooltip and image list that
				// InitializeComponent creates with it.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Label_Properties));
			this.label1 = new System.Windows.Forms.Label();
			this.m_cobLayers = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_cobOriRef = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.m_btnCopy = new System.Windows.Forms.Button();
			this.m_pgCompProp = new System.Windows.Forms.PropertyGrid();
			this.m_cobCompName = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_cobLayers
			// 
			this.m_cobLayers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cobLayers.FormattingEnabled = true;
			resources.ApplyResources(this.m_cobLayers, "m_cobLayers");
			this.m_cobLayers.Name = "m_cobLayers";
			this.m_cobLayers.SelectedIndexChanged += new System.EventHandler(this.m_cobLayers_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// m_cobOriRef
			// 
			this.m_cobOriRef.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cobOriRef.FormattingEnabled = true;
			this.m_cobOriRef.Items.AddRange(new object[] {
            BelriRio.Properties.Resources.NameOriRefObject,
            BelriRio.Properties.Resources.NameOriRefWCS});
			resources.ApplyResources(this.m_cobOriRef, "m_cobOriRef");
			this.m_cobOriRef.Name = "m_cobOriRef";
			this.m_cobOriRef.SelectedIndexChanged += new System.EventHandler(this.m_cobOriRef_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.m_btnDelete);
			this.groupBox1.Controls.Add(this.m_btnCopy);
			this.groupBox1.Controls.Add(this.m_pgCompProp);
			this.groupBox1.Controls.Add(this.m_cobCompName);
			this.groupBox1.Controls.Add(this.label3);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.ImageList = this.imageList1;
			this.button1.Name = "button1";
			this.toolTip1.SetToolTip(this.button1, resources.GetString("button1.ToolTip"));
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Image = global::BelriRio.Properties.Resources.DeleteLabelComponent;
			resources.ApplyResources(this.m_btnDelete, "m_btnDelete");
			this.m_btnDelete.Name = "m_btnDelete";
			this.toolTip1.SetToolTip(this.m_btnDelete, resources.GetString("m_btnDelete.ToolTip"));
			this.m_btnDelete.UseVisualStyleBackColor = true;
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// m_btnCopy
			// 
			this.m_btnCopy.Image = global::BelriRio.Properties.Resources.CopyLabelComponent;
			resources.ApplyResources(this.m_btnCopy, "m_btnCopy");
			this.m_btnCopy.Name = "m_btnCopy";
			this.toolTip1.SetToolTip(this.m_btnCopy, resources.GetString("m_btnCopy.ToolTip"));
			this.m_btnCopy.UseVisualStyleBackColor = true;
			this.m_btnCopy.Click += new System.EventHandler(this.m_btnCopy_Click);
			// 
			// m_pgCompProp
			// 
			resources.ApplyResources(this.m_pgCompProp, "m_pgCompProp");
			this.m_pgCompProp.Name = "m_pgCompProp";
			this.m_pgCompProp.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.m_pgCompProp.ToolbarVisible = false;
			// 
			// m_cobCompName
			// 
			this.m_cobCompName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cobCompName.FormattingEnabled = true;
			resources.ApplyResources(this.m_cobCompName, "m_cobCompName");
			this.m_cobCompName.Name = "m_cobCompName";
			this.m_cobCompName.SelectedIndexChanged += new System.EventHandler(this.m_cobCompName_SelectedIndexChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// m_btnOk
			// 
			this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.m_btnOk, "m_btnOk");
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.UseVisualStyleBackColor = true;
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.toolStripMenuItem1,
																							this.toolStripMenuItem2,
																							this.toolStripMenuItem3,
																							this.toolStripMenuItem4,
																							this.toolStripMenuItem5});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");

			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Image = global::BelriRio.Properties.Resources.lscCreateText_;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Text = BelriRio.Properties.Resources.NameLabelStaticText;
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Image = global::BelriRio.Properties.Resources.lscCreateBlock_;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			this.toolStripMenuItem2.Text = BelriRio.Properties.Resources.NameLabelBlock;
			this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Image = global::BelriRio.Properties.Resources.lscCreateLine_;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			this.toolStripMenuItem3.Text = BelriRio.Properties.Resources.NameLabelLine;
			this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Image = global::BelriRio.Properties.Resources.lscCreateRefText;
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			this.toolStripMenuItem4.Text = BelriRio.Properties.Resources.NameLabelReferenceText;
			this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Image = global::BelriRio.Properties.Resources.lscCreateDimension_;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			this.toolStripMenuItem5.Text = BelriRio.Properties.Resources.NameLabelDimension;
			this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "lscCreateText_.bmp");
			this.imageList1.Images.SetKeyName(1, "lscCreateBlock_.bmp");
			this.imageList1.Images.SetKeyName(2, "lscCreateLine_.bmp");
			this.imageList1.Images.SetKeyName(3, "lscCreateRefText.bmp");
			this.imageList1.Images.SetKeyName(4, "lscCreateDimension_.bmp");
			// 
			// Label_Properties
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_cobOriRef);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_cobLayers);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Label_Properties";
			this.ShowInTaskbar = false;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Label_Properties_KeyPress);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
