/*
 * Places repeated labels along a corridor: a CorridorLabel holds the label settings and an ordered
 * list of LabelComponent objects, and Draw produces drawing entities at every station in the
 * chosen range. For each station, Draw collects the points of two corridor feature lines on one
 * side of the alignment and stores them in shared fields. It then calls the component's Draw,
 * repeating this for the other side. Components read that cached geometry back through GetPoint,
 * GetComponent and the GetFeatureLine*Points methods, so those calls are only meaningful while
 * Draw has the fields filled. Components can anchor to one another or to three feature-line
 * pseudo-components, and IsValid walks those anchor chains to reject cycles.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    public class CorridorLabel
    {
        /// <summary>
        /// The corridor whose baselines GetPoints searches for feature lines.
        /// </summary>
        private AeccCorridor m_acCorriInst;
        /// <summary>
        /// Alignment used for orientation and for station/offset of feature-line points; GetPoints
        /// only reads baselines whose alignment has the same Name.
        /// </summary>
        private AeccAlignment m_aaAlignInst;
        private LabelForCorridor m_lfcInst;
        /// <summary>
        /// Shared by all instances and incremented only by InitDefault, so new labels get default
        /// names "Label 1", "Label 2" and so on; the copy constructor leaves it unchanged.
        /// </summary>
        private static int LabelCount;
        private LabelControl m_lcControls;
        private string m_strName;
        private double m_douIncrement;
        private bool m_booSSCheck;
        private double m_douStartStation;
        private bool m_booESCheck;
        private double m_douEndStation;
        /// <summary>
        /// Holds a feature-line code name, compared in GetPoints against
        /// FeatureLineCodeInfo.CodeName.
        /// </summary>
        private string m_lonFeatureline1Id;
        private string m_lonFeatureline2Id;
        private string m_strLayerName;
        private string m_strOrientationReference;
        /// <summary>
        /// Components that Draw renders, in list order.
        /// </summary>
        private ArrayList m_alComponentList;
        /// <summary>
        /// Components removed by DelComponent; their entity ids are kept here so the next Draw can
        /// erase what they drew before.
        /// </summary>
        private ArrayList m_alComponentDeleted;
        /// <summary>
        /// Points of the first feature line for the station and side that Draw is currently
        /// processing; overwritten before each component draw.
        /// </summary>
        private Point3dCollection m_ptFeatureLine1;
        private Point3dCollection m_ptFeatureLine2;

        public AeccCorridor CorridorInst
        {
            get { return m_acCorriInst; }
            set { m_acCorriInst = value; }
        }

        public AeccAlignment AlignmentInst
        {
            get { return m_aaAlignInst; }
            set { m_aaAlignInst = value; }
        }

        public LabelForCorridor MainInst
        {
            get { return m_lfcInst; }
            set { m_lfcInst = value; }
        }

        public LabelControl Controls
        {
            get { return m_lcControls; }
        }

        public string LabelName
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public double Increment
        {
            get { return m_douIncrement; }
            set { m_douIncrement = value; }
        }

        public bool SSCheck
        {
            get { return m_booSSCheck; }
            set { m_booSSCheck = value; }
        }

        public double StartStation
        {
            get { return m_douStartStation; }
            set { m_douStartStation = value; }
        }

        public bool ESCheck
        {
            get { return m_booESCheck; }
            set { m_booESCheck = value; }
        }

        public double EndStation
        {
            get { return m_douEndStation; }
            set { m_douEndStation = value; }
        }

        public string Featureline1Id
        {
            get { return m_lonFeatureline1Id; }
            set { m_lonFeatureline1Id = value; }
        }

        public string Featureline2Id
        {
            get { return m_lonFeatureline2Id; }
            set { m_lonFeatureline2Id = value; }
        }

        public string LayerName
        {
            get { return m_strLayerName; }
            set { m_strLayerName = value; }
        }

        public string OrientationReference
        {
            get { return m_strOrientationReference; }
            set { m_strOrientationReference = value; }
        }

        public ArrayList ComponentsList
        {
            get { return m_alComponentList; }
        }

        public ArrayList ComponentsDeleted
        {
            get { return m_alComponentDeleted; }
        }

        private Point3dCollection FeatureLine1Points
        {
            get { return m_ptFeatureLine1; }
            set { m_ptFeatureLine1 = value; }
        }

        private Point3dCollection FeatureLine2Points
        {
            get { return m_ptFeatureLine2; }
            set { m_ptFeatureLine2 = value; }
        }

        /// <summary>
        /// Pairs points by index and returns each midpoint, stopping at the shorter collection; for
        /// example (0,0,0) and (10,4,2) give (5,2,1).
        /// </summary>
        private Point3dCollection FeatureLineMidPoints
        {
            get
            {
                Point3dCollection midPoints = new Point3dCollection();
                for (int i = 0; i < m_ptFeatureLine1.Count && i < m_ptFeatureLine2.Count; i++)
                {
                    midPoints.Add(m_ptFeatureLine1[i] + (m_ptFeatureLine2[i] - m_ptFeatureLine1[i]) / 2.0);
                }
                return midPoints;
            }
        }

        public CorridorLabel()
        {
            InitDefault();
        }

        public CorridorLabel(double ss, double es)
        {
            InitDefault();
            StartStation = ss;
            EndStation = es;
        }

        /// <summary>
        /// Copies settings and gives both component lists fresh copies that point back to the new
        /// label; InitDefault is not called, so LabelCount does not change and the name comes from
        /// the source.
        /// </summary>
        public CorridorLabel(CorridorLabel cl)
        {
            AlignmentInst = cl.AlignmentInst;
            m_alComponentList = new ArrayList();
            foreach (LabelComponent component in cl.ComponentsList)
            {
                LabelComponent copy = component.Copy();
                copy.ParentLabel = this;
                m_alComponentList.Add(copy);
            }
            m_alComponentDeleted = new ArrayList();
            foreach (LabelComponent component in cl.ComponentsDeleted)
            {
                LabelComponent copy = component.Copy();
                copy.ParentLabel = this;
                m_alComponentDeleted.Add(copy);
            }
            CorridorInst = cl.CorridorInst;
            EndStation = cl.EndStation;
            ESCheck = cl.ESCheck;
            Featureline1Id = cl.Featureline1Id;
            Featureline2Id = cl.Featureline2Id;
            Increment = cl.Increment;
            LabelName = cl.LabelName;
            LayerName = cl.LayerName;
            OrientationReference = cl.OrientationReference;
            SSCheck = cl.SSCheck;
            StartStation = cl.StartStation;
        }

        /// <summary>
        /// Sets defaults shared by the two constructors: stations 0 to 0 with both checks on, which
        /// yields a single station at 0, an increment of 100 and the ROAD-LABELS layer.
        /// </summary>
        private void InitDefault()
        {
            LabelCount++;
            LabelName = "Label " + LabelCount.ToString();
            Increment = 100.0;
            SSCheck = true;
            ESCheck = true;
            StartStation = 0.0;
            EndStation = 0.0;
            Featureline1Id = "";
            Featureline2Id = "";
            m_strLayerName = "ROAD-LABELS";
            m_strOrientationReference = BelriRio.Properties.Resources.NameOriRefObject;
            m_alComponentList = new ArrayList();
            m_alComponentDeleted = new ArrayList();
            // Created last, after the component lists exist, because the control receives this
            // label.
            m_lcControls = new LabelControl(this);
        }

        /// <summary>
        /// Builds a component of the requested type with the next free name and links it to this
        /// label, but does not add it to ComponentsList; the caller must add it.
        /// </summary>
        public LabelComponent AddComponent(Common.ComponentType ctType)
        {
            LabelComponent component = null;
            switch (ctType)
            {
                case Common.ComponentType.StaticText:
                    component = new LabelStaticText(NewComponentName(ctType));
                    break;
                case Common.ComponentType.Line:
                    component = new LabelLine(NewComponentName(ctType));
                    break;
                case Common.ComponentType.Block:
                    component = new LabelBlock(NewComponentName(ctType));
                    break;
                case Common.ComponentType.ReferenceText:
                    component = new LabelReferenceText(NewComponentName(ctType));
                    break;
                default:
                    C13NApplication.MessageBox("undefined component type");
                    break;
            }
            component.ParentLabel = this;
            return component;
        }

        /// <summary>
        /// Walks the list backwards so RemoveAt does not shift elements that have not been checked
        /// yet; every component with the name is moved, including duplicates.
        /// </summary>
        public void DelComponent(string strComponentName)
        {
            for (int i = ComponentsList.Count - 1; i >= 0; i--)
            {
                LabelComponent component = (LabelComponent)ComponentsList[i];
                if (component.ComponentName == strComponentName)
                {
                    // Kept rather than dropped so the entities it drew can still be erased by the
                    // next Draw.
                    ComponentsDeleted.Add(component);
                    ComponentsList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The copy is added to the list with the prefix "Copy of ", so copying "Line.1" gives
        /// "Copy of Line.1"; its ParentLabel is whatever Copy sets.
        /// </summary>
        public LabelComponent CopyComponent(LabelComponent lcSource)
        {
            LabelComponent copy = lcSource.Copy();
            copy.ComponentName = "Copy of " + copy.ComponentName;
            ComponentsList.Add(copy);
            return copy;
        }

        /// <summary>
        /// Redraws from scratch: it first erases the entities of deleted and current components,
        /// then draws every component at every station, once per side.
        /// </summary>
        public void Draw()
        {
            foreach (LabelComponent component in ComponentsDeleted)
            {
                foreach (ObjectId id in component.EntityIds)
                {
                    Utilities.Erase(id);
                }
                // Clearing the id lists keeps erased entities from being erased again later, and
                // lets the component record fresh ids as it draws.
                component.EntityIds.Clear();
            }
            foreach (LabelComponent component in ComponentsList)
            {
                foreach (ObjectId id in component.EntityIds)
                {
                    Utilities.Erase(id);
                }
                component.EntityIds.Clear();
            }
            // Stations form the outer loop, so all components are drawn at one station before
            // moving to the next.
            foreach (double station in GetStationCollection())
            {
                foreach (LabelComponent component in ComponentsList)
                {
                    // Left-side points must be cached before component.Draw, because components
                    // read them back through GetFeatureLine1Points and GetFeatureLine2Points,
                    // which return these fields.
                    FeatureLine1Points = GetPoints(station, Featureline1Id, Common.Side.Left);
                    FeatureLine2Points = GetPoints(station, Featureline2Id, Common.Side.Left);
                    component.Draw(station);
                    // The same component is drawn a second time with the right-side points, so
                    // each station normally gets two copies of every component.
                    FeatureLine1Points = GetPoints(station, Featureline1Id, Common.Side.Right);
                    FeatureLine2Points = GetPoints(station, Featureline2Id, Common.Side.Right);
                    component.Draw(station);
                }
            }
        }

        public void Serialize()
        {
        }

        /// <summary>
        /// Tries suffixes 1 to 99 and keeps the first name not used by a listed component; with
        /// "Line.1" and "Line.2" taken, a new Line is named "Line.3".
        /// </summary>
        private string NewComponentName(Common.ComponentType ctType)
        {
            string name = "";
            for (int i = 1; i < 100; i++)
            {
                switch (ctType)
                {
                    case Common.ComponentType.StaticText:
                        name = string.Format("Text.{0}", i);
                        break;
                    case Common.ComponentType.Line:
                        name = string.Format("Line.{0}", i);
                        break;
                    case Common.ComponentType.Block:
                        name = string.Format("Block.{0}", i);
                        break;
                    case Common.ComponentType.ReferenceText:
                        name = string.Format("ReferenceText.{0}", i);
                        break;
                    default:
                        C13NApplication.MessageBox("undefined component type");
                        break;
                }
                bool exists = false;
                foreach (LabelComponent component in ComponentsList)
                {
                    if (component.ComponentName == name)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Gathers entity ids from current components only; ids still held by deleted components
        /// are not included.
        /// </summary>
        public ObjectIdCollection LabelEntityIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            foreach (LabelComponent component in ComponentsList)
            {
                foreach (ObjectId id in component.EntityIds)
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        /// <summary>
        /// The station argument is not used; it returns the points cached by Draw for the station
        /// and side being drawn.
        /// </summary>
        public Point3dCollection GetFeatureLine1Points(double douStation)
        {
            return FeatureLine1Points;
        }

        public Point3dCollection GetFeatureLine2Points(double douStation)
        {
            return FeatureLine2Points;
        }

        public Point3dCollection GetFeatureLineMidPoints(double douStation)
        {
            return FeatureLineMidPoints;
        }

        /// <summary>
        /// Returns the unit direction of the alignment at the station, taken from the chord between
        /// points one unit before and after it. The X axis is returned when the orientation
        /// reference is not the object setting, or the station lies outside the alignment.
        /// </summary>
        public Vector3d GetOrientation(double douStation)
        {
            AeccAlignment alignment = m_aaAlignInst;
            if (OrientationReference == BelriRio.Properties.Resources.NameOriRefObject
                && Utilities.fuzzyGreaterOrEqualThan(douStation, alignment.StartingStation)
                && Utilities.fuzzyLessOrEqualThan(douStation, alignment.EndingStation))
            {
                double fromEasting, toEasting, fromNorthing, toNorthing;
                // Near an end there is no room for a full two-unit chord, so a one-sided chord is
                // used; with the alignment starting at 0, station 0.5 uses points at 0.5 and 1.5.
                if (Utilities.fuzzyGreaterOrEqualThan(douStation, alignment.StartingStation + 1.0)
                    && Utilities.fuzzyLessOrEqualThan(douStation, alignment.EndingStation - 1.0))
                {
                    alignment.PointLocation(douStation - 1.0, 0.0, out fromEasting, out fromNorthing);
                    alignment.PointLocation(douStation + 1.0, 0.0, out toEasting, out toNorthing);
                }
                else if (Utilities.fuzzyLessOrEqualThan(douStation, alignment.StartingStation + 1.0))
                {
                    alignment.PointLocation(douStation, 0.0, out fromEasting, out fromNorthing);
                    alignment.PointLocation(douStation + 1.0, 0.0, out toEasting, out toNorthing);
                }
                else
                {
                    alignment.PointLocation(douStation - 1.0, 0.0, out fromEasting, out fromNorthing);
                    alignment.PointLocation(douStation, 0.0, out toEasting, out toNorthing);
                }
                // Only easting and northing are used, so the direction is horizontal before it is
                // normalized.
                Vector3d direction = new Vector3d(toEasting - fromEasting, toNorthing - fromNorthing, 0.0);
                return direction.GetNormal();
            }
            return Vector3d.XAxis;
        }

        /// <summary>
        /// The three feature-line names do not refer to listed components; each call returns a new
        /// temporary component whose GetPoint reads the cached feature-line points. Other names are
        /// looked up in ComponentsList; if none matches, a message is shown and null is returned.
        /// </summary>
        public LabelComponent GetComponent(string strComponentName)
        {
            if (strComponentName == BelriRio.Properties.Resources.NameFeatureLine1
                || strComponentName == BelriRio.Properties.Resources.NameFeatureLine2
                || strComponentName == BelriRio.Properties.Resources.NameFeatureLinesMid)
            {
                LabelComponent featureComponent = new LabelComponent(strComponentName);
                featureComponent.ParentLabel = this;
                return featureComponent;
            }
            foreach (LabelComponent component in ComponentsList)
            {
                if (component.ComponentName == strComponentName)
                {
                    return component;
                }
            }
            C13NApplication.MessageBox("Error when get component from name");
            return null;
        }

        /// <summary>
        /// Steps from StartStation by Increment while the Utilities comparison accepts the station
        /// as not beyond EndStation; start 0, end 250 and increment 100 give 0, 100 and 200.
        /// </summary>
        public DoubleCollection GetStationCollection()
        {
            DoubleCollection stations = new DoubleCollection();
            for (double station = StartStation; Utilities.fuzzyLessOrEqualThan(station, EndStation); station += Increment)
            {
                stations.Add(station);
            }
            return stations;
        }

        /// <summary>
        /// Finds, in every matching feature line, the point at the given station, keys it by its
        /// offset from the alignment, and returns the points on one side ordered outward from the
        /// alignment.
        /// </summary>
        private Point3dCollection GetPoints(double douStation, string strFeatureLine, Common.Side side)
        {
            SortedList<double, Point3d> pointsByOffset = new SortedList<double, Point3d>();
            foreach (AeccBaseline baseline in m_acCorriInst.Baselines)
            {
                // Only baselines following this label's alignment are used, so offsets are
                // measured against the alignment that produced them.
                if (baseline.Alignment.Name != m_aaAlignInst.Name)
                    continue;

                foreach (AeccFeatureLines featureLines in baseline.MainBaselineFeatureLines.FeatureLinesCol)
                {
                    if (featureLines.FeatureLineCodeInfo.CodeName != strFeatureLine)
                        continue;

                    foreach (AeccFeatureLine featureLine in featureLines)
                    {
                        AeccFeatureLinePoints linePoints = featureLine.FeatureLinePoints;
                        // Checks each segment between a point and the next one; a point marked as
                        // a break does not start a segment.
                        for (int i = 0; i < linePoints.Count - 1; i++)
                        {
                            AeccFeatureLinePoint current = linePoints.Item(i);
                            if (current.IsBreak)
                                continue;

                            AeccFeatureLinePoint next = linePoints.Item(i + 1);
                            double station = 0.0;
                            double offset = 0.0;
                            try
                            {
                                // A station strictly inside the segment is interpolated linearly;
                                // with segment stations 100 and 120 and target 110 the ratio is
                                // 0.5, giving the segment midpoint.
                                if (Utilities.fuzzyLessThan(current.Station, douStation) && Utilities.fuzzyGreaterThan(next.Station, douStation))
                                {
                                    double[] from = (double[])current.XYZ;
                                    double[] to = (double[])next.XYZ;
                                    double ratio = (douStation - current.Station) / (next.Station - current.Station);
                                    Point3d point = new Point3d(
                                        from[0] + ratio * (to[0] - from[0]),
                                        from[1] + ratio * (to[1] - from[1]),
                                        from[2] + ratio * (to[2] - from[2]));
                                    // The station value is discarded; only the offset is kept, to
                                    // sort the points across the corridor.
                                    m_aaAlignInst.StationOffset(point.X, point.Y, ref station, ref offset);
                                    pointsByOffset.Add(offset, point);
                                    // Once a point is found, the rest of this feature line is
                                    // skipped, so each feature line supplies at most one point per
                                    // station.
                                    break;
                                }
                                // Exact matches at either end of the segment use the stored vertex
                                // instead of interpolating.
                                if (Utilities.IsEqual(current.Station, douStation))
                                {
                                    Point3d point = new Point3d((double[])current.XYZ);
                                    m_aaAlignInst.StationOffset(point.X, point.Y, ref station, ref offset);
                                    pointsByOffset.Add(offset, point);
                                    break;
                                }
                                if (Utilities.IsEqual(next.Station, douStation))
                                {
                                    Point3d point = new Point3d((double[])next.XYZ);
                                    m_aaAlignInst.StationOffset(point.X, point.Y, ref station, ref offset);
                                    pointsByOffset.Add(offset, point);
                                    break;
                                }
                            }
                            catch (System.ArgumentNullException)
                            {
                            }
                            catch (System.ArgumentException)
                            {
                            }
                        }
                    }
                }
            }

            // Offsets are in ascending order. Points with offset at or below zero are inserted at
            // the front, and points at or above zero are appended, so each side lists points from
            // the alignment outward. For example, offsets -5, -2, 3 and 7 give [-2, -5] for Left
            // and [3, 7] for Right; a point at offset 0 appears on both sides.
            Point3dCollection result = new Point3dCollection();
            for (int i = 0; i < pointsByOffset.Count; i++)
            {
                if (side == Common.Side.Left && pointsByOffset.Keys[i] <= 0.0)
                {
                    result.Insert(0, pointsByOffset.Values[i]);
                }
                if (side == Common.Side.Right && pointsByOffset.Keys[i] >= 0.0)
                {
                    result.Add(pointsByOffset.Values[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// True if any current component uses the given component as its anchor.
        /// </summary>
        internal bool IsAnchored(LabelComponent lcDel)
        {
            foreach (LabelComponent component in ComponentsList)
            {
                if (component.IsMyAnchorComponent(lcDel.ComponentName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lets every component drop an anchor to the named component, moving it back to the
        /// default feature-line anchor.
        /// </summary>
        internal void UpdateAnchorComponent(string p)
        {
            foreach (LabelComponent component in ComponentsList)
            {
                component.UpdateAnchorComponent(p);
            }
        }
    }

    /// <summary>
    /// Base label element: holds the drawing ids it created, its name and visibility, and the
    /// component and point it anchors to. It also gives access to the owning label's cached
    /// geometry. Instances built directly stand for the feature-line pseudo-components that
    /// GetComponent returns.
    /// </summary>
    public class LabelComponent
    {
        /// <summary>
        /// Counter changed only through UpdateCount.
        /// </summary>
        private int _attachedCount;
        protected Common.ComponentType m_ctType;
        private ObjectIdCollection m_colEntityId;
        private string m_strComponentName;
        private bool m_booVisibile;
        private string m_strAnchorComponent;
        private string m_strAnchorPoint;
        private CorridorLabel m_parentLabel;

        public int AttachedCount
        {
            get { return _attachedCount; }
        }

        public Common.ComponentType CurrType
        {
            get { return m_ctType; }
        }

        public ObjectIdCollection EntityIds
        {
            get { return m_colEntityId; }
            set { m_colEntityId = value; }
        }

        public string ComponentName
        {
            get { return m_strComponentName; }
            set { m_strComponentName = value; }
        }

        public bool Visibile
        {
            get { return m_booVisibile; }
            set { m_booVisibile = value; }
        }

        public string AnchorComponent
        {
            get { return m_strAnchorComponent; }
            set { m_strAnchorComponent = value; }
        }

        public string AnchorPoint
        {
            get { return m_strAnchorPoint; }
            set { m_strAnchorPoint = value; }
        }

        public CorridorLabel ParentLabel
        {
            get { return m_parentLabel; }
            set { m_parentLabel = value; }
        }

        public virtual double AngleToFeatureComp
        {
            get { return 0.0; }
        }

        /// <summary>
        /// Read from the parent, so ParentLabel must be set before this is used.
        /// </summary>
        public string LayerName
        {
            get { return ParentLabel.LayerName; }
        }

        public string OrientationReference
        {
            get { return ParentLabel.OrientationReference; }
        }

        /// <summary>
        /// Adds one when incre is true, otherwise subtracts one; there is no lower bound.
        /// </summary>
        public void UpdateCount(bool incre)
        {
            if (incre)
            {
                _attachedCount++;
                return;
            }
            _attachedCount--;
        }

        /// <summary>
        /// A new component is anchored by default to the first feature line, at the anchor-station
        /// point.
        /// </summary>
        public LabelComponent(string compName)
        {
            m_colEntityId = new ObjectIdCollection();
            m_strComponentName = compName;
            m_booVisibile = true;
            m_strAnchorComponent = BelriRio.Properties.Resources.NameFeatureLine1;
            m_strAnchorPoint = BelriRio.Properties.Resources.NameAnchorStation;
        }

        /// <summary>
        /// The id collection is new but holds the same ObjectIds, so the copy refers to the same
        /// drawing entities as the source until it is redrawn.
        /// </summary>
        public LabelComponent(LabelComponent lc)
        {
            m_ctType = lc.CurrType;
            ComponentName = lc.ComponentName;
            Visibile = lc.Visibile;
            AnchorComponent = lc.AnchorComponent;
            AnchorPoint = lc.AnchorPoint;
            ParentLabel = lc.ParentLabel;
            m_colEntityId = new ObjectIdCollection();
            foreach (ObjectId id in lc.m_colEntityId)
            {
                m_colEntityId.Add(id);
            }
        }

        public virtual void Serialize()
        {
        }

        public virtual void Draw(double douStation)
        {
        }

        public virtual LabelComponent Copy()
        {
            return new LabelComponent(this);
        }

        /// <summary>
        /// Opens each entity for write with ObjectId.GetObject, which needs a transaction to be
        /// active, then clears the id list.
        /// </summary>
        public void EraseEntities()
        {
            foreach (ObjectId id in m_colEntityId)
            {
                DBObject entity = id.GetObject(OpenMode.ForWrite);
                entity.Erase();
            }
            m_colEntityId.Clear();
        }

        /// <summary>
        /// In the base class the anchor-point argument is not used; only the three feature-line
        /// names return points, all taken from the parent's cached geometry, and any other name
        /// gets an empty collection.
        /// </summary>
        public virtual Point3dCollection GetPoint(string strAnchorPoint, double douStation)
        {
            if (ComponentName == BelriRio.Properties.Resources.NameFeatureLine1)
            {
                return ParentLabel.GetFeatureLine1Points(douStation);
            }
            if (ComponentName == BelriRio.Properties.Resources.NameFeatureLine2)
            {
                return ParentLabel.GetFeatureLine2Points(douStation);
            }
            if (ComponentName == BelriRio.Properties.Resources.NameFeatureLinesMid)
            {
                return ParentLabel.GetFeatureLineMidPoints(douStation);
            }
            return new Point3dCollection();
        }

        /// <summary>
        /// Pairs the two feature lines' points by index and measures each distance in the XY plane,
        /// ignoring elevation; (0,0,5) and (3,4,0) are 5 apart.
        /// </summary>
        public DoubleCollection GetDistanceBetweenFeatureLines(double douStation)
        {
            Point3dCollection points1 = ParentLabel.GetFeatureLine1Points(douStation);
            Point3dCollection points2 = ParentLabel.GetFeatureLine2Points(douStation);
            DoubleCollection distances = new DoubleCollection();
            Plane plane = new Plane(Point3d.Origin, Vector3d.ZAxis);
            for (int i = 0; i < points1.Count && i < points2.Count; i++)
            {
                Point2d point1 = points1[i].Convert2d(plane);
                Point2d point2 = points2[i].Convert2d(plane);
                distances.Add(point1.GetDistanceTo(point2));
            }
            return distances;
        }

        /// <summary>
        /// Resolves the anchor by name through the parent, which may be a listed component or a
        /// temporary feature-line component, then asks it for the anchor point at the station.
        /// </summary>
        public Point3dCollection GetAnchorComponentAnchorPoint(double douStation)
        {
            return ParentLabel.GetComponent(AnchorComponent).GetPoint(AnchorPoint, douStation);
        }

        /// <summary>
        /// Maps the world axes at ptOrigin onto a frame whose X axis is the alignment direction and
        /// whose Y axis is Z crossed with it, which is that direction turned a quarter turn
        /// anticlockwise. For direction (0,1,0), the Y axis becomes (-1,0,0).
        /// </summary>
        public Matrix3d GetTransformMatrix(double douStation, Point3d ptOrigin)
        {
            Vector3d orientation = ParentLabel.GetOrientation(douStation);
            Matrix3d transform = Matrix3d.AlignCoordinateSystem(
                ptOrigin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis,
                ptOrigin, orientation, Vector3d.ZAxis.CrossProduct(orientation), Vector3d.ZAxis);
            return transform;
        }

        /// <summary>
        /// Tells whether anchoring this component to the named one is allowed: not to itself, and
        /// not to a component whose anchor chain leads back to this one. For example, if A is
        /// anchored to B, B.IsValid("A") visits B and A, finds that A's anchor B was already
        /// visited, and returns false.
        /// </summary>
        public bool IsValid(string strComponentName)
        {
            if (ComponentName == strComponentName)
            {
                return false;
            }
            StringCollection visited = new StringCollection();
            visited.Add(ComponentName);
            visited.Add(strComponentName);
            return ParentLabel.GetComponent(strComponentName).IsValid(visited);
        }

        /// <summary>
        /// Follows the anchor chain one step per call, adding each anchor name to the visited set.
        /// It returns false on a repeated name and true once the chain reaches a feature-line
        /// pseudo-component, whether as this component or as its anchor.
        /// </summary>
        internal virtual bool IsValid(StringCollection strComponentNameCollection)
        {
            if (ComponentName != BelriRio.Properties.Resources.NameFeatureLine1
                && ComponentName != BelriRio.Properties.Resources.NameFeatureLine2
                && ComponentName != BelriRio.Properties.Resources.NameFeatureLinesMid
                && AnchorComponent != BelriRio.Properties.Resources.NameFeatureLine1
                && AnchorComponent != BelriRio.Properties.Resources.NameFeatureLine2
                && AnchorComponent != BelriRio.Properties.Resources.NameFeatureLinesMid)
            {
                if (strComponentNameCollection.Contains(AnchorComponent))
                {
                    return false;
                }
                strComponentNameCollection.Add(AnchorComponent);
                return ParentLabel.GetComponent(AnchorComponent).IsValid(strComponentNameCollection);
            }
            return true;
        }

        internal virtual bool IsMyAnchorComponent(string p)
        {
            if (p == AnchorComponent)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the named anchor goes away, the component falls back to the first feature line and
        /// resets its anchor point.
        /// </summary>
        internal virtual void UpdateAnchorComponent(string p)
        {
            if (p == AnchorComponent)
            {
                AnchorComponent = BelriRio.Properties.Resources.NameFeatureLine1;
                AnchorPoint = BelriRio.Properties.Resources.NamePropAnchorPoint;
            }
        }

        /// <summary>
        /// Base components have no properties to check, so this always reports success.
        /// </summary>
        internal virtual bool ValidateProperties()
        {
            return true;
        }
    }
}
