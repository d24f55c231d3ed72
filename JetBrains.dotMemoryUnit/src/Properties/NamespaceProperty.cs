using System;
using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit.Properties
{
  /// <summary>
  /// Namespace filter, e.g. <c>ae.Namespace.Like("MyApp.*")</c>.
  /// </summary>
  public class NamespaceProperty
  {
    public static readonly NamespaceProperty Instance = new NamespaceProperty();

    private NamespaceProperty()
    {
    }

    public Query Like(params string[] namespacePattern)
    {
      if (namespacePattern.Length == 0)
        throw new ArgumentException();

      Array.Sort(namespacePattern);
      return new QueryExpression(namespacePattern, Operation.Equal, ExpressionType.Namespace);
    }
  }
}
