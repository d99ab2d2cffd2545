/*
 * Computes fill and cut earthwork volumes for one grid cell from its corner heights: zero or more
 * counts as fill, negative as cut. Height arrays are indexed from 1, and element 0 is unused.
 * FourPrismNearArithmetic picks a formula by how many of the four corners are non-negative, using
 * TF1 and TF2 to find the corners that share edges. A cell whose two fill corners sit on a
 * diagonal goes to ThreePrismNearArithmetic, which splits the square into right triangles.
 * GetParameter classifies each triangle by sign, and ThreePrismNearArithmeticSub applies the
 * matching volume formula.
 */
using System;
using Microsoft.VisualBasic;
using BelriRio.EarthWork;


namespace BelriRio.EarthWork
{
    /// <summary>
    /// 挖填方算法函数封装类
    /// </summary>
    /// <remarks>各种算法公式详见《三维设计结合三维原理和计算方法.doc》文档</remarks>
    public class EO_Arithmetic
    {
        /// <summary>
        /// 四棱柱有一条边是水平边时的计算函数
        /// </summary>
        /// <param name="nXSpace">棱柱X方向长度</param>
        /// <param name="nYSpace">棱柱Y方向长度</param>
        /// <param name="arElev">棱柱各角标高，arElev开始元素值忽略不用，从1开始</param>
        /// <param name="nFillVolume">返回的填方量</param>
        /// <param name="nCutVolume">返回的挖方量</param>
        public static void FourPrismNearArithmetic(double nXSpace, double nYSpace, double[] arElev, ref double nFillVolume, ref double nCutVolume)
        {
            double nArea;
            int i;
            double nH1 = 0, nH2 = 0;
            double nH3 = 0;
            double nH4 = 0;
            short nFlag;
            // Corners are taken as numbered around the cell, and both volumes come back as
            // positive amounts through the ref outputs.
            nArea = nXSpace * nYSpace;

            nFlag = numTF(arElev);
            

            switch (nFlag)
            {
                // All corners below zero: cut is the area times the mean depth, e.g. area 100 and
                // heights -1, -2, -3, -2 give 200.
                case 0:
                    nFillVolume = 0;
                    nCutVolume = nArea * -(arElev[1] + arElev[2] + arElev[3] + arElev[4]) / 4;
                    break;
                // One fill corner i: TF1(i) is its opposite corner, and 5 - i and 5 - TF1(i) are
                // its two neighbours; these become nH2, nH3 and nH4 as absolute depths.
                case 1:
                    for (i = 1; i <= 4; i++)
                    {
                        if (arElev[i] >= 0)
                        {
                            nH1 = arElev[i];
                            nH2 = System.Math.Abs(arElev[TF1(i)]);
                            nH3 = System.Math.Abs(arElev[5 - i]);
                            nH4 = System.Math.Abs(arElev[5 - TF1(i)]);
                            break;
                        }
                    }
                    // Fill is the corner pyramid bounded by the zero crossings on the two edges
                    // leaving nH1. Example: area 100, nH1 = 1 and the other three at -1 give fill
                    // 100 / 24, about 4.17, and cut 100 * 4 / 6 + 4.17, about 70.83.
                    nFillVolume = nArea * System.Math.Pow(nH1, 3) / (6 * (nH3 + nH1) * (nH4 + nH1));
                    nCutVolume = nArea * (2 * nH3 + nH2 + 2 * nH4 - nH1) / 6 + nFillVolume;
                    break;
                case 2:
                    // Looks for a side pair i, i + 1 that are both fill. nH2 is the cut corner
                    // next to nH4 and nH3 the one next to nH1, so each fill height pairs with the
                    // cut height across the same edge. With exactly two fill corners at most one
                    // pair can match.
                    for (i = 1; i <= 3; i++)
                    {
                        if (arElev[i] >= 0 & arElev[i + 1] >= 0)
                        {
                            nH4 = arElev[i];
                            nH1 = arElev[i + 1];
                            nH2 = System.Math.Abs(arElev[TF2(i)]);
                            nH3 = System.Math.Abs(arElev[10 - 2 * i - 1 - TF2(i)]);
                        }
                    }
                    // All four still 0 means no adjacent pair matched. The non-negative corners
                    // are then 1 and 4, which are adjacent through the wrap-around, or a diagonal
                    // pair, whose square is taken as two triangular prisms split either way.
                    if (nH3 == nH2 && nH2 == nH4 && nH4 == nH1 && nH1 == 0)
                    {
                        if (arElev[4] < 0 | arElev[1] < 0)
                        {
                            // The square root of the area serves as the triangle leg, and mode 3
                            // averages both diagonal splits; break leaves the switch with those
                            // results.
                            ThreePrismNearArithmetic(System.Math.Sqrt(nArea), arElev, 3, ref nFillVolume, ref nCutVolume);
                            break;
                        }
                        nH4 = arElev[4];
                        nH1 = arElev[1];
                        nH2 = System.Math.Abs(arElev[3]);
                        nH3 = System.Math.Abs(arElev[2]);
                    }
                    // Example: heights 1, 1, -1, -1 match at i = 1 and make nH4, nH1, nH2 and nH3
                    // all 1, so fill and cut are each a quarter of the area.
                    nFillVolume = nArea * (System.Math.Pow(nH4, 2) / (nH2 + nH4) + System.Math.Pow(nH1, 2) / (nH3 + nH1)) / 4;
                    nCutVolume = nArea * (System.Math.Pow(nH3, 2) / (nH3 + nH1) + System.Math.Pow(nH2, 2) / (nH2 + nH4)) / 4;
                    break;
                case 3:
                    for (i = 1; i <= 4; i++)
                    {
                        // Negates heights until it reaches the single cut corner, so the case-1
                        // layout applies with fill and cut exchanged. The negation is written into
                        // the caller's array for every corner up to and including that one.
                        arElev[i] = -arElev[i];
                        if (arElev[i] > 0)
                        {
                            nH1 = System.Math.Abs(arElev[i]);
                            nH2 = System.Math.Abs(arElev[TF1(i)]);
                            nH3 = System.Math.Abs(arElev[5 - i]);
                            nH4 = System.Math.Abs(arElev[5 - TF1(i)]);
                            break;
                        }
                    }
                    nCutVolume = nArea * System.Math.Pow(nH1, 3) / (6 * (nH3 + nH1) * (nH4 + nH1));
                    nFillVolume = nArea * (2 * nH3 + nH2 + 2 * nH4 - nH1) / 6 + nCutVolume;
                    break;
                // All corners zero or above: fill is the area times the mean height.
                case 4:
                    nCutVolume = 0;
                    nFillVolume = nArea * (arElev[1] + arElev[2] + arElev[3] + arElev[4]) / 4;
                    break;
            }

        }

        /// <summary>
        /// 三棱柱有边是水平边时的计算函数
        /// </summary>
        /// <param name="nSpace">三棱柱的边长度</param>
        /// <param name="arElev">三棱柱的三个角点标高，arElev开始元素值忽略不用，从1开始</param>
        /// <param name="nNearFlag">棱柱形状，1是arElev(1),arElev(2),arElev(4)构成一个三棱柱，2是arElev(1),arElev(3),arElev(4)构成一个三棱柱，3是arElev(1),arElev(2),arElev(3),arElev(4)构成2个三棱柱</param>
        /// <param name="nFillVolume">返回的填方量</param>
        /// <param name="nCutVolume">返回的挖方量</param>
        public static void ThreePrismNearArithmetic(double nSpace, double[] arElev, int nNearFlag, ref double nFillVolume, ref double nCutVolume)
        {
            double n1FillV = 0;
            double n1CutV = 0;
            double n2FillV = 0;
            double n2CutV = 0;
            // Modes 1 and 2 each cover the whole square as two triangles along one diagonal, and
            // mode 3 averages the two splits. Any other mode leaves both outputs unchanged.
            if (nNearFlag == 1 | nNearFlag == 2)
            {
                ThreePrismNearArithmeticCal(nSpace, arElev, nNearFlag, ref nFillVolume, ref nCutVolume);
            }
            else if (nNearFlag == 3)
            {
                ThreePrismNearArithmeticCal(nSpace, arElev, 1, ref n1FillV, ref n1CutV);
                ThreePrismNearArithmeticCal(nSpace, arElev, 2, ref n2FillV, ref n2CutV);
                nFillVolume = (n1FillV + n2FillV) / 2;
                nCutVolume = (n1CutV + n2CutV) / 2;
            }
        }

        /// <summary>
        /// 三棱柱有边是水平边时的计算过程
        /// </summary>
        /// <param name="nSpace">三棱柱的边长度</param>
        /// <param name="arElev">三棱柱的三个角点标高，arElev开始元素值忽略不用，从1开始</param>
        /// <param name="nNearFlag">棱柱形状，1是arElev(1),arElev(2),arElev(4)构成一个三棱柱，2是arElev(1),arElev(3),arElev(4)构成一个三棱柱，3是arElev(1),arElev(2),arElev(3),arElev(4)构成2个三棱柱</param>
        /// <param name="nFillVolume">返回的填方量</param>
        /// <param name="nCutVolume">返回的挖方量</param>
        private static void ThreePrismNearArithmeticCal(double nSpace, double[] arElev, int nNearFlag, ref double nFillVolume, ref double nCutVolume)
        {
            // Works only on an array with upper bound 4; otherwise the outputs are untouched. Mode
            // 1 splits along the diagonal through corners 2 and 4, mode 2 along the one through 1
            // and 3, and the two triangle results are summed. Slot 0 of arV1 and arV2 stays
            // unused, matching the 1-based layout.
            short i;
            double nH1 = 0, nH2 = 0, nH3 = 0, nH4 = 0;
            double[] arV1 = new double[4];
            double[] arV2 = new double[4];
            i = (short)Microsoft.VisualBasic.Information.UBound(arElev, 1);
            if (i == 4)
            {
                if (nNearFlag == 1)
                {
                    arV2[1] = arElev[1];
                    arV2[2] = arElev[2];
                    arV2[3] = arElev[4];
                    arV1[1] = arElev[2];
                    arV1[2] = arElev[3];
                    arV1[3] = arElev[4];
                }
                else if (nNearFlag == 2)
                {
                    arV2[1] = arElev[1];
                    arV2[2] = arElev[3];
                    arV2[3] = arElev[4];
                    arV1[1] = arElev[1];
                    arV1[2] = arElev[2];
                    arV1[3] = arElev[3];
                }
                ThreePrismNearArithmeticSub(nSpace, arV2, ref nH1, ref nH2);
                ThreePrismNearArithmeticSub(nSpace, arV1, ref nH3, ref nH4);
                nFillVolume = nH1 + nH3;
                nCutVolume = nH2 + nH4;
            }
        }

        /// <summary>
        /// Volume of one right triangular prism whose two legs are nSpace, from corner heights in
        /// slots 1 to 3. In the all-one-sign case only the matching output is written; the other
        /// keeps its incoming value, which ThreePrismNearArithmeticCal sets to zero.
        /// </summary>
        private static void ThreePrismNearArithmeticSub(double nSpace, double[] arElev, ref double nFillVolume, ref double nCutVolume)
        {
            short i;
            double nH1 = 0, nH2 = 0, nH3 = 0;
            short nFlag = 0;
            i = (short)Microsoft.VisualBasic.Information.UBound(arElev, 1);
            if (i == 3)
            {
                GetParameter(arElev, ref nH1, ref nH2, ref nH3, ref nFlag);
                //三个角点高程全为正或全为负
                if (nFlag == 1 | nFlag == -1)
                {
                    // Triangle area nSpace² / 2 times the mean height (sum / 3); e.g. leg 10 and
                    // heights 1, 2, 3 give 100.
                    var nVolume = System.Math.Abs(nSpace * nSpace * (nH1 + nH2 + nH3) / 6);
                    switch (nFlag)
                    {
                        case 1:
                            nFillVolume = nVolume;
                            break;
                        case -1:
                            nCutVolume = nVolume;
                            break;
                    }
                }
                //Elev三个角点高程中相邻两点反号
                else if (nFlag == 2 | nFlag == -2)
                {
                    double nCut;
                    // nH3 is the corner whose sign differs, so nCut is the small pyramid at that
                    // corner and nFill the rest of the prism. For flag -2 that odd corner is fill,
                    // hence the swap below. Example: leg 10 and nH1 = nH2 = nH3 = 1 give 100 / 24,
                    // about 4.17, and 100 / 6 * 1.25, about 20.83.
                    nCut = System.Math.Abs(nSpace * nSpace / 6 * nH3 * nH3 * nH3 / ((nH1 + nH3) * (nH2 + nH3)));
                    double nFill = System.Math.Abs(nSpace * nSpace / 6 * (nH3 * nH3 * nH3 / ((nH1 + nH3) * (nH2 + nH3)) - nH3 + nH2 + nH1));
                    switch (nFlag)
                    {
                        case 2:
                            nFillVolume = nFill;
                            nCutVolume = nCut;
                            break;
                        case -2:
                            nFillVolume = nCut;
                            nCutVolume = nFill;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 三棱柱标高部分的代数标记
        /// </summary>
        /// <param name="arElev">三棱柱的三个角点标高，arElev开始元素值忽略不用，从1开始</param>
        /// <param name="nFlag">特征代码</param>
        private static void GetParameter(double[] arElev, ref double nH1, ref double nH2, ref double nH3, ref short nFlag)
        {
            // The eight branches cover every sign pattern of three corners, so nFlag is always
            // set. nH3 always receives the corner of the odd sign and nH1, nH2 the other two, and
            // all three come back as absolute values.
            double nElev1, nElev2, nElev3;
            nElev1 = arElev[1];
            nElev2 = arElev[2];
            nElev3 = arElev[3];

            // A flag of ±1 means all corners share a sign. A flag of ±2 means one corner differs,
            // and the sign of the flag gives the majority sign. A corner within 0.000001 of zero
            // counts as positive.
            if (!EO_General.IsLessThan(nElev1, 0) & !EO_General.IsLessThan(nElev2, 0) & !EO_General.IsLessThan(nElev3, 0))
            {
                nH1 = nElev1;
                nH2 = nElev2;
                nH3 = nElev3;
                nFlag = 1;
            }
            else if (EO_General.IsLessThan(nElev1, 0) & EO_General.IsLessThan(nElev2, 0) & EO_General.IsLessThan(nElev3, 0))
            {
                nH1 = nElev1;
                nH2 = nElev2;
                nH3 = nElev3;
                nFlag = -1;
            }
            else if (EO_General.IsLessThan(nElev1, 0) & !EO_General.IsLessThan(nElev2, 0) & !EO_General.IsLessThan(nElev3, 0))
            {
                nH1 = nElev3;
                nH2 = nElev2;
                nH3 = nElev1;
                nFlag = 2;
            }
            else if (EO_General.IsLessThan(nElev2, 0) & !EO_General.IsLessThan(nElev1, 0) & !EO_General.IsLessThan(nElev3, 0))
            {
                nH1 = nElev1;
                nH2 = nElev3;
                nH3 = nElev2;
                nFlag = 2;
            }
            else if (EO_General.IsLessThan(nElev3, 0) & !EO_General.IsLessThan(nElev1, 0) & !EO_General.IsLessThan(nElev2, 0))
            {
                nH1 = nElev1;
                nH2 = nElev2;
                nH3 = nElev3;
                nFlag = 2;
            }
            else if (!EO_General.IsLessThan(nElev1, 0) & EO_General.IsLessThan(nElev2, 0) & EO_General.IsLessThan(nElev3, 0))
            {
                nH1 = nElev3;
                nH2 = nElev2;
                nH3 = nElev1;
                nFlag = -2;
            }
            else if (!EO_General.IsLessThan(nElev2, 0) & EO_General.IsLessThan(nElev1, 0) & EO_General.IsLessThan(nElev3, 0))
            {
                nH1 = nElev1;
                nH2 = nElev3;
                nH3 = nElev2;
                nFlag = -2;
            }
            else if (!EO_General.IsLessThan(nElev3, 0) & EO_General.IsLessThan(nElev1, 0) & EO_General.IsLessThan(nElev2, 0))
            {
                nH1 = nElev1;
                nH2 = nElev2;
                nH3 = nElev3;
                nFlag = -2;
            }
            nH1 = System.Math.Abs(nH1);
            nH2 = System.Math.Abs(nH2);
            nH3 = System.Math.Abs(nH3);
        }

        /// <summary>
        /// 返回值中的的正数个数
        /// </summary>
        /// <param name="varH">要判断的值</param>
        public static short numTF(double[] varH)
        {
            // Counts corners 1 to 4 that are zero or above, giving 0 to 4. Unlike GetParameter it
            // uses no tolerance, so -0.0000005 counts as cut here.
            short asdf = 0;
            asdf = 0;
            short i;
            for (i = 1; i <= 4; i++)
            {
                if (varH[i] >= 0)
                {
                    asdf = (short)(asdf + 1);
                }
            }
            return asdf;
        }

        /// <summary>
        /// 输入位置，得到下一个元素的逻辑位置
        /// </summary>
        public static short TF1(int i)
        {
            // For 1 to 4 returns the diagonally opposite corner, pairing 1 with 3 and 2 with 4;
            // any other input gives 0.
            short a = 0;
            switch (i)
            {
                case 1:
                    a = 3;
                    break;
                case 2:
                    a = 4;
                    break;
                case 3:
                    a = 1;
                    break;
                case 4:
                    a = 2;
                    break;
            }
            return a;
        }

        /// <summary>
        /// 输入位置，得到下下个为正数的元素的逻辑位置
        /// </summary>
        public static short TF2(int i)
        {
            // For the side pair i, i + 1 returns the other neighbour of corner i: 4 for 1, 1 for 2
            // and 2 for 3; any other input gives 0.
            short a = 0;
            switch (i)
            {
                case 1:
                    a = 4;
                    break;
                case 2:
                    a = 1;
                    break;
                case 3:
                    a = 2;
                    break;
            }
            return a;
        }

    }


}
