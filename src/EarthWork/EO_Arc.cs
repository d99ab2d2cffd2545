/*
 * Stores a circular arc as centre point, radius and start and end angles in radians, and can
 * rebuild it from two polyline vertices and the bulge between them. FromLWPolyline works out the
 * radius and centre from the chord and the bulge, then takes both end angles from EO_Vector.Angle.
 * IsAngleInArc tests an angle against the stored span.
 */
using System;


namespace BelriRio.EarthWork
{
    /// <summary>
    /// AutoHelper圆弧类，存贮圆弧几何信息，用于表达线路几何。
    /// </summary>
    public class EO_Arc
    {

        private const double PI = 3.1415926;
        /// <summary>
        /// Tolerance for treating a bulge as zero and for counting an angle as equal to an arc
        /// bound.
        /// </summary>
        private const double nGeZero = 0.0000001;

        /// <summary>
        /// Created in the constructor and changed in place by SetValue and FromLWPolyline, so a
        /// point handed in through CenterPt changes along with the arc.
        /// </summary>
        private EO_Point m_CenterPt;  //圆心坐标
        private double m_nRadius;  //半径
        private double m_nStartAngle;  //起始角度，角度定义：北(y轴)为0，顺时针方向。弧度单位。
        private double m_nEndAngle;  //终止角度，角度定义：北(y轴)为0，顺时针方向。弧度单位。

        /// <summary>
        /// Gives the arc its own centre point, which SetValue writes into directly and so needs to
        /// be non-null.
        /// </summary>
        private void Class_Initialize_Renamed()
        {
            m_CenterPt = new EO_Point();
            m_nRadius = 0.0;
            m_nStartAngle = 0.0;
            m_nEndAngle = 0.0;
        }

        public EO_Arc()
        {
            Class_Initialize_Renamed();
        }

        /// <summary>
        /// 圆心坐标属性
        /// </summary>
        public EO_Point CenterPt
        {
            get
            {
                return m_CenterPt;
            }
            set
            {
                m_CenterPt = value;
            }
        }

        /// <summary>
        /// 半径属性
        /// </summary>
        public double Radius
        {
            get
            {
                return m_nRadius;
            }
            set
            {
                m_nRadius = value;
            }
        }

        /// <summary>
        /// 起始角度属性
        /// </summary>
        public double StartAngle
        {
            get
            {
                return m_nStartAngle;
            }
            set
            {
                m_nStartAngle = value;
            }
        }

        /// <summary>
        /// 结束角度属性
        /// </summary>
        public double EndAngle
        {
            get
            {
                return m_nEndAngle;
            }
            set
            {
                m_nEndAngle = value;
            }
        }

        /// <summary>
        /// 批量赋值函数，为圆弧多个属性赋值。
        /// </summary>
        /// <param name="nCenterX">圆心X坐标</param>
        /// <param name="nCenterY">圆心Y坐标</param>
        /// <param name="nRadius">半径</param>
        /// <param name="nStartAngle">起始角度</param>
        /// <param name="nEndAngle">结束角度</param>
        public void SetValue(double nCenterX, double nCenterY, double nRadius, double nStartAngle, double nEndAngle)
        {
            m_CenterPt.x = nCenterX;
            m_CenterPt.y = nCenterY;
            m_nRadius = nRadius;
            m_nStartAngle = nStartAngle;
            m_nEndAngle = nEndAngle;
        }

        /// <summary>
        /// 从lwpolyline对象获取圆弧信息
        /// </summary>
        /// <param name="nStX">圆弧起始点X坐标</param>
        /// <param name="nStY">圆弧起始点Y坐标</param>
        /// <param name="nEndX">圆弧结束点X坐标</param>
        /// <param name="nEndY">圆弧结束点Y坐标</param>
        /// <param name="nBulge">突度</param>
        /// <remarks>突度的定义详见函数AddArc</remarks>
        public void FromLWPolyline(double nStX, double nStY, double nEndX, double nEndY, double nBulge)
        {
            // The bulge is the tangent of a quarter of the included angle, so 4 * atan(|bulge|)
            // gives that angle back. Half the chord over sin(angle/2) is the radius, and half the
            // chord over tan(angle/2) is the distance from the chord midpoint to the centre.
            // Example: bulge 1 and chord 10 give angle pi, radius 5 and a distance near 0, so the
            // centre is the chord midpoint. A bulge within 0.0000001 of zero leaves every field
            // unchanged.
            double nChord;  //弦长
            double nTan;  //切线长
            double nAngle;  //弦与半径的交角
            EO_Point oStPt = new EO_Point();  //圆弧起始点
            EO_Point oPoint = new EO_Point();  //辅助点
            EO_Vector oStVector = new EO_Vector();  //圆弧起始点与圆心形成的向量
            EO_Vector oEndVctor = new EO_Vector();  //圆弧结束点与圆心形成的向量
            if (Math.Abs(nBulge) > nGeZero)
            {
                //存在圆弧
                nAngle = Math.Atan(Math.Abs(nBulge)) * 4;
                nChord = Math.Sqrt((nStX - nEndX) * (nStX - nEndX) + (nStY - nEndY) * (nStY - nEndY));
                // For |bulge| above 1 the included angle passes pi and tan(angle/2) turns
                // negative, so the centre lands on the far side of the chord; bulge 2 gives an
                // angle near 4.43 radians.
                nTan = nChord / 2 / Math.Tan(nAngle / 2);
                m_nRadius = nChord / 2 / Math.Sin(nAngle / 2);
                oStPt.SetValue(nStX, nStY);
                oStVector.SetValue(nEndX - nStX, nEndY - nStY);
                double nThisAngle = oStVector.Angle();
                int nBegFlag;
                if (nBulge > 0)
                    nBegFlag = 1;
                else
                    nBegFlag = -1;
                double nCenterAngle = nThisAngle + nBegFlag * PI / 2;
                // Walks half the chord to the midpoint, then a quarter turn off the chord to the
                // centre: one side for a positive bulge, the other for a negative one. The result
                // is written straight into m_CenterPt.
                oStPt.Polar(nThisAngle, nChord / 2, oPoint);
                oPoint.Polar(nCenterAngle, nTan, m_CenterPt);
                oStVector.SetValue(nStX - m_CenterPt.x, nStY - m_CenterPt.y);
                oEndVctor.SetValue(nEndX - m_CenterPt.x, nEndY - m_CenterPt.y);
                // A negative bulge swaps the two end angles, so going from start to end keeps one
                // rotational sense whichever way the polyline runs.
                if (nBulge > 0)
                    m_nStartAngle = oStVector.Angle();
                else
                    m_nStartAngle = oEndVctor.Angle();
                if (nBulge > 0)
                    m_nEndAngle = oEndVctor.Angle();
                else
                    m_nEndAngle = oStVector.Angle();
                oStPt = null;
                oPoint = null;
                oStVector = null;
                oEndVctor = null;
            }

        }

        /// <summary>
        /// 判断输入的角度是否在当前圆弧的起始角度和终止角度所形成的弧度之中
        /// </summary>
        /// <param name="nAngle">输入的角度</param>
        /// <returns>如果输入的角度在当前圆弧的起始角度和终止角度所形成的弧度之中就返回True 否则就返回False</returns>
        public bool IsAngleInArc(double nAngle)
        {
            // Bounds are inclusive within 0.0000001. When the start angle is below the end angle,
            // the span is the plain interval; otherwise it wraps through zero, as start to 2 * PI
            // plus 0 to end. Example: start 5.5 and end 0.5 accept 6.0 and 0.2 but reject 3.0.
            // Equal start and end fall into the wrapped branch and accept every angle from 0 to 2
            // * PI.
            bool bAngInArc = false;
            if (m_nStartAngle < m_nEndAngle)
            {
                if ((nAngle > m_nStartAngle | Math.Abs(nAngle - m_nStartAngle) < nGeZero) & (nAngle < m_nEndAngle | Math.Abs(nAngle - m_nEndAngle) < nGeZero))
                {
                    bAngInArc = true;
                }
            }
            else
            {
                // Because & binds tighter than |, this reads as (start to 2 * PI) or (0 to end).
                if ((nAngle > m_nStartAngle | Math.Abs(nAngle - m_nStartAngle) < nGeZero) & (nAngle < 2 * PI | Math.Abs(nAngle - 2 * PI) < nGeZero) | (nAngle > 0 | Math.Abs(nAngle) < nGeZero) & (nAngle < m_nEndAngle | Math.Abs(nAngle - m_nEndAngle) < nGeZero))
                {
                    bAngInArc = true;
                }
            }
            return bAngInArc;
        }


    }
}
