namespace MultiCameraReview.DataModel.Channels
{
    public enum RecorderStatus
    {
        Inactive,
        Active
    }
}
