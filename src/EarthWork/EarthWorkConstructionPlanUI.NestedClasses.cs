/*
 * Groups the form's nested helpers: tolerance-based comparisons and point/rectangle tests, array
 * and formatting utilities, AutoCAD ActiveX drawing with XData tagging, and earthwork volume
 * formulas for one grid cell. The comparison helpers in EO_General treat values closer than 1e-6
 * as equal, and EO_Geometry and the prism code build on them. SetXData and IsThisEntity share one
 * two-item XData layout read from the same EO_Setting instance, so entities drawn by AddGridLine
 * can be recognised later. FourPrismNearArithmetic picks a formula by how many of four corner
 * heights are non-negative, with positive meaning fill. It can fall back to
 * ThreePrismNearArithmetic, which splits the square along a diagonal; corner arrays are 1-based
 * and index 0 is unused.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;

namespace BelriRio.EarthWork
{
	public partial class EarthWorkConstructionPlanUI : Form
	{
		/// <summary>
		/// 几何类
		/// </summary>
		public class EO_Geometry
		{
			/// <summary>
			/// 判断两点是否重合
			/// </summary>
			/// <returns>True=是，False=否 </returns>
			public static bool IsSamePoint(double nXA, double nYA, double nXB, double nYB)
			{
				// Coordinates match when each differs by less than 1e-6; & evaluates both
				// comparisons.
				bool bSame = false;

				if (EarthWorkConstructionPlanUI.EO_General.IsEqual(nXA, nXB) & 
					EarthWorkConstructionPlanUI.EO_General.IsEqual(nYA, nYB)) {
					bSame = true;
				}

				return bSame;
			}

			/// <summary>
			/// 判断点是否在某个矩形域内
			/// </summary>
			/// <returns>True=是，False=否 </returns>
			public static bool IsPointInRegion(double nMinX, double nMinY, double nMaxX, double nMaxY, double nX, double nY, bool bIncludeBorder)
			{
				// Swapping the bounds first lets callers pass opposite corners in any order.
				bool bInRegion = false;

				if (nMinX > nMaxX) {
					var nTemp = nMinX;
					nMinX = nMaxX;
					nMaxX = nTemp;
				}

				if (nMinY > nMaxY) {
					var nTemp = nMinY;
					nMinY = nMaxY;
					nMaxY = nTemp;
				}

				// With the border included, a point is rejected only when it is more than 1e-6
				// outside, so x = -0.0000005 in 0..10 still counts. Without the border it must be
				// more than 1e-6 inside, so x = 0 is rejected.
				if (bIncludeBorder) {
					if (EarthWorkConstructionPlanUI.EO_General.IsLessThan(nX, nMinX) | 
						EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nX, nMaxX) | 
						EarthWorkConstructionPlanUI.EO_General.IsLessThan(nY, nMinY) | 
						EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nY, nMaxY)) {
						bInRegion = false;
					} else {
						bInRegion = true;
					}
				} else if (EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nX, nMinX) & 
					EarthWorkConstructionPlanUI.EO_General.IsLessThan(nX, nMaxX) & 
					EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nY, nMinY) & 
					EarthWorkConstructionPlanUI.EO_General.IsLessThan(nY, nMaxY)) {
					bInRegion = true;
				} else {
					bInRegion = false;
				}

				return bInRegion;
			}

			/// <summary>
			/// 求点列表边界矩形
			/// </summary>
			public static bool GetBoundingBox(double[] arPoint, ref double[] arBounding)
			{
				// arPoint holds flat x,y pairs; the loop steps by two, stops before a trailing odd
				// value, and lets the first pair seed all four bounds.
				bool bGet = false;
				short i, nNV;
				double nMinX = 0;
				double nMinY = 0;
				double nMaxX = 0;
				double nMaxY = 0;
				nNV = (short)(arPoint.Length - 1);

				for (i = 0; i <= nNV - 1; i += 2) {
					if (i == 0) {
						nMinX = arPoint[i];
						nMaxX = arPoint[i];
						nMinY = arPoint[i + 1];
						nMaxY = arPoint[i + 1];
					} else {
						if (!(nMinX < arPoint[i])) {
							nMinX = arPoint[i];
						}

						if (!(nMaxX > arPoint[i])) {
							nMaxX = arPoint[i];
						}

						if (!(nMinY < arPoint[i + 1])) {
							nMinY = arPoint[i + 1];
						}

						if (!(nMaxY > arPoint[i + 1])) {
							nMaxY = arPoint[i + 1];
						}
					}
				}

				// The output order is minX, maxX, minY, maxY, and arBounding must already hold
				// four slots; fewer than two input values return false and leave it unchanged.
				if (nNV > 0) {
					bGet = true;
					arBounding[0] = nMinX;
					arBounding[1] = nMaxX;
					arBounding[2] = nMinY;
					arBounding[3] = nMaxY;
				}

				return bGet;
			}
		}

		/// <summary>
		/// 通用函数
		/// </summary>
		public class EO_General
		{
			private static Autodesk.AutoCAD.Interop.AcadDocument thisDrawing = (Autodesk.AutoCAD.Interop.AcadDocument)C13NApplication.AeccXDocument;

			/// <summary>
			/// Shared by SetXData and IsThisEntity, so writing and matching use the same two XData
			/// strings.
			/// </summary>
			private static EO_Setting g_oSetting = new EO_Setting();
			public const short HH_HELP_CONTEXT = 15;
			public const short IDH_CREATERPT_POINTLIST = 1000;
			public const short IDH_CREATERPT_POINTOFFSET = 1001;
			public const short IDH_CREATERPT_ALIGNSTAINC = 1002;
			public const short IDH_CREATERPT_ALIGNZQTABLE = 1003;
			public const short IDH_CREATERPT_ALIGNSTAEQA = 1004;
			public const short IDH_CREATERPT_PROFILESTAINC = 1005;
			public const short IDH_CREATERPT_PROFILETABLE = 1006;
			public const short IDH_EARTHWORKCONSTRUCT = 1007;
			public const short IDH_ALIGNSECTIONDATAIN = 1008;
			public const short IDH_ALIGNSECTIONDATAOUT = 1009;
			public int ReportsHH_hWnd;

			[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
			public static extern int ReportsHtmlHelp(int hwndCaller, string pszFile, int uCommand, int dwData);

			/// <summary>
			/// 判断两个浮点数是否相等
			/// </summary>
			public static bool IsEqual(double nVal1, double nVal2)
			{
				bool bEqual = false;

				// All four comparison helpers use the 1e-6 tolerance; a difference of exactly 1e-6
				// makes IsEqual and IsNotEqual both false.
				if (Math.Abs(nVal2 - nVal1) < 10.0E-07) {
					bEqual = true;
				}

				return bEqual;
			}

			/// <summary>
			/// 判断两个浮点数是否不相等
			/// </summary>
			public static bool IsNotEqual(double nVal1, double nVal2)
			{
				bool bNotEqual = false;

				if (Math.Abs(nVal2 - nVal1) > 10.0E-07) {
					bNotEqual = true;
				}

				return bNotEqual;
			}

			/// <summary>
			/// 判断一个大于另一个
			/// </summary>
			public static bool IsLargerThan(double nVal1, double nVal2)
			{
				bool bLarger = false;

				// Needs a margin of more than 1e-6, so two values within tolerance are neither
				// larger nor smaller.
				if (nVal1 - nVal2 > 10.0E-07) {
					bLarger = true;
				}

				return bLarger;
			}

			/// <summary>
			/// 判断一个小于另外一个
			/// </summary>
			public static bool IsLessThan(double nVal1, double nVal2)
			{
				bool bLess = false;

				if (nVal2 - nVal1 > 10.0E-07) {
					bLess = true;
				}

				return bLess;
			}

			public static bool IsBetween(double nVal, double nVal1, double nVal2)
			{
				bool bBetween;

				// The bounds are swapped only when nVal1 exceeds nVal2 by more than the tolerance,
				// and the test is strict: IsBetween(5, 10, 0) is true and IsBetween(0, 0, 10) is
				// false.
				if (nVal1 - nVal2 > 10.0E-07) {
					double nTemp = nVal1;
					nVal1 = nVal2;
					nVal2 = nTemp;
				}

				if (IsLargerThan(nVal, nVal1) & IsLessThan(nVal, nVal2)) {
					bBetween = true;
				} else {
					bBetween = false;
				}

				return bBetween;
			}

			/// <summary>
			/// 将浮点数格式化
			/// </summary>
			/// <param name="nDouble">被格式化的浮点数</param>
			/// <param name="nNumber">小数点后位数</param>
			public static string FormatDouble(double nDouble, int nNumber)
			{
				short i;
				string sFormatDouble = "#0";

				// Places are clamped to 0..10 and appended after "#0", so 3 builds "#0.000" and
				// 1.23456 prints as 1.235 with the current culture's separator.
				if (nNumber < 0) {
					nNumber = 0;
				} else if (nNumber > 10) {
					nNumber = 10;
				}

				i = 1;

				while (i <= nNumber) {
					if (i == 1) {
						sFormatDouble = sFormatDouble + ".0";
					} else {
						sFormatDouble = sFormatDouble + "0";
					}

					i = (short)(i + 1);
				}

				return nDouble.ToString(sFormatDouble);
			}

			public static void AddDouble(ref double[] arDblArray, ref int nCount, double newDbl)
			{
				// Grows the array by one through CopyArray, which keeps existing values like ReDim
				// Preserve; nCount must equal the current length, or values are cut off or zeros
				// padded in.
				nCount = nCount + 1;
				arDblArray = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(arDblArray, new double[nCount]);
				arDblArray[nCount - 1] = newDbl;
			}

			public static void AddPoint(ref double[] arPoint, ref int nCount, double nX, double nY)
			{
				// Appends one x,y pair in the flat layout GetBoundingBox reads; nCount counts
				// values, not points.
				nCount = nCount + 2;
				arPoint = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(arPoint, new double[nCount]);
				arPoint[nCount - 2] = nX;
				arPoint[nCount - 1] = nY;
			}

			/// <summary>
			/// 画轮廓线
			/// </summary>
			/// <param name="points">顶点数组</param>
			/// <param name="nElev">高程</param>
			/// <param name="sLayerName">图层名</param>
			/// <param name="sEntName">XData值</param>
			public static Autodesk.AutoCAD.Interop.Common.AcadLWPolyline AddGridLine(object points, double nElev, string sLayerName,
			                                                                         string sEntName)
			{
				// Adds the polyline to the model space of the document from
				// C13NApplication.AeccXDocument on each call, then sets elevation, layer and
				// ByLayer colour before tagging it.
				Autodesk.AutoCAD.Interop.Common.AcadLWPolyline loLWPoly =
					((Autodesk.AutoCAD.Interop.AcadDocument)C13NApplication.AeccXDocument).ModelSpace.AddLightWeightPolyline(points);
				loLWPoly.Elevation = nElev;
				loLWPoly.Layer = sLayerName;
				loLWPoly.color = Autodesk.AutoCAD.Interop.Common.ACAD_COLOR.acByLayer;
				Autodesk.AutoCAD.Interop.Common.AcadEntity loEnt = (Autodesk.AutoCAD.Interop.Common.AcadEntity)loLWPoly;
				// SetXData takes its entity by ref, so the polyline goes through an AcadEntity
				// variable and is cast back for the return.
				SetXData(ref loEnt, sEntName);
				return (Autodesk.AutoCAD.Interop.Common.AcadLWPolyline)loEnt;
			}

			/// <summary>
			/// 输出对象设置XData
			/// </summary>
			public static void SetXData(ref Autodesk.AutoCAD.Interop.Common.AcadEntity oEntity, string sEntName)
			{
				// Group code 1001 carries the application name and 1000 a string, giving
				// XDataOutName0 and then XDataOutName1 plus sEntName; IsThisEntity expects exactly
				// this layout.
				short[] nTypeArry = new short[2];
				object[] varDataArry = new object[2];
				nTypeArry[0] = 1001;
				varDataArry[0] = g_oSetting.XDataOutName0;
				nTypeArry[1] = 1000;
				varDataArry[1] = g_oSetting.XDataOutName1 + sEntName;
				oEntity.SetXData(nTypeArry, varDataArry);
			}

			/// <summary>
			/// 判断是否是输出的对象。
			/// </summary>
			/// <param name="oEntity">AutoCAD对象</param>
			/// <param name="sEntName">不需要前缀的XData对象</param>
			/// <param name="bAll">是否只判断XData是否包含可变信息之前的信息</param>
			/// <returns>True=是，False=否 </returns>
			public static bool IsThisEntity(ref Autodesk.AutoCAD.Interop.Common.AcadEntity oEntity, string sEntName, bool bAll)
			{
				bool bEntName = false;
				object varDataType;
				object varData;
				int nNumData;
				int nNumType;
				string sFlag0 = g_oSetting.XDataOutName0;
				string sFlag1 = g_oSetting.XDataOutName1;
				// An empty application name requests all of the entity's XData. Reading the first
				// two values is wrapped because, with fewer values, the cast or index throws, and
				// the method then returns false.
				oEntity.GetXData("", out varDataType, out varData);
				short[] nTypeArry = (short[])varDataType;
				string[] varDataArry = new string[2];

				try {
					varDataArry[0] = ((object[])varData)[0].ToString();
					varDataArry[1] = ((object[])varData)[1].ToString();
				} catch (SystemException) {
					return false;
				}

				nNumData = Microsoft.VisualBasic.Information.UBound(varDataArry, 1);
				nNumType = Microsoft.VisualBasic.Information.UBound(nTypeArry, 1);

				// varDataArry always has upper bound 1, so this also requires exactly two type
				// codes; entities with extra XData items do not match.
				if ((nNumData == nNumType) & nNumData >= 1) {
					bool bCode0 = (nTypeArry[0] == 1001);
					bool bCode1 = (nTypeArry[1] == 1000);
					bool bXData0 = (varDataArry[0] == sFlag0);
					bool bXData1;

					// With bAll, the string only has to start with XDataOutName1, compared
					// case-insensitively by InStr in text mode. Otherwise the whole string must
					// equal the prefix plus sEntName, case-sensitively.
					if (bAll) {
						bXData1 = (Microsoft.VisualBasic.Strings.InStr(varDataArry[1], sFlag1, Microsoft.VisualBasic.CompareMethod.Text) == 1);
					} else {
						bXData1 = (varDataArry[1] == sFlag1 + sEntName);
					}

					if (bCode0 & bCode1 & bXData0 & bXData1) {
						bEntName = true;
					}
				}

				return bEntName;
			}

			/// <summary>
			/// 快速排序
			/// </summary>
			public static void QuickSort(ref double[] varArray, int iLeft, int iRight)
			{
				int nLow;
				int nHigh;
				int nMiddle;
				double nPivot;

				// Check for sentinel values. If Left 
				// and Right are sentinel values (-2), 
				// then set them to the actual bounds.
				if (iLeft == -2) {
					// QuickSort(ref a, -2, -2) therefore sorts the whole array in ascending order.
					iLeft = Microsoft.VisualBasic.Information.LBound(varArray, 1);
				}

				if (iRight == -2) {
					iRight = Microsoft.VisualBasic.Information.UBound(varArray, 1);
				}

				// Partitions around the middle element's value: both scans stop at elements equal
				// to the pivot, which are then swapped, so the scans always move past each other.
				if (iLeft < iRight) {
					nMiddle = (iLeft + iRight) / 2;
					nPivot = varArray[nMiddle];
					nLow = iLeft;
					nHigh = iRight;

					do {
						// Search the array for out-of-order elements.
						while (varArray[nLow] < nPivot) {
							nLow = nLow + 1;
						}

						while (varArray[nHigh] > nPivot) {
							nHigh = nHigh - 1;
						}

						// Swap these elements if Low and High have
						// not crossed each other.
						if (nLow <= nHigh) {
							SwapElements(ref varArray, ref nLow, ref nHigh);
							nLow = nLow + 1;
							nHigh = nHigh - 1;
						}
						// Continue looping until Low and High cross.
					} while (!(nLow > nHigh));

					// If the High bound has not crossed the midpoint, then
					// sort the lower half of the array.
					if (nHigh <= nMiddle) {
						// Both halves are always sorted; the branch only changes which recursive
						// call runs first.
						QuickSort(ref varArray, iLeft, nHigh);
						QuickSort(ref varArray, nLow, iRight);
					} else {
						// Otherwise, sort the upper half.
						QuickSort(ref varArray, nLow, iRight);
						QuickSort(ref varArray, iLeft, nHigh);
					}
				}
			}

			/// <summary>
			/// 交换数组中的两个数
			/// </summary>
			public static void SwapElements(ref double[] varItems, ref int iItem1, ref int iItem2)
			{
				// The indices are passed by ref but are left unchanged.
				double newDbl = varItems[iItem2];
				varItems[iItem2] = varItems[iItem1];
				varItems[iItem1] = newDbl;
			}
		}

		/// <summary>
		/// 通用计算类
		/// </summary>
		public class EO_Arithmetic
		{
			/// <summary>
			/// 计算四棱柱体的挖土和填土量
			/// </summary>
			public static void FourPrismNearArithmetic(double nXSpace, double nYSpace, double[] arElev, ref double nFillVolume,
			                                           ref double nCutVolume)
			{
				// The cell area is kept as a double, so a 2.5 x 2.5 spacing gives 6.25.
				double nArea = nXSpace * nYSpace;
				int i;
				double nH2 = 0;
				double nH4 = 0;
				double nH3 = 0;
				double nTempElev = 0;

				// numTF counts corners 1..4 that are zero or above, so each case is the number of
				// fill corners; arElev[0] is never read.
				switch (numTF(arElev)) {
					case 0:
						{
							nFillVolume = 0;
							// With all corners below zero, cut is the area times the mean depth;
							// for example, area 100 with -1, -2, -3, -2 gives 200.
							nCutVolume = nArea * (-(arElev[1] + arElev[2] + arElev[3] + arElev[4]) / 4.0);
						}
						break;
					case 1:
						// The first non-negative corner is the lone fill corner. Taking corners
						// 1-2-3-4 as a ring, 5 - i and 5 - TF1(i) give its two neighbours and
						// TF1(i) the opposite corner.
						for (i = 1; i <= 4; i++) {
							if (arElev[i] >= 0) {
								nTempElev = arElev[i];
								nH2 = Math.Abs(arElev[TF1(i)]);
								nH4 = Math.Abs(arElev[5 - i]);
								nH3 = Math.Abs(arElev[5 - TF1(i)]);
								break;
							}
						}

						// With area 100, the fill corner at 1 and the other three at -1, fill is
						// 100 / 24 (about 4.17) and cut is 100 * 4 / 6 plus that (about 70.83).
						nFillVolume = nArea * Math.Pow(nTempElev, 3.0) / (6 * (nH4 + nTempElev) * (nH3 + nTempElev));
						nCutVolume = nArea * (2 * nH4 + nH2 + 2 * nH3 - nTempElev) / 6.0 + nFillVolume;
						break;
					case 2:
						// Checks the adjacent pairs 1-2, 2-3 and 3-4 without a break, so the last
						// matching pair wins. TF2(i) is the neighbour of corner i outside the
						// pair, and 10 - 2i - 1 - TF2(i) is the neighbour of corner i + 1 (3, 4
						// and 1 for i = 1, 2, 3).
						for (i = 1; i <= 3; i++) {
							if (arElev[i] >= 0 & arElev[i + 1] >= 0) {
								nH3 = arElev[i];
								nTempElev = arElev[i + 1];
								nH2 = Math.Abs(arElev[TF2(i)]);
								nH4 = Math.Abs(arElev[10 - i - i - 1 - TF2(i)]);
							}
						}

						// If no adjacent pair matched, all four stay zero: the fill corners are
						// either the wrap-around pair 4 and 1, or a diagonal pair, whose square is
						// taken as two triangular prisms split either way (three-prism formula 3).
						if ((nH4 == nH2) & nH2 == nH3 & nH3 == nTempElev & nTempElev == 0) {
							// Passes Math.Sqrt(nArea) as the prism side, which equals the spacing
							// when nXSpace and nYSpace are the same; break leaves the switch
							// keeping the three-prism results.
							if (arElev[4] < 0 | arElev[1] < 0) {
								ThreePrismNearArithmetic(Math.Sqrt(nArea), arElev, 3, ref nFillVolume, ref nCutVolume);
								break;
							}
							// Corners 4 and 1 form the wrap-around fill pair, with corners 3 and 2
							// as their outside neighbours.
							nH3 = arElev[4];
							nTempElev = arElev[1];
							nH2 = Math.Abs(arElev[3]);
							nH4 = Math.Abs(arElev[2]);
						}

						// For example, area 100 with corners 1, 1, -1, -1 matches pair 1-2: nH3,
						// nTempElev, nH2 and nH4 are all 1, so fill and cut are each 100 * (0.5 +
						// 0.5) / 4 = 25.
						nFillVolume = nArea * (Math.Pow(nH3, 2.0) / (nH2 + nH3) + Math.Pow(nTempElev, 2.0) / (nH4 + nTempElev)) / 4.0;
						nCutVolume = nArea * (Math.Pow(nH4, 2.0) / (nH4 + nTempElev) + Math.Pow(nH2, 2.0) / (nH2 + nH3)) / 4.0;
						break;
					case 3:
						for (i = 1; i <= 4; i++) {
							// Signs are flipped so the single cut corner becomes the lone
							// positive one and the one-fill formula can be reused with fill
							// and cut swapped.
							arElev[i] = -arElev[i];

							// The negation is written into the caller's arElev and stops at the
							// found corner; reading the neighbours through Math.Abs makes their
							// current sign irrelevant here.
							if (arElev[i] > 0) {
								nTempElev = Math.Abs(arElev[i]);
								nH2 = Math.Abs(arElev[TF1(i)]);
								nH4 = Math.Abs(arElev[5 - i]);
								nH3 = Math.Abs(arElev[5 - TF1(i)]);
								break;
							}
						}

						nCutVolume = nArea * Math.Pow(nTempElev, 3.0) / (6 * (nH4 + nTempElev) * (nH3 + nTempElev));
						nFillVolume = nArea * (2 * nH4 + nH2 + 2 * nH3 - nTempElev) / 6.0 + nCutVolume;
						break;
					case 4:
						{
							nCutVolume = 0;
							// With all corners at zero or above, fill is the area times the mean
							// height and there is no cut.
							nFillVolume = nArea * (arElev[1] + arElev[2] + arElev[3] + arElev[4]) / 4.0;
						}
						break;
				}
			}

			/// <summary>
			/// 棱柱体计算
			/// </summary>
			/// <param name="nSpace">棱柱体长度</param>
			/// <param name="arElev">挖高顺序，如正方形，顺序从左下角开始，逆时针排列：left,bottom,right,top,第0个没用</param>
			/// <param name="nNearFlag">如果是普通三棱柱体时，没用；如果是正方形分割出来的三棱柱体，1=左，2=右；3=两个三棱柱体的平均</param>
			public static void ThreePrismNearArithmetic(double nSpace, double[] arElev, int nNearFlag, ref double nFillVolume,
			                                            ref double nCutVolume)
			{
				double nTempFill1 = 0;
				double nTempCut1 = 0;
				double nTempFill2 = 0;
				double nTempCut2 = 0;

				// Flags 1 and 2 pick one diagonal and 3 averages both; any other flag leaves the
				// outputs as passed in.
				if ((nNearFlag == 1 | nNearFlag == 2)) {
					ThreePrismNearArithmeticCal(nSpace, arElev, nNearFlag, ref nFillVolume, ref nCutVolume);
				} else if (nNearFlag == 3) {
					ThreePrismNearArithmeticCal(nSpace, arElev, 1, ref nTempFill1, ref nTempCut1);
					ThreePrismNearArithmeticCal(nSpace, arElev, 2, ref nTempFill2, ref nTempCut2);
					nFillVolume = (nTempFill1 + nTempFill2) / 2.0;
					nCutVolume = (nTempCut1 + nTempCut2) / 2.0;
				}
			}

			private static void ThreePrismNearArithmeticCal(double nSpace, double[] arElev, int nNearFlag, ref double nFillVolume,
			                                                ref double nCutVolume)
			{
				// Works only when arElev's upper bound is 4, meaning four corners after the unused
				// slot 0; otherwise the outputs stay as passed in.
				short nNumElev = (short)Microsoft.VisualBasic.Information.UBound(arElev, 1);
				double nFill1 = 0;
				double nCut1 = 0;
				double nFill2 = 0;
				double nCut2 = 0;
				double[] nTempElev = new double[4];
				double[] nTempElev1 = new double[4];

				if (nNumElev == 4) {
					// Flag 1 splits along the 2-4 diagonal into triangles 1-2-4 and 2-3-4, and
					// flag 2 along 1-3 into 1-3-4 and 1-2-3. The temp arrays have upper bound 3,
					// as the sub-step requires, with slot 0 unused.
					if (nNearFlag == 1) {
						nTempElev1[1] = arElev[1];
						nTempElev1[2] = arElev[2];
						nTempElev1[3] = arElev[4];
						nTempElev[1] = arElev[2];
						nTempElev[2] = arElev[3];
						nTempElev[3] = arElev[4];
					} else if (nNearFlag == 2) {
						nTempElev1[1] = arElev[1];
						nTempElev1[2] = arElev[3];
						nTempElev1[3] = arElev[4];
						nTempElev[1] = arElev[1];
						nTempElev[2] = arElev[2];
						nTempElev[3] = arElev[3];
					}

					ThreePrismNearArithmeticSub(nSpace, nTempElev1, ref nFill1, ref nCut1);
					ThreePrismNearArithmeticSub(nSpace, nTempElev, ref nFill2, ref nCut2);
					nFillVolume = nFill1 + nFill2;
					nCutVolume = nCut1 + nCut2;
				}
			}

			private static void ThreePrismNearArithmeticSub(double nSpace, double[] arElev, ref double nFillVolume, ref double nCutVolume)
			{
				short nNumElev = (short)Microsoft.VisualBasic.Information.UBound(arElev, 1);
				double nH1 = 0;
				double nH2 = 0;
				double nH3 = 0;
				short nFlag = 0;
				double nTemp;

				// Only the output that applies is written: a same-sign triangle sets just fill or
				// just cut, so callers zero both beforehand, as ThreePrismNearArithmeticCal does.
				if (nNumElev == 3) {
					GetParameter(arElev, ref nH1, ref nH2, ref nH3, ref nFlag);

					if (nFlag == 1 | nFlag == -1) {
						// For a same-sign triangle, the volume is the right-triangle area nSpace^2
						// / 2 times the mean height; nSpace 10 with heights 1, 2, 3 gives 100.
						nTemp = Math.Abs(nSpace * nSpace * (nH1 + nH2 + nH3) / 6.0);

						if (nFlag == 1) {
							nFillVolume = nTemp;
						} else if (nFlag == -1) {
							nCutVolume = nTemp;
						}
					} else if (nFlag == 2 | nFlag == -2) {
						// nH3 is the lone corner of the other sign; nTemp1 is the wedge under it
						// and nTemp2 the rest. With nSpace 10 and all three at 1, nTemp1 = 100/6 *
						// 0.25 (about 4.17) and nTemp2 = 100/6 * 1.25 (about 20.83).
						double nTemp1 = Math.Abs(nSpace * nSpace / 6.0 * nH3 * nH3 * nH3 / ((nH1 + nH3) * (nH2 + nH3)));
						double nTemp2 = Math.Abs(nSpace * nSpace / 6.0 * (nH3 * nH3 * nH3 / ((nH1 + nH3) * (nH2 + nH3)) - nH3 + nH2 + nH1));

						if (nFlag == 2) {
							nFillVolume = nTemp2;
							nCutVolume = nTemp1;
						} else if (nFlag == -2) {
							nFillVolume = nTemp1;
							nCutVolume = nTemp2;
						}
					}
				}
			}

			/// <summary>
			/// 棱柱体的三点水深计算
			/// </summary>
			/// <param name="arElev">三点水深值</param>
			/// <param name="nH1">变换以后的高程</param>
			/// <param name="nH2">变换以后的高程</param>
			/// <param name="nH3">变换以后的高程</param>
			/// <param name="nFlag">变换标志：1=顺序没变；-1=顺序全部变成相反</param>
			private static void GetParameter(double[] arElev, ref double nH1, ref double nH2, ref double nH3, ref short nFlag)
			{
				double nHeight1 = arElev[1];
				double nHeight2 = arElev[2];
				double nHeight3 = arElev[3];

				// Heights within 1e-6 of zero count as zero. Flag 1 or -1 means all on one side, 2
				// means exactly one negative, and -2 means one positive with two negatives; for 2
				// and -2, the lone corner moves into nH3.
				if (!EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight1, 0) & 
				    !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight2, 0) & 
				    !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight3, 0)) {
					nH1 = nHeight1;
					nH2 = nHeight2;
					nH3 = nHeight3;
					nFlag = 1;
				} else if (!EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nHeight1, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nHeight2, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nHeight3, 0)) {
					nH1 = nHeight1;
					nH2 = nHeight2;
					nH3 = nHeight3;
					nFlag = -1;
				} else if (EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight1, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight2, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight3, 0)) {
					nH1 = nHeight3;
					nH2 = nHeight2;
					nH3 = nHeight1;
					nFlag = 2;
				} else if (EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight2, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight1, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight3, 0)) {
					nH1 = nHeight1;
					nH2 = nHeight3;
					nH3 = nHeight2;
					nFlag = 2;
				} else if (EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight3, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight1, 0) & 
				           !EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight2, 0)) {
					nH1 = nHeight1;
					nH2 = nHeight2;
					nH3 = nHeight3;
					nFlag = 2;
				} else if (EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nHeight1, 0) & 
				           EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight2, 0) & 
				           EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight3, 0)) {
					nH1 = nHeight3;
					nH2 = nHeight2;
					nH3 = nHeight1;
					nFlag = -2;
				} else if (EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nHeight2, 0) & 
				           EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight1, 0) & 
				           EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight3, 0)) {
					nH1 = nHeight1;
					nH2 = nHeight3;
					nH3 = nHeight2;
					nFlag = -2;
				} else if (EarthWorkConstructionPlanUI.EO_General.IsLargerThan(nHeight3, 0) & 
				           EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight1, 0) & 
				           EarthWorkConstructionPlanUI.EO_General.IsLessThan(nHeight2, 0)) {
					nH1 = nHeight1;
					nH2 = nHeight2;
					nH3 = nHeight3;
					nFlag = -2;
				}

				// Callers receive magnitudes only; the sign is carried by nFlag.
				nH1 = Math.Abs(nH1);
				nH2 = Math.Abs(nH2);
				nH3 = Math.Abs(nH3);
			}

			/// <summary>
			/// 计算正方形上Elev[i]>0的点
			/// </summary>
			public static short numTF(double[] varH)
			{
				// Compares with >= 0 and no tolerance, so a zero corner counts as fill.
				short TF2;
				short i;
				TF2 = 0;

				for (i = 1; i <= 4; i++) {
					if (varH[i] >= 0) {
						TF2 = (short)(TF2 + 1);
					}
				}
				return TF2;
			}

			/// <summary>
			/// Returns the corner opposite i on the ring 1-2-3-4, and 0 for any other i.
			/// </summary>
			public static short TF1(int i)
			{
				short TF1 = 0;

				switch (i) {
					case 1:
						TF1 = 3;
						break;
					case 2:
						TF1 = 4;
						break;
					case 3:
						TF1 = 1;
						break;
					case 4:
						TF1 = 2;
						break;
				}

				return TF1;
			}

			/// <summary>
			/// Returns the corner before i on the ring, wrapping 1 to 4, for i from 1 to 3 only;
			/// other values give 0.
			/// </summary>
			public static short TF2(int i)
			{
				short TF2 = 0;

				switch (i) {
					case 1:
						TF2 = 4;
						break;
					case 2:
						TF2 = 1;
						break;
					case 3:
						TF2 = 2;
						break;
				}

				return TF2;
			}
		}

		public enum ButtonStatus
		{
			None,
			Clicked,
			Others
		}

		private enum Direction
		{
			Left,
			Right,
			Both
		}
	}
}
