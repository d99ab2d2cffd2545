/*
 * A label placed at a 2D grid point with a rotation angle, whose one supported content is the
 * elevation of a referenced surface at that point. GetContent reads the elevation through
 * GetElevation inside a transaction and formats it with the document's ambient surface elevation
 * settings. XDataFieldsOut and XDataFieldsIn write and read the point, angle and surface id after
 * the base Label fields, in the same order, so the two methods must change together. The
 * parameterless constructor is used on the read path, where XDataFieldsIn fills the fields
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BelriRio.Lib;
using BelriRio.Properties;
using Autodesk.Civil.DatabaseServices;

namespace BelriRio
{
    public class GridPointLabel : Label
    {
        private ObjectId referenceSurfaceId;
        private Point2d gridPoint;
        private double angle;

        public GridPointLabel()
        {
        }

        public GridPointLabel(Point2d gridPoint, double angle, ObjectId referenceSurfaceId)
        {
            this.referenceSurfaceId = referenceSurfaceId;
            this.gridPoint = gridPoint;
            this.angle = angle;
        }

        public Point2d GridPoint
        {
            get { return gridPoint; }
        }

        public double Angle
        {
            get { return angle; }
        }

        public static StringCollection GetSupportedAnchorComponent()
        {
            var a = new StringCollection {Resources.NameAnchorComponentGridPoint};
            return a;
        }

        public static StringCollection GetSupportedContents()
        {
            var a = new StringCollection {Resources.NameLabelContentGridPointElevation};
            return a;
        }

        public static StringCollection GetSupportedAnchorPoints()
        {
            var a = new StringCollection {Resources.NameAnchorPointGridPoint};
            return a;
        }

        public override string GetContent(string content)
        {
            // Content is matched by its resource name; any other name reaches the throw below.
            if (content == Resources.NameLabelContentGridPointElevation)
            {
                try
                {
                    return Utilities.FormatElevationSettings(GetElevation(),
                        ((IAeccSettingsAmbient)
                            ((IAeccSettingsSurface) ((IAeccSettingsRoot) C13NApplication.AeccXDocument.Settings).SurfaceSettings).AmbientSettings).ElevationSettings);
                }
                catch (Autodesk.Civil.PointNotOnEntityException)
                {
                }
                // A grid point outside the surface raises PointNotOnEntityException, which is
                // swallowed, so the label shows empty text instead of failing.
                return string.Empty;
            }
            throw new Exception("This Label Content is not supported");
        }

        public override Point3d GetInsertPoint(string pointType)
        {
            return GeometryUtility.Point2dTo3d(GridPoint);
        }

        public override Vector3d GetOrientation(string orientation)
        {
            if (orientation == Resources.NameOriRefObject)
                return Vector3d.XAxis.RotateBy(Angle, Vector3d.ZAxis);
            return Vector3d.XAxis;
        }

        public double GetElevation()
        {
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                var referenceSurface = tr.GetObject(referenceSurfaceId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;
                return referenceSurface.FindElevationAtXY(gridPoint.X, gridPoint.Y);
            }
        }

        public override void XDataFieldsOut(ref ArrayList extDataList)
        {
            base.XDataFieldsOut(ref extDataList);
            extDataList.Add(new TypedValue(40, GridPoint.X));
            extDataList.Add(new TypedValue(40, GridPoint.Y));
            extDataList.Add(new TypedValue(40, Angle));
            // Group code 40 stores doubles; the surface id is stored as the raw value of its
            // pointer under 64-bit integer code 160, and XDataFieldsIn rebuilds the ObjectId from
            // that number.
            extDataList.Add(new TypedValue(160, referenceSurfaceId.OldIdPtr.ToInt64()));
        }

        public override void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            base.XDataFieldsIn(extDataEnumerator);
            // Each MoveNext steps to the next stored value, consuming x, y, angle and surface id
            // in the order XDataFieldsOut wrote them.
            extDataEnumerator.MoveNext();
            double x = (double) extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            double y = (double) extDataEnumerator.Current.Value;
            gridPoint = new Point2d(x, y);
            extDataEnumerator.MoveNext();
            angle = (double) extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            referenceSurfaceId = new ObjectId(new IntPtr((long) extDataEnumerator.Current.Value));
        }
    }
}
