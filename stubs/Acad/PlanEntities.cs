// Stand-in: the drawing objects that plan sheets clip besides lines, arcs and polylines: 3D faces,
// 3D polylines, and the plane of an entity; ellipses and hatches, which the clipping leaves as they
// are.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Entity
    {
        /// <summary>The plane the entity lies in: the drawing's XY plane at its elevation.</summary>
        public Plane GetPlane()
        {
            var pts = ExtentPoints().ToList();
            return new Plane(new Point3d(0, 0, pts.Count == 0 ? 0 : pts[0].Z), Vector3d.ZAxis);
        }
    }

    public partial class Polyline
    {
        /// <summary>Explodes to a line or an arc per segment (an arc always runs counter-clockwise).</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (var s in Spans())
            {
                Curve c;
                if (!s.IsArc) c = new Line(new Point3d(s.Start.X, s.Start.Y, Elevation), new Point3d(s.End.X, s.End.Y, Elevation));
                else
                {
                    double a0 = s.Sweep > 0 ? s.StartAngle : s.StartAngle + s.Sweep;
                    c = new Arc(new Point3d(s.Center.X, s.Center.Y, Elevation), s.Radius, a0, a0 + Math.Abs(s.Sweep));
                }
                c.Layer = Layer; c.Color = Color; c.Linetype = Linetype; c.LineWeight = LineWeight;
                entitySet.Add(c);
            }
        }
    }

    /// <summary>A 3D face of three or four corners; in the drawing file <c>vertices=x,y,z;...</c> (a triangle repeats its third corner).</summary>
    [DxfName("3DFACE")]
    public partial class Face : Entity
    {
        Point3d[] corners = new Point3d[4];
        public Face() { }
        internal Face(Point3d a, Point3d b, Point3d c, Point3d d) { corners[0] = a; corners[1] = b; corners[2] = c; corners[3] = d; }
        public Point3d GetVertexAt(short index)
        {
            if (index < 0 || index > 3) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.InvalidIndex);
            return corners[index];
        }
        internal override IEnumerable<Point3d> ExtentPoints() { return corners; }
        internal override IEnumerable<Curve2d> Pieces(bool extend)
        {
            for (int i = 0; i < 4; i++)
                if (corners[i].DistanceTo(corners[(i + 1) % 4]) > 1e-12) yield return LinePiece(corners[i], corners[(i + 1) % 4], false);
        }
        public override void TransformBy(Matrix3d m) { for (int i = 0; i < 4; i++) corners[i] = corners[i].TransformBy(m); }
        protected override void CloneData(DBObject source) { corners = (Point3d[])((Face)source).corners.Clone(); }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            var l = f.GetList("vertices").Select(DwgFields.ParsePoint).ToList();
            for (int i = 0; i < 4; i++) corners[i] = l.Count == 0 ? Point3d.Origin : l[Math.Min(i, l.Count - 1)];
        }
        internal protected override void WriteFields(DwgFields f) { base.WriteFields(f); f.SetList("vertices", corners.Select(DwgFields.Format)); }
    }

    /// <summary>A 3D polyline of straight segments; in the drawing file <c>vertices=x,y,z;... closed</c>.</summary>
    [DxfName("POLYLINE")]
    public partial class Polyline3d : Curve
    {
        internal List<Point3d> vertices = new List<Point3d>();
        bool closed;
        public Polyline3d() { }
        public override bool Closed { get { return closed; } set { closed = value; } }
        public override Point3d StartPoint { get { return vertices.Count == 0 ? Point3d.Origin : vertices[0]; } set { vertices[0] = value; } }
        public override Point3d EndPoint { get { return vertices.Count == 0 ? Point3d.Origin : (closed ? vertices[0] : vertices[vertices.Count - 1]); } set { vertices[vertices.Count - 1] = value; } }
        IEnumerable<Tuple<Point3d, Point3d>> Segments()
        {
            int n = vertices.Count < 2 ? 0 : (closed ? vertices.Count : vertices.Count - 1);
            for (int i = 0; i < n; i++) yield return Tuple.Create(vertices[i], vertices[(i + 1) % vertices.Count]);
        }
        internal override IEnumerable<Point3d> ExtentPoints() { return vertices; }
        internal override IEnumerable<Curve2d> Pieces(bool extend) { return Segments().Select(s => LinePiece(s.Item1, s.Item2, false)); }
        public override void TransformBy(Matrix3d m) { vertices = vertices.Select(p => p.TransformBy(m)).ToList(); }
        protected override void CloneData(DBObject source) { vertices = new List<Point3d>(((Polyline3d)source).vertices); }
        /// <summary>Explodes to its segments as lines.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (var s in Segments()) entitySet.Add(new Line(s.Item1, s.Item2) { Layer = Layer, Color = Color, Linetype = Linetype, LineWeight = LineWeight });
        }
        /// <summary>The curve projected along the direction onto the plane, as a polyline in the plane.</summary>
        public Curve GetProjectedCurve(Plane plane, Vector3d direction)
        {
            var n = plane.Normal;
            var pl = new Polyline { Closed = closed, Layer = Layer };
            foreach (var p in vertices)
            {
                double t = (plane.PointOnPlane - p).DotProduct(n) / direction.DotProduct(n);
                var q = p + direction * t;
                pl.AddVertexAt(pl.NumberOfVertices, new Point2d(q.X, q.Y), 0, 0, 0);
            }
            pl.Elevation = plane.PointOnPlane.Z;
            return pl;
        }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            vertices = f.GetList("vertices").Select(DwgFields.ParsePoint).ToList();
            closed = f.GetBool("closed");
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.SetList("vertices", vertices.Select(DwgFields.Format));
            if (closed) f.Set("closed", true);
        }
    }

    /// <summary>An ellipse; plan sheets leave it as it is.</summary>
    public partial class Ellipse : Curve { }

    /// <summary>A hatch; plan sheets leave it as it is.</summary>
    public partial class Hatch : Entity { }
}
