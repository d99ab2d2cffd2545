using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using BelriRio.Lib;
using System;

namespace BelriRio
{
    /// <summary>
    /// Curb return line held as a polyline whose start lies on the in station boundary and whose
    /// end lies on the out boundary. It re-trims or re-extends itself whenever either station
    /// changes.
    /// </summary>
    public class CurbReturnBoundary
    {
        private ObjectId curbReturn;

        public CurbReturnBoundary()
        {
        }

        public CurbReturnBoundary(AlignmentStationBoundary stationBoundaryIn,
                                  ObjectId curbReturn,
                                  AlignmentStationBoundary stationBoundaryOut)
        {
            SetBoundaryCurves(stationBoundaryIn, curbReturn, stationBoundaryOut);
        }

        #region Properties
        public AlignmentStationBoundary StationBoundaryIn
        { get; private set; }

        public AlignmentStationBoundary StationBoundaryOut
        { get; private set; }

        public Polyline Boundary
        { get; private set; }

        public bool HasCurbReturn
        {
            // Two boundaries on one alignment give parallel cross lines, so there is no corner to
            // return around.
            get { return StationBoundaryIn.Alignemt != StationBoundaryOut.Alignemt; }
        }

        public static bool CanCurveTypeAccept(ObjectId curveId)
        {
            if (curveId.IsType(typeof(Polyline)) ||
                curveId.IsType(typeof(Alignment)) ||
                curveId.IsType(typeof(Line)) ||
                curveId.IsType(typeof(Arc)))
                return true;
            return false;
        }

        /// <summary>
        /// Finds the boundary segment crossed by the corner bisector and returns the polyline
        /// parameters at that segment's two ends.
        /// </summary>
        public void GetCurbReturnParameters(out double startParameter, out double endParameter)
        {
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                var stationBoundaryIn = StationBoundaryIn;
                var alignmentIn = tr.GetObject(stationBoundaryIn.Alignemt, OpenMode.ForRead) as Alignment;
                var stationBoundaryOut = StationBoundaryOut;
                var alignmentOut = tr.GetObject(stationBoundaryOut.Alignemt, OpenMode.ForRead) as Alignment;
                // if both boundaries are on the same alignment, there is no curb return
                if (stationBoundaryIn.Alignemt != stationBoundaryOut.Alignemt)
                {
                    // get the intersection between the in and out alignments.
                    Autodesk.AutoCAD.Geometry.Point3d intersection = stationBoundaryIn.GetIntersectionPoint(stationBoundaryOut);
                    // get the East and North coordinates of the in station.
                    double easting = 0;
                    double northing = 0;
                    // use in alignment to get a location at 0 offset
                    alignmentIn.PointLocation(stationBoundaryIn.GetStation(), 0, ref easting, ref northing);
                    Point2d stationPointIn = new Point2d(easting, northing);
                    // get the vector that points to the in station from the intersection
                    Vector2d intToInStation = intersection.Point3dTo2d().GetVectorTo(stationPointIn);
                    // calculate the vector from the in station location to the first vertex.
                    Vector2d statToStartVert = stationPointIn.GetVectorTo(Boundary.StartPoint.Point3dTo2d());
                    // create a segment that combines the in station and intersection
                    LineSegment2d stationToIntLine = new LineSegment2d(intersection.Point3dTo2d(), stationPointIn);
                    // then offset that line to the location of the boundary start point.
                    stationToIntLine.TranslateBy(statToStartVert);

                    // get the boundary to use for the out station id
                    // this calculates a location from the out station without any offsets.
                    alignmentOut.PointLocation(stationBoundaryOut.GetStation(), 0, ref easting, ref northing);
                    // get the station location 2d point
                    Point2d stationPointOut = new Point2d(easting, northing);
                    // get the vector that points to the out station from the intersection.
                    Vector2d intToOutStation = intersection.Point3dTo2d().GetVectorTo(stationPointOut);
                    // calculate the vector from the out station location to the end vertex
                    Vector2d statToEndVert = stationPointOut.GetVectorTo(Boundary.EndPoint.Point3dTo2d());
                    // create a segment that combines the out station location and the intersection
                    LineSegment2d stationOutToIntLine = new LineSegment2d(intersection.Point3dTo2d(), stationPointOut);
                    // offset that segment to the boundary end point, where the second vertex of 
                    // the path is.
                    stationOutToIntLine.TranslateBy(statToEndVert);
                    // new boundaries have been created that line up with the boundary vertices and
                    // with the boundaries made by the out and in stations.
                    var intersections = stationOutToIntLine.IntersectWith(stationToIntLine);
                    // A null result means the shifted segments do not cross. The fallback takes
                    // the start of the segment whose station is farther from its curb end.
                    if (intersections == null)
                    {
                        intersections = new Point2d[1];
                        intersections[0] = statToStartVert.Length > statToEndVert.Length ?
                                                       stationToIntLine.StartPoint : stationOutToIntLine.StartPoint;
                    }
                    if (intersections.Length != 1)
                        throw new SystemException("Should be only one intersection point here!!");
                    // get the single intersection of these two offset segments.
                    Point2d outStationIntersectionOfOffsetSegs = intersections[0];
                    // find the bisecting angle between the two boundary lines.
                    double toOutStation = intToOutStation.Angle;
                    double toInStation = intToInStation.Angle;
                    // keep the two angles within PI of each other before averaging them
                    if (System.Math.Abs(toOutStation - toInStation) > System.Math.PI)
                    {
                        if (toOutStation > toInStation)
                            toInStation += 2 * System.Math.PI;
                        else
                            toOutStation += 2 * System.Math.PI;
                    }
                    // get that average angle
                    double bisectingAngle = (toOutStation + toInStation) * 0.5;
                    // create a vector that has a length 1 and observes that angle
                    Vector2d bisectingVector = Vector2d.XAxis.RotateBy(bisectingAngle);
                    // create a line segment at that location that runs in the right direction
                    LineSegment2d bisectionAtOutStation = new LineSegment2d(outStationIntersectionOfOffsetSegs, bisectingVector);
                    Line bisectionAtOutStationAsLine = new Line(bisectionAtOutStation.StartPoint.Point2dTo3d(),
                                                                bisectionAtOutStation.EndPoint.Point2dTo3d());
                    Point3dCollection currentCtrlIntersections = new Point3dCollection();
                    // find the intersection of that line with the current curb return
                    IntersectionUtils.Intersect2d(Boundary, bisectionAtOutStationAsLine, Intersect.ExtendArgument,
                        out currentCtrlIntersections);
                    // The bisector is extended to meet the boundary, and exactly one hit is
                    // required.
                    if (currentCtrlIntersections.Count != 1)
                        throw new SystemException("Should be only one intersection point here!!");
                    // find where that intersection is in the boundary
                    Point2d currentCtrlIntersection = currentCtrlIntersections[0].Point3dTo2d();
                    int vertInd = this.Boundary.NumberOfVertices;
                    int intersectIndex = -1;
                    // With a zero tolerance the hit must lie exactly on a segment. If none
                    // matches, intersectIndex stays -1 when the segment type is read.
                    double absTol = 0;
                    for (int i = 0; i < vertInd; i++)
                    {
                        if (Boundary.OnSegmentAt(i, currentCtrlIntersection, absTol))
                        {
                            intersectIndex = i;
                            break;
                        }
                    }
                    // get the segment type of the boundary
                    SegmentType segType = Boundary.GetSegmentType(intersectIndex);
                    // get the parameters of the points where the segment starts and ends.
                    switch (segType)
                    {
                        case SegmentType.Line:
                            LineSegment2d lineSeg = Boundary.GetLineSegment2dAt(intersectIndex);
                            startParameter = Boundary.GetParameterAtPoint(lineSeg.StartPoint.Point2dTo3d());
                            endParameter = Boundary.GetParameterAtPoint(lineSeg.EndPoint.Point2dTo3d());
                            break;
                        case SegmentType.Arc:
                            CircularArc2d arc = Boundary.GetArcSegment2dAt(intersectIndex);
                            startParameter = Boundary.GetParameterAtPoint(arc.StartPoint.Point2dTo3d());
                            endParameter = Boundary.GetParameterAtPoint(arc.EndPoint.Point2dTo3d());
                            break;
                        default:
                            throw new ArgumentException("Wrong segment type in curb return!!");
                    }
                }
                else
                {
                    throw new InvalidOperationException("No curb return when in_alignment and " +
                                                        "out_alignment are the same one!");
                }
            }
        }

        /// <summary>
        /// Order matters here. The curve is converted first, then its ends are reversed, extended
        /// or trimmed onto both cross lines, and only after that are the boundaries stored and
        /// subscribed to.
        /// </summary>
        public void SetBoundaryCurves(AlignmentStationBoundary stationBoundaryIn,
                                      ObjectId curbReturn,
                                      AlignmentStationBoundary stationBoundaryOut)
        {
            bool sameParent;
            if (stationBoundaryIn.Alignemt == stationBoundaryOut.Alignemt)
                sameParent = true;
            else
                sameParent = false;

            // set curb return line
            SetCurbReturn(curbReturn);

            Point3dCollection inIntersections;
            // ExtendThis lets the finite boundary line be extended, so a hit means the curb return
            // already crosses that cross line.
            IntersectionUtils.Intersect2d(stationBoundaryIn.Boundary, Boundary, Intersect.ExtendThis, out inIntersections);
            Point3dCollection outIntersections;
            IntersectionUtils.Intersect2d(stationBoundaryOut.Boundary, Boundary, Intersect.ExtendThis, out outIntersections);
            // With no hit on either side, both ends are extended. The direction is fixed first so
            // that the start is extended toward the in station.
            if (inIntersections.Count == 0 && outIntersections.Count == 0)
            {
                // if no intersection found, extend the curb return at both ends
                // To make sure that the StartPoint is the one closer to the first boundary,
                // after extending it.
                CorrectCurbReturnDirection(stationBoundaryIn, true, sameParent);
                // then extend the two ends to the boundary line
                Point2d extendStartPoint = GetCurbReturnExtendPoint(stationBoundaryIn, this.Boundary.StartPoint);
                // Prepending adds a straight segment with zero bulge from the new start point.
                this.Boundary.AddVertexAt(0, extendStartPoint, 0, 0, 0);
                Point2d extendEndPoint = GetCurbReturnExtendPoint(stationBoundaryOut, this.Boundary.EndPoint);
                this.Boundary.AddVertexAt(this.Boundary.NumberOfVertices, extendEndPoint, 0, 0, 0);
            }
            else if (inIntersections.Count == 0)
            {
                // To make sure that the StartPoint is the one closer to the first boundary,
                // after extending it.
                CorrectCurbReturnDirection(stationBoundaryIn, true, sameParent);
                // If no intersection point found on the incoming station boundary line, 
                // extend the start point of the curb reture polyline.
                var extendStartPoint = GetCurbReturnExtendPoint(stationBoundaryIn, this.Boundary.StartPoint);
                // Prepend a new point to curb return line
                this.Boundary.AddVertexAt(0, extendStartPoint, 0, 0, 0);
                // Set the second boundary line with the point on the curb return line
                var newEndPoint = IntersectionUtils.GetNearestPoint2d(stationBoundaryOut.Location, outIntersections);
                // TrimPolyline returns a new polyline, so Boundary is replaced rather than changed
                // in place.
                this.Boundary = IntersectionUtils.TrimPolyline(this.Boundary,
                                                               this.Boundary.StartPoint, newEndPoint);
            }
            else if (outIntersections.Count == 0)
            {
                // To make sure that the StartPoint is the one closer to the first boundary,
                // after extending it.
                CorrectCurbReturnDirection(stationBoundaryOut, false, sameParent);
                // If no intersection point found on the outgoing station boundary line, 
                // extend the end point of the curb reture polyline.
                var extendEndPoint = GetCurbReturnExtendPoint(stationBoundaryOut, this.Boundary.EndPoint);
                // Append a new point to curb return line
                this.Boundary.AddVertexAt(this.Boundary.NumberOfVertices, extendEndPoint, 0, 0, 0);
                // Set the first boundary line with the point on the curb return line
                var newStartPoint = IntersectionUtils.GetNearestPoint2d(stationBoundaryIn.Location, inIntersections);
                this.Boundary = IntersectionUtils.TrimPolyline(this.Boundary,
                                                               newStartPoint, this.Boundary.EndPoint);
            }
            else
            {
                // With several crossings, the one closest to each station location is used.
                var newStartPoint = IntersectionUtils.GetNearestPoint2d(stationBoundaryIn.Location, inIntersections);
                var newEndPoint = IntersectionUtils.GetNearestPoint2d(stationBoundaryOut.Location, outIntersections);
                this.Boundary = IntersectionUtils.TrimPolyline(this.Boundary, newStartPoint, newEndPoint);
            }
            StationBoundaryIn = stationBoundaryIn;
            StationBoundaryOut = stationBoundaryOut;
            StationBoundaryIn.SetBoundaryPoint(this.Boundary.StartPoint);
            StationBoundaryOut.SetBoundaryPoint(this.Boundary.EndPoint);
            // Each call adds handlers again, so calling this more than once on the same boundaries
            // makes the handlers run several times.
            StationBoundaryIn.StationChanged += StationBoundaryIn_StationChanged;
            StationBoundaryOut.StationChanged += StationBoundaryOut_StationChanged;
        }
        #endregion

        #region Utilities
        /// <summary>
        /// The station comes from the boundary and the offset from the curb end. The result is the
        /// point on the station cross line at the same offset as the curb end.
        /// </summary>
        private static Point2d GetCurbReturnExtendPoint(AlignmentStationBoundary stationBoundary,
                                                        Point3d boundaryEnd)
        {
            double station = 0;
            double offset = 0;
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                var alignment = tr.GetObject(stationBoundary.Alignemt, OpenMode.ForRead) as Alignment;
                alignment.StationOffset(boundaryEnd.X, boundaryEnd.Y, ref station, ref offset);

                // Extend the curb return to the boundary station,
                // keeping the offset of the boundary end.
                double east = 0;
                double north = 0;
                alignment.PointLocation(stationBoundary.GetStation(), offset, ref east, ref north);
                return new Point2d(east, north);
            }
        }

        /// <summary>
        /// Make curb return start at station in and end at station out
        /// </summary>
        /// <param name="stationBoundary">the station boundary</param>
        /// <param name="stationIn">indicate if stationBoundary is the scenario of incomming station.</param>
        /// <param name="sameParent">indicate the in and out station boundaries are on the same alignment
        /// which means the boundaries they are going to create are parallel.</param>
        private void CorrectCurbReturnDirection(AlignmentStationBoundary stationBoundary,
                                                bool stationIn, bool sameParent)
        {
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                var boundStartPt = this.Boundary.StartPoint;
                var boundEndPt = this.Boundary.EndPoint;
                var alignment = tr.GetObject(stationBoundary.Alignemt, OpenMode.ForRead) as Alignment;
                double inStation = 0;
                double inOffset = 0;
                bool inStartPoint = true;
                // An end that cannot be projected onto the alignment gets MaxValue, so it loses
                // every nearer or smaller-offset comparison.
                try { alignment.StationOffset(boundStartPt.X, boundStartPt.Y, ref inStation, ref inOffset); }
                catch (Autodesk.Civil.PointNotOnEntityException) { inStation = double.MaxValue; inOffset = double.MaxValue; inStartPoint = false; }
                double outStation = 0;
                double outOffset = 0;
                bool outStartPoint = true;
                try { alignment.StationOffset(boundEndPt.X, boundEndPt.Y, ref outStation, ref outOffset); }
                catch (Autodesk.Civil.PointNotOnEntityException) { outStation = double.MaxValue; outOffset = double.MaxValue; outStartPoint = false; }
                if (inStartPoint == false && outStartPoint == false)
                    throw new InvalidOperationException("Both start and end points of the curb return " +
                        "are not in the station range. Is the station boundary set correctly?");
                // if it is a same parent alignment station boundary situation, 
                // the boundary selected may not have became the conresponding ends as 
                // the station in and station out, for it do not have a curb return
                if (sameParent == true)
                {
                    double boundaryPointStation = stationBoundary.GetStation();
                    double boundaryPointToStartPointDist = System.Math.Abs(inStation - boundaryPointStation);
                    double boundaryPointToEndPointDist = System.Math.Abs(outStation - boundaryPointStation);
                    if (stationIn == true)
                    {
                        // if the not selected ends is closer to the boundary point, then
                        // means this is not the ideal ends assignment, reverse it.
                        if (boundaryPointToStartPointDist > boundaryPointToEndPointDist)
                            this.Boundary.ReverseCurve();
                    }
                    else
                    {
                        if (boundaryPointToStartPointDist < boundaryPointToEndPointDist)
                            this.Boundary.ReverseCurve();
                    }
                }
                else
                // otherwise make the smaller offset point the start point to 
                // meet the station boundary.
                {
                    if (stationIn == true)
                    {
                        // Otherwise the end that lies nearer the alignment at zero offset is taken
                        // as the end to meet the boundary.
                        if (System.Math.Abs(inOffset) > System.Math.Abs(outOffset))
                            this.Boundary.ReverseCurve();
                    }
                    else
                    {
                        if (System.Math.Abs(inOffset) < System.Math.Abs(outOffset))
                            this.Boundary.ReverseCurve();
                    }
                }
            }
        }

        /// <summary>
        /// Lines, arcs, polylines and alignments are all converted to a polyline, so later steps
        /// handle one type only.
        /// </summary>
        private void SetCurbReturn(ObjectId curbReturn)
        {
            if (!CanCurveTypeAccept(curbReturn))
                throw new ArgumentException("only polyline and alignment are accpted.", "curbReturn");

            this.curbReturn = curbReturn;
            Boundary = this.curbReturn.CurveToPolyline();
        }

        /// <summary>
        /// Only the start is re-fitted. A pure extension keeps the old start as a vertex, and that
        /// vertex is not removed.
        /// </summary>
        private void StationBoundaryIn_StationChanged(object sender, StationChangedEventArgs e)
        {
            Point3dCollection inIntersections;
            IntersectionUtils.Intersect2d(StationBoundaryIn.Boundary, Boundary, Intersect.ExtendThis, out inIntersections);
            if (inIntersections.Count == 0)
            {
                var extendStartPoint = GetCurbReturnExtendPoint(StationBoundaryIn, this.Boundary.StartPoint);
                // Prepend a new point to curb return line
                this.Boundary.AddVertexAt(0, extendStartPoint, 0, 0, 0);
            }
            else
            {
                var newStartPoint = IntersectionUtils.GetNearestPoint2d(StationBoundaryIn.Location, inIntersections);
                this.Boundary = IntersectionUtils.TrimPolyline(this.Boundary, newStartPoint, this.Boundary.EndPoint);
            }
            StationBoundaryIn.SetBoundaryPoint(this.Boundary.StartPoint);
        }

        private void StationBoundaryOut_StationChanged(object sender, StationChangedEventArgs e)
        {
            Point3dCollection outIntersections;
            IntersectionUtils.Intersect2d(StationBoundaryOut.Boundary, Boundary, Intersect.ExtendThis, out outIntersections);
            if (outIntersections.Count == 0)
            {
                var extendEndPoint = GetCurbReturnExtendPoint(StationBoundaryOut, this.Boundary.EndPoint);
                // Append a new point to curb return line
                this.Boundary.AddVertexAt(this.Boundary.NumberOfVertices, extendEndPoint, 0, 0, 0);
            }
            else
            {
                var newEndPoint = IntersectionUtils.GetNearestPoint2d(StationBoundaryOut.Location, outIntersections);
                this.Boundary = IntersectionUtils.TrimPolyline(this.Boundary, this.Boundary.StartPoint, newEndPoint);
            }
            StationBoundaryOut.SetBoundaryPoint(this.Boundary.EndPoint);
        }
        #endregion
    }

}
