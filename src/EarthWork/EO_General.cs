/*
 * Shared helpers: floating-point comparisons with a fixed 0.000001 tolerance, number formatting,
 * arrays grown one item at a time, a quicksort, and drawing of tagged lightweight polylines in the
 * active AutoCAD document. SetXData and IsThisEntity both take the application and prefix names
 * from the static g_oSetting, so a tag written through AddGridLine is one IsThisEntity recognises.
 * The static fields are set when the class is first used.
 */
using System;
using Microsoft.VisualBasic;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;

namespace BelriRio.EarthWork
{
	
	/// <summary>
	/// 通用函数封装类，提供一些公共方法。
	/// </summary>
	public class EO_General
	{
		
        private static AcadDocument thisDrawing = (AcadDocument) C13NApplication.AeccXDocument;  //当前激活文档句柄
		
        /// <summary>
        /// Supplies the two XData names shared by the tag writer and the tag reader.
        /// </summary>
        private static EO_Setting g_oSetting = new EO_Setting();  //全局变量封装类实例，方便全局访问和调用全局变量
		
		public EO_General()
		{
		}
		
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
		/// <summary>
		/// ANSI HtmlHelp entry point; HH_HELP_CONTEXT is its command for opening a topic by numeric
		/// context id.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]public static extern int ReportsHtmlHelp(int hwndCaller, string pszFile, int uCommand, int dwData);
		
		/// <summary>
		/// 判断两个数是否相等
		/// </summary>
		public static bool IsEqual(double nVal1, double nVal2)
		{
			// Equal when the difference is under 0.000001. A difference of exactly 0.000001 makes
			// both IsEqual and IsNotEqual false.
			bool bRes = false;
			if (Math.Abs(nVal2 - nVal1) < (0.000001))
			{
				bRes = true;
			}
			return bRes;
		}
		
		/// <summary>
		/// 判断两个数是否不相等
		/// </summary>
		public static bool IsNotEqual(double nVal1, double nVal2)
		{
			bool bRes = false;
			if (Math.Abs(nVal2 - nVal1) > (0.000001))
			{
				bRes = true;
			}
			return bRes;
		}
		
		/// <summary>
		/// 判断nVal1是否大于nVal2
		/// </summary>
		public static bool IsLargerThan(double nVal1, double nVal2)
		{
			// True only when nVal1 exceeds nVal2 by more than 0.000001, so 1.0000005 is not larger
			// than 1.
			bool bRes = false;
			if (nVal1 - nVal2 > (0.000001))
			{
				bRes = true;
			}
			return bRes;
		}
		
		/// <summary>
		/// 判断nVal1是否小于nVal2
		/// </summary>
		public static bool IsLessThan(double nVal1, double nVal2)
		{
			// nVal2 must exceed nVal1 by more than 0.000001; GetParameter relies on this to count
			// heights just below zero as non-negative.
			bool bRes = false;
			if (nVal2 - nVal1 > (0.000001))
			{
				bRes = true;
			}
			return bRes;
		}
		
		/// <summary>
		/// 判断nVal是否在nVal1和nVal2之间
		/// </summary>
		public static bool IsBetween(double nVal, double nVal1, double nVal2)
		{
			// Swaps the bounds if they come in descending order, then tests strictly with
			// tolerance, so the ends themselves are excluded. Example: IsBetween(5, 10, 0) is true
			// and IsBetween(10, 10, 0) is false.
			bool bRes;
			double nTemp;
			if (nVal1 - nVal2 > (0.000001))
			{
				nTemp = nVal1;
				nVal1 = nVal2;
				nVal2 = nTemp;
			}
			if (IsLargerThan(nVal, nVal1) & IsLessThan(nVal, nVal2))
			{
				bRes = true;
			}
			else
			{
				bRes = false;
			}
			return bRes;
		}
		
		/// <summary>
		/// 按给定要求格式化数值。
		/// </summary>
		/// <param name="nDouble">要格式化的数值</param>
		/// <param name="nNumber">保留几位小数</param>
		public static string FormatDouble(double nDouble, int nNumber)
		{
			// Clamps the decimal count to 0..10 and builds a pattern such as "#0.000" for 3, so
			// 2.5 prints as "2.500" and 0.25 with 0 decimals as "0". ToString without a provider
			// uses the current culture's decimal separator.
			int i;
			string sFormat = "#0";
			
			if (nNumber < 0)
			{
				nNumber = 0;
			}
			else if (nNumber > 10)
			{
				nNumber = 10;
			}
			for (i = 1; i <= nNumber; i++)
			{
				if (i == 1)
				{
					sFormat = sFormat + ".0";
				}
				else {
					sFormat = sFormat + "0";
				}
			}
			return nDouble.ToString(sFormat);
		}
		
		/// <summary>
		/// 向Double数组增加一个新的值（数组不是传引用项目，一定要先赋值保存源数据进行处理后再赋值）。
		/// </summary>
		/// <param name="arDblArray">更改后的Double数组</param>
		/// <param name="nCount">插入新值后的数组元素个数</param>
		/// <param name="newDbl">新值</param>
		public static void AddDouble(ref Double[] arDblArray, ref int nCount, Double newDbl)
		{
			// nCount must equal the current length on entry. A new array one item larger is
			// allocated, the old items are copied across and the value goes last, so every call
			// copies the whole array.
			nCount = nCount + 1;
			arDblArray = (double[]) Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(arDblArray, new double[nCount]);
			arDblArray[nCount - 1] = newDbl;
		}
		
		/// <summary>
		/// 向Point数组增加一个新的点坐标值，在数组不是传引用项目，一定要先赋值保存源数据进行处理后再赋值
		/// </summary>
		/// <param name="arPoint">更改后的Point数组</param>
		/// <param name="nCount">插入新值后的数组元素个数</param>
		/// <param name="nX">参数：新值X坐标</param>
		/// <param name="nY">参数：新值Y坐标</param>
		public static void AddPoint(ref Double[] arPoint, ref int nCount, Double nX, Double nY)
		{
			// Same scheme for flat x, y pairs: nCount counts doubles, not points, and grows by
			// two.
			nCount = nCount + 2;
			arPoint = (double[]) Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(arPoint, new double[nCount]);
			arPoint[nCount - 2] = nX;
			arPoint[nCount - 1] = nY;
		}
		
		/// <summary>
		/// 增加网格线
		/// </summary>
		/// <param name="points">变体类型的点串，值类型为Double，点串的顺序是点X坐标，点Y坐标依此类推</param>
		/// <param name="nElev">线段标高</param>
		/// <param name="sLayerName">线段所在层名</param>
		/// <param name="sEntName">线段ID名，在XData中记录</param>
		/// <returns>返回创建的线段实体（color为AcByLayer）</returns>
		public static AcadLWPolyline AddGridLine(object points, double nElev, string sLayerName, string sEntName)
		{
			// Adds the polyline to model space of the current document rather than through
			// thisDrawing, sets elevation, layer and by-layer colour, then tags it so IsThisEntity
			// can pick it out later.
			AcadLWPolyline oLwPlLine = ((AcadDocument) C13NApplication.AeccXDocument).ModelSpace.AddLightWeightPolyline(points);
			oLwPlLine.Elevation = nElev;
			oLwPlLine.Layer = sLayerName;
			oLwPlLine.color = ACAD_COLOR.acByLayer;
			AcadEntity oEnt = (AcadEntity) oLwPlLine;
			SetXData(ref oEnt, sEntName);  //设置记录XData信息
			return (AcadLWPolyline) oEnt;
		}
		
		/// <summary>
		/// 设置XData信息，将线段实体标记为挖填方程序绘制的线段
		/// </summary>
		/// <param name="oEntity">Line实体</param>
		/// <param name="sEntName">线段ID名称</param>
		public static void SetXData(ref AcadEntity oEntity, string sEntName)
		{
            short[] sArrayCode = new short[2];
            object[] sArrayValue = new object[2];

			// Group code 1001 carries the registered application name and 1000 a string, here the
			// name prefix followed by sEntName.
			sArrayCode[0] = 1001;
            sArrayValue[0] = g_oSetting.XDataOutName0;
			sArrayCode[1] = 1000;
            sArrayValue[1] = g_oSetting.XDataOutName1 + sEntName;
			oEntity.SetXData(sArrayCode, sArrayValue);
		}
		
		/// <summary>
		/// 判断线段是否由程序生成
		/// </summary>
        public static bool IsThisEntity(ref AcadEntity oEntity, string sEntName, bool bAll)
        {
            bool bRes = false;
            object aArrayValue, aArrayCode;
            int nValUBnd, nCodeUBnd;
            string sXData0;
            string sXData1;
            sXData0 = g_oSetting.XDataOutName0;
            sXData1 = g_oSetting.XDataOutName1;
            // An empty application name reads the extended data without filtering by application.
            // Entities with none, or with fewer than two items, return false at the guard below.
            oEntity.GetXData("", out aArrayCode, out aArrayValue);
            if (!(aArrayCode is short[]) || !(aArrayValue is object[]) || ((short[])aArrayCode).Length < 2 || ((object[])aArrayValue).Length < 2)
                return false;

            //读取xdata信息
            short[] sArrayCode = (short[])aArrayCode;
            string[] sArrayValue = new string[2];
			sArrayValue[0] = ((object[]) aArrayValue)[0].ToString();
			sArrayValue[1] = ((object[]) aArrayValue)[1].ToString();
			nValUBnd = Microsoft.VisualBasic.Information.UBound(sArrayValue, 1);
			nCodeUBnd = Microsoft.VisualBasic.Information.UBound(sArrayCode, 1);
			
			// sArrayValue always has upper bound 1, so this passes only when the entity holds
			// exactly two code entries.
			if (nValUBnd == nCodeUBnd && nValUBnd >= 1)
			{
				bool bCode0 = sArrayCode[0] == 1001;
				bool bCode1 = sArrayCode[1] == 1000;
				bool bXData0 = sArrayValue[0] == sXData0;
				bool bXData1;
				if (bAll)
				{
					// With bAll, any entity whose string starts with the prefix matches, compared
					// without case. Otherwise the whole string must equal prefix plus sEntName
					// exactly, case included.
					bXData1 = Strings.InStr(sArrayValue[1], sXData1, CompareMethod.Text) == 1;
				}
				else
				{
                    bXData1 = sArrayValue[1] == sXData1 + sEntName;
				}
				
				if (bCode0 && bCode1 && bXData0 && bXData1)
				{
					bRes = true;
				}
			}
			
			return bRes;
		}
		
		/// <summary>
		/// 对Double数组进行快速排序
		/// </summary>
		public static void QuickSort(ref Double[] varArray, int iLeft, int iRight)
		{
			// Sorts ascending in place from iLeft to iRight inclusive; -2 for either bound means
			// the array's own bound.
			int i, j;
			Double varMid;
			
			if (iLeft == -2) //  -2 is VB code for NULL.
                iLeft = Microsoft.VisualBasic.Information.LBound(varArray, 1);
			if (iRight == -2) //  -2 is VB code for NULL.
                iRight = Microsoft.VisualBasic.Information.UBound(varArray, 1);
			if (iLeft < iRight)
			{
				i = iLeft; //Save left for pos 1 on second call.
				j = iRight; //Save right for last pos on 1st call.
				// The middle element is the pivot. The scans stop on values equal to it, which
				// keeps i and j inside the range. After the loop, items up to j are no greater
				// than the pivot and items from i on are no smaller.
				varMid = varArray[(iLeft + iRight) / 2]; //Midpoint item
				while (true)
				{
					while (varArray[i] < varMid)
						i = i + 1;
					while (varArray[j] > varMid)
						j = j - 1;
					if (i <= j)
					{
                        SwapElements(ref varArray, ref i, ref j);
                        i += 1;
                        j -= 1;
					}
					if (i > j)
						break;
				}
				// Both parts are always sorted; this only chooses which one is recursed into
				// first.
				if (j <= (iLeft + iRight) / 2)
				{
					QuickSort(ref varArray, iLeft, j);
					QuickSort(ref varArray, i, iRight);
				}
				else
				{
					QuickSort(ref varArray, i, iRight);
					QuickSort(ref varArray, iLeft, j);
				}
			}
			
		}
		
		/// <summary>
		/// 交换数组元素值
		/// </summary>
		public static void SwapElements(ref Double[] varItems, ref int iItem1, ref int iItem2)
		{
			Double varTemp;
			
			varTemp = varItems[iItem2];
			varItems[iItem2] = varItems[iItem1];
			varItems[iItem1] = varTemp;
		}
	}
}
