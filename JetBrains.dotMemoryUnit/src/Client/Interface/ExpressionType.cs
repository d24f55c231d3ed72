namespace JetBrains.dotMemoryUnit.Client.Interface
{
  /// <summary>
  /// What a QueryExpression selects: a snapshot, a pair of snapshots, a kind of memory between
  /// them, or a filter on type, interface, assembly or namespace.
  /// </summary>
  public enum ExpressionType
  {
    Snapshot,
    Comparison,
    Traffic,
    NewMemory,
    DeadMemory,
    SurvivedMemory,
    Type,
    Interface,
    OpenGenericInterface,
    InterfaceLike,
    Assembly,
    Namespace
  }
}
