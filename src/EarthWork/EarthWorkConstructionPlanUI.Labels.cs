/*
 * Labels an earthwork plan in the drawing's model space. It builds a TIN volume surface from two
 * named surfaces, writing over any old one of that name. It writes ground, design and cut/fill
 * elevation text around a point, writes point symbols and a table of them, and writes fill and cut
 * volume text inside a bounding box. Each text or table entity goes through the same steps: it is
 * tagged with XData under sXDataName, given its layer, colour and style, and rotated about
 * Utilities.BasePoint whenever the shared rotation_angle_value field is nonzero. LabelPoint relies
 * on CheckLocIndex and then GetPointLocation to place its three labels.
 */
using System;
using System.Windows.Forms;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Roadway;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BelriRio.EarthWork
{
	public partial class EarthWorkConstructionPlanUI : Form
	{
//===============================================================
// 创建体积表面
public AeccTinVolumeSurface CreateTinVolumeSurface(string sBaseSurfName, string sCompareSurfName, string sTinVolSurfName)
{
   // Result stays null unless a new surface is added successfully.
   AeccTinVolumeSurface oTinVol = null;
   bool isExist = false;
   AeccSurfaces oAllSurfs = C13NApplication.AeccXDocument.Surfaces;

   // 首先查找是否已经存在指定的体积表面
   foreach (AeccSurface oSurf in oAllSurfs)
   {
      // Any exception while reading a surface's Type or DisplayName is swallowed, so that surface
      // is skipped and the search goes on.
      try
      {
         // A match needs both a type value of 4 and an exact display-name match; the first match
         // ends the loop.
         if (oSurf.Type == (AeccSurfaceType)4 && oSurf.DisplayName == sTinVolSurfName)
         {
            oTinVol = (AeccTinVolumeSurface)oSurf;
            isExist = true;
            break;
         }
      }
      catch
      {
      }
   }
   // A volume surface that already has the target name is removed rather than reused, and isExist
   // is reset, so the creation block below runs in both cases and the caller gets a freshly built
   // surface.
   if (isExist)
   {
      isExist = false;
      oAllSurfs.Remove(sTinVolSurfName);
   }
   // 需要创建新的体积表面

   AeccTinVolumeCreationData parReferenceData = new AeccTinVolumeCreationData();
   if (!isExist)
   {
      string curLayer = Properties.Resources.str_EarthWorkConstructionPlanUI_Surface;
      string baseLayer = Properties.Resources.str_EarthWorkConstructionPlanUI_Surface;
      string desc  = "Dynamic Create";
      string style = Properties.Resources.str_EarthWorkConstructionPlanUI_Standard;
      // If either source surface lookup gives null, the method returns null without creating
      // anything, even though an old surface of the same name may already have been removed above.
      AeccSurface oBaseSurf=oAllSurfs[sBaseSurfName];
      AeccSurface oCompareSurf=oAllSurfs[sCompareSurfName];
      if (oBaseSurf == null || oCompareSurf == null)
      {
         return null;
      }
      try
      {
         // Both the layer and the base layer come from the same resource string, and the
         // description is fixed text.
         parReferenceData.BaseSurface = oBaseSurf;
         parReferenceData.ComparisonSurface = oCompareSurf;
         parReferenceData.Layer = curLayer;
         parReferenceData.Description = desc;
         parReferenceData.Name = sTinVolSurfName;
         parReferenceData.Style = style;
         parReferenceData.BaseLayer = baseLayer;
         // The new surface is computed by the surfaces collection from the base and comparison
         // surfaces set on the creation data.
         AeccTinVolumeSurface newSurf=oAllSurfs.AddTinVolumeSurface(parReferenceData);
         parReferenceData = null;
         oTinVol = newSurf;   
      }
      catch (Exception)
      {
         // On any failure the user sees a message box and the method returns null instead of
         // throwing.
         Interaction.MsgBox(Properties.Resources.str_EarthWorkConstructionPlanUI_GenerateVolSurfaceError, MsgBoxStyle.OkOnly, Properties.Resources.Error);
         parReferenceData = null;
         oTinVol = null;
      }
   }
   return oTinVol;
}
//===============================================================
// 标注点 nX为X坐标 nY为Y坐标 nDgnElev为设计高程 nGrdElev为地面高程
public void LabelPoint(double nX, double nY, double nGrdElev, double nDgnElev, ref EO_Setting oSetting, string sXDataName)
 {
   // Net height is design minus ground, so fill is positive. For example, ground 10.25 and design
   // 11.00 give 0.75, which is shown as "+0.75" at precision 2.
   double nNetElev = nDgnElev - nGrdElev;
   int nPrec = oSetting.PointFormatNumber;
   double nGrdTxtHeight = oSetting.PointGrdTxtHeight;
   double nDgnTxtHeight = oSetting.PointDgnTxtHeight;
   double nNetTxtHeight = oSetting.PointNetTxtHeight;
   string sGrdLayerName = oSetting.PointGrdLayerName;
   string sDgnLayerName = oSetting.PointDgnLayerName;
   string sNetLayerName = oSetting.PointNetLayerName;
   int nGrdLocIndex = oSetting.PointGrdLocIndex;
   int nDgnLocIndex = oSetting.PointDgnLocIndex;
   int nNetLocIndex = oSetting.PointNetLocIndex;
   string sTextStyle = oSetting.TextStyleName;
   
   string grdElev= EO_General.FormatDouble(nGrdElev, nPrec);
   string dgnElev= EO_General.FormatDouble(nDgnElev, nPrec);
   string netElev=EO_General.FormatDouble(nNetElev, nPrec);
   // Only positive nets get a "+" added here; zero and negative values keep the text FormatDouble
   // produced.
   if (nNetElev > 0.0)
   {
      netElev = "+"+netElev;
   }
   double[] oGrdPt = new double[3];
   double[] oDgnPt = new double[3];
   double[] oNetPt = new double[3];
   // All labels lie on the z = 0 plane.
   oGrdPt[2] = 0.0;
   oDgnPt[2] = 0.0;
   oNetPt[2] = 0.0;

   // Alignment codes start at 0 and are filled in by GetPointLocation. An index outside 0 to 3
   // leaves the position at 0,0 and the alignment at 0.
   int nGrdAlign = 0;
   int nDgnAlign = 0;
   int nNetAlign = 0;
   // This must run before placement so that no two labels share a corner.
   CheckLocIndex(ref nGrdLocIndex, ref nDgnLocIndex, ref nNetLocIndex);
   GetPointLocation(nGrdLocIndex, nX, nY, ref oGrdPt[0], ref oGrdPt[1], ref nGrdAlign, nGrdTxtHeight);
   GetPointLocation(nDgnLocIndex, nX, nY, ref oDgnPt[0], ref oDgnPt[1], ref nDgnAlign, nDgnTxtHeight);
   GetPointLocation(nNetLocIndex, nX, nY, ref oNetPt[0], ref oNetPt[1], ref nNetAlign, nNetTxtHeight);

   AcadText oTextEnt=null;

   // The ByLayer colour is the fallback for each label whose configured colour is -1.
   AcadAcCmColor oColor = new AcadAcCmColorClass();
   oColor.ColorIndex = AcColor.acByLayer;

   AcadAcCmColor oGrdTxtColor = new AcadAcCmColorClass();
   AcadAcCmColor oDgnTxtColor  = new AcadAcCmColorClass();
   AcadAcCmColor oNetTxtColor  = new AcadAcCmColorClass();

   // The r, g and b values are reused; each GetRGBValue call overwrites them before the matching
   // SetRGB.
   int r=0, g=0, b=0;
   Utilities.EarthWorkSetting.GetRGBValue(Utilities.EarthWorkSetting.PointGrdTxtColor, ref r, ref g, ref b);
   oGrdTxtColor.SetRGB(r, g, b);
   Utilities.EarthWorkSetting.GetRGBValue(Utilities.EarthWorkSetting.PointDgnTxtColor, ref r, ref g, ref b);
   oDgnTxtColor.SetRGB(r, g, b);
   Utilities.EarthWorkSetting.GetRGBValue(Utilities.EarthWorkSetting.PointNetTxtColor, ref r, ref g, ref b);
   oNetTxtColor.SetRGB(r, g, b);

   //==================================================
   if (nGrdElev != Utilities.trash_data)
   {
      // The ground label is drawn only when the ground elevation is not the Utilities.trash_data
      // marker value.
      oTextEnt=C13NApplication.AeccXDocument.ModelSpace.AddText(grdElev, oGrdPt, nGrdTxtHeight);
      AcadEntity oEnt = (AcadEntity)oTextEnt;
      // SetXData takes the entity by ref, so the text is cast back from the possibly replaced
      // reference before more properties are set.
      EO_General.SetXData(ref oEnt, sXDataName);
      oTextEnt = (AcadText)oEnt;
      oTextEnt.Layer = sGrdLayerName;
      // Alignment is set before TextAlignmentPoint. With a non-default alignment, AutoCAD
      // positions the text by its alignment point, so the point computed by GetPointLocation
      // becomes the anchor. A copy of the array is passed.
      oTextEnt.Alignment = (AcAlignment)nGrdAlign;
      oTextEnt.TextAlignmentPoint = Utils.CopyArray(oGrdPt, new double[3]);
      if(Utilities.EarthWorkSetting.PointGrdTxtColor!=-1L){
         oTextEnt.TrueColor=oGrdTxtColor;
      }else{
         oTextEnt.TrueColor=oColor;
      }   
      oTextEnt.StyleName=oSetting.EGElevationTextStyleName;
      // Rotation is about the shared base point, not the text's own anchor, so all labels turn
      // together with the plan.
      if(rotation_angle_value!=0){
         oTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
      }
   }
   // The design label follows the same steps as the ground label, with its own layer, colour and
   // style.
   if (nDgnElev != Utilities.trash_data)
   {
      oTextEnt = C13NApplication.AeccXDocument.ModelSpace.AddText(dgnElev, oDgnPt, nDgnTxtHeight);
      AcadEntity oEnt = (AcadEntity)oTextEnt;
      EO_General.SetXData(ref oEnt, sXDataName);
      oTextEnt = (AcadText)oEnt;
      oTextEnt.Layer = sDgnLayerName;
      oTextEnt.Alignment = (AcAlignment)nDgnAlign;
      oTextEnt.TextAlignmentPoint = Utils.CopyArray(oDgnPt, new double[3]);
      if(Utilities.EarthWorkSetting.PointDgnTxtColor!=-1L){
         oTextEnt.TrueColor=oDgnTxtColor;
      }else{
         oTextEnt.TrueColor=oColor; 
      }   
      oTextEnt.StyleName=oSetting.FGElevationTextStyleName;
       if(rotation_angle_value!=0){
         oTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
      }
   }
   // The cut/fill label needs both elevations to be real values and a nonzero difference, so
   // points on grade get no net label.
   if (nNetElev != 0.0 && nGrdElev != Utilities.trash_data && nDgnElev != Utilities.trash_data)
   {
      oTextEnt = C13NApplication.AeccXDocument.ModelSpace.AddText(netElev, oNetPt, nNetTxtHeight);
      AcadEntity oEnt = (AcadEntity)oTextEnt;
      EO_General.SetXData(ref oEnt, sXDataName);
      oTextEnt = (AcadText)oEnt;
      oTextEnt.Layer = sNetLayerName;
      oTextEnt.Alignment = (AcAlignment)nNetAlign;
      oTextEnt.TextAlignmentPoint = Utils.CopyArray(oNetPt, new double[3]);
      if(Utilities.EarthWorkSetting.PointNetTxtColor!=-1L){
         oTextEnt.TrueColor=oNetTxtColor;
      }else{
         oTextEnt.TrueColor=oColor;
      }
      oTextEnt.StyleName=oSetting.CutFillElevationTextStyleName;
      if(rotation_angle_value!=0){
         oTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
      }
   }
//======================================================
   oColor=null;
}
//===============================================================
public string GetSymbolNumber(int nIndex, int nNumber, int nLabelSymbolFlag, bool bIsHoriz, bool bIsContourPt)
{
	string result = "";
	// Flag 0 gives the plain decimal number; flag 1 gives a letter code with a prefix; any other
	// flag returns an empty string.
	if (nLabelSymbolFlag == 0)
	{
		result = nNumber.ToString();
	}
	else if (nLabelSymbolFlag == 1)
	{
		int nQuotient;
		int nBaseChar;
		// Uppercase letters start at code 65 for horizontal symbols; lowercase letters start at 97
		// for the rest.
		if (bIsHoriz)
			nBaseChar =65;
		else
			nBaseChar =97;

		// Bijective base-26 conversion. For example, 1 gives "A", 26 gives "Z", 27 gives "AA", 28
		// gives "AB" (27, quotient 1, remainder 1), and 703 gives "AAA" after a second pass.
		do
		{
			nNumber -= 1;
			nQuotient = Conversion.Int(nNumber / 26);
			int nRemainder = nNumber - nQuotient * 26;
			result = Strings.Chr(nBaseChar + nRemainder) + result;
			// Once the quotient fits in one letter, it is written as the leading letter (quotient
			// 1 is the base letter), and a zero quotient adds nothing.
			if (nQuotient <= 26)
			{
				if (nQuotient <= 0)
					break;
				result = Strings.Chr(nBaseChar + nQuotient - 1) + result;
				break;
			}
			// A quotient above 26 is carried into another pass, which decrements it again and adds
			// more letters on the left.
			nNumber = nQuotient;
		}
		while (true);
		// Contour points get a "C" prefix; other points are prefixed with nIndex in decimal.
		if (bIsContourPt)
			result = "C" + result;
		else
			result = nIndex.ToString() + result;
	}
	return result;
}
//===============================================================
public void LabelPtSymbol(double nX, double nY, string sNumber, ref EO_Setting oSetting, string sXDataName)
{
	AcadText oTextEnt;
	double[] oInsPt = new double[3];
	AcadAcCmColor oColor = new AcadAcCmColorClass();
	oColor.ColorIndex  = AcColor.acByLayer;
	oInsPt[0] = nX;
	oInsPt[1] = nY;
	oInsPt[2] = 0.0;
	// The symbol text is centred on the given point and always uses the ByLayer colour, unlike the
	// elevation labels.
	oTextEnt = C13NApplication.AeccXDocument.ModelSpace.AddText(sNumber, oInsPt, oSetting.PtSymbolTxtHeight);
	AcadEntity oEnt = (AcadEntity)oTextEnt;
	EO_General.SetXData(ref oEnt, sXDataName);
	oTextEnt = (AcadText)oEnt;
	oTextEnt.Layer = oSetting.PtSymbolLayerName;
	oTextEnt.Alignment =AcAlignment.acAlignmentMiddleCenter;
	oTextEnt.TextAlignmentPoint = Utils.CopyArray(oInsPt, new double[3]);
	oTextEnt.TrueColor = oColor;
   oTextEnt.StyleName=oSetting.TextStyleName;
   if(rotation_angle_value!=0){
      oTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
   }
   oColor=null;
}
//===============================================================
public void LabelPtSymbolTable(double nMaxX, double nMaxY, ref Collection PtSymbolCol, ref EO_Setting oSetting, string sXDataName, ref ProgressBar CurProgressBar, ref ProgressBar TotalProgressBar)
{
   // Nothing is drawn for an empty collection.
   int nCount = PtSymbolCol.Count;
	if (nCount > 0)
	{
		AcadAcCmColor oColor = new AcadAcCmColorClass();
		oColor.ColorIndex = AcColor.acByLayer;
      
		IAcadModelSpace oModelSpace = C13NApplication.AeccXDocument.ModelSpace;
		int nElevPrec = oSetting.PointFormatNumber;
		// The table is placed to the right of the plan extents: 1.5 axis spacings, plus the axis
		// length when the statistics grid is drawn, at the top y. For example, nMaxX 1000, spacing
		// 10 and length 50 give x = 1065.
		double[] oInsPt = new double[3]
		{
				nMaxX + oSetting.StatAxisSpace * 1.5 + (!oSetting.DrawStatGridSpace?(double)0:oSetting.StatAxisLength), 
				nMaxY, 
				0.0
		};
		// Text height is padded by 2. The default row height is triple that, but each row is then
		// explicitly set back to the padded height.
		double nSymbolTxtHeight = oSetting.SymbolTableTxtHeight + 2.0;
		double nRowHeight = nSymbolTxtHeight * 3.0;
      
		// Row 0 holds the title, row 1 the four column headers, and rows 2 to nCount+1 the data,
		// in four columns.
		IAcadTable oTable = oModelSpace.AddTable(oInsPt, nCount+2, 4, nSymbolTxtHeight, nRowHeight);
		AcadEntity oEnt = (AcadEntity)oTable;
		EO_General.SetXData(ref oEnt, sXDataName);
		oTable = (IAcadTable)oEnt;
		oTable.Layer = oSetting.PtSymbolLayerName;
      oTable.StyleName=oSetting.SymbolTableStyleName;
		oTable.TrueColor = oColor;
		oTable.SetRowHeight(0, nSymbolTxtHeight);
		oTable.SetRowHeight(1, nSymbolTxtHeight);
		oTable.SetText(0, 0, Properties.Resources.str_EarthWorkConstructionPlanUI_PointSymbolTable);
		oTable.SetText(1, 0, Properties.Resources.str_EarthWorkConstructionPlanUI_PointSymbol);
		oTable.SetText(1, 1, Properties.Resources.str_EarthWorkConstructionPlanUI_PointExistElevation);
		oTable.SetText(1, 2, Properties.Resources.str_EarthWorkConstructionPlanUI_PointFinishElevation);
		oTable.SetText(1, 3, Properties.Resources.str_EarthWorkConstructionPlanUI_PointCutFillHeight);
		CurProgressBar.Minimum=0;
      CurProgressBar.Maximum=nCount;
		// Regeneration is held off while cells are filled and turned back on after the loop, so
		// the table is rebuilt once.
		oTable.RegenerateTableSuppressed = true;
		for (int i = 1; i <= nCount; i++)
		{
			// The VB Collection is 1-based, so item i goes into row i+1.
			object[] oRowData = (object[])PtSymbolCol[i];
			oTable.SetRowHeight(i + 1, nSymbolTxtHeight);
			// Only entries with exactly three elements (symbol, existing elevation, finish
			// elevation) are written. Other entries leave a blank row.
			if (Information.UBound(oRowData, 1) == 2)
			{
				oTable.SetText(i + 1, 0, oRowData[0].ToString());
				oTable.SetText(i + 1, 1, EO_General.FormatDouble(Convert.ToDouble(oRowData[1]), nElevPrec));
				oTable.SetText(i + 1, 2, EO_General.FormatDouble(Convert.ToDouble(oRowData[2]), nElevPrec));
				// The last column is finish minus existing, the same sign rule as LabelPoint's net
				// label.
				oTable.SetText(i + 1, 3, EO_General.FormatDouble(Convert.ToDouble(oRowData[2]) - Convert.ToDouble(oRowData[1]), nElevPrec));
			}
         CurProgressBar.Value  = i;
	      // The overall progress bar moves once, at the middle row, and never past its maximum.
	      // With 7 rows that is row 3; with 1 row the middle is 0, so it never moves.
	      if (i == Conversion.Int(nCount / 2) && TotalProgressBar.Value<TotalProgressBar.Maximum)
	      {
	         TotalProgressBar.Value = TotalProgressBar.Value + 1;
	      }
		}
		oTable.RegenerateTableSuppressed = false;
      oColor=null;
	}
}
//===============================================================
public void CheckLocIndex(ref int nGrdLocIndex, ref int nDgnLocIndex, ref int nNetLocIndex)
{
   // If any two of the three positions coincide, all three are reset together to ground 2, design
   // 3 and net 1. Values outside 0 to 3 are not checked here.
   if (nGrdLocIndex == nDgnLocIndex | nGrdLocIndex == nNetLocIndex | nDgnLocIndex == nNetLocIndex)
   {
      nGrdLocIndex = 2;
      nDgnLocIndex = 3;
      nNetLocIndex = 1;
   }
}
//===============================================================
public void GetPointLocation(int nLocIndex, double nX, double nY, ref double nLocX, ref double nLocY, ref int nAlignment, double nHeight)
{
   // Labels sit one fifth of the text height off the point diagonally. For example, height 2.5
   // gives an offset of 0.5.
   double nBorder = nHeight / 5.0;
   // Index 0 places the label below-left, 1 above-left, 2 below-right and 3 above-right. Each case
   // sets a matching alignment code, and other indexes change nothing.
   if (nLocIndex == 0)
   {
      nLocX = nX - nBorder;
      nLocY =nY - nBorder;
      nAlignment = 8;
   }
   else if (nLocIndex == 1)
   {
      nLocX =nX - nBorder;
      nLocY =nY + nBorder;
      nAlignment = 14;
   }
   else if (nLocIndex == 2)
   {
      nLocX =nX + nBorder;
      nLocY =nY - nBorder;
      nAlignment = 6;
   }
   else if (nLocIndex == 3)
   {
      nLocX =nX + nBorder;
      nLocY =nY + nBorder;
      nAlignment = 12;
   }
}
//===============================================================
public void LabelVolume(double[] oBoundingBox, double nFillVolume, double nCutVolume, ref EO_Setting oSetting, string sXDataName)
{
   bool isFillVZero, isCutVZero;

   // Volumes are formatted first and then parsed back, so "zero" means zero at the displayed
   // precision. For example, 0.004 at precision 2 counts as zero.
   string nFillVFormat = EO_General.FormatDouble(nFillVolume, oSetting.VolumeFormatNumber);
   string nCutVFormat = EO_General.FormatDouble(nCutVolume, oSetting.VolumeFormatNumber);
   isFillVZero=EO_General.IsEqual(Convert.ToDouble(nFillVFormat), 0.0);
   isCutVZero=EO_General.IsEqual(Convert.ToDouble(nCutVFormat), 0.0);
   // When both volumes round to zero, no text is drawn.
   if(isFillVZero && isCutVZero){
      return;
   }

   double nXMin, nXMax, nYMin, nYMax;
   double nFillTxtHeight, nCutTxtHeight;
   string sFillLayerName, sCutLayerName;
   double[] oFillPt = new double[3];
   double[] oCutPt  = new double[3];
   bool bDrawRect;
   // The bounding box must have exactly four elements, ordered xmin, xmax, ymin, ymax; any other
   // size draws nothing.
   if (Information.UBound(oBoundingBox, 1) == 3)
   {
      nXMin = oBoundingBox[0];
      nXMax = oBoundingBox[1];
      nYMin = oBoundingBox[2];
      nYMax = oBoundingBox[3];

      AcadAcCmColor oColor = new AcadAcCmColorClass();
      AcadAcCmColor oFillTxtColor = new AcadAcCmColorClass();
      AcadAcCmColor oCutTxtColor = new AcadAcCmColorClass();

      int r=0,g=0,b=0;
      Utilities.EarthWorkSetting.GetRGBValue(Utilities.EarthWorkSetting.VolumeFillTxtColor, ref r, ref g, ref b);
      oFillTxtColor.SetRGB(r, g, b);
       Utilities.EarthWorkSetting.GetRGBValue(Utilities.EarthWorkSetting.VolumeCutTxtColor, ref r, ref g, ref b);
      oCutTxtColor.SetRGB(r, g, b);

      oColor.ColorIndex = AcColor.acByLayer;
      nFillTxtHeight = oSetting.VolumeFillTxtHeight;
      nCutTxtHeight = oSetting.VolumeCutTxtHeight;
      sFillLayerName = oSetting.VolumeFillLayerName;
      sCutLayerName = oSetting.VolumeCutLayerName;
      
		string sTextStyle   = oSetting.TextStyleName;
      bDrawRect     = oSetting.DrawVolumeTxtFrame;
      
      // Signs are added after the zero test: "+" for fill and "-" for cut.
      nFillVFormat= "+" + nFillVFormat;
      nCutVFormat = "-" + nCutVFormat;
      oFillPt[2] = 0.0;
      oCutPt[2] = 0.0;
      // When only fill is nonzero, its text alone is centred in the box, and a frame is added if
      // DrawVolumeTxtFrame is set.
      if (isCutVZero && !isFillVZero)
      {
         AcadText oTextEnt;
         oFillPt[0] = nXMin + (nXMax - nXMin) / 2.0;
         oFillPt[1] = nYMin + (nYMax - nYMin) / 2.0;
         oTextEnt=C13NApplication.AeccXDocument.ModelSpace.AddText(nFillVFormat, oFillPt, nFillTxtHeight);
         AcadEntity oEnt = (AcadEntity)oTextEnt;
         EO_General.SetXData(ref oEnt, sXDataName);
         oTextEnt = (AcadText)oEnt;
         oTextEnt.Layer = sFillLayerName;
         if(Utilities.EarthWorkSetting.VolumeFillTxtColor!=-1L){
            oTextEnt.TrueColor=oFillTxtColor;
         }else{
            oTextEnt.TrueColor=oColor;
         }
         oTextEnt.Alignment = AcAlignment.acAlignmentMiddleCenter;
         oTextEnt.TextAlignmentPoint = Utils.CopyArray(oFillPt, new double[3]);
         oTextEnt.StyleName=oSetting.FillVolumeTextStyleName;
         if(rotation_angle_value!=0){
           oTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
         }
         
         if(bDrawRect){
            DrawTextFrameRect(ref oTextEnt,sXDataName);
         }
      }
      else if (isFillVZero & !isCutVZero)
      {
         AcadText oTextEnt;
         // When only cut is nonzero, it gets the same centred treatment with its own layer, colour
         // and style.
         oCutPt[0] = nXMin + (nXMax - nXMin) / 2.0;
         oCutPt[1] = nYMin + (nYMax - nYMin) / 2.0;
         oTextEnt=C13NApplication.AeccXDocument.ModelSpace.AddText(nCutVFormat, oCutPt, nCutTxtHeight);
         AcadEntity oEnt = (AcadEntity)oTextEnt;
         EO_General.SetXData(ref oEnt, sXDataName);
         oTextEnt = (AcadText)oEnt;
         oTextEnt.Layer = sCutLayerName;
         if(Utilities.EarthWorkSetting.VolumeCutTxtColor!=-1L){
            oTextEnt.TrueColor=oCutTxtColor;
         }else{
            oTextEnt.TrueColor=oColor;
         }
         oTextEnt.Alignment = AcAlignment.acAlignmentMiddleCenter;
         oTextEnt.TextAlignmentPoint = Utils.CopyArray(oCutPt, new double[3]);
         oTextEnt.StyleName=oSetting.CutVolumeTextStyleName;
         if(rotation_angle_value!=0){
            oTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
         }
         
         if(bDrawRect){
            DrawTextFrameRect(ref oTextEnt,sXDataName);
         }
      }
      else
      {
         AcadText oFillTextEnt;
         AcadText oCutTextEnt;
         // When both volumes are nonzero, fill is placed from the minimum corner and cut from the
         // maximum corner by GetVolumeLocation. Their bottom-left and top-right alignments keep
         // the two texts inside opposite corners of the box.
         this.GetVolumeLocation(true, nXMin, nYMin, ref oFillPt[0], ref oFillPt[1], ref oSetting);
         this.GetVolumeLocation(false, nXMax, nYMax, ref oCutPt[0], ref oCutPt[1], ref oSetting);
         oFillTextEnt=C13NApplication.AeccXDocument.ModelSpace.AddText(nFillVFormat, oFillPt, nFillTxtHeight);
         oCutTextEnt =C13NApplication.AeccXDocument.ModelSpace.AddText(nCutVFormat, oCutPt, nCutTxtHeight);
         AcadEntity oEnt = (AcadEntity)oFillTextEnt;
         EO_General.SetXData(ref oEnt, sXDataName);
         oFillTextEnt= (AcadText)oEnt;
         oEnt = (AcadEntity)oCutTextEnt;
         EO_General.SetXData(ref oEnt, sXDataName);
         oCutTextEnt = (AcadText)oEnt;
         
         oFillTextEnt.Layer = sFillLayerName;
         oCutTextEnt.Layer = sCutLayerName;

         if(Utilities.EarthWorkSetting.VolumeFillTxtColor!=-1L){
            oFillTextEnt.TrueColor=oFillTxtColor;
         }else{
            oFillTextEnt.TrueColor=oColor;
         }
         if(Utilities.EarthWorkSetting.VolumeCutTxtColor!=-1L){
            oCutTextEnt.TrueColor=oCutTxtColor;
         }else{
            oCutTextEnt.TrueColor=oColor;
         }

         oFillTextEnt.Alignment = AcAlignment.acAlignmentBottomLeft;
         oFillTextEnt.TextAlignmentPoint = Utils.CopyArray(oFillPt, new double[3]);
         oCutTextEnt.Alignment = AcAlignment.acAlignmentTopRight;
         oCutTextEnt.TextAlignmentPoint = Utils.CopyArray(oCutPt, new double[3]);
         
         oFillTextEnt.StyleName=oSetting.FillVolumeTextStyleName;
         oCutTextEnt.StyleName =oSetting.CutVolumeTextStyleName;
         if(rotation_angle_value!=0){
            oFillTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
            oCutTextEnt.Rotate(Utilities.BasePoint,rotation_angle_value);
         }
         
         // Frames are drawn after rotation, so each outline is taken from the final, rotated text.
         if(bDrawRect){
            DrawTextFrameRect(ref oFillTextEnt,sXDataName);
         }
         
         if(bDrawRect){
            DrawTextFrameRect(ref oCutTextEnt,sXDataName);
         }
      }
      oColor=null;
	}
}

//===============================================================
	}
}
