/*
 * Wraps a corridor applied assembly together with the station of its first applied subassembly's
 * origin. Wrappers can then be sorted by station and searched with findMyAssemblies, which needs
 * the list already sorted ascending by station.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio.ExportPavementTable
{
  public class MyAppliedAssembly : IComparable
  {
    private double m_dStation;
    private AppliedAssembly m_AppliedAsssembly;

    public MyAppliedAssembly(AppliedAssembly theAppliedAS)
    {
      m_AppliedAsssembly = null;
      AppliedSubassemblyCollection sub = theAppliedAS.GetAppliedSubassemblies();

      if (sub.Count > 0)
      {
        // Index 0 of the origin point is the station. An assembly with no subassemblies keeps
        // station 0 and reports isValid false.
        m_dStation = sub[0].OriginStationOffsetElevationToBaseline[0];
        m_AppliedAsssembly = theAppliedAS;
      }
    }

    public int CompareTo(Object obj)
    {
      MyAppliedAssembly theAppliedAssembly = (MyAppliedAssembly)obj;
      return this.station.CompareTo(theAppliedAssembly.station);
    }

    public bool isValid
    {
      get { return m_AppliedAsssembly != null; }
    }

    public double station
    {
      get { return m_dStation; }
    }

    public AppliedAssembly AppliedAssembly
    {
      get { return m_AppliedAsssembly; }
    }

    /// <summary>
    /// Returns false when the list is empty or dStation lies more than 1e-6 outside the first and
    /// last stations. Otherwise it halves the range until iPreIndex and iNextIndex are one apart
    /// around dStation. For example, stations 0, 20, 40, 60 give 1 and 2 for 30, and 2 and 3 for
    /// 60. A one-item list returns true with both indexes 0.
    /// </summary>
    static public bool findMyAssemblies(ref List<MyAppliedAssembly> myAssemblyArray, double dStation, out int iPreIndex, out int iNextIndex)
    {
      bool found = false;
      iPreIndex = 0;
      iNextIndex = myAssemblyArray.Count - 1;

      if (myAssemblyArray.Count < 1) return found;
      if ((dStation - myAssemblyArray[0].station < -0.000001) ||
        (dStation - myAssemblyArray[myAssemblyArray.Count - 1].station > 0.000001))
      {
        return found;
      }

      do
      {
        int index = (iNextIndex + iPreIndex) / 2;

        if (myAssemblyArray[index].station > dStation)
        {
          iNextIndex = index;
        }
        else
        {
          iPreIndex = index;
        }
      } while (iNextIndex - iPreIndex > 1);

      found = true;
      return found;
    }


  }
}
