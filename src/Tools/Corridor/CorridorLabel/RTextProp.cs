/*
 * Shows a reference text component of a label in a property grid as ordinary properties whose
 * getters and setters read and write the bound component. The constructor gives the base class a
 * fixed display order, and SetObject must bind a component before the grid reads any property.
 * Properties backed by shared lists in LP_GlobalVars fall back to the first sorted list entry
 * while the component has no value. Choosing an anchor component refills the shared anchor-point
 * list, resets the anchor point and reports attachment changes to the owning Label_Properties.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using static BelriRio.Tools.Corridor.CorridorLabel.Common;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    public class RTextProp : GlobalizedObject
    {
        /// <summary>
        /// Display order given to SetSortName; its sixteen entries match the sixteen public
        /// property names below.
        /// </summary>
        string[] _sortName =
       {
      "Name", "TextStyle", "Visibility", "AnchorComponent", "RTAnchorPoint", "Contents", "TextHeight", "RotateAngle", "Color", "Attachment", "XOffset", "YOffset", "BorderVisibility",
    "BorderColor", "LineType", "LineWeight" };

        private LabelStaticText _comp;
        private Label_Properties _lpInst;

        public RTextProp(Label_Properties lp)
        {
            _lpInst = lp;
            SetSortCheck(true);
            SetSortName(_sortName);
        }

        /// <summary>
        /// Uses the same choice rules as the line version, but always fills the reference-text
        /// anchor list.
        /// </summary>
        public void SetItemsForAnchorPoint(AnchorPointType apt)
        {
            ArrayList al = new ArrayList();

            switch (apt)
            {
                case AnchorPointType.FeatureLine:
                    al.Add(Properties.Resources.NameAnchorStation);
                    break;

                case AnchorPointType.Component:
                    foreach (string s in PositionNormal)
                    {
                        al.Add(s);
                    }
                    // Drops the first entry equal to the last PositionNormal value.
                    al.Remove(PositionNormal[PositionNormal.Length - 1]);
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

            LP_GlobalVars.UpdateItems(al, VarType.AnchorPointReferenceText);
        }

        public void SetObject(LabelReferenceText comp)
        {
            _comp = comp;
        }

        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        public string Name
        {
            // Each read sets the Name property's read-only flag from AttachedCount, so the lock
            // follows attachments whenever the grid reads the name.
            get
            {
                if (_comp.AttachedCount >= 1)
                    UpdateAttrOfProps("Name", true);
                else
                    UpdateAttrOfProps("Name", false);
                return _comp.ComponentName;
            }
            set
            {
                if (_lpInst.ValidateName(value))
                {
                    // Called before the assignment, so the old name is still on the component.
                    _lpInst.UpdateComponentName(_comp.ComponentName, value);
                    _comp.ComponentName = value;
                }
                else
                    C13NApplication.MessageBox(BelriRio.Properties.Resources.ErrorDuplicateName);
            }
        }

        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string TextStyle
        {
            get
            {
                // Without a style on the component, sorts the shared style list in place and
                // returns its first entry, or the empty string if the list is empty. The default
                // is only shown, not stored; for example, [B, A] is sorted to [A, B] and A is
                // returned.
                string DefaultVal = "";
                if (_comp.TextStyle != null)
                    DefaultVal = _comp.TextStyle;
                else if (LP_GlobalVars._ListOfTextStyle.Length != 0)
                {
                    Array.Sort(LP_GlobalVars._ListOfTextStyle);
                    DefaultVal = LP_GlobalVars._ListOfTextStyle[0];
                }
                return DefaultVal;
            }
            set { _comp.TextStyle = (string)value; }
        }

        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        public bool Visibility
        {
            get { return _comp.Visibile; }
            set { _comp.Visibile = (bool)value; }
        }

        [CategoryAttribute("CategoryGeneral")]
        [ReadOnlyAttribute(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string AnchorComponent
        {
            // Falls back in the same way as TextStyle, using the shared anchor component list.
            get
            {
                string DefaultVal = "";
                if (_comp.AnchorComponent != null)
                    DefaultVal = _comp.AnchorComponent;
                else if (LP_GlobalVars._ListOfAnchorComponent.Length != 0)
                {
                    Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                    DefaultVal = LP_GlobalVars._ListOfAnchorComponent[0];
                }
                return DefaultVal;
            }
            set
            {
                // Feature-line names skip IsValid and GetComponent because they match no label
                // component.
                bool IsValid = true;
                if ((string)value != Properties.Resources.NameFeatureLine1 && (string)value != Properties.Resources.NameFeatureLine2 &&
                  (string)value != Properties.Resources.NameFeatureLinesMid)
                    IsValid = _comp.IsValid((string)value);
                if (IsValid)
                {
                    // Saved before the overwrite so that the component losing the anchor can be
                    // reported with false.
                    string previousAnchorName = _comp.AnchorComponent;
                    _comp.AnchorComponent = (string)value;
                    if (_comp.AnchorComponent == Properties.Resources.NameFeatureLine1 || _comp.AnchorComponent == Properties.Resources.NameFeatureLine2 ||
                      _comp.AnchorComponent == Properties.Resources.NameFeatureLinesMid)
                    {
                        SetItemsForAnchorPoint(AnchorPointType.FeatureLine);
                        // Goes through the RTAnchorPoint setter into _comp.AnchorPoint; each
                        // branch resets the point to the first entry of the list just built.
                        RTAnchorPoint = Properties.Resources.NameAnchorStation;
                    }
                    else
                    {
                        if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == ComponentType.Line ||
                          _comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == ComponentType.Dimension)
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Line);
                            RTAnchorPoint = PositionLine[0];
                        }
                        else if (_comp.ParentLabel.GetComponent(_comp.AnchorComponent).CurrType == ComponentType.Block)
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Block);
                            RTAnchorPoint = PositionNormal[0];
                        }
                        else
                        {
                            SetItemsForAnchorPoint(AnchorPointType.Component);
                            RTAnchorPoint = PositionNormal[0];
                        }
                    }

                    /// If the previous AnchorComponent isn't '[First FeatureLine]', '[Second FeatureLine]' or '[FeatureLine in the middle]'
                    /// that component will be marked as 'no longer attached' ( will be decreased by 1 'AttachedCount' attribute)
                    if ((string)value != Properties.Resources.NameFeatureLine1 && (string)value != Properties.Resources.NameFeatureLine2 &&
                      (string)value != Properties.Resources.NameFeatureLinesMid)
                        _lpInst.NotifyToChangeAttribute((string)value, true);
                    // The new anchor has just been reported with true, and the previous one now
                    // gets false.
                    if (previousAnchorName != Properties.Resources.NameFeatureLine1 && previousAnchorName != Properties.Resources.NameFeatureLine2 &&
                      previousAnchorName != Properties.Resources.NameFeatureLinesMid)
                        _lpInst.NotifyToChangeAttribute(previousAnchorName, false);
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
        public string RTAnchorPoint
        {
            // Uses the same fallback as TextStyle, on the shared reference-text anchor list.
            get
            {
                string DefaultVal = "";
                if (_comp.AnchorPoint != null)
                    DefaultVal = _comp.AnchorPoint;
                else if (LP_GlobalVars._ListOfAnchorPointReferenceText.Length != 0)
                {
                    Array.Sort(LP_GlobalVars._ListOfAnchorPointReferenceText);
                    DefaultVal = LP_GlobalVars._ListOfAnchorPointReferenceText[0];
                }
                return DefaultVal;
            }
            set { _comp.AnchorPoint = (string)value; }
        }

        [CategoryAttribute("CategoryText")]
        [ReadOnlyAttribute(false)]
        [TypeConverter(typeof(ItemsConverter))]
        public string Contents
        {
            // Uses the same fallback, on the shared contents list.
            get
            {
                string DefaultVal = "";
                if (_comp.Contents != null)
                    DefaultVal = _comp.Contents;
                else if (LP_GlobalVars._listOfContents.Length != 0)
                {
                    Array.Sort(LP_GlobalVars._listOfContents);
                    DefaultVal = LP_GlobalVars._listOfContents[0];
                }
                return DefaultVal;
            }
            set { _comp.Contents = (string)value; }
        }

        [CategoryAttribute("CategoryText")]
        [ReadOnlyAttribute(false)]
        public double TextHeight
        {
            get { return _comp.TextHeight; }
            // Zero or negative heights are dropped without a message, and the old height stays.
            set
            {
                if ((double)value > 0)
                    _comp.TextHeight = (double)value;
            }
        }

        [CategoryAttribute("CategoryText")]
        [ReadOnlyAttribute(false)]
        public double RotateAngle
        {
            // Stored in radians and shown as whole degrees: 1 rad reads as 57, and writing 45
            // stores π/4 ≈ 0.7854.
            get { return Math.Round(180 / Math.PI * (_comp.RotateAngle)); }
            set { _comp.RotateAngle = Math.PI / 180 * (double)value; }
        }

        [CategoryAttribute("CategoryText")]
        [ReadOnlyAttribute(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public Color Color
        {
            get { return _comp.Color; }
            set { _comp.Color = (Color)value; }
        }

        [CategoryAttribute("CategoryText")]
        [ReadOnlyAttribute(false)]
        public Common.AttachPosition Attachment
        {
            get { return _comp.Attachment; }
            set { _comp.Attachment = (Common.AttachPosition)value; }
        }

        [CategoryAttribute("CategoryText")]
        [ReadOnlyAttribute(false)]
        public double XOffset
        {
            get { return _comp.XOffset; }
            set { _comp.XOffset = (double)value; }
        }

        [CategoryAttribute("CategoryText")]
        [ReadOnlyAttribute(false)]
        public double YOffset
        {
            get { return _comp.YOffset; }
            set { _comp.YOffset = (double)value; }
        }

        [CategoryAttribute("CategoryBorder")]
        [ReadOnlyAttribute(false)]
        public bool BorderVisibility
        {
            get { return _comp.BorderVisibility; }
            set { _comp.BorderVisibility = (bool)value; }
        }

        [CategoryAttribute("CategoryBorder")]
        [ReadOnlyAttribute(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public Color BorderColor
        {
            get { return _comp.BorderColor; }
            set { _comp.BorderColor = (Color)value; }
        }

        /// <summary>
        /// Edits the border's linetype, not the text's.
        /// </summary>
        [CategoryAttribute("CategoryBorder")]
        [ReadOnlyAttribute(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public string LineType
        {
            get { return _comp.BorderLinetype; }
            set { _comp.BorderLinetype = (string)value; }
        }

        /// <summary>
        /// Edits the border's lineweight, not the text's.
        /// </summary>
        [CategoryAttribute("CategoryBorder")]
        [ReadOnlyAttribute(false)]
        [Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public LineWeight LineWeight
        {
            get { return _comp.BorderLineweight; }
            set { _comp.BorderLineweight = (LineWeight)value; }
        }
    }
}
