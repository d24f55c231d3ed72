using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace JetBrains.dotMemoryUnit.Client.Interface
{
  /// <summary>
  /// A list of queries joined by one operator (DebugSign), e.g. "(A & B)".
  /// </summary>
  [DataContract(Name = "QuerySet")]
  public abstract class QuerySet<T> : Query where T : QuerySet<T>
  {
    [DataMember(Name = "Queries")] private readonly Query[] myQueries;

    protected QuerySet(IEnumerable<Query> queries)
    {
      myQueries = queries.ToArray();
    }

    protected abstract string DebugSign { get; }

    public override string ToString()
    {
      return "(" + string.Join(" " + DebugSign + " ", myQueries.Select(ae => ae.ToString()).ToArray()) + ")";
    }
  }
}
