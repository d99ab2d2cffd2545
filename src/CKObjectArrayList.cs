/*
 * Keeps a chain of connected CKObject pieces in an ArrayList and grows it at either end. The
 * IsConnected methods test a candidate against the start point of the first piece or the end point
 * of the last. The AddToBe methods then insert the candidate at that end, calling Reverse on it
 * for one of the two kinds of contact. AdjustElements walks the finished chain and, for an arc
 * lying between two lines, may move both lines to their intersection and mark the arc Free. Every
 * method except AdjustElements reads this[0] or this[Count - 1], so the list must already hold at
 * least one piece.
 */
using System;
using System.Collections;
using System.Linq;

namespace BelriRio
{
    public class CKObjectArrayList : ArrayList   
	{  

        /// <summary>
        /// True when either end of the candidate touches the first piece's start point; whether the
        /// candidate must be reversed is decided later by AddToBeFirstElement.
        /// </summary>
        public bool IsConnectedToFirstElement(CKObject oElement)
        {
            if (oElement.IsStartPointConnected(((CKObject)this[0]).StartPoint) ||   // line connected to line or arc --                           
                oElement.IsEndPointConnected(((CKObject)this[0]).StartPoint))
            {
                return true;
            }
            return false;      
        }

        /// <summary>
        /// Tail version of the test above: either end of the candidate must touch the last piece's
        /// end point.
        /// </summary>
        public bool IsConnectedToLastElement(CKObject oElement)
        {
            if (oElement.IsStartPointConnected(((CKObject)this[this.Count - 1]).EndPoint) ||    // line connected to line or arc --                           
                oElement.IsEndPointConnected(((CKObject)this[this.Count - 1]).EndPoint))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Inserts at index 0 only on a contact found here, so a candidate touching in neither way
        /// is silently not added. A start-to-start contact calls Reverse before inserting; an
        /// end-to-start contact inserts the candidate as it is.
        /// </summary>
        public void AddToBeFirstElement(CKObject oElement)
        {
            if (oElement.IsStartPointConnected(((CKObject)this[0]).StartPoint))   
            {
                oElement.Reverse();             
                this.Insert(0, oElement);       
            }
            else if (oElement.IsEndPointConnected(((CKObject)this[0]).StartPoint))  
            {    
                this.Insert(0, oElement);
            }
        }

        /// <summary>
        /// Mirror of AddToBeFirstElement at the tail: a start-to-end contact appends as is, an
        /// end-to-end contact calls Reverse before appending, and no contact leaves the list
        /// unchanged.
        /// </summary>
        public void AddToBeLastElement(CKObject oElement)
        {
            if (oElement.IsStartPointConnected(((CKObject)this[this.Count - 1]).EndPoint))   
            {        
                this.Add(oElement);
            }
            else if (oElement.IsEndPointConnected(((CKObject)this[this.Count - 1]).EndPoint))  
            {
                oElement.Reverse();
                this.Add(oElement);
            }
        }
        
        public void AdjustElements()
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Only objects whose exact type is CKArc qualify. The first and last pieces are
                // skipped by the test below because they lack a neighbour on one side.
                if (this[i].GetType() == typeof(CKArc))     // if there is free arc --
                {
                    if (i > 0 && i < (this.Count - 1))
                    {                        
                        CKObject oPrev = (CKObject)this[i - 1];
                        CKObject oNext = (CKObject)this[i + 1];

                        if (i > 0 && i < (this.Count - 1) &&
                            oPrev.GetType() == typeof(CKLine) &&    // if the line is connected to previous line and next line  --
                            oNext.GetType() == typeof(CKLine))
                        {
                            #region MODIFY FREE ARC TO BE BETWEEN TWO LINES UNTIL THE INTERSECTION POINT

                            Autodesk.AutoCAD.Geometry.Line3d oLine3dPrev
                                = new Autodesk.AutoCAD.Geometry.Line3d(oPrev.StartPoint, oPrev.EndPoint);
                            Autodesk.AutoCAD.Geometry.Line3d oLine3dNext
                                = new Autodesk.AutoCAD.Geometry.Line3d(oNext.StartPoint, oNext.EndPoint);

                            Autodesk.AutoCAD.Geometry.Vector3d oVecXLine3dPrev
                                = oLine3dPrev.Direction;
                            Autodesk.AutoCAD.Geometry.Vector3d oVecXLine3dNext
                                = oLine3dNext.Direction;

                            // The arc's start and end angles become unit vectors by rotating the X
                            // axis about Z. Both line directions must be parallel to these vectors
                            // for the arc to be reworked.
                            Autodesk.AutoCAD.Geometry.Vector3d oVecXTan3dArcStart
                                = Autodesk.AutoCAD.Geometry.Vector3d.XAxis.
                                    RotateBy(((CKArc)this[i]).StartAngle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis);
                            Autodesk.AutoCAD.Geometry.Vector3d oVecXTan3dArcEnd
                                = Autodesk.AutoCAD.Geometry.Vector3d.XAxis.
                                    RotateBy(((CKArc)this[i]).EndAngle, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis);

                            if (oVecXLine3dPrev.IsParallelTo(oVecXTan3dArcStart) &&
                                oVecXLine3dNext.IsParallelTo(oVecXTan3dArcEnd))
                            {
                                // Infinite lines through each neighbour's two points are
                                // intersected.
                                Autodesk.AutoCAD.Geometry.Point3d[] arrpt3dInterPoints = oLine3dPrev.IntersectWith(oLine3dNext);
                                // Parallel or skew lines give no single point, and the arc is then
                                // left as it is.
                                if (arrpt3dInterPoints.Length == 1)
                                {
                                    Autodesk.AutoCAD.Geometry.Point3d oInterPoint = arrpt3dInterPoints[0];
                                    double dAbscissaPrev = oLine3dPrev.GetParameterOf(oInterPoint);
                                    double dAbscissaNext = oLine3dNext.GetParameterOf(oInterPoint);

                                    // The point must have a parameter greater than 1 on the
                                    // previous line and less than 0 on the next. The previous line
                                    // then ends at that point, the next line starts there, and the
                                    // arc becomes Free.
                                    if (dAbscissaPrev > 1 && dAbscissaNext < 0)
                                    {
                                        ((CKObject)this[i - 1]).EndPoint = oInterPoint;
                                        ((CKObject)this[i + 1]).StartPoint = oInterPoint;
                                        ((CKArc)this[i]).ElementType = CKObject.Type.Free;
                                    }
                                }
                            }
                            
                            #endregion
                        }
                    }
                }
            }
        }

    }

}
