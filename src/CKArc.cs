using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio
{
    /// <summary>
    /// An arc piece of the chain: radius, turning direction, a point halfway along it, and the
    /// directions of travel at its start and end.
    /// </summary>
    public class CKArc : CKObject
    {
        private double m_dRadius;
        private bool m_bIsClockwise;
        private Point3d m_oPassPoint;
        private double m_dStartAngle;
        private double m_dEndAngle;

        /// <summary>
        /// An AutoCAD arc runs counter-clockwise from its start angle to its end angle, so its
        /// direction of travel is a quarter turn ahead of the angle of each end.
        /// </summary>
        public CKArc(Arc oArc)
        {
            m_oStartPoint = oArc.StartPoint;
            m_oEndPoint = oArc.EndPoint;
            m_Id = oArc.Id;
            m_oLen = oArc.Length;

            m_dRadius = oArc.Radius;
            m_bIsClockwise = false;
            double dMidAngle = oArc.StartAngle + oArc.TotalAngle / 2;
            m_oPassPoint = oArc.Center + new Vector3d(Math.Cos(dMidAngle), Math.Sin(dMidAngle), 0) * oArc.Radius;
            m_dStartAngle = oArc.StartAngle + Math.PI / 2;
            m_dEndAngle = oArc.EndAngle + Math.PI / 2;
        }

        public double Radius
        {
            get { return m_dRadius; }
        }

        public bool IsClockwise
        {
            get { return m_bIsClockwise; }
        }

        public Point3d PassPoint
        {
            get { return m_oPassPoint; }
        }

        /// <summary>
        /// Direction of travel at the start point, in radians from the X axis.
        /// </summary>
        public double StartAngle
        {
            get { return m_dStartAngle; }
        }

        /// <summary>
        /// Direction of travel at the end point, in radians from the X axis.
        /// </summary>
        public double EndAngle
        {
            get { return m_dEndAngle; }
        }

        /// <summary>
        /// Reversed, the arc turns the other way and each end's direction of travel turns around.
        /// </summary>
        public override void Reverse()
        {
            base.Reverse();
            m_bIsClockwise = !m_bIsClockwise;
            double dAngle = m_dStartAngle;
            m_dStartAngle = m_dEndAngle + Math.PI;
            m_dEndAngle = dAngle + Math.PI;
        }
    }
}
