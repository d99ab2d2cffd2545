namespace HelperClasses
{
  /// <summary>
  /// A delegate definition which used to hand values changed event to the event caller.
  /// </summary>
  public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
