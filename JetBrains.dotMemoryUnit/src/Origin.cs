namespace JetBrains.dotMemoryUnit
{
  /// <summary>
  /// The snapshot of a difference from which survived objects are reported.
  /// </summary>
  public enum Origin
  {
    OldSnapshot,
    NewSnapshot
  }
}
