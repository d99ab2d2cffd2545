/*
 * Exposes one LabelDimension component to a property grid, forwarding each edited value to the
 * component and to the Label_Properties that owns the label. Choice lists for the anchor and style
 * pickers live in LP_GlobalVars. The anchor and style getters fall back to the first sorted entry
 * when the component has no value yet. The anchor-component setters rebuild the matching
 * anchor-point list through SetItemsForAnchorPoint, reset the anchor point to that list's first
 * position, and report the new and replaced anchors to Label_Properties.NotifyToChangeAttribute.
 * SetObject must run before any property is read or written, since every accessor dereferences the
 * component.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;
using BelriRio.Properties;
using Autodesk.AECC.Interop.Land;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// -----------------------------------------------------------------
    /// Namespace:      BelriRio.Tools.Corridor.CorridorLabel
    /// Class:          DimensionProp
    /// Description:    Define properties for Dimension component
    /// -----------------------------------------------------------------
    public class DimensionProp : GlobalizedObject
    {
        /// <summary>
        /// Null until SetObject; every property accessor below reads it directly.
        /// </summary>
        private LabelDimension _comp;

        /// <summary>
        /// Set once in the constructor; used for name checks, rename bookkeeping and anchor
        /// notifications.
        /// </summary>
        private Label_Properties _lpInst;
        /// <summary>
        /// Spells the nine public property names of this class in display order and is handed to
        /// the base class in the constructor, so renaming a property needs the same edit here.
        /// </summary>
        private string[] _sortName = { "Name", "Visibility", "DSAnchorComponent", "DSAnchorPoint", "DEAnchorComponent", "DEAnchorPoint", "DimensionStyle", "Offset", "Mirror"};
        #region methods
        public DimensionProp(Label_Properties lp)
        {
            this._lpInst = lp;
            SetSortCheck(true);
            SetSortName(_sortName);
        }

        /// <summary>
        /// Builds the anchor-point choices for one anchor type and hands them to LP_GlobalVars
        /// under vt. A value outside the switch sends an empty list.
        /// </summary>
        public void SetItemsForAnchorPoint(Common.AnchorPointType apt, Common.VarType vt)
        { 
            ArrayList ul = new ArrayList();
            switch (apt)
            {
                case Common.AnchorPointType.FeatureLine:
                    // A feature-line anchor offers only the NameAnchorStation resource string.
                    ul.Add(Resources.NameAnchorStation);
                    break;
                case Common.AnchorPointType.Component:
                    foreach (string pos in Common.PositionNormal)
                    { 
                        ul.Add(pos);
                    }
                    // Drops "Insertion Point", the last PositionNormal entry, leaving nine
                    // positions. ArrayList.Remove removes the first equal element, and that name
                    // occurs once.
                    ul.Remove(Common.PositionNormal[Common.PositionNormal.Length - 1]);
                    break;
                case Common.AnchorPointType.Line:
                // Lines and dimensions share the three PositionLine entries: Start, Middle and
                // End.
                case Common.AnchorPointType.Dimension:
                    foreach (string pos in Common.PositionLine)
                    { 
                        ul.Add(pos);
                    }
                    break;
                // Blocks keep all ten positions, including Insertion Point.
                case Common.AnchorPointType.Block:
                    foreach (string pos in Common.PositionNormal)
                    {
                        ul.Add(pos);
                    }
                    break;
            }
            LP_GlobalVars.UpdateItems(ul, vt);
        }

        /// <summary>
        /// Replaces the edited component without touching the shared choice lists.
        /// </summary>
        public void SetObject(LabelDimension comp)
        {
            this._comp = comp;
        }
        #endregion

        #region Properties
        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        public string Name
        {
            get
            {
                // Every read re-flags the Name attribute through UpdateAttrOfProps, passing true
                // once AttachedCount is 1 or more and false at 0, so the flag tracks the count on
                // each grid refresh.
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
                // The old name is passed to UpdateComponentName before the field is overwritten,
                // because afterwards only the new name is left on the component.
                if (_lpInst.ValidateName(value))
                {
                    _lpInst.UpdateComponentName(_comp.ComponentName, value);
                    _comp.ComponentName = value;
                }
                else
                {
                    // A rejected name leaves the component unchanged and only shows a message.
                    C13NApplication.MessageBox(Resources.ErrorDuplicateName);
                }
            }
        }
       
        [CategoryAttribute("CategoryGeneral")]
        public bool Visibility
        {
            get
            {
                return _comp.Visibile;
            }
            set
            {
                _comp.Visibile = value;
            }
        }

        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string DSAnchorComponent
        {
            get
            {
                string name = "";
                if (_comp.AnchorComponent != null)
                {
                    name = _comp.AnchorComponent;
                }
                else
                {
                    // When the component has no anchor and the shared list is empty, the getter
                    // returns an empty string.
                    if (LP_GlobalVars._ListOfAnchorComponent.Length > 0)
                    {
                        // Array.Sort reorders the shared LP_GlobalVars array in place, so reading
                        // this property leaves that list sorted. The fallback name is returned but
                        // not stored on the component.
                        Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                        name = LP_GlobalVars._ListOfAnchorComponent[0];
                    }
                }
                return name;
            }
            set
            {
                bool bValid = true;
                // The three feature-line names skip IsValid and are always accepted; any other
                // name must pass the component's own check.
                if (value != Resources.NameFeatureLine1 && value != Resources.NameFeatureLine2 && value != Resources.NameFeatureLinesMid)
                {
                    bValid = _comp.IsValid(value);
                }
                if (bValid)
                {
                    // Captured before the assignment so the replaced anchor can be reported at the
                    // end.
                    string oldvalue = _comp.AnchorComponent;
                    _comp.AnchorComponent = value;
                    // Picks the point list by what the new anchor is. A feature line gets the
                    // station entry. A Line or Dimension component gets PositionLine, defaulting
                    // to Start. A Block gets all ten PositionNormal entries and anything else the
                    // nine non-insertion positions, both defaulting to Top Left.
                    if (_comp.AnchorComponent == Resources.NameFeatureLine1 || _comp.AnchorComponent == Resources.NameFeatureLine2 || _comp.AnchorComponent == Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.FeatureLine, Common.VarType.AnchorPointDimensionStart);
                        // Set through the property after the list is refreshed, so the stored
                        // point belongs to the new list. For example, moving from a block anchored
                        // at "Insertion Point" to a line resets the point to "Start".
                        DSAnchorPoint = Resources.NameAnchorStation;
                    }
                    else
                        if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == Common.ComponentType.Line || _comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == Common.ComponentType.Dimension)
                        {
                            SetItemsForAnchorPoint(Common.AnchorPointType.Line, Common.VarType.AnchorPointDimensionStart);
                            DSAnchorPoint = Common.PositionLine[0];
                        }
                        else
                            if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == Common.ComponentType.Block)
                            {
                                SetItemsForAnchorPoint(Common.AnchorPointType.Block, Common.VarType.AnchorPointDimensionStart);
                                DSAnchorPoint = Common.PositionNormal[0];
                            }
                            else
                            {
                                SetItemsForAnchorPoint(Common.AnchorPointType.Component, Common.VarType.AnchorPointDimensionStart);
                                DSAnchorPoint = Common.PositionNormal[0];
                            }
                    // Only non-feature-line names are reported: the new anchor with true, then the
                    // replaced one with false.
                    if ((value != Resources.NameFeatureLine1) && (value != Resources.NameFeatureLine2) && (value != Resources.NameFeatureLinesMid))
                    {
                        _lpInst.NotifyToChangeAttribute(value, true);
                    }
                    if ((oldvalue != Resources.NameFeatureLine1) && (oldvalue != Resources.NameFeatureLine2) && (oldvalue != Resources.NameFeatureLinesMid))
                    {
                        _lpInst.NotifyToChangeAttribute(oldvalue, false);
                    }
                }
                else
                {
                    // For an invalid choice no field changes and the point list is left as it was.
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }
        }
        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string DSAnchorPoint
        {
            get
            {
                string name = "";
                if (_comp.AnchorPoint != null)
                {
                    name = _comp.AnchorPoint;
                }
                else
                {
                    // Same fallback as the anchor component, but drawn from the dimension-start
                    // point list, which it also sorts in place.
                    if (LP_GlobalVars._ListOfAnchorPointDimensionStart.Length > 0)
                    {
                        Array.Sort(LP_GlobalVars._ListOfAnchorPointDimensionStart);
                        name = LP_GlobalVars._ListOfAnchorPointDimensionStart[0];
                    }
                }
                return name;
            }
            set
            {
                // Stores the position as given; nothing here checks it against the current choice
                // list.
                _comp.AnchorPoint = value;
                _comp.AnchorPoint = _comp.AnchorPoint;
            }
        }

        /// <summary>
        /// Mirrors DSAnchorComponent for the dimension's end point, with the same validation and
        /// notifications. It writes EndPointAnchorComponent and fills the AnchorPointDimensionEnd
        /// list, so a change to either setter usually needs the same change in the other.
        /// </summary>
        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string DEAnchorComponent
        {
            get
            {
                string name = "";
                if (_comp.EndPointAnchorComponent != null)
                {
                    name = _comp.EndPointAnchorComponent;
                }
                else
                {
                    if (LP_GlobalVars._ListOfAnchorComponent.Length > 0)
                    {
                        Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                        name = LP_GlobalVars._ListOfAnchorComponent[0];
                    }
                }
                return name;
            }
            set
            {
                bool bValid = true;
                if (value != Resources.NameFeatureLine1 && value != Resources.NameFeatureLine2 && value != Resources.NameFeatureLinesMid)
                {
                    bValid = _comp.IsValid(value);
                }
                if (bValid)
                {
                    string oldvalue = _comp.EndPointAnchorComponent;
                    _comp.EndPointAnchorComponent = value;
                    if (_comp.EndPointAnchorComponent == Resources.NameFeatureLine1 || _comp.EndPointAnchorComponent == Resources.NameFeatureLine2 || _comp.EndPointAnchorComponent == Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(Common.AnchorPointType.FeatureLine, Common.VarType.AnchorPointDimensionEnd);
                        // Resets only the end point through its own property; the start point is
                        // untouched.
                        DEAnchorPoint = Resources.NameAnchorStation;
                    }
                    else
                        if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == Common.ComponentType.Line || _comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == Common.ComponentType.Dimension)
                        {
                            SetItemsForAnchorPoint(Common.AnchorPointType.Line, Common.VarType.AnchorPointDimensionEnd);
                            DEAnchorPoint = Common.PositionLine[0];
                        }
                        else
                            if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == Common.ComponentType.Block)
                            {
                                SetItemsForAnchorPoint(Common.AnchorPointType.Block, Common.VarType.AnchorPointDimensionEnd);
                                DEAnchorPoint = Common.PositionNormal[0];
                            }
                            else
                            {
                                SetItemsForAnchorPoint(Common.AnchorPointType.Component, Common.VarType.AnchorPointDimensionEnd);
                                DEAnchorPoint = Common.PositionNormal[0];
                            }
                    if (value != Resources.NameFeatureLine1 && value != Resources.NameFeatureLine2 && value != Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(value, true);
                    }
                    if (oldvalue != Resources.NameFeatureLine1 && oldvalue != Resources.NameFeatureLine2 && oldvalue != Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(oldvalue, false);
                    }
                }
                else
                {
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }
        }

        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string DEAnchorPoint
        {
            get
            {
                string name = "";
                if (_comp.EndPointAnchorPoint != null)
                {
                    name = _comp.EndPointAnchorPoint;
                }
                else
                {
                    // Falls back to the first entry of the sorted dimension-end point list, or an
                    // empty string when that list is empty.
                    if (LP_GlobalVars._ListOfAnchorPointDimensionEnd.Length > 0)
                    {
                        Array.Sort(LP_GlobalVars._ListOfAnchorPointDimensionEnd);
                        name = LP_GlobalVars._ListOfAnchorPointDimensionEnd[0];
                    }
                }
                return name;
            }
            set
            {
                _comp.EndPointAnchorPoint = value;
            }
        }

        [CategoryAttribute("CategoryDimension")]
        [TypeConverter(typeof(ItemsConverter))]
        public string DimensionStyle
        {
            get
            {
                string name = "";
                if (_comp.DimStyle != null)
                {
                    name = _comp.DimStyle;
                }
                else
                {
                    // With no style on the component, returns the first entry after sorting the
                    // shared style list in place, or an empty string when the list is empty.
                    if (LP_GlobalVars._ListOfDimensionStyle.Length > 0)
                    {
                        Array.Sort(LP_GlobalVars._ListOfDimensionStyle);
                        name = LP_GlobalVars._ListOfDimensionStyle[0];
                    }
                }
                return name;
            }
            set
            {
                _comp.DimStyle = value;
            }
        }

        /// <summary>
        /// Passed straight to the component with no range check, so zero or negative offsets are
        /// stored as entered.
        /// </summary>
        [CategoryAttribute("CategoryDimension")]
        public double Offset
        {
            get
            {
                return _comp.Offset;
            }
            set
            {
                _comp.Offset = value;
            }
        }

        [CategoryAttribute("CategoryDimension")]
        public bool Mirror
        {
            get
            {
                return _comp.Mirror;
            }
            set
            {
                _comp.Mirror = value;
            }
        }
        #endregion
    }
}
