using System;
using System.Globalization;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

namespace BelriRio.Lib
{
    /// <summary>
    /// Converts label properties to the strings stored in XML and Xrecords, and back: colours by
    /// their display name (Color.ColorNameForDisplay), lineweights by LineWeightConverter's name,
    /// attachments by their LabelingCommon.PositionNormal entry.
    /// </summary>
    public class ConvertHelper
    {
        private static readonly string[] colorNames = { "red", "yellow", "green", "cyan", "blue", "magenta", "white" };

        public static string ToString(Color color)
        {
            return color.ColorNameForDisplay;
        }

        /// <summary>
        /// ByLayer, ByBlock, a colour name such as "red", an index such as "8", or "r,g,b".
        /// </summary>
        public static Color ToColor(string name)
        {
            if (string.Equals(name, "ByLayer", StringComparison.OrdinalIgnoreCase))
                return Color.FromColorIndex(ColorMethod.ByLayer, 256);
            if (string.Equals(name, "ByBlock", StringComparison.OrdinalIgnoreCase))
                return Color.FromColorIndex(ColorMethod.ByBlock, 0);
            int named = Array.IndexOf(colorNames, name.ToLowerInvariant());
            if (named >= 0)
                return Color.FromColorIndex(ColorMethod.ByAci, (short)(named + 1));
            string[] rgb = name.Split(',');
            if (rgb.Length == 3)
                return Color.FromRgb(Convert.ToByte(rgb[0].Trim()), Convert.ToByte(rgb[1].Trim()), Convert.ToByte(rgb[2].Trim()));
            return Color.FromColorIndex(ColorMethod.ByAci, Convert.ToInt16(name, CultureInfo.InvariantCulture));
        }

        public static string ToString(LineWeight lineWeight)
        {
            return new LineWeightConverter().ConvertToString(lineWeight);
        }

        /// <summary>
        /// ByLayer, ByBlock, Default, or a width in millimetres such as "0.25 mm".
        /// </summary>
        public static LineWeight ToLineWeight(string name)
        {
            if (string.Equals(name, "ByLayer", StringComparison.OrdinalIgnoreCase))
                return LineWeight.ByLayer;
            if (string.Equals(name, "ByBlock", StringComparison.OrdinalIgnoreCase))
                return LineWeight.ByBlock;
            if (string.Equals(name, "Default", StringComparison.OrdinalIgnoreCase))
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
