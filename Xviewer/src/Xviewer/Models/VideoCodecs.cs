namespace Xviewer
{
    using TORBETOR.SoftwarePlayer.Api.Enums;

    /// <summary>
    /// Video codecs the viewer tests for by name.
    /// </summary>
    public static class VideoCodecs
    {
        /// <summary>
        /// A WAV media has no video stream: its video codec reads as unknown.
        /// </summary>
        public const VideoCodecEnum WAV = VideoCodecEnum.Unknown;
    }
}
