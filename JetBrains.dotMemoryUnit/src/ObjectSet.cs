using System;
using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit
{
  [Serializable]
  public class ObjectSet : ObjectSetBase
  {
    internal ObjectSet(params Query[] expressions) : base(expressions)
    {
    }
  }
}
