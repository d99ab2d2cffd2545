/*
 * Base for a drawn label. It keeps the object ids of the entities that make up the label, writes
 * them to xdata as a count followed by one handle string per entity, and resolves them back to ids
 * in the active database when reading. Subclasses supply the content, insertion points and
 * orientation that style components query while drawing.
 */
using System.Collections;
using System;
using System.Collections.Generic;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using rt = Autodesk.AutoCAD.Runtime;
using acad = Autodesk.AutoCAD.Interop;
using BelriRio;
using Autodesk.AECC.Interop.Roadway;

namespace BelriRio.Lib
{
    public abstract class Label
    {
        private List<ObjectId> labelComp = new List<ObjectId>();
        public List<ObjectId> LabelComponent
        {
            get { return labelComp; }
        }
        public abstract string GetContent(string content);
        public abstract Point3d GetInsertPoint(string pointType);
        public abstract Vector3d GetOrientation(string orientation);

        public virtual void XDataFieldsOut(ref ArrayList extDataList)
        {
            extDataList.Add(new TypedValue((int)(DxfCode.Int16), LabelComponent.Count));
            foreach (ObjectId compId in LabelComponent)
            {
                // The handle's numeric value is written as a decimal string, which XDataFieldsIn
                // parses back with Convert.ToInt64.
                extDataList.Add(new TypedValue((int)(DxfCode.Text), compId.Handle.Value.ToString()));
            }
        }

        public virtual void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            // The enumerator must sit just before the count; each MoveNext consumes one item, in
            // the same order XDataFieldsOut wrote them.
            extDataEnumerator.MoveNext();
            int count = GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);
            for (int i = 0; i < count; i++)
            {
                extDataEnumerator.MoveNext();
                ObjectId compId;
                try
                {
                    compId = C13NApplication.ActiveAcadDatabase.GetObjectId(false, new Handle(Convert.ToInt64((string)(extDataEnumerator.Current.Value))), 0);
                }
                catch (rt.Exception)
                {
                    // A handle that no longer resolves still takes its slot as a null id, so later
                    // ids keep their positions and Erase skips it.
                    compId = ObjectId.Null;
                }
                LabelComponent.Add(compId);
            }
        }

        /// <summary>
        /// Erases every component entity, then empties the list so a second call does nothing.
        /// A null id (a handle that no longer existed when read) is skipped.
        /// </summary>
        public void Erase()
        {
            foreach (ObjectId comp in LabelComponent)
                if (!comp.IsNull)
                    BelriRio.Utilities.Erase(comp);
            LabelComponent.Clear();
        }
    }
}
