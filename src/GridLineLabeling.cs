namespace BelriRio
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Autodesk.AutoCAD.DatabaseServices;
    using BelriRio.Lib;

    /// <summary>
    /// The grid line labeling class.
    /// </summary>
    public class GridLineLabeling : Labeling<GridLineLabel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridLineLabeling"/> class.
        /// </summary>
        public GridLineLabeling()
            : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridLineLabeling"/> class.
        /// </summary>
        /// <param name="labelLines">The label lines.</param>
        /// <param name="labelStyle">The label style.</param>
        public GridLineLabeling(List<Polyline> labelLines, ObjectId referenceSurfaceId, string labelStyle)
            : base(labelStyle)
        {
            // A null list is rejected, while an empty list gives a labeling with no labels.
            if (labelLines == null)
            {
                throw new ArgumentNullException("labelLines");
            }

            foreach (Polyline line in labelLines)
            {
                // Each line is passed to the GridLineLabel constructor, so a single zero-length
                // line throws and stops the whole labeling.
                this.Labels.Add(new GridLineLabel(line, referenceSurfaceId));
            }
        }

        /// <summary>
        /// Extend data to out.
        /// </summary>
        /// <param name="extDataList">The data list of label base.</param>
        public override void XDataFieldsOut(ref ArrayList extDataList)
        {
            base.XDataFieldsOut(ref extDataList);

            // The label count goes before the labels so XDataFieldsIn knows how many labels to
            // read; it is stored as Int16, so the count must fit in that range.
            extDataList.Add(new TypedValue((int)DxfCode.Int16, this.Labels.Count));
            foreach (Label label in this.Labels)
            {
                label.XDataFieldsOut(ref extDataList);
            }
        }

        /// <summary>
        /// Extend data to in.
        /// </summary>
        /// <param name="extDataEnumerator">The data list of label base.</param>
        public override void XDataFieldsIn(ResultBufferEnumerator extDataEnumerator)
        {
            base.XDataFieldsIn(extDataEnumerator);

            extDataEnumerator.MoveNext();
            int section_count = GeneralUtility.Int16TypedValueToint(extDataEnumerator.Current.Value);

            // Labels are read back in save order, and each one advances the shared enumerator past
            // its own fields.
            for (int i = 0; i < section_count; i++)
            {
                GridLineLabel grid_line = new GridLineLabel();
                grid_line.XDataFieldsIn(extDataEnumerator);
                this.Labels.Add(grid_line);
            }


        }
    }
}
