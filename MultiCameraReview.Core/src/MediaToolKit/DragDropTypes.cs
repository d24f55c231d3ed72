namespace MultiCameraReview.Core.MediaToolKit
{
    /// <summary>
    /// Drag sources; None is -1, so the default value is Recorder.
    /// </summary>
    public enum DragDropTypes
    {
        Recorder,

        Server,

        None = -1
    }
}
