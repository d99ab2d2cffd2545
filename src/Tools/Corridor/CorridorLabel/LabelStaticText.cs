using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using System;
using BelriRio;


namespace BelriRio.Tools.Corridor.CorridorLabel
{
    using AC = Autodesk.AutoCAD.Colors;
    using AEC = Autodesk.AutoCAD.EditorInput;

    /// <summary>
    /// Static Text component in Corridor labels.
    /// </summary>
    public class LabelStaticText : LabelComponent
    {
        #region Fields

        private string m_strTextStyle;
        private string m_strContents;
        private double m_douTextHeight;
        private double m_douRotateAngle;
        private AC.Color m_cadColor;
        private Common.AttachPosition m_enumAttachment;
        private double m_douXOffset;
        private double m_douYOffset;
        private bool m_booBorderVisibility;
        private AC.Color m_cadBorderColor;
        private string m_strBorderLinetype;
        private LineWeight m_cadBorderLineweight;

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the text style of the component.
        /// </summary>
        public string TextStyle
        {
            get { return m_strTextStyle; }
            set { m_strTextStyle = value; }
        }
        /// <summary>
        /// Get or set the content of the component.
        /// </summary>
        public string Contents
        {
            get { return m_strContents; }
            set { m_strContents = value; }
        }
        /// <summary>
        /// Get or set the text height of the component.
        /// </summary>
        public double TextHeight
        {
            get { return m_douTextHeight; }
            set { m_douTextHeight = value; }
        }
        /// <summary>
        /// Get or set the angle of the component.
        /// </summary>
        public double RotateAngle
        {
            get { return m_douRotateAngle; }
            set { m_douRotateAngle = value; }
        }
        /// <summary>
        /// Get or set the color of the component.
        /// </summary>
        public AC.Color Color
        {
            get { return m_cadColor; }
            set { m_cadColor = value; }
        }
        /// <summary>
        /// Get or set the attachment of the component.
        /// </summary>
        public Common.AttachPosition Attachment
        {
            get { return m_enumAttachment; }
            set { m_enumAttachment = value; }
        }
        /// <summary>
        /// Get or set the offset distance of the component in X direction.
        /// </summary>
        public double XOffset
        {
            get { return m_douXOffset; }
            set { m_douXOffset = value; }
        }
        /// <summary>
        /// Get or set the offset distance of the component in Y direction.
        /// </summary>
        public double YOffset
        {
            get { return m_douYOffset; }
            set { m_douYOffset = value; }
        }
        /// <summary>
        ///Get or set whether the border of the component is visibile.
        /// </summary>
        public bool BorderVisibility
        {
            get { return m_booBorderVisibility; }
            set { m_booBorderVisibility = value; }
        }
        /// <summary>
        /// Get or set the border color of the component.
        /// </summary>
        public AC.Color BorderColor
        {
            get { return m_cadBorderColor; }
            set { m_cadBorderColor = value; }
        }
        /// <summary>
        /// Get or set the linetype of the component's border.
        /// </summary>
        public string BorderLinetype
        {
            get { return m_strBorderLinetype; }
            set { m_strBorderLinetype = value; }
        }
        /// <summary>
        /// Get or set the lineweight of the component's border.
        /// </summary>
        public LineWeight BorderLineweight
        {
            get { return m_cadBorderLineweight; }
            set { m_cadBorderLineweight = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="compName">Name of the static text component</param>
        public LabelStaticText(string compName)
            : base(compName)
        {
            m_ctType = Common.ComponentType.StaticText;
            m_strTextStyle = "Standard";
            m_strContents = "Label Text";
            m_douTextHeight = 0.1;
            m_douRotateAngle = 0;

            m_cadColor = AC.Color.FromColorIndex(AC.ColorMethod.ByLayer, (short)256);
            m_enumAttachment = Common.AttachPosition.Middlecenter;
            m_douXOffset = 0;
            m_douYOffset = 0;
            m_booBorderVisibility = false;
            m_cadBorderColor = AC.Color.FromColorIndex(AC.ColorMethod.ByLayer, (short)256);
            m_strBorderLinetype = "ByLayer";
            m_cadBorderLineweight = LineWeight.ByLayer;
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="old">The old label static text component</param>
        public LabelStaticText(LabelStaticText old)
            : base(old)
        {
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

        #region Methods

        /// <summary>
        /// Get the angle of the text component relative to the current geometry.
        /// </summary>
        public override double AngleToFeatureComp
        {
            // The angle is cumulative: the anchor component's own angle to the feature is added,
            // so rotating an anchor rotates every component chained to it.
            get { return RotateAngle + ParentLabel.GetComponent(AnchorComponent).AngleToFeatureComp; }
        }
        /// <summary>
        /// Get a copy of the label static text object.
        /// </summary>
        /// <returns>A copy of the label static text object</returns>
        public override LabelComponent Copy()
        {
            return new LabelStaticText(this);
        }
        /// <summary>
        /// Serialize the label static text object.
        /// </summary>
        public override void Serialize()
        {
            base.Serialize();
        }
        /// <summary>
        /// Get the text entity of the text label.
        /// </summary>
        /// <param name="douStation">Station at which the component will be drawn</param>
        /// <returns>A collection of text entities</returns>
        protected DBObjectCollection GetTextEntity(double douStation)
        {
            // One text entity is built per anchor point, so the returned collection has the same
            // count and order as the anchor points; Draw and GetPoint index by that order.
            Point3dCollection ptsAnchor = GetAnchorComponentAnchorPoint(douStation);
            DBObjectCollection objEnts = new DBObjectCollection();

            foreach (Point3d ptAnchor in ptsAnchor)
            {
                // Offsets are applied in the unrotated frame before the transform matrix, so they
                // follow the label's orientation rather than world axes.
                Point3d ptCenter = ptAnchor + new Vector3d(XOffset, YOffset, 0.0);
                MText mtextEnt = new MText();
                mtextEnt.Location = ptCenter;
                // IndexOf finds the first equal point, so two anchors at the same coordinates both
                // receive the index of the first one.
                mtextEnt.Contents = GetContents(douStation, ptsAnchor.IndexOf(ptAnchor));
                mtextEnt.TextHeight = TextHeight;
                mtextEnt.Attachment = (AttachmentPoint)Attachment;
                // Set the text rotation angle relative to the anchor component.
                mtextEnt.Rotation = AngleToFeatureComp;
                mtextEnt.TextStyleId = Utilities.TextStyleIdFromName(TextStyle);
                mtextEnt.Layer = LayerName;
                mtextEnt.Color = Color;
                // The transform is applied last, after location, attachment and rotation are set,
                // so all of them are mapped together into the station's frame.
                mtextEnt.TransformBy(GetTransformMatrix(douStation, ptAnchor));

                objEnts.Add(mtextEnt);
            }
            return objEnts;
        }
        /// <summary>
        /// Get the specified point on the component(e.g. the top left corner)
        /// </summary>
        /// <param name="strAnchorPoint">The name of the specified point</param>
        /// <param name="douStation">The station at which the point will be got</param>
        /// <returns>The specified point</returns>
        public override Point3dCollection GetPoint(string strAnchorPoint, double douStation)
        {
            // A fresh set of text entities is built on every call; they are never added to the
            // database and exist only to measure bounding points.
            DBObjectCollection objEnts = GetTextEntity(douStation);
            Point3dCollection ptRet = new Point3dCollection();

            foreach (MText mtextEnt in objEnts)
            {
                Point3dCollection ptTextBoundings = mtextEnt.GetBoundingPoints();
                // The comparisons follow the order of the bounding points, with 0 top left, 1 top
                // right, 2 bottom left and 3 bottom right; midpoints are halfway between two
                // corners.
                if (strAnchorPoint == Common.PositionNormal[0])
                {
                    ptRet.Add(ptTextBoundings[0]);
                }
                else if (strAnchorPoint == Common.PositionNormal[1])
                {
                    ptRet.Add(ptTextBoundings[0] + (ptTextBoundings[1] - ptTextBoundings[0]) / 2);
                }
                else if (strAnchorPoint == Common.PositionNormal[2])
                {
                    ptRet.Add(ptTextBoundings[1]);
                }
                else if (strAnchorPoint == Common.PositionNormal[3])
                {
                    ptRet.Add(ptTextBoundings[0] + (ptTextBoundings[2] - ptTextBoundings[0]) / 2);
                }
                else if (strAnchorPoint == Common.PositionNormal[4])
                {
                    ptRet.Add(ptTextBoundings[0] + (ptTextBoundings[3] - ptTextBoundings[0]) / 2);
                }
                else if (strAnchorPoint == Common.PositionNormal[5])
                {
                    ptRet.Add(ptTextBoundings[1] + (ptTextBoundings[3] - ptTextBoundings[1]) / 2);
                }
                else if (strAnchorPoint == Common.PositionNormal[6])
                {
                    ptRet.Add(ptTextBoundings[2]);
                }
                else if (strAnchorPoint == Common.PositionNormal[7])
                {
                    ptRet.Add(ptTextBoundings[2] + (ptTextBoundings[3] - ptTextBoundings[2]) / 2);
                }
                else if (strAnchorPoint == Common.PositionNormal[8])
                {
                    ptRet.Add(ptTextBoundings[3]);
                }
                else
                {
                    // An unknown point name yields the origin instead of throwing, so callers
                    // still get one point per text entity.
                    ptRet.Add(new Point3d(0.0, 0.0, 0.0));
                }
            }
            return ptRet;
        }
        /// <summary>
        /// Draw the component at the specified station in the current space.
        /// </summary>
        /// <param name="douStation">The profile station at which the component will be drawn</param>
        public override void Draw(double douStation)
        {
            if (Visibile)
            {
                DBObjectCollection objMText = GetTextEntity(douStation);
                ObjectIdCollection objIDs = Utilities.AddEntities(objMText);
                foreach (ObjectId oID in objIDs)
                {
                    EntityIds.Add(oID);
                }
                // The border gap is a tenth of the text height, so a height of 0.1 leaves 0.01 of
                // space around the text.
                double douBorderOffset = TextHeight * 0.1;
                // Create the border of the current text if border visibile is true.
                if (BorderVisibility)
                {
                    for (int i = 0; i < objMText.Count; i++)
                    {
                        Polyline objPolyline = new Polyline();
                        Plane objPlane = new Plane(Point3d.Origin, Vector3d.ZAxis);
                        // The matrix is taken at the text location instead of the raw anchor, so
                        // it rotates the gap vectors the same way the text was transformed.
                        Matrix3d transMatInv = GetTransformMatrix(douStation, (objMText[i] as MText).Location);
                        // Each GetPoint call rebuilds all the text entities; index i matches the
                        // i-th text because both follow the anchor order.
                        objPolyline.AddVertexAt(0, (GetPoint(Common.PositionNormal[0], douStation)[i] 
                            + transMatInv * (new Vector3d(-douBorderOffset, douBorderOffset, 0.0))).Convert2d(objPlane), 0, 0, 0);
                        objPolyline.AddVertexAt(0, (GetPoint(Common.PositionNormal[2], douStation)[i] 
                            + transMatInv * (new Vector3d(douBorderOffset, douBorderOffset, 0.0))).Convert2d(objPlane), 0, 0, 0);
                        objPolyline.AddVertexAt(0, (GetPoint(Common.PositionNormal[8], douStation)[i] 
                            + transMatInv * (new Vector3d(douBorderOffset, -douBorderOffset, 0.0))).Convert2d(objPlane), 0, 0, 0);
                        objPolyline.AddVertexAt(0, (GetPoint(Common.PositionNormal[6], douStation)[i] 
                            + transMatInv * (new Vector3d(-douBorderOffset, -douBorderOffset, 0.0))).Convert2d(objPlane), 0, 0, 0);
                        // Repeating the first corner closes the outline; the polyline itself is
                        // not flagged closed.
                        objPolyline.AddVertexAt(0, (GetPoint(Common.PositionNormal[0], douStation)[i] 
                            + transMatInv * (new Vector3d(-douBorderOffset, douBorderOffset, 0.0))).Convert2d(objPlane), 0, 0, 0);
                        objPolyline.Layer = LayerName;
                        objPolyline.Color = BorderColor;
                        objPolyline.Linetype = BorderLinetype;
                        objPolyline.LineWeight = BorderLineweight;
                        // Border polylines are tracked in EntityIds along with the text, so
                        // whatever clears the label's entities removes both.
                        ObjectId objPolylineId = Utilities.AddEntity(objPolyline);

                        EntityIds.Add(objPolylineId);
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses override this to vary the text by station or anchor index; the base returns
        /// the same contents for every anchor.
        /// </summary>
        protected virtual string GetContents(double douStation, int iIndex)
        {
            return Contents;
        }
        #endregion

    }
}
