using System;
using System.Collections;
using System.Xml;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

using BelriRio.Lib;

namespace BelriRio
{
    /// <summary>
    /// Helpers of the label framework for the typed values of Xrecords and for XML attributes.
    /// </summary>
    public static class GeneralUtility
    {
        public static void AppendXmlAttribute(XmlDocument xmlDoc, XmlElement node, string name, string value)
        {
            XmlAttribute attribute = xmlDoc.CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.Append(attribute);
        }

        /// <summary>
        /// A colour stored by its display name (DxfCode.ColorName) back to the colour.
        /// </summary>
        public static Color ColorNameTypedValueToColor(string colorName)
        {
            return Lib.ConvertHelper.ToColor(colorName);
        }

        public static TypedValue[] CovertArrayListToTypeValueArray(ArrayList values)
        {
            return (TypedValue[])values.ToArray(typeof(TypedValue));
        }

        /// <summary>
        /// A 16-bit integer value (group codes 60-79) as int, whatever integer type holds it.
        /// </summary>
        public static int Int16TypedValueToint(object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
