using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// <summary>
    /// Columns of the dialog's label list; column 0 is blank.
    /// </summary>
    internal enum CLColumnIndex
    {
        NAME = 1,
        INCREMENT,
        STARTSTATION_FROM2,
        STARTSTATION,
        ENDSTATION_FROM2,
        ENDSTATION,
        FEATURE1,
        FEATURE2
    }

    public partial class LabelForCorridor
    {
        /// <summary>
        /// The selected corridor's id, from its COM object.
        /// </summary>
        private ObjectId CorridorId
        {
            get { return new ObjectId(new IntPtr(m_corSelected.ObjectID)); }
        }

        /// <summary>
        /// Fills the label list from the selected corridor's "Labels" Xrecord (the layout of
        /// ConstructXDataFromLabels); a corridor without the record has no labels yet.
        /// </summary>
        internal void ReadLabelsFromCorridor()
        {
            m_clLabelList.Clear();
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                DBObject corridor = tr.GetObject(CorridorId, OpenMode.ForRead);
                if (corridor.ExtensionDictionary.IsNull)
                    return;
                DBDictionary corExtDict = (DBDictionary)tr.GetObject(corridor.ExtensionDictionary, OpenMode.ForRead);
                if (!corExtDict.Contains("Labels"))
                    return;
                Xrecord corLabelXRec = (Xrecord)tr.GetObject(corExtDict.GetAt("Labels"), OpenMode.ForRead);

                //labels number in first cell, the labels after it
                int labelNumber = Convert.ToInt16(corLabelXRec.Data.AsArray()[0].Value);
                int offset = 1;
                for (int i = 0; i < labelNumber; i++)
                {
                    CorridorLabel cl = new CorridorLabel();
                    cl.CorridorInst = m_corSelected;
                    cl.AlignmentInst = m_aliSelected;
                    cl.MainInst = this;
                    offset = FillLabelDataFromExtDict(ref cl, corLabelXRec, offset);
                    m_clLabelList.Add(cl);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Stores the labels in the selected corridor's extension dictionary as the Xrecord
        /// "Labels", creating the dictionary and the record when they are missing.
        /// </summary>
        internal void WriteLabelsToXData()
        {
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                DBObject corridor = tr.GetObject(CorridorId, OpenMode.ForWrite);
                if (corridor.ExtensionDictionary.IsNull)
                    corridor.CreateExtensionDictionary();
                DBDictionary corExtDict = (DBDictionary)tr.GetObject(corridor.ExtensionDictionary, OpenMode.ForWrite);
                Xrecord corLabelXRec;
                if (corExtDict.Contains("Labels"))
                {
                    corLabelXRec = (Xrecord)tr.GetObject(corExtDict.GetAt("Labels"), OpenMode.ForWrite);
                }
                else
                {
                    corLabelXRec = new Xrecord();
                    corExtDict.SetAt("Labels", corLabelXRec);
                    tr.AddNewlyCreatedDBObject(corLabelXRec, true);
                }
                corLabelXRec.Data = new ResultBuffer(ConstructXDataFromLabels());
                tr.Commit();
            }
        }
    }
}
