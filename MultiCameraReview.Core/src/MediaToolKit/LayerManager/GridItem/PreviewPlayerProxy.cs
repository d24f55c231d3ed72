using System;

namespace MultiCameraReview.Core.MediaToolKit.LayerManager.GridItem
{
    /// <summary>
    /// A shared static slot holding the recorder shown in the preview and that preview's window
    /// handle.
    /// </summary>
    public static class PreviewPlayerProxy
    {
        public static RecorderInfo RecorderInfo { get; set; }

        public static IntPtr Handle { get; set; }
    }
}
