// Stand-in: making alignments through Civil's COM API — a new alignment in the drawing (siteless or
// in a site) and its pieces: fixed tangents, fixed arcs, and free arcs fitted between two tangents.
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AECC.Interop.Land;
using CivilDb = Autodesk.Civil.DatabaseServices;

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccAlignments { AeccAlignment Add(string name, string layer, object style, object labelStyleSet); }
    public partial interface IAeccAlignmentEntities
    {
        AeccAlignmentTangent AddFixedLine1(object startPoint, object endPoint);
        AeccAlignmentArc AddFixedCurve6(object startPoint, object endPoint, double radius, bool isClockwise);
        AeccAlignmentArc AddFreeCurve2(int previousEntityId, int nextEntityId, object passThroughPoint);
    }
}

namespace Autodesk.AutoCAD.Interop
{
    partial class AlignmentsCom
    {
        readonly Database db;
        readonly ObjectId siteId;
        public AlignmentsCom(Func<System.Collections.Generic.IEnumerable<CivilDb.Alignment>> items, Database db, ObjectId siteId) : this(items) { this.db = db; this.siteId = siteId; }

        /// <summary>A new empty alignment in model space, on its layer (made when missing), with the named style. The stand-in's alignments carry no labels, so the label set is not kept.</summary>
        public AeccAlignment Add(string name, string layer, object style, object labelStyleSet)
        {
            if (db.Objects.OfType<CivilDb.Alignment>().Any(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("An alignment named " + name + " already exists.");
            if (!db.Layers.Has(layer)) db.Layers.Add(new LayerTableRecord { Name = layer });
            var alignment = new CivilDb.Alignment { Name = name, SiteId = siteId, StyleName = style as string ?? "Standard" };
            alignment.Layer = layer;
            db.ModelSpace.AppendEntity(alignment);
            return alignment;
        }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    partial class AlignmentEntitiesCom
    {
        const int Fixed = 0, Free = 2;
        static Point2d P2(object p) { var q = Autodesk.AutoCAD.DatabaseServices.Entity.Pt(p); return new Point2d(q.X, q.Y); }

        public AeccAlignmentTangent AddFixedLine1(object startPoint, object endPoint)
        {
            return new AlignmentEntityCom(owner, owner.AddElement(false, P2(startPoint), P2(endPoint), new Point2d(), false, Fixed));
        }

        /// <summary>The arc of that radius from start to end turning the given way, the shorter of the two (at most a half circle).</summary>
        public AeccAlignmentArc AddFixedCurve6(object startPoint, object endPoint, double radius, bool isClockwise)
        {
            Point2d s = P2(startPoint), e = P2(endPoint);
            double half = s.GetDistanceTo(e) / 2;
            if (half < 1e-9 || radius < half - 1e-9) throw new ArgumentException("No arc of radius " + radius + " joins the two points.");
            var u = s.GetVectorTo(e) / (2 * half);
            var left = new Vector2d(-u.Y, u.X);
            double h = Math.Sqrt(Math.Max(0, radius * radius - half * half));
            var center = s + u * half + left * (isClockwise ? -h : h);
            return new AlignmentEntityCom(owner, owner.AddElement(true, s, e, center, isClockwise, Fixed));
        }

        /// <summary>
        /// The arc tangent to the two tangents (as lines) and passing through the point, on the side
        /// of their intersection; the previous tangent then ends and the next one starts where the
        /// arc touches them.
        /// </summary>
        public AeccAlignmentArc AddFreeCurve2(int previousEntityId, int nextEntityId, object passThroughPoint)
        {
            var prev = owner.elements.FirstOrDefault(x => x.Id == previousEntityId);
            var next = owner.elements.FirstOrDefault(x => x.Id == nextEntityId);
            if (prev == null || next == null) throw new ArgumentException("No alignment entity with that id.");
            if (prev.IsArc || next.IsArc) throw new NotSupportedException("A free curve is fitted between two tangents only.");
            Point2d p = P2(passThroughPoint);
            var d1 = prev.Start.GetVectorTo(prev.End).GetNormal();
            var d2 = next.Start.GetVectorTo(next.End).GetNormal();
            double cross = d1.X * d2.Y - d1.Y * d2.X;
            if (Math.Abs(cross) < 1e-9) throw new ArgumentException("The tangents are parallel.");
            // the tangents' intersection (PI)
            var w0 = prev.Start.GetVectorTo(next.Start);
            double t = (w0.X * d2.Y - w0.Y * d2.X) / cross;
            Point2d pi = prev.Start + d1 * t;
            double delta = Math.Acos(Math.Max(-1, Math.Min(1, d1.X * d2.X + d1.Y * d2.Y)));
            // the center lies on the bisector toward the inside of the turn, r / cos(delta/2) from the PI
            var u = (d2 - d1).GetNormal();
            double k = 1 / Math.Cos(delta / 2), tanHalf = Math.Tan(delta / 2);
            var w = p.GetVectorTo(pi);
            double a = k * k - 1, b = 2 * k * (w.X * u.X + w.Y * u.Y), c = w.X * w.X + w.Y * w.Y;
            double disc = b * b - 4 * a * c;
            if (disc < 0) throw new ArgumentException("No curve through the point touches both tangents.");
            bool clockwise = cross < 0;
            foreach (double r in new[] { (-b + Math.Sqrt(disc)) / (2 * a), (-b - Math.Sqrt(disc)) / (2 * a) })
            {
                if (r <= 1e-9) continue;
                Point2d center = pi + u * (k * r), t1 = pi - d1 * (r * tanHalf), t2 = pi + d2 * (r * tanHalf);
                // the point must lie on the arc from t1 to t2
                double a0 = Math.Atan2(t1.Y - center.Y, t1.X - center.X), ap = Math.Atan2(p.Y - center.Y, p.X - center.X);
                double sweep = clockwise ? a0 - ap : ap - a0;
                while (sweep < -1e-9) sweep += 2 * Math.PI;
                if (sweep > delta + 1e-9) continue;
                // the tangent points must lie on the tangents
                if (prev.Start.GetVectorTo(t1).DotProduct(d1) < -1e-9 || t2.GetVectorTo(next.End).DotProduct(d2) < -1e-9)
                    throw new ArgumentException("The curve does not fit between the tangents.");
                prev.End = t1;
                next.Start = t2;
                return new AlignmentEntityCom(owner, owner.AddElement(true, t1, t2, center, clockwise, Free));
            }
            throw new ArgumentException("No curve through the point touches both tangents.");
        }
    }
}
