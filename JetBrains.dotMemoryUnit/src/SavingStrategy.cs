namespace JetBrains.dotMemoryUnit
{
  /// <summary>
  /// When workspaces are saved; NotSet marks a DotMemoryUnitAttribute that does not set it.
  /// </summary>
  public enum SavingStrategy
  {
    NotSet,
    OnCheckFail
  }
}
