namespace MultiCameraReview.Controls.Components.PreviewPlayer
{
    /// <summary>
    /// Mark in/out of the preview player and whether its marker bar shows.
    /// </summary>
    public interface IMarkerManager
    {
        bool HasMarkersBar { get; set; }

        void MarkIn();

        void MarkOut();
    }
}
