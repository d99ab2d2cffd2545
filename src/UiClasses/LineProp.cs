/*
 * Shows one label line component in a WinForms PropertyGrid through a PropertyBag and writes grid
 * edits back to it. SetObject must run first: it binds the line and the grid, builds every
 * property spec, and then sets which end-point fields are read-only. After that the GetValue and
 * SetValue handlers match each property by its resource-string name and copy values between the
 * grid and the line, turning the angle between degrees and radians. When an anchor component
 * changes, SetItemsForAnchorPoint rebuilds that anchor's drop-down list, and the owning
 * LabelStyleUI is told which components were attached or detached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using myUI = Autodesk.AECC.Interop.UiRoadway;
using BelriRio.Tools.Corridor.CorridorLabel;


namespace BelriRio.UiClasses
{
    /// <summary>
    /// Values are not kept in the bag itself; the grid reads and writes them through the GetValue
    /// and SetValue events. Both handlers compare e.Property.Name with the same resource strings
    /// that SetObject uses to name the specs, so a renamed resource entry must match in both
    /// places.
    /// </summary>
    public class LineProp : HelperClasses.PropertyBag
    {
        /// <summary>
        /// The line being edited. It is null until SetObject runs, and both handlers dereference
        /// it, so the grid must not query the bag before SetObject.
        /// </summary>
        private Tools.Corridor.CorridorLabel.LabelLine _comp;
        /// <summary>
        /// The grid is refreshed at the end of every SetValue call, so it must be assigned by
        /// SetObject before any value is set.
        /// </summary>
        private PropertyGrid _pg;
        /// <summary>
        /// The owning style UI, passed to the constructor. It validates and applies renames, and it
        /// receives attach and detach notices for anchor components.
        /// </summary>
        private LabelStyleUI _lpInst;
        /// <summary>
        /// Builds the anchor-point names that fit the anchor type and passes them, with vt, to
        /// LP_GlobalVars.UpdateItems. SetValue passes AnchorPointLineStart for the start anchor and
        /// AnchorPointLineEnd for the end anchor, which keeps the two drop-downs separate.
        /// </summary>
        public void SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType apt, Lib.LabelingCommon.VarType vt)
        {
            // A new list is built on each call. An AnchorPointType not handled by the switch
            // leaves it empty, and the empty list is still passed on.
            ArrayList ai = new ArrayList();
            switch (apt)
            {
                case Lib.LabelingCommon.AnchorPointType.Component:
                    foreach (string str in Lib.LabelingCommon.PositionNormal)
                    {
                        ai.Add(str);
                    }
                    // Component takes PositionNormal without its final entry. Remove deletes the
                    // first matching value, so the entries A, B, C give A, B.
                    ai.Remove(Lib.LabelingCommon.PositionNormal[Lib.LabelingCommon.PositionNormal.Length - 1]);
                    break;
                case Lib.LabelingCommon.AnchorPointType.FeatureLine:
                    // A feature line offers exactly one anchor point, the station name. This is
                    // also the value SetValue assigns right after the list is rebuilt.
                    ai.Add(BelriRio.Properties.Resources.NameAnchorStation);
                    break;
                // Line and Dimension share the PositionLine list.
                case Lib.LabelingCommon.AnchorPointType.Line:
                case Lib.LabelingCommon.AnchorPointType.Dimension:
                    foreach (string str in Lib.LabelingCommon.PositionLine)
                    {
                        ai.Add(str);
                    }
                    break;
                // Block keeps the full PositionNormal list, unlike Component, which loses the last
                // entry.
                case Lib.LabelingCommon.AnchorPointType.Block:
                    foreach (string str in Lib.LabelingCommon.PositionNormal)
                    {
                        ai.Add(str);
                    }
                    break;
            }
            LP_GlobalVars.UpdateItems(ai, vt);
        }
        /// <summary>
        /// Only wires the two handlers; no property specs exist until SetObject is called.
        /// </summary>
        public LineProp(LabelStyleUI lp)
        {
            _lpInst = lp;
            this.GetValue += new HelperClasses.PropertySpecEventHandler(LineProp_GetValue);
            this.SetValue += new HelperClasses.PropertySpecEventHandler(LineProp_SetValue);
        }

        /// <summary>
        /// Each matching block writes its value into _comp, and some blocks also change the
        /// read-only state of other specs or notify other components. The checks are separate ifs
        /// rather than else-ifs, but a spec name matches at most one of them.
        /// </summary>
        void LineProp_SetValue(object sender, HelperClasses.PropertySpecEventArgs e)
        {
            // Set Name
            if (e.Property.Name == BelriRio.Properties.Resources.Name)
            {
                // A rejected name leaves the component unchanged and shows a message instead.
                if (_lpInst.ValidateName((string)e.Value))
                {
                    // UpdateComponentName receives the old name, read before _comp is renamed on
                    // the next line. Swapping the two lines would pass the new name twice.
                    _lpInst.UpdateComponentName(_comp.ComponentName, (string)e.Value);
                    _comp.ComponentName = (string)e.Value;
                }
                else
                {
                    // Alert
                    C13NApplication.MessageBox(BelriRio.Properties.Resources.ErrorInvalidValue);
                }
            }

            if (e.Property.Name == BelriRio.Properties.Resources.NamePropVisibility)
            {
                // The cast expects the grid to supply a bool for this spec.
                _comp.Visibile = (bool)e.Value;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorComponent)
            {
                string StartPointAnchorComp = (string)e.Value;

                // Starts as true so that the three feature-line names skip IsValid and are always
                // accepted. Any other name must pass _comp.IsValid, or the change is refused with
                // a message.
                bool bIndobject = true;
                if (StartPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLine1 && StartPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLine2 && StartPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLinesMid)
                {
                    bIndobject = _comp.IsValid(StartPointAnchorComp);
                }
                if (bIndobject)
                {
                    // The previous anchor is saved before it is overwritten so that it can get the
                    // detach notice further down.
                    string preStartComp = _comp.AnchorComponent;
                    _comp.AnchorComponent = (string)e.Value;

                    // Every branch rebuilds the start-point list and resets AnchorPoint to an
                    // entry of that list, so an anchor point that only fit the old component is
                    // not kept. For example, switching from a block to a line sets AnchorPoint to
                    // PositionLine[0].
                    if (_comp.AnchorComponent == BelriRio.Properties.Resources.NameFeatureLine2 || _comp.AnchorComponent == BelriRio.Properties.Resources.NameFeatureLine1 || _comp.AnchorComponent == BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.FeatureLine, Lib.LabelingCommon.VarType.AnchorPointLineStart);
                        _comp.AnchorPoint = BelriRio.Properties.Resources.NameAnchorStation;
                    }
                    else
                    {
                        // The components other than feature lines can be line, dimension or some others. We need distinguish the lines and dimensions from others in list.
                        if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == Tools.Corridor.CorridorLabel.Common.ComponentType.Line || _comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == Tools.Corridor.CorridorLabel.Common.ComponentType.Dimension)
                        {
                            SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.Line, Lib.LabelingCommon.VarType.AnchorPointLineStart);
                            _comp.AnchorPoint = Lib.LabelingCommon.PositionLine[0];
                        }
                        else if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == Tools.Corridor.CorridorLabel.Common.ComponentType.Block)
                        {
                            SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.Block, Lib.LabelingCommon.VarType.AnchorPointLineStart);
                            _comp.AnchorPoint = Lib.LabelingCommon.PositionNormal[0];
                        }
                        else
                        {
                            // Any other component type falls back here. PositionNormal[0] stays in
                            // the Component list as long as PositionNormal has more than one
                            // entry, since only the last entry is removed.
                            SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.Component, Lib.LabelingCommon.VarType.AnchorPointLineStart);
                            _comp.AnchorPoint = Lib.LabelingCommon.PositionNormal[0];
                        }
                    }
                    // Add a way for component to notify other components to update their Attributes of Properties. In this case, the anchor component changed. If this component is attached previously, its anchor component should be set to be ReadOnly attribute. 
                    if (StartPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLine1 && StartPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLine2 && StartPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        // The new anchor is told true and the previous one false. Feature-line
                        // names are skipped on both sides because they are never looked up as
                        // label components in this method.
                        _lpInst.NotifyToChangeAttribute(StartPointAnchorComp, true);
                    }
                    // The previous anchor component also needs to be updated once it detach with this component. i.e., The StartPointAnchorComp is not Feature Line, the preStartComp != Feature lines.
                    if (preStartComp != BelriRio.Properties.Resources.NameFeatureLine1 && preStartComp != BelriRio.Properties.Resources.NameFeatureLine2 && preStartComp != BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(preStartComp, false);
                    }
                }
                else
                {
                    // Alert
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }

            // The chosen point is stored as given, with no check against the current drop-down
            // list.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorPoint)
            {
                _comp.AnchorPoint = (string)e.Value;
            }

            if (e.Property.Name == BelriRio.Properties.Resources.NamePropUseEndPointAnchor)
            {
                // The old value is kept so that the notice below is sent only on a real change.
                bool p_bUseEnd = _comp.UseEndPointAnchor;
                _comp.UseEndPointAnchor = (bool)e.Value;

                // With the end anchor off, the four end-point fields are locked and Length and
                // Angle become editable. With it on, the reverse applies.
                if (_comp.UseEndPointAnchor == false)
                {
                    // IndexOf finds each spec by name, so these specs must already be in
                    // Properties. Each assignment replaces the spec's whole attribute array.
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)].Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)].Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointXOffset)].Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointYOffset)].Attributes = new Attribute[] { new ReadOnlyAttribute(true) };

                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NameLength)].Attributes = new Attribute[] { new ReadOnlyAttribute(false) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropAngle)].Attributes = new Attribute[] { new ReadOnlyAttribute(false) };
                }
                else
                {
                    // End Point anchor point can be altered individually from the Use End Point Setting.
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)].Attributes = new Attribute[] { new ReadOnlyAttribute(false) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)].Attributes = new Attribute[] { new ReadOnlyAttribute(false) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointXOffset)].Attributes = new Attribute[] { new ReadOnlyAttribute(false) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropEndPointYOffset)].Attributes = new Attribute[] { new ReadOnlyAttribute(false) };

                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NameLength)].Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    this.Properties[this.Properties.IndexOf(BelriRio.Properties.Resources.NamePropAngle)].Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                }

                // The component may attach and detach with other component meanwhile, the status of UseEnd would be both ture and false. So Use End take effect only if it changed.
                bool m_bUseEnd = _comp.UseEndPointAnchor;
                // This also keeps the call at the end of SetObject quiet, since it passes the
                // current value and so causes no change.
                if (p_bUseEnd != m_bUseEnd)
                {
                    string EndPointAnchorComp = _comp.EndPointAnchorComponent;
                    if (EndPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLine1 && EndPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLine2 && EndPointAnchorComp != BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        // The end anchor component receives the new flag: true when the end anchor
                        // is turned on, false when it is turned off.
                        _lpInst.NotifyToChangeAttribute(EndPointAnchorComp, _comp.UseEndPointAnchor);
                    }
                }
            }

            // Call back function to update the End Point Anchor Point drop down item according to the current anchor component.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)
            {
                // Same steps as the start anchor, but it writes the end-point fields and passes
                // AnchorPointLineEnd so that only the end-point list is rebuilt.
                bool bIndobject = true;
                if ((string)e.Value != BelriRio.Properties.Resources.NameFeatureLine1 && (string)e.Value != BelriRio.Properties.Resources.NameFeatureLine2 && (string)e.Value != BelriRio.Properties.Resources.NameFeatureLinesMid)
                {
                    bIndobject = _comp.IsValid((string)e.Value);
                }
                if (bIndobject)
                {
                    // The previous end anchor is saved before it is overwritten so that it can be
                    // told it was detached.
                    string preEndComp = _comp.EndPointAnchorComponent;
                    _comp.EndPointAnchorComponent = (string)e.Value;

                    if (_comp.EndPointAnchorComponent == BelriRio.Properties.Resources.NameFeatureLine2 || _comp.EndPointAnchorComponent == BelriRio.Properties.Resources.NameFeatureLine1 || _comp.EndPointAnchorComponent == BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.FeatureLine, Lib.LabelingCommon.VarType.AnchorPointLineEnd);
                        _comp.EndPointAnchorPoint = BelriRio.Properties.Resources.NameAnchorStation;
                    }
                    else
                    {
                        // The components other than feature lines can be line, dimension or some others.
                        if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == Tools.Corridor.CorridorLabel.Common.ComponentType.Line || _comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == Tools.Corridor.CorridorLabel.Common.ComponentType.Dimension)
                        {
                            SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.Line, Lib.LabelingCommon.VarType.AnchorPointLineEnd);
                            _comp.EndPointAnchorPoint = Lib.LabelingCommon.PositionLine[0];
                        }
                        else if (_comp.ParentLabel.GetComponent(_comp.EndPointAnchorComponent).CurrType == Tools.Corridor.CorridorLabel.Common.ComponentType.Block)
                        {
                            SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.Block, Lib.LabelingCommon.VarType.AnchorPointLineEnd);
                            _comp.EndPointAnchorPoint = Lib.LabelingCommon.PositionNormal[0];
                        }
                        else
                        {
                            SetItemsForAnchorPoint(Lib.LabelingCommon.AnchorPointType.Component, Lib.LabelingCommon.VarType.AnchorPointLineEnd);
                            _comp.EndPointAnchorPoint = Lib.LabelingCommon.PositionNormal[0];
                        }
                    }

                    // Add a way for component to notify other components to update their Attributes of Properties. In this case, the end point anchor component changed. 
                    if ((string)e.Value != BelriRio.Properties.Resources.NameFeatureLine1 && (string)e.Value != BelriRio.Properties.Resources.NameFeatureLine2 && (string)e.Value != BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        // The newly chosen end anchor is marked attached, unless it is a feature
                        // line.
                        _lpInst.NotifyToChangeAttribute((string)e.Value, true);
                    }
                    // The previous anchor component also needs to be updated once it detach with this component.
                    if (preEndComp != BelriRio.Properties.Resources.NameFeatureLine1 && preEndComp != BelriRio.Properties.Resources.NameFeatureLine2 && preEndComp != BelriRio.Properties.Resources.NameFeatureLinesMid)
                    {
                        _lpInst.NotifyToChangeAttribute(preEndComp, false);
                    }
                }
                else
                {
                    // Alert
                    C13NApplication.MessageBox("chose component is invalid!");
                }
            }

            // Stored as given, with no check against the end-point list.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)
            {
                _comp.EndPointAnchorPoint = (string)e.Value;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NameLength)
            {
                // Zero or negative lengths are dropped without a message, and the refresh below
                // shows the old length again.
                if ((double)e.Value > 0)
                {
                    _comp.Length = (double)e.Value;
                }
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropAngle)
            {
                // The grid edits degrees and the line stores radians: 90 becomes π/2, about
                // 1.5708.
                _comp.Angle = ((double)e.Value) * Math.PI / 180;
            }
            // Offsets are stored as entered, with no conversion.
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointXOffset)
            {
                _comp.StartPointXOffset = (double)e.Value;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointYOffset)
            {
                _comp.StartPointYOffset = (double)e.Value;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointXOffset)
            {
                _comp.EndPointXOffset = (double)e.Value;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointYOffset)
            {
                _comp.EndPointYOffset = (double)e.Value;
            }

            if (e.Property.Name == BelriRio.Properties.Resources.NamePropColor)
            {
                // The casts expect the MyEditor specs to hand back these exact types. Any other
                // type throws before the grid refresh.
                _comp.Color = (Autodesk.AutoCAD.Colors.Color)e.Value;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLinetype)
            {
                _comp.Linetype = (string)e.Value;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLineweight)
            {
                _comp.Lineweight = (Autodesk.AutoCAD.DatabaseServices.LineWeight)e.Value;
            }

            // Refreshing here shows the changed value together with any read-only changes or reset
            // anchor points made above.
            _pg.Refresh();
        }


        /// <summary>
        /// Mirrors SetValue: each matched name copies the line's current value into e.Value.
        /// </summary>
        private void LineProp_GetValue(object sender, HelperClasses.PropertySpecEventArgs e)
        {
            // Set Name
            if (e.Property.Name == BelriRio.Properties.Resources.Name)
            {
                e.Value = _comp.ComponentName;
            }
            // Set Visibity
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropVisibility)
            {
                e.Value = _comp.Visibile;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorComponent)
            {
                e.Value = _comp.AnchorComponent;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointAnchorPoint)
            {
                e.Value = _comp.AnchorPoint;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropUseEndPointAnchor)
            {
                e.Value = _comp.UseEndPointAnchor;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorComponent)
            {
                e.Value = _comp.EndPointAnchorComponent;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointAnchorPoint)
            {
                e.Value = _comp.EndPointAnchorPoint;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NameLength)
            {
                e.Value = _comp.Length;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropAngle)
            {
                // Radians are turned into whole degrees, so 0.5 rad (about 28.65°) reads as 29,
                // and a set value of 30.4° reads back as 30. Math.Round rounds halves to even by
                // default, so 44.5 reads as 44.
                e.Value = Math.Round(_comp.Angle * 180 / Math.PI);
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointXOffset)
            {
                e.Value = _comp.StartPointXOffset;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropStartPointYOffset)
            {
                e.Value = _comp.StartPointYOffset;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointXOffset)
            {
                e.Value = _comp.EndPointXOffset;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropEndPointYOffset)
            {
                e.Value = _comp.EndPointYOffset;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropColor)
            {
                e.Value = _comp.Color;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLinetype)
            {
                e.Value = _comp.Linetype;
            }
            if (e.Property.Name == BelriRio.Properties.Resources.NamePropLineweight)
            {
                e.Value = _comp.Lineweight;
            }
        }

        /// <summary>
        /// The order matters: the fields are set first, then every spec is added, and last the
        /// UseEndPointAnchor replay runs, which needs _pg and all the end-point, Length and Angle
        /// specs to be present.
        /// </summary>
        public void SetObject(Tools.Corridor.CorridorLabel.LabelLine comp, PropertyGrid pg)
        {
            _comp = comp;
            _pg = pg;

            // Clearing first means that binding the same bag to another line rebuilds the specs
            // instead of adding duplicates.
            this.Properties.Clear();

            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.Name, typeof(string), BelriRio.Properties.Resources.NameCategoryGeneral, "", _comp.ComponentName));
            // When AttachedCount is one or more the Name spec is made read-only; otherwise it is
            // editable. This must follow the Add, because UpdateAttrOfProps looks the spec up by
            // name.
            if (_comp.AttachedCount >= 1)
            {
                UpdateAttrOfProps(BelriRio.Properties.Resources.Name, true);
            }
            else
            {
                UpdateAttrOfProps(BelriRio.Properties.Resources.Name, false);
            }
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropVisibility, typeof(bool), BelriRio.Properties.Resources.NameCategoryGeneral, "", _comp.Visibile));
            // Both start-anchor specs have a null default and use list-box editors; the value
            // shown comes from GetValue.
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropStartPointAnchorComponent, typeof(ListBoxEditorAC), BelriRio.Properties.Resources.NameCategoryGeneral, "", null, typeof(ListBoxEditorAC), typeof(UITypeEditor)));
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropStartPointAnchorPoint, typeof(ListBoxEditorAPS), BelriRio.Properties.Resources.NameCategoryGeneral, "", null, typeof(ListBoxEditorAPS), typeof(UITypeEditor)));
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropUseEndPointAnchor, typeof(bool), BelriRio.Properties.Resources.NameCategoryGeneral, "", _comp.UseEndPointAnchor));
            // pSpec_EC is reused for the four end-point specs, which all start read-only. The
            // replay at the end unlocks them when UseEndPointAnchor is true.
            HelperClasses.PropertySpec pSpec_EC = new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropEndPointAnchorComponent, typeof(ListBoxEditorAC), BelriRio.Properties.Resources.NameCategoryGeneral, "", null, typeof(ListBoxEditorAC), typeof(UITypeEditor));
            pSpec_EC.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            this.Properties.Add(pSpec_EC);
            pSpec_EC = new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropEndPointAnchorPoint, typeof(ListBoxEditorAPE), BelriRio.Properties.Resources.NameCategoryGeneral, "", _comp.EndPointAnchorPoint, typeof(ListBoxEditorAPE), typeof(UITypeEditor));
            pSpec_EC.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            this.Properties.Add(pSpec_EC);
            // Length and Angle start editable; the replay locks them when UseEndPointAnchor is
            // true.
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NameLength, typeof(double), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.Length));
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropAngle, typeof(double), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.Angle));
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropStartPointXOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.StartPointXOffset));
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropStartPointYOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.StartPointYOffset));
            pSpec_EC = new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropEndPointXOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.EndPointXOffset);
            pSpec_EC.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            this.Properties.Add(pSpec_EC);
            pSpec_EC = new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropEndPointYOffset, typeof(double), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.EndPointYOffset);
            pSpec_EC.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            this.Properties.Add(pSpec_EC);
            // Color, linetype and lineweight all share the MyEditor type and editor.
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropColor, typeof(MyEditor), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.Color, typeof(MyEditor), typeof(UITypeEditor)));
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropLinetype, typeof(MyEditor), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.Linetype, typeof(MyEditor), typeof(UITypeEditor)));
            this.Properties.Add(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropLineweight, typeof(MyEditor), BelriRio.Properties.Resources.NameCategoryLine, "", _comp.Lineweight, typeof(MyEditor), typeof(UITypeEditor)));
            // Set the End Point related attribute properties to be readonly in accordance.
            HelperClasses.PropertySpecEventArgs pArg = new HelperClasses.PropertySpecEventArgs(new HelperClasses.PropertySpec(BelriRio.Properties.Resources.NamePropUseEndPointAnchor, typeof(bool)), _comp.UseEndPointAnchor);
            // Runs the current UseEndPointAnchor value through SetValue. Because the value does
            // not change, no component is notified, and only the read-only states are set and the
            // grid is refreshed.
            LineProp_SetValue(this, pArg);
        }


        /// <summary>
        /// Replaces the spec's whole attribute array with a single ReadOnlyAttribute, so any other
        /// attributes on it are dropped. p must name a spec already in Properties.
        /// </summary>
        internal void UpdateAttrOfProps(string p, bool readOnly)
        {
            if (readOnly)
            {
                this.Properties[this.Properties.IndexOf(p)].Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            }
            else
            {
                this.Properties[this.Properties.IndexOf(p)].Attributes = new Attribute[] { new ReadOnlyAttribute(false) };
            }
        }
    }
}
