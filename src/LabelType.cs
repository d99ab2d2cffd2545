namespace BelriRio
{
  /// <summary>
  /// Defines the type of a label.
  /// </summary>
  public enum LabelType : int
  {
    /// <summary>
    /// No label.
    /// </summary>
    None = 0,

    /// <summary>
    /// Add label at line side.
    /// </summary>
    Line = 1,

    /// <summary>
    /// Add label at point.
    /// </summary>
    Point = 2
  }
}
