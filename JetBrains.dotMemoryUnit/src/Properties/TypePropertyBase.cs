using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit.Properties
{
  /// <summary>
  /// Filters on types: the derived class gives the expression kinds and checks the types it
  /// accepts. Closed types and open generic definitions go into separate expressions.
  /// </summary>
  public abstract class TypePropertyBase
  {
    protected abstract TypePropertyBase PropertyInstance { get; }

    protected abstract ExpressionType ExpressionType { get; }

    protected abstract ExpressionType OpenGenericExpressionType { get; }

    protected abstract ExpressionType LikeExpressionType { get; }

    protected abstract void AssertArguments(Type[] typeList);

    public Query Is(params Type[] types)
    {
      return Create(types, Operation.Equal);
    }

    public Query IsNot(params Type[] types)
    {
      return Create(types, Operation.NotEqual);
    }

    public Query Like(params string[] typePattern)
    {
      if (typePattern.Length == 0)
        throw new ArgumentException();

      Array.Sort(typePattern);
      return new QueryExpression(typePattern, Operation.Equal, LikeExpressionType);
    }

    /// <summary>
    /// "Is" any of the types is a union of the closed and the open generic expression; "IsNot"
    /// all of them is their intersection.
    /// </summary>
    private Query Create(Type[] types, Operation operation)
    {
      if (types.Length == 0)
        throw new ArgumentException();
      AssertArguments(types);

      var queries = new List<Query>();
      var closedNames = types.Where(ae => !ae.IsGenericTypeDefinition).Select(ae => ae.FullName).OrderBy(ae => ae).ToArray();
      var openNames = types.Where(ae => ae.IsGenericTypeDefinition).Select(ae => ae.FullName).OrderBy(ae => ae).ToArray();
      if (closedNames.Length > 0)
        queries.Add(new QueryExpression(closedNames, operation, ExpressionType));
      if (openNames.Length > 0)
        queries.Add(new QueryExpression(openNames, operation, OpenGenericExpressionType));

      if (queries.Count == 1)
        return queries[0];
      return operation == Operation.Equal ? Union.Create(queries) : new Intersection(queries);
    }
  }
}
