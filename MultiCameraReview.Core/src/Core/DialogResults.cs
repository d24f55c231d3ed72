namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// Possible dialog answers, with None first as the default value.
    /// </summary>
    public enum DialogResults
    {
        None,

        Yes,

        No,

        CHECK,

        IGNORE,

        LOAD
    }
}
