// Stand-in: data records of the drawing (dictionaries and Xrecords) with their lines of the drawing
// file, and the lineweight's display names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>In the drawing file: <c>entries=key:handle;...</c>.</summary>
    public partial class DBDictionary
    {
        internal protected override void ReadFields(DwgFields f)
        {
            foreach (var e in f.GetList("entries"))
            {
                int colon = e.LastIndexOf(':');
                string key = e.Substring(0, colon), handle = e.Substring(colon + 1);
                var db = f.Database;
                f.Fixups.Add(() =>
                {
                    var id = db.GetObjectId(false, Handle.Parse(handle), 0);
                    SetEntry(key, id);
                    id.Resolve().OwnerId = ObjectId;
                });
            }
        }
        internal protected override void WriteFields(DwgFields f)
        {
            if (Count > 0) f.SetList("entries", Entries.Select(e => e.Key + ":" + e.Value.Handle));
        }
    }

    /// <summary>
    /// A record of typed values. In the drawing file each value is a key <c>d{i}=code:value</c>; the
    /// code decides the value's type, as AutoCAD converts the values it stores.
    /// </summary>
    [DxfName("XRECORD")]
    public class Xrecord : DBObject
    {
        List<TypedValue> data = new List<TypedValue>();
        public ResultBuffer Data
        {
            get { return new ResultBuffer(data.ToArray()); }
            set { data = value == null ? new List<TypedValue>() : value.AsArray().Select(v => new TypedValue(v.TypeCode, Convert(v.TypeCode, v.Value))).ToList(); }
        }
        static bool In(int code, int from, int to) { return code >= from && code <= to; }
        static object Convert(int code, object v)
        {
            var inv = CultureInfo.InvariantCulture;
            if (v is string && In(code, 10, 39)) return DwgFields.ParsePoint((string)v);
            if (v is Point3d || v == null) return v;
            if (In(code, 40, 59) || In(code, 140, 149) || In(code, 460, 469)) return System.Convert.ToDouble(v, inv);
            if (In(code, 60, 79) || In(code, 170, 179) || In(code, 270, 289) || In(code, 370, 389) || In(code, 400, 409)) return System.Convert.ToInt16(v, inv);
            if (In(code, 90, 99) || In(code, 420, 429) || In(code, 440, 459)) return System.Convert.ToInt32(v, inv);
            if (In(code, 160, 169)) return System.Convert.ToInt64(v, inv);
            if (In(code, 290, 299)) return v is string ? (string)v == "1" : System.Convert.ToBoolean(v, inv);
            return System.Convert.ToString(v, inv);
        }
        internal protected override void ReadFields(DwgFields f)
        {
            data.Clear();
            for (int i = 0; f.Has("d" + i); i++)
            {
                string s = f.GetString("d" + i);
                int colon = s.IndexOf(':');
                int code = int.Parse(s.Substring(0, colon), CultureInfo.InvariantCulture);
                data.Add(new TypedValue(code, Convert(code, s.Substring(colon + 1))));
            }
        }
        internal protected override void WriteFields(DwgFields f)
        {
            for (int i = 0; i < data.Count; i++)
            {
                object v = data[i].Value;
                string s = v is Point3d ? DwgFields.Format((Point3d)v) : v is double ? DwgFields.Format((double)v) : v is bool ? ((bool)v ? "1" : "0") : System.Convert.ToString(v, CultureInfo.InvariantCulture);
                f.Set("d" + i, data[i].TypeCode + ":" + s);
            }
        }
        public override string Describe() { return "values=" + data.Count; }
    }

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
