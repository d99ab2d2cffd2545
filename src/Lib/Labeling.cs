/*
 * A labeling binds a list of labels to a style by name only. The style object is looked up through
 * a caller-supplied delegate each time it draws, so only the name goes to xdata. The generic
 * subclass owns the typed labels, draws each with the resolved style, erases them, and reports the
 * layer of its first label entity and whether that layer is locked.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Security;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using rt = Autodesk.AutoCAD.Runtime;
using acad = Autodesk.AutoCAD.Interop;

namespace BelriRio.Lib
{
    public abstract class Labeling
    {
        public delegate LabelStyle NameToLabelStyle(string styleName);

        string styleName;
        public string StyleName
        {
            get { return styleName; }
        }

        public Labeling(string styleName)
        {
            this.styleName = styleName;
        }

        public virtual void XDataFieldsOut(ref ArrayList extDataList)
        {
            extDataList.Add(new TypedValue((int)(DxfCode.Text), styleName));
        }

        public virtual void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            extDataEnumerator.MoveNext();
            // Reads the single text item XDataFieldsOut writes, so the enumerator must sit just
            // before it.
            styleName = (string)extDataEnumerator.Current.Value;
        }

        public abstract void Draw(NameToLabelStyle getStyleFromName);

        public abstract void EraseAllLabels();

        public abstract string LabelLayer();
        public abstract bool IsLabelLocked();
    }

    public abstract class Labeling<LabelType> : Labeling where LabelType : Label
    {
        public List<LabelType> Labels { get; private set; }

        public Labeling(string style)
            : base(style)
        {
            Labels = new List<LabelType>();
        }

        public sealed override void Draw(NameToLabelStyle getStyleFromName)
        {
            // The style is resolved once per call and shared by every label; a null result throws
            // as soon as one label is drawn.
            LabelStyle style = getStyleFromName(StyleName);
            foreach (LabelType label in Labels)
            {
                style.Draw(label);
            }
        }

        public sealed override void EraseAllLabels()
        {
            foreach (LabelType label in Labels)
            {
                label.Erase();
            }
            // Each label has already erased its entities; clearing the list drops the labels
            // themselves.
            Labels.Clear();
        }

        public sealed override string LabelLayer()
        {
            // Only the first component of the first label decides the layer; with no labels, no
            // components or a null id the result is empty. The transaction is used only to read
            // and is disposed without committing.
            if (Labels.Count > 0 && Labels[0].LabelComponent.Count > 0 && !Labels[0].LabelComponent[0].IsNull)
            {
                using (Transaction Tr = C13NApplication.StartTransaction())
                {
                    Entity entity = Tr.GetObject(Labels[0].LabelComponent[0], OpenMode.ForRead) as Entity;
                    string layer = entity.Layer;
                    return layer;
                }
            }

            return string.Empty;
        }

        public sealed override bool IsLabelLocked()
        {
            foreach (acad.Common.AcadLayer layer in C13NApplication.AeccXApplication.ActiveDocument.Layers)
            {
                // Locked only when a document layer whose name equals the label layer exactly has
                // its Lock flag set.
                if (layer.Name.Equals(LabelLayer()) && layer.Lock)
                    return true;
            }
            return false;
        }
    }

}
