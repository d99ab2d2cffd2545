// Stand-in for AutoCAD's data records: dictionaries (the named object dictionary and extension
// dictionaries) and Xrecords, with their lines of the drawing file:
//   DICTIONARY handle entries=key:handle;...     XRECORD handle d0=code:value d1=code:value ...
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DBDictionary
    {
        internal protected override void ReadFields(DwgFields f)
        {
            var db = f.Database;
            foreach (var entry in f.GetList("entries"))
            {
                int colon = entry.LastIndexOf(':');
                string key = entry.Substring(0, colon);
                var handle = Handle.Parse(entry.Substring(colon + 1));
                f.Fixups.Add(() =>
                {
                    var id = db.GetObjectId(false, handle, 0);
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
    /// A list of typed values. As AutoCAD does, a value is stored in the type its group code
    /// stands for (a 70 holds a short, a 40 a double, a 160 a long, a 290 a bool, ...).
    /// </summary>
    [DxfName("XRECORD")]
    public class Xrecord : DBObject
    {
        readonly List<TypedValue> values = new List<TypedValue>();

        public ResultBuffer Data
        {
            get { return new ResultBuffer(values.ToArray()); }
            set
            {
                values.Clear();
                if (value != null) values.AddRange(value.AsArray().Select(v => new TypedValue(v.TypeCode, ValueOfCode(v.TypeCode, v.Value))));
            }
        }

        static object ValueOfCode(int code, object v)
        {
            var inv = CultureInfo.InvariantCulture;
            if (v == null) return null;
            if (code >= 330 && code <= 369) return v is ObjectId ? v : ObjectId.Null;
            if (code >= 10 && code <= 39) return v is string ? DwgFields.ParsePoint((string)v) : v;
            if ((code >= 40 && code <= 59) || (code >= 140 && code <= 149)) return System.Convert.ToDouble(v, inv);
            if ((code >= 60 && code <= 79) || (code >= 170 && code <= 179) || (code >= 270 && code <= 289) || (code >= 370 && code <= 389) || (code >= 400 && code <= 409))
                return System.Convert.ToInt16(v, inv);
            if (code >= 90 && code <= 99) return System.Convert.ToInt32(v, inv);
            if (code >= 160 && code <= 169) return System.Convert.ToInt64(v, inv);
            if (code >= 290 && code <= 299) return v is string ? (string)v == "1" : System.Convert.ToBoolean(v, inv);
            return System.Convert.ToString(v, inv);
        }

        internal protected override void ReadFields(DwgFields f)
        {
            values.Clear();
            for (int i = 0; f.Has("d" + i); i++)
            {
                string s = f.GetString("d" + i);
                int colon = s.IndexOf(':');
                int code = int.Parse(s.Substring(0, colon), CultureInfo.InvariantCulture);
                values.Add(new TypedValue(code, ValueOfCode(code, s.Substring(colon + 1))));
                // an object's id is written as its handle and found once the whole file is read
                int at = values.Count - 1;
                string handle = s.Substring(colon + 1);
                var db = f.Database;
                if (code >= 330 && code <= 369 && handle != "0")
                    f.Fixups.Add(() => values[at] = new TypedValue(code, db.GetObjectId(false, Handle.Parse(handle), 0)));
            }
        }
        internal protected override void WriteFields(DwgFields f)
        {
            for (int i = 0; i < values.Count; i++)
            {
                object v = values[i].Value;
                string s = v is ObjectId ? ((ObjectId)v).Handle.ToString() : v is Point3d ? DwgFields.Format((Point3d)v) : v is double ? DwgFields.Format((double)v)
                    : v is bool ? ((bool)v ? "1" : "0") : System.Convert.ToString(v, CultureInfo.InvariantCulture);
                f.Set("d" + i, values[i].TypeCode + ":" + s);
            }
        }
        public override string Describe() { return "values=" + values.Count; }
    }
}
