using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit
{
  /// <summary>
  /// An object filter built by QueryBuilder.GetObjects, to be applied to a snapshot later.
  /// </summary>
  public class ObjectSetQuery
  {
    private readonly Query myQuery;

    internal ObjectSetQuery(Query query)
    {
      myQuery = query;
    }
  }
}
