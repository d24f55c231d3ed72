using System;
using System.IO;
using JetBrains.dotMemoryUnit;
using NUnit.Framework;

namespace Tests.DotMemoryUnit
{
    /// <summary>
    /// No memory profiler runs here: dotMemory.Check takes its "run without support" path.
    /// </summary>
    [TestFixture]
    public class DotMemoryCheckTests
    {
        [Test, DotMemoryUnit(FailIfRunWithoutSupport = false)]
        public void Check_OutsideProfiler_WithFailIfRunWithoutSupportOff_IsIgnored()
        {
            var ran = false;
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                dotMemory.Check(memory => ran = true);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.IsFalse(ran);
            StringAssert.Contains("dotMemory.Check is ignored", output.ToString());
        }

        [Test]
        public void Check_OutsideProfiler_FailsByDefault()
        {
            var ran = false;

            Assert.Throws<InvalidOperationException>(() => dotMemory.Check(memory => ran = true));
            Assert.IsFalse(ran);
        }
    }
}
