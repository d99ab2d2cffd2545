/*
 * Holds the settings for one piece of label text with an optional rectangular border and turns
 * them into drawing entities for a Label. Settings come from constructor defaults, the copy
 * constructor, extended data (XDataFieldsIn reads back, in the same order, what XDataFieldsOut
 * writes after the base fields) or XML attributes read by name. GetLabelText builds the MText that
 * both Draw and GetAnchorPointPosition use. Draw adds that text and, when the border is on and the
 * text is non-empty, a closed polyline around its corners. GetContents and TypeXmlOut are virtual
 * so a derived component can change the text and the XML type tag.
 */
using System;
using System.Collections;
using System.Xml;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using BelriRio.Lib;
using BelriRio.Properties;

using LabelControl = BelriRio.Lib.LabelingCommon;

namespace BelriRio.Lib {
    public class LabelStyleComponentStaticText : LabelStyleComponent {

        /// <summary>
        /// XML attribute names shared by XmlIn and XmlOut. Changing one makes XmlIn look for a name
        /// that earlier XML lacks, which ends in its InvalidOperationException.
        /// </summary>
        private static readonly string attributeNameAngle        = "rotateAngle";
        private static readonly string attributeNameAttachment   = "attachment";
        private static readonly string attributeNameBorderColor  = "borderColor";
        private static readonly string attributeNameBorderVisible= "borderVisible";
        private static readonly string attributeNameBorderLineType   = "borderLineType";
        private static readonly string attributeNameBorderLineWeight = "borderLineWeight";
        private static readonly string attributeNameColor        = "color";
        private static readonly string attributeNameContents     = "contents";
        private static readonly string attributeNameTextHeight   = "textHeight";
        private static readonly string attributeNameTextStyle    = "textStyle";
        private static readonly string attributeNameXOffset      = "XOffset";
        private static readonly string attributeNameYOffset      = "YOffset";

        /// <summary>
        /// Backing fields behind the public properties. Only the two constructors with arguments
        /// give them values, so after the parameterless constructor they hold their type defaults
        /// until set.
        /// </summary>
        private string m_strTextStyle;
        private double m_douTextHeight;
        private string m_strContents;
        private double m_douRotateAngle;
        private Color m_cadColor;
        private LabelControl.AttachPosition m_enumAttachment;
        private double m_douXOffset;
        private double m_douYOffset;
        private bool m_booBorderVisibility;
        private Color m_cadBorderColor;
        private string m_strBorderLinetype;
        private LineWeight m_cadBorderLineweight;

        /// <summary>
        /// GetLabelText of another component checks this value to decide whether that component
        /// adds this one's RotateAngle to its own rotation.
        /// </summary>
        override public LabelControl.ComponentType TheType { get { return LabelControl.ComponentType.StaticText; } }

        public string TextStyle {
            get { return m_strTextStyle; }
            set { m_strTextStyle = value; }
        }

        public double TextHeight {
            get { return m_douTextHeight; }
            set { m_douTextHeight = value; }
        }

        /// <summary>
        /// Virtual, so the copy constructor, XDataFieldsOut and XmlOut read it through any override
        /// in a derived type. Draw shows GetContents(label), not this value directly.
        /// </summary>
        public virtual string Contents {
            get { return m_strContents; }
            set { m_strContents = value; }
        }

        public double RotateAngle {
            get { return m_douRotateAngle; }
            set { m_douRotateAngle = value; }
        }

        public Color Color {
            get { return m_cadColor; }
            set { m_cadColor = value; }
        }

        public LabelControl.AttachPosition Attachment {
            get { return m_enumAttachment; }
            set { m_enumAttachment = value; }
        }

        public double XOffset {
            get { return m_douXOffset; }
            set { m_douXOffset = value; }
        }

        public double YOffset {
            get { return m_douYOffset; }
            set { m_douYOffset = value; }
        }

        public bool BorderVisibility {
            get { return m_booBorderVisibility; }
            set { m_booBorderVisibility = value; }
        }

        public Color BorderColor {
            get { return m_cadBorderColor; }
            set { m_cadBorderColor = value; }
        }

        public string BorderLinetype {
            get { return m_strBorderLinetype; }
            set { m_strBorderLinetype = value; }
        }

        public LineWeight BorderLineweight {
            get { return m_cadBorderLineweight; }
            set { m_cadBorderLineweight = value; }
        }

        #region Constructor
        /// <summary>
        /// Leaves every field at its type default (null strings, zero numbers, false). They stay
        /// that way until set through the properties, XmlIn or XDataFieldsIn.
        /// </summary>
        public LabelStyleComponentStaticText() { }

        /// <summary>
        /// Defaults for a new component are the "Standard" text style, the resource label text,
        /// height 0.1, no rotation, middle-centre attachment, no offset and a hidden border. Text
        /// and border colors, the linetype and the lineweight all follow the layer.
        /// </summary>
        public LabelStyleComponentStaticText(string compName, LabelStyle parentLabelStyle)
            : base(compName, parentLabelStyle) {
            m_strTextStyle = "Standard";
            m_strContents = Resources.Str_LabelStyle_LabelText;
            m_douTextHeight = 0.1;
            m_douRotateAngle = 0;
            // Color index 256 combined with ColorMethod.ByLayer is the AutoCAD color index value
            // for ByLayer.
            m_cadColor = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            m_enumAttachment = LabelControl.AttachPosition.Middlecenter;
            m_douXOffset = 0;
            m_douYOffset = 0;
            m_booBorderVisibility = false;
            m_cadBorderColor = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            m_strBorderLinetype = "ByLayer";
            m_cadBorderLineweight = LineWeight.ByLayer;
        }

        // Copy Constructor
        public LabelStyleComponentStaticText(LabelStyleComponentStaticText old)
            : base(old) {
            // Copies through the source's properties, so a derived source's Contents override
            // decides the copied text.
            m_strTextStyle = old.TextStyle;
            m_strContents = old.Contents;
            m_douTextHeight = old.TextHeight;
            m_douRotateAngle = old.RotateAngle;
            m_cadColor = old.Color;
            m_enumAttachment = old.Attachment;
            m_douXOffset = old.XOffset;
            m_douYOffset = old.YOffset;
            m_booBorderVisibility = old.BorderVisibility;
            m_cadBorderColor = old.BorderColor;
            m_strBorderLinetype = old.BorderLinetype;
            m_cadBorderLineweight = old.BorderLineweight;
        }
        #endregion

        #region Extension Data Handling
        /// <summary>
        /// Consumes exactly twelve values after the base class has read its own, advancing with
        /// MoveNext before each read. The order and types must match XDataFieldsOut item for item.
        /// A shifted entry either makes the casts below throw InvalidCastException or silently
        /// assigns a neighbouring value of the same type.
        /// </summary>
        override public void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator) {
            base.XDataFieldsIn(extDataEnumerator);
            extDataEnumerator.MoveNext();
            TextStyle = (string)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            TextHeight = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            Contents = (string)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            RotateAngle = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            // Colors travel as their display-name string and are rebuilt by
            // GeneralUtility.ColorNameTypedValueToColor; BorderColor below takes the same route.
            Color = GeneralUtility.ColorNameTypedValueToColor((string)extDataEnumerator.Current.Value);
            extDataEnumerator.MoveNext();
            // Attachment and BorderLineweight are written as Int16 values and go through
            // Int16TypedValueToint before the enum cast.
            Attachment = (Lib.LabelingCommon.AttachPosition)GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);
            extDataEnumerator.MoveNext();
            XOffset = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            YOffset = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            BorderVisibility = Convert.ToBoolean(extDataEnumerator.Current.Value);
            extDataEnumerator.MoveNext();
            BorderColor = GeneralUtility.ColorNameTypedValueToColor((string)extDataEnumerator.Current.Value);
            extDataEnumerator.MoveNext();
            BorderLinetype = (string)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            BorderLineweight = (LineWeight)GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);
        }

        /// <summary>
        /// Appends twelve typed values after the base class's own, in the order XDataFieldsIn reads
        /// them: style, height, contents, angle, color, attachment, X and Y offset, border
        /// visibility, border color, linetype, lineweight.
        /// </summary>
        override public void XDataFieldsOut(ref ArrayList extDataList) {
            base.XDataFieldsOut(ref extDataList);
            extDataList.Add(new TypedValue((int)DxfCode.Text, TextStyle));
            extDataList.Add(new TypedValue((int)DxfCode.Real, TextHeight));
            extDataList.Add(new TypedValue((int)DxfCode.Text, Contents));
            extDataList.Add(new TypedValue((int)DxfCode.Real, RotateAngle));
            extDataList.Add(new TypedValue((int)DxfCode.ColorName, Color.ColorNameForDisplay));
            extDataList.Add(new TypedValue((int)DxfCode.Int16, Attachment));
            extDataList.Add(new TypedValue((int)DxfCode.Real, XOffset));
            extDataList.Add(new TypedValue((int)DxfCode.Real, YOffset));
            extDataList.Add(new TypedValue((int)DxfCode.Bool, BorderVisibility));
            extDataList.Add(new TypedValue((int)DxfCode.ColorName, BorderColor.ColorNameForDisplay));
            extDataList.Add(new TypedValue((int)DxfCode.Text, BorderLinetype));
            extDataList.Add(new TypedValue((int)DxfCode.Int16, BorderLineweight));
        }
        #endregion

        /// <summary>
        /// Returns a new instance built by the copy constructor, so later property assignments on
        /// the copy leave this component unchanged.
        /// </summary>
        public override LabelStyleComponent Copy() {
            return new LabelStyleComponentStaticText(this);
        }

        /// <summary>
        /// Rebuilds the label text and maps each of the nine LabelControl.PositionNormal names onto
        /// its bounding points. Indices 0, 2, 6 and 8 return bounding points 0, 1, 2 and 3, and the
        /// other indices return midpoints between two of them. With bounding points (0,0), (4,0),
        /// (0,1), (4,1), index 1 gives (2,0), index 3 gives (0,0.5), and index 4, the midpoint of
        /// points 0 and 3, gives (2,0.5).
        /// </summary>
        public override Point3d GetAnchorPointPosition(Label label, string anchorPointType) {
            // A new MText is built on every call, so Draw's four border corners rebuild the text
            // four more times.
            MText labelText = GetLabelText(label);
            Point3dCollection labelTextRect = labelText.GetBoundingPoints();
            if (anchorPointType == LabelControl.PositionNormal[0])
                return labelTextRect[0];
            if (anchorPointType == LabelControl.PositionNormal[1])
                return labelTextRect[0] + (labelTextRect[1] - labelTextRect[0]) / 2;
            if (anchorPointType == LabelControl.PositionNormal[2])
                return labelTextRect[1];
            if (anchorPointType == LabelControl.PositionNormal[3])
                return labelTextRect[0] + (labelTextRect[2] - labelTextRect[0]) / 2;
            if (anchorPointType == LabelControl.PositionNormal[4])
                return labelTextRect[0] + (labelTextRect[3] - labelTextRect[0]) / 2;
            if (anchorPointType == LabelControl.PositionNormal[5])
                return labelTextRect[1] + (labelTextRect[3] - labelTextRect[1]) / 2;
            if (anchorPointType == LabelControl.PositionNormal[6])
                return labelTextRect[2];
            if (anchorPointType == LabelControl.PositionNormal[7])
                return labelTextRect[2] + (labelTextRect[3] - labelTextRect[2]) / 2;
            if (anchorPointType == LabelControl.PositionNormal[8])
                return labelTextRect[3];
            // Any name that matches none of the nine positions yields the origin instead of an
            // error.
            return new Point3d(0, 0, 0);
        }

        /// <summary>
        /// Builds an MText for this component without adding it to the drawing. Draw and
        /// GetAnchorPointPosition both rely on it, so a change here moves both the drawn text and
        /// the border.
        /// </summary>
        private MText GetLabelText(Label label) {
            // This offset and the rotation below are set before the transform applied at the end,
            // so that transform also moves and turns them.
            Point3d labelLocation = GetAnchorPointFromAnchorComponent(label) + new Vector3d(XOffset, YOffset, 0);
            MText labelText = new MText();
            labelText.Location = labelLocation;
            labelText.Contents = GetContents(label);
            labelText.TextHeight = TextHeight;
            // The cast goes by numeric value, so each AttachPosition value has to equal the
            // AutoCAD AttachmentPoint it stands for.
            labelText.Attachment = (AttachmentPoint)Attachment;
            double anchorRotateAngle = 0;
            // When the anchor is not one of the style's entity anchors, it names another component
            // of this style. Only a static or reference text anchor passes on its RotateAngle; any
            // other type keeps 0. The cast below requires a reference text component to be this
            // class or derived from it.
            if (!ParentLabelStyle.GetEntityAnchorComponent().Contains(AnchorComponent)) {
                LabelStyleComponent anchor = ParentLabelStyle.GetComponent(AnchorComponent);
                switch (anchor.TheType) {
                    case LabelingCommon.ComponentType.StaticText:
                    case LabelingCommon.ComponentType.ReferenceText:
                        anchorRotateAngle = ((LabelStyleComponentStaticText)anchor).RotateAngle;
                        break;
                }
            }
            // MText.Rotation is in radians, so both angles are taken as radians. For example, 0.5
            // here plus an anchor's 0.25 gives 0.75 before the orientation transform.
            labelText.Rotation = RotateAngle + anchorRotateAngle;
            labelText.TextStyleId = Utilities.TextStyleIdFromName(TextStyle);
            labelText.Layer = LayerName;
            labelText.Color = Color;
            // The transform comes from the label's orientation after MakeOrientationReadable and
            // from the anchor point. It is applied last, so location, rotation and offset all pass
            // through it.
            labelText.TransformBy(GetTransformMatrix(GeometryUtility.MakeOrientationReadable(label.GetOrientation(ParentLabelStyle.OrientationReference)), GetAnchorPointFromAnchorComponent(label)));
            return labelText;
        }

        public override void XmlIn(XmlNode node) {
            base.XmlIn(node);
            try {
                Attachment = ConvertHelper.ToAttachPosition(node.Attributes[attributeNameAttachment].Value);
                Color = ConvertHelper.ToColor(node.Attributes[attributeNameColor].Value);
                Contents = node.Attributes[attributeNameContents].Value;
                RotateAngle = Convert.ToDouble(node.Attributes[attributeNameAngle].Value);
                TextHeight = Convert.ToDouble(node.Attributes[attributeNameTextHeight].Value);
                TextStyle = node.Attributes[attributeNameTextStyle].Value;
                XOffset = Convert.ToDouble(node.Attributes[attributeNameXOffset].Value);
                YOffset = Convert.ToDouble(node.Attributes[attributeNameYOffset].Value);
                BorderColor = ConvertHelper.ToColor(node.Attributes[attributeNameBorderColor].Value);
                BorderLinetype = node.Attributes[attributeNameBorderLineType].Value;
                BorderLineweight = ConvertHelper.ToLineWeight(node.Attributes[attributeNameBorderLineWeight].Value);
                BorderVisibility = Convert.ToBoolean(node.Attributes[attributeNameBorderVisible].Value);
            }
            catch (NullReferenceException e) {
                throw new InvalidOperationException("Can't find some of the attributes.", e);
            }
        }

        /// <summary>
        /// Writes the type tag from TypeXmlOut before the base attributes and this component's
        /// twelve. XmlIn looks attributes up by name, so their order here does not matter to it.
        /// </summary>
        public override void XmlOut(XmlDocument xmlDoc, XmlElement node) {
            TypeXmlOut(xmlDoc, node);
            base.XmlOut(xmlDoc, node);
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameAttachment, ConvertHelper.ToString(Attachment));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameColor, ConvertHelper.ToString(Color));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameContents, Contents);
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameAngle, Convert.ToString(RotateAngle));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameTextHeight, Convert.ToString(TextHeight));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameTextStyle, TextStyle);
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameXOffset, Convert.ToString(XOffset));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameYOffset, Convert.ToString(YOffset));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameBorderColor, ConvertHelper.ToString(BorderColor));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameBorderLineType, BorderLinetype);
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameBorderLineWeight, ConvertHelper.ToString(BorderLineweight));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameBorderVisible, Convert.ToString(BorderVisibility));
        }

        /// <summary>
        /// Returns at once when the base Visibile flag is off. The text is added first and recorded
        /// in label.LabelComponent. The border follows only when BorderVisibility is on and the
        /// text from GetContents is non-empty.
        /// </summary>
        public override void Draw(Label label) {
            if (!Visibile) return;
            MText text = GetLabelText(label);
            label.LabelComponent.Add(DrawManager.GetInstance().AddToDrawing(text));
            //Add Border
            if (!BorderVisibility || text.Contents==null || text.Contents.Length==0) return;
            // The border sits outside the text bounds by a tenth of the text height, for example
            // 0.01 for the default height 0.1.
            double borderMargin = TextHeight * 0.1;
            Autodesk.AutoCAD.DatabaseServices.Polyline borderPolyline = new Autodesk.AutoCAD.DatabaseServices.Polyline();
            // Get the plane on which the polyline lies
            Autodesk.AutoCAD.Geometry.Plane plane = new Autodesk.AutoCAD.Geometry.Plane(
                    Autodesk.AutoCAD.Geometry.Point3d.Origin,
                    Autodesk.AutoCAD.Geometry.Vector3d.ZAxis);
            // This matrix is only applied to the margin vectors, and multiplying a vector by a
            // matrix ignores its translation, so the point passed here does not change the result.
            // The margins are turned to the label's orientation so they point outward from the
            // rotated text.
            Autodesk.AutoCAD.Geometry.Matrix3d orienMatrix = GetTransformMatrix(GeometryUtility.MakeOrientationReadable(label.GetOrientation(ParentLabelStyle.OrientationReference)), text.Location);
            // Each vertex is inserted at index 0, so the final vertex order is bottom-left,
            // bottom-right, top-right, top-left. Each corner is pushed diagonally outward, for
            // example top-left by (-margin, +margin) in the label's frame, and Convert2d onto the
            // world XY plane drops the Z coordinate.
            borderPolyline.AddVertexAt(0, (GetAnchorPointPosition(label, Lib.LabelingCommon.PositionTopLeft) + orienMatrix * new Vector3d(-borderMargin, borderMargin, 0)).Convert2d(plane), 0, 0, 0);
            borderPolyline.AddVertexAt(0, (GetAnchorPointPosition(label, Lib.LabelingCommon.PositionTopRight) + orienMatrix * new Vector3d(borderMargin, borderMargin, 0)).Convert2d(plane), 0, 0, 0);
            borderPolyline.AddVertexAt(0, (GetAnchorPointPosition(label, Lib.LabelingCommon.PositionBottomRight) + orienMatrix * new Vector3d(borderMargin, -borderMargin, 0)).Convert2d(plane), 0, 0, 0);
            borderPolyline.AddVertexAt(0, (GetAnchorPointPosition(label, Lib.LabelingCommon.PositionBottomLeft) + orienMatrix * new Vector3d(-borderMargin, -borderMargin, 0)).Convert2d(plane), 0, 0, 0);
            // Closing the polyline draws the fourth side between the last and the first vertex.
            borderPolyline.Closed = true;
            borderPolyline.Layer = LayerName;
            borderPolyline.Color = BorderColor;
            borderPolyline.Linetype = BorderLinetype;
            borderPolyline.LineWeight = BorderLineweight;
            label.LabelComponent.Add(DrawManager.GetInstance().AddToDrawing(borderPolyline));
        }

        /// <summary>
        /// Draw shows this text rather than the Contents property. This version returns Contents
        /// unchanged whatever the label.
        /// </summary>
        protected virtual string GetContents(Label label) {
            return Contents;
        }

        /// <summary>
        /// Adds the type="text" attribute, which XmlOut writes before any other.
        /// </summary>
        protected virtual void TypeXmlOut(XmlDocument xmlDoc, XmlElement node) {
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, "type", "text");
        }
    }
}
