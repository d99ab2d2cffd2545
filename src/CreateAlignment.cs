/*
 * Builds a Civil 3D alignment from connected lines, arcs and lightweight polylines picked in
 * AutoCAD. Execute asks for one entity, gathers the other lines, arcs and polylines on its layer,
 * and grows a CKObjectArrayList chain from it. Growth runs first at the chain's start and then at
 * its end, taking a neighbour only when exactly one candidate touches. The chain is highlighted
 * and passed through AdjustElements, the options dialog is shown, and on OK the alignment is
 * created and its entities are added in three passes by element type. All the work runs in one
 * transaction that is committed at the end; on an error the transaction is discarded and the
 * message is written to the command line.
 */
using System;
using System.Collections;

#region AUTODESK
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;

#endregion

namespace BelriRio
{
    public class CreateAlignment    
	{  //class

        /// <summary>
        /// Shared instance returned by Instance. The constructor stays public, so other instances
        /// can still be made, each with its own lists.
        /// </summary>
        private static CreateAlignment m_oInstance = new CreateAlignment();        

        /// <summary>
        /// The chain being built; the picked entity is its seed, and every later piece is attached
        /// at one of its two ends.
        /// </summary>
        private CKObjectArrayList m_oAlignmentElements = new CKObjectArrayList();    
		
        /// <summary>
        /// Candidates on the seed's layer, kept by kind. Straight two-vertex polylines go into
        /// m_oSelLines, not m_oSelPolylines.
        /// </summary>
        private ArrayList m_oSelLines = new ArrayList();
        private ArrayList m_oSelArcs = new ArrayList();
        private ArrayList m_oSelPolylines = new ArrayList();

        /// <summary>
        /// Pool of all candidates not yet attached. Pieces are removed from it as the chain grows,
        /// so none can be attached twice.
        /// </summary>
        private ArrayList m_oAllElements = new ArrayList();

        public static CreateAlignment Instance()
        {
            return m_oInstance;
        }

        public CreateAlignment()
        {
        }


        /// <summary>
        /// Clears the lists left from an earlier run so each command starts empty. Returns false,
        /// and Execute then does nothing, when any of the four application handles is null.
        /// </summary>
        private bool Initialize()
        {
            if (C13NApplication.AcadXApplication != null && C13NApplication.ActiveAcadEditor != null &&
                C13NApplication.AeccXApplication != null && C13NApplication.AeccXDocument != null)
            {
                m_oAlignmentElements.Clear();
                m_oSelLines.Clear();
                m_oSelArcs.Clear();
                m_oSelPolylines.Clear();
                m_oAllElements.Clear();

                return true;
            }
            return false;
        }

        public void Execute()  
		{  //method               

            if (!Initialize())
            {
                return;
            }


            // The transaction is taken from the active document, so all reads, highlights and
            // erases apply to that drawing.
            Autodesk.AutoCAD.ApplicationServices.Document mdiActiveDoc =
                ((Autodesk.AutoCAD.ApplicationServices.Document) (Autodesk.AutoCAD.ApplicationServices.Core.Application.
                                                                      DocumentManager.MdiActiveDocument));
            Autodesk.AutoCAD.DatabaseServices.TransactionManager trMng = mdiActiveDoc.TransactionManager;

            Autodesk.AutoCAD.DatabaseServices.Transaction trans = trMng.StartTransaction();

            try
            {
                #region USER HAS TO SELECT ONE ENTITY, EITHER A POLYLINE, A LINE OR AN ARC

                PromptEntityOptions oPrEnOp =
                    new PromptEntityOptions("\n" + (Properties.Resources.PromptSelLinePolylineArc));
                Autodesk.AutoCAD.DatabaseServices.Entity entity = null;
                PromptEntityResult per;
                // Prompts until the user cancels or picks a supported entity; any other prompt
                // status asks again. The type tests compare exact types, so subclasses of Line,
                // Arc or Polyline are not accepted.
                while ((per = C13NApplication.ActiveAcadEditor.GetEntity(oPrEnOp)).Status != PromptStatus.Cancel)
                {
                    if (per.Status == PromptStatus.OK)
                    {
                        ObjectId idEntity = per.ObjectId;
                        entity = (Autodesk.AutoCAD.DatabaseServices.Entity)trans.GetObject(idEntity, OpenMode.ForRead);
                        if (entity.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Line))
                        {
                            Autodesk.AutoCAD.DatabaseServices.Line l = (Autodesk.AutoCAD.DatabaseServices.Line)entity;
                            // The seed is wrapped in the matching CKObject type and becomes the
                            // chain's only piece.
                            m_oAlignmentElements.Add(new CKLine(l));
                            break;
                        }
                        else if (entity.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Arc))
                        {
                            Autodesk.AutoCAD.DatabaseServices.Arc arc = (Autodesk.AutoCAD.DatabaseServices.Arc)entity;
                            m_oAlignmentElements.Add(new CKArc(arc));
                            break;
                        }
                        else if (entity.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Polyline))
                        {
                            Autodesk.AutoCAD.DatabaseServices.Polyline pl = (Autodesk.AutoCAD.DatabaseServices.Polyline)entity;
                            // A two-vertex polyline with near-zero bulge counts as a straight
                            // line. A curved two-vertex polyline is not supported, so the prompt
                            // asks again.
                            if (pl.NumberOfVertices == 2)
                            {
                                if (Math.Abs(pl.GetBulgeAt(0)) < 0.001)
                                    m_oAlignmentElements.Add(new CKLine(pl));
                                else
                                {
                                    entity = null;
                                    continue;
                                }
                            }
                            else
                                m_oAlignmentElements.Add(new CKPolyline(pl));
                            break;
                        }
                        else
                        {
                            // Unsupported entity kinds are dropped and the prompt repeats.
                            entity = null;
                        }
                    }
                }                

                #endregion

                #region GATHER OTHER ELEMENTS ON THE SAME LAYER AS THE FIRST ONE

                // Status is OK only when the loop was left by break with a chosen entity. After a
                // cancel, everything below is skipped and the empty transaction is still
                // committed.
                if (per.Status == PromptStatus.OK)
                {
                    ObjectId[] idsLine = null;
                    ObjectId[] idsArc = null;
                    ObjectId[] idsPolyline = null;

                    #region GATHER SELECTED LINES

                    // Selection filter on DXF entity name and the seed's layer. SelectAll gives a
                    // status other than OK when nothing matches, and the block is then skipped.
                    TypedValue[] flLines =
                        new TypedValue[] { new TypedValue((int)DxfCode.Start, "LINE"),
                                       new TypedValue((int)DxfCode.LayerName, entity.Layer.ToString())};
                    PromptSelectionResult loSelLines = C13NApplication.ActiveAcadEditor.SelectAll(new SelectionFilter(flLines));

                    if (loSelLines.Status == PromptStatus.OK)
                    {
                        idsLine = loSelLines.Value.GetObjectIds();

                        foreach (ObjectId oId in idsLine)
                        {
                            // The seed is already the chain's first piece, so it is kept out of
                            // the pool.
                            if (oId != entity.ObjectId)
                            {
                                Autodesk.AutoCAD.DatabaseServices.Line l = (Autodesk.AutoCAD.DatabaseServices.Line)trans.GetObject(oId, OpenMode.ForRead);
                                m_oSelLines.Add(new CKLine(l));
                            }
                        }
                    }

                    #endregion
                    #region GATHER SELECTED ARCS

                    TypedValue[] flArcs =
                       new TypedValue[] { new TypedValue((int)DxfCode.Start, "ARC"),
                                       new TypedValue((int)DxfCode.LayerName, entity.Layer.ToString())};
                    PromptSelectionResult loSelArcs = C13NApplication.ActiveAcadEditor.SelectAll(new SelectionFilter(flArcs));

                    if (loSelArcs.Status == PromptStatus.OK)
                    {
                        idsArc = loSelArcs.Value.GetObjectIds();
                        foreach (ObjectId oId in idsArc)
                        {
                            if (oId != entity.ObjectId)
                            {
                                Autodesk.AutoCAD.DatabaseServices.Arc arc = (Autodesk.AutoCAD.DatabaseServices.Arc)trans.GetObject(oId, OpenMode.ForRead);
                                m_oSelArcs.Add(new CKArc(arc));
                            }
                        }
                    }

                    #endregion
                    #region GATHER SELECTED POLYLINES

                    // LWPOLYLINE is the DXF name for the lightweight Polyline class that the cast
                    // below expects.
                    TypedValue[] flPolylines =
                        new TypedValue[] { new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                                       new TypedValue((int)DxfCode.LayerName, entity.Layer.ToString())};
                    PromptSelectionResult loSelPolylines = C13NApplication.ActiveAcadEditor.SelectAll(new SelectionFilter(flPolylines));

                    if (loSelPolylines.Status == PromptStatus.OK)
                    {
                        idsPolyline = loSelPolylines.Value.GetObjectIds();
                        foreach (ObjectId oId in idsPolyline)
                        {
                            if (oId != entity.ObjectId)
                            {
                                Autodesk.AutoCAD.DatabaseServices.Polyline pl = (Autodesk.AutoCAD.DatabaseServices.Polyline)trans.GetObject(oId, OpenMode.ForRead);
                                // As with the seed, a straight two-vertex polyline joins the
                                // lines. A curved one is dropped here without any prompt.
                                if (pl.NumberOfVertices == 2)
                                {
                                    if (Math.Abs(pl.GetBulgeAt(0)) < 0.001)
                                        m_oSelLines.Add(new CKLine(pl));
                                }
                                else
                                    m_oSelPolylines.Add(new CKPolyline(pl));
                            }
                        }
                    }

                    #endregion

                    #region COLLECT ALL SELECTED ELEMENTS
                    // All kinds go into one pool so the growth loops treat them alike.
                    m_oAllElements.AddRange(m_oSelLines);
                    m_oAllElements.AddRange(m_oSelArcs);
                    m_oAllElements.AddRange(m_oSelPolylines);
                    #endregion

                    #region OTHER ELEMENTS HAVE TO BE CONNECTED TO FIRST ELEMENT OR LAST ELEMENT --

                    // Grows the chain at its start. Each pass scans the whole pool and counts
                    // contacts with the first piece's start point. Exactly one contact attaches
                    // that piece and the pass repeats. No contact, or two or more contacts, as
                    // where three pieces meet at one point, stops growth at that end, so a branch
                    // is never followed.
                    bool isStop = false;
                    
                    do  
                    {
                        int indCon = -1;    // -1 means not connected            
                        for (int i = 0; i < m_oAllElements.Count; i++)
                        {
                            CKObject oConElement = (CKObject)m_oAllElements[i];

                            if (m_oAlignmentElements.IsConnectedToFirstElement(oConElement))
                            {
                                if (indCon == -1)
                                    indCon = i;
                                else
                                {
                                    // A second match makes the junction ambiguous, so the index is
                                    // reset and the scan ends.
                                    indCon = -1;
                                    break;
                                }
                            }
                        }

                        if (indCon != -1)
                        {
                            m_oAlignmentElements.AddToBeFirstElement((CKObject)m_oAllElements[indCon]);
                            m_oAllElements.RemoveAt(indCon);
                        }
                        else
                        {
                            isStop = true;
                        }
                    } while (!isStop);


                    // Same search at the chain's end point. Pieces attached at the start are no
                    // longer in the pool.
                    isStop = false;
                    
                    do 
                    {
                        int indCon = -1;    // -1 means not connected            
                        for (int i = 0; i < m_oAllElements.Count; i++)
                        {
                            CKObject oConElement = (CKObject)m_oAllElements[i];

                            if (m_oAlignmentElements.IsConnectedToLastElement(oConElement))
                            {
                                if (indCon == -1)
                                    indCon = i;
                                else
                                {
                                    indCon = -1;
                                    break;
                                }
                            }
                        }
                        
                        if (indCon != -1)
                        {
                            m_oAlignmentElements.AddToBeLastElement((CKObject)m_oAllElements[indCon]);
                            m_oAllElements.RemoveAt(indCon);
                        }
                        else
                        {
                            isStop = true;
                        }
                    } while (!isStop);

                    #endregion

                    #region HIGHLIGHT ALL ELEMENTS THAT WILL BE INCLUDED BY ALIGNMENT--THEY ARE HIGHLIGHTED

                    // Pieces are highlighted so the user sees the chain while the dialog is open;
                    // objects without a valid Id are skipped.
                    foreach (CKObject CKElement in m_oAlignmentElements)
                    {
                        ObjectId idElem = CKElement.Id;
                        if (idElem.IsValid)
                        {
                            entity = (Autodesk.AutoCAD.DatabaseServices.Entity)trans.GetObject(idElem, OpenMode.ForRead);
                            entity.Highlight();
                        }
                    }
                    // Runs before any alignment entity exists, so lines moved to meet a Free arc
                    // are added below with their new points.
                    m_oAlignmentElements.AdjustElements();

                    #endregion


                    #region CREATE ALIGNMENT BASED ON SELECTED ELEMENTS

                    #region SHOW UI

                    CreateAlignmentUI CreateAlignmentUI = new CreateAlignmentUI();
                    // Cancelling the dialog only removes the highlight, in the else branch below.
                    if (CreateAlignmentUI.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        #region CREATE ALIGNMENT USING OPTIONS

                        Autodesk.AECC.Interop.Land.AeccAlignment oAlignment = null;

                        // With no site chosen the alignment is created siteless; otherwise it goes
                        // into the chosen site's collection.
                        if (CreateAlignmentUI.AlignSite == null)    // siteless alignment --
                            oAlignment = C13NApplication.AeccXDocument.AlignmentsSiteless.Add(
                                CreateAlignmentUI.AlignName, CreateAlignmentUI.AlignLayer,
                                CreateAlignmentUI.AlignStyle, CreateAlignmentUI.AlignLabelSet);
                        else     // alignment with site --
                            oAlignment = CreateAlignmentUI.AlignSite.Alignments.Add(
                                CreateAlignmentUI.AlignName, CreateAlignmentUI.AlignLayer,
                                CreateAlignmentUI.AlignStyle, CreateAlignmentUI.AlignLabelSet);


                        oAlignment.Layer = CreateAlignmentUI.AlignLayer;
                        oAlignment.Description = CreateAlignmentUI.AlignDescription;

                        // The unit of the dialog's minimum length is taken from the alignment
                        // ambient distance settings.
                        Autodesk.AECC.Interop.Land.AeccCoordinateUnitType aeccUnit = C13NApplication.AeccXDocument.Settings.
                            AlignmentSettings.AmbientSettings.DistanceSettings.Unit.Value;
                        bool IsCheckLen = CreateAlignmentUI.CheckLen;
                        // The user minimum length, in the distance unit, is scaled to meters (for
                        // example 3 in feet gives 0.9144) and then to the drawing unit that the
                        // piece lengths are in. Unknown units scale by 0, so every piece passes the
                        // length check.
                        double dMinLen = CreateAlignmentUI.LineMinLen * TransformUnitToMeter(aeccUnit);
                        // Only feet drawings are converted back. For example, 10 in feet gives
                        // 3.048 m, and 3.048 / 0.3048 = 10 drawing feet. For any other drawing
                        // unit the minimum stays in meters.
                        if (C13NApplication.AeccXDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits == Autodesk.AECC.Interop.Land.AeccDrawingUnitType.aecc13DwgUnitFeet)
                            dMinLen /= TransformUnitToMeter(Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.eCoordinateUnitFeet);

                        #region CREATE HORIZONTAL ALIGNMENT GEOMETRY

                        // Three passes over the chain, one for each CKObject.Type value 1 to 3,
                        // cast from the counter. Each piece is added only in the pass matching its
                        // ElementType, so all pieces of one type are added before the next type
                        // starts. A piece whose type has another value is never added.
                        for (int nSameTypeCount = 1; nSameTypeCount <= 3; nSameTypeCount++)
                        {
                            for (int nElemCount = 0; nElemCount < m_oAlignmentElements.Count; nElemCount++)
                            {
                                CKObject oHorzElem = (CKObject)m_oAlignmentElements[nElemCount];

                                // Set once, from the first chain piece on the first pass: the
                                // alignment's reference point is that piece's start, and its
                                // station is the dialog's starting station.
                                if (nSameTypeCount == 1 && nElemCount == 0 && oHorzElem != null)
                                {
                                    oAlignment.ReferencePointStation = CreateAlignmentUI.AlignStartingStation;
                                    oAlignment.ReferencePoint = oHorzElem.StartPoint.ToArray();
                                }

                                // Null pieces are skipped in every pass.
                                if (oHorzElem != null && oHorzElem.ElementType == (CKObject.Type)nSameTypeCount)
                                {
                                    if (oHorzElem.GetType() == typeof(CKLine))
                                    {
                                        CKLine oHorzLine = (CKLine)oHorzElem;

                                        // The test is strict, so a piece exactly as long as
                                        // dMinLen is skipped. A skipped piece gets no ElementId
                                        // from this call.
                                        if (IsCheckLen)
                                        {
                                            double dLen = oHorzLine.Length;
                                            if (dLen > dMinLen)
                                                oHorzLine.ElementId = oAlignment.Entities.AddFixedLine1(
                                                    oHorzLine.StartPoint.ToArray(),
                                                    oHorzLine.EndPoint.ToArray()).Id;
                                        }
                                        else
                                            oHorzLine.ElementId = oAlignment.Entities.AddFixedLine1(
                                                oHorzLine.StartPoint.ToArray(),
                                                oHorzLine.EndPoint.ToArray()).Id;

                                    }
                                    else if (oHorzElem.GetType() == typeof(CKPolyline))
                                    {
                                        // no corresponding function in alignment object --
                                    }
                                    else if (oHorzElem.GetType() == typeof(CKArc))
                                    {
                                        CKArc oHorzArc = (CKArc)oHorzElem;
                                        // Fixed arcs are added from their own start, end, radius
                                        // and direction. Arcs of other types fall through without
                                        // an entity.
                                        if (oHorzArc.ElementType == CKObject.Type.Fixed)
                                        {
                                            if (IsCheckLen)
                                            {

                                                double dLen = oHorzArc.Length;
                                                if (dLen > dMinLen)
                                                    oHorzArc.ElementId = oAlignment.Entities.AddFixedCurve6(
                                                        oHorzArc.StartPoint.ToArray(), oHorzArc.EndPoint.ToArray(),
                                                        oHorzArc.Radius, oHorzArc.IsClockwise).Id;


                                            }
                                            else
                                                oHorzArc.ElementId = oAlignment.Entities.AddFixedCurve6(
                                                        oHorzArc.StartPoint.ToArray(), oHorzArc.EndPoint.ToArray(),
                                                        oHorzArc.Radius, oHorzArc.IsClockwise).Id;
                                        }
                                        else if (oHorzArc.ElementType == CKObject.Type.Free)
                                        {
                                            // A free curve is fitted between the previous and next
                                            // pieces' entities through the arc's PassPoint. It
                                            // reads the neighbours' ElementIds, and indexes
                                            // nElemCount - 1 and nElemCount + 1 must exist;
                                            // AdjustElements marks only arcs with a piece on both
                                            // sides.
                                            try
                                            {
                                                if (IsCheckLen)
                                                {
                                                    double dLen = oHorzArc.Length;
                                                    if (dLen > dMinLen)
                                                        oHorzArc.ElementId = oAlignment.Entities.AddFreeCurve2(
                                                             ((CKObject)m_oAlignmentElements[nElemCount - 1]).ElementId,
                                                             ((CKObject)m_oAlignmentElements[nElemCount + 1]).ElementId,
                                                             oHorzArc.PassPoint.ToArray()).Id;
                                                }
                                                else
                                                {


                                                    oHorzArc.ElementId = oAlignment.Entities.AddFreeCurve2(
                                                   ((CKObject)m_oAlignmentElements[nElemCount - 1]).ElementId,
                                                   ((CKObject)m_oAlignmentElements[nElemCount + 1]).ElementId,
                                                   oHorzArc.PassPoint.ToArray()).Id;
                                                }
                                            }
                                            catch
                                            {
                                                // Any exception from the free-curve attempt,
                                                // including a missing neighbour index, is swallowed.
                                                // The arc is then added as a fixed curve instead,
                                                // with the same length check.
                                                if (IsCheckLen)
                                                {
                                                    double dLen = oHorzArc.Length;
                                                    if (dLen > dMinLen)
                                                        oHorzArc.ElementId = oAlignment.Entities.AddFixedCurve6(
                                                        oHorzArc.StartPoint.ToArray(), oHorzArc.EndPoint.ToArray(),
                                                        oHorzArc.Radius, oHorzArc.IsClockwise).Id;
                                                }
                                                else
                                                {


                                                    oHorzArc.ElementId = oAlignment.Entities.AddFixedCurve6(
                                                        oHorzArc.StartPoint.ToArray(), oHorzArc.EndPoint.ToArray(),
                                                        oHorzArc.Radius, oHorzArc.IsClockwise).Id;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A piece of any other CKObject type aborts the run: the
                                        // outer catch prints the message and the transaction is
                                        // disposed uncommitted, so nothing done through it is
                                        // kept.
                                        throw new System.Exception(Properties.Resources.ErrorUnknown);
                                    }
                                }
                            }
                        }

                        #endregion

                        #region ERASE EXISTING ENTITIES
                        // Erasing needs ForWrite, and the erase takes effect only when the
                        // transaction commits below.
                        if (CreateAlignmentUI.IsEraseExistingEntities)
                        {
                            foreach (CKObject CKElement in m_oAlignmentElements)
                            {
                                ObjectId idElem = CKElement.Id;
                                if (idElem.IsValid)
                                {
                                    entity = (Autodesk.AutoCAD.DatabaseServices.Entity)trans.GetObject(idElem, OpenMode.ForWrite);
                                    entity.Erase();
                                }
                            }
                        }
                        else
                        {
                            // When the source entities are kept, only the highlight set before the
                            // dialog is removed.
                            foreach (CKObject CKElement in m_oAlignmentElements)
                            {
                                ObjectId idElem = CKElement.Id;
                                if (idElem.IsValid)
                                {
                                    entity = (Autodesk.AutoCAD.DatabaseServices.Entity)trans.GetObject(idElem, OpenMode.ForRead);
                                    entity.Unhighlight();
                                }
                            }
                        }
                        #endregion

                        #endregion
                    }
                    else
                    {
                        foreach (CKObject CKElement in m_oAlignmentElements)
                        {
                            ObjectId idElem = CKElement.Id;
                            if (idElem.IsValid)
                            {
                                entity = (Autodesk.AutoCAD.DatabaseServices.Entity)trans.GetObject(idElem, OpenMode.ForRead);
                                entity.Unhighlight();
                            }
                        }
                    }
                    #endregion

                    #endregion
                }
                #endregion

                // Also reached after a cancelled pick; committing keeps the erasures made above.
                trans.Commit();
            }

            catch (System.Exception e)      
            {
                // The whole exception text goes to the command line and the method returns
                // normally, without committing.
                C13NApplication.ActiveAcadEditor.WriteMessage(e.ToString());               
            }

            finally
            {
                // Disposing without a prior Commit aborts the transaction.
                trans.Dispose();
            }

        }  //method


        /// <summary>
        /// Returns how many meters one unit of the given type spans; for example, yard gives
        /// 0.9144. Execute multiplies a length by this value to get meters, and divides by the feet
        /// value to go back to feet.
        /// </summary>
        public double TransformUnitToMeter(Autodesk.AECC.Interop.Land.AeccCoordinateUnitType unit)
        {
            double output = 0.0;
            double input = 1.0;


            switch (unit)
            {
                case Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.eCoordinateUnitFeet:
                    output = input * 0.3048;
                    break;
                case Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.eCoordinateUnitInch:
                    output = input * 0.0254;
                    break;
                case Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.eCoordinateUnitKilometer:
                    output = input * 1000;
                    break;
                case Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.eCoordinateUnitMeter:
                    output = input;
                    break;
                case Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.eCoordinateUnitMile:
                    output = input * 1609.31;
                    break;
                case Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.eCoordinateUnitYard:
                    output = input * 0.9144;
                    break;
            }

            return output;
        }

    }  //class
}
