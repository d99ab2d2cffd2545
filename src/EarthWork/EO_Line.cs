/*
 * Represents a 2D segment between two EO_Point end points, with a bulge value, and answers length,
 * adjacency, equality and intersection queries. Both intersection routines treat the segment as
 * start + t*(end - start). A parameter counts as on the segment when it lies in 0..1 within a 1e-7
 * tolerance, and nIntFlag decides which of the two figures must contain the point. Results go into
 * the caller's ref points, and the return value reports whether any were found.
 */
using System;

namespace BelriRio.EarthWork
{
	/// <summary>
	/// 空间对象直线的实现类
	/// </summary>
	public class EO_Line
	{
		private const double PI = 3.1415926;
		/// <summary>
		/// A tolerance of 1e-7 that rejects near-parallel lines and near-zero discriminants, and
		/// lets a parameter a hair outside 0 or 1 still count as on the segment.
		/// </summary>
		private const double nGeZero = 10.0E-08;
		private EO_Point m_StartPt;
		private EO_Point m_EndPt;
		private double m_nBulge;

		private void Class_Initialize_Renamed()
		{
			m_StartPt = new EO_Point();
			m_EndPt = new EO_Point();
			m_nBulge = 0;
		}

		public EO_Line()
		{
			Class_Initialize_Renamed();
		}

		/// <summary>
		/// 起点坐标
		/// </summary>
		public EO_Point StartPt
		{
			get { return m_StartPt; }
			set { m_StartPt = value; }
		}

		/// <summary>
		/// 终点坐标
		/// </summary>
		public EO_Point EndPt
		{
			get { return m_EndPt; }
			set { m_EndPt = value; }
		}

		/// <summary>
		/// 多段线的折线角度
		/// </summary>
		public double Bulge
		{
			get { return m_nBulge; }
			set { m_nBulge = value; }
		}

		/// <summary>
		/// 根据起点终点坐标，设置直线
		/// </summary>
		public void SetValue(double nStX, double nStY, double nEndX, double nEndY)
		{
			m_StartPt.x = nStX;
			m_StartPt.y = nStY;
			m_EndPt.x = nEndX;
			m_EndPt.y = nEndY;
		}

		/// <summary>
		/// 取直线长度
		/// </summary>
		public double GetLength()
		{
			return m_StartPt.DistanceTo(m_EndPt);
		}

		/// <summary>
		/// 获取与本线的关系，本线起点与线的起点还是终点相连
		/// </summary>
		/// <param name="oLine"></param>
		/// <returns>0=起点，1=终点，-1=不想邻</returns>
		public short NeighbourRelation(EO_Line oLine)
		{
			// Only this line's end point is compared, and oLine's start is tested first, so if
			// both of oLine's ends touch, the result is 0.
			short nRelation = -1;
			if (m_EndPt.IsEqualPt(oLine.StartPt)) {
				nRelation = 0;
			} else if (m_EndPt.IsEqualPt(oLine.EndPt)) {
				nRelation = 1;
			}

			return nRelation;
		}

		/// <summary>
		/// 反转线
		/// </summary>
		public void Reverse()
		{
			double nTempX = m_StartPt.x;
			double nTempY = m_StartPt.y;
			m_StartPt.x = m_EndPt.x;
			m_StartPt.y = m_EndPt.y;
			m_EndPt.x = nTempX;
			m_EndPt.y = nTempY;
		}

		/// <summary>
		/// 判断两条线是否相等
		/// </summary>
		/// <param name="oLine"></param>
		/// <returns>True=相同，False=不同</returns>
		public bool IsEqualLine(EO_Line oLine)
		{
			bool bEqual = false;
			// Lines count as equal in either direction; & evaluates both point comparisons even
			// when the first is false.
			if (m_StartPt.IsEqualPt(oLine.StartPt) & m_EndPt.IsEqualPt(oLine.EndPt)) {
				bEqual = true;
			} else if (m_StartPt.IsEqualPt(oLine.EndPt) & m_EndPt.IsEqualPt(oLine.StartPt)) {
				bEqual = true;
			}

			return bEqual;
		}

		/// <summary>
		/// 求线段与另一条线的交点
		/// </summary>
		/// <param name="oLine"></param>
		/// <param name="nIntFlag"> 
		/// 三种求交点方式
		/// 0=两条线相交
		/// 1=本线与被交线的延长线相交
		/// 2=本线的延长线与被交线相交
		/// 3=本线的延长线与被交线的延长线相交
		///   </param>
		/// <param name="oPtInt"></param>
		public bool IntersetWithLine(EO_Line oLine, short nIntFlag, ref EO_Point oPtInt)
		{
			// Stays false, and oPtInt keeps its old values, when oLine is null, the lines are
			// parallel or collinear, the flag is not 0 to 3, or the required segment test fails.
			bool bInt = false;

			if (oLine != null) {
				EO_Point H1 = oLine.StartPt;
				EO_Point H2 = oLine.EndPt;
				double nBy = m_EndPt.y - m_StartPt.y;
				double nAx = m_EndPt.x - m_StartPt.x;
				// Each line is written as nBy*x - nAx*y + nCy = 0, with nCy the cross product of
				// its end points; the same form is built for oLine below.
				double nCy = m_StartPt.y * m_EndPt.x - m_StartPt.x * m_EndPt.y;
				double nAx1;
				double nBy1 = H2.y - H1.y;
				nAx1 = H2.x - H1.x;
				double nCy1 = H1.y * H2.x - H1.x * H2.y;
				double nX;
				double nY;
				double nE = nBy * nAx1 - nBy1 * nAx;

				if (Math.Abs(nE) > nGeZero) {
					nY = H1.y - m_StartPt.y;
					nX = H1.x - m_StartPt.x;
					// nS is the parameter along oLine and nS1 the one along this line. For
					// example, this line (0,0)-(2,0) and oLine (1,-1)-(1,3) give nE = -8, nS =
					// 0.25 and nS1 = 0.5, and the point below comes out as (1,0).
					double nS = (nAx * nY - nBy * nX) / nE;
					double nS1 = (nAx1 * nY - nBy1 * nX) / nE;
					bool bIsOnArc = (nS > 0 | Math.Abs(nS) < nGeZero) & (nS < 1 | Math.Abs(nS - 1) < nGeZero);
					bool bIsOnArc1 = (nS1 > 0 | Math.Abs(nS1) < nGeZero) & (nS1 < 1 | Math.Abs(nS1 - 1) < nGeZero);

					// Flag 0 needs the point on both segments, 1 only on oLine's segment, 2 only
					// on this segment, and 3 on neither.
					if (nIntFlag == 0) {
						if (bIsOnArc & bIsOnArc1) {
							bInt = true;
						}
					} else if (nIntFlag == 1) {
						if (bIsOnArc) {
							bInt = true;
						}
					} else if (nIntFlag == 2) {
						if (bIsOnArc1) {
							bInt = true;
						}
					} else if (nIntFlag == 3) {
						bInt = true;
					}

					if (bInt) {
						oPtInt.x = (nAx * nCy1 - nAx1 * nCy) / nE;
						oPtInt.y = (nCy1 * nBy - nCy * nBy1) / nE;
					}
				}
			}

			return bInt;
		}

		/// <summary>
		/// 求线段与一个圆弧的交点
		/// </summary>
		/// <param name="oArc"></param>
		/// <param name="nIntFlag">
		///  三种求交点方式
		/// 0=两条线相交
		/// 1=本线与被交线的延长线相交
		/// 2=本线的延长线与被交线相交
		/// 3=本线的延长线与被交线的延长线相交
		///  </param>
		/// <param name="oPtInt1"></param>
		/// <param name="oPtInt2"></param>
		public short IntersetWithArc(EO_Arc oArc, short nIntFlag, ref EO_Point oPtInt1, ref EO_Point oPtInt2)
		{
			// Returns how many points (0 to 2) were written; the first accepted one always goes
			// into oPtInt1, and oPtInt2 is written only when two qualify.
			short nIntNo = 0;
			double nA;
			double nB;

			if (oArc != null) {
				double nR;
				double nX1;
				double nX2;
				double nY1;
				double nY2;
				double nAx;
				double nBy;
				double nCx;
				double nCy;
				nR = oArc.Radius;
				nX1 = m_StartPt.x;
				nX2 = m_EndPt.x;
				nY1 = m_StartPt.y;
				nY2 = m_EndPt.y;
				nAx = nX2 - nX1;
				nBy = nY2 - nY1;
				nCx = nX1 - oArc.CenterPt.x;
				nCy = nY1 - oArc.CenterPt.y;

				// Substituting start + t*(end - start) into the circle about the arc centre gives
				// nA2*t^2 + nB2*t + nC2 = 0; nTemp2 is its discriminant, negative when the
				// infinite line misses the circle.
				double nA2 = nAx * nAx + nBy * nBy;
				double nB2 = 2 * (nAx * nCx + nBy * nCy);
				double nC2 = nCx * nCx + nCy * nCy - nR * nR;
				double nTemp2 = nB2 * nB2 - 4 * nA2 * nC2;

				if (nTemp2 >= 0) {
					if (Math.Abs(nTemp2) < nGeZero) {
						bool bTemp = false;
						double nR1;
						nR1 = (-nB2 + Math.Sqrt(nTemp2)) / (2 * nA2);
						bool bIsOnLine = (nR1 > 0 | Math.Abs(nR1) < nGeZero) & (nR1 < 1 | Math.Abs(nR1 - 1) < nGeZero);

						// Flag 3 accepts the point outright, flag 1 skips the segment test, flag 2
						// skips the arc-angle test, and flag 0 needs both tests.
						if (nIntFlag == 3) {
							bTemp = true;
						} else if (nIntFlag == 1 | bIsOnLine) {
							// Dividing by the radius makes (nA, nB) the unit vector from the
							// centre to the point, so Atan2 gives its angle about the centre.
							nB = (nBy * nR1 + nCy) / nR;
							nA = (nAx * nR1 + nCx) / nR;
							double nAngle = Math.Atan2(nB, nA);
							if (Math.Abs(nAngle) > nGeZero) {
								// Atan2 gives -pi..pi; adding 2*PI for negatives maps the angle
								// into 0..2*PI for IsAngleInArc.
								if (nAngle < 0) {
									nAngle = nAngle + 2 * PI;
								}
							}
							if (nIntFlag == 2 | oArc.IsAngleInArc(nAngle)) {
								bTemp = true;
							}
						}

						if (bTemp) {
							nIntNo = 1;
							oPtInt1.x = nX1 + nAx * nR1;
							oPtInt1.y = nY1 + nBy * nR1;
						}
					} else {
						// For example, line (-2,0)-(2,0) with centre (0,0) and radius 1 gives nA2
						// = 16, nB2 = -16, nC2 = 3 and nTemp2 = 64, so nR1 = 0.75 at (1,0) and nR2
						// = 0.25 at (-1,0).
						double nR1 = (-nB2 + Math.Sqrt(nTemp2)) / (2 * nA2);
						double nR2 = (-nB2 - Math.Sqrt(nTemp2)) / (2 * nA2);
						bool bIsOnLine1 = (nR1 > 0 | Math.Abs(nR1) < nGeZero) & (nR1 < 1 | Math.Abs(nR1 - 1) < nGeZero);
						bool bIsOnLine2 = (nR2 > 0 | Math.Abs(nR2) < nGeZero) & (nR2 < 1 | Math.Abs(nR2 - 1) < nGeZero);

						if (nIntFlag == 3) {
							nIntNo = 2;
							oPtInt1.x = nX1 + nAx * nR1;
							oPtInt1.y = nY1 + nBy * nR1;
							oPtInt2.x = nX1 + nAx * nR2;
							oPtInt2.y = nY1 + nBy * nR2;
						} else {
							if (nIntFlag == 1 | bIsOnLine1) {
								nB = (nBy * nR1 + nCy) / nR;
								nA = (nAx * nR1 + nCx) / nR;
								double nAngle = Math.Atan2(nB, nA);
								if (Math.Abs(nAngle) > nGeZero) {
									if (nAngle < 0) {
										nAngle = nAngle + 2 * PI;
									}
								}
								if (nIntFlag == 2 | oArc.IsAngleInArc(nAngle)) {
									nIntNo = (short)(nIntNo + 1);
									oPtInt1.x = nX1 + nAx * nR1;
									oPtInt1.y = nY1 + nBy * nR1;
								}
							}

							// If the first root was rejected, the second root is stored in
							// oPtInt1, so accepted points always fill the outputs from the first.
							if (nIntFlag == 1 | bIsOnLine2) {
								nB = (nBy * nR2 + nCy) / nR;
								nA = (nAx * nR2 + nCx) / nR;
								double nAngle = Math.Atan2(nB, nA);
								if (Math.Abs(nAngle) > nGeZero) {
									if (nAngle < 0) {
										nAngle = nAngle + 2 * PI;
									}
								}
								if (nIntFlag == 2 | oArc.IsAngleInArc(nAngle)) {
									nIntNo = (short)(nIntNo + 1);
									if (nIntNo == 1) {
										oPtInt1.x = nX1 + nAx * nR2;
										oPtInt1.y = nY1 + nBy * nR2;
									} else {
										oPtInt2.x = nX1 + nAx * nR2;
										oPtInt2.y = nY1 + nBy * nR2;
									}
								}
							}
						}
					}
				}
			}

			return nIntNo;
		}
	}
}
