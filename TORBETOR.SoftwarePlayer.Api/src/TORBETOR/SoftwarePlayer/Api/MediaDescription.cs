/*
 * Describes one media item for data-contract transfer: file names and paths, format, identifiers,
 * timecodes, video and audio properties, session details, rating, keywords and size. Both the
 * constructor and Reset leave every field at a fixed default, so a reused instance can be cleared
 * instead of replaced.
 */
using System;
using System.Runtime.Serialization;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.SoftwarePlayer.Api
{
    [Serializable, DataContract]
    public class MediaDescription
    {
        /// <summary>
        /// Keywords is allocated before Reset because Reset writes Keywords[0] to [4]; in the other
        /// order Reset would throw a NullReferenceException. DataContractSerializer does not run
        /// constructors when it deserializes, so on a received object, members missing from the
        /// payload stay null or zero rather than taking these defaults.
        /// </summary>
        public MediaDescription()
        {
            Keywords = new string[5];
            Reset();
        }

        /// <summary>
        /// Reset fills the existing Keywords array and does not reallocate it. If a caller has set
        /// Keywords to null it throws NullReferenceException, and if the array is shorter than five
        /// it throws IndexOutOfRangeException.
        /// </summary>
        public void Reset()
        {
            Filename = Clipname = Path = XTGFullPath = "";
            FileFormat = FileFormatEnum.Unknown;
            UmID = VarID = LSMID = "";
            // PrimaryTc resets to 999 rather than 0.
            PrimaryTc = 999;
            TcIn = TcOut = 0;
            VideoCodec = VideoCodecEnum.Unknown;
            VideoDefinition = VideoDefinitionEnum.UNKNOWN;
            VideoSystem = VideoSystemEnum.SYS_UNDEFINED;
            VideoScanType = VideoScanTypeEnum.UNKNOWN;
            VideoAspectRatio = VideoAspectRatioEnum.Undefined;
            VideoBitRate = 0;
            VideoSSMSpeed = 1;
            // VideoDepth and AudioNbChannels reset to -1, VideoSSMSpeed resets to 1, and the other
            // numeric fields reset to 0.
            VideoDepth = -1;
            VideoType = VideoTypeEnum.Unknown;
            AudioCodec = AudioCodecEnum.Unkown;
            AudioNbChannels = -1;
            Duration = 0;
            // DateTime.MinValue stands for no session time or date.
            SessionTime = DateTime.MinValue;
            SessionDate = DateTime.MinValue;
            for (int i = 0; i < 5; i++)
            {
                Keywords[i] = "";
            }
            SessionName = "";
            SessionSport = "";
            SessionCompetition = "";
            SessionLevel = "";
            SessionLocation = "";
            SessionTeamA = "";
            SessionTeamB = "";
            Rating = 0;
            FullPath = "";
            XTGFullPath = "";
            VideoResol = VideoResolutionEnum.Undefined;
            Height = Width = 0;
            IsGrowing = false;
            ShortIn = ShortOut = 0;
            ShortInLTC = ShortOutLTC =0;
            ShortInUser = ShortOutUser = 0;
        }


        [DataMember]
        public string Filename { get; set; }
        [DataMember]
        public string Clipname { get; set; }
        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public FileFormatEnum FileFormat { get; set; }

        [DataMember]
        public string UmID { get; set; }
        [DataMember]
        public string VarID { get; set; }
        [DataMember]
        public string LSMID { get; set; }

        [DataMember]
        public uint PrimaryTc { get; set; }
        [DataMember]
        public ulong TcIn { get; set; }
        [DataMember]
        public ulong TcOut { get; set; }
        [DataMember]
        public ulong ShortIn { get; set; }
        [DataMember]
        public ulong ShortOut { get; set; }
        [DataMember]
        public ulong ShortInLTC { get; set; }
        [DataMember]
        public ulong ShortOutLTC { get; set; }
        [DataMember]
        public ulong ShortInUser { get; set; }
        [DataMember]
        public ulong ShortOutUser { get; set; }
        [DataMember]
        public ulong Duration { get; set; }

        [DataMember]
        public VideoCodecEnum VideoCodec { get; set; }
        [DataMember]
        public VideoDefinitionEnum VideoDefinition { get; set; }
        [DataMember]
        public VideoSystemEnum VideoSystem { get; set; }
        [DataMember]
        public VideoScanTypeEnum VideoScanType { get; set; }
        [DataMember]
        public VideoAspectRatioEnum VideoAspectRatio { get; set; }
        [DataMember]
        public int VideoBitRate { get; set; }
        [DataMember]
        public int VideoDepth { get; set; }
        [DataMember]
        public VideoTypeEnum VideoType { get; set; }
        [DataMember]
        public int VideoSSMSpeed { get; set; }
        
        [DataMember]
        public AudioCodecEnum AudioCodec { get; set; }
        [DataMember]
        public int AudioNbChannels { get; set; }

        [DataMember]
        public DateTime SessionTime { get; set; }
        [DataMember]
        public DateTime SessionDate { get; set; }

        [DataMember]
        public string SessionName { get; set; }
        [DataMember]
        public string SessionSport { get; set; }
        [DataMember]
        public string SessionCompetition { get; set; }
        [DataMember]
        public string SessionLevel { get; set; }
        [DataMember]
        public string SessionLocation { get; set; }
        [DataMember]
        public string SessionTeamA { get; set; }
        [DataMember]
        public string SessionTeamB { get; set; }

        [DataMember]
        public uint Rating { get; set; }
        /// <summary>
        /// The constructor creates five entries, but the setter accepts an array of any length,
        /// including null.
        /// </summary>
        [DataMember]
        public string[] Keywords { get; set; }

        [DataMember]
        public string FullPath { get; set; }
        [DataMember]
        public string XTGFullPath { get; set; }

        [DataMember]
        public VideoResolutionEnum VideoResol { get; set; }
        [DataMember]
        public int Height { get; set; }
        [DataMember]
        public int Width { get; set; }
            
        [DataMember]
        public bool IsGrowing { get; set; }
    }
}
