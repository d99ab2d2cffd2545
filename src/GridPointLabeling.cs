/*
 * Builds and persists a set of GridPointLabel objects. The main constructor turns each entry of a
 * map from 3D point to angle into one label, and all of those labels share a single surface id and
 * style name. Writing stores the base fields, then a label count, then each label's own fields.
 * Reading uses that count to create the same number of labels, and each label consumes its own
 * values in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BelriRio.Lib;

namespace BelriRio
{
    public class GridPointLabeling : Labeling<GridPointLabel>
    {
        /// <summary>
        /// Used before XDataFieldsIn, so no style name is passed and the labels are added later
        /// from the stored data.
        /// </summary>
        public GridPointLabeling() : base(null)
        {
        }

        public GridPointLabeling(Dictionary<Point3d, double> gridPointsMap, ObjectId referenceSurfaceId, string labelStyle) : base(labelStyle)
        {
            if (gridPointsMap == null)
                throw new ArgumentNullException("gridPoints");
            foreach (KeyValuePair<Point3d, double> gridPointMap in gridPointsMap)
            {
                // Each key is converted with Point3dTo2d and its value becomes the label's angle.
                Labels.Add(new GridPointLabel(GeometryUtility.Point3dTo2d(gridPointMap.Key), gridPointMap.Value, referenceSurfaceId));
            }
        }

        public override void XDataFieldsOut(ref ArrayList extDataList)
        {
            base.XDataFieldsOut(ref extDataList);
            // Group code 70 holds a 16-bit integer, which is why the read path converts it back
            // through Int16TypedValueToint.
            extDataList.Add(new TypedValue(70, Labels.Count));
            foreach (Label label in Labels)
            {
                label.XDataFieldsOut(ref extDataList);
            }
        }

        public override void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            base.XDataFieldsIn(extDataEnumerator);
            extDataEnumerator.MoveNext();
            int labelsCount = GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);
            // A count of zero adds no labels and reads nothing more from the enumerator.
            for (int i = 0; i < labelsCount; i++)
            {
                var label = new GridPointLabel();
                label.XDataFieldsIn(extDataEnumerator);
                Labels.Add(label);
            }
        }
    }
}
