/*
 * Measures elapsed time with the Windows high-resolution counter by dividing tick differences by
 * ticks per second, which the static constructor reads once. Start records a baseline, also taken
 * on construction, and both elapsed getters measure from it.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace TestPlayerDll
{
    /// <summary>
    /// high performance timer class. for logging performance (in TestReport)
    /// </summary>
    public class PerfCount
    {
        /// <summary>
        /// Ticks per second, shared by every instance.
        /// </summary>
        protected static long Frequency;
        protected long StartCounter;
        public static PerfCount Counter;

        [System.Runtime.InteropServices.DllImport( "Kernel32.dll" )]
        public static extern bool QueryPerformanceCounter( out long perfcount );
        [System.Runtime.InteropServices.DllImport( "Kernel32.dll" )]
        public static extern bool QueryPerformanceFrequency( out long freq );

        public static long QueryPerformanceCounter()
        {
            long o;
            QueryPerformanceCounter( out o );
            return o;
        }
        public static long QueryPerformanceFrequency()
        {
            long o;
            QueryPerformanceFrequency( out o );
            return o;
        }

        static PerfCount()
        {
            Frequency = PerfCount.QueryPerformanceFrequency();
            Counter = new PerfCount();
        }
        public void Start() { StartCounter = QueryPerformanceCounter(); }
        public double GetElapsedSeconds()
        {
            long nowC = QueryPerformanceCounter();
            long elapsedC = nowC - StartCounter;
            // Example: 3,000,000 ticks at 10,000,000 per second gives 0.3 seconds.
            double elapsedSec = elapsedC / (double)Frequency;
            return elapsedSec;
        }
        public double GetElapsedMilliSeconds() { return GetElapsedSeconds() * 1000; }

        public PerfCount()
        {
            // A new instance times from its creation without calling Start.
            Start();
        }
        
    }

}
