using System;
using System.Globalization;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

namespace BelriRio.Lib
{
    /// <summary>
    /// Label properties to the strings of the style XML and back: a colour by its display name
    /// (ByLayer, ByBlock, red, 8, or r,g,b), a lineweight as ByLayer, ByBlock, Default or "0.25 mm",
    /// an attachment by its LabelingCommon.PositionNormal name.
    /// </summary>
    public static partial class ConvertHelper
    {
        private static readonly string[] colorNames = { "red", "yellow", "green", "cyan", "blue", "magenta", "white" };

        public static string ToString(Color color)
        {
            return color.ColorNameForDisplay;
        }

        public static Color ToColor(string name)
        {
            if (name.Equals("ByLayer", StringComparison.OrdinalIgnoreCase))
                return Color.FromColorIndex(ColorMethod.ByLayer, 256);
            if (name.Equals("ByBlock", StringComparison.OrdinalIgnoreCase))
                return Color.FromColorIndex(ColorMethod.ByBlock, 0);
            int index = Array.IndexOf(colorNames, name.ToLowerInvariant());
            if (index >= 0)
                return Color.FromColorIndex(ColorMethod.ByAci, (short)(index + 1));
            string[] rgb = name.Split(',');
            if (rgb.Length == 3)
                return Color.FromRgb(Convert.ToByte(rgb[0].Trim()), Convert.ToByte(rgb[1].Trim()), Convert.ToByte(rgb[2].Trim()));
            return Color.FromColorIndex(ColorMethod.ByAci, Convert.ToInt16(name, CultureInfo.InvariantCulture));
        }

        public static string ToString(LineWeight lineWeight)
        {
            return new LineWeightConverter().ConvertToString(lineWeight);
        }

        public static LineWeight ToLineWeight(string name)
        {
            if (name.Equals("ByLayer", StringComparison.OrdinalIgnoreCase))
                return LineWeight.ByLayer;
            if (name.Equals("ByBlock", StringComparison.OrdinalIgnoreCase))
                return LineWeight.ByBlock;
            if (name.Equals("Default", StringComparison.OrdinalIgnoreCase))
                return LineWeight.ByLineWeightDefault;
            double mm = Convert.ToDouble(name.Replace("mm", "").Trim(), CultureInfo.InvariantCulture);
            return (LineWeight)(int)Math.Round(mm * 100);
        }

        public static string ToString(LabelingCommon.AttachPosition attachment)
        {
            return LabelingCommon.PositionNormal[(int)attachment - 1];
        }

        public static string ToString(LabelingCommon.AttachPosition_Block attachment)
        {
            return LabelingCommon.PositionNormal[(int)attachment - 1];
        }

        public static LabelingCommon.AttachPosition ToAttachPosition(string name)
        {
            return (LabelingCommon.AttachPosition)(Array.IndexOf(LabelingCommon.PositionNormal, name) + 1);
        }

        public static LabelingCommon.AttachPosition_Block ToAttachPositionBlock(string name)
        {
            return (LabelingCommon.AttachPosition_Block)(Array.IndexOf(LabelingCommon.PositionNormal, name) + 1);
        }
    }
}
