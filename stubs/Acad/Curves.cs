// Stand-in: curve geometry of the drawing objects (intersections), on the 2D pieces of each curve.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Intersect { OnBothOperands = 0, ExtendThis = 1, ExtendArgument = 2, ExtendBoth = 3 }

    public abstract partial class Entity
    {
        /// <summary>The entity's outline as 2D lines and arcs; extended, a line piece becomes an infinite line.</summary>
        internal virtual IEnumerable<Curve2d> Pieces(bool extend) { return Enumerable.Empty<Curve2d>(); }

        /// <summary>
        /// Only lines, circles, arcs and lightweight polylines yield pieces here; every other
        /// entity yields none, so this stub finds no intersection with, say, an ellipse or spline,
        /// which AutoCAD computes. Every point also comes back at Z 0, where AutoCAD gives the real
        /// 3D point.
        /// </summary>
        public void IntersectWith(Entity entity, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            bool extThis = intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth;
            bool extOther = intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth;
            foreach (var a in Pieces(extThis))
                foreach (var b in entity.Pieces(extOther))
                {
                    var hits = a.IntersectWith(b);
                    if (hits == null) continue;
                    foreach (var h in hits)
                    {
                        var p = new Point3d(h.X, h.Y, 0);
                        if (!points.Cast<Point3d>().Any(q => q.DistanceTo(p) < 1e-8)) points.Add(p);
                    }
                }
        }
        /// <summary>
        /// The projection plane is ignored and the plain overload does the work, unlike AutoCAD,
        /// which projects both curves onto the plane first.
        /// </summary>
        public void IntersectWith(Entity entity, Intersect intersectType, Plane projectionPlane, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        { IntersectWith(entity, intersectType, points, thisGraphicSystemMarker, otherGraphicSystemMarker); }

        internal static Point2d P2(Point3d p) { return new Point2d(p.X, p.Y); }
        internal static Curve2d LinePiece(Point3d a, Point3d b, bool extend) { return extend ? (Curve2d)new Line2d(P2(a), P2(b)) : new LineSegment2d(P2(a), P2(b)); }
    }

    public partial class Line { internal override IEnumerable<Curve2d> Pieces(bool extend) { yield return LinePiece(StartPoint, EndPoint, extend); } }
    public partial class Circle { internal override IEnumerable<Curve2d> Pieces(bool extend) { yield return new CircularArc2d(P2(Center), Radius); } }
    public partial class Arc
    {
        internal override IEnumerable<Curve2d> Pieces(bool extend)
        {
            if (extend) yield return new CircularArc2d(P2(Center), Radius);
            else yield return new CircularArc2d(P2(Center), Radius, StartAngle, StartAngle + TotalAngle, new Vector2d(1, 0), false);
        }
    }
    public partial class Polyline
    {
        internal override IEnumerable<Curve2d> Pieces(bool extend)
        {
            int n = NumberOfSegments;
            for (int i = 0; i < n; i++)
            {
                var a = vertices[i].Point; var b = SegmentEnd(i); double bulge = vertices[i].Bulge;
                if (a.GetDistanceTo(b) < 1e-12) continue;
                if (Math.Abs(bulge) < 1e-12)
                {
                    bool ext = extend && !closed && (i == 0 || i == n - 1);
                    if (ext && n > 1) yield return i == 0 ? (Curve2d)new Ray2d(b, a) : new Ray2d(a, b);
                    else if (ext) yield return new Line2d(a, b);
                    else yield return new LineSegment2d(a, b);
                }
                else yield return new CircularArc2d(a, b, bulge, false);
            }
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Curve
    {
        /// <summary>Makes the curve run the other way.</summary>
        public virtual void ReverseCurve() { var s = StartPoint; StartPoint = EndPoint; EndPoint = s; }
    }
    public partial class Polyline
    {
        public override void ReverseCurve()
        {
            int n = vertices.Count;
            if (n < 2) return;
            var old = vertices.ToList();
            int segs = closed ? n : n - 1;
            for (int i = 0; i < n; i++)
            {
                var v = old[n - 1 - i];
                int segIndex = closed ? ((n - 2 - i) % n + n) % n : n - 2 - i;
                v.Bulge = segIndex >= 0 && segIndex < segs ? -old[segIndex].Bulge : 0;
                vertices[i] = v;
            }
        }
    }
}
