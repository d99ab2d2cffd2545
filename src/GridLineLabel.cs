namespace BelriRio
{
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.Civil;
    using Autodesk.Civil.DatabaseServices;
    using BelriRio.Lib;
    using System;
    using System.Collections;
    using System.Collections.Specialized;

    /// <summary>
    /// The grid line label class.
    /// </summary>
    public class GridLineLabel : Lib.Label
    {
        #region Fields

        /// <summary>
        /// The grid line.
        /// </summary>
        private Polyline gridLine;

        /// <summary>
        /// The reference surface id.
        /// </summary>
        private ObjectId referenceSurfaceId;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The grid line label
        /// </summary>
        public GridLineLabel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridLineLabel"/> class.
        /// </summary>
        /// <param name="gridLine">The grid line.</param>
        public GridLineLabel(Polyline gridLine, ObjectId referenceSurfaceId)
        {
            // A zero-length line would make Width zero, so GetSlope would divide by zero and
            // GetMidPoint would have no meaningful midpoint; rejecting it here keeps Width
            // strictly positive for every label built through this constructor.
            if (GeometryUtility.FuzzyZero(gridLine.Length))
            {
                throw new ArgumentException("Grid line is 0 length.");
            }

            // The polyline is kept by reference, so later edits to it change Width, the end points
            // and the saved XData of this label.
            this.gridLine = gridLine;
            this.referenceSurfaceId = referenceSurfaceId;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the grid line.
        /// </summary>
        public Polyline GridLine
        {
            get { return this.gridLine; }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        public double Width
        {
            // Width is the full polyline length, not the straight distance between the end points;
            // the two agree only for a single straight segment, such as the two-vertex lines
            // rebuilt in XDataFieldsIn.
            get { return this.gridLine.Length; }
        }

        /// <summary>
        /// Gets the start point.
        /// </summary>
        public Point3d StartPoint
        {
            get { return this.gridLine.StartPoint; }
        }

        /// <summary>
        /// Gets the end point.
        /// </summary>
        public Point3d EndPoint
        {
            get { return this.gridLine.EndPoint; }
        }

        #endregion Properties
        #region Method
        /// <summary>
        /// 获取支持的拉线
        /// </summary>
        /// <returns>The supported anchor component</returns>
        public static StringCollection GetSupportedAnchorComponent()
        {
            StringCollection anchorComponent = new StringCollection();

            anchorComponent.Add(Properties.Resources.NameAnchorComponentGridLine);

            return anchorComponent;
        }

        /// <summary>
        /// Gets the supported contents.
        /// </summary>
        /// <returns>The supported contents.</returns>
        public static StringCollection GetSupportedContents()
        {
            StringCollection contents = new StringCollection();
            contents.Add(Properties.Resources.NameLabelContentGridLineSlope);
            contents.Add(Properties.Resources.NameLabelContentGridLineWidth);

            return contents;
        }

        /// <summary>
        /// Gets the supported anchor points.
        /// </summary>
        /// <returns>The supported anchor points.</returns>
        public static StringCollection GetSupportedAnchorPoints()
        {
            StringCollection anchorPoints = new StringCollection();
            anchorPoints.Add(Properties.Resources.NameAnchorPointGridLineMidPoint);

            return anchorPoints;
        }

        /// <summary>
        /// Get the content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns>The content.</returns>
        public override string GetContent(string content)
        {
            // Content is matched against the localized resource names, so the strings passed in
            // must come from GetSupportedContents in the same culture.
            if (content == Properties.Resources.NameLabelContentGridLineWidth)
            {
                return Utilities.FormatDistSettings(
                    this.Width,
                    C13NApplication.AeccXDocument.Settings.SurfaceSettings.AmbientSettings.DistanceSettings);
            }

            if (content == Properties.Resources.NameLabelContentGridLineSlope)
            {
                string labelContent;
                try
                {
                    labelContent = Utilities.FormatGradSettings(
                    this.GetSlope(),
                    C13NApplication.AeccXDocument.Settings.SurfaceSettings.AmbientSettings.GradeSlopeSettings);
                }
                catch (PointNotOnEntityException)
                {
                  labelContent = string.Empty;
                }
                return labelContent;
            }

            // Any content name outside GetSupportedContents reaches this line.
            throw new Exception("This Label Content is not supported");
        }

        /// <summary>
        /// Gets the insert point of the curve.
        /// </summary>
        /// <param name="pointType">The insert point type.</param>
        /// <returns>The insert point of the curve label.</returns>
        public override Point3d GetInsertPoint(string pointType)
        {
            // Every anchor point type gives the midpoint, because GetSupportedAnchorPoints offers
            // only the midpoint.
            return this.GetMidPoint();
        }

        /// <summary>
        /// Gets the orientation of the curve.
        /// </summary>
        /// <param name="orientation">The orientation type.</param>
        /// <returns>The orientation of the curve label.</returns>
        public override Vector3d GetOrientation(string orientation)
        {
            if (orientation == Properties.Resources.NameOriRefObject)
            {
                // Z is dropped so the label follows the line's plan direction; for example, from
                // (0,0) to (3,4) the normal is (0.6,0.8,0).
                Vector3d orientationVector = new Vector3d(this.EndPoint.X - this.StartPoint.X, this.EndPoint.Y - this.StartPoint.Y, 0);
               return orientationVector.GetNormal();
            }

            // Any orientation other than the reference object keeps the label horizontal.
            return Vector3d.XAxis;
        }

        /// <summary>
        /// Get the mid point of the grid line.
        /// </summary>
        /// <returns>the Point2d of mid point of the grid line.</returns>
        public Point3d GetMidPoint()
        {
            // Half of the path length, so a bent polyline gets a point on the path, not the chord
            // midpoint.
            double distance = this.GridLine.Length / 2;
            return this.gridLine.GetPointAtDist(distance);
        }

        /// <summary>
        /// Gets the slope of the gird line.
        /// </summary>
        /// <returns>The slope of the grid line.</returns>
        public double GetSlope()
        {
            Point3d startPoint = this.gridLine.StartPoint;
            Point3d endPoint = this.gridLine.EndPoint;
            using (Transaction transaction = C13NApplication.StartTransaction())
            {
                Autodesk.Civil.DatabaseServices.Surface refSurface = transaction.GetObject(this.referenceSurfaceId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;
                double elevationOfStartPoint = refSurface.FindElevationAtXY(startPoint.X, startPoint.Y);
                double elevationOfEndPoint = refSurface.FindElevationAtXY(endPoint.X, endPoint.Y);
                // Slope is the elevation difference over the horizontal length, taken as an
                // absolute value so the direction of the line does not change the sign; for
                // example, elevations 10 and 10.5 over a width of 25 give 0.02.
                return Math.Abs((elevationOfEndPoint - elevationOfStartPoint) / this.Width);
            }
            
        }

        /// <summary>
        /// Extend data fields out.
        /// </summary>
        /// <param name="extDataList">The data list.</param>
        public override void XDataFieldsOut(ref ArrayList extDataList)
        {
            // The base fields go first; XDataFieldsIn reads them back first, so both methods must
            // keep the same order.
            base.XDataFieldsOut(ref extDataList);

            // grid line
            extDataList.Add(new TypedValue((int)DxfCode.Real, this.GridLine.StartPoint.X));
            // Only the two end points are saved, so any middle vertices are lost and the line
            // comes back as a single straight segment.
            extDataList.Add(new TypedValue((int)DxfCode.Real, this.GridLine.StartPoint.Y));
            extDataList.Add(new TypedValue((int)DxfCode.Real, this.GridLine.StartPoint.Z));
            extDataList.Add(new TypedValue((int)DxfCode.Real, this.GridLine.EndPoint.X));
            extDataList.Add(new TypedValue((int)DxfCode.Real, this.GridLine.EndPoint.Y));
            extDataList.Add(new TypedValue((int)DxfCode.Real, this.GridLine.EndPoint.Z));

            // reference surface
            extDataList.Add(new TypedValue((int)DxfCode.Int64, this.referenceSurfaceId.OldIdPtr.ToInt64()));
        }

        /// <summary>
        /// Extend data fields in.
        /// </summary>
        /// <param name="extDataEnumerator">The data enumerator.</param>
        public override void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            base.XDataFieldsIn(extDataEnumerator);

            // grid line
            extDataEnumerator.MoveNext();
            double lineStartPointX = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            double lineStartPointY = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            double lineStartPointZ = (double)extDataEnumerator.Current.Value;

            Point3d lineStartPoint = new Point3d(lineStartPointX, lineStartPointY, lineStartPointZ);

            extDataEnumerator.MoveNext();
            double lineEndPointX = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            double lineEndPointY = (double)extDataEnumerator.Current.Value;
            extDataEnumerator.MoveNext();
            double lineEndPointZ = (double)extDataEnumerator.Current.Value;

            Point3d lineEndPoint = new Point3d(lineEndPointX, lineEndPointY, lineEndPointZ);
            // The saved Z values are read but dropped by the 2D conversion, so the rebuilt
            // polyline lies at elevation zero.
            this.gridLine = new Polyline();
            this.gridLine.AddVertexAt(0, GeometryUtility.Point3dTo2d(lineStartPoint), 0, 0, 0);
            this.gridLine.AddVertexAt(1, GeometryUtility.Point3dTo2d(lineEndPoint), 0, 0, 0);

            // reference surface
            extDataEnumerator.MoveNext();
            // The id is rebuilt from the saved pointer value and is not checked against the
            // current database here.
            this.referenceSurfaceId = new ObjectId(new IntPtr((long)extDataEnumerator.Current.Value));
        }
        #endregion Method

    }
}
