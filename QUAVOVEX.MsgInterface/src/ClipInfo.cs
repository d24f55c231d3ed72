using System;
using Lib.Common.Enum;
using Lib.Common.Time;
using Lib.LinXApi;

namespace QUAVOVEX.MsgInterface
{
    /// <summary>
    /// CreateTime：片段时间码生成时间。
    /// LtcIn：ClipEndTime-Duration
    /// UserTcIn:UserTc=LtcIn+86400*12,但考虑到CMX显示的结果不一样，于是多加一个字段记录计算的时间，该时间码需确认是否被系统认可。
    /// </summary>
    public class ClipInfo
    {
        /// <summary>
        /// The timecodes are passed both as TimeCode and as raw ulong values, and the constructor
        /// does not check that the two agree.
        /// </summary>
        public ClipInfo(string clipId, DateTime createTime, PrimaryTc primaryTc, TimeCode lTcIn, TimeCode userTcIn,
            uint shortInOffset, uint shortOutOffset, uint outOffset, string name, ClipTrainStatus clipTrainStatus,
            FrameRate frameRate, CodecType codecType, VideoFormat videoFormat, bool @lock, bool isGrowing,
            uint serverId, string keyword1, string keyword2, string keyword3, string keyword4, string keyword5,
            CameraPrefType cameraPref, CameraType camera, RatingType rating, ArchiveStatus archiveStatus,
            string umId, uint @in, int offsetTc, string lsmId, ulong ltcInValue, ulong userTcInValue,
            string varId, string materialId, bool isTwinRec)
        {
            ClipId = clipId;
            CreateTime = createTime;
            PrimaryTc = primaryTc;
            LTcIn = lTcIn;
            UserTcIn = userTcIn;
            ShortInOffset = shortInOffset;
            ShortOutOffset = shortOutOffset;
            OutOffset = outOffset;
            Name = name;
            ClipTrainStatus = clipTrainStatus;
            FrameRate = frameRate;
            CodecType = codecType;
            VideoFormat = videoFormat;
            Lock = @lock;
            IsGrowing = isGrowing;
            ServerId = serverId;
            Keyword1 = keyword1;
            Keyword2 = keyword2;
            Keyword3 = keyword3;
            Keyword4 = keyword4;
            Keyword5 = keyword5;
            CameraPref = cameraPref;
            Camera = camera;
            Rating = rating;
            ArchiveStatus = archiveStatus;
            UmId = umId;
            In = @in;
            OffsetTC = offsetTc;
            LtcInValue = ltcInValue;
            UserTcInValue = userTcInValue;

            // The raw lsmId string is wrapped in an LsmId when the clip is built; anything LsmId
            // rejects fails construction of the whole clip.
            LsmId = new LsmId(lsmId);

            VarId = varId;
            MaterialId = materialId;
            IsTwinRec = isTwinRec;
        }

        /// <summary>
        /// LtcIn+86400*12
        /// </summary>
        public int OffsetTC { get; private set; }

        public string UmId { get; private set; }

        /// <summary>
        /// "0" if none. 节目的真实ID
        /// </summary>
        public string VarId { get; private set; }

        /// <summary>
        /// Id of the Clip.
        /// </summary>
        public string ClipId { get; private set; }

        /// <summary>
        /// Creating time of the Clip.
        /// </summary>
        public DateTime CreateTime { get; private set; }

        /// <summary>
        /// PrimaryTc, used to calculate a few important params of Clip.
        /// </summary>
        public PrimaryTc PrimaryTc { get; private set; }


        public TimeCode LTcIn { get; private set; }

        /// <summary>
        /// UserTc = LTc + 86400 * 12, 转换时要规避掉与【24小时前时间码】对齐的操作,
        /// dropframe:00:00:00;00
        /// nondrop:00:00:00:00
        /// </summary>
        public TimeCode UserTcIn { get; private set; }


        /// <summary>
        /// Short In Offset. UserTcShortIn以UserTcIn为参照。
        /// </summary>
        public uint ShortInOffset { get; private set; }

        /// <summary>
        /// Short Out Offset.
        /// </summary>
        public uint ShortOutOffset { get; private set; }

        /// <summary>
        /// In, relative to LTc  如果是partial, 告诉用户该播出是从哪个时间码开始的
        /// If it is Partial, the difference is between LTcIn and In of the Clip(In <= Duration).
        /// </summary>
        public uint In { get; private set; }


        /// <summary>
        /// Out Offset.
        /// </summary>
        public uint OutOffset { get; private set; }

        /// <summary>
        /// Name of the Clip, max length is 128 chars.
        /// </summary>
        public string Name { get; private set; }


        /// <summary>
        /// ClipTrainStatus of the Clip.
        /// </summary>
        public ClipTrainStatus ClipTrainStatus { get; private set; }

        /// <summary>
        /// FrameRate of the Clip.
        /// </summary>
        public FrameRate FrameRate { get; private set; }

        /// <summary>
        /// CodecType of the Clip.
        /// </summary>
        public CodecType CodecType { get; private set; }


        /// <summary>
        /// VideoFormat of the Clip.
        /// </summary>
        public VideoFormat VideoFormat { get; private set; }

        /// <summary>
        /// Lock of the Clip, true for has been locked by user.
        /// </summary>
        public bool Lock { get; private set; }

        /// <summary>
        /// IsGrowing of the Clip, true for being recorded.
        /// </summary>
        public bool IsGrowing { get; private set; }


        /// <summary>
        /// Id of the server.
        /// </summary>
        public uint ServerId { get; private set; }

        /// <summary>
        /// Picks UserTcIn or LTcIn according to PrimaryTc; any other PrimaryTc value throws
        /// ArgumentOutOfRangeException, as do the other Primary* getters.
        /// </summary>
        public TimeCode PrimaryTcIn
        {
            get
            {
                switch (PrimaryTc)
                {
                    case PrimaryTc.UserTc:
                        return UserTcIn;
                    case PrimaryTc.LTc:
                        return LTcIn;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// LTcShortIn or UserTcShortIn From PrimaryTc of the Clip.
        /// </summary>
        public TimeCode PrimaryTcShortIn
        {
            get
            {
                switch (PrimaryTc)
                {
                    case PrimaryTc.UserTc:
                        return UserTcShortIn;
                    case PrimaryTc.LTc:
                        return LTcShortIn;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }


        /// <summary>
        /// LTcShortOut or UserTcShortOut From PrimaryTc of the Clip.
        /// </summary>
        public TimeCode PrimaryTcShortOut
        {
            get
            {
                switch (PrimaryTc)
                {
                    case PrimaryTc.UserTc:
                        return UserTcShortOut;
                    case PrimaryTc.LTc:
                        return LTcShortOut;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The out point on the chosen timecode, that is the In timecode plus OutOffset.
        /// </summary>
        public TimeCode PrimaryTcOut
        {
            get
            {
                switch (PrimaryTc)
                {
                    case PrimaryTc.UserTc:
                        return UserTcOut;
                    case PrimaryTc.LTc:
                        return LTcOut;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// LTcIn + ShortInOffset in Rec From the Clip.
        /// If ShortInOffset == 0, LtcShortIn is next to LTcIn.
        /// </summary>
        public TimeCode LTcShortIn => LTcIn.AddFields(ShortInOffset);

        /// <summary>
        /// LTcIn + ShortOutOffset in Rec From the Clip.
        /// </summary>
        public TimeCode LTcShortOut => LTcIn.AddFields(ShortOutOffset);

        /// <summary>
        /// LTcIn + OutOffset in Rec From the Clip.
        /// </summary>
        public TimeCode LTcOut => LTcIn.AddFields(OutOffset);

        /// <summary>
        /// UserTcIn + ShortInOffset in Rec From the Clip.
        /// </summary>
        public TimeCode UserTcShortIn => UserTcIn.AddFields(ShortInOffset);

        /// <summary>
        /// UserTcIn + ShortOutOffset in Rec From the Clip.
        /// </summary>
        public TimeCode UserTcShortOut => UserTcIn.AddFields(ShortOutOffset);

        /// <summary>
        /// UserTcIn + OutOffset in Rec From the Clip.
        /// </summary>
        public TimeCode UserTcOut => UserTcIn.AddFields(OutOffset);

        /// <summary>
        /// Duration is LTcShortOut - LTcShortIn.
        /// </summary>
        public TimeCodeSpan LTcShortSpan => LTcShortOut.SubtractTimeCode(LTcShortIn);

        /// <summary>
        /// Duration is UserTcShortOut - UserTcShortIn.
        /// </summary>
        public TimeCodeSpan UserTcShortSpan => UserTcShortOut.SubtractTimeCode(UserTcShortIn);


        /// <summary>
        /// LtcShortSpan or UserTcShortSpan
        /// </summary>
        public TimeCodeSpan PrimaryTcShortSpan
        {
            get
            {
                switch (PrimaryTc)
                {
                    case PrimaryTc.UserTc:
                        return UserTcShortSpan;
                    case PrimaryTc.LTc:
                        return LTcShortSpan;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }


        /// <summary>
        /// Keyword1 of the Clip, max length is 128 chars.
        /// </summary>
        public string Keyword1 { get; private set; }

        /// <summary>
        /// Keyword2 of the Clip, max length is 128 chars.
        /// </summary>
        public string Keyword2 { get; private set; }

        /// <summary>
        /// Keyword3 of the Clip, max length is 128 chars.
        /// </summary>
        public string Keyword3 { get; private set; }

        /// <summary>
        /// Keyword4 of the Clip, max length is 128 chars.
        /// </summary>
        public string Keyword4 { get; private set; }

        /// <summary>
        /// Keyword5 of the Clip, max length is 128 chars.
        /// </summary>
        public string Keyword5 { get; private set; }


        /// <summary>
        /// CameraPref of the Clip.
        /// </summary>
        public CameraPrefType CameraPref { get; private set; }


        /// <summary>
        /// Camera of the Clip.
        /// </summary>
        public CameraType Camera { get; private set; }


        /// <summary>
        /// Rating of the Clip.
        /// </summary>
        public RatingType Rating { get; private set; }

        /// <summary>
        /// 片段存储状态
        /// </summary>
        public ArchiveStatus ArchiveStatus { get; private set; }

        /// <summary>
        /// Built from the raw lsmId string in the constructor.
        /// </summary>
        public LsmId LsmId { get; private set; }


        /// <summary>
        /// the value of LTcIn
        /// </summary>
        public ulong LtcInValue { get; private set; }

        /// <summary>
        /// the value of UserTcIn
        /// </summary>
        public ulong UserTcInValue { get; private set; }

        public string MaterialId { get; private set; }

        public bool IsTwinRec { get; private set; }

        /// <summary>
        /// A clip counts as a plain clip only when its train status is Complet and it is not a twin
        /// recording.
        /// </summary>
        public bool IsClip => ClipTrainStatus == ClipTrainStatus.Complet && IsTwinRec == false;
    }
}
