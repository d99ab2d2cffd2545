using System;

namespace BelriRio.EarthWork
{
	/// <summary>
	/// 空间向量实现的类
	/// </summary>
	public class EO_Vector
	{
		private const double PI = 3.1415926;
		private const double nGeZero = 10.0E-08;
		private double m_nX;
		private double m_nY;

		/// <summary>
		/// 初始化向量
		/// </summary>
		public void SetValue(double nX, double nY)
		{
			m_nX = nX;
			m_nY = nY;
		}

		/// <summary>
		/// 求方位角
		/// </summary>
		public double Angle()
		{
			// The local Atan2 returns 0 when X is within 1e-7 of zero, so vertical vectors give an
			// angle of 0.
			double nAngle = Atan2(m_nY, m_nX);

			// && binds tighter than |, so the third-quadrant test stands alone and is applied even
			// when nAngle is near zero.
			if (Math.Abs(nAngle) > nGeZero && m_nX < 0 & m_nY > 0 | m_nX < 0 & m_nY < 0) {
				nAngle = nAngle + PI;
			}

			return nAngle;
		}

		private double Atan2(double nY, double nX)
		{
			double nAngle = 0;
			if (Math.Abs(nX) > nGeZero) {
				nAngle = Math.Atan(nY / nX);
			}

			return nAngle;
		}
	}
}
