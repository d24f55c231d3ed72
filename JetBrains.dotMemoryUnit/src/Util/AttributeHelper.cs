using System;
using System.Reflection;

namespace JetBrains.dotMemoryUnit.Util
{
  internal static class AttributeHelper
  {
    /// <summary>
    /// Reads a setting from the DotMemoryUnitAttribute of the method, else of its class, else of
    /// its assembly: the first one for which hasValue is true wins; default(T) when none sets it.
    /// </summary>
    public static T GetValue<T>(MethodBase method, Func<DotMemoryUnitAttribute, T> getValue, Func<T, bool> hasValue)
    {
      var type = method.DeclaringType;
      var providers = new ICustomAttributeProvider[] {method, type, type != null ? type.Assembly : null};
      foreach (var provider in providers)
      {
        if (provider == null)
          continue;
        foreach (DotMemoryUnitAttribute attribute in provider.GetCustomAttributes(typeof (DotMemoryUnitAttribute), false))
        {
          var value = getValue(attribute);
          if (hasValue(value))
            return value;
        }
      }
      return default(T);
    }
  }
}
