/*
 * Exposes one LabelDimension through System.ComponentModel-attributed properties so that an editor
 * can show and change it. Most properties pass straight through to the wrapped object. The
 * constructor keeps the LabelStyleUI that checks names and receives anchor notifications, and
 * SetObject must run before any property is read. Choosing a start or end anchor component
 * rebuilds the anchor point choices with SetItemsForAnchorPoint, hands them to the shared
 * LP_GlobalVars lists, and then resets the matching anchor point through its property. When the
 * wrapped value is null, the string getters fall back to the first sorted entry of a shared
 * LP_GlobalVars list.
 */
using System;
using System.Collections;
using BelriRio.Tools.Corridor.CorridorLabel;
using BelriRio.Lib;

namespace BelriRio.UiClasses
{
    /// <summary>
    /// Property wrapper for a dimension component of a label. One instance can be pointed at
    /// another LabelDimension by calling SetObject again.
    /// </summary>
    public class DimensionProp : GlobalizedObject
    {
        #region Fields
        /// <summary>
        /// Wrapped dimension. It is null until SetObject runs, so reading any property before that
        /// throws NullReferenceException.
        /// </summary>
        private LabelDimension _comp;
        /// <summary>
        /// Label style UI that validates and renames components and is told when a component
        /// becomes or stops being an anchor of this dimension.
        /// </summary>
        private LabelStyleUI _lpInst;
        /// <summary>
        /// Names passed to SetSortName in the constructor. Each one matches a public property
        /// below, in the order listed.
        /// </summary>
        private string[] _sortName = new string[]{
            "Name", "Visibility", "DSAnchorComponent", "DSAnchorPoint", "DEAnchorComponent",
            "DEAnchorPoint", "DimensionStyle", "Offset", "Mirror"};
        #endregion

        #region Interface
        /// <summary>
        /// Constructor: Save ui instance
        /// </summary>
        /// <param name="lp">label style ui instance</param>
        public DimensionProp(LabelStyleUI lp)
        {
            // Kept for the Name and anchor component setters, which call back into it.
            _lpInst = lp;
            SetSortCheck(true);
            SetSortName(_sortName);
        }

        /// <summary>
        /// Builds the anchor point choices for apt and passes them, together with vt, to
        /// LP_GlobalVars.UpdateItems. The setters pass AnchorPointDimensionStart or
        /// AnchorPointDimensionEnd as vt. Any type without a case reaches default, so an empty list
        /// is passed on.
        /// </summary>
        public void SetItemsForAnchorPoint(LabelingCommon.AnchorPointType apt, LabelingCommon.VarType vt)
        {
            ArrayList arr = new ArrayList();
            switch (apt)
            {
                case LabelingCommon.AnchorPointType.FeatureLine:
                    // A feature-line anchor offers exactly one choice, the station name.
                    arr.Add(Properties.Resources.NameAnchorStation);
                    break;
                case LabelingCommon.AnchorPointType.Component:
                    foreach (string s in LabelingCommon.PositionNormal)
                    {
                        arr.Add(s);
                    }
                    // Component anchors get every PositionNormal value except the last.
                    // ArrayList.Remove drops the first entry equal to that value, so with five
                    // positions, four are offered.
                    arr.Remove(LabelingCommon.PositionNormal[LabelingCommon.PositionNormal.Length-1]);
                    break;
                case LabelingCommon.AnchorPointType.Line:
                // Line and Dimension anchors share the PositionLine choices.
                case LabelingCommon.AnchorPointType.Dimension:
                    foreach (string s in LabelingCommon.PositionLine)
                    {
                        arr.Add(s);
                    }
                    break;
                // Block anchors keep the full PositionNormal list, including the last entry that
                // Component drops.
                case LabelingCommon.AnchorPointType.Block:
                    foreach (string s in LabelingCommon.PositionNormal)
                    {
                        arr.Add(s);
                    }
                    break;
                default:
                    break;
            }

            // Runs even when arr is empty.
            LP_GlobalVars.UpdateItems(arr, vt);
        }
        #endregion

        /// <summary>
        /// Points every property at comp. Call it before the wrapper is shown, and again to reuse
        /// the wrapper for another dimension.
        /// </summary>
        public void SetObject(LabelDimension comp)
        {
            _comp = comp;
        }

        #region Properties

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false)]
        public string Name
        {
            // Each read has a side effect. It passes true to UpdateAttrOfProps for "Name" when
            // AttachedCount is 1 or more, and false when it is 0. The flag therefore follows the
            // count at the moment of the read.
            get
            {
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
                // A name that ValidateName rejects shows ErrorInvalidValue and leaves
                // ComponentName unchanged.
                if (_lpInst.ValidateName(value))
                {
                    // Runs before ComponentName is assigned, so the UI receives the old name
                    // together with the new one. Swapping these two lines would pass the new name
                    // twice.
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
        public bool Visibility
        {
            // Visibile is the member name as spelled on LabelDimension.
            get { return _comp.Visibile; }
            set { _comp.Visibile = value; }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string DSAnchorComponent
        {
            get
            {
                // When no start component is stored, shows the alphabetically first anchor
                // component without storing it. With an empty list the result is "".
                string ret = "";
                if (_comp.AnchorComponent != null)
                    ret = _comp.AnchorComponent;
                else if (LP_GlobalVars._ListOfAnchorComponent.Length > 0)
                {
                    // Sorts the shared LP_GlobalVars array in place, so every other reader of that
                    // list sees it sorted too.
                    System.Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                    ret = LP_GlobalVars._ListOfAnchorComponent[0];
                }
                return ret;
            }
            set
            {
                bool bValid = true;
                // The three feature-line names bypass IsValid and always count as valid. Every
                // other name must pass _comp.IsValid.
                if (value != Properties.Resources.NameFeatureLine1 && value != Properties.Resources.NameFeatureLine2 && value != Properties.Resources.NameFeatureLinesMid)
                {
                    bValid = _comp.IsValid(value);
                }

                if (bValid)
                {
                    // Previous anchor, kept so the UI can be told that this component no longer
                    // anchors the dimension start.
                    string strOld = _comp.AnchorComponent;
                    // Assigned before the branch below, because the branch reads the new name back
                    // from _comp.
                    _comp.AnchorComponent = value;

                    // Chooses the start point choices from the new anchor. A feature line gives
                    // the station. Line or Dimension gives PositionLine. Block gives all of
                    // PositionNormal. Any other type gives PositionNormal without its last entry.
                    // In every case the start point is reset to the first choice through the
                    // DSAnchorPoint setter.
                    if (_comp.AnchorComponent == Properties.Resources.NameFeatureLine1 || _comp.AnchorComponent == Properties.Resources.NameFeatureLine2 || _comp.AnchorComponent == Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.FeatureLine, LabelingCommon.VarType.AnchorPointDimensionStart);
                        DSAnchorPoint = Properties.Resources.NameAnchorStation;
                    }
                    else if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == BelriRio.Tools.Corridor.CorridorLabel.Common.ComponentType.Line ||
                        _comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == BelriRio.Tools.Corridor.CorridorLabel.Common.ComponentType.Dimension)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Line, LabelingCommon.VarType.AnchorPointDimensionStart);
                        DSAnchorPoint = LabelingCommon.PositionLine[0];
                    }
                    else if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == BelriRio.Tools.Corridor.CorridorLabel.Common.ComponentType.Block)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Block, LabelingCommon.VarType.AnchorPointDimensionStart);
                        DSAnchorPoint = LabelingCommon.PositionNormal[0];
                    }
                    else
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Component, LabelingCommon.VarType.AnchorPointDimensionStart);
                        DSAnchorPoint = LabelingCommon.PositionNormal[0];
                    }

                    // Only real components are notified: the new one with true and the previous
                    // one with false. A null previous value matches none of the feature-line
                    // names, so it is also passed on with false.
                    if (value != Properties.Resources.NameFeatureLine1 && value != Properties.Resources.NameFeatureLine2 && value != Properties.Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(value, true);
                    }

                    if (strOld != Properties.Resources.NameFeatureLine1 && strOld != Properties.Resources.NameFeatureLine2 && strOld != Properties.Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(strOld, false);
                    }
                }
                else
                {
                    // An invalid choice leaves both AnchorComponent and AnchorPoint as they were.
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string DSAnchorPoint
        {
            get
            {
                // Uses the same fallback as DSAnchorComponent, over the shared start anchor point
                // list. Sorting that list reorders it in place.
                string ret = "";
                if (_comp.AnchorPoint != null)
                    ret = _comp.AnchorPoint;
                else if (LP_GlobalVars._ListOfAnchorPointDimensionStart.Length > 0)
                {
                    System.Array.Sort(LP_GlobalVars._ListOfAnchorPointDimensionStart);
                    ret = LP_GlobalVars._ListOfAnchorPointDimensionStart[0];
                }
                return ret;
            }
            set
            {
                // Also reached from the DSAnchorComponent setter, which resets the point after
                // every valid component change.
                _comp.AnchorPoint = value;
                _comp.AnchorPoint = _comp.AnchorPoint;
            }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string DEAnchorComponent
        {
            get
            {
                // Mirrors DSAnchorComponent for the end anchor, reading EndPointAnchorComponent
                // and the same shared component list.
                string ret = "";
                if (_comp.EndPointAnchorComponent != null)
                    ret = _comp.EndPointAnchorComponent;
                else if (LP_GlobalVars._ListOfAnchorComponent.Length > 0)
                {
                    System.Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                    ret = LP_GlobalVars._ListOfAnchorComponent[0];
                }
                return ret;
            }
            set
            {
                // Follows the same validity rule as the start setter: feature-line names always
                // pass, and other names go through _comp.IsValid.
                bool bValid = true;
                if (value != Properties.Resources.NameFeatureLine1 && value != Properties.Resources.NameFeatureLine2 && value != Properties.Resources.NameFeatureLinesMid)
                {
                    bValid = _comp.IsValid(value);
                }

                if (bValid)
                {
                    // Previous end anchor, kept for the false notification below.
                    string strOld = _comp.EndPointAnchorComponent;
                    // Set before the branch below, which reads EndPointAnchorComponent.
                    _comp.EndPointAnchorComponent = value;

                    // Uses the same type-to-choices mapping as the start setter, but fills the
                    // AnchorPointDimensionEnd list and resets DEAnchorPoint.
                    if (_comp.EndPointAnchorComponent == Properties.Resources.NameFeatureLine1 || _comp.EndPointAnchorComponent == Properties.Resources.NameFeatureLine2 || _comp.EndPointAnchorComponent == Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.FeatureLine, LabelingCommon.VarType.AnchorPointDimensionEnd);
                        DEAnchorPoint = Properties.Resources.NameAnchorStation;
                    }
                    else if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == BelriRio.Tools.Corridor.CorridorLabel.Common.ComponentType.Line ||
                     _comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == BelriRio.Tools.Corridor.CorridorLabel.Common.ComponentType.Dimension)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Line, LabelingCommon.VarType.AnchorPointDimensionEnd);
                        DEAnchorPoint = LabelingCommon.PositionLine[0];
                    }
                    else if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == BelriRio.Tools.Corridor.CorridorLabel.Common.ComponentType.Block)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Block, LabelingCommon.VarType.AnchorPointDimensionEnd);
                        DEAnchorPoint = LabelingCommon.PositionNormal[0];
                    }
                    else
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Component, LabelingCommon.VarType.AnchorPointDimensionEnd);
                        DEAnchorPoint = LabelingCommon.PositionNormal[0];
                    }

                    // Feature-line names are never notified. The new component is reported with
                    // true and the old one with false.
                    if (value != Properties.Resources.NameFeatureLine1 && value != Properties.Resources.NameFeatureLine2 && value != Properties.Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(value, true);
                    }

                    if (strOld != Properties.Resources.NameFeatureLine1 && strOld != Properties.Resources.NameFeatureLine2 && strOld != Properties.Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(strOld, false);
                    }
                }
                else
                {
                    // The end anchor stays unchanged when the chosen component is invalid.
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }
        }

        [System.ComponentModel.Category("CategoryGeneral")]
        [System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string DEAnchorPoint
        {
            get
            {
                // Falls back to the first sorted entry of the shared end anchor point list, or ""
                // when that list is empty.
                string ret = "";
                if (_comp.EndPointAnchorPoint != null)
                    ret = _comp.EndPointAnchorPoint;
                else if (LP_GlobalVars._ListOfAnchorPointDimensionEnd.Length > 0)
                {
                    System.Array.Sort(LP_GlobalVars._ListOfAnchorPointDimensionEnd);
                    ret = LP_GlobalVars._ListOfAnchorPointDimensionEnd[0];
                }
                return ret;
            }
            // Stores the value as given. It is not checked against the offered choices.
            set { _comp.EndPointAnchorPoint = value; }
        }

        [System.ComponentModel.Category("CategoryDimension")]
        [System.ComponentModel.TypeConverterAttribute(typeof(ItemsConverter))]
        public string DimensionStyle
        {
            get
            {
                // Shows the alphabetically first dimension style when none is stored, without
                // writing it to DimStyle.
                string ret = "";
                if (_comp.DimStyle != null)
                    ret = _comp.DimStyle;
                else if (LP_GlobalVars._ListOfDimensionStyle.Length > 0)
                {
                    System.Array.Sort(LP_GlobalVars._ListOfDimensionStyle);
                    ret = LP_GlobalVars._ListOfDimensionStyle[0];
                }
                return ret;
            }
            set { _comp.DimStyle = value; }
        }

        [System.ComponentModel.Category("CategoryDimension")]
        public double Offset
        {
            // Passed through unchecked, so zero or negative offsets reach LabelDimension
            // unchanged.
            get { return _comp.Offset; }
            set { _comp.Offset = value; }
        }

        [System.ComponentModel.Category("CategoryDimension")]
        public bool Mirror
        {
            // Plain pass-through of the Mirror flag.
            get { return _comp.Mirror; }
            set { _comp.Mirror = value; }
        }
        #endregion
    }
}
