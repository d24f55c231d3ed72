namespace MultiCameraReview.DataModel.Monitoring
{
    /// <summary>
    /// A size on disk in megabytes.
    /// </summary>
    public struct FileSystemSize
    {
        public FileSystemSize(float value)
        {
            Value = value;
        }

        public float Value { get; private set; }

        public static explicit operator FileSystemSize(float value)
        {
            return new FileSystemSize(value);
        }

        public static FileSystemSize operator +(FileSystemSize a, FileSystemSize b)
        {
            return new FileSystemSize(a.Value + b.Value);
        }

        public static FileSystemSize operator -(FileSystemSize a, FileSystemSize b)
        {
            return new FileSystemSize(a.Value - b.Value);
        }
    }
}
