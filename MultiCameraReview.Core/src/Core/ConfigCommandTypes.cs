namespace MultiCameraReview.Core.Core
{
    public enum ConfigCommandTypes
    {
        /// <summary>
        /// Command kinds, each value placed in its own hexadecimal digit.
        /// </summary>
        Ignore = 0x0001,
        Check = 0x0010,
        Load = 0x0100,
        Normal = 0x1000,
    }
}
