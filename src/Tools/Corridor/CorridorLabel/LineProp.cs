/*
 * Feeds a property grid for one label line component through a dynamic property bag. SetObject
 * binds the line and the grid, rebuilds every property spec, and then replays the current
 * end-point-anchor flag through the setter so the read-only states match it. After that, the bag's
 * GetValue and SetValue events send each grid read and write, by property name, to
 * LineProp_GetValue and LineProp_SetValue, which copy values between the grid and the line.
 * Changing an anchor component refills the shared anchor-point choice list through
 * SetItemsForAnchorPoint and resets the anchor point. It also tells the owning Label_Properties
 * which components gained or lost an attachment.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using HelperClasses;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using static BelriRio.Tools.Corridor.CorridorLabel.Common;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    public class LineProp : HelperClasses.PropertyBag
    {
        /// <summary>
        /// The line being edited, set by SetObject, which must run before the grid reads or writes
        /// any property because both handlers dereference it.
        /// </summary>
        private LabelLine _comp;
        /// <summary>
        /// Grid showing this bag; the setter refreshes it after every write so read-only changes
        /// and reset anchor points appear at once.
        /// </summary>
        private PropertyGrid _pg;
        /// <summary>
        /// Owning properties object, used to validate and rename component names and to report
        /// attachment changes of anchor components.
        /// </summary>
        private Label_Properties _lpInst;

        /// <summary>
        /// Builds the anchor-point choices from the kind of component anchored to and passes them
        /// on with vt, which selects the start or end anchor list. Feature lines get only the
        /// station entry, lines and dimensions get every PositionLine entry, blocks get every
        /// PositionNormal entry, and other components get PositionNormal without its last entry.
        /// </summary>
        public void SetItemsForAnchorPoint(AnchorPointType apt, VarType vt)
        {
            ArrayList al = new ArrayList();

            switch (apt)
            {
                case AnchorPointType.Component:
                    foreach (string s in PositionNormal)
                    {
                        al.Add(s);
                    }
                    // ArrayList.Remove drops the first entry equal to the last PositionNormal
                    // value, so N distinct entries leave N-1 choices.
                    al.Remove(PositionNormal[PositionNormal.Length - 1]);
                    break;

                case AnchorPointType.FeatureLine:
                    al.Add(BelriRio.Properties.Resources.NameAnchorStation);
                    break;

                case AnchorPointType.Line:
                case AnchorPointType.Dimension:
                    foreach (string s in PositionLine)
                    {
                        al.Add(s);
                    }
                    break;

                case AnchorPointType.Block:
                    foreach (string s in PositionNormal)
                    {
                        al.Add(s);
                    }
                    break;
            }

            // An apt matched by no case reaches here with an empty list.
            LP_GlobalVars.UpdateItems(al, vt);
        }

        /// <summary>
        /// Only subscribes the two handlers; the bag holds no specs until SetObject fills it.
        /// </summary>
        public LineProp(Label_Properties lp)
        {
            _lpInst = lp;

            GetValue += new PropertySpecEventHandler(LineProp_GetValue);
            SetValue += new PropertySpecEventHandler(LineProp_SetValue);
        }

        /// <summary>
        /// Writes one grid edit back to the line by comparing e.Property.Name with the resource
        /// names. The tests are separate ifs, so each one is checked, and the grid is refreshed at
        /// the end whatever matched.
        /// </summary>
        private void LineProp_SetValue(object sender, PropertySpecEventArgs e)
        {
            if (e.Property.Name == BelriRio.Properties.Resources.Name)
            {
                // A rejected name shows a message and leaves the line unchanged.
                if (_lpInst.ValidateName((string)e.Value))
                {
                    // Runs before the assignment, so Label_Properties gets the old name from
                    // _comp.ComponentName as its first argument and the new one as its second.
                    _lpInst.UpdateComponentName(_comp.ComponentName, (string)e.Value);
                    _comp.ComponentName = (string)e.Value;
                }
                else
                    C13NApplication.MessageBox(BelriRio.Properties.Resources.ErrorDuplicateName);
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropVisibility)
                _comp.Visibile = (bool)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorComponent)
            {
                // Holds the value just chosen; below, it is the one reported with true.
                string previousAnchorName = (string)e.Value;
                bool IsValid = true;
                // The three feature-line names match no label component, so they skip IsValid here
                // and GetComponent below.
                if ((string)e.Value != BelriRio.Properties.Resources.NameFeatureLine1 && (string)e.Value != BelriRio.Properties.Resources.NameFeatureLine2 &&
                  (string)e.Value != BelriRio.Properties.Resources.NameFeatureLinesMid)
                    IsValid = _comp.IsValid((string)e.Value);
                if (IsValid)
                {
                    // Kept before the overwrite so that the component losing this anchor can be
                    // reported with false.
                    string oldAnchorComponent = _comp.AnchorComponent;
                    _comp.AnchorComponent = (string)e.Value;
                    // Each branch refills the start anchor-point choices for the new target and
                    // resets the point to that list's first entry, because the earlier point may
                    // not be in the new list; for example, moving from a block to a line switches
                    // the point to PositionLine[0].
                    if (_comp.AnchorComponent == BelriRio.Properties.Resources.NameFeatureLine2 ||
                      _comp.AnchorComponent == BelriRio.Properties.Resources.NameFeatureLine1 || _comp.AnchorComponent == BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(AnchorPointType.FeatureLine, VarType.AnchorPointLineStart);
                        _comp.AnchorPoint = BelriRio.Properties.Resources.NameAnchorStation;
                    }
                    else
                    {
                        // GetComponent is called again for each comparison with the same name.
                        if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == ComponentType.Line ||
                          _comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == ComponentType.Dimension)
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Line, VarType.AnchorPointLineStart);
                            _comp.AnchorPoint = PositionLine[0];
                        }
                        else if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == ComponentType.Block)
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Block, VarType.AnchorPointLineStart);
                            _comp.AnchorPoint = PositionNormal[0];
                        }
                        else
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Component, VarType.AnchorPointLineStart);
                            _comp.AnchorPoint = PositionNormal[0];
                        }
                    }
                    /// If the previous AnchorComponent isn't '[First FeatureLine]', '[Second FeatureLine]' or '[FeatureLine in the middle]'
                    /// that component will be marked as 'no longer attached' ( will be decreased by 1 'AttachedCount' attribute)
                    if (previousAnchorName != BelriRio.Properties.Resources.NameFeatureLine1 && previousAnchorName != BelriRio.Properties.Resources.NameFeatureLine2 &&
                      previousAnchorName != BelriRio.Properties.Resources.NameFeatureLinesMid)
                        _lpInst.NotifyToChangeAttribute(previousAnchorName, true);
                    // The new anchor was reported with true and the old one gets false, so
                    // choosing the same component again reports it once each way.
                    if (oldAnchorComponent != BelriRio.Properties.Resources.NameFeatureLine1 && oldAnchorComponent != BelriRio.Properties.Resources.NameFeatureLine2 &&
                      oldAnchorComponent != BelriRio.Properties.Resources.NameFeatureLinesMid)
                        _lpInst.NotifyToChangeAttribute(oldAnchorComponent, false);
                }
                else
                {
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }

            // A point set directly is stored without checking it against the current choice list.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorPoint)
                _comp.AnchorPoint = (string)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropUseEndPointAnchor)
            {
                // Flag before the edit, compared with the result below so that attachment is
                // reported only on a real change.
                bool UseEPA_Suggessions = _comp.UseEndPointAnchor;
                _comp.UseEndPointAnchor = (bool)e.Value;
                // Switching off locks the end anchor component, end anchor point and end offsets
                // and unlocks Length and Angle; switching on does the opposite, so only one of the
                // two groups is editable at a time.
                if (!_comp.UseEndPointAnchor)
                {
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointXOffset)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointYOffset)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NameLength)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropAngle)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                }
                else
                {
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointXOffset)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointYOffset)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NameLength)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                    Properties[Properties.IndexOf(BelriRio.Properties.Resources.NamePropAngle)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                }
                bool UseEPA_Final = _comp.UseEndPointAnchor;
                // Reports the current end anchor component with true when the end anchor was
                // turned on and with false when it was turned off; SetObject's replay of an
                // unchanged value therefore reports nothing.
                if (UseEPA_Suggessions != UseEPA_Final)
                {
                    string EPA = _comp.EndPointAnchorComponent;
                    if (EPA != BelriRio.Properties.Resources.NameFeatureLine1 && EPA != BelriRio.Properties.Resources.NameFeatureLine2 &&
                      EPA != BelriRio.Properties.Resources.NameFeatureLinesMid)
                        _lpInst.NotifyToChangeAttribute(EPA, _comp.UseEndPointAnchor);
                }
            }
            // Same flow as the start anchor, but it fills the end anchor list through
            // VarType.AnchorPointLineEnd and then reports the new end anchor with true and the old
            // one with false.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)
            {
                bool IsValid = true;
                if ((string)e.Value != BelriRio.Properties.Resources.NameFeatureLine1 && (string)e.Value != BelriRio.Properties.Resources.NameFeatureLine2 &&
                   (string)e.Value != BelriRio.Properties.Resources.NameFeatureLinesMid)
                    IsValid = _comp.IsValid((string)e.Value);
                if (IsValid)
                {
                    string oldEPA = _comp.EndPointAnchorComponent;
                    _comp.EndPointAnchorComponent = (string)e.Value;
                    if (_comp.EndPointAnchorComponent == BelriRio.Properties.Resources.NameFeatureLine1 ||
                      _comp.EndPointAnchorComponent == BelriRio.Properties.Resources.NameFeatureLine2 || _comp.EndPointAnchorComponent == BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(AnchorPointType.FeatureLine, VarType.AnchorPointLineEnd);
                        _comp.EndPointAnchorPoint = BelriRio.Properties.Resources.NameAnchorStation;
                    }
                    else
                    {
                        if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == ComponentType.Line ||
                          _comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == ComponentType.Dimension)
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Line, VarType.AnchorPointLineEnd);
                            _comp.EndPointAnchorPoint = PositionLine[0];
                        }
                        else if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == ComponentType.Block)
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Block, VarType.AnchorPointLineEnd);
                            _comp.EndPointAnchorPoint = PositionNormal[0];
                        }
                        else
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Component, VarType.AnchorPointLineEnd);
                            _comp.EndPointAnchorPoint = PositionNormal[0];
                        }
                    }
                    if ((string)e.Value != BelriRio.Properties.Resources.NameFeatureLine1 && (string)e.Value != BelriRio.Properties.Resources.NameFeatureLine2 &&
                      (string)e.Value != BelriRio.Properties.Resources.NameFeatureLinesMid)
                        _lpInst.NotifyToChangeAttribute((string)e.Value, true);
                    if (oldEPA != BelriRio.Properties.Resources.NameFeatureLine1 && oldEPA != BelriRio.Properties.Resources.NameFeatureLine2 &&
                      oldEPA != BelriRio.Properties.Resources.NameFeatureLinesMid)
                        _lpInst.NotifyToChangeAttribute(oldEPA, false);
                }
                else
                {
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }

            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)
                _comp.EndPointAnchorPoint = (string)e.Value;
            // Zero or negative lengths are ignored without a message, and the refresh below shows
            // the kept value again.
            if (e.Property.Name == BelriRio.Properties.Resources.NameLength && (double)e.Value > 0)
                _comp.Length = (double)e.Value;
            // The grid shows degrees and the line stores radians, so entering 90 stores π/2 ≈
            // 1.5708.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropAngle)
                _comp.Angle = Math.PI / 180 * (double)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointXOffset)
                _comp.StartPointXOffset = (double)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointYOffset)
                _comp.StartPointYOffset = (double)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointXOffset)
                _comp.EndPointXOffset = (double)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointYOffset)
                _comp.EndPointYOffset = (double)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropColor)
                _comp.Color = (Color)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLinetype)
                _comp.Linetype = (string)e.Value;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLineweight)
                _comp.Lineweight = (LineWeight)e.Value;
            // Needs _pg from SetObject, and it is what makes the read-only changes above visible.
            _pg.Refresh();
        }

        /// <summary>
        /// Mirrors the setter, reading the line field that matches each property name when the grid
        /// asks for a value.
        /// </summary>
        private void LineProp_GetValue(object sender, PropertySpecEventArgs e)
        {
            if (e.Property.Name == BelriRio.Properties.Resources.Name)
                e.Value = _comp.ComponentName;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropVisibility)
                e.Value = _comp.Visibile;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorComponent)
                e.Value = _comp.AnchorComponent;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorPoint)
                e.Value = _comp.AnchorPoint;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropUseEndPointAnchor)
                e.Value = _comp.UseEndPointAnchor;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)
                e.Value = _comp.EndPointAnchorComponent;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)
                e.Value = _comp.EndPointAnchorPoint;
            if (e.Property.Name == BelriRio.Properties.Resources.NameLength)
                e.Value = _comp.Length;
            // Radians become whole degrees: 0.5 rad is 28.65° and rounds to 29, which the setter
            // would store as about 0.5061 rad.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropAngle)
                e.Value = Math.Round(180 / Math.PI * (_comp.Angle));
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointXOffset)
                e.Value = _comp.StartPointXOffset;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointYOffset)
                e.Value = _comp.StartPointYOffset;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointXOffset)
                e.Value = _comp.EndPointXOffset;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointYOffset)
                e.Value = _comp.EndPointYOffset;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropColor)
                e.Value = _comp.Color;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLinetype)
                e.Value = _comp.Linetype;
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLineweight)
                e.Value = _comp.Lineweight;
        }

        /// <summary>
        /// Binds a line and its grid and rebuilds every spec from scratch, using the line's current
        /// values as the spec defaults.
        /// </summary>
        public void SetObject(LabelLine comp, System.Windows.Forms.PropertyGrid pg)
        {
            _comp = comp;
            _pg = pg;

            Properties.Clear();
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.Name, typeof(System.String), BelriRio.Properties.Resources.NameCategoryGeneral,
              "", _comp.ComponentName));
            // The Name spec must already be added for IndexOf to find it; a line with
            // AttachedCount of at least 1 gets a read-only name.
            if (_comp.AttachedCount >= 1)
                UpdateAttrOfProps(BelriRio.Properties.Resources.Name, true);
            else
                UpdateAttrOfProps(BelriRio.Properties.Resources.Name, false);
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropVisibility, typeof(bool), BelriRio.Properties.Resources.NameCategoryGeneral,
              "", _comp.Visibile));
            // The anchor component and anchor point specs have no default and are edited through
            // list-box editors.
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropStartPointAnchorComponent, typeof(ListBoxEditorAC), BelriRio.Properties.Resources.NameCategoryGeneral,
              "", null, typeof(ListBoxEditorAC), typeof(UITypeEditor)));
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropStartPointAnchorPoint, typeof(ListBoxEditorAPS), BelriRio.Properties.Resources.NameCategoryGeneral,
              "", null, typeof(ListBoxEditorAPS), typeof(UITypeEditor)));
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropUseEndPointAnchor, typeof(bool), BelriRio.Properties.Resources.NameCategoryGeneral,
              "", _comp.UseEndPointAnchor));
            // The end-anchor specs start read-only; the replay at the end unlocks them when
            // UseEndPointAnchor is set.
            HelperClasses.PropertySpec ps = new PropertySpec(BelriRio.Properties.Resources.NamePropEndPointAnchorComponent, typeof(ListBoxEditorAC), BelriRio.Properties.Resources.NameCategoryGeneral,
              "", null, typeof(ListBoxEditorAC), typeof(UITypeEditor));
            ps.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            Properties.Add(ps);
            ps = new PropertySpec(BelriRio.Properties.Resources.NamePropEndPointAnchorPoint, typeof(ListBoxEditorAPE), BelriRio.Properties.Resources.NameCategoryGeneral,
              "", _comp.EndPointAnchorPoint, typeof(ListBoxEditorAPE), typeof(UITypeEditor));
            ps.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            Properties.Add(ps);
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NameLength, typeof(double), BelriRio.Properties.Resources.NameCategoryLine,
              "", _comp.Length));
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropAngle, typeof(double), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.Angle));
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropStartPointXOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine,
              "", _comp.StartPointXOffset));
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropStartPointYOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine,
              "", _comp.StartPointYOffset));
            ps = new PropertySpec(BelriRio.Properties.Resources.NamePropEndPointXOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine,
                   "", _comp.EndPointXOffset);
            ps.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            Properties.Add(ps);
            ps = new PropertySpec(BelriRio.Properties.Resources.NamePropEndPointYOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine,
                   "", _comp.EndPointYOffset);
            ps.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            Properties.Add(ps);
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropColor, typeof(MyEditor), BelriRio.Properties.Resources.NameCategoryLine,
              "", _comp.Color, typeof(MyEditor), typeof(UITypeEditor)));
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropLinetype, typeof(MyEditor), BelriRio.Properties.Resources.NameCategoryLine,
              "", _comp.Linetype, typeof(MyEditor), typeof(UITypeEditor)));
            Properties.Add(new PropertySpec(BelriRio.Properties.Resources.NamePropLineweight, typeof(MyEditor), BelriRio.Properties.Resources.NameCategoryLine,
              "", _comp.Lineweight, typeof(MyEditor), typeof(UITypeEditor)));
            // Replays the current UseEndPointAnchor value through the setter so that the
            // end-anchor, Length and Angle specs get matching read-only states and the grid
            // refreshes; the value is unchanged, so no attachment is reported.
            PropertySpecEventArgs e = new PropertySpecEventArgs(new PropertySpec(BelriRio.Properties.Resources.NamePropUseEndPointAnchor,
              typeof(bool)), _comp.UseEndPointAnchor);
            LineProp_SetValue(this, e);
        }

        /// <summary>
        /// Replaces the attribute array of the spec named p with a single ReadOnlyAttribute; p must
        /// already be in Properties.
        /// </summary>
        internal void UpdateAttrOfProps(string p, bool readOnly)
        {
            if (readOnly)
                Properties[Properties.IndexOf(p)].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            else
                Properties[Properties.IndexOf(p)].Attributes = new Attribute[] { ReadOnlyAttribute.No };
        }
    }
}
