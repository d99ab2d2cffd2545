/*
 * Backs the property grid that edits one static-text component of a label style, with localized
 * texts and fixed drop-down choice lists. Before the grid reads properties, callers fill the
 * shared static arrays in LP_GlobalVars through UpdateItems; ItemsConverter then gives the grid
 * the array that matches each property name as an exclusive drop-down. GlobalizedObject wraps
 * every property descriptor in a GlobalizedPropertyDescriptor, which looks up the display name,
 * category and description in embedded resources, and it can return the properties in a fixed
 * order. STextProp derives from it and forwards each property to a LabelStyleComponentStaticText
 * set through SetObject. When the anchor component changes, it rebuilds the anchor point list and
 * resets the anchor point.
 */
using System;
using System.ComponentModel;
using Autodesk.AutoCAD.DatabaseServices;
using System.Resources;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Drawing.Design;
using Autodesk.AutoCAD.Colors;
using BelriRio.Lib;
using BelriRio.Properties;
using BelriRio.Tools.Corridor.CorridorLabel;
using System.Runtime.CompilerServices;

namespace BelriRio.UiClasses
{
    /// <summary>
    /// Holds one static array of choice strings per drop-down kind, shared by every grid in the
    /// process. Each array stays null until UpdateItems is called for its VarType, and both
    /// ItemsConverter and the STextProp getters read these arrays directly.
    /// </summary>
    class LP_GlobalVars
    {
        // Global List Items for using ProGrid
        internal static string[] _ListOfTextStyle = null;
        internal static string[] _ListOfDimensionStyle = null;
        internal static string[] _ListOfAnchorComponent = null;
        internal static string[] _ListOfAnchorPointStaticText = null;
        internal static string[] _ListOfAnchorPointBlock = null;
        internal static string[] _ListOfAnchorPointLineStart = null;
        internal static string[] _ListOfAnchorPointLineEnd = null;
        internal static string[] _ListOfAnchorPointReferenceText = null;
        internal static string[] _ListOfAnchorPointDimensionStart = null;
        internal static string[] _ListOfAnchorPointDimensionEnd = null;
        internal static string[] _ListOfBlockName = null;
        internal static string[] _ListOfDynamicBlockHeight = null;
        internal static string[] _listOfContents = null;

        // Methods
        // update a list of item to be used as ItemConverter of ProGrid
        public static void UpdateItems(ArrayList al, LabelingCommon.VarType vt)
        {
            // Each case replaces the array for its kind with a fresh copy of al, in the same
            // order. An element that is not a string makes the cast throw InvalidCastException. An
            // empty list yields a zero-length array. A VarType without a case leaves every array
            // untouched.
            int count = al.Count;
            switch (vt)
            {
                case LabelingCommon.VarType.AnchorComponent:
                    _ListOfAnchorComponent = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorComponent[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.AnchorPointStaticText:
                    _ListOfAnchorPointStaticText = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorPointStaticText[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.AnchorPointBlock:
                    _ListOfAnchorPointBlock = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorPointBlock[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.AnchorPointLineStart:
                    _ListOfAnchorPointLineStart = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorPointLineStart[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.AnchorPointLineEnd:
                    _ListOfAnchorPointLineEnd = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorPointLineEnd[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.AnchorPointReferenceText:
                    _ListOfAnchorPointReferenceText = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorPointReferenceText[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.AnchorPointDimensionStart:
                    _ListOfAnchorPointDimensionStart = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorPointDimensionStart[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.AnchorPointDimensionEnd:
                    _ListOfAnchorPointDimensionEnd = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfAnchorPointDimensionEnd[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.TextStyle:
                    _ListOfTextStyle = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfTextStyle[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.DimensionStyle:
                    _ListOfDimensionStyle = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfDimensionStyle[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.BlockName:
                    _ListOfBlockName = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfBlockName[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.DynamicBlockHeight:
                    _ListOfDynamicBlockHeight = new string[count];
                    for (int i = 0; i < count; i++)
                        _ListOfDynamicBlockHeight[i] = (string)al[i];
                    break;
                case LabelingCommon.VarType.Content:
                    _listOfContents = new string[count];
                    for (int i = 0; i < count; i++)
                    _listOfContents[i] = (string)al[i];
                    break;
            }
        }
    }

    // EmptyConverter to hander an editor has no combo box. Just a empty text box.
    public class EmptyConverter : TypeConverter { }

    /// <summary>
    /// Supplies drop-down choices by the name of the property being edited, so this one converter
    /// type serves every property named in its switch.
    /// </summary>
    public class ItemsConverter : StringConverter
    {
        // Sets that the combo box is displayed in the properties window.
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid call GetStandardValues and show a drop-down.
            return true;
        }
        // Sets that the combo box will be non-editable.
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returning true makes the drop-down exclusive: the grid accepts only values from the
            // list and no typed text.
            return true;
        }
        // Sets the values for the combo box in the properties window.
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The property name selects the array, and the five anchor component names all share
            // one list. A name not handled here returns null, so the grid offers no choices for
            // it. If the chosen array has not been filled yet, the collection is built over null.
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

    /// <summary>
    /// Marks a property with resource keys for its display name and description, plus an optional
    /// resource table to read them from. GlobalizedPropertyDescriptor reads this attribute, and an
    /// empty string in any of the three means the default is used instead.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class GlobalizedPropertyAttribute : Attribute
    {
        private string resourceName = "";
        private string resourceDescription = "";
        private string resourceTable = "";

        /// <summary>
        /// The constructor sets only the name key; Description and Table are given as named
        /// arguments on the attribute.
        /// </summary>
        public GlobalizedPropertyAttribute(string name)
        {
            resourceName = name;
        }

        public string Name
        {
            get { return resourceName; }
            set { resourceName = value; }
        }

        public string Description
        {
            get { return resourceDescription; }
            set { resourceDescription = value; }
        }

        public string Table
        {
            get { return resourceTable; }
            set { resourceTable = value; }
        }
    }

    // This class serves as a wrapper around PropertyDescriptor so that we can override
    // the DisplayName, Category, and Description properties with localized versions.
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// The wrapped descriptor. Value access, reset, read-only state and type information all
        /// pass straight through to it; only DisplayName, Category and Description are replaced.
        /// </summary>
        PropertyDescriptor basePropertyDescriptor;
        private string localizedName = "";
        private string localizedDescription = "";

        /// <summary>
        /// The base constructor copies the name and attributes of the wrapped descriptor, so this
        /// wrapper's Attributes match it.
        /// </summary>
        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        public override bool CanResetValue(object component)
        {
            return this.basePropertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return this.basePropertyDescriptor.ComponentType; }
        }

        // "DisplayName"表示特性面板左侧显示内容
        public override string DisplayName
        {
            get
            {
                string rc = "";
                string localizedName = "";
                // If the property carries a GlobalizedPropertyAttribute, its Name becomes the
                // resource key and its Table the resource base name. AllowMultiple is false, so at
                // most one match is expected.
                foreach (Attribute attr in this.basePropertyDescriptor.Attributes)
                {
                    if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        localizedName = ((GlobalizedPropertyAttribute)attr).Name;
                        rc = ((GlobalizedPropertyAttribute)attr).Table;
                    }
                }
                if (rc.Length == 0)
                {
                    // Default table, e.g. "BelriRio.UiClasses.STextProp" for the properties of
                    // STextProp.
                    rc = basePropertyDescriptor.ComponentType.Namespace + "." + this.basePropertyDescriptor.ComponentType.Name; ;
                }
                // When the attribute gives no key, the undecorated display name is used as the
                // key. That name is the property name unless a DisplayNameAttribute sets another.
                if (localizedName.Length == 0)
                {
                    localizedName = this.basePropertyDescriptor.DisplayName;
                }
                // For example, TextStyle on STextProp with no attribute reads key "TextStyle" from
                // table "BelriRio.UiClasses.STextProp". If the key is absent, GetString returns
                // null and the undecorated display name is shown. A table that is not embedded at
                // all makes GetString throw MissingManifestResourceException instead. A new
                // ResourceManager is created on every read.
                ResourceManager rm = new ResourceManager(rc, this.basePropertyDescriptor.ComponentType.Assembly);
                string s = rm.GetString(localizedName);
                this.localizedName = s == null ? this.basePropertyDescriptor.DisplayName : s;
                return this.localizedName; 
            }
        }

        /// <summary>
        /// Uses the same lookup as DisplayName. Without an attribute, the key is the category
        /// string itself, so [Category("CategoryText")] reads key "CategoryText". With an
        /// attribute, its Name is the key, which is the same key the display name uses.
        /// </summary>
        public override string Category
        {
            get
            {
                string rc = "";
                string localizedName = "";
                foreach (Attribute attr in this.basePropertyDescriptor.Attributes)
                {
                    if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        localizedName = ((GlobalizedPropertyAttribute)attr).Name;
                        rc = ((GlobalizedPropertyAttribute)attr).Table;
                    }
                }
                if (rc.Length == 0)
                {
                    rc = basePropertyDescriptor.ComponentType.Namespace + "." + this.basePropertyDescriptor.ComponentType.Name; ;
                }
                if (localizedName.Length == 0)
                {
                    localizedName = this.basePropertyDescriptor.Category;
                }
                ResourceManager rm = new ResourceManager(rc, this.basePropertyDescriptor.ComponentType.Assembly);
                string s = rm.GetString(localizedName);
                this.localizedName = s == null ? this.basePropertyDescriptor.Category : s;
                return this.localizedName;
            }
        }

        /// <summary>
        /// Without an attribute Description, the key is the undecorated display name plus
        /// "Description", for example "TextHeightDescription". A missing key gives an empty string,
        /// not a fallback text.
        /// </summary>
        public override string Description
        {
            get
            {
                string rc = "";
                string localizedName = "";
                foreach (Attribute attr in this.basePropertyDescriptor.Attributes)
                {
                    if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        localizedName = ((GlobalizedPropertyAttribute)attr).Description;
                        rc = ((GlobalizedPropertyAttribute)attr).Table;
                    }
                }
                if (rc.Length == 0)
                {
                    rc = basePropertyDescriptor.ComponentType.Namespace + "." + this.basePropertyDescriptor.ComponentType.Name; ;
                }
                if (localizedName.Length == 0)
                {
                    localizedName = this.basePropertyDescriptor.DisplayName + "Description"; ;
                }
                ResourceManager rm = new ResourceManager(rc, this.basePropertyDescriptor.ComponentType.Assembly);
                string s = rm.GetString(localizedName);
                this.localizedDescription = s == null ? "" : s;
                return this.localizedDescription;
            }
        }

        /// <summary>
        /// Reads and writes go unchanged to the wrapped descriptor, with the same component.
        /// </summary>
        public override object GetValue(object component)
        {
            return this.basePropertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get { return this.basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name
        {
            get { return this.basePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return this.basePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            this.basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return this.basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            this.basePropertyDescriptor.SetValue(component, value);
        }
    }

    /// <summary>
    /// Lets its subclasses describe themselves to the property grid through ICustomTypeDescriptor.
    /// Every member except the property list returns the default reflection-based TypeDescriptor
    /// answer. Passing true for noCustomTypeDesc keeps those calls from coming back into this
    /// class.
    /// </summary>
    public class GlobalizedObject : ICustomTypeDescriptor
    {
        /// <summary>
        /// Built on the first GetProperties call and reused afterwards, so later calls get the same
        /// wrapped descriptors.
        /// </summary>
        private PropertyDescriptorCollection globalizedProps;
        // Sorting
        private string[] sortName;
        private bool sortCheck;
        /// <summary>
        /// Copies the order array, so later changes to the caller's array do not change the sort
        /// order.
        /// </summary>
        public void SetSortName(string[] value)
        {
            this.sortName = new string[value.Length];
            value.CopyTo(this.sortName, 0);
        }
        public void SetSortCheck(bool value)
        {
            this.sortCheck = value;
        }
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this , true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Only the first call builds the cache, so the attribute filter given on that call
            // decides which properties are kept. Filters passed on later calls have no effect.
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
                // Each property is wrapped so the grid sees localized texts, while values are
                // still read from the same underlying descriptor.
                globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor oProp in properties)
                {
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oProp));
                }
            }
            // With sorting on, Sort returns a new collection. It lists the names in sortName
            // first, in that order, then any remaining properties alphabetically. The cache itself
            // stays unsorted.
            if (sortCheck)
                return globalizedProps.Sort(sortName);

            return globalizedProps;
        }

        /// <summary>
        /// Unfiltered overload sharing the same cache; whichever overload runs first fills it.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, true);
                globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor oProp in properties)
                {
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oProp));
                }
            }

            if (sortCheck)
                return globalizedProps.Sort(sortName);

            return globalizedProps;

        }

        /// <summary>
        /// Returning this tells the grid to get and set values on this object, whose properties
        /// forward them to the edited component.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        //自定义属性中特性表示，加上readOnly
        public void UpdateAttrOfProps(string propertyName, bool readOnly)
        {
            // Changes a property's read-only state at run time. It uses reflection to write the
            // private isReadOnly field of the ReadOnlyAttribute returned for the named property.
            // The name must exist in the collection; otherwise the indexer yields null and reading
            // Attributes throws NullReferenceException.
            Type typeReadOnly = typeof(ReadOnlyAttribute);
            PropertyDescriptorCollection propertyCollection = TypeDescriptor.GetProperties(this);
            AttributeCollection attributeCollection = propertyCollection[propertyName].Attributes; 
            FieldInfo fieldInfo = typeReadOnly.GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance);
            fieldInfo.SetValue(attributeCollection[typeReadOnly], readOnly);
        }
    }

    /// <summary>
    /// Property-grid view of one static-text label component. Each property forwards to _comp, and
    /// the anchor properties also read the shared LP_GlobalVars lists and call back into the owning
    /// LabelStyleUI.
    /// </summary>
    public class STextProp : GlobalizedObject
    {
        /// <summary>
        /// Order in which the grid lists the properties. Sort skips any name that has no matching
        /// property.
        /// </summary>
        string[] _sortName = { "Name", "TextStyle", "Visibility", "AnchorComponent", "STAnchorPoint", "Contents",
               "TextHeight", "RotateAngle", "Color", "Attachment", "XOffset", "YOffset","BorderVisibility",
               "BorderColor","LineType","LineWeight" };
        /// <summary>
        /// Set through SetObject. Every property getter and setter dereferences it, so SetObject
        /// must run before the grid reads this object.
        /// </summary>
        LabelStyleComponentStaticText _comp;
        LabelStyleUI _lpInst = null;

        public STextProp(LabelStyleUI lp)
        {
            _lpInst = lp;
            // Sorting is switched on here, so GetProperties returns the properties in _sortName
            // order.
            base.SetSortCheck(true);
            base.SetSortName(_sortName);
        }

        public void SetItemsForAnchorPoint(LabelingCommon.AnchorPointType apt)
        {
            // Builds the candidate anchor points for the given anchor kind and publishes them as
            // the static-text anchor point list, replacing the previous list. A kind without a
            // case publishes an empty list.
            ArrayList vals = new ArrayList();
            switch (apt)
            {
                case LabelingCommon.AnchorPointType.FeatureLine:
                    vals.Add(Resources.NameAnchorStation);
                    break;
                case LabelingCommon.AnchorPointType.Component:
                    foreach (var value in LabelingCommon.PositionNormal)
                        vals.Add(value);
                    // Component anchors offer every normal position except the last: if
                    // PositionNormal had nine entries, eight remain. Remove deletes the first
                    // entry equal to that last value.
                    vals.Remove(LabelingCommon.PositionNormal[LabelingCommon.PositionNormal.Length - 1]); // remove the last position
                    break;
                case LabelingCommon.AnchorPointType.Line:
                // Line and dimension anchors share the same set of line positions.
                case LabelingCommon.AnchorPointType.Dimension:
                    foreach (var value in LabelingCommon.PositionLine)
                        vals.Add(value);
                    break;
                case LabelingCommon.AnchorPointType.Block:
                    foreach (var value in LabelingCommon.PositionNormal)
                        vals.Add(value);
                    break;
                case LabelingCommon.AnchorPointType.Entity:
                    // Entity anchors take their points from the owning style, not from a fixed
                    // table.
                    StringCollection sc = _lpInst.Style.GetEntityAnchorPoints();
                    foreach (var value in sc)
                        vals.Add(value);
                    break;
            }
            LP_GlobalVars.UpdateItems(vals, LabelingCommon.VarType.AnchorPointStaticText);
        }

        public void SetObject(LabelStyleComponentStaticText comp)
        {
            _comp = comp;
        }

        #region 常规
        [Category("CategoryGeneral"), ReadOnly(false)]
        public string Name
        {
            get
            {
                // A component that other components attach to cannot be renamed. The Name field is
                // set to read-only on each grid read while AttachedCount is 1 or more, and back to
                // editable once the count is zero.
                if (_comp.AttachedCount >= 1)
                {
                    UpdateAttrOfProps("Name", true);
                }
                else
                {
                    UpdateAttrOfProps("Name", false);
                }
                return _comp.ComponentName;
            }
            set
            {
                // An accepted name is first passed to the UI along with the old name, which is
                // still on _comp at that point, and only then stored. A rejected name shows an
                // error and leaves the name unchanged.
                if (_lpInst.ValidateName(value))
                {
                    _lpInst.UpdateComponentName(_comp.ComponentName, value);
                    _comp.ComponentName = value;
                }
                else
                    C13NApplication.MessageBox(Resources.ErrorInvalidValue);
            }
        }

        [Category("CategoryGeneral"), ReadOnly(false), TypeConverter(typeof(ItemsConverter))]
        public string TextStyle
        {
            get
            {
                string textStyleName = "";
                // With no style stored, the getter falls back to the first name after sorting the
                // shared list in place, which also reorders the list the drop-down shows.
                // UpdateItems must have filled the list before this runs, or reading Length
                // throws.
                if (_comp.TextStyle != null) textStyleName = _comp.TextStyle;
                else if (LP_GlobalVars._ListOfTextStyle.Length != 0)
                {
                    Array.Sort(LP_GlobalVars._ListOfTextStyle);
                    textStyleName = LP_GlobalVars._ListOfTextStyle[0];
                }
                return textStyleName;
            }
            set { _comp.TextStyle = value; }
        }


        [Category("CategoryGeneral"), ReadOnly(false)]
        public bool Visibility
        {
            get { return _comp.Visibile; }
            set { _comp.Visibile = value; }
        }

        [Category("CategoryGeneral"), ReadOnly(false), TypeConverter(typeof(ItemsConverter))] 
        public string AnchorComponent
        {
            get
            {
                string sAnchorComponent = "";
                // Uses the same fallback as TextStyle: with no anchor component stored, it shows
                // the alphabetically first entry of the shared list without saving it on the
                // component.
                if (_comp.AnchorComponent != null) sAnchorComponent = _comp.AnchorComponent;
                else if (LP_GlobalVars._ListOfAnchorComponent.Length != 0)
                {
                    Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                    sAnchorComponent = LP_GlobalVars._ListOfAnchorComponent[0];
                }
                return sAnchorComponent;
            }
            set
            {
                bool valid = true;
                // Components that the style lists as entity anchors are accepted without asking
                // the component. Any other name must pass IsValidAnchoredComponent; otherwise the
                // component is left unchanged and an error is shown.
                if (!_lpInst.Style.GetEntityAnchorComponent().Contains(value)) valid = _comp.IsValidAnchoredComponent(value);
                if (valid)
                {
                    // The old name is captured before the assignment so its attachment can be
                    // released below.
                    string sOldAnchorComponent = _comp.AnchorComponent;
                    _comp.AnchorComponent = value;
                     
                    // Changing the anchor resets the anchor point: the list is rebuilt for the new
                    // anchor kind and STAnchorPoint is set to a default from it. Entity anchors
                    // take the first entity point, so at least one must exist. Line and dimension
                    // components take the first line position, blocks the first normal position,
                    // and any other component PositionTopLeft.
                    if (_lpInst.Style.GetEntityAnchorComponent().Contains(_comp.AnchorComponent))
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Entity);
                        STAnchorPoint = LP_GlobalVars._ListOfAnchorPointStaticText[0];
                    }
                    else if (_comp.ParentLabelStyle.GetComponent(_comp.AnchorComponent).TheType == LabelingCommon.ComponentType.Line || _comp.ParentLabelStyle.GetComponent(_comp.AnchorComponent).TheType == LabelingCommon.ComponentType.Dimension)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Line);
                        STAnchorPoint = LabelingCommon.PositionLine[0];
                    }
                    else if (_comp.ParentLabelStyle.GetComponent(_comp.AnchorComponent).TheType == LabelingCommon.ComponentType.Block)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Block);
                        STAnchorPoint = LabelingCommon.PositionNormal[0];
                    }
                    else
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Component);
                        STAnchorPoint = LabelingCommon.PositionTopLeft;
                    }
                     

                    // Components that are not entity anchors are told they gained (true) or lost
                    // (false) an attached label. The new component is notified before the old one.
                    if (!_lpInst.Style.GetEntityAnchorComponent().Contains(value)) _lpInst.NotifyToChangeAttribute(value, true);
                    if (!_lpInst.Style.GetEntityAnchorComponent().Contains(sOldAnchorComponent)) _lpInst.NotifyToChangeAttribute(sOldAnchorComponent, false);
                }
                else C13NApplication.MessageBox(Resources.Str_LabelStyleProGridHelper_InvalidComponent);
            }
        }

        [Category("CategoryGeneral"), ReadOnly(false), Browsable(true)]
        [TypeConverter(typeof(ItemsConverter))]
        public string STAnchorPoint
        {
            get
            {
                string sAnchorPoint = "";
                // With no anchor point stored, this falls back to the first entry of the
                // static-text anchor point list, after sorting that list in place. The list must
                // be filled first.
                if (_comp.AnchorPoint != null) sAnchorPoint = _comp.AnchorPoint;
                else if (LP_GlobalVars._ListOfAnchorPointStaticText.Length != 0)
                {
                    Array.Sort(LP_GlobalVars._ListOfAnchorPointStaticText);
                    sAnchorPoint = LP_GlobalVars._ListOfAnchorPointStaticText[0];
                }
                return sAnchorPoint;
            }
            set
            {
                _comp.AnchorPoint = value;
                _comp.AnchorPoint = _comp.AnchorPoint;
            }
        }
        #endregion

        #region 文字
        /// <summary>
        /// Contents is passed through as plain text, since no converter is attached here, even
        /// though ItemsConverter also handles a "Contents" list.
        /// </summary>
        [Category("CategoryText"), ReadOnly(false), Browsable(true)]
        public string Contents
        {
            get { return _comp.Contents; }
            set { _comp.Contents = value; }
        }

        [Category("CategoryText"), ReadOnly(false), Browsable(true)]
        public double TextHeight
        {
            get { return _comp.TextHeight; }
            set
            {
                // Only positive heights are stored. A value of 0 or -2.5, for example, is ignored
                // without notice and the old height stays.
                if (value > 0)
                {
                    _comp.TextHeight = value;
                }
            }
        }

        [Category("CategoryText"), ReadOnly(false), Browsable(true)]
        public double RotateAngle
        {
            // The component stores radians, and the grid shows whole degrees. A stored 0.5 rad is
            // 28.65 degrees and shows as 29. Typing 29 stores about 0.5061 rad, so confirming a
            // shown value can shift the stored angle slightly.
            get { return Math.Round((180.0 / Math.PI) * _comp.RotateAngle); }
            set { _comp.RotateAngle = (Math.PI / 180.0) * value; }
        }
        /// <summary>
        /// The value is edited through MyEditor, registered as the UITypeEditor. EmptyConverter
        /// supplies no standard values, so no drop-down list appears beside it.
        /// </summary>
        [Category("CategoryText"), ReadOnly(false), Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public Color Color
        {
            get { return _comp.Color; }
            set { _comp.Color = value; }
        }
        [Category("CategoryText"), ReadOnly(false), Browsable(true)]
        public LabelingCommon.AttachPosition Attachment
        {
            get { return _comp.Attachment; }
            set { _comp.Attachment = value; }
        }
        /// <summary>
        /// Offsets are passed through unchecked, in the component's own units, and negative values
        /// are accepted.
        /// </summary>
        [Category("CategoryText"), ReadOnly(false), Browsable(true)]
        public double XOffset
        {
            get { return _comp.XOffset; }
            set { _comp.XOffset = value; }
        }
        [Category("CategoryText"), ReadOnly(false), Browsable(true)]
        public double YOffset
        {
            get { return _comp.YOffset; }
            set { _comp.YOffset = value; }
        }
        #endregion

        #region 方框
        /// <summary>
        /// Border properties are stored independently of each other; setting BorderColor, LineType
        /// or LineWeight does not depend on this flag.
        /// </summary>
        [Category("CategoryBorder"), ReadOnly(false)]
        public bool BorderVisibility
        {
            get { return _comp.BorderVisibility; }
            set { _comp.BorderVisibility = value; }
        }

        [Category("CategoryBorder"), ReadOnly(false), Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public Color BorderColor
        {
            get { return _comp.BorderColor; }
            set { _comp.BorderColor = value; }
        }

        /// <summary>
        /// The border linetype and lineweight use the same editor and empty converter as the
        /// colors, with a string and a LineWeight as their value types.
        /// </summary>
        [Category("CategoryBorder"), ReadOnly(false), Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public string LineType
        {
            get { return _comp.BorderLinetype; }
            set { _comp.BorderLinetype = value; }
        }

        [Category("CategoryBorder"), ReadOnly(false), Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public LineWeight LineWeight
        {
            get { return _comp.BorderLineweight; }
            set { _comp.BorderLineweight = value; }
        }
        #endregion
    }
}
