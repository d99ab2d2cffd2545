/*
 * Turns numeric text labels into civil points. The user picks one Text or MText as a sample, then
 * the spot where its point belongs. The offset between them is applied to every Text and MText on
 * the sample's layer whose string is numeric, and each becomes a point whose elevation is the
 * text's value. A raw description is asked for only when that layer is unlocked. It is set on each
 * new point and names a point group whose query includes it.
 */
using System;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AECC.Interop.Land;

namespace BelriRio
{
    public class ConvertCOGOPoints
    {
        public static void CmdConvertCogoPoints()
        {
            ConvertCOGOPoints cmdConvert = new ConvertCOGOPoints();
            cmdConvert.SetPoints();
        }

        public void SetPoints()
        {
            if (!Utilities.Initialize())
            {
                return;
            }

            // Select text
            object pEntity = null;
            object pPoint = null;
            double x = 0.0, y = 0.0;
            string ss = null;
            AcadSelectionSet pSelSet;

            AcadDocument pDoc = C13NApplication.AcadXApplication.ActiveDocument;
            try
            {
                // A cancelled or failed pick is swallowed here, leaving pEntity null so the type
                // checks below fall through to the early return.
                pDoc.Utility.GetEntity(out pEntity, out pPoint, "\n" + Properties.Resources.str_ConvertCOGOPoints_SelectDataText);
            }
            catch (System.Exception)
            {
            }

            // Reset selection set
            try
            {
                // Item throws when no set with this name exists yet, so the set is created
                // instead; Clear then drops anything left in it from a previous run.
                pSelSet = pDoc.SelectionSets.Item("POINT_SSET");
            }
            catch (System.SystemException)
            {
                pSelSet = pDoc.SelectionSets.Add("POINT_SSET");
            }
            pSelSet.Clear();

            AcadText acText;
            AcadMText acMText;
            object minPoint = null, maxPoint = null;
            double[] pointCoords = null;
            bool isLocked = false;
            // Text is anchored at its insertion point, MText at the minimum corner of its bounding
            // box; the loops below use the same anchors, so every entity is shifted consistently
            // with the sample.
            if (pEntity is AcadText)
            {
                acText = (AcadText)pEntity;
                ss = acText.Layer;
                pointCoords = (double[])acText.InsertionPoint;
                x = pointCoords[0];
                y = pointCoords[1];
                isLocked = IsLayerLocked(acText.Layer);
            }
            else if (pEntity is AcadMText)
            {
                acMText = (AcadMText)pEntity;
                acMText.GetBoundingBox(out minPoint, out maxPoint);
                ss = acMText.Layer;
                pointCoords = (double[])minPoint;
                x = pointCoords[0];
                y = pointCoords[1];
                isLocked = IsLayerLocked(acMText.Layer);
            }
            else
            {
                return;
            }

            Autodesk.AutoCAD.Geometry.Point3d positionPoint;
            var status = Lib.PromptInput.GetPoint(Properties.Resources.str_ConvertCOGOPoints_InputPointPosition,out positionPoint);
            if(status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                return;
            }

            // Input description
            string rawDescription = string.Empty;
            // On a locked layer the description prompt is skipped and rawDescription keeps its
            // initial value.
            if(!isLocked)
            {
                status = Lib.PromptInput.GetString(Properties.Resources.str_ConvertCOGOPoints_InputPointDescription, out rawDescription);
                if (status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                {
                    return;
                }
            }
            else
            {
                C13NApplication.MessageBox("There will be no point description for selected data text in locked layer.");
            }

            // Offset compute
            pointCoords = positionPoint.ToArray();
            // Offset from the picked position to the sample's anchor, subtracted from every later
            // anchor. Example: sample at (100, 50), picked (102, 48) gives xOff -2 and yOff 2, so
            // a text "12.5" at (200, 80) becomes a point at (202, 78, 12.5).
            double xOff = x - pointCoords[0];
            double yOff = y - pointCoords[1];

            short[] filter = new short[2];
            object[] filData = new object[2];
            double[] aryPoint = new double[3];

            AeccPoints aeccPoints = C13NApplication.AeccXDocument.Points;

            pSelSet.Clear();
            // Select texts or mtexts which Texstring is numerical
            filter[0] = 0;
            filter[1] = 8;
            filData[0] = "Text";
            filData[1] = ss;
            pSelSet.Select(AcSelect.acSelectionSetAll, null, null, filter, filData);

            AeccPoint newPoint;
            AeccPointGroup pointGroup;
            foreach (AcadText text in pSelSet)
            {
                acText = (AcadText)text;
                // Non-numeric strings are skipped; for numeric ones the parsed value becomes the Z
                // coordinate, and aryPoint is refilled for each entity.
                if (Utilities.IsNumeric(acText.TextString))
                {
                    double[] textCoords = (double[])acText.InsertionPoint;
                    aryPoint[0] = textCoords[0] - xOff;
                    aryPoint[1] = textCoords[1] - yOff;
                    aryPoint[2] = System.Convert.ToDouble(acText.TextString);
                    newPoint = aeccPoints.Add(aryPoint);
                    if (!isLocked)
                        newPoint.RawDescription = rawDescription;
                }
            }

            pSelSet.Clear();
            // Select texts or mtexts which Texstring is numerical
            filter[0] = 0;
            filter[1] = 8;
            filData[0] = "MText";
            filData[1] = ss;
            pSelSet.Select(AcSelect.acSelectionSetAll, null, null, filter, filData);

            foreach (AcadMText mText in pSelSet)
            {
                acMText = (AcadMText)mText;
                if (Utilities.IsNumeric(acMText.TextString))
                {
                    acMText.GetBoundingBox(out minPoint, out maxPoint);
                    pointCoords = (double[])minPoint;
                    aryPoint[0] = pointCoords[0] - xOff;
                    aryPoint[1] = pointCoords[1] - yOff;
                    aryPoint[2] = System.Convert.ToDouble(acMText.TextString);
                    newPoint = aeccPoints.Add(aryPoint);
                    if(!isLocked)
                        newPoint.RawDescription = rawDescription;
                }
            }

            // Create point group
            AeccPointGroups aeccGroup = C13NApplication.AeccXDocument.PointGroups;
            // The points have already been added by now; only the group step is skipped.
            if (aeccGroup == null)
                return;

            try
            {
                // Item throws when the group is missing, so a new group with the same name is
                // added.
                pointGroup = aeccGroup.Item(rawDescription + " group");
            }
            catch
            {
                pointGroup = aeccGroup.Add(rawDescription + " group");
            }
            // Makes the group collect points whose raw description matches the one entered.
            pointGroup.QueryBuilder.IncludeRawDescriptions = rawDescription;
        }

        /// <summary>
        /// Scans the document's layers for an exact, case-sensitive name match and returns its lock
        /// state; a name not found counts as unlocked.
        /// </summary>
        private bool IsLayerLocked(string layerName)
        {
            AcadDocument doc = C13NApplication.AeccXApplication.ActiveDocument;
            AcadLayers layers = doc.Layers;
            foreach(AcadLayer layer in layers)
            {
                if(layerName.Equals(layer.Name))
                {
                    if (layer.Lock)
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }
    }
}
