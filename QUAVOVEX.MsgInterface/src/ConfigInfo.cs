/*
 * Immutable snapshot of one device configuration: its id and name, whether it is the current one,
 * codec and video reference settings, bit rate, recorder, player and mono channel counts, video
 * standard, aspect, resolution and audio settings. Every value is set once by the constructor and
 * has only a private setter.
 */
using Lib.Common.Enum;

namespace QUAVOVEX.MsgInterface
{
    public class ConfigInfo
    {
        public ConfigInfo(bool isCurrent, uint configId, string name, CodecType codecType, CodecSubType codecSubType,
            VideoRefType videoRefType, uint bitRate, byte nbRecorder, byte nbPlayer, byte nbMonoChannel,
            VideoStandard videoStandard, Aspect aspect, VideoFormat resolution, bool audioStandard, uint nbAudio,
            AudioFormat audioFormat)
        {
            IsCurrent = isCurrent;
            ConfigId = configId;
            Name = name;
            CodecType = codecType;
            CodecSubType = codecSubType;
            VideoRefType = videoRefType;
            BitRate = bitRate;
            NbRecorder = nbRecorder;
            NbPlayer = nbPlayer;
            NbMonoChannel = nbMonoChannel;
            VideoStandard = videoStandard;
            Aspect = aspect;
            // The resolution parameter is stored in Resolution, but its type is VideoFormat.
            Resolution = resolution;
            AudioStandard = audioStandard;
            NbAudio = nbAudio;
            AudioFormat = audioFormat;
        }

        public bool IsCurrent { get; private set; }
        public uint ConfigId { get; private set; }
        public string Name { get; private set; }
        public CodecType CodecType { get; private set; }
        public CodecSubType CodecSubType { get; private set; }
        public VideoRefType VideoRefType { get; private set; }
        public uint BitRate { get; private set; }
        /// <summary>
        /// NbRecorder, NbPlayer and NbMonoChannel are bytes, so each count lies between 0 and 255.
        /// </summary>
        public byte NbRecorder { get; private set; }
        public byte NbPlayer { get; private set; }
        public byte NbMonoChannel { get; private set; }
        public VideoStandard VideoStandard { get; private set; }
        public Aspect Aspect { get; private set; }
        public VideoFormat Resolution { get; private set; }
        /// <summary>
        /// AudioStandard is a plain flag, unlike VideoStandard, which has its own type.
        /// </summary>
        public bool AudioStandard { get; private set; }
        /// <summary>
        /// NbAudio is an unsigned int, so it is never negative.
        /// </summary>
        public uint NbAudio { get; private set; }
        public AudioFormat AudioFormat { get; private set; }
    }
}
