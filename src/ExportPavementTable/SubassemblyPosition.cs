namespace BelriRio.ExportPavementTable
{
  /// <summary>
  /// An enumeration type which controls the position of the subassembly in export table.
  /// </summary>
  public enum SubassemblyPosition
  {
    /// <summary>Left part of assembly</summary>
    left,
    /// <summary>Middle part of assembly</summary>
    middle,
    /// <summary>Right part of assembly</summary>
    right
  }
}
