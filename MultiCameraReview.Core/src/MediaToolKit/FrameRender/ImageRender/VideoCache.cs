/*
 * Pairs an unmanaged frame buffer pointer with its size; code in this assembly can reassign both
 * after construction.
 */
using System;

namespace MultiCameraReview.Core.MediaToolKit.FrameRender.ImageRender
{
    public class VideoCache
    {
        public VideoCache(IntPtr buffer, int bufferSize)
        {
            Buffer = buffer;
            BufferSize = bufferSize;
        }

        public IntPtr Buffer { get; internal set; }

        public int BufferSize { get; internal set; }
    }
}
