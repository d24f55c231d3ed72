namespace MultiCameraReview.Common
{
    /// <summary>
    /// A parser of library callbacks.
    /// </summary>
    public interface IParser
    {
        void UnLoad();
    }
}
