// Stand-in: the lineweight's display names.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>Converts a lineweight to its display name: ByLayer, ByBlock, Default or "0.25 mm".</summary>
    public class LineWeightConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || !(value is LineWeight)) return base.ConvertTo(context, culture, value, destinationType);
            var lw = (LineWeight)value;
            if (lw == LineWeight.ByLayer) return "ByLayer";
            if (lw == LineWeight.ByBlock) return "ByBlock";
            if (lw == LineWeight.ByLineWeightDefault) return "Default";
            return ((int)lw / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " mm";
        }
    }
}
