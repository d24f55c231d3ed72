namespace MultiCameraReview.Controls.ExternalDevice.ShuttleDevice
{
    /// <summary>
    /// Status is static and shared by all instances, so it is not in each struct's layout.
    /// </summary>
    public struct SHUTTLEEVENTSTR
    {
        public static byte Status;
        public uint Event;
        public ushort Type;
        public ushort DeviceNumber;
    }
}
