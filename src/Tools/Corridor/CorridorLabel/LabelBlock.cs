using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Linq;
using BelriRio;


namespace BelriRio.Tools.Corridor.CorridorLabel
{
    using AC = Autodesk.AutoCAD.Colors;
    using AEC = Autodesk.AutoCAD.EditorInput;

    /// <summary>
    /// Block component in Corridor labels.
    /// </summary>
    public class LabelBlock : LabelComponent
    {
        #region Fields

        private string m_strBlockName;
        /// <summary>
        /// Holds "No" or another string; any value other than exactly "No" turns on sizing by
        /// feature line spacing.
        /// </summary>
        private string m_strBlocDynamickHeight;
        private double m_douBlockHeight;
        private double m_douRotateAngle;
        private AC.Color m_cadColor;
        private Common.AttachPosition_Block m_enumAttachment;
        private double m_douXOffset;
        private double m_douYOffset;

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the block name of the component.
        /// </summary>
        public string BlockName
        {
            get { return m_strBlockName; }
            set { m_strBlockName = value; }
        }
        /// <summary>
        /// Get or set whether the block is dynamically aligned with the feature lines.
        /// </summary>
        public string BlockDynamicHeight
        {
            get { return m_strBlocDynamickHeight; }
            set { m_strBlocDynamickHeight = value; }
        }
        /// <summary>
        /// Get or set the height of the block if BlockDynamicHeight is No.
        /// </summary>
        public double BlockHeight
        {
            get { return m_douBlockHeight; }
            set { m_douBlockHeight = value; }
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
        public Common.AttachPosition_Block Attachment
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
        /// Get the angle of the block component relative to the current geometry.
        /// </summary>
        public override double AngleToFeatureComp
        {
            get { return RotateAngle + ParentLabel.GetComponent(AnchorComponent).AngleToFeatureComp; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="compName">Name of the block component</param>
        public LabelBlock(string compName)
            : base(compName)
        {
            m_ctType = Common.ComponentType.Block;
            m_strBlockName = "";
            m_strBlocDynamickHeight = "No";
            m_douBlockHeight = 0.1;
            m_douRotateAngle = 0;
            m_cadColor = AC.Color.FromColorIndex(AC.ColorMethod.ByLayer, (short)256);
            m_enumAttachment = Common.AttachPosition_Block.Middlecenter;
            m_douXOffset = 0;
            m_douYOffset = 0;
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="old">The old label block component</param>
        public LabelBlock(LabelBlock old)
            : base(old)
        {
            m_strBlockName = old.BlockName;
            m_strBlocDynamickHeight = old.BlockDynamicHeight;
            m_douBlockHeight = old.BlockHeight;
            m_douRotateAngle = old.RotateAngle;

            m_cadColor = old.Color;
            m_enumAttachment = old.Attachment;
            m_douXOffset = old.XOffset;
            m_douYOffset = old.YOffset;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Get a copy of the label block object.
        /// </summary>
        /// <returns>A copy of the label block object</returns>
        public override LabelComponent Copy()
        {
            return new LabelBlock(this);
        }
        /// <summary>
        /// Serialize the label block object.
        /// </summary>
        public override void Serialize()
        {
            base.Serialize();
        }
        /// <summary>
        /// Get the block height if BlockDynamicHeight is "Yes" at a feature line index and the specified station.
        /// </summary>
        /// <param name="iIndex">The feature line index at which the height will be got</param>
        /// <param name="douStation">The profile station at which the height will be got</param>
        /// <returns>The block height</returns>
        protected double GetBlockHeight(int iIndex, double douStation)
        {
            DoubleCollection douDistances = GetDistanceBetweenFeatureLines(douStation);

            // Dynamic height falls back to the fixed height when the anchor index has no matching
            // spacing, for example on the last anchor when n feature lines give n-1 spacings.
            if (BlockDynamicHeight != "No" && iIndex < douDistances.Count)
            {
                return douDistances[iIndex];
            }
            else
            {
                return BlockHeight;
            }
        }
        /// <summary>
        /// Get the block entity at the specified station
        /// </summary>
        /// <param name="douStation">The profile station at which the block will be created</param>
        /// <returns>The block reference at the specified station</returns>
        protected DBObjectCollection GetBlockEntity(double douStation)
        {
            DBObjectCollection objEnts = new DBObjectCollection();
            Point3dCollection ptsAnchor = GetAnchorComponentAnchorPoint(douStation);
            foreach (Point3d ptAnchor in ptsAnchor)
            {
                Point3d ptCenter = ptAnchor + new Vector3d(XOffset, YOffset, 0.0);
                ObjectId objBlock = Utilities.BlockIdFromName(BlockName);
                BlockReference blkEnt = new BlockReference(ptCenter, objBlock);
                // The scale is uniform and is the target height divided by the block's unscaled
                // extent height; a block 2 units tall with a target of 0.5 is scaled by 0.25. A
                // block with zero height gives a division by zero.
                blkEnt.ScaleFactors = new Scale3d(GetBlockHeight(ptsAnchor.IndexOf(ptAnchor), douStation)
                    / (blkEnt.GeometricExtents.MaxPoint.Y - blkEnt.GeometricExtents.MinPoint.Y));
                // Extents are read again after scaling so the attachment shifts use the scaled
                // size.
                Point3d blkMaxPoint = blkEnt.GeometricExtents.MaxPoint;
                Point3d blkMinPoint = blkEnt.GeometricExtents.MinPoint;
                double douDisToLeft = ptCenter.X - blkMinPoint.X;
                double douDisToRight = blkMaxPoint.X - ptCenter.X;
                // Each distance is measured from the insertion point to the chosen edge or center
                // of the unrotated, untransformed extents.
                double douDisToMiddlex = (blkMaxPoint.X + blkMinPoint.X) / 2.0 - ptCenter.X;
                double douDisToTop = blkMaxPoint.Y - ptCenter.Y;
                double douDisToBottom = ptCenter.Y - blkMinPoint.Y;
                double douDisToMiddley = (blkMaxPoint.Y + blkMinPoint.Y) / 2.0 - ptCenter.Y;
                switch (Attachment)
                {
                    case Common.AttachPosition_Block.Topleft:
                        // Each case moves the block so that the chosen edge or center lands on the
                        // offset anchor; a left or bottom alignment shifts by a positive distance,
                        // a right, top or center alignment by a negative one.
                        blkEnt.Position += new Vector3d(douDisToLeft, -douDisToTop, 0.0);
                        break;
                    case Common.AttachPosition_Block.Topcenter:
                        blkEnt.Position += new Vector3d(-douDisToMiddlex, -douDisToTop, 0.0);
                        break;
                    case Common.AttachPosition_Block.Topright:
                        blkEnt.Position += new Vector3d(-douDisToRight, -douDisToTop, 0.0);
                        break;
                    case Common.AttachPosition_Block.Middleleft:
                        blkEnt.Position += new Vector3d(douDisToLeft, -douDisToMiddley, 0.0);
                        break;
                    case Common.AttachPosition_Block.Middlecenter:
                        blkEnt.Position += new Vector3d(-douDisToMiddlex, -douDisToMiddley, 0.0);
                        break;
                    case Common.AttachPosition_Block.Middleright:
                        blkEnt.Position += new Vector3d(-douDisToRight, -douDisToMiddley, 0.0);
                        break;
                    case Common.AttachPosition_Block.Bottomleft:
                        blkEnt.Position += new Vector3d(douDisToLeft, douDisToBottom, 0.0);
                        break;
                    case Common.AttachPosition_Block.Bottomcenter:
                        blkEnt.Position += new Vector3d(-douDisToMiddlex, douDisToBottom, 0.0);
                        break;
                    case Common.AttachPosition_Block.Bottomright:
                        blkEnt.Position += new Vector3d(-douDisToRight, douDisToBottom, 0.0);
                        break;
                    case Common.AttachPosition_Block.Insertion:
                    default:
                        // Insertion and unlisted attachments keep the block's insertion point on
                        // the anchor.
                        blkEnt.Position += new Vector3d(0.0, 0.0, 0.0);
                        break;
                }
                // Rotation is set only after aligning, so the alignment shifts work on
                // axis-aligned extents.
                blkEnt.Rotation = AngleToFeatureComp;
                blkEnt.Layer = LayerName;
                blkEnt.Color = Color;
                // The station transform is applied last, the same way as for the text component.
                blkEnt.TransformBy(GetTransformMatrix(douStation, ptAnchor));
                objEnts.Add(blkEnt);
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
            // This repeats the placement steps from GetBlockEntity so its points match the drawn
            // block; any change to one must be made in the other.
            Point3dCollection ptsAnchor = GetAnchorComponentAnchorPoint(douStation);
            Point3dCollection ptRet = new Point3dCollection();
            foreach (Point3d ptAnchor in ptsAnchor)
            {
                Point3d ptCenter = ptAnchor + new Vector3d(XOffset, YOffset, 0.0);
                ObjectId objBlock = Utilities.BlockIdFromName(BlockName);
                BlockReference blkEnt = new BlockReference(ptCenter, objBlock);
                blkEnt.ScaleFactors = new Scale3d(GetBlockHeight(ptsAnchor.IndexOf(ptAnchor), douStation)
                    / (blkEnt.GeometricExtents.MaxPoint.Y - blkEnt.GeometricExtents.MinPoint.Y));
                Point3d blkMaxPoint = blkEnt.GeometricExtents.MaxPoint;
                Point3d blkMinPoint = blkEnt.GeometricExtents.MinPoint;
                double douDisToLeft = ptCenter.X - blkMinPoint.X;
                double douDisToRight = blkMaxPoint.X - ptCenter.X;
                double douDisToMiddlex = (blkMaxPoint.X + blkMinPoint.X) / 2.0 - ptCenter.X;
                double douDisToTop = blkMaxPoint.Y - ptCenter.Y;
                double douDisToBottom = ptCenter.Y - blkMinPoint.Y;
                double douDisToMiddley = (blkMaxPoint.Y + blkMinPoint.Y) / 2.0 - ptCenter.Y;
                switch (Attachment)
                {
                    case Common.AttachPosition_Block.Topleft:
                        blkEnt.Position += new Vector3d(douDisToLeft, -douDisToTop, 0.0);
                        break;
                    case Common.AttachPosition_Block.Topcenter:
                        blkEnt.Position += new Vector3d(-douDisToMiddlex, -douDisToTop, 0.0);
                        break;
                    case Common.AttachPosition_Block.Topright:
                        blkEnt.Position += new Vector3d(-douDisToRight, -douDisToTop, 0.0);
                        break;
                    case Common.AttachPosition_Block.Middleleft:
                        blkEnt.Position += new Vector3d(douDisToLeft, -douDisToMiddley, 0.0);
                        break;
                    case Common.AttachPosition_Block.Middlecenter:
                        blkEnt.Position += new Vector3d(-douDisToMiddlex, -douDisToMiddley, 0.0);
                        break;
                    case Common.AttachPosition_Block.Middleright:
                        blkEnt.Position += new Vector3d(-douDisToRight, -douDisToMiddley, 0.0);
                        break;
                    case Common.AttachPosition_Block.Bottomleft:
                        blkEnt.Position += new Vector3d(douDisToLeft, douDisToBottom, 0.0);
                        break;
                    case Common.AttachPosition_Block.Bottomcenter:
                        blkEnt.Position += new Vector3d(-douDisToMiddlex, douDisToBottom, 0.0);
                        break;
                    case Common.AttachPosition_Block.Bottomright:
                        blkEnt.Position += new Vector3d(-douDisToRight, douDisToBottom, 0.0);
                        break;
                    case Common.AttachPosition_Block.Insertion:
                    default:
                        blkEnt.Position += new Vector3d(0.0, 0.0, 0.0);
                        break;
                }
                // The corners are read from the placed but still unrotated block, so they are
                // axis-aligned; Z is set to 0.
                Point3d boundingMaxPoint = blkEnt.GeometricExtents.MaxPoint;
                Point3d boundingMinPoint = blkEnt.GeometricExtents.MinPoint;
                Point3dCollection ptBoundings = new Point3dCollection();
                ptBoundings.Add(new Point3d(boundingMinPoint.X, boundingMaxPoint.Y, 0.0));
                ptBoundings.Add(new Point3d(boundingMaxPoint.X, boundingMaxPoint.Y, 0.0));
                ptBoundings.Add(new Point3d(boundingMinPoint.X, boundingMinPoint.Y, 0.0));
                ptBoundings.Add(new Point3d(boundingMaxPoint.X, boundingMinPoint.Y, 0.0));
                #region Set ret point at rotated bounding points
                Point3d pt2Ret = new Point3d();

                // The names map to the same corner order as the text component, with index 9 added
                // for the insertion point.
                if (strAnchorPoint == Common.PositionNormal[0])
                {
                    pt2Ret = ptBoundings[0];
                }
                else if (strAnchorPoint == Common.PositionNormal[1])
                {
                    pt2Ret = ptBoundings[0] + (ptBoundings[1] - ptBoundings[0]) / 2;
                }
                else if (strAnchorPoint == Common.PositionNormal[2])
                {
                    pt2Ret = ptBoundings[1];
                }
                else if (strAnchorPoint == Common.PositionNormal[3])
                {
                    pt2Ret = ptBoundings[0] + (ptBoundings[2] - ptBoundings[0]) / 2;
                }
                else if (strAnchorPoint == Common.PositionNormal[4])
                {
                    pt2Ret = ptBoundings[0] + (ptBoundings[3] - ptBoundings[0]) / 2;
                }
                else if (strAnchorPoint == Common.PositionNormal[5])
                {
                    pt2Ret = ptBoundings[1] + (ptBoundings[3] - ptBoundings[1]) / 2;
                }
                else if (strAnchorPoint == Common.PositionNormal[6])
                {
                    pt2Ret = ptBoundings[2];
                }
                else if (strAnchorPoint == Common.PositionNormal[7])
                {
                    pt2Ret = ptBoundings[2] + (ptBoundings[3] - ptBoundings[2]) / 2;
                }
                else if (strAnchorPoint == Common.PositionNormal[8])
                {
                    pt2Ret = ptBoundings[3];
                }
                else if (strAnchorPoint == Common.PositionNormal[9])
                {
                    pt2Ret = blkEnt.Position;
                }
                else
                {
                    pt2Ret = new Point3d(0.0, 0.0, 0.0);
                }
                // The point is rotated about the block's placed insertion point, which reproduces
                // the block's rotation about that point, before the station transform is applied.
                pt2Ret = pt2Ret.RotateBy(AngleToFeatureComp, Vector3d.ZAxis, blkEnt.Position);
                #endregion
                #region Transfrom The Matrix

                pt2Ret = pt2Ret.TransformBy(GetTransformMatrix(douStation, ptAnchor));
                #endregion
                ptRet.Add(pt2Ret);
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
                DBObjectCollection objBlocks = GetBlockEntity(douStation);
                ObjectIdCollection objIds = Utilities.AddEntities(objBlocks);
                foreach (ObjectId objId in objIds)
                {
                    EntityIds.Add(objId);
                }
            }
        }

        /// <summary>
        /// Validate properties before drawing
        /// </summary>
        internal override bool ValidateProperties()
        {
            // An empty block name is rejected here, because drawing would otherwise look up a
            // block with no name.
            if (BlockName == "")
            {
                C13NApplication.MessageBox(Properties.Resources.ErrorBlockNameMissed);
                return false;
            }
            return base.ValidateProperties();
        }
        #endregion

    }
}
