/*
 * Holds extension helpers for AutoCAD geometry, with double comparisons built on one absolute
 * tolerance. CurveToPolyline copies a curve into a new polyline outside the database: lines and
 * arcs directly, polylines vertex by vertex, and any other curve by exploding it and chaining the
 * pieces end to end through the same method. The ObjectId overload opens the curve in its own
 * transaction and hands it on.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio
{
    /// <summary>
    /// Geometry helpers shared by the commands: tolerant comparisons of doubles, conversions
    /// between 2D and 3D points, curves as polylines, and readable text orientations.
    /// </summary>
    public static class GeometryUtility
    {
        /// <summary>
        /// Two values closer than this are taken as equal.
        /// </summary>
        public const double Tolerance = 1e-8;

        public static bool FuzzyZero(this double value)
        {
            // Strictly below Tolerance, so a difference of exactly Tolerance counts as not zero.
            return Math.Abs(value) < Tolerance;
        }

        public static bool FuzzyEqual(this double value1, double value2)
        {
            return FuzzyZero(value1 - value2);
        }

        public static bool FuzzyEqual(this double value1, double value2, Autodesk.AutoCAD.Geometry.Tolerance tolerance)
        {
            // Unlike the overloads above, this one uses the caller's EqualPoint and counts a
            // difference equal to it as equal.
            return Math.Abs(value1 - value2) <= tolerance.EqualPoint;
        }

        public static bool FuzzyLess(this double value1, double value2)
        {
            // So 1.0 is not FuzzyLess than 1.0 + 1e-9, as they differ by less than Tolerance.
            return value1 < value2 && !FuzzyEqual(value1, value2);
        }

        public static bool FuzzyLessEqual(this double value1, double value2)
        {
            return value1 < value2 || FuzzyEqual(value1, value2);
        }

        public static bool FuzzyGreater(this double value1, double value2)
        {
            return value1 > value2 && !FuzzyEqual(value1, value2);
        }

        public static bool FuzzyGreaterEqual(this double value1, double value2)
        {
            return value1 > value2 || FuzzyEqual(value1, value2);
        }

        public static Point2d Point3dTo2d(this Point3d point)
        {
            return new Point2d(point.X, point.Y);
        }

        public static Point3d Point2dTo3d(this Point2d point)
        {
            return new Point3d(point.X, point.Y, 0);
        }

        /// <summary>
        /// Turns a text direction that would read upside down (pointing left) by half a turn.
        /// </summary>
        public static Vector3d MakeOrientationReadable(Vector3d orientation)
        {
            double angle = Math.Atan2(orientation.Y, orientation.X);
            // Directions with an angle in (-π/2 + Tolerance, π/2 + Tolerance] are kept: (-1, 0)
            // gives π and becomes (1, 0), (0, -1) gives -π/2 and becomes (0, 1), while (0, 1)
            // gives π/2 and is kept.
            if (angle > Math.PI / 2 + Tolerance || angle <= -Math.PI / 2 + Tolerance)
            {
                return orientation.Negate();
            }
            return orientation;
        }

        /// <summary>
        /// A new polyline (not in the drawing) along a line, an arc, a polyline or an alignment.
        /// </summary>
        public static Polyline CurveToPolyline(this Curve curve)
        {
            Polyline polyline = new Polyline();
            if (curve is Polyline)
            {
                Polyline source = (Polyline)curve;
                for (int i = 0; i < source.NumberOfVertices; i++)
                {
                    polyline.AddVertexAt(i, source.GetPoint2dAt(i), source.GetBulgeAt(i), source.GetStartWidthAt(i), source.GetEndWidthAt(i));
                }
                polyline.Closed = source.Closed;
                polyline.Elevation = source.Elevation;
            }
            else if (curve is Arc)
            {
                Arc arc = (Arc)curve;
                // Arc angles run counter-clockwise from StartAngle to EndAngle; the loop lifts the
                // difference into (0, 2π], so 350° to 10° gives -340°, then 20°.
                double sweep = arc.EndAngle - arc.StartAngle;
                while (sweep <= 0)
                {
                    sweep += 2 * Math.PI;
                }
                // The bulge is the tangent of a quarter of the included angle, positive for
                // counter-clockwise, so 20° gives tan 5° ≈ 0.087.
                polyline.AddVertexAt(0, arc.StartPoint.Point3dTo2d(), Math.Tan(sweep / 4), 0, 0);
                polyline.AddVertexAt(1, arc.EndPoint.Point3dTo2d(), 0, 0, 0);
            }
            else if (!(curve is Line))
            {
                // Other curves (an alignment) are joined from the lines and arcs they explode to
                // (a Civil object explodes to a block of them).
                DBObjectCollection pieces = new DBObjectCollection();
                curve.Explode(pieces);
                // When explode yields a single block reference, that reference is exploded once
                // more and its contents become the pieces.
                if (pieces.Count == 1 && pieces[0] is BlockReference)
                {
                    BlockReference block = (BlockReference)pieces[0];
                    pieces = new DBObjectCollection();
                    block.Explode(pieces);
                }
                foreach (DBObject piece in pieces)
                {
                    using (Polyline part = CurveToPolyline((Curve)piece))
                    {
                        // An arc always runs counter-clockwise, so a piece (the first one too) may
                        // run backwards.
                        if (polyline.NumberOfVertices > 0
                            && Math.Min(part.StartPoint.DistanceTo(polyline.EndPoint), part.EndPoint.DistanceTo(polyline.EndPoint)) > Tolerance
                            && Math.Min(part.StartPoint.DistanceTo(polyline.StartPoint), part.EndPoint.DistanceTo(polyline.StartPoint)) <= Tolerance)
                        {
                            polyline.ReverseCurve();
                        }
                        // A piece that meets the chain's end with its own end point is reversed so
                        // its start lies on the join.
                        if (polyline.NumberOfVertices > 0
                            && part.StartPoint.DistanceTo(polyline.EndPoint) > Tolerance
                            && part.EndPoint.DistanceTo(polyline.EndPoint) <= Tolerance)
                        {
                            part.ReverseCurve();
                        }
                        // A joined piece shares its first vertex with the chain's last one, so
                        // that vertex is skipped and its bulge goes onto the chain's last vertex;
                        // widths of joined pieces become zero.
                        int start = polyline.NumberOfVertices == 0 ? 0 : 1;
                        if (start == 1)
                        {
                            polyline.SetBulgeAt(polyline.NumberOfVertices - 1, part.GetBulgeAt(0));
                        }
                        for (int i = start; i < part.NumberOfVertices; i++)
                        {
                            polyline.AddVertexAt(polyline.NumberOfVertices, part.GetPoint2dAt(i), part.GetBulgeAt(i), 0, 0);
                        }
                    }
                    // Exploded pieces are new objects outside the database, disposed once copied.
                    piece.Dispose();
                }
            }
            else
            {
                polyline.AddVertexAt(0, curve.StartPoint.Point3dTo2d(), 0, 0, 0);
                polyline.AddVertexAt(1, curve.EndPoint.Point3dTo2d(), 0, 0, 0);
            }
            polyline.Layer = curve.Layer;
            return polyline;
        }

        public static Polyline CurveToPolyline(this ObjectId curveId)
        {
            using (Transaction transaction = curveId.Database.TransactionManager.StartTransaction())
            {
                // The result is not database-resident, so it stays usable after the transaction
                // ends; the caller owns and disposes it.
                Polyline polyline = CurveToPolyline((Curve)transaction.GetObject(curveId, OpenMode.ForRead));
                transaction.Commit();
                return polyline;
            }
        }
    }
}
