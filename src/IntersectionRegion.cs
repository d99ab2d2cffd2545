/*
 * Collects station boundary curves and curb return boundary curves around an intersection, then
 * walks them as a chain that alternates between the two kinds by matching endpoints. The walk
 * either only tests whether the chain closes or, through a callback, merges each visited curve
 * into one closed polyline. Both lists need at least three entries before the walk can succeed.
 * FindCurbReturnParents opens a transaction and tries each pair of station boundaries, keeping the
 * first pair whose angular sector, seen from the alignments' intersection point, holds the curb
 * return and every other station boundary.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BelriRio.Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using CivilDb = Autodesk.Civil.DatabaseServices;

namespace BelriRio
{
	public class IntersectionRegion
	{
		#region MeetBoundary delegate

		/// <summary>
		/// Called on each boundary curve in the order LoopBoundaries visits it; passing null makes
		/// the walk a closure test only.
		/// </summary>
		private delegate void MeetBoundary(Curve boundaryCurve);

		#endregion

		#region Constructors

		public IntersectionRegion()
		{
			StationBoundaries = new List<AlignmentStationBoundary>();
			CurbReturnBoundaries = new List<CurbReturnBoundary>();
		}

		#endregion

		#region Properties

		public List<AlignmentStationBoundary> StationBoundaries { get; private set; }
		public List<CurbReturnBoundary> CurbReturnBoundaries { get; private set; }

		#endregion

		#region Methods

		public void SetStationBoundaries(List<AlignmentStationBoundary> stationBoundaries)
		{
			if (stationBoundaries.Count < 3)
			{
				throw new ArgumentOutOfRangeException("Station boundaries should more than 3.");
			}
			// AddRange appends, so a second call adds to the existing entries instead of replacing
			// them.
			StationBoundaries.AddRange(stationBoundaries);
		}

		public void SetCurbReturnBoundaries(List<CurbReturnBoundary> curbReturnBoundaries)
		{
			if (curbReturnBoundaries.Count < 3)
			{
				throw new ArgumentOutOfRangeException("Curb return boundaries should more than 3.");
			}
			CurbReturnBoundaries.AddRange(curbReturnBoundaries);
		}

		public Polyline CreateBoundary()
		{
			Polyline boundary = null;

			// The first visited curve becomes the starting polyline; each later curve is merged
			// in, and the polyline it replaces is disposed.
			MeetBoundary mb = delegate(Curve boundaryCurve)
			{
				if (boundary == null)
				{
					boundary = GeometryUtility.CurveToPolyline(boundaryCurve);
				}
				else
				{
					Polyline p = boundary;
					boundary = IntersectionUtils.MergeCurves(boundary, boundaryCurve);
					p.Dispose();
				}
			};
			bool isLooped = LoopBoundaries(mb);

			// When the loop closes, boundary is not null, because the first station boundary is
			// always fed to the callback first.
			if (isLooped)
			{
				boundary.Closed = true;
				return boundary;
			}

			// A broken chain leaves a partial polyline, which is disposed here; with too few
			// boundaries nothing was built and boundary stays null.
			if (boundary != null)
			{
				boundary.Dispose();
			}
			return null;
		}

		public bool IsValid()
		{
			return IsClosed();
		}

		public bool IsClosed()
		{
			return LoopBoundaries(null);
		}

		public void FindCurbReturnParents(ObjectId curbReturn, out AlignmentStationBoundary stationIn, out AlignmentStationBoundary stationOut)
		{
			if (StationBoundaries.Count < 2)
			{
				throw new InvalidOperationException("Set station boundary more than 2 first.");
			}

			using (var tr = C13NApplication.StartTransaction())
			{
				var c = tr.GetObject(curbReturn, OpenMode.ForRead) as Curve;
				// Only pairs with i < j are tried, and the first pair that passes AreParents wins,
				// with the lower index returned as stationIn.
				for (int i = 0; i < StationBoundaries.Count - 1; i++)
				{
					var sbI = StationBoundaries[i];
					for (int j = i + 1; j < StationBoundaries.Count; j++)
					{
						if (i == j) continue;
						var sbJ = StationBoundaries[j];
						if (AreParents(c, sbI, sbJ))
						{
							stationIn = sbI;
							stationOut = sbJ;
							return;
						}
					}
				}
				// Reached when no pair qualifies; the using block still disposes the transaction.
				throw new ArgumentException("Can't find parent alignments of the curb return.");
			}
		}

		#endregion

		#region Private

		private bool LoopBoundaries(MeetBoundary meetBoundary)
		{
			if (CurbReturnBoundaries.Count < 3 || StationBoundaries.Count < 3)
			{
				return false;
			}

			// The walk starts on the first station boundary and then alternates: curb return,
			// station, curb return and so on.
			if (meetBoundary != null) meetBoundary(StationBoundaries[0].Boundary);

			Point3d startPoint = StationBoundaries[0].Boundary.StartPoint;
			Point3d lastPoint = StationBoundaries[0].Boundary.EndPoint;
			bool isCRB = true;

			do
			{
				if (isCRB)
				{
					Point3d? nextPoint;
					// Either end may match, so curves can run in any direction. For example, S0
					// runs A to B, a curb return runs C to B giving C, and a station boundary with
					// end C gives its other end, until A is reached.
					CurbReturnBoundary cB = FindCurbReturnBoundaryEndWith(lastPoint, out nextPoint);

					if (nextPoint != null)
					{
						if (meetBoundary != null) meetBoundary(cB.Boundary);
						isCRB = false;
						lastPoint = nextPoint.Value;
					}
					else return false;
				}
				else
				{
					Point3d? nextPoint;
					AlignmentStationBoundary sB = FindStationBoundaryEndWith(lastPoint, out nextPoint);

					if (nextPoint != null)
					{
						if (meetBoundary != null) meetBoundary(sB.Boundary);
						isCRB = true;
						lastPoint = nextPoint.Value;
					}
					else return false;
				}

			} while (!(startPoint.IsEqualTo(lastPoint)));

			return true;
		}

		private bool AreParents(Curve curbReturn, AlignmentStationBoundary stationIn, AlignmentStationBoundary stationOut)
		{
			try
			{
				// Boundaries on different alignments must intersect; if they don't,
				// InvalidOperationException is thrown, and the pair is rejected.
				if (stationIn.Alignemt != stationOut.Alignemt)
				{
					stationIn.GetIntersectionPoint(stationOut);
				}
			}
			catch (InvalidOperationException)
			{
				return false;
			}

			Point2d curbReturnCenter = GetCurbReturnCenterPoint(curbReturn, stationIn, stationOut);

			// Every other station boundary must lie strictly inside the angle range spanned by the
			// in and out boundaries; a single one outside rejects the pair.
			foreach (AlignmentStationBoundary sB in StationBoundaries)
			{
				if (sB.Equals(stationIn) || sB.Equals(stationOut)) continue;

				Point2d intersectPoint = GeometryUtility.Point3dTo2d(GetIntersectionPoint(stationIn, stationOut, sB));

				double angleFromIn = GetAngleBetweenPoints(curbReturnCenter, intersectPoint, stationIn.Location);
				double angleFromOut = GetAngleBetweenPoints(curbReturnCenter, intersectPoint, stationOut.Location);
				double angleStartFrom = Math.Min(angleFromIn, angleFromOut);
				double angleEnd = Math.Max(angleFromIn, angleFromOut);

				double angleFromOther = GetAngleBetweenPoints(curbReturnCenter, intersectPoint, sB.Location);

				if (!(angleFromOther > angleStartFrom) || !(angleFromOther < angleEnd))
				{
					return false;
				}
			}

			return true;
		}

		private Point3d GetIntersectionPoint(AlignmentStationBoundary stationIn, AlignmentStationBoundary stationOut, AlignmentStationBoundary stationOther)
		{
			// When in and out share an alignment, the pivot is taken where that alignment meets
			// the other boundary's alignment instead.
			if (stationIn.Alignemt == stationOut.Alignemt)
			{
				if (stationIn.Alignemt == stationOther.Alignemt)
					throw new InvalidOperationException("3 station boundaries lies in 1 alignment is not allowed.");
				return stationIn.GetIntersectionPoint(stationOther);
			}
			else return stationIn.GetIntersectionPoint(stationOut);
		}

		/// <summary>
		/// Returns the counterclockwise angle from direction p to p1 round to direction p to p2,
		/// kept in [0, 2π); for example π/2 minus 3π/2 gives -π, which becomes π.
		/// </summary>
		private double GetAngleBetweenPoints(Point2d p1, Point2d p, Point2d p2)
		{
			Vector2d v1 = p1 - p;
			Vector2d v2 = p2 - p;

			double a = v2.Angle - v1.Angle;
			if (a < 0) return a + Math.PI * 2;
			else return a;
		}

		private Point2d GetCurbReturnCenterPoint(Curve curbReturn, AlignmentStationBoundary stationIn, AlignmentStationBoundary stationOut)
		{
			Point3d pI = GetCurbReturnPoint(curbReturn, stationIn);
			Point3d pO = GetCurbReturnPoint(curbReturn, stationOut);
			double dI = curbReturn.GetDistAtPoint(pI);
			double dO = curbReturn.GetDistAtPoint(pO);
			// Arc-length midpoint between the two meeting points; distances 2 and 10 give a point
			// at 6.
			double d = (dI + dO) / 2;
			return GeometryUtility.Point3dTo2d(curbReturn.GetPointAtDist(d));
		}

		private Point3d GetCurbReturnPoint(Curve curbReturn, AlignmentStationBoundary stationBoundary)
		{
			Point3dCollection ps;
			// ExtendThis extends the station boundary, so a curb return that stops short of it can
			// still produce a hit.
			IntersectionUtils.Intersect2d(stationBoundary.Boundary, curbReturn, Intersect.ExtendThis, out ps);
			using (ps)
			{
				// With no hit, the curb return's own endpoints are used, and the one nearest the
				// station location is chosen.
				if (ps.Count == 0)
				{
					ps.Add(curbReturn.StartPoint);
					ps.Add(curbReturn.EndPoint);
				}
				var p = IntersectionUtils.GetNearestPoint2d(stationBoundary.Location, ps);
				return p;
			}
		}

		private CurbReturnBoundary FindCurbReturnBoundaryEndWith(Point3d point, out Point3d? nextPoint)
		{
			// Returns the first boundary in list order touching the point and sets nextPoint to
			// its opposite end; nextPoint is null when none touches.
			foreach (var cB in CurbReturnBoundaries)
			{
				if (point.IsEqualTo(cB.Boundary.StartPoint))
				{
					nextPoint = cB.Boundary.EndPoint;
					return cB;
				}
				else if (point.IsEqualTo(cB.Boundary.EndPoint))
				{
					nextPoint = cB.Boundary.StartPoint;
					return cB;
				}
			}
			nextPoint = null;
			return null;
		}

		private AlignmentStationBoundary FindStationBoundaryEndWith(Point3d point, out Point3d? nextPoint)
		{
			foreach (var sB in StationBoundaries)
			{
				if (point.IsEqualTo(sB.Boundary.StartPoint))
				{
					nextPoint = sB.Boundary.EndPoint;
					return sB;
				}
				else if (point.IsEqualTo(sB.Boundary.EndPoint))
				{
					nextPoint = sB.Boundary.StartPoint;
					return sB;
				}
			}
			nextPoint = null;
			return null;
		}

		#endregion
	}
}
