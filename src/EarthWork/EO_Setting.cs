using System;

namespace BelriRio.EarthWork
{
	/// <summary>
	/// 土方计算参数：方格网间距、图层、文字样式与高度、颜色、标注方式与统计表选项。
	/// A fresh instance holds the defaults. Colours are packed as Utilities.SetRGBValue gives them
	/// (red in the lowest byte); -1 means ByLayer.
	/// </summary>
	public class EO_Setting
	{
		// 方格网
		public double XSpace { get; set; } = 10.0;
		public double YSpace { get; set; } = 10.0;
		public string GridLineLayerName { get; set; } = "EW-GRID";
		public string GridLineTypeName { get; set; } = "Continuous";
		public long GridLineColor { get; set; } = -1;

		// 方格网节点标注：地面高程(Grd)、设计高程(Dgn)、填挖高(Net)
		/// <summary>0 = every sample, 1 = grid nodes, other samples as numbered symbols, 2 = grid nodes only.</summary>
		public int LabelPointFlag { get; set; } = 0;
		/// <summary>Decimals of the point labels.</summary>
		public int PointFormatNumber { get; set; } = 2;
		public string PointGrdLayerName { get; set; } = "EW-EG";
		public string PointDgnLayerName { get; set; } = "EW-FG";
		public string PointNetLayerName { get; set; } = "EW-CUTFILL";
		public double PointGrdTxtHeight { get; set; } = 1.0;
		public double PointDgnTxtHeight { get; set; } = 1.0;
		public double PointNetTxtHeight { get; set; } = 1.0;
		/// <summary>Quadrant of each label around its node: 0 lower left, 1 upper left, 2 lower right, 3 upper right.</summary>
		public int PointGrdLocIndex { get; set; } = 2;
		public int PointDgnLocIndex { get; set; } = 3;
		public int PointNetLocIndex { get; set; } = 1;
		public long PointGrdTxtColor { get; set; } = -1;
		public long PointDgnTxtColor { get; set; } = -1;
		public long PointNetTxtColor { get; set; } = -1;
		public string EGElevationTextStyleName { get; set; } = "Standard";
		public string FGElevationTextStyleName { get; set; } = "Standard";
		public string CutFillElevationTextStyleName { get; set; } = "Standard";

		// 点符号及点符号表
		/// <summary>0 = numbers, 1 = letters.</summary>
		public int LabelSymbolFlag { get; set; } = 0;
		public string PtSymbolLayerName { get; set; } = "EW-SYMBOL";
		public double PtSymbolTxtHeight { get; set; } = 1.0;
		public double SymbolTableTxtHeight { get; set; } = 1.0;
		public string SymbolTableStyleName { get; set; } = "Standard";

		// 土方量
		/// <summary>0 = four-prism formula; 1, 2, 3 = three-prism formulas (left, right diagonal, their mean).</summary>
		public int NearArithmeticFlag { get; set; } = 0;
		/// <summary>Every cell from the volume surface instead of the prism formulas.</summary>
		public bool AccurateCalculate { get; set; } = false;
		/// <summary>0 = each part of a cell labelled at its own extents, 1 = at the cell.</summary>
		public int LabelVolumeFlag { get; set; } = 1;
		/// <summary>Decimals of the volume labels.</summary>
		public int VolumeFormatNumber { get; set; } = 2;
		public string VolumeFillLayerName { get; set; } = "EW-FILL";
		public string VolumeCutLayerName { get; set; } = "EW-CUT";
		public double VolumeFillTxtHeight { get; set; } = 1.5;
		public double VolumeCutTxtHeight { get; set; } = 1.5;
		public long VolumeFillTxtColor { get; set; } = -1;
		public long VolumeCutTxtColor { get; set; } = -1;
		public string FillVolumeTextStyleName { get; set; } = "Standard";
		public string CutVolumeTextStyleName { get; set; } = "Standard";
		public bool DrawVolumeTxtFrame { get; set; } = false;

		// 统计
		/// <summary>The column and row totals tables.</summary>
		public bool DrawHorVerStatTable { get; set; } = true;
		/// <summary>The dimensions of the grid spacing along the grid.</summary>
		public bool DrawStatGridSpace { get; set; } = true;
		public string StatAxisLayerName { get; set; } = "EW-STATAXIS";
		public double StatAxisTxtHeight { get; set; } = 1.0;
		public long StatAxisTxtColor { get; set; } = -1;
		/// <summary>Distance of the dimensions from the grid.</summary>
		public double StatAxisSpace { get; set; } = 5.0;
		/// <summary>Distance of the dimension lines from the points they measure.</summary>
		public double StatAxisLength { get; set; } = 3.0;
		public string StatTableLayerName { get; set; } = "EW-STATTABLE";
		public double StatTableTxtHeight { get; set; } = 1.0;
		public long StatTableTxtColor { get; set; } = -1;
		/// <summary>Distance of the column totals table below the grid.</summary>
		public double StatTableSpace { get; set; } = 5.0;
		public string StatTableStyleName { get; set; } = "Standard";

		public string TextStyleName { get; set; } = "Standard";

		// 输出对象的XData：1001 应用名，1000 前缀 + "基准曲面@比较曲面"
		public string XDataOutName0 { get; set; } = "BELRIRIO_EARTHWORK";
		public string XDataOutName1 { get; set; } = "EarthWork:";

		/// <summary>
		/// Unpacks a colour packed as Utilities.SetRGBValue packs it (red in the lowest byte).
		/// </summary>
		public void GetRGBValue(long nColor, ref int nRed, ref int nGreen, ref int nBlue)
		{
			nRed = (int)(nColor & 0xFF);
			nGreen = (int)((nColor >> 8) & 0xFF);
			nBlue = (int)((nColor >> 16) & 0xFF);
		}
	}
}
