using System;
using JetBrains.dotMemoryUnit.Client.Interface;
using JetBrains.dotMemoryUnit.Properties;

namespace JetBrains.dotMemoryUnit
{
  /// <summary>
  /// Allocations made between two snapshots; Where narrows them with one more expression.
  /// </summary>
  [Serializable]
  public class Traffic : ObjectSetBase
  {
    internal Traffic(params Query[] expressions) : base(expressions)
    {
    }

    public Traffic Where(Func<TrafficProperty, Query> query)
    {
      return new Traffic(Util.Array.Concat(Expressions, query(TrafficProperty.Instance)));
    }
  }
}
