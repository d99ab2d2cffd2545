/*
 * Supports editing corridor label settings in a property grid. MyEditor opens modal color,
 * linetype and lineweight dialogs. Three drop-down editors offer string lists, and ItemsConverter
 * supplies fixed choice lists by property name. All lists live in static arrays on LP_GlobalVars,
 * which UpdateItems replaces one at a time, so they must be filled before an editor is constructed
 * or a converter is queried. Each drop-down editor keeps one ListBox, refills it on every edit and
 * relies on its selection event to close the drop-down.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using ColorDialog = Autodesk.AutoCAD.Windows.ColorDialog;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
  #region Color Editor
  /// <summary>
  /// Picks a dialog by the edited property's name. It first checks three resource-defined names,
  /// each returning right after OK, then switches on literal names. Any other name returns the
  /// incoming value.
  /// </summary>
  internal class MyEditor : UITypeEditor
  {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      // Read-only properties get no edit button; all others get a modal one. This assumes
      // PropertyDescriptor is set whenever Instance is, while a null context or instance defers to
      // the base style.
      if ((context != null) && (context.Instance != null))
        if (context.PropertyDescriptor.IsReadOnly)
          return UITypeEditorEditStyle.None;
        else
          return UITypeEditorEditStyle.Modal;
      return base.GetEditStyle(context);
    }

    [RefreshProperties(RefreshProperties.All)]
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      // Without a context there is no property name to dispatch on, so the base editor handles the
      // value.
      if ((context == null) || (provider == null) || (context.Instance == null))
        return base.EditValue(provider, value);

      string sPropertyName = context.PropertyDescriptor.Name;

      if (sPropertyName == Properties.Resources.NamePropColor)
      {
        var colorDialog = new ColorDialog
        {
          IncludeByBlockByLayer = true
        };
        // On cancel, control continues to the later checks instead of returning, so a literal case
        // in the switch can still match this property's name.
        if (DialogResult.OK == colorDialog.ShowDialog())
        {
          value = colorDialog.Color;
          return value;
        }
      }
      if (sPropertyName == Properties.Resources.NamePropLinetype)
      {
        var linetypeDialog = new LinetypeDialog
        {
          IncludeByBlockByLayer = true
        };
        if (DialogResult.OK == linetypeDialog.ShowDialog())
        {
          // The dialog yields a database ObjectId, but the property stores a linetype name. The
          // active document's COM linetype table is therefore scanned for the entry whose ObjectID
          // equals the id's old pointer value. With no match, the value stays as it came in and
          // control falls through.
          ObjectId ltId = linetypeDialog.Linetype;
          foreach (Autodesk.AutoCAD.Interop.Common.AcadLineType sym in C13NApplication.AeccXApplication.ActiveDocument.Linetypes)
          {
            if (sym.ObjectID == ltId.OldIdPtr.ToInt64())
            {
              value = sym.Name;
              return value;
            }
          }
        }
      }
      if (sPropertyName == Properties.Resources.NamePropLineweight)
      {
        var lwDlg = new LineWeightDialog
        {
          IncludeByBlockByLayer = true
        };
        if (DialogResult.OK == lwDlg.ShowDialog())
        {
          // Stores the dialog's LineWeight value itself rather than a name, unlike the linetype
          // branch.
          value = lwDlg.LineWeight;
          return value;
        }
      }

      // String matching is case-sensitive, so both spellings of linetype and lineweight are
      // listed. Here each case only assigns and breaks, leaving the single return at the end.
      switch (sPropertyName)
      {
        case "Color":
        case "BorderColor":
          {
            var colorDialog = new ColorDialog
            {
              IncludeByBlockByLayer = true
            };
            if (DialogResult.OK == colorDialog.ShowDialog())
              value = colorDialog.Color;
            break;
          }
        case "LineType":
        case "Linetype":
          {
            var linetypeDialog = new LinetypeDialog
            {
              IncludeByBlockByLayer = true
            };
            if (DialogResult.OK == linetypeDialog.ShowDialog())
            {
              ObjectId objectId = linetypeDialog.Linetype;
              // Uses the same id-to-name lookup as above, but the loop runs to the end and assigns
              // on every match.
              foreach (Autodesk.AutoCAD.Interop.Common.AcadLineType sym in C13NApplication.AeccXApplication.ActiveDocument.Linetypes)
              {
                if (sym.ObjectID == objectId.OldIdPtr.ToInt64())
                  value = sym.Name;
              }
            }
            break;
          }
        case "LineWeight":
        case "Lineweight":
          {
            var lwDlg = new LineWeightDialog
            {
              IncludeByBlockByLayer = true
            };
            if (DialogResult.OK == lwDlg.ShowDialog())
              value = lwDlg.LineWeight;
            break;
          }
      }
      return value;
    }
  }
  #endregion

  #region editor
  /// <summary>
  /// Drop-down editor over LP_GlobalVars._ListOfAnchorComponent. The constructor enumerates that
  /// array, so it must be set before the editor is created or the foreach throws.
  /// </summary>
  internal class ListBoxEditorAC : UITypeEditor
  {
    private ListBox listBox;
    private IWindowsFormsEditorService service;

    public ListBoxEditorAC()
    {
      listBox = new ListBox { BorderStyle = BorderStyle.None };
      listBox.Items.Clear();
      listBox.BeginUpdate();
      foreach (string item in LP_GlobalVars._ListOfAnchorComponent)
      {
        listBox.Items.Add(item);
      }

      listBox.EndUpdate();
      // The height fits one font line per item at construction time; the refill in EditValue does
      // not resize it.
      listBox.Size = new Size(10, listBox.Font.Height * listBox.Items.Count);
      // Choosing an item is what ends the drop-down; see OnSelectedIndexChanged.
      listBox.SelectedIndexChanged += OnSelectedIndexChanged;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      // Assumes the grid is editing a LineProp, so any other instance throws InvalidCastException
      // here. It reads the default value of the entry that Properties.IndexOf finds for
      // Resources.Name so the refill can leave that component out. For example, with list A, B, C
      // and a default of B, the drop-down offers A and C.
      LineProp aprop = (LineProp)context.Instance;
      var defName = (string)aprop.Properties[aprop.Properties.IndexOf(BelriRio.Properties.Resources.Name)].DefaultValue;
      listBox.Items.Clear();
      foreach (string item in LP_GlobalVars._ListOfAnchorComponent)
      {
        if(defName!=item)
          listBox.Items.Add(item);
      }
      // Stored in a field so the selection handler can close the drop-down, and fetched only after
      // the refill: clearing a list with a selection raises the handler, which clears the field.
      service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      if (service != null)
      {
        service.DropDownControl(listBox); // Drops this ListBox into its own carrier!

        // DropDownControl blocks until the drop-down closes, either through the selection handler
        // or by the user leaving it. A remaining selection becomes the new value; otherwise the
        // incoming value is returned.
        if (listBox.SelectedItem != null)
        {
          return listBox.SelectedItem;
        }
      }

      return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if ((context != null) && (context.Instance != null))
        if (context.PropertyDescriptor.IsReadOnly)
          return UITypeEditorEditStyle.None;
        else
          return UITypeEditorEditStyle.DropDown;
      return base.GetEditStyle(context);
    }

    /// <summary>
    /// Clearing service makes later selection changes do nothing until the next EditValue fetches
    /// it again.
    /// </summary>
    private void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      if (service != null)
      {
        service.CloseDropDown();
        service = null;
      }
    }
  }

  /// <summary>
  /// Same drop-down pattern as ListBoxEditorAC, but over _ListOfAnchorPointLineStart. It refills
  /// the full list on each edit, leaves no item out and does not cast the instance.
  /// </summary>
  internal class ListBoxEditorAPS : UITypeEditor
  {
    private ListBox listBox;
    private IWindowsFormsEditorService service;

    public ListBoxEditorAPS()
    {
      listBox = new ListBox { BorderStyle = BorderStyle.None };
      listBox.Items.Clear();
      listBox.BeginUpdate();
      foreach (string item in LP_GlobalVars._ListOfAnchorPointLineStart)
      {
        listBox.Items.Add(item);
      }

      listBox.EndUpdate();
      listBox.Size = new Size(10, listBox.Font.Height * listBox.Items.Count);
      listBox.SelectedIndexChanged += OnSelectedIndexChanged;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      listBox.Items.Clear();
      listBox.BeginUpdate();
      foreach (string item in LP_GlobalVars._ListOfAnchorPointLineStart)
      {
        listBox.Items.Add(item);
      }

      listBox.EndUpdate();
      // Fetched after the refill, whose clearing can raise the selection handler.
      service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      if (service != null)
      {
        service.DropDownControl(listBox); // Drops this ListBox into its own carrier!

        if (listBox.SelectedItem != null)
        {
          return listBox.SelectedItem;
        }
      }

      return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if ((context != null) && (context.Instance != null))
        if (context.PropertyDescriptor.IsReadOnly)
          return UITypeEditorEditStyle.None;
        else
          return UITypeEditorEditStyle.DropDown;
      return base.GetEditStyle(context);
    }

    private void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      if (service != null)
      {
        service.CloseDropDown();
        service = null;
      }
    }
  }

  /// <summary>
  /// Same drop-down pattern as ListBoxEditorAPS, but over _ListOfAnchorPointLineEnd.
  /// </summary>
  internal class ListBoxEditorAPE : UITypeEditor
  {
    private ListBox listBox;
    private IWindowsFormsEditorService service;

    public ListBoxEditorAPE()
    {
      listBox = new ListBox { BorderStyle = BorderStyle.None };
      listBox.Items.Clear();
      listBox.BeginUpdate();
      foreach (string item in LP_GlobalVars._ListOfAnchorPointLineEnd)
      {
        listBox.Items.Add(item);
      }

      listBox.EndUpdate();
      listBox.Size = new Size(10, listBox.Font.Height * listBox.Items.Count);
      listBox.SelectedIndexChanged += OnSelectedIndexChanged;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      listBox.Items.Clear();
      listBox.BeginUpdate();
      foreach (string item in LP_GlobalVars._ListOfAnchorPointLineEnd)
      {
        listBox.Items.Add(item);
      }

      listBox.EndUpdate();
      // Fetched after the refill, whose clearing can raise the selection handler.
      service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      if (service != null)
      {
        service.DropDownControl(listBox); // Drops this ListBox into its own carrier!

        if (listBox.SelectedItem != null)
        {
          return listBox.SelectedItem;
        }
      }
      return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if ((context != null) && (context.Instance != null))
        if (context.PropertyDescriptor.IsReadOnly)
          return UITypeEditorEditStyle.None;
        else
          return UITypeEditorEditStyle.DropDown;
      return base.GetEditStyle(context);
    }

    private void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      if (service != null)
      {
        service.CloseDropDown();
        service = null;
      }
    }
  }
  #endregion

  #region GlobalVars
  /// <summary>
  /// Process-wide string lists shared by the editors and ItemsConverter. Each list except
  /// _listOfContents stays null until UpdateItems sets it. _listOfContents is built once from five
  /// resource names when the class initializes.
  /// </summary>
  internal class LP_GlobalVars //global variables
  {
    static internal string[] _ListOfTextStyle;
    static internal string[] _ListOfDimensionStyle;
    static internal string[] _ListOfAnchorComponent;
    static internal string[] _ListOfAnchorPointStaticText;
    static internal string[] _ListOfAnchorPointBlock;
    static internal string[] _ListOfAnchorPointLineStart;
    static internal string[] _ListOfAnchorPointLineEnd;
    static internal string[] _ListOfAnchorPointReferenceText;
    static internal string[] _ListOfAnchorPointDimensionStart;
    static internal string[] _ListOfAnchorPointDimensionEnd;
    static internal string[] _ListOfBlockName;
    static internal string[] _ListOfDynamicBlockHeight;
    static internal string[] _listOfContents = new string[]{Properties.Resources.NameReferenceTextStation, Properties.Resources.NameReferenceTextFL1Ele,
      Properties.Resources.NameReferenceTextFL2Ele, Properties.Resources.NameReferenceTextMPEle, Properties.Resources.NameReferenceTextSlope};
    
    /// <summary>
    /// Replaces the list chosen by vt with a new array copied from al. Each element is cast to
    /// string, so a non-string element throws InvalidCastException. A VarType with no case here
    /// changes nothing. An editor's ListBox filled earlier keeps its old items until its next
    /// refill.
    /// </summary>
    public static void UpdateItems(ArrayList al, Common.VarType vt)
    {
      int alCount = al.Count;
      switch (vt)
      {
        case Common.VarType.AnchorComponent:
          _ListOfAnchorComponent = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorComponent[i] = (string)al[i];
          break;
        case Common.VarType.AnchorPointStaticText:
          _ListOfAnchorPointStaticText = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorPointStaticText[i] = (string)al[i];
          break;
          case Common.VarType.AnchorPointBlock:
          _ListOfAnchorPointBlock = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorPointBlock[i] = (string)al[i];
          break;
          case Common.VarType.AnchorPointLineStart:
          _ListOfAnchorPointLineStart = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorPointLineStart[i] = (string)al[i];
          break;
          case Common.VarType.AnchorPointLineEnd:
          _ListOfAnchorPointLineEnd = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorPointLineEnd[i] = (string)al[i];
          break;
          case Common.VarType.AnchorPointReferenceText:
          _ListOfAnchorPointReferenceText = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorPointReferenceText[i] = (string)al[i];
          break;
          case Common.VarType.AnchorPointDimensionStart :
          _ListOfAnchorPointDimensionStart = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorPointDimensionStart[i] = (string)al[i];
          break;
        case Common.VarType.AnchorPointDimensionEnd:
          _ListOfAnchorPointDimensionEnd = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfAnchorPointDimensionEnd[i] = (string)al[i];
          break;
        case Common.VarType.TextStyle:
          _ListOfTextStyle = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfTextStyle[i] = (string)al[i];
          break;
        case Common.VarType.DimensionStyle:
          _ListOfDimensionStyle = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfDimensionStyle[i] = (string)al[i];
          break;
        case Common.VarType.BlockName:
          _ListOfBlockName = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfBlockName[i] = (string)al[i];
          break;
        case Common.VarType.DynamicBlockHeight:
          _ListOfDynamicBlockHeight = new string[alCount];
          for (int i = 0; i < alCount; i++)
            _ListOfDynamicBlockHeight[i] = (string)al[i];
          break;
      }
    }

  }
#endregion

  #region TypeConverter
  /// <summary>
  /// Adds no overrides, so it keeps the base TypeConverter behavior: no standard values, no
  /// sub-properties and no conversion from typed text.
  /// </summary>
  public class EmptyConverter : TypeConverter
  {
  }
  
  /// <summary>
  /// Serves exclusive standard values, so the grid shows a drop-down without free text entry. The
  /// list is picked by the property's name.
  /// </summary>
  public class ItemsConverter : StringConverter
  {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      // Five anchor-component names share one list. Line start and line end anchor points have no
      // case here because the drop-down editors serve them. Any unmatched name returns null,
      // meaning no standard values.
      switch (context.PropertyDescriptor.Name)
      {
        case "TextStyle":
          return new StandardValuesCollection(LP_GlobalVars._ListOfTextStyle);
        case "DimensionStyle":
          return new StandardValuesCollection(LP_GlobalVars._ListOfDimensionStyle);
        case "AnchorComponent":
        case "SPAnchorComponent":
        case "EPAnchorComponent":
        case "DSAnchorComponent":
        case "DEAnchorComponent":
          return new StandardValuesCollection(LP_GlobalVars._ListOfAnchorComponent);
        case "STAnchorPoint":
          return new StandardValuesCollection(LP_GlobalVars._ListOfAnchorPointStaticText);
        case "BAnchorPoint":
          return new StandardValuesCollection(LP_GlobalVars._ListOfAnchorPointBlock);
        case "RTAnchorPoint":
          return new StandardValuesCollection(LP_GlobalVars._ListOfAnchorPointReferenceText);
        case "DSAnchorPoint":
          return new StandardValuesCollection(LP_GlobalVars._ListOfAnchorPointDimensionStart);
        case "DEAnchorPoint":
          return new StandardValuesCollection(LP_GlobalVars._ListOfAnchorPointDimensionEnd);
        case "Contents":
          return new StandardValuesCollection(LP_GlobalVars._listOfContents);
        case "BlockName":
          return new StandardValuesCollection(LP_GlobalVars._ListOfBlockName);
        case "DynamicBlockHeight":
          return new StandardValuesCollection(LP_GlobalVars._ListOfDynamicBlockHeight);
        default:
          return null;
      }
    }
  }
  #endregion

  #region attribute
  /// <summary>
  /// Stores resource key strings for a property's display name, description and source table, at
  /// most one attribute per property and inherited by overrides. Description and Table stay empty
  /// unless set as named arguments.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
  public class GlobalizedPropertyAttribute : Attribute
  {
    private string resourceName = "";
    private string resourceDescription = "";
    private string resourceTable = "";

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name"></param>
    public GlobalizedPropertyAttribute(string name)
    {
      resourceName = name;
    }

    /// <summary>
    /// Name
    /// </summary>
    public string Name
    {
      get { return resourceName; }
      set { resourceName = value; }
    }

    /// <summary>
    /// Description
    /// </summary>
    public string Description
    {
      get { return resourceDescription; }
      set { resourceDescription = value; }
    }

    /// <summary>
    /// Table
    /// </summary>
    public string Table
    {
      get { return resourceTable; }
      set { resourceTable = value; }
    }
  }
  #endregion
}
