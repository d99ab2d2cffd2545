/*
 * Static string tables and enums shared by the labeling code: position choices, component type
 * names with their XML keys, XML attribute names per component type, and display names and
 * descriptions for static-text properties. Several arrays run parallel to enums or to each other,
 * so entries must stay in matching order.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using rt = Autodesk.AutoCAD.Runtime;
using acad = Autodesk.AutoCAD.Interop;
using System.Drawing;

using Autodesk.AECC.Interop.Roadway;
using Autodesk.AECC.Interop.Land;

namespace BelriRio.Lib
{
    public class LabelingCommon
    {
        public const string DefaultLayer = "ROAD-LABELS";
        static readonly string[] staticTextpropertyCategory = { "General", "Text", "Border" };
        /// <summary>
        /// The getters in this class return the stored arrays themselves, not copies, so a change
        /// made through one is seen by every caller.
        /// </summary>
        public static string[] STextPropCate { get { return staticTextpropertyCategory; } }

        #region Modal Enums

        /// <summary>
        /// Nine grid positions plus the insertion point; index i matches AttachPosition_Block value
        /// i + 1. For example, "Middle Center" at index 4 is Middlecenter = 5, and "Insertion
        /// Point" at 9 is Insertion = 10.
        /// </summary>
        static string[] positionNormal = { "Top Left", "Top Center", "Top Right", "Middle Left", "Middle Center", "Middle Right", "Bottom Left", "Bottom Center", "Bottom Right", "Insertion Point" };
        public static string[] PositionNormal { get { return positionNormal; } }

        public static string PositionTopLeft { get { return positionNormal[0]; } }
        public static string PositionTopCenter { get { return positionNormal[1]; } }
        public static string PositionTopRight { get { return positionNormal[2]; } }
        public static string PositionMiddleLeft { get { return positionNormal[3]; } }
        public static string PositionMiddleCenter { get { return positionNormal[4]; } }
        public static string PositionMiddleRight { get { return positionNormal[5]; } }
        public static string PositionBottomLeft { get { return positionNormal[6]; } }
        public static string PositionBottomCenter { get { return positionNormal[7]; } }
        public static string PositionBottomRight { get { return positionNormal[8]; } }
        public static string PositionInsertPoint { get { return positionNormal[9]; } }

        static string[] positionLine = { "Start", "Middle", "End" };
        public static string[] PositionLine { get { return positionLine; } }

        public enum Side { Left, Right }

        public enum AnchorPointType { FeatureLine, Component, Line, Dimension, Block, Entity }

        /// <summary>
        /// Numbering starts at 1, so each value is one more than the matching positionNormal index.
        /// </summary>
        public enum AttachPosition { Topleft=1, Topcenter, Topright, Middleleft, Middlecenter, Middleright, Bottomleft, Bottomcenter, Bottomright }

        /// <summary>
        /// Same values as AttachPosition, with Insertion added as 10.
        /// </summary>
        public enum AttachPosition_Block { Topleft = 1, Topcenter, Topright, Middleleft, Middlecenter, Middleright, Bottomleft, Bottomcenter, Bottomright, Insertion}

        public enum VarType
        {
            TextStyle, DimensionStyle, AnchorComponent, AnchorPoint,
            AnchorPointStaticText, AnchorPointBlock,
            AnchorPointLineStart, AnchorPointLineEnd,
            AnchorPointReferenceText,
            AnchorPointDimensionStart, AnchorPointDimensionEnd,
            BlockName, DynamicBlockHeight,
            Content
        }

        /// <summary>
        /// Display names from the project's resources, in ComponentType order: index 0 StaticText,
        /// 1 Block, 2 Line, 3 ReferenceText, 4 Dimension.
        /// </summary>
        static string[] componentTypeName = {
                                             Properties.Resources.NameLabelStaticText, 
                                             Properties.Resources.NameLabelBlock,
                                             Properties.Resources.NameLabelLine,
                                             Properties.Resources.NameLabelReferenceText,
                                             Properties.Resources.NameLabelDimension
                                         };
        public static string[] ComponentTypeName { get { return componentTypeName; } }

        /// <summary>
        /// XML keys in the same order as ComponentType, so ComponentType.Block, value 1, maps to
        /// "block".
        /// </summary>
        static string[] componentTypeXmlName = { "text", "block", "line", "reftext", "Dimension" };
        public static string[] ComponentTypeXmlName { get { return componentTypeXmlName; } }
        /// <summary>
        /// Its member order is the index into both arrays above.
        /// </summary>
        public enum ComponentType { StaticText, Block, Line, ReferenceText, Dimension }

        #endregion

        #region Laber Style XML attribute name
        /// <summary>
        /// Seventeen attribute names, starting with "type" and "name"; the last four describe the
        /// border. The reference-text list below is identical entry for entry.
        /// </summary>
        static string[] staticTextPropertyXmlName = { "type", "name", "textstyle", "visibility", "anchorcomponent", "anchorpoint", "contents", "textheight", "rotateangle", "color", "attachment", "XOffset", "YOffset", "BorderVisibility", "bordercolor", "borderlinetype", "borderlineweight" };
        public static string[] STextPropXmlName { get { return staticTextPropertyXmlName; } }

        static string[] blockProprtyXmlName = { "type", "name", "visibility", "anchorcomponent", "anchorpoint", "blockname", "blockdynamicheight", "blockheight", "rotateangle", "color", "attachment", "XOffset", "YOffset" };
        public static string[] BlockPropXmlName { get { return blockProprtyXmlName; } }

        /// <summary>
        /// Line attributes cover a start anchor, an optional end anchor flagged by
        /// "useendpointanchor", length, angle and offsets for each end.
        /// </summary>
        static string[] linePropXmlName = { "type", "name", "visibility", "startpointanchorcomponent", "startpointanchorpoint", "useendpointanchor", "endpointanchorcomponent", "endpointanchorpoint",
                                            "length", "angle", "startpointxoffset", "startpointyoffset", "endpointxoffset", "endpointyoffset", "color", "linetype", "lineweitght" };
        public static string[] LinePropXmlName { get { return linePropXmlName; } }

        static string[] referenceTextPropXmlName = { "type", "name", "textstyle", "visibility", "anchorcomponent", "anchorpoint", "contents", "textheight", "rotateangle", "color", "attachment", "XOffset", "YOffset", "BorderVisibility", "bordercolor", "borderlinetype", "borderlineweight" };
        public static string[] RTextPropXmlName { get { return referenceTextPropXmlName; } }

        /// <summary>
        /// Dimension attributes name start and end anchors, a style, an offset and a mirror entry.
        /// </summary>
        static string[] dimensionPropXmlName = { "type", "name", "visibility", "startpointanchorcomponent", "startpointanchorpoint", "endpointanchorcomponent", "endpointanchorpoint", "style", "offset", " Mirror" };
        public static string[] DimensionPropXmlName { get { return dimensionPropXmlName; } }
        #endregion

        #region Static Text Property Description and name

        /// <summary>
        /// Sixteen entries, one fewer than staticTextPropertyXmlName because "type" has no display
        /// name, so entry i here matches XML entry i + 1. For example, "Text Height" at 6 matches
        /// "textheight" at 7. The second "Visibility" and "Color" line up with the border
        /// attributes.
        /// </summary>
        static string[] staticTextPropName = { "Name", "Text Style", "Visibility", "Anchor Component", "Anchor Point", "Contents", "Text Height", "Rotate Angle", "Color", "Attachment", "X Offset", "Y Offset", "Visibility", "Color", "Linetype", "Lineweight" };
        public static string[] STextPropName { get { return staticTextPropName; } }

        /// <summary>
        /// Descriptions are the same strings as the names, entry for entry.
        /// </summary>
        static string[] staticTextPropDesp = { "Name", "Text Style", "Visibility", "Anchor Component", "Anchor Point", "Contents", "Text Height", "Rotate Angle", "Color", "Attachment", "X Offset", "Y Offset", "Visibility", "Color", "Linetype", "Lineweight" };
        public static string[] STextPropDesp { get { return staticTextPropDesp; } }
        #endregion
    }
}
