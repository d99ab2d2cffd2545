/*
 * Presents corridor label components to a Windows Forms designer with localized text and a fixed
 * property order. GlobalizedPropertyDescriptor wraps a reflected PropertyDescriptor and forwards
 * every value operation to it. It looks up the display name, category and description in a
 * .resources table in the component type's assembly. GlobalizedObject implements
 * ICustomTypeDescriptor so that whoever queries it through TypeDescriptor gets those wrappers,
 * built once and optionally reordered by a name list. STextProp and BlockProp derive from it and
 * forward each property to a LabelStaticText or LabelBlock that must be attached with SetObject
 * before any property is read. Changing AnchorComponent republishes the anchor-point choices in
 * LP_GlobalVars and resets the anchor point.
 */
using System.Resources;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;            // for UITypeEditor
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// <summary>
    /// This class derives from PropertyDescriptor. I intend to use it object
    /// by object that is why I use a PropertyDescriptor and not a complete
    /// PropertyDescriptorCollection. Index into the property collection to
    /// obtain a PropertyDescriptor.
    /// </summary>
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// The wrapped reflection descriptor. Values, Name, type and read-only state all come from
        /// it unchanged, so only the three text properties below differ from the plain descriptor.
        /// </summary>
        PropertyDescriptor basePropertyDescriptor;
        /// <summary>
        /// Hold the last string computed by DisplayName, Category and Description. They are
        /// overwritten on every read and never read back inside this class.
        /// </summary>
        private string localizedName = "";
        private string localizedDescription = "";

        /// <summary>
        /// The base constructor copies the wrapped descriptor's name and attributes, so the
        /// wrapper's Attributes still carry [Category], [ReadOnly], converter and editor
        /// attributes.
        /// </summary>
        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return basePropertyDescriptor.ComponentType; }
        }

        public override string DisplayName
        {
            // The getter scans the wrapped attributes for a GlobalizedPropertyAttribute, and if
            // several are present the last one wins. Each read builds a new ResourceManager, so
            // nothing is cached between reads. For example, STextProp.TextHeight without the
            // attribute looks up the key "TextHeight" in the table named after STextProp's full
            // type name.
            get
            {
                string mytable = "";
                string myname = "";

                foreach (Attribute attr in basePropertyDescriptor.Attributes)
                {
                    // The comparison is on the exact runtime type, so an attribute derived from
                    // GlobalizedPropertyAttribute is not recognized here.
                    if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        myname = ((GlobalizedPropertyAttribute)attr).Name;
                        mytable = ((GlobalizedPropertyAttribute)attr).Table;
                    }
                }

                // With no table given, the resource table is the component's full type name, for
                // example "BelriRio.Tools.Corridor.CorridorLabel.STextProp".
                if (mytable.Length == 0)
                {
                    mytable = basePropertyDescriptor.ComponentType.Namespace + "." +
                       basePropertyDescriptor.ComponentType.Name;
                }
                // Without an attribute name, the property's own unlocalized name is the resource
                // key.
                if (myname.Length == 0)
                {
                    myname = basePropertyDescriptor.DisplayName;
                }

                // Resources are resolved from the assembly that defines the component type, and
                // GetString uses the current UI culture.
                ResourceManager rm = new
                    ResourceManager(mytable, basePropertyDescriptor.ComponentType.Assembly);
                string s = rm.GetString(myname);
                // When the key is absent GetString returns null, and the unlocalized name is shown
                // instead.
                localizedName = (s != null ? s : basePropertyDescriptor.DisplayName);
                return localizedName;
            }
        }

        public override string Category
        {
            // The table rule is the same as for DisplayName. Without an attribute the key is the
            // wrapped Category text, so STextProp.Name's "CategoryGeneral" is looked up in the
            // STextProp table, and a missing entry shows "CategoryGeneral" itself as the group
            // heading.
            get
            {
                string mytable = "";
                string myname = "";

                foreach (Attribute attr in basePropertyDescriptor.Attributes)
                {
                    if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        myname = ((GlobalizedPropertyAttribute)attr).Name;
                        mytable = ((GlobalizedPropertyAttribute)attr).Table;
                    }
                }

                if (mytable.Length == 0)
                {
                    mytable = basePropertyDescriptor.ComponentType.Namespace + "." +
                        basePropertyDescriptor.ComponentType.Name;
                }
                if (myname.Length == 0)
                {
                    myname = basePropertyDescriptor.Category;
                }

                ResourceManager rm = new
                    ResourceManager(mytable, basePropertyDescriptor.ComponentType.Assembly);
                string s = rm.GetString(myname);
                localizedName = (s != null ? s : basePropertyDescriptor.Category);

                return localizedName;
            }
        }

        public override string Description
        {
            // The key is the attribute's Description, or else the unlocalized property name plus
            // "Description". For example, XOffset becomes "XOffsetDescription".
            get
            {
                string mytable = "";
                string myname = "";

                foreach (Attribute attr in basePropertyDescriptor.Attributes)
                {
                    if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        myname = ((GlobalizedPropertyAttribute)attr).Description;
                        mytable = ((GlobalizedPropertyAttribute)attr).Table;
                    }
                }

                if (mytable.Length == 0)
                {
                    mytable = basePropertyDescriptor.ComponentType.Namespace + "." +
                        basePropertyDescriptor.ComponentType.Name;
                }
                if (myname.Length == 0)
                {
                    myname = basePropertyDescriptor.DisplayName + "Description";
                }

                ResourceManager rm = new
                    ResourceManager(mytable, basePropertyDescriptor.ComponentType.Assembly);
                string s = rm.GetString(myname);
                // A missing entry yields an empty string rather than the wrapped descriptor's
                // description, so the property then shows no help text.
                localizedDescription = (s != null ? s : "");
                return localizedDescription;
            }
        }

        /// <summary>
        /// The component passed here is the object GetPropertyOwner returns, so the call runs the
        /// STextProp or BlockProp property, not the label component directly.
        /// </summary>
        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get { return basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name
        {
            get { return basePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return basePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }
    }

    /// <summary>
    /// This class derives from ICustomTypeDescriptor. I intend to use it object
    /// by object. It returns a PropertyDescriptorCollection that contains 
    /// GlobalizedPropertyDescriptor.
    /// </summary>
    public class GlobalizedObject : ICustomTypeDescriptor
    {
        /// <summary>
        /// The array is copied, so later changes to the caller's array do not alter the order. The
        /// value must not be null, because its Length is read.
        /// </summary>
        public void SetSortName(string[] value)
        {
            sortName = new string[value.Length];
            value.CopyTo(sortName, 0);
        }
        /// <summary>
        /// When set to true, GetProperties returns the collection reordered by the names given to
        /// SetSortName.
        /// </summary>
        public void SetSortCheck(bool value)
        {
            sortCheck = value;
        }

        /// <summary>
        /// Every ICustomTypeDescriptor member passes true for noCustomTypeDesc. TypeDescriptor then
        /// reads this object's reflected metadata instead of calling back into these same methods,
        /// which would recurse without end.
        /// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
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

        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            // The first call from either overload wraps every reflected property and caches the
            // result. Later calls reuse that cache whatever attribute filter they pass, so the
            // filter from the first call is the one that sticks.
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection baseProps = 
                    TypeDescriptor.GetProperties(this, attributes, true);
                // A null array gives an empty collection that accepts Add.
                globalizedProps = new PropertyDescriptorCollection(null);

                for (int i = 0; i < baseProps.Count; i++)
                {
                    PropertyDescriptor oldProp = baseProps[i];
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oldProp));
                }
            }

            // Sort returns a new collection with the listed names first, in list order, and the
            // remaining properties after them in the default, usually alphabetical, order. The
            // cached collection itself stays in reflection order.
            if (sortCheck)
            {
                return globalizedProps.Sort(sortName);
            }
            return globalizedProps;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // This overload has no attribute filter and shares the cache built by the overload
            // above.
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection baseProps =
                          TypeDescriptor.GetProperties(this, true);
                globalizedProps = new PropertyDescriptorCollection(null);

                for (int i = 0; i < baseProps.Count; i++)
                {
                    PropertyDescriptor oldProp = baseProps[i];
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oldProp));
                }
            }

            if (sortCheck)
            {
                return globalizedProps.Sort(sortName);
            }

            return globalizedProps;
        }

        /// <summary>
        /// Returning this makes property descriptors operate on the wrapper object, whose
        /// properties forward to the label component.
        /// </summary>
        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        //To change the read-only attribute, this helper function uses
        //reflection to change the private field of the attribute:
        public void UpdateAttrOfProps(string propertyName, bool readOnly)
        {
            // TypeDescriptor.GetProperties(this) goes through GetProperties() above, so the
            // descriptor found is the cached wrapper whose attributes were copied from the
            // reflected property. propertyName must name a property of this object. Otherwise the
            // indexer returns null and reading Attributes throws.
            Type attrType = typeof(ReadOnlyAttribute);
            PropertyDescriptorCollection pdCollection =
                 TypeDescriptor.GetProperties(this);

            AttributeCollection attrCollection =
                 pdCollection[propertyName].Attributes;

            // The private field "isReadOnly" is reached by reflection because ReadOnlyAttribute
            // exposes its value only for reading.
            System.Reflection.FieldInfo fieldInfo =
                 attrType.GetField("isReadOnly",
                 System.Reflection.BindingFlags.Instance |
                 System.Reflection.BindingFlags.NonPublic |
                 System.Reflection.BindingFlags.CreateInstance);

            // The indexer returns the property's ReadOnlyAttribute. The Name properties below
            // declare [ReadOnly(false)], so an instance exists on them for this call to change.
            fieldInfo.SetValue(attrCollection[attrType], readOnly);
        }

        /// <summary>
        /// Null until the first GetProperties call; once built it is never rebuilt.
        /// </summary>
        private PropertyDescriptorCollection globalizedProps;
        /// <summary>
        /// Names in display order; set only through SetSortName.
        /// </summary>
        private string[] sortName;
        private bool sortCheck;
    }

    //Build the object that will return the previously defined GlobalizedObject:
    public class STextProp : GlobalizedObject
    {
        /// <summary>
        /// The static-text component being edited. It is null until SetObject, and every getter
        /// dereferences it, so SetObject must run before the object is queried for values.
        /// </summary>
        LabelStaticText _comp;
        /// <summary>
        /// The owning properties controller, used to check and rename component names and to report
        /// anchor attachments.
        /// </summary>
        Label_Properties _lpInst;
        /// <summary>
        /// Display order handed to SetSortName. Entries must match property names exactly, and any
        /// property not listed appears after these.
        /// </summary>
        private string[] _sortName = new string[]{ "Name", "TextStyle", "Visibility", "AnchorComponent",
            "STAnchorPoint", "Contents", "TextHeight", "RotateAngle", "Color",
            "Attachment", "XOffset", "YOffset",
            "BorderVisibility", "BorderColor","LineType","LineWeight" };

        /// <summary>
        /// The constructor enables sorting and installs the order, so every later GetProperties
        /// call returns the properties in _sortName order.
        /// </summary>
        public STextProp(Label_Properties lp)
        {
            _lpInst = lp;
            SetSortCheck(true);
            SetSortName(_sortName);
        }

        /// <summary>
        /// Builds the anchor-point choices for a static-text label and publishes them to
        /// LP_GlobalVars under AnchorPointStaticText. An AnchorPointType not handled by the switch
        /// publishes an empty list.
        /// </summary>
        public void SetItemsForAnchorPoint(Common.AnchorPointType apt)
        {
            ArrayList itemsList = new ArrayList();
            switch (apt)
            {
                case Common.AnchorPointType.FeatureLine:
                    // A feature-line anchor offers only the station position.
                    itemsList.Add(Properties.Resources.NameAnchorStation);
                    break;
                case Common.AnchorPointType.Component:
                    // A plain component offers every normal position except the last one. For
                    // example, five entries in PositionNormal give four choices. ArrayList.Remove
                    // drops the first item equal to that last entry.
                    foreach (string item in Common.PositionNormal)
                        { itemsList.Add(item); }
                    itemsList.Remove(Common.PositionNormal[Common.PositionNormal.Length-1]);
                    break;
                case Common.AnchorPointType.Line:
                // Line and Dimension anchors share the line position list.
                case Common.AnchorPointType.Dimension:
                    foreach (string item in Common.PositionLine)
                        { itemsList.Add(item); }
                    break;
                case Common.AnchorPointType.Block:
                    // A block anchor offers the full normal position list, including the entry
                    // that the component case drops.
                    foreach (string item in Common.PositionNormal)
                        { itemsList.Add(item); }
                    break;
            }
            
            LP_GlobalVars.UpdateItems(itemsList, Common.VarType.AnchorPointStaticText);
        }
        /// <summary>
        /// Swapping the component keeps the cached descriptors valid, because they read values
        /// through this wrapper.
        /// </summary>
        public void SetObject(LabelStaticText comp)
        {
            _comp = comp;
        }

        /// <summary>
        /// Each read re-evaluates the lock. When AttachedCount is one or more, Name becomes
        /// read-only, otherwise it becomes editable, so the grid's lock follows the component
        /// whenever the value is fetched.
        /// </summary>
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        public string Name
        {
            get 
            {
                if ( _comp.AttachedCount >= 1 ) 
                    { UpdateAttrOfProps("Name", true); }
                else
                    { UpdateAttrOfProps("Name", false); }
                return _comp.ComponentName;
            }
            set 
            {
                // The owner is told the old and new names before the component is renamed, because
                // the old name is read from _comp in that call. A rejected name leaves everything
                // unchanged and shows the duplicate-name message.
                if (_lpInst.ValidateName(value))
                {
                    _lpInst.UpdateComponentName(_comp.ComponentName, value);
                    _comp.ComponentName = value;
                }
                else
                    { C13NApplication.MessageBox(Properties.Resources.ErrorDuplicateName); }
            }
        }
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string TextStyle
        {
            get
            {
                // The stored style wins. Otherwise the getter shows the alphabetically first entry
                // of the shared list, and Array.Sort reorders that shared array in place. For
                // example, {"Standard", "Annotative"} becomes {"Annotative", "Standard"} and
                // "Annotative" is shown. An empty list shows "". The fallback is only displayed
                // and never written to _comp.
                string retString = "";
                if (_comp.TextStyle != null)
                {
                    retString = _comp.TextStyle;
                }
                else
                {
                    if ( LP_GlobalVars._ListOfTextStyle.Length != 0 )
                    {
                        Array.Sort(LP_GlobalVars._ListOfTextStyle);
                        retString = LP_GlobalVars._ListOfTextStyle[0]; 
                    }
                }
                return retString;
            }
            set { _comp.TextStyle = value; }
        }
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        public bool Visibility
        {
            get { return _comp.Visibile; }
            set { _comp.Visibile = value; }
        }
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string AnchorComponent
        {
            // A null anchor shows the first entry of the shared component list after sorting it in
            // place, or "" when that list is empty.
            get 
            {
                string retString = "";
                if (_comp.AnchorComponent != null)
                {
                    retString = _comp.AnchorComponent;
                }
                else
                {
                    if ( LP_GlobalVars._ListOfAnchorComponent.Length != 0 )
                    {
                        Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                        retString = LP_GlobalVars._ListOfAnchorComponent[0]; 
                    }
                }
                return retString;
            }
            set 
            {
                // The three feature-line names are not label components, so they skip
                // _comp.IsValid. An invalid choice only shows a message and changes nothing.
                bool isValid = true;
                if ((value != Properties.Resources.NameFeatureLine1) &&
                    (value != Properties.Resources.NameFeatureLine2) &&
                    (value != Properties.Resources.NameFeatureLinesMid))
                    { isValid = _comp.IsValid(value); }
                if (isValid)
                {
                    // The previous anchor is captured before it is overwritten, so it can be
                    // notified as detached at the end.
                    string oldV = _comp.AnchorComponent;
                    _comp.AnchorComponent = value;
                    // Re-Initialize all dependence values of STAnchorPoint upon
                    // the changing of AnchorComponent
                    if ((_comp.AnchorComponent == Properties.Resources.NameFeatureLine1) ||
                        (_comp.AnchorComponent == Properties.Resources.NameFeatureLine2) ||
                        (_comp.AnchorComponent == Properties.Resources.NameFeatureLinesMid))
                    {
                        // The anchor-point list and value are rebuilt on every change, so a
                        // position valid only for the old anchor kind is never kept. Assigning
                        // through STAnchorPoint runs that property's setter.
                        SetItemsForAnchorPoint(Common.AnchorPointType.FeatureLine);
                        STAnchorPoint = Properties.Resources.NameAnchorStation;
                    }
                    else if ((_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == 
                        Common.ComponentType.Line)||
                        (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == 
                        Common.ComponentType.Dimension))
                    {
                        // Reaching this branch requires GetComponent to find the named component
                        // on the parent label, since its CurrType is read without a null check.
                        SetItemsForAnchorPoint(Common.AnchorPointType.Line);
                        STAnchorPoint = Common.PositionLine[0];
                    }
                    else if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType ==
                        Common.ComponentType.Block)
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.Block);
                        // Block and plain components both start at the first normal position. That
                        // entry is in both published lists as long as PositionNormal has more than
                        // one entry.
                        STAnchorPoint = Common.PositionNormal[0];
                    }
                    else
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.Component);
                        STAnchorPoint = Common.PositionNormal[0];
                    }

                    // The new anchor is reported as attached and then the old one as detached, and
                    // feature-line names are never reported. For example, moving from component A
                    // to B calls (B, true) and then (A, false).
                    if ((value != Properties.Resources.NameFeatureLine1) &&
                        (value != Properties.Resources.NameFeatureLine2) &&
                        (value != Properties.Resources.NameFeatureLinesMid))
                        { _lpInst.NotifyToChangeAttribute(value, true); }
                    if ((oldV != Properties.Resources.NameFeatureLine1) &&
                        (oldV != Properties.Resources.NameFeatureLine2) &&
                        (oldV != Properties.Resources.NameFeatureLinesMid))
                        { _lpInst.NotifyToChangeAttribute(oldV, false); }
                    
                }
                else { C13NApplication.MessageBox("chose component is invalid!"); }
            }
        }
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        [Browsable(true)]
        [TypeConverter(typeof(ItemsConverter))]
        public string STAnchorPoint
        {
            // A null anchor point shows the first entry of the static-text anchor list after
            // sorting it in place, or "" when it is empty.
            get
            {
                string retString = "";
                if (_comp.AnchorPoint != null)
                {
                    retString = _comp.AnchorPoint;
                }
                else
                {
                    if ( LP_GlobalVars._ListOfAnchorPointStaticText.Length != 0 )
                    {
                        Array.Sort(LP_GlobalVars._ListOfAnchorPointStaticText);
                        retString = LP_GlobalVars._ListOfAnchorPointStaticText[0]; 
                    }
                }
                return retString;
            }
            set
            {
                _comp.AnchorPoint = value;
                // Now validate the offset for the new type of anchor point
                _comp.AnchorPoint = _comp.AnchorPoint;
            }
        }
        [Category("CategoryText")]
        [ReadOnly(false)]
        [Browsable(true)]
        public string Contents
        {
            get { return _comp.Contents; }
            set { _comp.Contents = value; }
        }
        [Category("CategoryText")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double TextHeight
        {
            get { return _comp.TextHeight; }
            // Zero and negative heights are silently ignored. For example, entering -2.5 leaves
            // the height unchanged and the grid shows the old value.
            set { if (value > 0) { _comp.TextHeight = value; } }
        }
        [Category("CategoryText")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double RotateAngle
        {
            // Radians are stored and whole degrees are shown. For example, 0.5 rad displays as
            // 28.65, rounded to 29. Writing 29 back stores about 0.5061 rad, so confirming the
            // shown value drops the fraction. Math.Round rounds halves to even, so 22.5 shows as
            // 22.
            get { return Math.Round((180.0 / Math.PI) * _comp.RotateAngle); }
            set { _comp.RotateAngle = (Math.PI / 180.0) * value; }
        }
        /// <summary>
        /// An AutoCAD color picked through MyEditor; EmptyConverter governs how the value converts
        /// to and from text in the grid.
        /// </summary>
        [Category("CategoryText")]
        [ReadOnly(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(EmptyConverter))]
        public Color Color
        {
            get { return _comp.Color; }
            set { _comp.Color = value; }
        }
        [Category("CategoryText")]
        [ReadOnly(false)]
        [Browsable(true)]
        public Common.AttachPosition Attachment
        {
            // Enum-typed, so the grid offers the AttachPosition members through the default enum
            // converter.
            get { return _comp.Attachment; }
            set { _comp.Attachment = value; }
        }
        [Category("CategoryText")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double XOffset
        {
            // Offsets are passed to the component without any range check here.
            get { return _comp.XOffset; }
            set { _comp.XOffset = value; }
        }
        [Category("CategoryText")]
        [ReadOnly(false)]
        [Browsable(true)]
        public double YOffset
        {
            get { return _comp.YOffset; }
            set { _comp.YOffset = value; }
        }
        [Category("CategoryBorder")]
        [ReadOnly(false)]
        public bool BorderVisibility
        {
            get { return _comp.BorderVisibility; }
            set { _comp.BorderVisibility = value; }
        }
        [Category("CategoryBorder")]
        [ReadOnly(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(EmptyConverter))]
        public Color BorderColor
        {
            get { return _comp.BorderColor; }
            set { _comp.BorderColor = value; }
        }
        /// <summary>
        /// The border linetype is held as a name string but edited through the same custom editor
        /// as the colors.
        /// </summary>
        [Category("CategoryBorder")]
        [ReadOnly(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(EmptyConverter))]
        public string LineType
        {
            get { return _comp.BorderLinetype; }
            set { _comp.BorderLinetype = value; }
        }
        /// <summary>
        /// The AutoCAD LineWeight enum value for the border, edited through the custom editor.
        /// </summary>
        [Category("CategoryBorder")]
        [ReadOnly(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(EmptyConverter))]
        public LineWeight LineWeight
        { 
            get { return _comp.BorderLineweight; }
            set { _comp.BorderLineweight = value; }
        }
    }

    //Build the object that will return the previously defined GlobalizedObject:
    public class BlockProp : GlobalizedObject
    {
        /// <summary>
        /// The block component being edited. SetObject must supply it before any getter runs.
        /// </summary>
        LabelBlock _comp;
        /// <summary>
        /// The owning controller, used for name checks, renames and attachment notices exactly as
        /// in STextProp.
        /// </summary>
        Label_Properties _lpInst;

        /// <summary>
        /// Display order for block properties, applied through SetSortName in the constructor.
        /// </summary>
        private string[] _sortName = new string[]{ "Name", "Visibility", "AnchorComponent",
            "BAnchorPoint", "BlockName","DynamicBlockHeight", 
            "BlockHeight", "RotateAngle",
            "Color", "Attachment", "XOffset", "YOffset"};     

        public BlockProp(Label_Properties lp)
        {
            _lpInst = lp;
            SetSortCheck(true);
            SetSortName(_sortName);
        }
        
        /// <summary>
        /// Same choice rules as STextProp's version, but published under AnchorPointBlock, so
        /// static-text and block editors keep separate choice lists.
        /// </summary>
        public void SetItemsForAnchorPoint(Common.AnchorPointType apt)
        {
            ArrayList itemsList = new ArrayList();
            switch (apt)
            {
                case Common.AnchorPointType.FeatureLine:
                    itemsList.Add(Properties.Resources.NameAnchorStation);
                    break;
                case Common.AnchorPointType.Component:
                    foreach (string item in Common.PositionNormal)
                        { itemsList.Add(item); }
                    itemsList.Remove(Common.PositionNormal[Common.PositionNormal.Length - 1]);
                    break;
                case Common.AnchorPointType.Line:
                case Common.AnchorPointType.Dimension:
                    foreach (string item in Common.PositionLine)
                        { itemsList.Add(item); }
                    break;
                case Common.AnchorPointType.Block:
                    foreach (string item in Common.PositionNormal)
                        { itemsList.Add(item); }
                    break;
            }

            LP_GlobalVars.UpdateItems(itemsList, Common.VarType.AnchorPointBlock);
        }
        public void SetObject(LabelBlock comp)
        {
            _comp = comp;
        }

        /// <summary>
        /// As in STextProp, Name locks while AttachedCount is one or more, and a rename first
        /// informs the owner under the old name.
        /// </summary>
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        public string Name
        {
            get
            {
                if (_comp.AttachedCount >= 1)
                    { UpdateAttrOfProps("Name", true); }
                else
                    { UpdateAttrOfProps("Name", false); }
                return _comp.ComponentName;
            }
            set
            {
                if (_lpInst.ValidateName(value))
                {
                    _lpInst.UpdateComponentName( _comp.ComponentName, value);
                    _comp.ComponentName = value;
                }
                else
                    { C13NApplication.MessageBox(Properties.Resources.ErrorDuplicateName); }
            }
        }
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        public bool Visibility
        {
            get { return _comp.Visibile; }
            set { _comp.Visibile = value; }
        }
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string AnchorComponent
        {
            get
            {
                // A null anchor shows the first entry of the shared component list after sorting
                // it in place, or "" when that list is empty.
                string retString = "";
                if (_comp.AnchorComponent != null)
                {
                    retString = _comp.AnchorComponent;
                }
                else
                {
                    if ( LP_GlobalVars._ListOfAnchorComponent.Length != 0 )
                    {
                        Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                        retString = LP_GlobalVars._ListOfAnchorComponent[0]; 
                    }
                }
                return retString;
            }
            set
            {
                // The flow mirrors STextProp.AnchorComponent. Feature-line names skip validation,
                // the anchor-point list is republished, BAnchorPoint is reset to its first choice,
                // and the new and old anchors are notified in that order.
                bool isValid = true;
                if (value != Properties.Resources.NameFeatureLine1 &&
                    value != Properties.Resources.NameFeatureLine2 &&
                    value != Properties.Resources.NameFeatureLinesMid)
                    isValid = _comp.IsValid(value);
                if (isValid)
                {
                    string oldV = _comp.AnchorComponent;
                    _comp.AnchorComponent = value;
                    // Re-Initialize all dependence values of BAnchorPoint
                    // upon the changing of AnchorComponent
                    if (_comp.AnchorComponent == Properties.Resources.NameFeatureLine1 ||
                        _comp.AnchorComponent == Properties.Resources.NameFeatureLine2 ||
                        _comp.AnchorComponent == Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.FeatureLine);
                        BAnchorPoint = Properties.Resources.NameAnchorStation;
                    }
                    else if ((_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType ==
                        Common.ComponentType.Line)||
                        (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType ==
                        Common.ComponentType.Dimension))
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.Line);
                        BAnchorPoint = Common.PositionLine[0];
                    }
                    else if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType ==
                        Common.ComponentType.Block)
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.Block);
                        BAnchorPoint = Common.PositionNormal[0];
                    }
                    else
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.Component);
                        BAnchorPoint = Common.PositionNormal[0];
                    }

                    if ((value != Properties.Resources.NameFeatureLine1) &&
                        (value != Properties.Resources.NameFeatureLine2) &&
                        (value != Properties.Resources.NameFeatureLinesMid))
                        { _lpInst.NotifyToChangeAttribute(value, true); }
                    if ((oldV != Properties.Resources.NameFeatureLine1) &&
                        (oldV != Properties.Resources.NameFeatureLine2) &&
                        (oldV != Properties.Resources.NameFeatureLinesMid))
                        { _lpInst.NotifyToChangeAttribute(oldV, false); }
                    
                }
                else { C13NApplication.MessageBox("chose component is invalid!"); }
            }
        }
        [Category("CategoryGeneral")]
        [ReadOnly(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string BAnchorPoint
        {
            // A null anchor point shows the first entry of the block anchor list after sorting it
            // in place, or "" when it is empty.
            get
            {
                string retString = "";
                if (_comp.AnchorPoint != null)
                {
                    retString = _comp.AnchorPoint;
                }
                else
                {
                    if ( LP_GlobalVars._ListOfAnchorPointBlock.Length != 0 )
                    {
                        Array.Sort(LP_GlobalVars._ListOfAnchorPointBlock);
                        retString = LP_GlobalVars._ListOfAnchorPointBlock[0]; 
                    }
                }
                return retString;
            }
            set
            {
                // The value is stored as given; unlike STAnchorPoint there is no second
                // assignment.
                _comp.AnchorPoint = value;
            }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string BlockName
        {
            get
            {
                // An unset block name shows the alphabetically first known block name, sorting the
                // shared list in place, or "" when none exist.
                string retString = "";
                if ( _comp.BlockName != null )
                {
                    retString = _comp.BlockName;
                }
                else
                {
                    if ( LP_GlobalVars._ListOfBlockName.Length != 0 )
                    {
                        Array.Sort(LP_GlobalVars._ListOfBlockName);
                        retString = LP_GlobalVars._ListOfBlockName[0]; 
                    }
                }
                return retString;
            }
            set 
            { 
                _comp.BlockName = value;
            }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string DynamicBlockHeight
        {
            get 
            { 
                // The dynamic-height choice is a string taken from a shared list and falls back to
                // its alphabetically first entry, or "" when that list is empty.
                string retString = "";
                if ( _comp.BlockDynamicHeight != null )
                {
                    retString = _comp.BlockDynamicHeight;
                }
                else
                {
                    if ( LP_GlobalVars._ListOfDynamicBlockHeight.Length != 0 )
                    {
                        Array.Sort(LP_GlobalVars._ListOfDynamicBlockHeight);
                        retString = LP_GlobalVars._ListOfDynamicBlockHeight[0];
                    }
                }
                return retString; 
            }
            set
            {
                _comp.BlockDynamicHeight = value;
            }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        public double BlockHeight
        {
            get { return _comp.BlockHeight; }
            set
            {
                // Zero and negative heights are ignored, so the previous height stays.
                if ( value > 0 )
                    { _comp.BlockHeight = value; }
            }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        public double RotateAngle
        {
            // Uses the same radian-to-whole-degree conversion as the static-text rotation, so 0.5
            // rad shows as 29.
            get { return Math.Round((180.0 / Math.PI) * _comp.RotateAngle); }
            set { _comp.RotateAngle = (Math.PI / 180.0) * value; }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(EmptyConverter))]
        public Color Color
        {
            get { return _comp.Color; }
            set { _comp.Color = value; }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        public Common.AttachPosition_Block Attachment
        {
            get { return _comp.Attachment; }
            set { _comp.Attachment = value; }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        public double XOffset
        {
            // Offsets pass straight through to the block component with no check here.
            get { return _comp.XOffset; }
            set { _comp.XOffset = value; }
        }
        [Category("CategoryBlock")]
        [ReadOnly(false)]
        public double YOffset
        {
            get { return _comp.YOffset; }
            set { _comp.YOffset = value; }
        }
    }
}
