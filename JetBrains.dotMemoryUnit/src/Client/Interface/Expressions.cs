/*
 * Defines the leaf and set nodes of a serializable query tree. A QueryExpression pairs an argument
 * with an operation and an expression type, while Intersection and Union group several queries
 * through the QuerySet base and differ only in their debug sign.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace JetBrains.dotMemoryUnit.Client.Interface
{
  [DataContract(Name = "QueryExpression")]
  public class QueryExpression : Query
  {
    [DataMember(Name = "Argument")] private readonly object myArgument;
    [DataMember(Name = "Operation")] private readonly Operation myOperation;
    [DataMember(Name = "ExpressionType")] private readonly ExpressionType myExpressionType;

    internal QueryExpression(object argument, Operation operation, ExpressionType expressionType)
    {
      myArgument = argument;
      myOperation = operation;
      myExpressionType = expressionType;
    }

    public object Argument
    {
      get { return myArgument; }
    }

    public Operation Operation
    {
      get { return myOperation; }
    }

    public ExpressionType ExpressionType
    {
      get { return myExpressionType; }
    }

    public override string ToString()
    {
      // Array arguments are copied into an object array so each element, including a boxed value
      // such as an int, can be joined; a sorted name array a,b with Equal on Assembly prints as
      // "Assembly Equal a,b".
      var arguments = Argument as Array;
      if (arguments == null)
        return this.ExpressionType + " " + this.Operation + " " + (Argument == null ? "null" : Argument.ToString());

      var objects = new object[arguments.Length];
      Array.Copy(arguments, objects, arguments.Length);
      return this.ExpressionType + " " + this.Operation + " " +
             string.Join(",", objects.Select(ae => ae.ToString()).ToArray());
    }
  }

  [DataContract(Name = "Intersection")]
  public class Intersection : QuerySet<Intersection>
  {
    internal Intersection(System.Collections.Generic.IEnumerable<Query> queries) : base(queries)
    {
    }

    protected override string DebugSign
    {
      get { return "&"; }
    }
  }

  [DataContract(Name = "Union")]
  public class Union : QuerySet<Union>
  {
    private Union(System.Collections.Generic.IEnumerable<Query> queries) : base(queries)
    {
    }

    protected override string DebugSign
    {
      get { return "|"; }
    }

    internal static Query Create(System.Collections.Generic.IList<Query> queries)
    {
      if (queries == null || queries.Count == 0) throw new ArgumentNullException("queries");

      // A single query is returned unwrapped, so a one-element union adds no extra node; an empty
      // or null list throws.
      return queries.Count == 1 ? queries[0] : new Union(queries);
    }
  }
}
