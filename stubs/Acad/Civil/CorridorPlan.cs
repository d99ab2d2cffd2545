// Stand-in: what plan sheets read of Civil objects. A corridor's feature lines and stations through
// .NET, the names of its surfaces, and Civil objects exploding as Civil 3D explodes them: into one
// block reference of an anonymous block that holds their linework (a corridor: its feature lines and
// a link across each station; a surface: its triangles as 3D faces; an alignment: its lines and
// arcs). An anonymous block that nothing references is not written to the drawing file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Baseline
    {
        public BaselineFeatureLines MainBaselineFeatureLines { get { return new BaselineFeatureLines(featureLines); } }

        /// <summary>The stations of the corridor's sections along this baseline (those of its feature line points), in order.</summary>
        public double[] SortedStations() { return featureLines.SelectMany(l => l.points).Select(p => p.Station).Distinct().OrderBy(s => s).ToArray(); }
    }

    public class BaselineFeatureLines
    {
        readonly List<CorridorFeatureLine> lines;
        internal BaselineFeatureLines(List<CorridorFeatureLine> lines) { this.lines = lines; }
        /// <summary>The feature lines grouped by code.</summary>
        public FeatureLineCollectionMap FeatureLineCollectionMap
        {
            get { return new FeatureLineCollectionMap(lines.Select(l => l.CodeName).Distinct().Select(c => new FeatureLineCollection(lines.Where(l => l.CodeName == c).ToList())).ToList()); }
        }
    }

    public class FeatureLineCollectionMap : CivilObjectCollection<FeatureLineCollection>
    {
        internal FeatureLineCollectionMap(List<FeatureLineCollection> items) : base(items) { }
    }

    public class FeatureLineCollection : CivilObjectCollection<CorridorFeatureLine>
    {
        internal FeatureLineCollection(List<CorridorFeatureLine> items) : base(items) { }
    }

    public partial class CorridorFeatureLine
    {
        public FeatureLinePointCollection FeatureLinePoints { get { return new FeatureLinePointCollection(points); } }
    }

    public class FeatureLinePointCollection : CivilObjectCollection<FeatureLinePoint>
    {
        internal FeatureLinePointCollection(List<FeatureLinePoint> items) : base(items) { }
    }

    /// <summary>The corridor's surfaces, by name (the drawing file's <c>surfaces=name;...</c> of the corridor).</summary>
    public class CorridorSurfaceCollection
    {
        readonly List<string> names;
        internal CorridorSurfaceCollection(List<string> names) { this.names = names; }
        public string[] SurfaceNames() { return names.ToArray(); }
    }

    public partial class Corridor
    {
        internal List<string> surfaceNames = new List<string>();
        public CorridorSurfaceCollection CorridorSurfaces { get { return new CorridorSurfaceCollection(surfaceNames); } }

        /// <summary>Into a block of lines: each feature line's segments (none from a break) and, at each station of a baseline, links across its points from left to right.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var lines = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
            foreach (var b in baselines)
            {
                foreach (var l in b.featureLines)
                    for (int i = 0; i + 1 < l.points.Count; i++)
                        if (!l.points[i].IsBreak) lines.Add(new Line(l.points[i].XYZ, l.points[i + 1].XYZ));
                var a = b.Alignment;
                foreach (var section in b.featureLines.SelectMany(l => l.points).GroupBy(p => p.Station))
                {
                    var across = section.Select(p => { double s, o; a.TryStationOffset(new Point2d(p.XYZ.X, p.XYZ.Y), out s, out o); return Tuple.Create(o, p.XYZ); })
                        .OrderBy(t => t.Item1).ToList();
                    for (int i = 0; i + 1 < across.Count; i++) lines.Add(new Line(across[i].Item2, across[i + 1].Item2));
                }
            }
            entitySet.Add(Database.AnonymousBlockOf(lines, Layer));
        }

        public override void TransformBy(Matrix3d m)
        {
            foreach (var p in baselines.SelectMany(b => b.featureLines).SelectMany(l => l.points)) p.XYZ = p.XYZ.TransformBy(m);
        }
    }

    public abstract partial class Surface
    {
        /// <summary>Into a block of its triangles as 3D faces.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var faces = triangles.Select(t => (Autodesk.AutoCAD.DatabaseServices.Entity)new Face(points[t[0]], points[t[1]], points[t[2]], points[t[2]]));
            entitySet.Add(Database.AnonymousBlockOf(faces, Layer));
        }
    }

    /// <summary>An assembly (the cross-section a corridor applies); plan sheets erase it.</summary>
    public partial class Assembly : Entity { }

    /// <summary>A subassembly of an assembly; plan sheets erase it.</summary>
    public partial class Subassembly : Entity { }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Database
    {
        string savedText;
        /// <summary>Whether the drawing is as it was last read or written.</summary>
        internal bool HasNoUnsavedChanges { get { return Filename != null && DrawingText() == savedText; } }

        /// <summary>A new anonymous block (*U) holding the entities (their layer 0 takes the reference's), and a reference to it on the layer.</summary>
        internal BlockReference AnonymousBlockOf(IEnumerable<Entity> entities, string layer)
        {
            var bt = (BlockTable)BlockTableId.Resolve();
            int n = 1;
            while (bt.Has("*U" + n)) n++;
            var block = new BlockTableRecord { Name = "*U" + n };
            bt.Add(block);
            foreach (var e in entities) { e.Layer = "0"; block.AppendEntity(e); }
            return new BlockReference(Point3d.Origin, block.ObjectId) { Layer = layer };
        }

        /// <summary>The anonymous blocks that no live block reference uses, and their entities: AutoCAD drops them when it saves.</summary>
        internal HashSet<DBObject> UnreferencedAnonymous()
        {
            var used = new HashSet<ObjectId>(Objects.OfType<BlockReference>().Select(r => r.BlockTableRecord));
            var blocks = Objects.OfType<BlockTableRecord>().Where(b => b.IsAnonymous && !used.Contains(b.ObjectId)).ToList();
            return new HashSet<DBObject>(blocks.Concat(blocks.SelectMany(b => b.Entities.Cast<DBObject>())));
        }
    }
}
