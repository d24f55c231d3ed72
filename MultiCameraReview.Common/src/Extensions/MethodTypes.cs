namespace MultiCameraReview.Common.Extensions
{
    /// <summary>
    /// Window method types
    /// </summary>
    internal enum MethodTypes
    {
        /// <summary>
        /// Internal, so visible only inside this assembly. Load is 0.
        /// </summary>
        Load,
        Initialized
    }
}
