using System.Runtime.Serialization;

namespace JetBrains.dotMemoryUnit.Client.Interface
{
  /// <summary>
  /// A node of a memory query sent to the profiler: a single QueryExpression or a set of queries.
  /// </summary>
  [DataContract(Name = "Query")]
  public abstract class Query
  {
  }
}
