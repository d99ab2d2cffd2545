/*
 * Computes 2D intersections between AutoCAD curves and uses them to test whether a point lies on
 * or inside a polyline, to join, trim and split polylines, and to collect crossing points with
 * their tangent directions. Most public methods get raw crossings from Intersect2d, drop
 * duplicates with IsKeyPointExist, sort the points by curve parameter and cut the polyline with
 * GetSplitCurves in that order. Containment uses a horizontal ray cast, and the per-segment parity
 * helpers decide how each edge counts. Inputs are first converted to polylines through
 * GeometryUtility.CurveToPolyline. No state is shared between calls because the class is static.
 */
using System;
using System.Collections.Generic;
using BelriRio.Lib;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
namespace BelriRio
{
    /// <summary>
    /// 提供两曲线相交，同一曲线指定点相交的求法
    /// </summary>
    public static class IntersectionUtils
    {
        /// <summary>
        /// 判断 <paramref name="objectId"/> 是否 <paramref name="objectType"/> 或其子类
        /// </summary>
        /// <param name="objectId"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public static bool IsType(this ObjectId objectId, System.Type objectType)
        {
            // IsDerivedFrom walks the runtime class hierarchy, so passing typeof(Curve) also
            // matches derived entity classes. The check reads only the id's class and does not
            // open the object.
            return (objectId.ObjectClass.IsDerivedFrom(RXObject.GetClass(objectType)));
        }

        /// <summary>
        /// 计算两曲线的交点
        /// </summary>
        /// <param name="entity1"></param>
        /// <param name="entity2"></param>
        /// <param name="intersectionPoints"></param>
        public static void Intersect2d(Entity entity1, Entity entity2, Intersect mode, out Point3dCollection intersectionPoints)
        {
            // A default Plane is the XY plane through the origin. IntersectWith projects both
            // entities onto it, so curves at different elevations can still report crossings.
            using (var plane = new Plane())
            {
                // The out collection is created on every call and filled by IntersectWith. The
                // caller owns it, and TrimCurve disposes it.
                intersectionPoints = new Point3dCollection();
                // With Intersect.OnBothOperands, only points lying within both entities are
                // returned. The zero graphics markers make the whole entities take part.
                entity1.IntersectWith(entity2, mode, plane, intersectionPoints, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// 判断点是否在polyline上
        /// </summary>
        /// <param name="point"></param>
        /// <param name="polyline"></param>
        /// <returns></returns>
        public static bool IsPointOnPolyline(Point2d point, Polyline polyline)
        {
            var pointOn2d = new Point2d(point.X, point.Y);
            // One OnSegmentAt test per vertex index. The point counts as on the polyline as soon
            // as any segment reports it.
            for (int i = 0; i < polyline.NumberOfVertices; i++)
            {
                double param = 0.0;
                // The param argument is passed by value, so the parameter found by OnSegmentAt is
                // not used here.
                if (polyline.OnSegmentAt(i, pointOn2d, param))
                {
                    return true;
                }
            }
            // Also reached for a polyline with no vertices.
            return false;
        }

        /// <summary>
        /// 判断点是否在Polygon内
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool IsPointInPolygon(Point2d point, Polyline polyline)
        {
            // Even-odd ray casting only has meaning for a closed boundary, so open polylines are
            // rejected before any geometry is built.
            if (!polyline.Closed)
            {
                throw new ArgumentException("Polyline must be closed.");
            }
            if (polyline.NumberOfVertices == 0)
            {
                throw new ArgumentException("Polyline vertices number must be more than 0.");
            }

            // A point lying exactly on the boundary is reported as not inside.
            if (IsPointOnPolyline(point, polyline))
            {
                return false;
            }

            // The ray runs from the point in the +X direction. The second point only fixes that
            // direction, so the offset of 1 does not limit its reach.
            var rayPoint = new Point2d(point.X + 1, point.Y);
            var rayLine2 = new Ray2d(point, rayPoint);
            // evenOdd flips each time a segment reports an odd crossing, and true at the end means
            // inside. Example: for the square (0,0)-(1,0)-(1,1)-(0,1) and point (0.5,0.5), only
            // the right edge meets the ray. EvenOddCountLine returns true for it, so the result is
            // true.
            bool evenOdd = false;
            for (int i = 0; i < polyline.NumberOfVertices; i++)
            {
                var segtype = polyline.GetSegmentType(i);
                switch (segtype)
                {
                    case SegmentType.Arc:
                        {
                            using (CircularArc2d arc = polyline.GetArcSegment2dAt(i))
                            {
                                // The cast selects the overload taking a linear entity. A null
                                // result is handled as no crossing.
                                var crossPoints = arc.IntersectWith((LinearEntity2d)rayLine2, Tolerance.Global);
                                if (crossPoints != null)
                                {
                                    // Comparing two bools with != acts as XOR, so a true
                                    // contribution toggles the running parity.
                                    evenOdd = (evenOdd != EvenOddCountArc(arc, crossPoints, point));
                                }
                            }
                            break;
                        }
                    case SegmentType.Line:
                        {
                            using (LineSegment2d line = polyline.GetLineSegment2dAt(i))
                            {
                                var crossPoints = line.IntersectWith((LinearEntity2d)rayLine2, Tolerance.Global);
                                if (crossPoints != null)
                                {
                                    // Same toggling as the arc case, using the line helper's
                                    // vertex rule.
                                    evenOdd = (evenOdd != EvenOddCountLine(line, crossPoints, point));
                                }
                            }
                            break;
                        }
                    // Segment types other than arc and line add nothing to the parity.
                    default:
                        break;
                }
            }
            return evenOdd;
        }

        /// <summary>
        /// 合并两条曲线
        /// </summary>
        /// <param name="curve1"></param>
        /// <param name="curve2"></param>
        /// <returns></returns>
        public static Polyline MergeCurves(Curve curve1, Curve curve2)
        {
            // The polyline made from curve1 becomes the returned result. The caller owns it, while
            // the second converted curve is disposed when the using block ends.
            Polyline mergedCurve = GeometryUtility.CurveToPolyline(curve1);
            using (Polyline tempCurveForJoin = GeometryUtility.CurveToPolyline(curve2))
            {
                // Elevation is zeroed on both so their endpoints are compared and joined in the
                // same plane whatever their original heights.
                mergedCurve.Elevation = 0;
                tempCurveForJoin.Elevation = 0;

                // The four branches orient both polylines so that mergedCurve ends where
                // tempCurveForJoin starts. Example: if both start at the same point, mergedCurve
                // is reversed so that shared point becomes its end.
                if (mergedCurve.StartPoint == tempCurveForJoin.StartPoint)
                {
                    mergedCurve.ReverseCurve();
                }
                else if (mergedCurve.StartPoint == tempCurveForJoin.EndPoint)
                {
                    mergedCurve.ReverseCurve();
                    tempCurveForJoin.ReverseCurve();
                }
                else if (mergedCurve.EndPoint == tempCurveForJoin.StartPoint)
                {
                }
                else if (mergedCurve.EndPoint == tempCurveForJoin.EndPoint)
                {
                    tempCurveForJoin.ReverseCurve();
                }
                else
                {
                    // The result is disposed before throwing, because on failure it is never
                    // returned.
                    mergedCurve.Dispose();
                    throw new InvalidOperationException("Two polyline not connected.");
                }

                // Vertices are appended one by one at the end of mergedCurve, and CopyVertex keeps
                // each bulge and width.
                for (int i = 0; i < tempCurveForJoin.NumberOfVertices; i++)
                {
                    CopyVertex(tempCurveForJoin, i, mergedCurve, mergedCurve.NumberOfVertices);
                }
                return mergedCurve;
            }

        }


        /// <summary>
        /// 从长线条上剪切线条
        /// </summary>
        /// <param name="boundary"></param>
        /// <param name="curve"></param>
        /// <returns></returns>
        public static List<Polyline> TrimCurve(Polyline boundary, Curve curve)
        {
            // The converted copy is disposed on exit. The returned pieces come from GetSplitCurves
            // or Clone and do not depend on it.
            using (Polyline curveCvt = GeometryUtility.CurveToPolyline(curve))
            {
                Point3dCollection intersectPts;
                IntersectionUtils.Intersect2d(curveCvt, boundary, Intersect.OnBothOperands, out intersectPts);
                using (intersectPts)
                {
                    var sortedPts = new SortedDictionary<double, Point3d>();
                    foreach (Point3d pt in intersectPts)
                    {
                        // Crossings at the curve's own ends are skipped because cutting there
                        // would not divide the curve.
                        if (pt.IsEqualTo(curveCvt.StartPoint, Tolerance.Global) || pt.IsEqualTo(curveCvt.EndPoint, Tolerance.Global))
                        {
                            continue;
                        }
                        double param;
                        try
                        {
                            // GetParameterAtPoint throws for a point that is not on the curve. A
                            // crossing found only through the projection plane can be such a
                            // point, and it is skipped.
                            param = curveCvt.GetParameterAtPoint(pt);
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception)
                        {
                            continue;
                        }
                        try
                        {
                            // SortedDictionary.Add throws on an existing key, so a second crossing
                            // at the same parameter is dropped. The keys stay in ascending
                            // parameter order, which is the order the split points are then passed
                            // in.
                            sortedPts.Add(param, pt);
                        }
                        catch (System.ArgumentException)
                        {
                            continue;
                        }
                    }
                    // With no crossings this yields a single clone of the whole curve.
                    var splitCurves = GetSplittedCurves(curveCvt, sortedPts);
                    // Pieces whose midpoint falls outside the closed boundary are disposed in
                    // place but stay in the list. The boundary must be closed, because
                    // IsPointInPolygon throws otherwise.
                    DisposeOutsideSegments(curveCvt, boundary, splitCurves);

                    var validSplitCurves = new List<Polyline>();
                    foreach (var sp in splitCurves)
                    {
                        // IsDisposed is the only marker of which pieces were rejected, so this
                        // filter must run after DisposeOutsideSegments.
                        if (!sp.IsDisposed)
                        {
                            validSplitCurves.Add(sp);
                        }
                    }

                    return validSplitCurves;
                }
            }


        }

        /// <summary>
        /// 计算多线段的交点
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static List<Point3d> GetIntersectPoints(List<Polyline> lines)
        {
            // Gathers every line's endpoints plus all pairwise crossings as key points, kept
            // unique by exact Point3d.Equals.
            List<Point3d> crossPoints = new List<Point3d>();
            int intUbound = lines.Count;
            // The loops visit each unordered pair once (j > i), so n lines need n(n-1)/2
            // intersection calls. The last line's endpoints are added after the loop.
            for (int i = 0; i < intUbound - 1; i++)
            {
                Polyline polyline1 = lines[i];
                if (!IsKeyPointExist(crossPoints, polyline1.StartPoint))
                {
                    crossPoints.Add(polyline1.StartPoint);
                }
                if (!IsKeyPointExist(crossPoints, polyline1.EndPoint))
                {
                    crossPoints.Add(polyline1.EndPoint);
                }
                for (int j = i + 1; j < intUbound; j++)
                {
                    Polyline polyline2 = lines[j];
                    Point3dCollection intersectPoints;
                    IntersectionUtils.Intersect2d(polyline1, polyline2, Intersect.OnBothOperands, out intersectPoints);
                    foreach (Point3d point in intersectPoints)
                    {
                        if (!IsKeyPointExist(crossPoints, point))
                        {
                            crossPoints.Add(point);
                        }

                    }
                }
            }
            // For an empty list this index is -1 and the list indexer throws. For a single line,
            // the loop is skipped and only its two endpoints are returned.
            Polyline lastPolyline = lines[lines.Count - 1];
            if (!IsKeyPointExist(crossPoints, lastPolyline.StartPoint))
            {
                crossPoints.Add(lastPolyline.StartPoint);
            }
            if (!IsKeyPointExist(crossPoints, lastPolyline.EndPoint))
            {
                crossPoints.Add(lastPolyline.EndPoint);
            }
            return crossPoints;
        }

        /// <summary>
        /// 区分曲线方向
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static List<Polyline> GetIntersectLines(List<Polyline> lines)
        {
            // Cuts each line at every key point lying on it and returns straight two-vertex pieces
            // between neighbouring points. Arc segments therefore become chords.
            var result = new List<Polyline>();
            var points = IntersectionUtils.GetIntersectPoints(lines);
            foreach (var line in lines)
            {
                var pointsOn = new List<Point3d>();
                foreach (var pt in points)
                {
                    // A key point is kept for this line only if OnSegmentAt places it on one of
                    // the line's segments.
                    if (IntersectionUtils.IsPointOnPolyline(GeometryUtility.Point3dTo2d(pt), line) &&
                        !IsKeyPointExist(pointsOn, pt))
                    {
                        pointsOn.Add(pt);
                    }
                }

                var sortedParams = new SortedList<double, Point3d>();
                foreach (var pt in pointsOn)
                {
                    var p = line.GetParameterAtPoint(pt);
                    // SortedList keeps the points in increasing parameter order along the line.
                    // Example: for a line from (0,0) to (10,0) with key points at x = 0, 4 and 10,
                    // the pieces are 0–4 and 4–10.
                    sortedParams.Add(p, pt);
                }
                var sortedPts = sortedParams.Values;
                for (int i = 0; i < sortedPts.Count - 1; i++)
                {
                    var lineSeg = new Polyline();
                    lineSeg.AddVertexAt(0, GeometryUtility.Point3dTo2d(sortedPts[i]), 0.0, 0.0, 0.0);
                    lineSeg.AddVertexAt(1, GeometryUtility.Point3dTo2d(sortedPts[i + 1]), 0.0, 0.0, 0.0);
                    // Zero-length pieces, which come from points that coincide within tolerance,
                    // are left out.
                    if (!lineSeg.Length.FuzzyZero() && !lineSeg.Closed)
                    {
                        result.Add(lineSeg);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取切点的切线方向，点指向方向
        /// </summary>
        /// <param name="polyline"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static double GetPointAngle(Polyline polyline, Point3d point)
        {
            // Measures a short chord starting at the point along the curve and returns its angle,
            // which approximates the tangent direction at that point.
            var distance = polyline.GetDistAtPoint(point);
            // The chord is 0.01% of the curve length. Example: for a length of 100, a point at
            // distance 30 gives the chord from 30 to 30.01.
            var minLen = polyline.Length * 0.0001;
            var newDistance = 0.0;
            var anotherDistance = 0.0;
            // At the exact end point, no curve remains ahead, so the chord is taken backwards from
            // 99.99 to 100 in that example. It still points in the curve's direction of travel.
            if (point.Equals(polyline.EndPoint))
            {
                newDistance = distance - minLen;
                anotherDistance = distance;
            }
            else
            {
                newDistance = distance;
                anotherDistance = distance + minLen;
            }
            // Clamping keeps both distances in 0..Length, because GetPointAtDist rejects values
            // outside the curve.
            if(newDistance.FuzzyLess(0))
            {
                newDistance = 0.0;
            }
            if (anotherDistance.FuzzyGreater(polyline.Length))
            {
                anotherDistance = polyline.Length;
            }
            var pt1 = polyline.GetPointAtDist(newDistance);
            var pt2 = polyline.GetPointAtDist(anotherDistance);
            var tempLine = new Line(pt1, pt2);
            // Line.Angle is measured in the XY plane, in radians from the +X axis.
            return tempLine.Angle;
        }

        /// <summary>
        /// 点是否在集合中
        /// </summary>
        /// <param name="pointDictionary"></param>
        /// <param name="pointForCheck"></param>
        /// <returns></returns>
        public static bool IsKeyPointExist(Dictionary<Point3d, double> pointDictionary, Point3d pointForCheck)
        {
            // A linear scan comparing each key with Point3d.Equals. Cost grows with the dictionary
            // size.
            foreach (var key in pointDictionary.Keys)
            {
                if (key.Equals(pointForCheck))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 点是否在集合中
        /// </summary>
        /// <param name="listPoints"></param>
        /// <param name="pointForCheck"></param>
        /// <returns></returns>
        public static bool IsKeyPointExist(List<Point3d> listPoints, Point3d pointForCheck)
        {
            // Same linear Equals scan over a list. Callers use it to keep point lists free of
            // duplicates.
            foreach (var p in listPoints)
            {
                if (p.Equals(pointForCheck))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取交点及其方向
        /// </summary>
        /// <param name="lineLocateIds"></param>
        /// <param name="lineIntersectIds"></param>
        /// <returns></returns>
        public static Dictionary<Point3d, double> GetIntersectPoints(ObjectId[] lineLocateIds, ObjectId[] lineIntersectIds)
        {
            var result = new Dictionary<Point3d, double>();
            var lineLocates = new List<Polyline>();
            var lineIntersects = new List<Polyline>();
            // The polylines are built in the same order as the ids, so lineLocates[i] matches
            // lineLocateIds[i] in the loop below.
            foreach (var id in lineLocateIds)
            {
                lineLocates.Add(GeometryUtility.CurveToPolyline(id));
            }
            foreach (var id in lineIntersectIds)
            {
                lineIntersects.Add(GeometryUtility.CurveToPolyline(id));
            }
            int lineCount1 = lineLocates.Count;
            int lineCount2 = lineIntersects.Count;
            for (int i = 0; i < lineCount1; i++)
            {
                var linesLocate = new List<Polyline>();
                var others = new List<Polyline>();
                linesLocate.Add(lineLocates[i]);
                for (int j = 0; j < lineCount2; j++)
                {
                    // An id present in both arrays is left out of its own "others" list, so a
                    // curve is never intersected with itself.
                    if (!lineLocateIds[i].Equals(lineIntersectIds[j]))
                    {
                        others.Add(lineIntersects[j]);
                    }
                }
                var temp = IntersectionUtils.GetIntersectPoints(linesLocate, others);
                foreach (var p in temp.Keys)
                {
                    // When several locate lines share a crossing point, the angle from the first
                    // one processed is kept.
                    if (!IsKeyPointExist(result, p))
                    {
                        result.Add(p, temp[p]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取交点及其方向
        /// </summary>
        /// <param name="linesLocate"></param>
        /// <param name="linesIntersect"></param>
        /// <returns></returns>
        public static Dictionary<Point3d, double> GetIntersectPoints(List<Polyline> linesLocate, List<Polyline> linesIntersect)
        {
            var result = new Dictionary<Point3d, double>();
            int lineCount1 = linesLocate.Count;
            int lineCount2 = linesIntersect.Count;
            for (int i = 0; i < lineCount1; i++)
            {
                var polyline1 = linesLocate[i];
                for (int j = 0; j < lineCount2; j++)
                {
                    var polyline2 = linesIntersect[j];
                    Point3dCollection intersectPoints;
                    IntersectionUtils.Intersect2d(polyline1, polyline2, Intersect.OnBothOperands, out intersectPoints);
                    foreach (Point3d point in intersectPoints)
                    {
                        // Points that OnSegmentAt does not place on polyline1 are skipped, because
                        // GetPointAngle measures distance along polyline1. A point already
                        // recorded keeps its first angle.
                        if (IsKeyPointExist(result, point) || !IsPointOnPolyline(GeometryUtility.Point3dTo2d(point), polyline1))
                        {
                            continue;
                        }
                        // The stored angle is the direction of the locate line at the crossing,
                        // not of the line it crosses.
                        result.Add(point, GetPointAngle(polyline1, point));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取打断后的断面线
        /// </summary>
        /// <param name="lineLocateIds"></param>
        /// <param name="lineIntersectIds"></param>
        /// <returns></returns>
        public static List<Polyline> GetIntersectLines(ObjectId[] lineLocateIds, ObjectId[] lineIntersectIds)
        {
            var result = new List<Polyline>();
            var lineLocates = new List<Polyline>();
            var lineIntersects = new List<Polyline>();
            foreach (var id in lineLocateIds)
            {
                // The same id-to-polyline pairing as in GetIntersectPoints. Results for each
                // locate line are appended without removing duplicates.
                lineLocates.Add(GeometryUtility.CurveToPolyline(id));
            }
            foreach (var id in lineIntersectIds)
            {
                lineIntersects.Add(GeometryUtility.CurveToPolyline(id));
            }

            int lineCount1 = lineLocates.Count;
            int lineCount2 = lineIntersects.Count;
            for (int i = 0; i < lineCount1; i++)
            {
                var linesLocate = new List<Polyline>();
                var others2 = new List<Polyline>();
                linesLocate.Add(lineLocates[i]);
                for (int j = 0; j < lineCount2; j++)
                {
                    // A curve whose id appears in both arrays is not used to cut itself.
                    if (!lineLocateIds[i].Equals(lineIntersectIds[j]))
                    {
                        others2.Add(lineIntersects[j]);
                    }
                }
                result.AddRange(IntersectionUtils.GetIntersectLines(linesLocate, others2));
            }
            return result;
        }

        /// <summary>
        /// 获取打断后的断面线
        /// </summary>
        /// <param name="linesLocate"></param>
        /// <param name="linesIntersect"></param>
        /// <returns></returns>
        public static List<Polyline> GetIntersectLines(List<Polyline> linesLocate, List<Polyline> linesIntersect)
        {
            var result = new List<Polyline>();
            int lineCount1 = linesLocate.Count;
            int lineCount2 = linesIntersect.Count;
            for (int i = 0; i < lineCount1; i++)
            {
                var polyline1 = linesLocate[i];
                var crossPoints = new List<Point3d>();
                for (int j = 0; j < lineCount2; j++)
                {
                    var polyline2 = linesIntersect[j];
                    Point3dCollection intersectPoints;
                    IntersectionUtils.Intersect2d(polyline1, polyline2, Intersect.OnBothOperands, out intersectPoints);
                    foreach (Point3d point in intersectPoints)
                    {
                        if (IsKeyPointExist(crossPoints, point))
                        {
                            continue;
                        }
                        crossPoints.Add(point);
                    }
                }
                // With no crossings, the whole locate polyline is returned as it is, if it is open
                // and has length. This puts the input object itself in the result.
                if (crossPoints.Count == 0)
                {
                    if (!polyline1.Length.FuzzyZero() && !polyline1.Closed)
                    {
                        result.Add(polyline1);
                    }
                    continue;
                }

                var sortedParams = new SortedList<double, Point3d>();
                foreach (var pt in crossPoints)
                {
                    var p = polyline1.GetParameterAtPoint(pt);
                    // SortedList.Add throws if two distinct crossings map to the same parameter.
                    sortedParams.Add(p, pt);
                }
                var sortedPts = sortedParams.Values;
                var sortedCollection = new Point3dCollection();
                foreach (var pt in sortedParams.Values)
                {
                    sortedCollection.Add(pt);
                }
                // The split points are passed in increasing parameter order. GetSplitCurves
                // returns the pieces between them, including the pieces before the first point and
                // after the last.
                var splitLines = polyline1.GetSplitCurves(sortedCollection);
                foreach (Polyline p in splitLines)
                {
                    if (!polyline1.Length.FuzzyZero() && !p.Closed)
                    {
                        result.Add(p);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 裁剪多段线
        /// </summary>
        /// <param name="polyline"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public static Polyline TrimPolyline(Polyline polyline, Point3d startPoint, Point3d endPoint)
        {
            // The keys hold each point's parameter on whichever polyline will finally be split, so
            // both points must be measured on that same polyline.
            var sortedParams = new SortedDictionary<double, Point3d>();
            // AddParamPolyline returns null when startPoint already lies on the polyline.
            // Otherwise it returns a copy extended with a straight segment out to startPoint.
            var newLine = AddParamPolyline(polyline, startPoint, sortedParams);
            Polyline newLine2;
            if (newLine == null)
            {
                // Extending for endPoint can change the direction and parameters of the polyline.
                // The start parameter is therefore dropped and measured again on the extended
                // line, or on the original if no extension was needed.
                sortedParams.Clear();
                newLine2 = AddParamPolyline(polyline, endPoint, sortedParams);
                AddParamPolyline(newLine2 ?? polyline, startPoint, sortedParams);
            }
            else
            {
                newLine2 = AddParamPolyline(newLine, endPoint, sortedParams);
            }
            // The split uses the most extended polyline available, in the order newLine2, then
            // newLine, then the original.
            var lineForSplit = newLine2;
            if (lineForSplit == null)
            {
                lineForSplit = newLine;
            }
            if (lineForSplit == null)
            {
                lineForSplit = polyline;
            }

            var col = new Point3dCollection();
            foreach (var p in sortedParams.Values)
            {
                col.Add(p);
            }
            Polyline result = null;
            bool isFound = false;
            // The pieces are tested in the order GetSplitCurves returns them. Only the first piece
            // whose two ends are exactly the requested points is kept.
            var splitLines = lineForSplit.GetSplitCurves(col);
            foreach (DBObject sp in splitLines)
            {
                var p = sp as Polyline;
                if (!isFound)
                {
                    // EndWith may reverse the piece in place, so the result always runs from
                    // startPoint to endPoint. If no piece matches, null is returned.
                    if (EndWith(p, startPoint, endPoint))
                    {
                        isFound = true;
                        result = p;
                    }
                    else
                    {
                        p.Dispose();
                    }
                }
                else
                {
                    p.Dispose();
                }
            }

            // The temporary extended polylines are disposed here, while the caller's polyline is
            // never disposed.
            if (newLine2 != null)
            {
                newLine2.Dispose();
            }
            if (newLine != null)
            {
                newLine.Dispose();
            }

            return result;
        }

        public static Point3d GetNearestPoint2d(Point2d basePoint, Point3dCollection points)
        {
            // The distance is measured in XY only, but the original 3D point is returned.
            if (points.Count == 0)
            {
                throw new ArgumentException("Must input 1 or more than 1 point.", "points");
            }
            if (points.Count == 1)
            {
                return points[0];
            }
            Point3d p = points[0];
            double minDis = Double.MaxValue;
            foreach (Point3d point in points)
            {
                var disToBasePoint = basePoint.GetDistanceTo(GeometryUtility.Point3dTo2d(point));
                // A point replaces the current best only when it is closer by more than the
                // tolerance, so ties keep the earlier point. Example: at distances 5, 3 and 3, the
                // first point at distance 3 is returned.
                if (!disToBasePoint.FuzzyLess(minDis))
                {
                    continue;
                }
                p = point;
                minDis = disToBasePoint;
            }
            return p;
        }

        #region private functions


        /// <summary>
        /// 曲线端点是否为指定的两点
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        private static bool EndWith(Curve curve, Point3d startPoint, Point3d endPoint)
        {
            // The curve is accepted with its ends in either order.
            if (curve.StartPoint == startPoint && curve.EndPoint == endPoint)
            {
                return true;
            }

            if (curve.EndPoint == startPoint && curve.StartPoint == endPoint)
            {
                // The curve is reversed in place so that it then runs from startPoint to endPoint.
                // The caller's object is changed.
                curve.ReverseCurve();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 复制一个点带凸度的点
        /// </summary>
        /// <param name="sourcePline"></param>
        /// <param name="sourceIndex"></param>
        /// <param name="destPline"></param>
        /// <param name="destIndex"></param>
        private static void CopyVertex(Polyline sourcePline, int sourceIndex, Polyline destPline, int destIndex)
        {
            // The bulge stored at a vertex describes the arc to the next vertex, so copying it
            // with the point keeps arc segments intact.
            var pt = sourcePline.GetPoint2dAt(sourceIndex);
            var bulge = sourcePline.GetBulgeAt(sourceIndex);
            var stWidth = sourcePline.GetStartWidthAt(sourceIndex);
            var edWidth = sourcePline.GetEndWidthAt(sourceIndex);
            destPline.AddVertexAt(destIndex, pt, bulge, stWidth, edWidth);
        }

        /// <summary>
        /// 判断点是否在弧线一侧
        /// </summary>
        /// <param name="arc"></param>
        /// <param name="crossPoints"></param>
        /// <param name="checkPoint"></param>
        /// <returns></returns>
        private static bool EvenOddCountArc(CircularArc2d arc, Point2d[] crossPoints, Point2d checkPoint)
        {
            // With one crossing, the result says whether this arc changes inside/outside parity.
            if (crossPoints.Length == 1)
            {
                bool evenOdd = false;
                // When the ray passes through an arc endpoint, only the ends lying strictly below
                // the ray count. Two adjacent segments meeting at that vertex then toggle once in
                // total when the boundary crosses the ray, and zero or two times when it only
                // touches it.
                if (arc.StartPoint.Y == checkPoint.Y || arc.EndPoint.Y == checkPoint.Y)
                {
                    if (arc.StartPoint.Y < checkPoint.Y)
                    {
                        evenOdd = !evenOdd;
                    }
                    if (arc.EndPoint.Y < checkPoint.Y)
                    {
                        evenOdd = !evenOdd;
                    }
                }
                else if (Math.Abs(arc.Center.Y - crossPoints[0].Y).FuzzyEqual(arc.Radius, Tolerance.Global))
                {
                    evenOdd = false;
                }
                else
                {
                    evenOdd = true;
                }
                return evenOdd;
            }

            return EvenOddCountCommon(arc, crossPoints, checkPoint);
        }

        /// <summary>
        /// 判断点是否在直线一侧
        /// </summary>
        /// <param name="line"></param>
        /// <param name="crossPoints"></param>
        /// <param name="checkPoint"></param>
        /// <returns></returns>
        private static bool EvenOddCountLine(LineSegment2d line, Point2d[] crossPoints, Point2d checkPoint)
        {
            // With one crossing, count the ends lying strictly below the ray. Example: the edge
            // (1,0)-(1,1) against a ray at y = 0.5 has only its start below, so it returns true.
            // If the ray hits a vertex at y = 0.5 with neighbours at 0 and 1, the two edges give
            // true and false, so the crossing counts once.
            if (crossPoints.Length == 1)
            {
                bool evenOdd = false;
                if (line.StartPoint.Y < checkPoint.Y)
                {
                    evenOdd = !evenOdd;
                }
                if (line.EndPoint.Y < checkPoint.Y)
                {
                    evenOdd = !evenOdd;
                }
                return evenOdd;
            }

            return EvenOddCountCommon(line, crossPoints, checkPoint);
        }

        private static bool EvenOddCountCommon(Curve2d curve, Point2d[] crossPoints, Point2d checkPoint)
        {
            bool result;
            // Two crossings on one segment cancel each other, so zero, one or two points all give
            // false here. More than two points throws.
            if (crossPoints.Length == 0)
            {
                result = false;
            }
            else if (crossPoints.Length == 1)
            {
                result = false;
            }
            else if (crossPoints.Length == 2)
            {
                result = false;
            }
            else
            {
                throw new ArgumentException("Arc(line)-ray can't intersect with more than 2 point.", "crossPoints");
            }
            return result;
        }


        /// <summary>
        /// 获取裁剪后的多段线集合
        /// </summary>
        /// <param name="polylineForTrim"></param>
        /// <param name="curvePoints"></param>
        /// <returns></returns>
        private static List<Polyline> GetSplittedCurves(Polyline polylineForTrim, SortedDictionary<double, Point3d> curvePoints)
        {
            var lines = new List<Polyline>();
            // With no split points, a clone is returned, so the caller always gets objects
            // separate from the input.
            if (curvePoints.Count == 0)
            {
                lines.Add(polylineForTrim.Clone() as Polyline);
            }
            else
            {
                using (var points = new Point3dCollection())
                {
                    foreach (var val in curvePoints.Values)
                    {
                        points.Add(val);
                    }
                    // The split points are in ascending parameter order, as GetSplitCurves needs.
                    // Only Polyline pieces are kept.
                    using (var dbCollection = polylineForTrim.GetSplitCurves(points))
                    {
                        foreach (DBObject o in dbCollection)
                        {
                            var curve = o as Polyline;
                            if (curve != null)
                            {
                                lines.Add(curve);
                            }
                        }
                    }
                }
            }
            return lines;
        }


        private static void DisposeOutsideSegments(Polyline polylineForTrim, Polyline boundary, List<Polyline> subPolylines)
        {
            foreach (var p in subPolylines)
            {
                var startPt = p.StartParam;
                var endPt = p.EndParam;
                // The midpoint is taken by parameter rather than by length. A piece lying between
                // two crossings is wholly inside or wholly outside the boundary, so one sample
                // point decides it.
                var midParam = (startPt + endPt) / 2;
                var midPt = p.GetPointAtParameter(midParam);
                var pt = GeometryUtility.Point3dTo2d(midPt);
                bool outsideBoundary = !IsPointInPolygon(pt, boundary);
                if (outsideBoundary)
                {
                    // The using block disposes the outside piece and continue moves on to the next
                    // one. The piece stays in the list, and the caller filters it out through
                    // IsDisposed.
                    using (p)
                    {
                        continue;
                    }
                }
            }
        }


        private static Polyline AddParamPolyline(Polyline polyline, Point3d point, SortedDictionary<double, Point3d> sortedParameters)
        {
            Polyline newLine = null;
            double param;
            try
            {
                // GetParameterAtPoint throws when the point is not on the polyline. In that case
                // the polyline is extended to reach the point.
                param = polyline.GetParameterAtPoint(point);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                // The straight extension is joined to whichever end of the polyline is nearer to
                // the point.
                var dist1 = point.DistanceTo(polyline.StartPoint);
                var dist2 = point.DistanceTo(polyline.EndPoint);
                Point3d point2;
                if (dist1 < dist2)
                {
                    point2 = polyline.StartPoint;
                }
                else
                {
                    point2 = polyline.EndPoint;
                }
                using (var line = new Line(point, point2))
                {
                    // MergeCurves orients the result to start at the new point, so its parameter
                    // there is 0. Example: near the start, the line runs point→start and is joined
                    // unreversed. Near the end, the polyline is reversed and the result runs
                    // point→end→start.
                    newLine = MergeCurves(line, polyline);
                    param = newLine.GetParameterAtPoint(point);
                }
            }
            // Add throws if the key already exists, for example when both requested points give
            // the same parameter.
            sortedParameters.Add(param, point);
            return newLine;
        }

        #endregion
    }
}
