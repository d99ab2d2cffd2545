namespace BelriRio
{
  /// <summary>
  /// Defines the types of the dividing line.
  /// </summary>
  public enum DividingLinesType : int
  {
    /// <summary>
    /// No dividing line.
    /// </summary>
    None = 0,

    /// <summary>
    /// Create dividing line via gridlines.
    /// </summary>
    GridType = 1,

    /// <summary>
    /// Create dividing line as fishbone structure.
    /// </summary>
    Fishbone = 2
  }

  /// <summary>
  /// Defines the direction types of a gridline.
  /// </summary>
  public enum GridDirectionType : int
  {
    /// <summary>
    /// No gridlines.
    /// </summary>
    None = 0,

    /// <summary>
    /// Orthogonal to alignment.
    /// </summary>
    Orthogonal = 1,

    /// <summary>
    /// Parallel to alignment.
    /// </summary>
    Parallel = 2,

    /// <summary>
    /// Specified angle.
    /// </summary>
    Customized = 3
  }
}
