/*
 * Represents a memory snapshot as an object set whose query selects that snapshot by id; Invalid
 * carries id -1 for checkpoints taken when profiling is not enabled.
 */
using System;
using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit.Kernel
{
  [Serializable]
  public class Snapshot : ObjectSetBase
  {
    internal const int InvalidId = -1;

    internal static readonly Snapshot Invalid = new Snapshot(InvalidId);
    private readonly int myID;

    internal Snapshot(int id) : base(QueryBuilder.CreateSnapshotQuery(id))
    {
      myID = id;
    }

    internal int Id
    {
      get { return myID; }
    }

  }
}
