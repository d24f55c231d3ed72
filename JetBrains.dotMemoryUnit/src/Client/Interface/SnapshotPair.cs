using System;
using System.Runtime.Serialization;

namespace JetBrains.dotMemoryUnit.Client.Interface
{
  /// <summary>
  /// Ids of an older and a newer snapshot, the argument of comparison and traffic expressions.
  /// </summary>
  [Serializable]
  [DataContract(Name = "SnapshotPair")]
  public class SnapshotPair
  {
    [DataMember(Name = "From")] private readonly int myFrom;
    [DataMember(Name = "To")] private readonly int myTo;

    public SnapshotPair(int @from, int to)
    {
      myFrom = @from;
      myTo = to;
    }

    public override string ToString()
    {
      return myFrom + ".." + myTo;
    }
  }
}
