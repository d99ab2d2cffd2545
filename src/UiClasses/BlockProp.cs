/*
 * Exposes one block component of a label style as editable properties for a property grid. Each
 * getter reads from the wrapped LabelStyleComponentBlock and each setter writes back to it, with
 * some checks going through the owning LabelStyleUI. SetObject must be called before any property
 * is used, because every property dereferences the component. Picking an anchor component refills
 * the shared anchor-point list in LP_GlobalVars and resets the block's anchor point to match.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BelriRio.Lib;
using BelriRio.Tools.Corridor.CorridorLabel;
using Autodesk.AutoCAD.Colors;
using System.Drawing.Design;
using System.Collections.Specialized;

namespace BelriRio.UiClasses
{
	public class BlockProp: GlobalizedObject
	{
		LabelStyleComponentBlock _comp;
		LabelStyleUI _lpInst;

		/// <summary>
		/// Property names passed to SetSortName to fix the display order, with the name first and
		/// the offsets last.
		/// </summary>
		string[] _sortName = new string[] {"Name",
            "Visibility",
            "AnchorComponent",
            "BAnchorPoint",
            "BlockName",
            "DynamicBlockHeight",
            "BlockHeight",
            "RotateAngle",
            "Color",
            "Attachment",
            "XOffset",
            "YOffset" };

        public BlockProp(LabelStyleUI lp)
        {
			_lpInst=lp;
			SetSortCheck(true);
			SetSortName(_sortName);
		}
		
		/// <summary>
		/// Builds the anchor-point choices for the given anchor type and replaces the shared
		/// AnchorPointBlock item list with them.
		/// </summary>
		public void SetItemsForAnchorPoint(LabelingCommon.AnchorPointType apt)
		{
			ArrayList items=new ArrayList();
			
			switch(apt)
			{
				case LabelingCommon.AnchorPointType.Component:
				foreach (string s in LabelingCommon.PositionNormal)
					items.Add(s);
				// A component anchor offers every standard position except the last one. For
				// example, ten standard positions give nine choices. Remove drops the first entry
				// equal to that last string.
				items.Remove(LabelingCommon.PositionNormal[LabelingCommon.PositionNormal.Length - 1]);
				break;

				case LabelingCommon.AnchorPointType.Block:
				foreach (string s in LabelingCommon.PositionNormal)
					items.Add(s);
				break;
							
				case LabelingCommon.AnchorPointType.Entity:
				{
					// Entity anchors take their point names from the style, not from the standard
					// positions.
					StringCollection theColl=_lpInst.Style.GetEntityAnchorPoints();
					foreach (string s in theColl)
						items.Add(s);
					break;
				}
			}

			LP_GlobalVars.UpdateItems(items, LabelingCommon.VarType.AnchorPointBlock);
		}

        public void SetObject(LabelStyleComponentBlock comp)
        {
            _comp = comp;
        }

        #region properties

        [Category("CategoryGeneral"), ReadOnly(false)]
        public string Name
        {
            get
            {
				// Runs on every read: it passes true to UpdateAttrOfProps when AttachedCount is at
				// least one, and false otherwise.
				if (_comp.AttachedCount>=1)
                    UpdateAttrOfProps("Name", true);
				else
                    UpdateAttrOfProps("Name", false);
                return _comp.ComponentName; 
            }
            set 
            {
				if (_lpInst.ValidateName(value))
				{
					// The rename is pushed to the UI before the component is changed, so
					// UpdateComponentName receives the old name while it is still stored.
					_lpInst.UpdateComponentName(_comp.ComponentName, value);
                    _comp.ComponentName = value; 
				}
				else
                    C13NApplication.MessageBox(Properties.Resources.ErrorInvalidValue);
            }
        }

        [Category("CategoryGeneral"), ReadOnly(false)]
		public bool Visibility
		{
			get{ return _comp.Visibile;}
			set
			{
				_comp.Visibile=value;
			}
		}

        [Category("CategoryGeneral"), ReadOnly(false), TypeConverter(typeof(ItemsConverter))]
        public string AnchorComponent
		{
			get
            {
                string result = "";
                if (_comp.AnchorComponent != null)
                    result = _comp.AnchorComponent;
                else if (LP_GlobalVars._ListOfAnchorComponent.Length > 0)
                {
                    // With no stored anchor, the shared list is sorted in place and its first
                    // entry is shown. The sort reorders the global array for every other reader
                    // too.
                    Array.Sort(LP_GlobalVars._ListOfAnchorComponent);
                    result = LP_GlobalVars._ListOfAnchorComponent[0];
                }
                return result;               
            }

            set
            {
                bool isValid = true;
                // Names listed as entity anchor components skip the component-level check and are
                // always accepted.
                if (!_lpInst.Style.GetEntityAnchorComponent().Contains(value))
                    isValid = _comp.IsValidAnchoredComponent(value);

                if (isValid)
                {
                    // The previous anchor is kept so it can be notified that it no longer anchors
                    // this block.
                    string old_val = _comp.AnchorComponent;
                    _comp.AnchorComponent = value;

                    //set items for  AnchorPoint.AnchorComponent need be "Entity" or not
                    if (_lpInst.Style.GetEntityAnchorComponent().Contains(_comp.AnchorComponent))
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Entity);
                        // Takes the first entity anchor point from the list that was just
                        // refreshed, so that list needs at least one entry.
                        BAnchorPoint = LP_GlobalVars._ListOfAnchorPointBlock[0];
                    }
                    else if (_comp.ParentLabelStyle.GetComponent(_comp.AnchorComponent).TheType ==
                        LabelingCommon.ComponentType.Block)
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Block);
                        BAnchorPoint = LabelingCommon.PositionTopLeft;
                    }
                    else
                    {
                        SetItemsForAnchorPoint(LabelingCommon.AnchorPointType.Component);
                        BAnchorPoint = LabelingCommon.PositionTopLeft;
                    }

                    // The newly chosen component is notified with true and the old one with false.
                    // Entity anchors are never notified.
                    if (!_lpInst.Style.GetEntityAnchorComponent().Contains(value))
                        _lpInst.NotifyToChangeAttribute(value, true);

                    if (!_lpInst.Style.GetEntityAnchorComponent().Contains(old_val))
                        _lpInst.NotifyToChangeAttribute(old_val, false);
                }
                else
                    C13NApplication.MessageBox("chose component is invalid!");
            }
        }

        [Category("CategoryGeneral"), ReadOnly(false), TypeConverter(typeof(ItemsConverter))]        
		public string BAnchorPoint
		{
			get 
            {
                string result = "";
                if (_comp.AnchorPoint != null)
                    result = _comp.AnchorPoint;
                else if (LP_GlobalVars._ListOfAnchorPointBlock.Length > 0)
                {
                    // Same fallback as AnchorComponent: sort the shared list in place, then use
                    // its first entry.
                    Array.Sort(LP_GlobalVars._ListOfAnchorPointBlock);
                    result = LP_GlobalVars._ListOfAnchorPointBlock[0];
                }
                return result; 
            }
			set
			{
				_comp.AnchorPoint=value;
			}
		}

		[Category("CategoryBlock"), ReadOnly(false), TypeConverter(typeof(ItemsConverter))]
        public string BlockName
        {
            get
            {
                string result = "";
                if (_comp.BlockName != null)
                    result = _comp.BlockName;
                else if (LP_GlobalVars._ListOfBlockName.Length > 0)
                {
                    // With no block name stored, the first name of the sorted shared list is shown
                    // but is not written back.
                    Array.Sort(LP_GlobalVars._ListOfBlockName);
                    result = LP_GlobalVars._ListOfBlockName[0];
                }
                return result;
            }

            set
            {
                _comp.BlockName = value;
            }
        }

        [Category("CategoryBlock"), ReadOnly(false)]
		public double BlockHeight
		{
			get{ return _comp.BlockHeight;}
			set
			{
				// Zero or negative heights are ignored without a message, so the previous height
				// stays.
				if(value>0)
				{
					_comp.BlockHeight=value;
				}
			}
		}
        
        [Category("CategoryBlock"), ReadOnly(false)]
        public double RotateAngle
        {
            // Stored in radians and shown in whole degrees. For example, 0.5 rad is 28.65° and
            // reads back as 29. Setting 29 stores about 0.5061 rad, so the round trip loses the
            // fraction.
            get{ return Math.Round(_comp.RotateAngle * (180 / Math.PI));}
            set
            {
                _comp.RotateAngle = (Math.PI/180) * value;
            }
        }

        /// <summary>
        /// Uses a custom editor for picking the colour, with EmptyConverter as its converter.
        /// </summary>
        [Category("CategoryBlock"), ReadOnly(false), Editor(typeof(MyEditor), typeof(UITypeEditor)), TypeConverter(typeof(EmptyConverter))]
        public Color Color
		{
			get{ return _comp.Color;}
			set	
			{
				_comp.Color=value;
			}
        }

        [Category("CategoryBlock"), ReadOnly(false)]
        public LabelingCommon.AttachPosition_Block Attachment
        {			
			get{ return _comp.Attachment;}
            set
            {
                _comp.Attachment = value;
            }
        }

        /// <summary>
        /// The offsets are passed straight through with no range check, so negative values are
        /// kept.
        /// </summary>
        [Category("CategoryBlock"), ReadOnly(false)]
		public double XOffset
		{
			get{ return _comp.XOffset;}
			set
			{
				_comp.XOffset=value;
			}
		}
 
        [Category("CategoryBlock"), ReadOnly(false)]
		public double YOffset
		{
			get{ return _comp.YOffset;}
			set
			{
				_comp.YOffset=value;
			}
        }
        #endregion //properties
    }
}
