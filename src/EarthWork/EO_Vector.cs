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
			// The local Atan2 returns π/2 or 3π/2 when X is within 1e-7 of zero, so vertical vectors
			// give one of those angles.
			double nAngle = Atan2(m_nY, m_nX);

			// A vector with X below zero lies in the second or third quadrant or on the negative X
			// axis, so π is added.
			if (m_nX < -nGeZero) {
				nAngle = nAngle + PI;
			}

			return nAngle;
		}

		private double Atan2(double nY, double nX)
		{
			double nAngle = 0;
			if (Math.Abs(nX) > nGeZero) {
				nAngle = Math.Atan(nY / nX);
			} else if (nY > 0) {
				nAngle = PI / 2;
			} else if (nY < 0) {
				nAngle = 3 * PI / 2;
			}

			return nAngle;
		}
	}
}
