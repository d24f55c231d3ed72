using System;
using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit
{
  /// <summary>
  /// A set of objects described by the chain of query expressions that selects it; each
  /// expression narrows the ones before it.
  /// </summary>
  [Serializable]
  public abstract class ObjectSetBase
  {
    private readonly Query[] myExpressions;

    protected ObjectSetBase(params Query[] expressions)
    {
      myExpressions = expressions;
    }

    internal Query[] Expressions
    {
      get { return myExpressions; }
    }

    public override string ToString()
    {
      return string.Join(" > ", Array.ConvertAll(myExpressions, ae => ae.ToString()));
    }
  }
}
