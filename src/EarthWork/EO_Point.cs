/*
 * Mutable plane point offering distance, direction, polar placement and tolerance equality. Angles
 * are radians from the positive x axis, counterclockwise, as Polar's cosine for x and sine for y
 * show. AngleTo returns them in the range 0 to 2 * PI, using the class's own Atan2 and approximate
 * PI.
 */
using System;


namespace BelriRio.EarthWork
{
    /// <summary>
    /// AutoHelper坐标点类，存贮点的几何信息，用于表达线路几何。
    /// </summary>
    public class EO_Point
    {
        private const double PI = 3.1415926;
        private const double nGeZero = 0.0000001;
        private double m_nX;  //X坐标
        private double m_nY;  //Y坐标

        /// <summary>
        /// X坐标属性
        /// </summary>
        public double x
        {
            get
            {
                return m_nX;
            }
            set
            {
                m_nX = value;
            }
        }

        /// <summary>
        /// Y坐标属性
        /// </summary>
        public double y
        {
            get
            {
                return m_nY;
            }
            set
            {
                m_nY = value;
            }
        }

        /// <summary>
        /// 批量赋值函数，为多个坐标属性赋值。
        /// </summary>
        /// <param name="nX">X坐标</param>
        /// <param name="nY">Y坐标</param>
        public void SetValue(double nX, double nY)
        {
            m_nX = nX;
            m_nY = nY;
        }

        /// <summary>
        /// 计算当前点与输入点的坐标方位角
        /// </summary>
        /// <param name="oPoint">输入的点</param>
        public double AngleTo(EO_Point oPoint)
        {
            // Direction from this point to oPoint. Atan2 returns between -PI/2 and 3 * PI/2, and
            // adding 2 * PI lifts the negative part. Example: toward (0, -1) from the origin gives
            // -PI/2 and then 3 * PI/2; toward (-1, -1) gives PI/4 + PI. Coincident points give 0.
            double nFaAngle = Atan2(oPoint.y - m_nY, oPoint.x - m_nX);
            if (nFaAngle < 0)
                nFaAngle = nFaAngle + 2 * PI;
            return nFaAngle;
        }

        /// <summary>
        /// 计算当前点与输入点的平面两点间距离
        /// </summary>
        /// <param name="oPoint">输入的点</param>
        public double DistanceTo(EO_Point oPoint)
        {
            double nDisX = Math.Abs(m_nX - oPoint.x);
            double nDisY = Math.Abs(m_nY - oPoint.y);
            return Math.Sqrt(nDisX * nDisX + nDisY * nDisY);
        }

        /// <summary>
        /// 极坐标算法
        /// </summary>
        public void Polar(double nAngle, double nDistance, EO_Point oPoint)
        {
            // Writes the result into oPoint instead of returning a new point, and does nothing
            // when oPoint is null. Example: (1, 1) with angle PI/2 and distance 2 gives about (1,
            // 3).
            if (oPoint != null)
            {
                oPoint.x = m_nX + nDistance * Math.Cos(nAngle);
                oPoint.y = m_nY + nDistance * Math.Sin(nAngle);
            }
        }

        /// <summary>
        /// 判断两点是否重合
        /// </summary>
        /// <param name="oPoint">要判断的点</param>
        public bool IsEqualPt(EO_Point oPoint)
        {
            bool bEqual = false;
            // Uses EO_General's 0.000001 tolerance, not this class's 0.0000001.
            if (EO_General.IsEqual(m_nX, oPoint.x) & EO_General.IsEqual(m_nY, oPoint.y))
            {
                bEqual = true;
            }
            return bEqual;
        }

        /// <summary>
        /// 求两个坐标之间的方向
        /// </summary>
        /// <param name="nY">点2(nX, nY)与点1(m_nX, m_nY)求方向。</param>
        /// <returns>方向角，用弧度单位表达，0度对应弧度值为0，90度对应弧度值为PI/2，360度对应弧度值为PI*2，依此类推。</returns>
        private double Atan2(double nY, double nX)
        {
            double nRes = 0;
            // An x difference within 0.0000001 counts as vertical and gives PI/2 or -PI/2 by the
            // sign of y. Otherwise the arctangent is shifted by PI when x is negative, to reach
            // the left half plane.
            if (Math.Abs(nX) > nGeZero)
            {
                nRes = Math.Atan(nY / nX);
                if (nX < 0)
                    nRes = nRes + PI;
            }
            else if (nY > nGeZero)
            {
                nRes = PI / 2;
            }
            else if (nY < -nGeZero)
            {
                nRes = -PI / 2;
            }
            return nRes;
        }
    }
}
