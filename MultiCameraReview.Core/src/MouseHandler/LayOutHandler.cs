namespace MultiCameraReview.Core.MouseHandler
{
    /// <summary>
    /// Mouse handler named by WrapperType.LayOut.
    /// </summary>
    public class LayOutHandler
    {
    }
}
