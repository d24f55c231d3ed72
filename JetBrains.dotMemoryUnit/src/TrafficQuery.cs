using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit
{
  /// <summary>
  /// A traffic filter built by QueryBuilder.TrafficQuery, to be applied to a traffic later.
  /// </summary>
  public class TrafficQuery
  {
    private readonly Query myQuery;

    internal TrafficQuery(Query query)
    {
      myQuery = query;
    }
  }
}
