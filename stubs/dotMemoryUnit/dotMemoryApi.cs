// STAND-IN for the profiler side of the snapshot API, which cannot be had here. Compiled into
// JetBrains.dotMemoryUnit. Snapshots come only from the profiler (DotMemoryUnitProxy), which
// is never attached here; differences and traffic are the queries that would be sent to it.
using JetBrains.dotMemoryUnit.Client;

namespace JetBrains.dotMemoryUnit.Kernel
{
  internal static class dotMemoryApi
  {
    public static Memory GetSnapshot()
    {
      return new Memory(DotMemoryUnitProxy.GetSnapshot());
    }

    public static SnapshotDifference GetDifference(Snapshot snapshot1, Snapshot snapshot2)
    {
      return new SnapshotDifference(snapshot1, snapshot2);
    }

    public static Traffic GetTrafficBetween(Snapshot snapshot1, Snapshot snapshot2)
    {
      return QueryBuilder.CreateTrafficQuery(snapshot1.Id, snapshot2.Id);
    }
  }
}
