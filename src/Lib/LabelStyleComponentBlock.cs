/*
 * Builds a block reference for a label part from its stored settings: block name, target height,
 * rotation, color, attachment point and X/Y offset. Draw and GetAnchorPointPosition each build a
 * fresh reference through GetBlockEntity. GetBlockEntity places the reference at the anchor
 * component's point plus the offset, scales it to BlockHeight, shifts it so the chosen attachment
 * point sits on that insert point, then applies rotation, layer, color and the label orientation.
 * Settings are stored as XData, where XDataFieldsIn must read the seven values in the order
 * XDataFieldsOut writes them after the base fields. They are also stored as XML attributes, where
 * XmlIn swaps a block name that doesn't resolve for the first drawing block whose name has no "*".
 */
using System;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using System.Xml;
using BlockTableRecord = Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil;
using CivilApplication = Autodesk.Civil.ApplicationServices.CivilApplication;

namespace BelriRio.Lib
{
    /// <summary>
    /// Represents a label component that is to draw a block.
    /// </summary>
    public class LabelStyleComponentBlock : LabelStyleComponent
    {
        /// <summary>
        /// XmlIn and XmlOut share these attribute names. Renaming one means XML holding the old
        /// name no longer loads, and XmlIn then throws InvalidOperationException.
        /// </summary>
        private static readonly string attributeNameAngle = "rotateAngle";
        private static readonly string attributeNameAttachment = "attachment";
        private static readonly string attributeNameColor = "color";
        private static readonly string attributeNameBlockHeight = "blockHeight";
        private static readonly string attributeNameBlockName = "block";
        private static readonly string attributeNameXOffset = "XOffset";
        private static readonly string attributeNameYOffset = "YOffset";

        /// <summary>
        /// Default constructor. XmlNode must be XmlIn or XDataFieldsIn in all other situation.
        /// </summary>
        public LabelStyleComponentBlock()
        {
        }

        /// <summary>
        /// Defaults: no block name (ValidateProperties rejects that until one is set), height 0.1,
        /// no rotation, ByLayer color, middle-center attachment and zero offset.
        /// </summary>
        public LabelStyleComponentBlock(string compName, LabelStyle parentLabelStyle)
            : base(compName, parentLabelStyle)
        {
            BlockName = string.Empty;
            BlockHeight = 0.1;
            RotateAngle = 0.0;
            Color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            Attachment = LabelingCommon.AttachPosition_Block.Middlecenter;
            XOffset = 0;
            YOffset = 0;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="old"> Source component to copy from</param>
        public LabelStyleComponentBlock(LabelStyleComponentBlock old)
            : base(old)
        {
            // The base copy constructor receives old first; the seven block settings are then
            // taken over one by one.
            BlockName = old.BlockName;
            BlockHeight = old.BlockHeight;
            RotateAngle = old.RotateAngle;
            Color = old.Color;
            Attachment = old.Attachment;
            XOffset = old.XOffset;
            YOffset = old.YOffset;
        }

        #region Properties

        public override LabelingCommon.ComponentType TheType
        {
            get { return LabelingCommon.ComponentType.Block; }
        }

        public string BlockName
        {
            get;
            set;
        }

        /// <summary>
        /// Target height of the drawn block. GetBlockEntity scales the block's extents height to
        /// this value, or its width when the height is zero.
        /// </summary>
        public double BlockHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned to BlockReference.Rotation, which AutoCAD measures in radians.
        /// </summary>
        public double RotateAngle
        {
            get;
            set;
        }

        public Color Color
        {
            get;
            set;
        }

        /// <summary>
        /// Chooses which point of the scaled block's extents GetBlockEntity moves onto the insert
        /// point.
        /// </summary>
        public LabelingCommon.AttachPosition_Block Attachment
        {
            get;
            set;
        }

        /// <summary>
        /// XOffset and YOffset are added to the anchor point to give the insert point, before
        /// rotation and the orientation transform.
        /// </summary>
        public double XOffset
        {
            get;
            set;
        }

        public double YOffset
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// A hidden component adds nothing. Otherwise the built reference goes to DrawManager, and
        /// whatever AddToDrawing returns is recorded in label.LabelComponent.
        /// </summary>
        public override void Draw(Label label)
        {
            if (Visibile == false)
            {
                return;
            }

            try
            {
                BlockReference blockReference = GetBlockEntity(label);
                label.LabelComponent.Add(DrawManager.GetInstance().AddToDrawing(blockReference));
            }
            catch (Autodesk.AutoCAD.Runtime.Exception new_ex)
            {
                // An AutoCAD runtime error raised while building or adding the block is shown with
                // the component and style names, then rethrown so the caller still sees it.
                string mes = string.Format(BelriRio.Properties.Resources.Str_LabelStyleComponentBlock_Message, ComponentName, ParentLabelStyle.Name);
                C13NApplication.MessageBox(mes);
                throw (new_ex);
            }
        }

        public override LabelStyleComponent Copy()
        {
            return new LabelStyleComponentBlock(this);
        }

        /// <summary>
        /// Get the position of the corner of the block's Geometric extents.
        /// </summary>
        /// <param name="anchorPointType"> The type of the corner.</param>
        /// <returns> </returns>
        public override Point3d GetAnchorPointPosition(Label label, string anchorPointType)
        {
            // Builds the same reference as Draw, so the points returned reflect scale, attachment,
            // rotation and label orientation.
            BlockReference blockReference = GetBlockEntity(label);

            Point3d maxPoint = blockReference.GeometricExtents.MaxPoint;
            Point3d minPoint = blockReference.GeometricExtents.MinPoint;

            Point3dCollection point3dColletion = new Point3dCollection();

            // Corners of the axis-aligned extents box with Z forced to 0: index 0 top-left, 1
            // top-right, 2 bottom-left, 3 bottom-right.
            point3dColletion.Add(new Point3d(minPoint.X, maxPoint.Y, 0));
            point3dColletion.Add(new Point3d(maxPoint.X, maxPoint.Y, 0));
            point3dColletion.Add(new Point3d(minPoint.X, minPoint.Y, 0));
            point3dColletion.Add(new Point3d(maxPoint.X, minPoint.Y, 0));

            // Entries 0 to 8 are corners or midpoints of that box. For example, with extents min
            // (0,0) and max (4,2), entry 1 gives (2,2), entry 3 gives (0,1), entry 4 gives (2,1),
            // entry 5 gives (4,1) and entry 7 gives (2,0).
            if (anchorPointType == LabelingCommon.PositionNormal[0])
            {
                return (point3dColletion[0]);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[1])
            {
                return (point3dColletion[0] + (point3dColletion[1] - point3dColletion[0]) / 2);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[2])
            {
                return (point3dColletion[1]);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[3])
            {
                return (point3dColletion[0] + (point3dColletion[2] - point3dColletion[0]) / 2);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[4])
            {
                return (point3dColletion[0] + (point3dColletion[3] - point3dColletion[0]) / 2);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[5])
            {
                return (point3dColletion[1] + (point3dColletion[3] - point3dColletion[1]) / 2);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[6])
            {
                return (point3dColletion[2]);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[7])
            {
                return (point3dColletion[2] + (point3dColletion[3] - point3dColletion[2]) / 2);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[8])
            {
                return (point3dColletion[3]);
            }
            else if (anchorPointType == LabelingCommon.PositionNormal[9])
            {
                // Returns the reference's insertion position after every transform, not a point on
                // the extents box.
                return blockReference.Position;
            }

            // An anchor type matching none of the first ten PositionNormal entries yields the
            // origin rather than an error.
            return (new Point3d(0, 0, 0));
        }

        #region XML & XData

        /// <summary>
        /// The enumerator must stand on the last base field once base.XDataFieldsIn returns. Each
        /// MoveNext consumes one TypedValue, so a missing or extra value shifts every later read
        /// and makes the casts throw.
        /// </summary>
        public override void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            base.XDataFieldsIn(extDataEnumerator);

            //Move Enumerator to the first component extended data
            extDataEnumerator.MoveNext();
            BlockName = (string)extDataEnumerator.Current.Value;

            extDataEnumerator.MoveNext();
            BlockHeight = (double)extDataEnumerator.Current.Value;

            extDataEnumerator.MoveNext();
            RotateAngle = (double)extDataEnumerator.Current.Value;

            extDataEnumerator.MoveNext();
            // Color is stored as its display-name string and rebuilt by GeneralUtility.
            Color = GeneralUtility.ColorNameTypedValueToColor((string)extDataEnumerator.Current.Value);

            extDataEnumerator.MoveNext();
            // Attachment is stored as an Int16 group and cast back to the enum.
            Attachment = (LabelingCommon.AttachPosition_Block)GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);

            extDataEnumerator.MoveNext();
            XOffset = (double)extDataEnumerator.Current.Value;

            extDataEnumerator.MoveNext();
            YOffset = (double)extDataEnumerator.Current.Value;
        }

        /// <summary>
        /// Appends after the base fields, in exactly the order XDataFieldsIn reads them back.
        /// </summary>
        public override void XDataFieldsOut(ref System.Collections.ArrayList extDataList)
        {
            base.XDataFieldsOut(ref extDataList);

            extDataList.Add(new TypedValue((int)DxfCode.Text, BlockName));
            extDataList.Add(new TypedValue((int)DxfCode.Real, BlockHeight));
            extDataList.Add(new TypedValue((int)DxfCode.Real, RotateAngle));
            extDataList.Add(new TypedValue((int)DxfCode.ColorName, Color.ColorNameForDisplay));
            // The attachment enum goes in under the Int16 group code that XDataFieldsIn converts
            // back.
            extDataList.Add(new TypedValue((int)DxfCode.Int16, Attachment));
            extDataList.Add(new TypedValue((int)DxfCode.Real, XOffset));
            extDataList.Add(new TypedValue((int)DxfCode.Real, YOffset));
        }

        /// <summary>
        /// A missing attribute makes Attributes[name] return null, and reading .Value then throws
        /// NullReferenceException, which is rewrapped below. Attributes read before the missing one
        /// stay assigned.
        /// </summary>
        public override void XmlIn(System.Xml.XmlNode node)
        {
            base.XmlIn(node);

            try
            {
                Attachment = ConvertHelper.ToAttachPositionBlock(node.Attributes[attributeNameAttachment].Value);
                Color = ConvertHelper.ToColor(node.Attributes[attributeNameColor].Value);
                RotateAngle = Convert.ToDouble(node.Attributes[attributeNameAngle].Value);
                BlockHeight = Convert.ToDouble(node.Attributes[attributeNameBlockHeight].Value);
                BlockName = node.Attributes[attributeNameBlockName].Value;
                try
                {
                    // Only checks that the name resolves. The returned id is discarded, and a
                    // runtime exception leads to the replacement search.
                    Utilities.BlockIdFromName(BlockName);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                    // Stays empty when every block name contains "*", so BlockName can end up empty.
                    string AnyBlockName = string.Empty;
                    // Takes the first block in the active document whose name lacks "*", which
                    // skips names such as AutoCAD's anonymous and space blocks.
                    foreach (IAcadBlock thisBlock in C13NApplication.AeccXApplication.ActiveDocument.Blocks)
                    {
                        if (thisBlock.Name.Contains("*") == false)
                        {
                            AnyBlockName = thisBlock.Name;
                            break;
                        }
                    }

                    string mes = string.Format(BelriRio.Properties.Resources.Str_LabelStyleComponentBlock_InvalidBlockName,
                        ComponentName, BlockName, AnyBlockName);
                    // The user is told both the bad name and its replacement before the
                    // replacement is applied. The offsets are still read afterwards.
                    C13NApplication.MessageBox(mes);
                    BlockName = AnyBlockName;
                }
                XOffset = Convert.ToDouble(node.Attributes[attributeNameXOffset].Value);
                YOffset = Convert.ToDouble(node.Attributes[attributeNameYOffset].Value);
            }
            catch (NullReferenceException exp)
            {
                // Any missing attribute becomes one InvalidOperationException, with the original
                // exception kept as the inner exception.
                throw new InvalidOperationException("Can't find some of the attributes.", exp);
            }
        }

        public override void XmlOut(XmlDocument xmlDoc, XmlElement node)
        {
            // type="block" is written before the base attributes, followed by the seven settings
            // under the names XmlIn reads.
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, "type", "block");
            base.XmlOut(xmlDoc, node);

            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameAttachment, ConvertHelper.ToString(Attachment));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameColor, ConvertHelper.ToString(Color));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameAngle, Convert.ToString(RotateAngle));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameBlockHeight, Convert.ToString(BlockHeight));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameBlockName, BlockName);
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameXOffset, Convert.ToString(XOffset));
            GeneralUtility.AppendXmlAttribute(xmlDoc, node, attributeNameYOffset, Convert.ToString(YOffset));
        }
        #endregion


        /// <summary>
        /// Returns false if not all good!
        /// </summary>
        /// <returns></returns>
        public override bool ValidateProperties()
        {
            // An empty block name fails at once with a message, and the base checks are then not
            // run.
            if (BlockName == string.Empty)
            {
                C13NApplication.MessageBox(ComponentName + ": " + Properties.Resources.ErrorBlockNameMissed);
                return false;
            }

            return base.ValidateProperties();
        }

        #region Private

        /// <summary>
        /// Builds an unattached BlockReference at the anchor point plus the offset, then scales,
        /// aligns, styles and orients it. Draw and GetAnchorPointPosition both rely on it.
        /// </summary>
        private BlockReference GetBlockEntity(Label label)
        {
            Point3d anchorPointPosition = GetAnchorPointFromAnchorComponent(label);

            Point3d insertPoint = anchorPointPosition + new Vector3d(XOffset, YOffset, 0);
            ObjectId id = Utilities.BlockIdFromName(BlockName);
            BlockReference blockReference = new BlockReference(insertPoint, id);

            // Scale comes from the unscaled extents height. For example, a block 5 units tall with
            // BlockHeight 0.1 gets scale 0.02. A flat block with zero height uses its width
            // instead, and if the width is also zero the scale stays 1.
            double blockRefHeight = blockReference.GeometricExtents.MaxPoint.Y - blockReference.GeometricExtents.MinPoint.Y;
            if (blockRefHeight == 0)
            {
                blockRefHeight = blockReference.GeometricExtents.MaxPoint.X - blockReference.GeometricExtents.MinPoint.X;
            }

            double scale = 1;
            if (blockRefHeight != 0) scale = BlockHeight / blockRefHeight;

            blockReference.ScaleFactors = new Scale3d(scale);

            // Extents are read again after scaling, so the distances below are in scaled units.
            Point3d maxPoint = blockReference.GeometricExtents.MaxPoint;
            Point3d minPoint = blockReference.GeometricExtents.MinPoint;

            // Distances run from the insert point to the scaled extents. For example, insert
            // (10,10) with extents min (9,8) and max (13,12) gives left 1, right 3, mid 1, top 2,
            // bottom 2 and midY 0.
            double distanceFromLeft = insertPoint.X - minPoint.X;
            double distanceFromRight = maxPoint.X - insertPoint.X;
            double distanceFromMid = (maxPoint.X + minPoint.X) / 2 - insertPoint.X;

            double distanceFromTop = maxPoint.Y - insertPoint.Y;
            double distanceFromBottom = insertPoint.Y - minPoint.Y;
            double distanceFromMidY = (maxPoint.Y + minPoint.Y) / 2 - insertPoint.Y;

            // Each case shifts the reference so the chosen extents point lands on the insert
            // point. In the example above, Topleft adds (1,-2), moving min X to 10 and max Y to
            // 10. Middlecenter adds (-1,0), moving the center X from 11 to 10.
            switch (Attachment)
            {
                case LabelingCommon.AttachPosition_Block.Topleft:
                    blockReference.Position = blockReference.Position + new Vector3d(distanceFromLeft, -distanceFromTop, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Topcenter:
                    blockReference.Position = blockReference.Position + new Vector3d(-distanceFromMid, -distanceFromTop, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Topright:
                    blockReference.Position = blockReference.Position + new Vector3d(-distanceFromRight, -distanceFromTop, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Middleleft:
                    blockReference.Position = blockReference.Position + new Vector3d(distanceFromLeft, -distanceFromMidY, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Middlecenter:
                    blockReference.Position = blockReference.Position + new Vector3d(-distanceFromMid, -distanceFromMidY, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Middleright:
                    blockReference.Position = blockReference.Position + new Vector3d(-distanceFromRight, -distanceFromMidY, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Bottomleft:
                    blockReference.Position = blockReference.Position + new Vector3d(distanceFromLeft, distanceFromBottom, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Bottomcenter:
                    blockReference.Position = blockReference.Position + new Vector3d(-distanceFromMid, distanceFromBottom, 0);
                    break;
                case LabelingCommon.AttachPosition_Block.Bottomright:
                    blockReference.Position = blockReference.Position + new Vector3d(-distanceFromRight, distanceFromBottom, 0);
                    break;
                // Insertion leaves the block's own base point on the insert point.
                case LabelingCommon.AttachPosition_Block.Insertion:
                    blockReference.Position = blockReference.Position + new Vector3d(0, 0, 0);
                    break;
            }

            // Rotation, layer and color are applied after the shift, so the distances above were
            // measured on the unrotated block.
            blockReference.Rotation = RotateAngle;
            blockReference.Layer = LayerName;
            blockReference.Color = Color;

            // The final transform comes from GetTransformMatrix, using the label orientation after
            // MakeOrientationReadable and the anchor point, which is computed again here.
            blockReference.TransformBy(GetTransformMatrix(GeometryUtility.MakeOrientationReadable(label.GetOrientation(ParentLabelStyle.OrientationReference)), GetAnchorPointFromAnchorComponent(label)));

            return blockReference;
        }

        #endregion
    }
}
