/*
 * Plane geometry on raw coordinates: point coincidence, point-in-rectangle and the bounding box of
 * a flat x, y array, all built on the 0.000001 tolerance comparisons in EO_General.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BelriRio.EarthWork
{
    /// <summary>
    /// 几何公共函数封装类，提供几何相关方法。
    /// </summary>
    public class EO_Geometry
    {

        /// <summary>
        /// 判断两个点是否一样
        /// </summary>
        public static bool IsSamePoint(double nXA, double nYA, double nXB, double nYB)
        {
            bool blnSame = false;
            // Coincident when both x and y differ by less than 0.000001.
            if (EO_General.IsEqual(nXA, nXB) & EO_General.IsEqual(nYA, nYB))
            {
                blnSame = true;
            }
            return blnSame;
        }

        /// <summary>
        /// 判断坐标点(nX, nY)是否在一矩形范围之中
        /// </summary>
        /// <param name="nMinX">矩形范围的最左下坐标X</param>
        /// <param name="nMinY">矩形范围的最左下坐标Y</param>
        /// <param name="nMaxX">矩形范围的最右上坐标X</param>
        /// <param name="nMaxY">矩形范围的最右上坐标Y</param>
        /// <param name="nX">要判断有没有落在矩形范围之中的点X</param>
        /// <param name="nY">要判断有没有落在矩形范围之中的点Y</param>
        /// <param name="bIncludeBorder">True为包含边界线</param>
        public static bool IsPointInRegion( double nMinX,  double nMinY,  double nMaxX,  double nMaxY,  double nX,  double nY,  bool bIncludeBorder)
        {
            double nTemp;
            bool blnInRegion = false;
            // Corners may come in any order and are swapped into min and max first. With the
            // border included, a point counts as inside unless it lies more than 0.000001 outside;
            // without it, the point must be more than 0.000001 inside. Example: for the rectangle
            // 0 to 10, the point (10, 5) is inside with the border and outside without it.
            if (nMinX > nMaxX)
            {
                nTemp = nMinX;
                nMinX = nMaxX;
                nMaxX = nTemp;
            }
            if (nMinY > nMaxY)
            {
                nTemp = nMinY;
                nMinY = nMaxY;
                nMaxY = nTemp;
            }
            if (bIncludeBorder)
            {
                if ((EO_General.IsLessThan(nX, nMinX) | EO_General.IsLargerThan(nX, nMaxX) | EO_General.IsLessThan(nY, nMinY) | EO_General.IsLargerThan(nY, nMaxY)))
                {
                    blnInRegion = false;
                }
                else
                {
                    blnInRegion = true;
                }
            }
            else if (EO_General.IsLargerThan(nX, nMinX) & EO_General.IsLessThan(nX, nMaxX) & EO_General.IsLargerThan(nY, nMinY) & EO_General.IsLessThan(nY, nMaxY))
            {
                blnInRegion = true;
            }
            else
            {
                blnInRegion = false;
            }
            return blnInRegion;
        }

        /// <summary>
        /// 获得输入坐标的范围
        /// </summary>
        /// <param name="arPoint">要计算的坐标串</param>
        public static bool GetBoundingBox(double[] arPoint, ref double[] arBounding)
        {
            bool bRes = false;
            short i, nUBind;
            double nMinX = 0, nMinY = 0;
            double nMaxX = 0, nMaxY = 0;
            // Reads x, y pairs from index 0, and the loop stops at UBound - 1, so an odd trailing
            // value is skipped. Results go into arBounding, which needs at least four slots, in
            // the order minX, maxX, minY, maxY. Example: {1, 5, 3, 2} gives 1, 3, 2, 5.
            nUBind = (short)Information.UBound(arPoint, 1);
            for (i = 0; i <= nUBind - 1; i += 2)
            {
                if (i == 0)
                {
                    nMinX = arPoint[(int)i];
                    nMaxX = arPoint[(int)i];
                    nMinY = arPoint[i + 1];
                    nMaxY = arPoint[i + 1];
                }
                else
                {
                    nMinX = (nMinX < arPoint[(int)i]) ? nMinX : arPoint[(int)i];
                    nMaxX = (nMaxX > arPoint[(int)i]) ? nMaxX : arPoint[(int)i];
                    nMinY = (nMinY < arPoint[i + 1]) ? nMinY : arPoint[i + 1];
                    nMaxY = (nMaxY > arPoint[i + 1]) ? nMaxY : arPoint[i + 1];
                }
            }
            // An empty or single-element array returns false and leaves arBounding untouched.
            if (nUBind > 0)
            {
                bRes = true;
                arBounding[0] = nMinX;
                arBounding[1] = nMaxX;
                arBounding[2] = nMinY;
                arBounding[3] = nMaxY;
            }
            return bRes;
        }

    }


}
