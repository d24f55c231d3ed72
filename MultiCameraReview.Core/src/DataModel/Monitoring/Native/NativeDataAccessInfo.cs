using System.Linq;

namespace MultiCameraReview.DataModel.Monitoring.Native
{
    /// <summary>
    /// One snapshot of the native data access: per server its recorders, past process and live process.
    /// </summary>
    public class NativeDataAccessInfo
    {
        public NativeServerRecInfo[] NativeServerRecInfo { get; set; }

        public NativePastProcessInfo[] NativePastProcessInfo { get; set; }

        public NativeLiveProcessInfo[] NativeLiveProcessInfo { get; set; }

        /// <summary>
        /// Allocates the entries of serverCount servers with recorderCount recorders each.
        /// </summary>
        public void Initialize(int serverCount, int recorderCount)
        {
            NativeServerRecInfo = Enumerable.Range(0, serverCount).Select(s => new NativeServerRecInfo
            {
                RecInfo = Enumerable.Range(0, recorderCount).Select(r => new NativeRecInfo()).ToArray()
            }).ToArray();
            NativePastProcessInfo = Enumerable.Range(0, serverCount).Select(s => new NativePastProcessInfo { NativeProcessInfo = new NativeProcessInfo() }).ToArray();
            NativeLiveProcessInfo = Enumerable.Range(0, serverCount).Select(s => new NativeLiveProcessInfo { NativeProcessInfo = new NativeProcessInfo() }).ToArray();
        }
    }
}
