/*
 * Wraps a corridor applied subassembly and caches its subassembly name at construction. Once init
 * runs, it also caches the subassembly's side of the baseline, its distance from the baseline, its
 * width and its outer-edge elevation. Until init is called, those values keep their field
 * defaults. CompareTo orders wrappers by absolute origin offset, so sorting puts the subassemblies
 * nearest the baseline first, whichever side they are on.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;


namespace BelriRio.ExportPavementTable
{
  public class MyAppliedSubassembly : IComparable
  {
    private AppliedSubassembly m_AppliedSA;
    private string m_SAName;
    private double m_dOriginOffset;
    private SubassemblyPosition m_Position;
    private double m_dWidth;
    private double m_dOutElevation;

    public MyAppliedSubassembly(Autodesk.Civil.DatabaseServices.AppliedSubassembly theAppliedSA)
    {
      m_AppliedSA = theAppliedSA;
      // Opens the subassembly definition in a short read-only transaction against the active
      // database only to copy its name. Nothing is written, and the transaction is not committed.
      using (Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
      {
        ObjectId idSA = m_AppliedSA.SubassemblyId;
        Subassembly theSA = (Subassembly)trans.GetObject(idSA, OpenMode.ForRead, false);
        m_SAName = theSA.Name;//try find real SA name
      }
    }

    public void init()
    {
      Point3d PointAboveBaseline = m_AppliedSA.OriginStationOffsetElevationToBaseline;
      // The absolute value means left and right subassemblies at the same distance from the
      // baseline compare equal in CompareTo.
      m_dOriginOffset = Math.Abs(PointAboveBaseline[1]);
      CalculatedPointCollection points = m_AppliedSA.Points;
      m_Position = SubassemblyPosition.middle;
      // The first point more than 0.001 off the baseline sets the side to left or right. A later
      // point beyond 0.001 on the other side resets the side to middle, and next then stops
      // further side checks. Points within 0.001 of the baseline never change the side. points[0]
      // seeds both extremes, so the collection needs at least one point.
      bool next = false;
      CalculatedPoint minPoint = points[0];
      CalculatedPoint maxPoint = points[0];

      foreach (CalculatedPoint p in points)
      {
        if (!next)
        {
          if (m_Position == SubassemblyPosition.middle)
          {
            if (p.StationOffsetElevationToBaseline[1] - 0.001 > 0)
              m_Position = SubassemblyPosition.right;
            else if (p.StationOffsetElevationToBaseline[1] + 0.001 < 0)
              m_Position = SubassemblyPosition.left;
          }
          else
            if (m_Position == SubassemblyPosition.left)
          {
            if (p.StationOffsetElevationToBaseline[1] - 0.001 > 0)
            {
              m_Position = SubassemblyPosition.middle;
              next = true;
            }
          }
          else
          {
            if (p.StationOffsetElevationToBaseline[1] + 0.001 < 0)
            {
              m_Position = SubassemblyPosition.middle;
              next = true;
            }
          }
        }

        // The lowest offset wins, with offsets within 0.001 counted as equal and the higher
        // elevation kept. The max search below mirrors this, so offsets -3.5, -1.0 and 0 give a
        // width of 3.5.
        if (Math.Abs(p.StationOffsetElevationToBaseline[1] - minPoint.StationOffsetElevationToBaseline[1]) < 0.001)
        {
          if (p.StationOffsetElevationToBaseline[2] > minPoint.StationOffsetElevationToBaseline[2])
            minPoint = p;
        }
        else if (p.StationOffsetElevationToBaseline[1] < minPoint.StationOffsetElevationToBaseline[1])
          minPoint = p;

        if (Math.Abs(p.StationOffsetElevationToBaseline[1] - maxPoint.StationOffsetElevationToBaseline[1]) < 0.001)
        {
          if (p.StationOffsetElevationToBaseline[2] > maxPoint.StationOffsetElevationToBaseline[2])
            maxPoint = p;
        }
        else if (p.StationOffsetElevationToBaseline[1] > maxPoint.StationOffsetElevationToBaseline[1])
          maxPoint = p;
      }

      m_dWidth = maxPoint.StationOffsetElevationToBaseline[1] - minPoint.StationOffsetElevationToBaseline[1];
      // The outer edge is the side away from the baseline: the leftmost point for left, the
      // rightmost point for right. A middle subassembly leaves outElevation at its previous value.
      if (m_Position == SubassemblyPosition.left)
      {
        m_dOutElevation = minPoint.StationOffsetElevationToBaseline[2];
      }
      else if (m_Position == SubassemblyPosition.right)
      {
        m_dOutElevation = maxPoint.StationOffsetElevationToBaseline[2];
      }
    }

    public int CompareTo(Object obj)
    {
      MyAppliedSubassembly theAppliedSubassembly = (MyAppliedSubassembly)obj;
      return this.offset.CompareTo(theAppliedSubassembly.offset);
    }

    public string name
    {
      get { return m_SAName; }
    }

    public double offset
    {
      get { return m_dOriginOffset; }
    }

    public SubassemblyPosition position
    {
      get { return m_Position; }
    }

    public double width
    {
      get { return m_dWidth; }
    }

    public double outElevation
    {
      get { return m_dOutElevation; }
    }
  }
}
