using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio
{
    /// <summary>
    /// One piece of a chain that becomes an alignment: its two ends in chain direction, the id of
    /// the drawing entity it came from, its length, and, once added, the id of the alignment
    /// element built from it.
    /// </summary>
    public class CKObject
    {
        /// <summary>
        /// Constraint of the alignment element; the build adds elements in this order, so every
        /// free element finds its fixed neighbors already in the alignment.
        /// </summary>
        public enum Type
        {
            Fixed = 1,
            Float = 2,
            Free = 3
        }

        protected Point3d m_oStartPoint;
        protected Point3d m_oEndPoint;
        protected ObjectId m_Id;
        protected double m_oLen;

        private int m_nElementId;
        private Type m_eElementType = Type.Fixed;

        public Point3d StartPoint
        {
            get { return m_oStartPoint; }
            set { m_oStartPoint = value; }
        }

        public Point3d EndPoint
        {
            get { return m_oEndPoint; }
            set { m_oEndPoint = value; }
        }

        public ObjectId Id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Id of the alignment element made from this piece.
        /// </summary>
        public int ElementId
        {
            get { return m_nElementId; }
            set { m_nElementId = value; }
        }

        public Type ElementType
        {
            get { return m_eElementType; }
            set { m_eElementType = value; }
        }

        /// <summary>
        /// Length of the entity as it was read.
        /// </summary>
        public double Length
        {
            get { return m_oLen; }
        }

        public bool IsStartPointConnected(Point3d oPoint)
        {
            return m_oStartPoint.IsEqualTo(oPoint);
        }

        public bool IsEndPointConnected(Point3d oPoint)
        {
            return m_oEndPoint.IsEqualTo(oPoint);
        }

        /// <summary>
        /// Turns the piece around so that it runs from its end point to its start point.
        /// </summary>
        public virtual void Reverse()
        {
            Point3d oPoint = m_oStartPoint;
            m_oStartPoint = m_oEndPoint;
            m_oEndPoint = oPoint;
        }
    }
}
