// STAND-IN for the link to the memory profiler host, which cannot be had here. Compiled into
// JetBrains.dotMemoryUnit. It always reports that the test is not run under the profiler, so
// dotMemory.Check takes its path for that case: it fails, or only writes a note when
// DotMemoryUnit(FailIfRunWithoutSupport = false) is set.
using System;

namespace JetBrains.dotMemoryUnit.Client
{
  internal class DotMemoryUnitProxy
  {
    private const string NotRunUnderProfiler =
      "The test is not run with dotMemory Unit support: run it under the memory profiler, or set DotMemoryUnit(FailIfRunWithoutSupport = false).";

    public static readonly DotMemoryUnitProxy Instance = new DotMemoryUnitProxy();

    /// <summary>
    /// Null or false: no profiler is attached.
    /// </summary>
    public static bool? IsEnabled
    {
      get { return false; }
    }

    public static int GetSnapshot()
    {
      throw new InvalidOperationException(NotRunUnderProfiler);
    }

    public static void AssertWithSupport()
    {
      throw new InvalidOperationException(NotRunUnderProfiler);
    }

    public void SetTestFailedOnMemoryAssert()
    {
    }
  }
}
