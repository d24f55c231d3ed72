/*
 * Wraps the snapshot a check produced so later checks can compare against it; Invalid wraps
 * Snapshot.Invalid.
 */
using JetBrains.dotMemoryUnit.Kernel;

namespace JetBrains.dotMemoryUnit
{
  public struct MemoryCheckPoint
  {
    internal readonly Snapshot Snapshot;

    internal MemoryCheckPoint(Snapshot snapshot)
    {
      Snapshot = snapshot;
    }

    internal static MemoryCheckPoint Invalid = new MemoryCheckPoint(Snapshot.Invalid);
  }
}
