/*
 * Compares two snapshots by their ids through a single comparison expression, from which each
 * getter selects new, dead or survived objects. A getter builds an object set from the comparison
 * plus a selector expression. When a lambda is given, the getter appends the query that the lambda
 * builds on the shared ObjectProperty as a third expression.
 */
using System;
using JetBrains.dotMemoryUnit.Client.Interface;
using JetBrains.dotMemoryUnit.Kernel;
using JetBrains.dotMemoryUnit.Properties;
using JetBrains.dotMemoryUnit.Util;

namespace JetBrains.dotMemoryUnit
{
  public struct SnapshotDifference
  {
    private readonly JetBrains.dotMemoryUnit.Client.Interface.Query myComparisonExpression;

    internal SnapshotDifference(Snapshot snapshot1, Snapshot snapshot2)
    {
      var snapshotPair = new SnapshotPair(snapshot1.Id, snapshot2.Id);
      myComparisonExpression = QueryBuilder.CreateComparisonQuery(snapshotPair);
    }

    public ObjectSet GetNewObjects(Func<ObjectProperty, Query> query = null)
    {
      var result = new ObjectSet(myComparisonExpression,
                                 new QueryExpression(expressionType: ExpressionType.NewMemory, argument: null,
                                                     operation: Operation.None));

      if (query == null)
        return result;

      return new ObjectSet(Util.Array.Concat(result.Expressions, query(ObjectProperty.Instance)));
    }

    public ObjectSet GetDeadObjects(Func<ObjectProperty, Query> query = null)
    {
      var result = new ObjectSet(myComparisonExpression,
                                 new QueryExpression(expressionType: ExpressionType.DeadMemory, argument: null,
                                                     operation: Operation.None));

      if (query == null)
        return result;

      return new ObjectSet(Util.Array.Concat(result.Expressions, query(ObjectProperty.Instance)));
    }

    /// <summary>
    /// Forwards with Origin.NewSnapshot so callers can pass only a filter without naming the
    /// origin.
    /// </summary>
    public ObjectSet GetSurvivedObjects(Func<ObjectProperty, Query> query)
    {
      return GetSurvivedObjects(Origin.NewSnapshot, query);
    }

    public ObjectSet GetSurvivedObjects(Origin from = Origin.NewSnapshot, Func<ObjectProperty, Query> query = null)
    {
      // Here the selector carries the chosen Origin as its argument, unlike the new and dead
      // selectors, whose argument is null.
      var result = new ObjectSet(myComparisonExpression,
                                 new QueryExpression(from, Operation.None, ExpressionType.SurvivedMemory));

      if (query == null)
        return result;

      return new ObjectSet(Util.Array.Concat(result.Expressions, query(ObjectProperty.Instance)));
    }
  }
}
