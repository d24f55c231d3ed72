/*
 * Builds assembly filter queries through one shared instance, for use inside query lambdas. The ==
 * and != operators return a Query instead of a bool, so writing the property == an assembly yields
 * an Equal or NotEqual assembly expression. Assemblies are reduced to their full names before they
 * are stored.
 */
using System;
using System.Linq;
using System.Reflection;
using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit.Properties
{
  public class AssemblyProperty
  {
    public static readonly AssemblyProperty Instance = new AssemblyProperty();

    private AssemblyProperty()
    {
    }

    public static Query operator ==(AssemblyProperty _, Assembly assembly)
    {
      if (ReferenceEquals(_, null)) throw new ArgumentNullException();

      return _.Is(assembly);
    }

    public static Query operator !=(AssemblyProperty _, Assembly assembly)
    {
      if (ReferenceEquals(_, null)) throw new ArgumentNullException();

      return _.IsNot(assembly);
    }

    public Query Is(params Assembly[] assemblies)
    {
      return Like(assemblies.Select(ae => ae.FullName).ToArray());
    }

    public Query IsNot(params Assembly[] assemblies)
    {
      return NotLike(assemblies.Select(ae => ae.FullName).ToArray());
    }

    public Query Like(params string[] assemblyPattern)
    {
      if (assemblyPattern.Length == 0)
        throw new ArgumentException();

      // The sort reorders the passed array in place, so the same names given in any order produce
      // the same argument.
      Array.Sort(assemblyPattern);
      return new QueryExpression(assemblyPattern, Operation.Equal,
                                 ExpressionType.Assembly);
    }

    public Query NotLike(params string[] assemblyPattern)
    {
      if (assemblyPattern.Length == 0)
        throw new ArgumentException();

      Array.Sort(assemblyPattern);
      return new QueryExpression(assemblyPattern, Operation.NotEqual,
                                 ExpressionType.Assembly);
    }
  }
}
