using System;

namespace JetBrains.dotMemoryUnit
{
  /// <summary>
  /// Messages for the test log; test runners capture the console output of a test.
  /// </summary>
  internal static class DotMemoryUnitTestOutput
  {
    public static void WriteLine(string message)
    {
      Console.WriteLine(message);
    }
  }
}
