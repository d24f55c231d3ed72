namespace MultiCameraReview.Controls.ExternalDevice.ShuttleDevice
{
    /// <summary>
    /// Callback signature carrying event type, status, type and device number.
    /// </summary>
    public delegate void SHUTTLEEVENTPROC(uint eventtype, byte status, ushort type, ushort devno);
}
