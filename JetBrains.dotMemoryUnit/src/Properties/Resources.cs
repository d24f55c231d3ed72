namespace JetBrains.dotMemoryUnit.Properties
{
  /// <summary>
  /// Message texts of the library.
  /// </summary>
  internal static class Resources
  {
    internal static string CheckIsIgnored_Template
    {
      get { return "{0} is ignored: the test is not run with dotMemory Unit support."; }
    }

    internal static string DotMemoryUnitAttribute_SavingStrategy_NotSet
    {
      get { return "SavingStrategy.NotSet cannot be set explicitly."; }
    }

    internal static string InterfaceProperty_InvalidTypeException
    {
      get { return "Only interfaces are supported."; }
    }
  }
}
