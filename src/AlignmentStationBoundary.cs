/*
 * Keeps a short line that crosses a Civil 3D alignment at one station, turning station and offset
 * into plan points with the alignment's StationOffset and PointLocation calls inside a
 * transaction. Alignemt must be set before SetStation. Moving the station rebuilds the line at the
 * new station while keeping the offsets of its current ends, then raises StationChanged so
 * listeners can refit their own geometry. SetBoundaryPoint moves one end along the same station.
 * GetIntersectionPoint finds where this boundary's alignment crosses another boundary's alignment,
 * and equality compares the alignment and a fuzzy station.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using BelriRio.Lib;
using System;

namespace BelriRio
{
    public class StationChangedEventArgs : EventArgs
    {
        public StationChangedEventArgs()
        {
        }
    }

    public class AlignmentStationBoundary
    {
        # region Properties
        /// <summary>
        /// The alignment the station boundary is attached to.
        /// </summary>
        public ObjectId Alignemt
        { get; set; }

        /// <summary>
        /// this is the boundary line across the alignment at the station. 
        /// just get station and offset points from this line
        /// </summary>
        public Line Boundary
        { get; private set; }

        /// <summary>
        /// Plan position of the boundary's start point as placed by SetStation;
        /// GetIntersectionPoint measures candidate crossings from it.
        /// </summary>
        public Point2d Location
        { get; private set; }
        #endregion

        #region Station Processing
        public AlignmentStationBoundary()
        {
        }

        /// <summary>
        /// Initialize the station boundary with an alignment and a station
        /// </summary>
        /// <param name="alignmentId">Is the alignment id that the station boundary is attached to.</param>
        /// <param name="station">the station of the boundary on the alignment</param>
        public AlignmentStationBoundary(ObjectId alignmentId, double station)
        {
            // Must come before SetStation, which throws InvalidOperationException while Alignemt
            // is null.
            this.Alignemt = alignmentId;
            this.SetStation(station);
        }

        /// <summary>
        /// Sentinel for a station that has not been set yet; GetStation returns it until a
        /// SetStation call succeeds.
        /// </summary>
        private double boundaryStation = double.MinValue;

        public event EventHandler<StationChangedEventArgs> StationChanged;

        public double GetStation()
        {
            return boundaryStation;
        }

        public void SetStation(double station)
        {
            if (Alignemt.IsNull)
                throw new InvalidOperationException("Alignment not set yet.");
            // An unchanged station returns before any transaction opens, so StationChanged is not
            // raised and the line is not rebuilt.
            if (boundaryStation.FuzzyEqual(station) == true)
                return;
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                var alignment = tr.GetObject(Alignemt, OpenMode.ForRead) as Alignment;
                // Defaults for a first placement: the line runs from the centerline (offset 0) to
                // one unit of offset away.
                double offset1 = 0;
                double offset2 = 1;
                if (Boundary == null)
                {
                    Boundary = new Line();
                }
                else
                {
                    // For an existing line, both ends are projected back to read their offsets;
                    // their stations are discarded. For example, ends at offsets -5 and 12 at
                    // station 100 become offsets -5 and 12 at station 150 after SetStation(150).
                    Point3d firstPt = Boundary.StartPoint;
                    double station1 = 0;
                    alignment.StationOffset(firstPt.X, firstPt.Y, ref station1, ref offset1);
                    Point3d secondPt = Boundary.EndPoint;
                    double station2 = 0;
                    alignment.StationOffset(secondPt.X, secondPt.Y, ref station2, ref offset2);
                }

                double easting1 = 0;
                double northing1 = 0;
                double easting2 = 0;
                double northing2 = 0;
                try
                {
                    // A station outside the alignment's range makes PointLocation throw
                    // PointNotOnEntityException, which is rethrown as ArgumentOutOfRangeException.
                    alignment.PointLocation(station, offset1, ref easting1, ref northing1);
                    alignment.PointLocation(station, offset2, ref easting2, ref northing2);
                }
                catch (Autodesk.Civil.PointNotOnEntityException ex)
                {
                    throw new ArgumentOutOfRangeException("Station out of range.", ex);
                }

                Location = new Point2d(easting1, northing1);
                Point3d secondPoint = new Point3d(easting2, northing2, 0);

                Boundary.StartPoint = Location.Point2dTo3d();
                Boundary.EndPoint = secondPoint;
                // The station is stored only after both points are computed, so a rejected station
                // leaves GetStation unchanged.
                this.boundaryStation = station;
                // Raised after all state is updated, so handlers read the new station, Location
                // and line.
                OnStationChanged(new StationChangedEventArgs());
            }
        }

        /// <summary>
        /// Moves one end of the line to a given point. The point must project onto the current
        /// station by fuzzy comparison, or ArgumentOutOfRangeException is thrown. An offset of zero
        /// or less replaces the start point, and a positive offset replaces the end point.
        /// </summary>
        public void SetBoundaryPoint(Point3d point)
        {
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                var alignment = tr.GetObject(Alignemt, OpenMode.ForRead) as Alignment;
                double station = 0;
                double offset = 0;
                alignment.StationOffset(point.X, point.Y, ref station, ref offset);
                if (station.FuzzyEqual(GetStation()) == true)
                {
                    if (offset.FuzzyLessEqual(0) == true)
                        this.Boundary.StartPoint = point;
                    else
                        Boundary.EndPoint = point;
                }
                else
                    throw new ArgumentOutOfRangeException("point", "The point should in the station of the boundary.");
            }
        }

        /// <summary>
        /// Get the intersection point of two station boundaries.
        /// </summary>
        public Point3d GetIntersectionPoint(AlignmentStationBoundary otherBoundary)
        {
            // Both boundaries must sit on different alignments, because the crossing is computed
            // between the two alignments.
            if (this.Alignemt == otherBoundary.Alignemt)
                throw new ArgumentException("Intersect with station boundary on same alignment.", "otherBoundary");

            Point3d intersetionPoint;
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                var thisAlignemt = tr.GetObject(this.Alignemt, OpenMode.ForRead) as Alignment;
                var otherAlignemt = tr.GetObject(otherBoundary.Alignemt, OpenMode.ForRead) as Alignment;

                Point3dCollection intersectPts = new Point3dCollection();
                // OnBothOperands returns only points that lie on both alignments, with neither one
                // extended.
                thisAlignemt.IntersectWith(otherAlignemt, Autodesk.AutoCAD.DatabaseServices.Intersect.OnBothOperands,
                                        intersectPts, IntPtr.Zero, IntPtr.Zero);

                if (intersectPts.Count == 0)
                    throw new InvalidOperationException("Two alignments are not intersected.");

                // A single crossing is taken as is. With several crossings, the one nearest
                // Location in plan is chosen.
                if (intersectPts.Count == 1)
                {
                    intersetionPoint = intersectPts[0];
                }
                else
                {
                    // To find the nearest one to the boundary line defined
                    Point3d nearestPt = Point3d.Origin;
                    double minDist = double.MaxValue;
                    foreach (var pt in intersectPts)
                    {
                        double dist = Location.GetDistanceTo(((Point3d)pt).Point3dTo2d());
                        // A point replaces the current best only when it is strictly closer by
                        // fuzzy comparison, so ties keep the earlier point. For example, distances
                        // 30, 12 and 12 select the second point.
                        if (minDist.FuzzyGreater(dist) == true)
                        {
                            minDist = dist;
                            nearestPt = (Point3d)pt;
                        }
                    }
                    intersetionPoint = nearestPt;
                }
            }

            return intersetionPoint;
        }
        #endregion

        #region Operators
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return Equals(obj as AlignmentStationBoundary);
        }

        public bool Equals(AlignmentStationBoundary right)
        {
            if (right == null)
                return false;
            if (object.ReferenceEquals(this, right))
                return true;

            // Same alignment id and fuzzy-equal station; the boundary line's end points are not
            // compared.
            return this.Alignemt == right.Alignemt && this.boundaryStation.FuzzyEqual(right.boundaryStation);
        }

        public override int GetHashCode()
        {
            return this.Alignemt.GetHashCode() ^ this.boundaryStation.GetHashCode();
        }
        #endregion
        #region Utilities

        /// <summary>
        /// Subclasses can override this to change or extend how StationChanged is raised.
        /// </summary>
        protected virtual void OnStationChanged(StationChangedEventArgs e)
        {
            if (StationChanged != null)
                StationChanged(this, e);
        }
        #endregion
    }
}
