/*
 * Converts between raw stations, measured along the alignment geometry, and derived stations, the
 * numbers shown after the alignment's station equations are applied. Going from raw to derived is
 * a direct lookup of the nearest preceding equation. Going from derived to raw can give several
 * answers, because equations can make the same station number appear on more than one stretch.
 * GetRawStationsFromDerivedStation collects every candidate, and GetRawStationFromDerived returns
 * the only one, asks the user through a dialog when there are several, or throws when there are
 * none.
 */
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Diagnostics.CodeAnalysis;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
using System.Windows.Forms;
using AcLand = Autodesk.AECC.Interop.Land;

namespace BelriRio.Lib
{
  public class StationEquationHelper
  {
    public static double GetDerivedStationFromRaw(Alignment alignment, double rawStation)
    {
      double ds = rawStation;

      // Scans from the last equation backwards and applies the first one whose RawStationBack is
      // at or before rawStation. Example: RawStationBack 100 and StationAhead 500 turn raw 130
      // into 530 when increasing and 470 when decreasing. A raw station before every equation is
      // returned unchanged.
      for (int i = alignment.StationEquations.Count - 1; i >= 0; i--)
      {
        StationEquation se = alignment.StationEquations[i];
        if (rawStation >= se.RawStationBack)
        {
          if (StationEquationType.Increasing == se.EquationType)
          {
            ds = se.StationAhead + (rawStation - se.RawStationBack);
          }
          else
          {
            ds = se.StationAhead - (rawStation - se.RawStationBack);
          }
          break;
        }
      }

      return ds;
    }

    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        MessageId = "0",
        Justification = "alignment should not be null.")]
    public static double GetRawStationFromDerived(
        AcLand.AeccAlignment alignment,
        double derivedStation)
    {
      using (var trans = C13NApplication.StartTransaction())
      {
        // The COM alignment's ObjectID becomes an ObjectId, so the .NET Alignment can be opened
        // and passed to the main overload.
        var alignmentId = new ObjectId(new IntPtr(alignment.ObjectID));
        var civilAlignment = trans.GetObject(alignmentId, OpenMode.ForRead) as Alignment;
        return GetRawStationFromDerived(civilAlignment, derivedStation);
      }
    }

    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        MessageId = "0",
        Justification = "alignment should not be null.")]
    public static double GetRawStationFromDerived(
        Alignment alignment, double derivedStation)
    {
      var rawStations = GetRawStationsFromDerivedStation(
          alignment,
          derivedStation);

      // No candidate means the station lies outside every stretch; PromptStation reports this as
      // out of range.
      if (rawStations.Count == 0)
      {
        throw new ArgumentOutOfRangeException("Station out of range.");
      }

      if (rawStations.Count == 1)
      {
        return rawStations[0];
      }

      // With several candidates the user picks one. Cancelling throws InvalidOperationException,
      // which PromptStation treats as a silent retry.
      using (var ds = new DuplicateStationSelection(rawStations, derivedStation))
      {
        DialogResult result = ds.ShowDialog();
        if (result == DialogResult.OK)
        {
          return ds.RawStation;
        }
        else
        {
          throw new InvalidOperationException("User canceled station selection.");
        }
      }
    }

    private static List<double> GetRawStationsFromDerivedStation(
        Alignment alignment, double derivedStation)
    {
      List<double> rds = new List<double>();
      // Without equations, derived and raw stations are the same, so the value is valid only
      // between the alignment's start and end.
      if (alignment.StationEquations.Count == 0)
      {
        // no station equation
        if (IsInStationRange(
            derivedStation,
            alignment.StartingStation,
            alignment.EndingStation))
        {
          rds.Add(derivedStation);
        }
        return rds;
      }

      StationEquation prevStaEqu = null;
      StationEquation currStaEqu = null;
      // Runs Count + 1 times, once per stretch: first the stretch before the first equation, then
      // the stretch after each equation. Each stretch ends at the next equation's StationBack, or
      // for the last one at the derived station of the alignment end.
      for (int i = 0; i <= alignment.StationEquations.Count; i++)
      {
        prevStaEqu = currStaEqu;
        if (i == 0)
        {
          currStaEqu = alignment.StationEquations[i];
          // Before the first equation derived equals raw, so the equation's RawStationBack also
          // serves as the derived end of this stretch.
          if (IsInStationRange(
              derivedStation, alignment.StartingStation, currStaEqu.RawStationBack))
          {
            rds.Add(derivedStation);
          }
        }
        else
        {
          double prevStaEquAhead = prevStaEqu.StationAhead;
          StationEquationType prevSetType = prevStaEqu.EquationType;
          double currStaEquBack;
          if (i == alignment.StationEquations.Count)
          {
            currStaEquBack = GetDerivedStationFromRaw(alignment, alignment.EndingStation);
          }
          else
          {
            currStaEqu = alignment.StationEquations[i];
            currStaEquBack = currStaEqu.StationBack;
          }

          if (IsInStationEquationRange(
              derivedStation, prevStaEquAhead, currStaEquBack, prevSetType))
          {
            // The distance from the previous equation's StationAhead is added to its
            // RawStationBack. Example: RawStationBack 100 and StationAhead 500 give offset 30 and
            // raw 130 for derived 530 on an increasing stretch, and the same raw 130 for derived
            // 470 on a decreasing one.
            double offset = Math.Abs(derivedStation - prevStaEquAhead);
            double rs = prevStaEqu.RawStationBack + offset;
            rds.Add(rs);
          }
        }
      }
      return rds;
    }


    private static bool IsInStationRange(double value, double start, double end)
    {
      // Inclusive at both ends and compared through the GeometryUtility fuzzy helpers, unlike
      // IsInStationEquationRange, which uses plain comparisons.
      if (GeometryUtility.FuzzyGreaterEqual(value, start) &&
          GeometryUtility.FuzzyLessEqual(value, end))
      {
        return true;
      }
      return false;
    }

    private static bool IsInStationEquationRange(
        double derivedStation, double previousAhead, double currentBack, StationEquationType previousType)
    {
      // On an increasing stretch stations climb from previousAhead to currentBack; on a decreasing
      // one they fall, so the bounds swap.
      if (previousType == StationEquationType.Increasing)
      {
        if (derivedStation >= previousAhead && derivedStation <= currentBack)
        {
          return true;
        }
      }
      else
      {
        if (derivedStation <= previousAhead && derivedStation >= currentBack)
        {
          return true;
        }
      }

      return false;
    }
  }
}
