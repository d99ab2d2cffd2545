/*
 * Exposes a reference text component of a label style through System.ComponentModel-attributed
 * properties, covering anchor, text, rotation and border settings. The constructor keeps the
 * LabelStyleUI, and SetObject supplies the component that every accessor reads. Changing
 * AnchorComponent rebuilds the anchor point choices with SetItemsForAnchorPoint and then resets
 * RTAnchorPoint. The choices always go to the reference text list in LP_GlobalVars. Components
 * that the style reports as entity anchors take their points from the style instead of the fixed
 * position tables. Only TextHeight and RotateAngle alter values on the way in; the rest pass
 * through.
 */
using System;
using System.Collections;
using Autodesk.AutoCAD.Colors;
using System.Collections.Specialized;

using BelriRio.Lib;
using BelriRio.Tools.Corridor.CorridorLabel;

namespace BelriRio.UiClasses
{
    /// <summary>
    /// Property wrapper for one reference text component. SetObject has to run before any property
    /// is read.
    /// </summary>
    public class RTextProp : GlobalizedObject
    {
        #region Fields
        /// <summary>
        /// Wrapped component. Only SetObject assigns it.
        /// </summary>
        private LabelStyleComponentStaticText _comp;
        /// <summary>
        /// Used for name checks, entity anchor lookups through Style, and anchor notifications.
        /// </summary>
        private LabelStyleUI _lpInst;
        /// <summary>
        /// Display order given to SetSortName. Each entry names a public property below.
        /// </summary>
        private string[] _sortName = new string[]{
            "Name", @"TextStyle", "Visibility", "AnchorComponent", "RTAnchorPoint", "Contents",
            "TextHeight", "RotateAngle", "Color", "Attachment", "XOffset", "YOffset",
            "BorderVisibility", "BorderColor", "LineType", "LineWeight"};
        #endregion

        #region Interface
        /// <summary>
        /// Constructor: Save ui instance
        /// </summary>
        /// <param name="lp">label style ui instance</param>
        public RTextProp(LabelStyleUI lp)
        {
            // Kept for the Name and AnchorComponent setters.
            _lpInst = lp;
            SetSortCheck(true);
            SetSortName(_sortName);
        }

        /// <summary>
        /// Builds anchor point choices for apt. The result always goes to the
        /// AnchorPointReferenceText list, so there is no start or end variant.
        /// </summary>
        public void SetItemsForAnchorPoint(LabelingCommon.AnchorPointType apt)
        {
            ArrayList arr = new ArrayList();
            switch (apt)
            {
                case LabelingCommon.AnchorPointType.FeatureLine:
                    arr.Add(Properties.Resources.NameAnchorStation);
                    break;
                case LabelingCommon.AnchorPointType.Component:
                    foreach (string s in LabelingCommon.PositionNormal)
                    {
                        arr.Add(s);
                    }
                    // Component anchors drop the last PositionNormal value. With five positions,
                    // four remain.
                    arr.Remove(LabelingCommon.PositionNormal[LabelingCommon.PositionNormal.Length - 1]);
                    break;
                case LabelingCommon.AnchorPointType.Line:
                // Line and Dimension anchors share PositionLine.
                case LabelingCommon.AnchorPointType.Dimension:
                    foreach (string s in LabelingCommon.PositionLine)
                    {
                        arr.Add(s);
                    }
                    break;
                case LabelingCommon.AnchorPointType.Block:
                    // Block anchors keep every PositionNormal value.
                    foreach (string s in LabelingCommon.PositionNormal)
                    {
                        arr.Add(s);
                    }
                    break;
                case LabelingCommon.AnchorPointType.Entity:
                    // Entity anchors take whatever points the current style returns, so these
                    // choices change with _lpInst.Style.
                    StringCollection sc = _lpInst.Style.GetEntityAnchorPoints();
                    foreach (string s in sc)
                    {
                        arr.Add(s);
                    }
                    break;
                default:
                    // An unhandled type passes an empty list to UpdateItems.
                    break;
            }

            LP_GlobalVars.UpdateItems(arr, LabelingCommon.VarType.AnchorPointReferenceText);
        }
        #endregion

        /// <summary>
        /// Points every property at comp. Call it again to reuse the wrapper for another component.
        /// </summary>
        public void SetObject(LabelStyleComponentReferenceText comp)
        {
            _comp = comp;
        }

        #region Properties

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false)]
        public string Name
        {
            get {
                // Each read passes true to UpdateAttrOfProps for "Name" when AttachedCount is 1 or
                // more, and false at 0.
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
            set {
                // A rejected name shows ErrorInvalidValue and keeps the current ComponentName.
                if (_lpInst.ValidateName(value))
                {
                    // Must run before the assignment, so the UI receives both the old and the new
                    // name.
                    _lpInst.UpdateComponentName(_comp.ComponentName, value);
                    _comp.ComponentName = value;
                }
                else
                {
                    C13NApplication.MessageBox(Properties.Resources.ErrorInvalidValue);
                }
            }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string TextStyle
        {
            get
            {
                string ret = "";
                // When no text style is stored, shows the alphabetically first one from the shared
                // list without storing it, or "" if the list is empty.
                if (_comp.TextStyle != null)
                    ret = _comp.TextStyle;
                else if (LP_GlobalVars._ListOfTextStyle.Length > 0)
                {
                    // Sorts the shared array in place.
                    System.Array.Sort(LP_GlobalVars._ListOfTextStyle);
                    ret = LP_GlobalVars._ListOfTextStyle[0];
                }
                return ret;
            }
            set
            {
                _comp.TextStyle = value;
            }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false)]
        public bool Visibility
        {
            get { return _comp.Visibile; }
            set { _comp.Visibile = value; }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string AnchorComponent
        {
            get
            {
                string ret = "";
                // Uses the same fallback, over the shared anchor component list.
                if (_comp.AnchorComponent != null)
                    ret = _comp.AnchorComponent;
                else if (LP_GlobalVars._ListOfAnchorComponent.Length > 0)
                {
                    System.Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                    ret = LP_GlobalVars._ListOfAnchorComponent[0];
                }
                return ret;
            }
            set
            {
                bool bValid = true;
                // Names in the style's entity anchor component collection skip
                // IsValidAnchoredComponent. All other names must pass it. The collection is
                // fetched again at each later check.
                if (!_lpInst.Style.GetEntityAnchorComponent().Contains(value))
                {
                    bValid = _comp.IsValidAnchoredComponent(value);
                }
                if (bValid)
                {
                    // Previous anchor, kept for the false notification below.
                    string strOld = _comp.AnchorComponent;
                    // Assigned first, because the checks below read the new name from _comp.
                    _comp.AnchorComponent = value;

                    // Entity anchors use the style's points and start at entry 0 of the shared
                    // reference text list. An empty list there would throw
                    // IndexOutOfRangeException.
                    if (_lpInst.Style.GetEntityAnchorComponent().Contains(_comp.AnchorComponent))
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Entity);
                        RTAnchorPoint = LP_GlobalVars._ListOfAnchorPointReferenceText[0];
                    }
                    else if (_comp.ParentLabelStyle.GetComponent(_comp.AnchorComponent).TheType == LabelingCommon.ComponentType.Line ||
                       _comp.ParentLabelStyle.GetComponent(_comp.AnchorComponent).TheType == LabelingCommon.ComponentType.Dimension)
                    {
                        // Line and Dimension components offer PositionLine and start at its first
                        // entry.
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Line);
                        RTAnchorPoint = LabelingCommon.PositionLine[0];
                    }
                    else if (_comp.ParentLabelStyle.GetComponent(_comp.AnchorComponent).TheType == LabelingCommon.ComponentType.Block)
                    {
                        // Blocks offer all of PositionNormal and start at its first entry.
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Block);
                        RTAnchorPoint = LabelingCommon.PositionNormal[0];
                    }
                    else
                    {
                        // Other component types offer PositionNormal without its last entry, and
                        // start at PositionTopLeft rather than at the first position.
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Component);
                        RTAnchorPoint = LabelingCommon.PositionTopLeft;
                    }

                    // Entity anchors are never notified. The new component is reported with true
                    // and the previous one with false.
                    if (!_lpInst.Style.GetEntityAnchorComponent().Contains(value))
                    {
                        _lpInst.NotifyToChangeAttribute(value, true);
                    }

                    if (!_lpInst.Style.GetEntityAnchorComponent().Contains(strOld))
                    {
                        _lpInst.NotifyToChangeAttribute(strOld, false);
                    }
                }
                else
                {
                    // An invalid choice leaves the anchor component and point unchanged.
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string RTAnchorPoint
        {
            get {
                string ret = "";
                // Falls back to the first sorted reference text anchor point, or "" if none exist.
                if (_comp.AnchorPoint != null)
                    ret = _comp.AnchorPoint;
                else if (LP_GlobalVars._ListOfAnchorPointReferenceText.Length > 0) {
                    System.Array.Sort(LP_GlobalVars._ListOfAnchorPointReferenceText);
                    ret = LP_GlobalVars._ListOfAnchorPointReferenceText[0];
                }
                return ret;
            }
            // Stored as given, without checking it against the current choices.
            set { _comp.AnchorPoint = value; }
        }

        [System.ComponentModel.Category("CategoryText")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string Contents
        {
            get {
                string ret = "";
                // When no contents are stored, shows the first sorted entry of the shared contents
                // list, without storing it.
                if (_comp.Contents != null)
                    ret = _comp.Contents;
                else if (LP_GlobalVars._listOfContents.Length > 0)
                {
                    System.Array.Sort(LP_GlobalVars._listOfContents);
                    ret = LP_GlobalVars._listOfContents[0];
                }
                return ret;
            }
            set { _comp.Contents = value; }
        }

        [System.ComponentModel.Category("CategoryText")]
        [System.ComponentModel.ReadOnly(false)]
        public double TextHeight
        {
            get { return _comp.TextHeight; }
            set {
                // Zero and negative heights are ignored silently, so the previous height stays.
                if (value > 0)
                {
                    _comp.TextHeight = value;
                }
            }
        }

        [System.ComponentModel.Category("CategoryText")]
        [System.ComponentModel.ReadOnly(false)]
        public double RotateAngle
        {
            // Stored in radians and shown in whole degrees: π/4 shows as 45, and 0.01 rad (about
            // 0.57°) shows as 1. Math.Round uses banker's rounding, so exact halves go to the even
            // number.
            get { return Math.Round(180.0 / Math.PI * _comp.RotateAngle); }
            // Converts without rounding: 30 becomes about 0.5236 rad. Entering 12.4 stores 12.4°
            // but reads back as 12.
            set { _comp.RotateAngle = Math.PI / 180.0 * value; }
        }

        [System.ComponentModel.Category("CategoryText")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Editor(typeof(MyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverterAttribute(typeof(EmptyConverter))]
        public Autodesk.AutoCAD.Colors.Color Color
        {
            // Text colour, shown through MyEditor with EmptyConverter, as are BorderColor,
            // LineType and LineWeight.
            get { return _comp.Color; }
            set { _comp.Color = value; }
        }

        [System.ComponentModel.Category("CategoryText")]
        [System.ComponentModel.ReadOnly(false)]
        public LabelingCommon.AttachPosition Attachment
        {
            // Attachment uses the LabelingCommon.AttachPosition enum directly.
            get { return _comp.Attachment; }
            set { _comp.Attachment = value; }
        }

        [System.ComponentModel.Category("CategoryText")]
        [System.ComponentModel.ReadOnly(false)]
        public double XOffset
        {
            // The offsets pass straight through, with no range check.
            get { return _comp.XOffset; }
            set { _comp.XOffset = value; }
        }

        [System.ComponentModel.Category("CategoryText")]
        [System.ComponentModel.ReadOnly(false)]
        public double YOffset
        {
            get { return _comp.YOffset; }
            set { _comp.YOffset = value; }
        }


        [System.ComponentModel.Category("CategoryBorder")]
        [System.ComponentModel.ReadOnly(false)]
        public bool BorderVisibility
        {
            // Border settings map to the Border* members of the component, not to the text itself.
            get { return _comp.BorderVisibility; }
            set { _comp.BorderVisibility = value; }
        }

        [System.ComponentModel.Category("CategoryBorder")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Editor(typeof(MyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverterAttribute(typeof(EmptyConverter))]
        public Autodesk.AutoCAD.Colors.Color BorderColor
        {
            get { return _comp.BorderColor; }
            set { _comp.BorderColor = value; }
        }

        [System.ComponentModel.Category("CategoryBorder")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Editor(typeof(MyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverterAttribute(typeof(EmptyConverter))]
        public string LineType
        {
            // Reads and writes BorderLinetype, so it is the border's line type despite the
            // property name.
            get { return _comp.BorderLinetype; }
            set { _comp.BorderLinetype = value; }
        }

        [System.ComponentModel.Category("CategoryBorder")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Editor(typeof(MyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverterAttribute(typeof(EmptyConverter))]
        public Autodesk.AutoCAD.DatabaseServices.LineWeight LineWeight
        {
            // Reads and writes BorderLineweight as an AutoCAD LineWeight value.
            get { return _comp.BorderLineweight; }
            set { _comp.BorderLineweight = value; }
        }
        #endregion
    }
}
