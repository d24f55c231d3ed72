/*
 * Entry point for memory checks in tests. When the profiling proxy reports enabled, each Check
 * takes a snapshot. Otherwise it walks up the stack for a FailIfRunWithoutSupport setting and
 * either calls AssertWithSupport or logs that the check was ignored and returns the invalid
 * checkpoint.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using JetBrains.dotMemoryUnit.Client;
using JetBrains.dotMemoryUnit.Kernel;
using JetBrains.dotMemoryUnit.Properties;
using JetBrains.dotMemoryUnit.Util;

namespace JetBrains.dotMemoryUnit
{
  public static class dotMemory
  {
    /// <summary>
    /// Resolves the parameterless Check by reflection, giving the text dotMemory.Check for the
    /// ignore message.
    /// </summary>
    internal static readonly string CheckMethodName =
      typeof (dotMemory).Name + "." + typeof (dotMemory).GetMethod("Check", new Type[0]).Name;

    public static MemoryCheckPoint Check()
    {
      var checkPoint = MemoryCheckPoint.Invalid;

      if (DotMemoryUnitProxy.IsEnabled == true)
      {
        checkPoint = new MemoryCheckPoint(dotMemoryApi.GetSnapshot());
      }
      else if (FailIfRunWithoutSupport())
      {
        DotMemoryUnitProxy.AssertWithSupport();
      }
      else
      {
        DotMemoryUnitTestOutput.WriteLine(string.Format(Resources.CheckIsIgnored_Template, CheckMethodName));
      }

      return checkPoint;
    }

    public static MemoryCheckPoint Check(Action<Memory> check)
    {
      var checkPoint = MemoryCheckPoint.Invalid;

      if (DotMemoryUnitProxy.IsEnabled == true)
      {
        var snapshotId = DotMemoryUnitProxy.GetSnapshot();
        var snapshot = new Memory(snapshotId);
        var successPoint = new MemoryCheckPoint(snapshot);
        try
        {
          check(snapshot);
        }
        catch
        {
          DotMemoryUnitProxy.Instance.SetTestFailedOnMemoryAssert();
          throw;
        }

        // The checkpoint is assigned only after the callback returns; a failing callback marks the
        // test failed on a memory assert and is rethrown with its stack intact.
        checkPoint = successPoint;
      }
      else if (FailIfRunWithoutSupport())
      {
        DotMemoryUnitProxy.AssertWithSupport();
      }
      else
      {
        DotMemoryUnitTestOutput.WriteLine(string.Format(Resources.CheckIsIgnored_Template, CheckMethodName));
      }

      return checkPoint;
    }

    /// <summary>
    /// NoInlining keeps this method's own frame, so Skip(2) drops this method and Check and the
    /// walk starts at Check's caller; if this method were inlined, the skip would pass over that
    /// caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool FailIfRunWithoutSupport()
    {
      bool? flag = null;
      var trace = new StackTrace();
      var frames = trace.GetFrames();

      if (frames != null)
        foreach (var frame in frames.Skip(2))
        {
          var method = frame.GetMethod();
          flag = AttributeHelper.GetValue<bool?>(method, attribute => attribute.GetFailIfRunWithoutSupport(),
                                                 value => value.HasValue);
          if (flag != null)
            break;
        }

      // When no frame yields a setting, the Default applies, which is true.
      return flag ?? DotMemoryUnitAttribute.Default.FailIfRunWithoutSupport;
    }
  }
}
