namespace BelriRio
{
    using System;
    using System.Collections.Generic;

    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.Civil.DatabaseServices;

    using BelriRio.Lib;

    /// <summary>
    /// The class to create a fishbone sub-region in the intersection region.
    /// </summary>
    public class IntersectionFishboneSubRegion
    {
        /// <summary>
        /// The curb return with parent alignments.
        /// </summary>
        private readonly CurbReturnBoundary curbReturn;

        /// <summary>
        /// The count of dividing on the curb return.
        /// </summary>
        private readonly int dividingCount;

        /// <summary>
        /// The intersecting point between the two parent alignments (if exists).
        /// </summary>
        private readonly Point3d? intersectionPoint;

        /// <summary>
        /// The interval of vertical lines.
        /// </summary>
        private readonly double verticalInterval;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionFishboneSubRegion" /> class.
        /// </summary>
        /// <param name="curbReturn">
        /// The curb return with parent alignments.
        /// </param>
        /// <param name="dividingCount">
        /// The count of dividing on the curb return.
        /// </param>
        /// <param name="interval">
        /// The interval of vertical lines.
        /// </param>
        public IntersectionFishboneSubRegion(CurbReturnBoundary curbReturn, int dividingCount, double interval)
        {
            // An intersection point is needed only when the curb return joins two different
            // alignments; when both sides share one alignment, intersectionPoint stays null and
            // the same-parent fishbone is used.
            if (curbReturn.StationBoundaryIn.Alignemt != curbReturn.StationBoundaryOut.Alignemt)
            {
                try
                {
                    this.intersectionPoint = curbReturn.StationBoundaryIn.GetIntersectionPoint(
                        curbReturn.StationBoundaryOut);
                }
                catch (InvalidOperationException ex)
                {
                    throw new ArgumentException(
                       @"The parent alignments of the curb return are not intersected. We don't support this now.",
                       ex);
                }
            }

            // Zero is allowed; CreateDividingLines then returns no fishbone lines, and only offset
            // lines are made.
            if (dividingCount < 0)
            {
                throw new ArgumentOutOfRangeException(
                    "dividingCount",
                    "Dividing count of fishbone must be greater than or equals to 0.");
            }

            this.curbReturn = curbReturn;
            this.dividingCount = dividingCount;
            // The interval is not checked here; a zero interval would keep currentStation fixed,
            // so the loop in CreateOffsetDividingLines would never end.
            this.verticalInterval = interval;
        }

        /// <summary>
        /// Create polylines that represent the fishbone.
        /// </summary>
        /// <returns>
        /// The polylines of the fishbone.
        /// </returns>
        public List<Polyline> CreateLines()
        {
            List<Polyline> polylines = new List<Polyline>();
            if (this.curbReturn.HasCurbReturn)
            {
                // The boundary is split into three spans by distance: 0 to startDistance,
                // startDistance to endDistance, and endDistance to the full length; the offset
                // lines cover the first and last spans and the fishbone covers the middle one.
                double startParameter, endParameter;
                this.curbReturn.GetCurbReturnParameters(out startParameter, out endParameter);
                double startDistance = this.curbReturn.Boundary.GetDistanceAtParameter(startParameter);
                double endDistance = this.curbReturn.Boundary.GetDistanceAtParameter(endParameter);

                // offset lines on the first parent
                List<Polyline> offset1 = this.CreateOffsetDividingLines(
                    this.curbReturn.StationBoundaryIn.Alignemt,
                    this.curbReturn.Boundary,
                    0,
                    startDistance);
                polylines.AddRange(offset1);

                List<Polyline> fishboneLines;
                if (this.intersectionPoint.HasValue)
                {
                    fishboneLines = this.CreateFishboneLinesOnMultiParents(startDistance, endDistance);
                }
                else
                {
                    fishboneLines = this.CreateFishboneLinesOnSameParent(startDistance, endDistance);
                }

                polylines.AddRange(fishboneLines);

                // offset lines on the second parent
                List<Polyline> offset2 = this.CreateOffsetDividingLines(
                    this.curbReturn.StationBoundaryOut.Alignemt,
                    this.curbReturn.Boundary,
                    this.curbReturn.Boundary.Length,
                    endDistance);
                polylines.AddRange(offset2);
            }
            else
            {
                // Without a curb return, the whole boundary gets offset lines measured against the
                // outgoing alignment only.
                polylines = this.CreateOffsetDividingLines(
                    this.curbReturn.StationBoundaryOut.Alignemt,
                    this.curbReturn.Boundary,
                    0,
                    this.curbReturn.Boundary.Length);
            }

            return polylines;
        }

        /// <summary>
        /// Create dividing lines.
        /// </summary>
        /// <param name="child">
        /// The child entity.
        /// </param>
        /// <param name="childStartDistance">
        /// The distance on child.
        /// </param>
        /// <param name="childEndDistance">
        /// The distance on child.
        /// </param>
        /// <param name="parent">
        /// The parent entity.
        /// </param>
        /// <param name="parentStartDistance">
        /// The distance on parent.
        /// </param>
        /// <param name="parentEndDistance">
        /// The distance on parent.
        /// </param>
        /// <param name="count">
        /// The count of divisions.
        /// </param>
        /// <param name="includeEnd">
        /// The include the end point.
        /// </param>
        /// <returns>
        /// The polylines.
        /// </returns>
        private static List<Polyline> CreateDividingLines(
           Curve child,
           double childStartDistance,
           double childEndDistance,
           Curve parent,
           double parentStartDistance,
           double parentEndDistance,
           int count,
           bool includeEnd)
        {
            // A zero count returns early to avoid dividing by zero in GetPointsInRange.
            if (count == 0)
            {
                return new List<Polyline>();
            }

            List<Point3d> pointsOnChild = GetPointsInRange(child, childStartDistance, childEndDistance, count, includeEnd);
            List<Point3d> pointsOnParent = GetPointsInRange(parent, parentStartDistance, parentEndDistance, count, includeEnd);
            return CreateConnectedLines(pointsOnChild, pointsOnParent);
        }

        /// <summary>
        /// Create lines are connected between two points lists.
        /// </summary>
        /// <param name="these">
        /// One point list.
        /// </param>
        /// <param name="those">
        /// Another point list.
        /// </param>
        /// <returns>
        /// The lines are connected by two lists.
        /// </returns>
        private static List<Polyline> CreateConnectedLines(List<Point3d> these, List<Point3d> those)
        {
            // Points are paired by index, so both lists must come from the same count and
            // includeEnd value.
            if (these.Count != those.Count)
            {
                throw new InvalidOperationException("Points counts are different for connecting.");
            }

            List<Polyline> polylines = new List<Polyline>();
            for (int i = 0; i < these.Count; i++)
            {
                Polyline polyline = new Polyline();
                // Both vertices are inserted at index 0, so the second point ends up first and
                // each line runs from the 'those' point to the 'these' point.
                polyline.AddVertexAt(
                    0,
                    GeometryUtility.Point3dTo2d(these[i]),
                    0,
                    0,
                    0);
                polyline.AddVertexAt(
                    0,
                    GeometryUtility.Point3dTo2d(those[i]),
                    0,
                    0,
                    0);
                polylines.Add(polyline);
            }

            return polylines;
        }

        /// <summary>
        /// Gets the point at distance.
        /// </summary>
        /// <param name="curve">
        /// The curve.
        /// </param>
        /// <param name="startDistance">
        /// The start distance.
        /// </param>
        /// <param name="endDistance">
        /// The end distance.
        /// </param>
        /// <param name="dividingCount">
        /// The dividing count.
        /// </param>
        /// <param name="includeEnd">
        /// The include End.
        /// </param>
        /// <returns>
        /// The points at distance.
        /// </returns>
        private static List<Point3d> GetPointsInRange(
            Curve curve,
            double startDistance,
            double endDistance,
            int dividingCount,
            bool includeEnd)
        {
            List<Point3d> points = new List<Point3d>();
            // The span is split evenly; for example, distances 10 to 30 with a count of 4 give an
            // interval of 5 and points at 10, 15, 20 and 25, plus 30 when includeEnd is true.
            double interval = (endDistance - startDistance) / dividingCount;

            if (includeEnd)
            {
                dividingCount++;
            }

            for (int i = 0; i < dividingCount; i++)
            {
                double targetDistance = startDistance + interval * i;
                Point3d targetPoint = curve.GetPointAtDist(targetDistance);
                points.Add(targetPoint);
            }

            return points;
        }

        /// <summary>
        /// Get the distance on parent of the child distance.
        /// </summary>
        /// <param name="parent">
        /// The parent entity.
        /// </param>
        /// <param name="child">
        /// The child entity.
        /// </param>
        /// <param name="childDistance">
        /// The distance on child.
        /// </param>
        /// <returns>
        /// The distance on parent.
        /// </returns>
        private static double GetDistanceOnParent(Alignment parent, Curve child, double childDistance)
        {
            Point3d ptOnChild = child.GetPointAtDist(childDistance);
            // The parent point is projected without extending the alignment, so a child point
            // beyond its ends maps to the nearest end.
            Point3d ptOnParent = parent.GetClosestPointTo(ptOnChild, false);
            return parent.GetDistAtPoint(ptOnParent);
        }

        /// <summary>
        /// Creat offset boundary
        /// </summary>
        /// <param name="listPolylines">
        /// The polyline segment
        /// </param>
        /// <returns>
        /// return the offset boundary
        /// </returns>
        private Polyline CreateOffsetBoundary(List<Polyline> listPolylines)
        {
            Polyline boundary = null;
            if (listPolylines.Count == 0)
            {
                return null;
            }

            if (listPolylines.Count == 1)
            {
                return listPolylines[0];
            }

            boundary = listPolylines[0];
            for (int i = 1; i < listPolylines.Count; i++)
            {
                Polyline mergeCurve = IntersectionUtils.MergeCurves(boundary, listPolylines[i]);
                boundary.Dispose();
                boundary = mergeCurve;
            }

            // The merged boundary is closed only on the merge path; a single polyline is returned
            // as it was given.
            boundary.Closed = true;
            return boundary;
        }

        /// <summary>
        /// Create fishbone lines when the parent alignments are the same.
        /// </summary>
        /// <param name="startDistance">
        /// The start distance on parent alignment.
        /// </param>
        /// <param name="endDistance">
        /// The end distance on parent alignment.
        /// </param>
        /// <returns>
        /// The lines of fishbone.
        /// </returns>
        private List<Polyline> CreateFishboneLinesOnSameParent(double startDistance, double endDistance)
        {
            // Both halves of the curb return share one parent, so the whole span takes twice the
            // dividing count used for each half in the two-parent case.
            int totalDividingCount = this.dividingCount * 2;
            using (Transaction transaction = C13NApplication.StartTransaction())
            {
                Alignment parentAlignment
                   = transaction.GetObject(this.curbReturn.StationBoundaryIn.Alignemt, OpenMode.ForRead) as Alignment;
                double stationOnChildBeforePtIntersect = GetDistanceOnParent(parentAlignment, this.curbReturn.Boundary, startDistance);
                double stationOnChildAfterPtIntersect = GetDistanceOnParent(parentAlignment, this.curbReturn.Boundary, endDistance);
                return CreateDividingLines(
                   this.curbReturn.Boundary,
                   startDistance,
                   endDistance,
                   parentAlignment,
                   stationOnChildBeforePtIntersect,
                   stationOnChildAfterPtIntersect,
                   totalDividingCount,
                   true);
            }
        }

        /// <summary>
        /// Create fishbone lines when the parent alignments are different.
        /// </summary>
        /// <param name="startDistance">
        /// The start distance on parent alignment.
        /// </param>
        /// <param name="endDistance">
        /// The end distance on parent alignment.
        /// </param>
        /// <returns>
        /// The lines of fishbone.
        /// </returns>
        private List<Polyline> CreateFishboneLinesOnMultiParents(double startDistance, double endDistance)
        {
            // The curb return is split at half its distance; the first half maps to the first
            // alignment up to the intersection, and the second half maps to the second alignment
            // from the intersection.
            double middleDistance = (startDistance + endDistance) / 2;
            using (Transaction transaction = C13NApplication.StartTransaction())
            {
                Alignment firstAlignment
                  = transaction.GetObject(this.curbReturn.StationBoundaryIn.Alignemt, OpenMode.ForRead) as Alignment;
                double stationOnChildBeforePtIntersect
                  = GetDistanceOnParent(firstAlignment, this.curbReturn.Boundary, startDistance);
                double stationOnChildAtPtIntersect
                  = firstAlignment.GetDistAtPoint(this.intersectionPoint.Value);
                List<Polyline> lines1 = CreateDividingLines(
                   this.curbReturn.Boundary,
                   startDistance,
                   middleDistance,
                   firstAlignment,
                   stationOnChildBeforePtIntersect,
                   stationOnChildAtPtIntersect,
                   this.dividingCount,
                   false);

                Alignment secondAlignment
                   = transaction.GetObject(this.curbReturn.StationBoundaryOut.Alignemt, OpenMode.ForRead) as Alignment;
                double stationOnChildAtPtIntersectOnSecondAlignment
                   = secondAlignment.GetDistAtPoint(this.intersectionPoint.Value);
                double stationOnChildAfterPtIntersectOnSecondAlignment
                   = GetDistanceOnParent(secondAlignment, this.curbReturn.Boundary, endDistance);
                List<Polyline> lines2 = CreateDividingLines(
                   this.curbReturn.Boundary,
                   middleDistance,
                   endDistance,
                   secondAlignment,
                   stationOnChildAtPtIntersectOnSecondAlignment,
                   stationOnChildAfterPtIntersectOnSecondAlignment,
                    this.dividingCount,
                   true);
                lines1.AddRange(lines2);

                return lines1;
            }
        }

        /// <summary>
        /// Create dividing lines by using offset method.
        /// </summary>
        /// <param name="parentId">
        /// The parent alignment.
        /// </param>
        /// <param name="child">
        /// The child alignment.
        /// </param>
        /// <param name="childStartDistance">
        ///  The child's distance.
        /// </param>
        /// <param name="childEndDistance">
        ///  The child's distance.
        /// </param>
        /// <returns>
        /// The dividing lines.
        /// </returns>
        private List<Polyline> CreateOffsetDividingLines(ObjectId parentId, Polyline child, double childStartDistance, double childEndDistance)
        {
            List<Polyline> offsetLines = new List<Polyline>();
            if (childStartDistance == childEndDistance)
            {
                return offsetLines;
            }

            Point3d childStartPoint = child.GetPointAtDist(childStartDistance);
            Point3d childEndPoint = child.GetPointAtDist(childEndDistance);
            using (Transaction transaction = C13NApplication.StartTransaction())
            {
                Alignment parent
                      = transaction.GetObject(parentId, OpenMode.ForRead) as Alignment;
                Point3d parentStartPoint = parent.GetClosestPointTo(childStartPoint, false);
                Point3d parentEndPoint = parent.GetClosestPointTo(childEndPoint, false);
                double parentStartstation = 0, parentStartoffset = 0, parentEndstation = 0, parentEndoffset = 0;
                parent.StationOffset(parentStartPoint.X, parentStartPoint.Y, ref parentStartstation, ref parentStartoffset);
                parent.StationOffset(parentEndPoint.X, parentEndPoint.Y, ref parentEndstation, ref parentEndoffset);
                double interval = this.verticalInterval;
                // The walk goes down the stations when the child runs against the alignment
                // direction, so the loop condition below follows the sign of the interval.
                if (parentStartstation - parentEndstation > 0)
                {
                    interval = -this.verticalInterval;
                }

                Polyline polyLine1 = new Polyline();
                polyLine1.AddVertexAt(0, GeometryUtility.Point3dTo2d(childStartPoint), 0, 0, 0);
                polyLine1.AddVertexAt(1, GeometryUtility.Point3dTo2d(parentStartPoint), 0, 0, 0);
                offsetLines.Add(polyLine1);

                double currentStation = parentStartstation + interval;
                double x = 0.0;
                double y = 0.0;
                // The end station itself is left out; the closing line polyLine2 covers it.
                while (interval < 0 ? currentStation - parentEndstation > 0 : parentEndstation - currentStation > 0)
                {
                    parent.PointLocation(currentStation, 0, ref x, ref y);
                    Point2d startPoint = new Point2d(x, y);
                    Point3d startPoint3D = GeometryUtility.Point2dTo3d(startPoint);
                    // Points at offsets 0 and 1 at the same station give a line square to the
                    // alignment, extended to meet the child boundary.
                    parent.PointLocation(currentStation, 1, ref x, ref y);
                    Point2d endPoint = new Point2d(x, y);
                    Line line = new Line(GeometryUtility.Point2dTo3d(startPoint), GeometryUtility.Point2dTo3d(endPoint));
                    Point3dCollection intersectPointsOfChildAndLine;
                    IntersectionUtils.Intersect2d(child, line, Intersect.ExtendArgument, out intersectPointsOfChildAndLine);

                    // distance from start point to intersect points
                    Point3d selectIntersectPoint = intersectPointsOfChildAndLine[0];
                    foreach (Point3d point in intersectPointsOfChildAndLine)
                    {
                        if (point.DistanceTo(startPoint3D) < selectIntersectPoint.DistanceTo(startPoint3D))
                        {
                            selectIntersectPoint = point;
                        }
                    }

                    Polyline polyLine = new Polyline();
                    polyLine.AddVertexAt(0, startPoint, 0, 0, 0);
                    polyLine.AddVertexAt(1, GeometryUtility.Point3dTo2d(selectIntersectPoint), 0, 0, 0);
                    offsetLines.Add(polyLine);
                    currentStation += interval;
                }

                // The closing line is always added, so the result always includes both end lines,
                // even when the loop adds none.
                Polyline polyLine2 = new Polyline();
                polyLine2.AddVertexAt(0, GeometryUtility.Point3dTo2d(childEndPoint), 0, 0, 0);
                polyLine2.AddVertexAt(1, GeometryUtility.Point3dTo2d(parentEndPoint), 0, 0, 0);
                offsetLines.Add(polyLine2);
                transaction.Commit();
            }

            return offsetLines;
        }
    }
}
