/*
 * Keeps the labels that one entry of the intersection-labels form will create, either as polylines
 * (line labels) or as points with angles (point labels), and lets the user edit them at the
 * AutoCAD command line. Clicking the lazily built select button hides the parent form and loops on
 * a keyword prompt whose choices call the add, remove and clear methods below. Each label is
 * marked in model space by a blue circle of radius 0.5, and circleObjects maps every marker's
 * ObjectId to its center. Those centers are how a picked marker is traced back to its label. When
 * the loop ends, every tracked marker is erased, the label count is written to SelectionSubItem
 * and the form is shown again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

using BelriRio.Lib;

namespace BelriRio
{
    /// <summary>
    /// Holds either line labels in LabelLines or point labels in LabelPoints, chosen by Type. The
    /// label count is written back to SelectionSubItem, so the owner can show it in a list view
    /// row.
    /// </summary>
    public class LabelsItem
    {
        #region Fields

        /// <summary>
        /// Stays null until the SelectButton getter first runs, then holds the one button for this
        /// item.
        /// </summary>
        Button selectButton;

        /// <summary>
        /// Polylines produced by IntersectionUtils.GetIntersectLines; line labels are found again
        /// by comparing their midpoints with marker centers.
        /// </summary>
        List<Polyline> labelLines;
        /// <summary>
        /// Marker circles in the drawing, keyed by ObjectId, with each circle's center as the
        /// value. Markers are erased when a selection session ends, but their entries stay until
        /// the next click clears the map.
        /// </summary>
        Dictionary<ObjectId, Point3d> circleObjects = new Dictionary<ObjectId, Point3d>();
        /// <summary>
        /// Hidden while the user picks objects in the drawing and shown again when the session
        /// ends.
        /// </summary>
        readonly CreateIntersectionLabelsUI parentForm;

        #endregion

        #region Properties

        /// <summary>
        /// Starts with no labels. Type decides which of the two collections SelectButton_Click
        /// edits.
        /// </summary>
        public LabelsItem(LabelType type, string style, CreateIntersectionLabelsUI parent)
        {
            Type = type;
            Style = style;
            parentForm = parent;
            labelLines = new List<Polyline>();
            LabelPoints = new Dictionary<Point3d, double>();
        }

        public LabelType Type { get; private set; }

        public string Style { get; private set; }

        /// <summary>
        /// Maps each label point to the angle computed for it. A point that
        /// IntersectionUtils.IsKeyPointExist reports as present is not added a second time.
        /// </summary>
        public Dictionary<Point3d, double> LabelPoints { get; private set; }

        /// <summary>
        /// May stay null; UpdateListViewItem then writes nothing.
        /// </summary>
        public System.Windows.Forms.ListViewItem.ListViewSubItem SelectionSubItem { get; set; }

        public List<Polyline> LabelLines
        {
            get
            {
                return labelLines;
            }
        }

        public Button SelectButton
        {
            get
            {
                // The button is built on first access and cached, so the Click handler is attached
                // only once however often the property is read.
                if (selectButton == null)
                {
                    selectButton = new Button();

                    Bitmap bmp = Properties.Resources.IMG_DotDotDot.ToBitmap();
                    selectButton.Image = bmp;

                    selectButton.UseVisualStyleBackColor = true;

                    selectButton.BackColor = System.Drawing.SystemColors.Control;
                    selectButton.ForeColor = System.Drawing.SystemColors.ControlText;
                    // A fixed 20-pixel width, with the resource bitmap as the image instead of
                    // text.
                    selectButton.Width = 20;
                    selectButton.Click += new System.EventHandler(this.SelectButton_Click);
                }

                return selectButton;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Lets the user select polylines, lines and arcs through PromptEntity.Select, restricted
        /// to those three types. Any exception from the prompt is turned into PromptStatus.Error
        /// with a null selection, so callers only need to check the status.
        /// </summary>
        public static PromptStatus PromptCurves(string message, out ObjectId[] selectedCurves)
        {
            Type[] allowTypes = { typeof(Polyline), typeof(Line), typeof(Arc) };
            try
            {
                PromptStatus status = PromptEntity.Select(allowTypes, message, out selectedCurves);
                return status;
            }
            catch (System.Exception)
            {
                selectedCurves = null;
                return PromptStatus.Error;
            }
        }

        /// <summary>
        /// Asks for one circle and returns its id in circleIds. The list is empty unless the status
        /// is OK.
        /// </summary>
        private PromptStatus PrompCircle(string message, out List<ObjectId> circleIds)
        {
            circleIds = new List<ObjectId>();
            List<TypedValue> values = new List<TypedValue>();
            // The filter matches entities whose DXF start code equals the Circle class's DXF name,
            // so only circles can be picked.
            values.Add(new TypedValue((int)DxfCode.Start, RXObject.GetClass(typeof(Circle)).DxfName));

            SelectionFilter filter = new SelectionFilter(values.ToArray());

            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = message;
            // SingleOnly ends the selection after one pick. The remove loops therefore handle one
            // marker per prompt.
            pso.SingleOnly = true;

            PromptSelectionResult prSelRes = C13NApplication.ActiveAcadEditor.GetSelection(pso, filter);

            if (prSelRes.Status == PromptStatus.OK)
            {
                foreach (ObjectId id in prSelRes.Value.GetObjectIds())
                {
                    circleIds.Add(id);
                }
            }

            return prSelRes.Status;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs the interactive editing session for this item. Existing labels get fresh markers
        /// first, then a keyword loop runs until Quit or any non-OK prompt result. Both exits erase
        /// all tracked markers and make the form visible again.
        /// </summary>
        private void SelectButton_Click(object sender, EventArgs e)
        {
            // The form is hidden so the user can pick objects in the drawing while the
            // command-line prompts run.
            parentForm.Visible = false;
            // Ids left from the previous session belong to circles that were erased when it ended.
            // They must be dropped before new markers are added, or the erase at the end would
            // open erased objects again.
            circleObjects.Clear();

            #region Line label select
            if (Type == LabelType.Line)
            {
                //Highlight lablelines
                using (Transaction tr = C13NApplication.StartTransaction())
                {
                    // Puts a marker at the midpoint of every existing line label, so earlier picks
                    // are visible and can be removed.
                    foreach (Polyline pl in labelLines)
                    {
                        HighlightCurve(pl, tr);
                    }

                    tr.Commit();
                }

                // Each pass rebuilds the keyword options and runs one action. The loop is left
                // only through Quit's return or a non-OK prompt result.
                while (true)
                {
                    PromptKeywordOptions optionLineLabels = new PromptKeywordOptions(
                        "\n" + Properties.Resources.Str_LabelsItem_PromptOption);
                    optionLineLabels.Keywords.Add("Add(A)", "Add(A)", Properties.Resources.Str_LabelsItem_PromptOptionAdd);
                    optionLineLabels.Keywords.Add("Remove(R)", "Remove(R)", Properties.Resources.Str_LabelsItem_PromptOptionRemove);
                    optionLineLabels.Keywords.Add("Clear(C)", "Clear(C)",
                        Properties.Resources.Str_LabelsItem_PromptOptionRemoveAll);
                    optionLineLabels.Keywords.Add("Quit(Q)", "Quit(Q)", Properties.Resources.Str_LabelsItem_PromptOptionQuit);
                    optionLineLabels.Keywords.Default = "Add(A)";

                    // An empty reply is not accepted, so pressing Enter alone does not count as a
                    // valid keyword.
                    optionLineLabels.AllowNone = false;
                    PromptResult result = C13NApplication.ActiveAcadEditor.GetKeywords(optionLineLabels);

                    // A cancelled prompt, for example with Esc, still saves the count. It then
                    // falls through to the marker cleanup after the if/else.
                    if (result.Status != PromptStatus.OK)
                    {
                        UpdateListViewItem(labelLines.Count);
                        break;
                    }

                    string keyword = result.StringResult;
                    switch (keyword)
                    {
                        // Does the same cleanup as the code after the loops, but returns directly
                        // instead of breaking out of the while loop.
                        case "Quit(Q)":
                            UpdateListViewItem(labelLines.Count);

                            //Unhightlight lablelines
                            using (Transaction tr = C13NApplication.StartTransaction())
                            {
                                foreach (ObjectId id in circleObjects.Keys)
                                {
                                    Circle circle = tr.GetObject(id, OpenMode.ForWrite) as Circle;
                                    circle.Erase();
                                }

                                tr.Commit();
                            }

                            // Visibility is restored only after the markers are erased.
                            parentForm.Visible = true;
                            return;
                        case "Add(A)":
                            AddLineLabels();
                            break;
                        case "Remove(R)":
                            RemoveLineLabels();
                            break;
                        case "Clear(C)":
                            RemoveAllLineLabels();
                            break;
                    }
                }
            }
            #endregion
            #region Point label select
            else if(Type == LabelType.Point)
            {
                //Highlight points
                using (Transaction tr = C13NApplication.StartTransaction())
                {
                    // Puts a marker at every stored label point before the loop starts.
                    foreach (Point3d pt in LabelPoints.Keys)
                    {
                        HighlightPoint(pt, tr);
                    }

                    tr.Commit();
                }

                // Same loop as for line labels, with three ways to add points. No AllowNone
                // setting is made here.
                while (true)
                {
                    PromptKeywordOptions optionLineLabels = new PromptKeywordOptions(
                        "\n" + Properties.Resources.Str_LabelsItem_PromptOption);
                    optionLineLabels.Keywords.Add("EndPoint(E)", "EndPoint(E)",
                        Properties.Resources.Str_LabelsItem_PromptOptionEndPoint);
                    optionLineLabels.Keywords.Add("IntersectionPoint(I)", "IntersectionPoint(I)",
                        Properties.Resources.Str_LabelsItem_PromptOptionIntersectionPoint);
                    optionLineLabels.Keywords.Add("DividingPoint(D)", "DividingPoint(D)",
                        Properties.Resources.Str_LabelsItem_PromptOptionDividingPoint);
                    optionLineLabels.Keywords.Add("Remove(R)", "Remove(R)", Properties.Resources.Str_LabelsItem_PromptOptionRemove);
                    optionLineLabels.Keywords.Add("Clear(C)", "Clear(C)",
                        Properties.Resources.Str_LabelsItem_PromptOptionRemoveAll);
                    optionLineLabels.Keywords.Add("Quit(Q)", "Quit(Q)", Properties.Resources.Str_LabelsItem_PromptOptionQuit);
                    optionLineLabels.Keywords.Default = "EndPoint(E)";

                    PromptResult result = C13NApplication.ActiveAcadEditor.GetKeywords(optionLineLabels);

                    // A non-OK result saves the point count and leaves through the shared cleanup
                    // below.
                    if (result.Status != PromptStatus.OK)
                    {
                        UpdateListViewItem(LabelPoints.Count);
                        break;
                    }

                    string keyword = result.StringResult;
                    switch (keyword)
                    {
                        case "Quit(Q)":
                            UpdateListViewItem(LabelPoints.Count);

                            //Unhightlight lablelines
                            using (Transaction tr = C13NApplication.StartTransaction())
                            {
                                foreach (ObjectId id in circleObjects.Keys)
                                {
                                    Circle circle = tr.GetObject(id, OpenMode.ForWrite) as Circle;
                                    circle.Erase();
                                }

                                tr.Commit();
                            }

                            parentForm.Visible = true;
                            return;
                        case "EndPoint(E)":
                            AddPointLabelsEndPoint();
                            break;
                        case "IntersectionPoint(I)":
                            AddPointLabelsIntersection();
                            break;
                        case "DividingPoint(D)":
                            AddPointLabelsSeparate();
                            break;
                        case "Remove(R)":
                            RemvePointLabels();
                            break;
                        case "Clear(C)":
                            RemveAllPointLabels();
                            break;
                    }
                }
            }
            #endregion
            else
            {
                // Only Line and Point have a session. Any other type throws before the form is
                // shown again.
                throw new System.Exception("Invalid label type");
            }

            //Unhightlight lablelines
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                // Shared exit for the break paths: erases every marker of this session in one
                // transaction.
                foreach (ObjectId id in circleObjects.Keys)
                {
                    Circle circle = tr.GetObject(id, OpenMode.ForWrite) as Circle;
                    circle.Erase();
                }

                tr.Commit();
            }

            parentForm.Visible = true;
        }

        /// <summary>
        /// Does a linear scan over marker centers. The highlight methods use it so two circles are
        /// never stacked on one point.
        /// </summary>
        private bool IsCircleExist(Point3d pointForCheck)
        {
            foreach (Point3d pt in circleObjects.Values)
            {
                if (pt.Equals(pointForCheck))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a blue circle at the curve's midpoint to mark a line label, unless one is already
        /// there. A null curve throws InvalidOperationException.
        /// </summary>
        private void HighlightCurve(Curve curve, Transaction tr)
        {
            if (curve != null)
            {
                // The midpoint is also the key RemoveLinesAtPoint uses later, so marker and label
                // stay linked through this point.
                Point3d midPoint = GetMiddlePointOnCurve(curve);

                if (IsCircleExist(midPoint))
                {
                    return;
                }

                // Radius 0.5 in drawing units, lying in a plane whose normal is the Z axis.
                Circle circle = new Circle(midPoint, Vector3d.ZAxis, 0.5);
                circle.Color = Autodesk.AutoCAD.Colors.Color.FromColor(System.Drawing.Color.Blue);

                //Get the block table from the drawing
                BlockTable blockTable = (BlockTable)tr.GetObject(
                    C13NApplication.ActiveAcadDatabase.BlockTableId, OpenMode.ForRead);

                //Open the Block table record Model space for write
                BlockTableRecord modelSpace = (BlockTableRecord)tr.GetObject(
                    blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                // AppendEntity returns the new id that becomes the dictionary key. The circle must
                // then be registered with the transaction so it is committed with it.
                circleObjects.Add(modelSpace.AppendEntity(circle), circle.Center);
                tr.AddNewlyCreatedDBObject(circle, true);
            }
            else
            {
                throw new InvalidOperationException(
                    "Unknown object type to create curb return shadow.");
            }
        }

        /// <summary>
        /// Same marker creation as HighlightCurve, but centered directly on a label point.
        /// </summary>
        private void HighlightPoint(Point3d highlightPoint, Transaction tr)
        {
            if (IsCircleExist(highlightPoint))
            {
                return;
            }

            Circle circle = new Circle(highlightPoint, Vector3d.ZAxis, 0.5);
            circle.Color = Autodesk.AutoCAD.Colors.Color.FromColor(System.Drawing.Color.Blue);

            //Get the block table from the drawing
            BlockTable blockTable = (BlockTable)tr.GetObject(
                C13NApplication.ActiveAcadDatabase.BlockTableId, OpenMode.ForRead);

            //Open the Block table record Model space for write
            BlockTableRecord modelSpace = (BlockTableRecord)tr.GetObject(
                blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

            circleObjects.Add(modelSpace.AppendEntity(circle), circle.Center);
            tr.AddNewlyCreatedDBObject(circle, true);
        }

        /// <summary>
        /// Finds the first polyline whose midpoint equals point, removes it from the list and
        /// returns it through removePolyline. Returns false and a null removePolyline if none
        /// matches.
        /// </summary>
        private bool RemoveLinesAtPoint(Point3d point, ref List<Polyline> polylines, out Polyline removePolyline)
        {
            removePolyline = null;
            foreach (Polyline pline in polylines)
            {
                Point3d plMid = GetMiddlePointOnCurve(pline);
                if (point.Equals(plMid))
                {
                    removePolyline = pline;
                    // Removing while enumerating is harmless here only because the method returns
                    // right after, before the enumerator moves again.
                    polylines.Remove(pline);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the point halfway along the curve's length, or the origin for a null curve.
        /// </summary>
        private Point3d GetMiddlePointOnCurve(Curve curve)
        {
            if (curve != null)
            {
                // The distance at the end point is the curve length. For a curve 10 units long,
                // the midpoint is the point at distance 5.
                double midLength = curve.GetDistAtPoint(curve.EndPoint) / 2;
                return curve.GetPointAtDist(midLength);
            }
            else
            {
                return new Point3d();
            }
        }

        /// <summary>
        /// Asks for a first set of curves, keeps them highlighted while the second set is picked,
        /// and passes both sets to IntersectionUtils.GetIntersectLines. The resulting polylines are
        /// appended to labelLines and marked at their midpoints.
        /// </summary>
        private void AddLineLabels()
        {
            ObjectId[] selectedLines;
            PromptStatus status = PromptCurves("\n" + Properties.Resources.Str_LabelsItem_PromptLocateLine, out selectedLines);

            if (status != PromptStatus.OK)
            {
                return;
            }

            // The highlight shows which curves were picked first while the user selects the
            // intersecting ones.
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                foreach (ObjectId lineId in selectedLines)
                {
                    Curve curve1 = tr.GetObject(lineId, OpenMode.ForWrite) as Curve;
                    curve1.Highlight();
                }

                tr.Commit();
            }

            ObjectId[] selectedLines2;
            PromptStatus status2 = PromptCurves(
                "\n" + Properties.Resources.Str_LabelsItem_PromptIntersectedLine, out selectedLines2);

            //Esc cancel
            if (status2 == PromptStatus.Cancel)
            {
                // Only PromptStatus.Cancel takes this early exit. It removes the temporary
                // highlight before returning.
                using (Transaction tr = C13NApplication.StartTransaction())
                {
                    foreach (ObjectId lineId in selectedLines)
                    {
                        Curve curve1 = tr.GetObject(lineId, OpenMode.ForWrite) as Curve;
                        curve1.Unhighlight();
                    }

                    tr.Commit();
                }
                return;
            }

            // The results are appended without a duplicate check. HighlightCurve skips a marker at
            // a midpoint that already has one, but the polyline is still added.
            List<Polyline> intersectLines = IntersectionUtils.GetIntersectLines(selectedLines, selectedLines2);
            labelLines.AddRange(intersectLines);

            //Redraw
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                foreach (ObjectId lineId in selectedLines)
                {
                    Curve curve1 = tr.GetObject(lineId, OpenMode.ForWrite) as Curve;
                    curve1.Unhighlight();
                }

                // Each new polyline gets a midpoint marker so it can be picked later for removal.
                foreach (Polyline pl in intersectLines)
                {
                    HighlightCurve(pl, tr);
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// Repeats single-circle picks until the prompt returns anything but OK. A picked marker
        /// removes the line label whose midpoint equals its center.
        /// </summary>
        private void RemoveLineLabels()
        {
            while (true)
            {
                List<ObjectId> circleIds;
                PromptStatus status = PrompCircle("\n" + Properties.Resources.Str_LabelsItem_PromptRemoveLineLabels, out circleIds);

                if (status != PromptStatus.OK)
                {
                    break;
                }

                foreach (ObjectId id in circleIds)
                {
                    using (Transaction tr = C13NApplication.StartTransaction())
                    {
                        ObjectId circleId = id;
                        //remove the circle from label lines
                        if (circleObjects.ContainsKey(circleId))
                        {
                            // Circles the user picks that are not in circleObjects are ignored, so
                            // only this session's markers count.
                            Circle circle = tr.GetObject(circleId, OpenMode.ForWrite) as Circle;
                            Polyline pl;

                            // The center is compared with each polyline's midpoint, the same point
                            // HighlightCurve used when it placed the marker.
                            if (RemoveLinesAtPoint(circle.Center, ref labelLines, out pl))
                            {
                                circleObjects.Remove(circleId);

                                circle.Erase();
                                // Commit happens only when a label was removed. Otherwise the
                                // transaction is disposed without commit and the marker stays.
                                tr.Commit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default. Only a Yes reply erases every marker and
        /// empties both collections.
        /// </summary>
        private void RemoveAllLineLabels()
        {
            PromptKeywordOptions optionLabelConfirm = new PromptKeywordOptions(
                "\n" + Properties.Resources.Str_LabelsItem_PromptRemoveAllLabelConfirm);
            optionLabelConfirm.Keywords.Add("Yes(Y)", "Yes(Y)",
                BelriRio.Properties.Resources.PromptYes + "(Y)");
            optionLabelConfirm.Keywords.Add("No(N)", "No(N)",
                BelriRio.Properties.Resources.PromptNo + "(N)");
            optionLabelConfirm.Keywords.Default = "No(N)";

            PromptResult result = C13NApplication.ActiveAcadEditor.GetKeywords(optionLabelConfirm);

            if (result.Status != PromptStatus.OK)
            {
                return;
            }

            if (result.StringResult.Equals("Yes(Y)"))
            {
                using (Transaction tr = C13NApplication.StartTransaction())
                {
                    foreach (ObjectId id in circleObjects.Keys)
                    {
                        Circle circle = tr.GetObject(id, OpenMode.ForWrite) as Circle;
                        circle.Erase();
                    }

                    tr.Commit();

                    // The collections are cleared after Commit, so a failing erase leaves them
                    // untouched.
                    labelLines.Clear();
                    circleObjects.Clear();
                }
            }
        }

        /// <summary>
        /// Adds a label at every vertex of each selected curve, not only at its two ends. For
        /// example, a polyline with 4 vertices gives 4 points. Each curve is first converted to a
        /// polyline.
        /// </summary>
        private void AddPointLabelsEndPoint()
        {
            ObjectId[] selectedCurves;
            PromptStatus status = PromptCurves("\n" + Properties.Resources.Str_LabelsItem_PromptLabelLines
                , out selectedCurves);

            if (status != PromptStatus.OK)
            {
                return;
            }

            using (Transaction tr = C13NApplication.StartTransaction())
            {
                foreach (ObjectId curveId in selectedCurves)
                {
                    Polyline curve = GeometryUtility.CurveToPolyline(curveId);
                    int vertBound = curve.NumberOfVertices;
                    for (int i = 0; i < vertBound; i++)
                    {
                        Point3d pt = curve.GetPoint3dAt(i);
                        // A marker is placed even when the point is already a label.
                        // HighlightPoint itself skips a duplicate circle.
                        HighlightPoint(pt, tr);
                        // The angle is computed on the converted polyline at that vertex and
                        // stored as the point's value.
                        double angle = IntersectionUtils.GetPointAngle(curve, pt);
                        if (!IntersectionUtils.IsKeyPointExist(LabelPoints, pt))
                        {
                            LabelPoints.Add(pt, angle);
                        }
                    }
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// Picks two curve sets and adds their intersection points, with the angles that
        /// IntersectionUtils.GetIntersectPoints returns, as point labels.
        /// </summary>
        private void AddPointLabelsIntersection()
        {
            ObjectId[] selectedCurves;
            PromptStatus status = PromptCurves("\n" + Properties.Resources.Str_LabelsItem_PromptLocateLine
                , out selectedCurves);

            if (status != PromptStatus.OK)
            {
                return;
            }

            using (Transaction tr = C13NApplication.StartTransaction())
            {
                foreach (ObjectId curveId in selectedCurves)
                {
                    Curve curve = tr.GetObject(curveId, OpenMode.ForWrite) as Curve;
                    curve.Highlight();
                }

                tr.Commit();
            }

            ObjectId[] selectedCurves2;
            PromptStatus status2 = PromptCurves("\n" + Properties.Resources.Str_LabelsItem_PromptIntersectedLine
                , out selectedCurves2);

            // The first set is unhighlighted before status2 is checked, so a cancelled second
            // prompt does not leave curves highlighted.
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                foreach (ObjectId curveId in selectedCurves)
                {
                    Curve curve = tr.GetObject(curveId, OpenMode.ForWrite) as Curve;
                    curve.Unhighlight();
                }

                tr.Commit();
            }

            if (status2 != PromptStatus.OK)
            {
                return;
            }

            // The returned dictionary already pairs each intersection point with its angle. Points
            // already present in LabelPoints are skipped but still get a marker.
            Dictionary<Point3d, double> inPoints = IntersectionUtils.GetIntersectPoints(selectedCurves, selectedCurves2);
            using (Transaction tr = C13NApplication.StartTransaction())
            {
                foreach (Point3d pt in inPoints.Keys)
                {
                    HighlightPoint(pt, tr);
                    if (!IntersectionUtils.IsKeyPointExist(LabelPoints, pt))
                    {
                        LabelPoints.Add(pt, inPoints[pt]);
                    }
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// Divides each selected open curve into equal parts and labels the inner division points.
        /// </summary>
        private void AddPointLabelsSeparate()
        {
            int sepNum = 0;
            while(true)
            {
                try
                {
                    PromptStatus status = PromptInput.GetInteger(
                        "\n" + Properties.Resources.Str_LabelsItem_PromptDividingNumber, 3, out sepNum);

                    if (status != PromptStatus.OK)
                    {
                        return;
                    }

                    // A count of 1 or less gives no inner points, so the user is told and asked
                    // again.
                    if (sepNum <= 1)
                    {
                        C13NApplication.ActiveAcadEditor.WriteMessage(
                            "\n" + Properties.Resources.Str_LabelsItem_PromptDividingNumberFail);
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                catch (System.Exception)
                {
                    // Any exception from the integer prompt ends the command without adding
                    // points.
                    return;
                }
            }

            ObjectId[] selectedCurves;
            PromptStatus status2 = PromptCurves("\n" + Properties.Resources.Str_LabelsItem_PromptLocateLine
                , out selectedCurves);

            if (status2 != PromptStatus.OK)
            {
                return;
            }

            using (Transaction tr = C13NApplication.StartTransaction())
            {
                List<Polyline> plines = new List<Polyline>();
                foreach (ObjectId curveId in selectedCurves)
                {
                    plines.Add(GeometryUtility.CurveToPolyline(curveId));
                }

                foreach(Polyline pl in plines)
                {
                    // Closed polylines are skipped entirely.
                    if (!pl.Closed)
                    {
                        double length = pl.Length;
                        // For a length of 12 and a count of 3, seg is 4. The loop then places
                        // points at distances 4 and 8, leaving out both ends.
                        double seg = length / sepNum;

                        for (int i = 1; i < sepNum; i++)
                        {
                            Point3d pt = pl.GetPointAtDist(i * seg);
                            HighlightPoint(pt, tr);
                            if (!IntersectionUtils.IsKeyPointExist(LabelPoints, pt))
                            {
                                LabelPoints.Add(pt, IntersectionUtils.GetPointAngle(pl, pt));
                            }
                        }
                    }
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// Like RemoveLineLabels, but for points. A picked marker removes the label point at its
        /// center, if there is one.
        /// </summary>
        private void RemvePointLabels()
        {
            while (true)
            {
                List<ObjectId> circleIds;
                PromptStatus status = PrompCircle(
                    "\n" + Properties.Resources.Str_LabelsItem_PromptRemovePointLabels, out circleIds);

                if (status != PromptStatus.OK)
                {
                    break;
                }

                foreach (ObjectId id in circleIds)
                {
                    using (Transaction tr = C13NApplication.StartTransaction())
                    {
                        ObjectId circleId = id;
                        //remove the circle from label lines
                        if (circleObjects.ContainsKey(circleId))
                        {
                            Circle circle = tr.GetObject(circleId, OpenMode.ForWrite) as Circle;

                            if (IntersectionUtils.IsKeyPointExist(LabelPoints, circle.Center))
                            {
                                // The removal uses the dictionary's own key lookup on the circle
                                // center.
                                LabelPoints.Remove(circle.Center);
                            }
                            // Unlike the line version, the marker is erased and untracked even
                            // when no label point matched its center.
                            circleObjects.Remove(circleId);

                            circle.Erase();
                            tr.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Point-label counterpart of RemoveAllLineLabels: after a Yes confirmation, erases every
        /// marker and empties LabelPoints and circleObjects.
        /// </summary>
        private void RemveAllPointLabels()
        {
            PromptKeywordOptions optionLabelConfirm = new PromptKeywordOptions(
                "\n" + Properties.Resources.Str_LabelsItem_PromptRemoveAllLabelConfirm);

            optionLabelConfirm.Keywords.Add("Yes(Y)", "Yes(Y)",
                BelriRio.Properties.Resources.PromptYes + "(Y)");
            optionLabelConfirm.Keywords.Add("No(N)", "No(N)",
                BelriRio.Properties.Resources.PromptNo + "(N)");
            optionLabelConfirm.Keywords.Default = "No(N)";

            PromptResult result = C13NApplication.ActiveAcadEditor.GetKeywords(optionLabelConfirm);

            if (result.Status != PromptStatus.OK)
            {
                return;
            }

            if (result.StringResult.Equals("Yes(Y)"))
            {
                using (Transaction tr = C13NApplication.StartTransaction())
                {
                    foreach (ObjectId id in circleObjects.Keys)
                    {
                        Circle circle = tr.GetObject(id, OpenMode.ForWrite) as Circle;
                        circle.Erase();
                    }

                    tr.Commit();

                    // Cleared only after the erase transaction commits.
                    LabelPoints.Clear();
                    circleObjects.Clear();
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shows the label count in the list view sub-item, for example "3" after three labels were
        /// kept.
        /// </summary>
        private void UpdateListViewItem(int count)
        {
            if (SelectionSubItem != null)
            {
                SelectionSubItem.Text = count.ToString();
            }
        }

        #endregion
    }
}
