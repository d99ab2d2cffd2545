namespace BelriRio
{
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;
    using BelriRio.Lib;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The define to create sub-grid in Intersection region
    /// </summary>
    public class IntersectionGridSubRegion
    {
        #region Fields

        /// <summary>
        /// The boundary Polyline
        /// </summary>
        private Polyline boundaryPline;

        /// <summary>
        /// The degree of the parallel line that parallel to X Asis
        /// </summary>
        private double rotaAngleVertical;

        /// <summary>
        /// The degree of the lines that parallel to Y Asis
        /// </summary>
        private double rotaAngleHorizontal;

        /// <summary>
        /// The interval of parallel line that parallel to X Asis
        /// </summary>
        private double intervalX;

        /// <summary>
        /// The interval of parallel line that parallel to Y Asis
        /// </summary>
        private double intervalY;

        /// <summary>
        /// The orign point of the parallel line that parallel to X Asis
        /// </summary>
        private Point2d orignPointX;

        /// <summary>
        /// The orign point of the parallel line that parallel to Y Asis
        /// </summary>
        private Point2d orignPointY;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionGridSubRegion"/> class.
        /// </summary>
        /// <param name="polyline">
        /// The boundary polyline
        /// </param>
        /// <param name="originalPointX">
        /// The orign point of the parallel line that parallel to X Asis
        /// </param>
        /// <param name="originalPointY">
        /// The orign point of the parallel line that parallel to Y Asis
        /// </param>
        /// <param name="intervalX">
        /// The interval of parallel line that parallel to X Asis
        /// </param>
        /// <param name="intervalY">
        /// The interval of parallel line that parallel to Y Asis
        /// </param>
        /// <param name="rotateAngleX">
        /// The degree of the parallel line that parallel to X Asis
        /// </param>
        /// <param name="rotateAngleY">
        /// The degree of the parallel line that parallel to Y Asis
        /// </param>
        public IntersectionGridSubRegion(
            Polyline polyline,
            Point2d originalPointX,
            Point2d originalPointY,
            double intervalX,
            double intervalY,
            double rotateAngleX,
            double rotateAngleY)
        {
            if (!polyline.Closed)
            {
                throw new ArgumentException("The boundary polyline must be closed!");
            }

            // A zero interval would divide by zero in GetCount.
            if (GeometryUtility.FuzzyZero(intervalX) || GeometryUtility.FuzzyZero(intervalY))
            {
                throw new ArgumentException("The interval can't be zero!");
            }

            this.orignPointX = originalPointX;
            this.orignPointY = originalPointY;
            // The vertical pairing takes the Y angle and the horizontal pairing takes the X angle,
            // which matches how CreatGridLines uses the Y origin and interval with
            // rotaAngleVertical.
            this.rotaAngleVertical = rotateAngleY;
            this.rotaAngleHorizontal = rotateAngleX;
            this.intervalX = intervalX;
            this.intervalY = intervalY;
            this.boundaryPline = polyline;
        }

        #region Method

        /// <summary>
        /// create the dividing lines of specify intersetion region
        /// </summary>
        /// <param name="boundaryPolyLine">
        /// The boundary polyline of intersection region
        /// </param>
        /// <param name="orignPoint">
        /// The orign point of te parallel lines
        /// </param>
        /// <param name="direction">
        /// The direction of parallel lines
        /// </param>
        /// <param name="space">
        /// The sapce between each parallel line
        /// </param>
        /// <returns>
        /// return all polylines that satisfy the conditions
        /// </returns>
        public static List<Polyline> CreatParallelLines(
            Polyline boundaryPolyLine,
            Point2d orignPoint,
            double direction,
            double space)
        {
            using (Polyline tempPolyLine = boundaryPolyLine.Clone() as Polyline)
            {
                double maxX;
                double maxY;
                double minX;
                double minY;

                Point3d orign = new Point3d(orignPoint.X, orignPoint.Y, 0);
                // The boundary copy is rotated by -direction about the origin, so the lines can be
                // built as horizontal lines in that frame and rotated back by +direction in
                // CreatePolyLine.
                var matrix = Matrix3d.Rotation(-direction, Vector3d.ZAxis, orign);
                tempPolyLine.TransformBy(matrix);
                Point2d extentsMin;
                Point2d extentsMax;
                extentsMin = GeometryUtility.Point3dTo2d(tempPolyLine.GeometricExtents.MinPoint);
                extentsMax = GeometryUtility.Point3dTo2d(tempPolyLine.GeometricExtents.MaxPoint);
                minX = extentsMin.X;
                minY = extentsMin.Y;
                maxX = extentsMax.X;
                maxY = extentsMax.Y;
                // The extents are snapped onto the grid anchored at the origin Y value so the
                // lines land on multiples of space from the origin in every region.
                int count = GetCount(orignPoint.Y, space, ref minY, ref maxY);
                // When the count is below 1, null is returned instead of an empty list, and
                // CreatGridLines would then fail on Add or AddRange.
                if (count < 1)
                {
                    return null;
                }

                double[] pointArray = new double[4];
                List<Polyline> polylines = new List<Polyline>();
                // The loop includes count, so count+1 lines cover both snapped edges.
                for (int i = 0; i <= count; i++)
                {
                    pointArray[0] = minX;
                    pointArray[1] = minY + (i * space);
                    pointArray[2] = maxX;
                    pointArray[3] = minY + (i * space);
                    Point2d starPoint = new Point2d(pointArray[0], pointArray[1]);
                    Point2d endPoint = new Point2d(pointArray[2], pointArray[3]);
                    polylines.Add(CreatePolyLine(starPoint, endPoint, direction, orignPoint));
                }

                List<Polyline> targetPolyLine = new List<Polyline>();
                foreach (Polyline item in polylines)
                {
                    using (item)
                    {
                        // Each full-width line is cut to the parts inside the original unrotated
                        // boundary; the untrimmed temporary line is disposed.
                        targetPolyLine.AddRange(IntersectionUtils.TrimCurve(boundaryPolyLine, item));
                    }
                }

                return targetPolyLine;
            }
        }

        /// <summary>
        /// Creat the girds of specify intersetion region
        /// </summary>
        /// <returns>
        /// return all girds polylines
        /// </returns>
        public List<Polyline> CreatGridLines()
        {
            List<Polyline> polylines = new List<Polyline>();
            polylines = CreatParallelLines(this.boundaryPline, this.orignPointY, this.rotaAngleVertical, this.intervalY);

            polylines.AddRange(CreatParallelLines(this.boundaryPline, this.orignPointX, this.rotaAngleHorizontal, this.intervalX));
            return polylines;
        }
        /// <summary>
        ///  Create parallel lines
        /// </summary>
        /// <param name="startPoint">
        /// The start point used to create lines
        /// </param>
        /// <param name="endPoint">
        /// The end point used to create lines
        /// </param>
        /// <param name="direction">
        /// The degree of the end line
        /// </param>
        /// <param name="orignPoint">
        /// Base point, depending on this point to caculate parallel line
        /// </param>
        /// <returns>
        /// return Polyline
        /// </returns>
        private static Polyline CreatePolyLine(Point2d startPoint, Point2d endPoint, double direction, Point2d orignPoint)
        {
            Polyline polyLine = new Polyline();
            polyLine.AddVertexAt(0, startPoint, 0, 0, 0);
            polyLine.AddVertexAt(1, endPoint, 0, 0, 0);

            if (!GeometryUtility.FuzzyZero(direction))
            {
                Point3d orign = new Point3d(orignPoint.X, orignPoint.Y, 0);
                var matrix = Matrix3d.Rotation(direction, Vector3d.ZAxis, orign);
                polyLine.TransformBy(matrix);
            }

            return polyLine;
        }

        /// <summary>
        /// Get the count of specify parallel lines
        /// </summary>
        /// <param name="orign">
        /// The orign point of the parallel lines
        /// </param>
        /// <param name="space">
        /// The space of the parallel lines
        /// </param>
        /// <param name="min">
        /// The minimum boundary point
        /// </param>
        /// <param name="max">
        /// The valid boundary point
        /// </param>
        /// <returns>
        /// return the count of parallel lines
        /// </returns>
        private static int GetCount(double orign, double space, ref double min, ref double max)
        {
            int count = 0;
            // Example: origin 0, min -7 and space 3 give cMinInt 2, which becomes 3 because -6 is
            // not -7, so min snaps to -9 and the range is widened outward to a grid line.
            int cMinInt = (int)(Math.Abs(orign - min) / space);
            // The check compares the origin with min + k*space, which equals the snapped value
            // only when min lies below the origin.
            if (!GeometryUtility.FuzzyEqual(orign, min + (cMinInt * space)))
            {
                cMinInt += 1;
            }

            min = orign - (cMinInt * space);

            int cMaxInt = (int)(Math.Abs(orign - max) / space);
            if (!GeometryUtility.FuzzyEqual(max, orign + (cMaxInt * space)))
            {
                cMaxInt += 1;
            }

            max = orign + (cMaxInt * space);
            // With max snapped the same way, for example to 6, the result is (6 - -9)/3 = 5.
            count = (int)(Math.Abs(max - min) / space);
            if (!GeometryUtility.FuzzyEqual(max, min + (count * space)))
            {
                count += 1;
            }

            return count;
        }
        #endregion Method
    }
}
