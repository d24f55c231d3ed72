/*
 * A snapshot handed to a dotMemory.Check callback; it compares itself with an earlier checkpoint,
 * always passing the checkpoint's snapshot first and itself second to dotMemoryApi.
 */
using System;
using JetBrains.dotMemoryUnit.Kernel;

namespace JetBrains.dotMemoryUnit
{
  [Serializable]
  public class Memory : Snapshot
  {
    internal Memory(int id) : base(id)
    {
    }

    public SnapshotDifference GetDifference(MemoryCheckPoint memoryCheckPoint)
    {
      return dotMemoryApi.GetDifference(memoryCheckPoint.Snapshot, this);
    }

    public Traffic GetTrafficFrom(MemoryCheckPoint memoryCheckPoint)
    {
      return dotMemoryApi.GetTrafficBetween(memoryCheckPoint.Snapshot, this);
    }
  }
}
