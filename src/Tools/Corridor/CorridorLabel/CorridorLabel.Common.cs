/*
 * Holds the shared constant tables for the corridor label tools: display names of anchor
 * positions, per-component lists of XML property keys, property-grid captions, and the enums that
 * go with them. The arrays and enums are paired only by position. ComponentType value 2 (Line)
 * lines up with ComponentTypeXmlName[2], "line", and PositionNormal index i lines up with
 * AttachPosition_Block value i + 1. DimensionProp reads PositionNormal and PositionLine to fill
 * its anchor-point choices, so reordering or resizing any of these tables shifts those pairings.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AECC.Interop.Land;
using BelriRio.Properties;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// -----------------------------------------------------------------
    /// Namespace:      BelriRio.Tools.Corridor.CorridorLabel
    /// Class:          Common
    /// Description:    Constant values used throughout the project
    /// -----------------------------------------------------------------
    public class Common
    {
        /// <summary>
        /// List of anchor positions for components
        /// </summary>
        public static string[] PositionNormal = { "Top Left", "Top Center", "Top Right", "Middle Left", "Middle Center", "Middle Right", "Bottom Left", "Bottom Center", "Bottom Right", "Insertion Point" };
        /// <summary>
        /// List of anchor positions for lines.
        /// </summary>
        public static string[] PositionLine = { "Start", "Middle", "End" };
        /// <summary>
        /// Define supportted name for Component Type
        /// </summary>
        public static string[] ComponentTypeName = {
                                                        Resources.NameLabelStaticText,
                                                        Resources.NameLabelBlock,
                                                        Resources.NameLabelLine,
                                                        Resources.NameLabelReferenceText,
                                                        Resources.NameLabelDimension
                                                  };
        /// <summary>
        /// Follows the order of ComponentTypeName and the ComponentType enum, so StaticText (0)
        /// pairs with "text" and Dimension (4) with "Dimension", the only capitalised entry here.
        /// </summary>
        public static string[] ComponentTypeXmlName = {
                                                          "text",
                                                          "block",
                                                          "line",
                                                          "reftext",
                                                          "Dimension"
                                                      };
        /// <summary>
        /// Seventeen keys for a static-text component, starting with "type" and "name" like every
        /// *PropXmlName array in this class; the last four are the border settings.
        /// </summary>
        public static string[] STextPropXmlName = { 
                                                       "type",
                                                       "name",
                                                       "textstyle",
                                                       "visibility",
                                                       "anchorcomponent",
                                                       "anchorpoint",
                                                       "contents",
                                                       "textheight",
                                                       "rotateangle",
                                                       "color",
                                                       "attachment",
                                                       "XOffset",
                                                       "YOffset",
                                                       "BorderVisibility",
                                                       "bordercolor",
                                                       "borderlinetype",
                                                       "borderlineweight"
                                                  };
        /// <summary>
        /// Thirteen keys. In place of text style, contents and text height it carries blockname,
        /// blockdynamicheight and blockheight, and it has no border keys.
        /// </summary>
        public static string[] BlockPropXmlName = { 
                                                       "type",
                                                       "name",
                                                       "visibility",
                                                       "anchorcomponent",
                                                       "anchorpoint",
                                                       "blockname",
                                                       "blockdynamicheight",
                                                       "blockheight",
                                                       "rotateangle",
                                                       "color",
                                                       "attachment",
                                                       "XOffset",
                                                       "YOffset"
                                                  };
        /// <summary>
        /// Seventeen keys. Start and end each have their own anchor component, anchor point and x/y
        /// offsets, plus useendpointanchor, length and angle for a line drawn without an end
        /// anchor.
        /// </summary>
        public static string[] LinePropXmlName = { 
                                                        "type",
                                                        "name",
                                                        "visibility",
                                                        "startpointanchorcomponent",
                                                        "startpointanchorpoint",
                                                        "useendpointanchor",
                                                        "endpointanchorcomponent",
                                                        "endpointanchorpoint",
                                                        "length",
                                                        "angle",
                                                        "startpointxoffset",
                                                        "startpointyoffset",
                                                        "endpointxoffset",
                                                        "endpointyoffset",
                                                        "color",
                                                        "linetype",
                                                        "lineweitght"
                                                 };
        /// <summary>
        /// Same seventeen entries in the same order as STextPropXmlName.
        /// </summary>
        public static string[] RTextPropXmlName = { 
                                                       "type",
                                                       "name",
                                                       "textstyle",
                                                       "visibility",
                                                       "anchorcomponent",
                                                       "anchorpoint",
                                                       "contents",
                                                       "textheight",
                                                       "rotateangle",
                                                       "color",
                                                       "attachment",
                                                       "XOffset",
                                                       "YOffset",
                    "BorderVisibility",
                    "bordercolor",
                    "borderlinetype",
                    "borderlineweight"
                                                  };
        /// <summary>
        /// Ten keys; the start/end anchor pairs, style, offset and mirror correspond in order to
        /// the DSAnchor*, DEAnchor*, DimensionStyle, Offset and Mirror properties of DimensionProp.
        /// </summary>
        public static string[] DimensionPropXmlName = { 
                                                        "type",
                                                        "name",
                                                        "visibility",
                                                        "startpointanchorcomponent",
                                                        "startpointanchorpoint",
                                                        "endpointanchorcomponent",
                                                        "endpointanchorpoint",
                                                        "style",
                                                        "offset",
                                                        " Mirror"
                                                 };

        /// <summary>
        /// Being const, this value is copied into any assembly compiled against it rather than read
        /// at run time.
        /// </summary>
        public const string DefaultLayer = "ROAD-LABELS";
        /// <summary>
        /// Readonly stops the field from being reassigned, but its three elements can still be
        /// changed.
        /// </summary>
        public static readonly string[] STextPropCate = {"General", "Text", "Border"};
        /// <summary>
        /// Sixteen captions, one fewer than STextPropXmlName because "type" has no caption, so
        /// STextPropName[i] pairs with STextPropXmlName[i + 1]. For example, index 12 "Visibility"
        /// pairs with "BorderVisibility", which is why "Visibility" and "Color" each appear twice.
        /// </summary>
        public static string[] STextPropName = {"Name", "Text Style", "Visibility", 
                                                      "Anchor Component","Anchor Point", "Contents",
                                                      "Text Height", "Rotate Angle", "Color", 
                                                      "Attachment", "X Offset", "Y Offset", 
                                                      "Visibility", "Color", "Linetype", "Lineweight"};

        /// <summary>
        /// Same sixteen strings in the same order as STextPropName, so an index valid in one is
        /// valid in the other.
        /// </summary>
        public static string[] STextPropDesp = { "Name", "Text Style", "Visibility", 
                                                 "Anchor Component", "Anchor Point", "Contents",
                                                 "Text Height", "Rotate Angle", "Color", 
                                                 "Attachment", "X Offset", "Y Offset", 
                                                 "Visibility", "Color", "Linetype", "Lineweight"};

        /// <summary>
        /// Define equivalent value with presentation of attachment value was used 
        /// by using to standard 9-text label
        /// </summary>
        public enum AttachPosition
        {
            /// <summary>
            /// Numbering starts at 1, so each value is one more than the matching PositionNormal
            /// index: "Middle Center" at index 4 corresponds to Middlecenter = 5.
            /// </summary>
            Topleft = 1,
            Topcenter,
            Topright,
            Middleleft,
            Middlecenter,
            Middleright,
            Bottomleft,
            Bottomcenter,
            /// <summary>
            /// Ends at 9, covering PositionNormal without its final "Insertion Point", the same
            /// nine choices DimensionProp offers for non-block components.
            /// </summary>
            Bottomright
        }

        /// <summary>
        /// Define equivalent value with presentation of attachment value was used
        /// by using to standard 10-text block label
        /// </summary>
        public enum AttachPosition_Block
        {
            Topleft = 1,
            Topcenter,
            Topright,
            Middleleft,
            Middlecenter,
            Middleright,
            Bottomleft,
            Bottomcenter,
            Bottomright,
            /// <summary>
            /// Value 10 extends the nine shared values to all ten PositionNormal entries, matching
            /// the full list DimensionProp offers for blocks.
            /// </summary>
            Insertion
        }

        /// <summary>
        /// Values 0 to 4 follow the order of ComponentTypeName and ComponentTypeXmlName.
        /// </summary>
        public enum ComponentType
        {
            StaticText = 0,
            Block,
            Line,
            ReferenceText,
            Dimension,
        }
        /// <summary>
        /// Names the shared choice list a call to LP_GlobalVars.UpdateItems refreshes.
        /// DimensionProp passes AnchorPointDimensionStart (9) and AnchorPointDimensionEnd (10) for
        /// its start and end anchors, whose getters read _ListOfAnchorPointDimensionStart and
        /// _ListOfAnchorPointDimensionEnd respectively.
        /// </summary>
        public enum VarType
        {
            TextStyle = 0,
            DimensionStyle,
            AnchorComponent,
            AnchorPoint,
            AnchorPointStaticText,
            AnchorPointBlock,
            AnchorPointLineStart,
            AnchorPointLineEnd,
            AnchorPointReferenceText,
            AnchorPointDimensionStart,
            AnchorPointDimensionEnd,
            BlockName,
            DynamicBlockHeight
        }
        /// <summary>
        /// Line and Dimension share one case in DimensionProp.SetItemsForAnchorPoint and so get the
        /// same three-entry list; each of the other three values gets its own.
        /// </summary>
        public enum AnchorPointType
        { 
            FeatureLine,
            Component, 
            Line, 
            Dimension,
            Block
        }

        public enum Side
        {
            Left,
            Right,
        }
    }
}
