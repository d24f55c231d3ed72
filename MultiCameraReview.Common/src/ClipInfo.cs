/*
 * Holds one logged clip as a bindable view model: its name, UMIDs, server and channel, in and out
 * timecodes, keywords and display state. Setting the in or out timecode recomputes a field-count
 * duration and calls a refresh handler that the owning storyboard supplies. Selection and program
 * flags are folded into a single Brushes value by a fixed priority. When a clip is made local, the
 * source channel and server are first copied into the Old fields, and the Ui names then switch to
 * them. The clip is also a drop target that only forwards drops from clips in the same storyboard
 * to ClipDragHandler.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using Lib.Common.Time;
using ObroRen;
using MultiCameraReview.Core.Core;
using System.Xml.Serialization;
using Lib.LinXApi;
using MultiCameraReview.Common.Extensions;
using ModeType = MultiCameraReview.Core.Core.ModeType;
using System.Diagnostics;
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MultiCameraReview.DataModel.Message;
using System.Windows;
using MultiCameraReview.Common.DragManager;
using MultiCameraReview.Core.Helper;
using Lib.Base;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// logged clip
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Name={UiChannelName};ClipGuid={ClipGuid};ChannelName={ChannelName};TcInTimeCode={TcInTimeCode};IsReview={IsReview};IsSelected:{IsSelected}")]
    public class ClipInfo : ObservableObject, IDropTarget
    {
        public string ServerIp;
        public string TrainId;
        public bool NeedGetKeyFrame;
        public UInt32 Filed;
        public byte ChannelId;
        public UInt32 SourceServerId;
        public string SourceServerName;
        public UInt32 DesServerId;

        /// <summary>
        /// The constructor allocates five slots; KeyWords and KeywordOpacity skip null or empty
        /// entries.
        /// </summary>
        public string[] KeywordArray;

        /// <summary>
        /// These Old values are a snapshot of the source channel and server, filled by
        /// CacheSourceClipInfo before MakeLocal is set. UiChannelName and UiServerName show them
        /// while MakeLocal is true.
        /// </summary>
        public byte OldChannelId;
        public string OldChannelName;
        public UInt32 OldSourceServerId;
        public string OldSourceServerName;
        public UInt32 OldDesServerId;

        /// <summary>
        /// The user aborted the clip while capturing.
        /// </summary>
        public bool Invalid;

        public int InsertElementPos;

        public LAL_VIDEOEFFECTTYPE VideoFxType;
        public UInt16 VideoFxDur;

        public int Page;   //页码
        public int PageIndex; //某页第几个
        public volatile bool AddToPL;
        public bool Created;
        public bool CreatedSuccess;
        public bool Edit;
        public bool EditPlItem;
        public int SbIndex;  //故事板索引
        public bool McrLoad; //是否从XML加载的

        public bool OverrideDefaultAutoName { get; set; }

        public float SuperlsmChannel;

        private string _keyFramePath;

        private double _keyFrameOpacity;

        private BrushType _brushes;

        private bool _outOnSameChannel;

        private bool _isSelected;

        private bool _isPgm1;

        private bool _isPgm2;
        private volatile bool _addToPlSuccess;
        private string _channelName;
        private bool _makeLocal;



        /// <summary>
        /// Each SoftwarePlayerEnabledChanged message pushes its State through the
        /// CanOpenInSoftwarePlayer setter, so the mode limit still applies. The constructor calls
        /// this once, before seeding the flag.
        /// </summary>
        public void RegisterMessage()
        {
            Messenger.Default.Register<SoftwarePlayerEnabledChanged>(this, (m) =>
            {
                CanOpenInSoftwarePlayer = m.State;
            });
        }


        private bool _canOpenInSoftwarePlayer = false;

        public bool CanOpenInSoftwarePlayer
        {
            get
            {
                return _canOpenInSoftwarePlayer;
            }

            set
            {
                // A true value is kept only in MultiCameraReview or Logging mode. For example, a
                // FeedbackList clip that receives true stays false. A false value always passes
                // through.
                if (value)
                    value = _mode == ModeType.MultiCameraReview || _mode == ModeType.Logging;

                if (_canOpenInSoftwarePlayer == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.CanOpenInSoftwarePlayer);
                _canOpenInSoftwarePlayer = value;
                RaisePropertyChanged(() => this.CanOpenInSoftwarePlayer);
            }
        }

        /// <summary>
        /// Flag to component that current mode is review.
        /// </summary>
        public bool IsReview { get; private set; }


        public bool HasNextClip { get; private set; }
        
        /// <summary>
        /// 本次添加一个剪辑的唯一标识
        /// </summary>
        public string ClipGuid { get; private set; }

        //当前剪辑添加到哪个故事板了
        public string StoryboardIdentifier { get; set; }


        private string _clipName;

        /// <summary>
        /// clipname
        /// </summary>
        public string ClipName
        {
            get
            {
                return _clipName;
            }
            set
            {
                // Equal values return early, so no change notification is raised.
                if (_clipName == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.ClipName);
                _clipName = value;
                RaisePropertyChanged(() => this.ClipName);
            }
        }




        private string _umid;

        /// <summary>
        /// The UMID of the clip.
        /// </summary>
        public string ClipUmid
        {
            get
            {
                return _umid;
            }

            set
            {
                if (_umid == value)
                {
                    return;
                }
                _umid = value;

                // TempUmid keeps the first UMID assigned while it is still null or empty, and
                // later ClipUmid changes leave it alone. This lets CheckMakeLocal match either the
                // earlier UMID or the current one. This setter raises no notification.
                if (_tempUmid.IsNullOrEmpty())
                {
                    _tempUmid = value;
                }
            }
        }


        private string _tempUmid;

        /// <summary>
        /// The UMID of the clip.
        /// </summary>
        public string TempUmid
        {
            get
            {
                return _tempUmid;
            }

            set
            {
                // The assignment is skipped only when the current value is non-null and equal; no
                // notification is raised.
                if ((_tempUmid != null) && (_tempUmid == value))
                {
                    return;
                }
                _tempUmid = value;
            }
        }

      

       
        /// <summary>
        /// channelname
        /// </summary>
        public string ChannelName
        {
            get
            {
                return _channelName;
            }
            set
            {
                if (_channelName == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.ChannelName);
                _channelName = value;
                RaisePropertyChanged(() => this.ChannelName);
                // UiChannelName is derived from ChannelName, so its binding is refreshed too.
                RaisePropertyChanged(() => this.UiChannelName);
            }
        }



        /// <summary>
        /// 是否在本地添加到故事板的
        /// </summary>
        public bool MakeLocal
        {
            get
            {
                return _makeLocal;

            }
            set
            {
                if (_makeLocal == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.MakeLocal);
                _makeLocal = value;
                RaisePropertyChanged(() => this.MakeLocal);

                // Both Ui names choose between current and Old values based on this flag, so both
                // are announced again.
                RaiseSrverOrChanelChanged();

            }
        }

        /// <summary>
        /// ui上的通道信息
        /// </summary>
        public string UiChannelName
        {
            get
            {
                // When MakeLocal is true, this shows the cached source channel with a suffix; for
                // example, OldChannelName "CAM3" gives "CAM3(LOC)". The Old fields must already be
                // filled, as CacheSourceClipInfo does.
                if (!MakeLocal)
                {
                    return ChannelName;
                }

                return OldChannelName + "(LOC)";




            }

        }

        /// <summary>
        /// ui上的服务器信息
        /// </summary>
        public string UiServerName
        {
            get
            {
                // The same switch as UiChannelName: OldSourceServerName is returned while
                // MakeLocal is true.
                if (!MakeLocal)
                {
                    return SourceServerName;
                }

                return OldSourceServerName;

            }

        }


        private uint _pos;
        public UInt32 Pos
        {
            get
            {
                return _pos;
            }
            set
            {
                // Every assignment notifies LSMID, the string built from Pos, rather than Pos
                // itself, even when the value is unchanged.
                _pos = value;
                RaisePropertyChanged(() => this.LSMID);
            }
        }

        /// <summary>
        /// clipduration
        /// </summary>
        public long Durtion { get; private set; }




        public bool AddToPLSuccess
        {
            get
            {
                return _addToPlSuccess;
            }
            set
            {
                _addToPlSuccess = value;

                // The callback runs on every assignment of true, even when the flag is already
                // true. The constructor assigns false, so it does not fire during construction.
                if (_addToPlSuccess && AfterAddToPLSuccessAction != null)
                {
                    AfterAddToPLSuccessAction();


                }
            }
        }




        public bool IsExternal { get; set; }

        /// <summary>
        /// Returns true when tc lies in the inclusive GBInTimeCode to GBOutTimeCode range and an
        /// out timecode is set. The GB bounds are plain properties, independent of TcIn and TcOut.
        /// </summary>
        public bool Contains(Lib.Common.Time.TimeCode tc)
        {
            return tc >= GBInTimeCode && _tcOutTimeCode.HasValue && tc <= GBOutTimeCode;
        }


        TimeCode _tcInTimeCode;
        public TimeCode TcInTimeCode
        {
            get { return _tcInTimeCode; }
            // There is no equality check: each assignment recomputes Durtion, notifies TcIn and
            // calls the storyboard refresh handler.
            set
            {
                _tcInTimeCode = value;
                // Durtion resets to 0 and is recomputed only when an out point exists, as the
                // total fields of TcOut minus the new TcIn.
                Durtion = 0;

                if (_tcOutTimeCode.HasValue)
                {
                    var mStandardInfo = new ServerStandardInfo();
                    ServerManager.GetServerStandardType(ref mStandardInfo);

                    var subtract = _tcOutTimeCode.Value.SubtractTimeCode(_tcInTimeCode);
                    Durtion = subtract.TotalFields;
                }

                RaisePropertyChanged(() => this.TcIn);

                RefreshStoryBoard();
            }
        }

        TimeCode? _tcOutTimeCode;
        public TimeCode? TcOutTimeCode
        {
            get { return _tcOutTimeCode; }
            set
            {
                // Nullable Equals treats two nulls as equal, so clearing an already cleared out
                // point does nothing.
                if (_tcOutTimeCode.Equals(value))
                {
                    return;
                }

                _tcOutTimeCode = value;
                RaisePropertyChanged(() => this.TcOut);
                Durtion = 0;
                if (_tcOutTimeCode.HasValue)
                {
                    var mStandardInfo = new ServerStandardInfo();
                    ServerManager.GetServerStandardType(ref mStandardInfo);

                    var subtract = _tcOutTimeCode.Value.SubtractTimeCode(_tcInTimeCode);

                    Durtion = subtract.TotalFields;
                }

                // The separator depends on whether an out point exists, so it is refreshed here
                // using the session's current mode.
                UpdateTimeSpliter(SessionManager.Instance.GetCurrentMode());

                KeyFrameOpacity = 1;

                RefreshStoryBoard();
            }
        }
        public TimeCode GBInTimeCode { get; set; }

        public TimeCode GBOutTimeCode { get; set; }

        [Description("KeyFramePath")]
        public string KeyFramePath
        {
            get
            {
                return _keyFramePath;
            }
            set
            {
                if (_keyFramePath == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.KeyFramePath);
                _keyFramePath = value;
                RaisePropertyChanged(() => this.KeyFramePath);
            }
        }

        [Description("KeyFrameOpacity")]
        public double KeyFrameOpacity
        {
            get
            {
                return _keyFrameOpacity;
            }
            set
            {
                if (_keyFrameOpacity == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.KeyFrameOpacity);
                _keyFrameOpacity = value;
                RaisePropertyChanged(() => this.KeyFrameOpacity);
            }
        }


        [Description("Brushes")]
        public BrushType Brushes
        {
            get
            {
                return _brushes;
            }
            private set
            {
                if (_brushes == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.Brushes);
                _brushes = value;
                RaisePropertyChanged(() => this.Brushes);
            }
        }

        /// <summary>
        /// Picks one brush by fixed priority: IsPgm1, then IsPgm2, then OutOnSameChannel, then
        /// IsSelected, otherwise Normal. For example, a selected clip that is also IsPgm2 shows
        /// GreenBrush.
        /// </summary>
        private void UpdateBrushes()
        {
            BrushType brushes;
            if (_isPgm1)
            {
                brushes = BrushType.RedBrush;
            }
            else if (_isPgm2)
            {
                brushes = BrushType.GreenBrush;
            }
            else if (_outOnSameChannel)
            {
                brushes = BrushType.BlueBrush;
            }
            else if (_isSelected)
            {
                brushes = BrushType.OrangeBrush;
            }
            else
            {
                brushes = BrushType.NormalBrush;
            }

            Brushes = brushes;
        }

        [Description("OutOnSameChannel")]
        public bool OutOnSameChannel
        {
            get
            {
                return _outOnSameChannel;
            }
            set
            {
                if (value == _outOnSameChannel)
                {
                    return;
                }
                RaisePropertyChanging(() => this.OutOnSameChannel);
                _outOnSameChannel = value;
                // The brush is recomputed between the changing and changed notifications, so
                // Brushes raises its own change inside them.
                UpdateBrushes();
                RaisePropertyChanged(() => this.OutOnSameChannel);
            }
        }
		
     
        [Description("IsSelected")]
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (value == _isSelected)
                {
                    return;
                }

                // Any selection change clears OutOnSameChannel directly, without its notification,
                // so the blue state is dropped before the brush is recomputed.
                _outOnSameChannel = false;

                RaisePropertyChanging(() => this.IsSelected);
                _isSelected = value;
                UpdateBrushes();
                RaisePropertyChanged(() => this.IsSelected);
            }
        }
     
        [Description("IsPgm1")]
        public bool IsPgm1
        {
            get
            {
                return _isPgm1;
            }
            set
            {
                if (value == _isPgm1)
                {
                    return;
                }
                RaisePropertyChanging(() => this.IsPgm1);
                _isPgm1 = value;
                UpdateBrushes();
                RaisePropertyChanged(() => this.IsPgm1);
            }
        }
      
        [Description("IsPgm2")]
        public bool IsPgm2
        {
            get
            {
                return _isPgm2;
            }
            set
            {
                if (value == _isPgm2)
                {
                    return;
                }
                RaisePropertyChanging(() => this.IsPgm2);
                _isPgm2 = value;
                UpdateBrushes();
                RaisePropertyChanged(() => this.IsPgm2);
            }
        }

        /// <summary>
        /// A clip counts as loaded when either program flag is set.
        /// </summary>
        public bool IsLoaded()
        {
            return _isPgm1 || _isPgm2;
        }

        private int _clipIndex;

        public int ClipIndex
        {
            get
            {
                return _clipIndex;
            }
            set
            {
                if (_clipIndex == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.ClipIndex);
                _clipIndex = value;
                RaisePropertyChanged(() => this.ClipIndex);
            }
        }

        private int _totalCount;

        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                if (_totalCount == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.TotalCount);
                _totalCount = value;
                RaisePropertyChanged(() => this.TotalCount);
            }
        }

        LAL_ARCHIVE_STATUS _archiveStatus = LAL_ARCHIVE_STATUS.Unchanged;

        public LAL_ARCHIVE_STATUS ArchiveStatus
        {
            get
            {
                return _archiveStatus;
            }
            set
            {
                if (_archiveStatus == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.ArchiveStatus);
                _archiveStatus = value;
                RaisePropertyChanged(() => this.ArchiveStatus);
            }
        }

      

        [Description("KeyWords")]
        public string KeyWords
        {
            get
            {
                // A null or zero-length array yields an empty string. Otherwise non-empty entries
                // are joined; for example, {"goal", null, "", "foul", null} gives "goal - foul".
                if ((KeywordArray != null) && (KeywordArray.Length != 0))
                {
                    var nonNullItems = KeywordArray.Where(x => !string.IsNullOrEmpty(x));
                    return string.Join(" - ", nonNullItems);
                }

        
                return string.Empty;
            }
        }

        public double KeywordOpacity
        {
            get
            {
                // The value is 0.6 when there are no keywords and full opacity otherwise.
                if (!string.IsNullOrEmpty(KeyWords))
                    return 1;
                return 0.6;
            }
        }

        bool _isVisibility = true;

        [Description("IsVisibility")]
        public bool IsVisibility
        {
            get
            {
                return _isVisibility;
            }
            set
            {
                if (_isVisibility == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.IsVisibility);
                _isVisibility = value;
                RaisePropertyChanged(() => this.IsVisibility);
            }
        }

        private bool _isDeleted;

        [Description("IsDeleted")]
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                if (_isDeleted == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.IsDeleted);
                _isDeleted = value;
                RaisePropertyChanged(() => this.IsDeleted);
            }
        }

        private ModeType _mode;

        string _timeSpliter;

        /// <summary>
        /// Uses name "MRClip", zero page and indexes, the default in timecode, an empty image path
        /// and storyboard identifier, and null server IP and train id.
        /// </summary>
        public ClipInfo(ModeType mode)
            : this(mode, "MRClip", 0, 0, default(TimeCode), 0, string.Empty, string.Empty, null, null)
        {
        }

        /// <summary>
        /// Order matters here. _mode is set before CanOpenInSoftwarePlayer is assigned, because
        /// that setter reads it. TcInTimeCode is set while no out point exists, so Durtion stays 0,
        /// and no refresh handler is attached yet.
        /// </summary>
        public ClipInfo(ModeType mode, string name, int page, int pageindex, TimeCode tcintimecode, int sbindex, string imagepath, string storyboardIdentifier, string serverIP = "", string trainid = "")
        {
            this._mode = mode;
            this.ClipName = name;
            this.TcInTimeCode = tcintimecode;
            this.Page = page;
            this.PageIndex = pageindex;
            this.SbIndex = sbindex;
            this.AddToPL = this.AddToPLSuccess = this.Edit = this.EditPlItem = this.Created = this.CreatedSuccess = false;
            this.KeyFramePath = imagepath;
            // Pos 0 makes LSMID empty and IsTrain true. _tempUmid is reset after ClipUmid, so
            // TempUmid starts empty whatever the ClipUmid setter did.
            this.SourceServerId = 0; this.DesServerId = 0; this.ChannelId = 0; this.Pos = 0; this.ClipUmid = ""; this._tempUmid = string.Empty;
            this.SuperlsmChannel = 1;
            this.VideoFxType = LAL_VIDEOEFFECTTYPE.LAL_VIDEOEFFECTTYPE_MIX;
            this.VideoFxDur = 20;
            // Each instance gets a new GUID as its identity; Drop compares GUIDs to ignore a clip
            // dropped on itself.
            ClipGuid = System.Guid.NewGuid().ToString();
            this.InvokeUpdateIsReview(false);
            this.InvokeUpdateHasNextValue(false);
            Invalid = false;
            KeywordArray = new string[5];
            InsertElementPos = -1;
            KeyFrameOpacity = 1;
            StoryboardIdentifier = storyboardIdentifier;
            UpdateTimeSpliter(SessionManager.Instance.GetCurrentMode());
            this.ArchorInfo = new ArchorInfo();
            this.ServerIp = serverIP;
            this.TrainId = trainid;

            // The clip subscribes first, then seeds the flag from the session's current setting
            // instead of waiting for the next message.
            RegisterMessage();
            CanOpenInSoftwarePlayer = SessionManager.Instance.GetSoftwarePlayerEnabled();


        }

        /// <summary>
        /// Returns true while Pos is 0, the same condition that makes LSMID empty.
        /// </summary>
        public bool IsTrain()
        {
            return Pos == 0;
        }

        public void UpdateTimeSpliter(ModeType mode)
        {
            // For example, Logging mode with an out point gives " - ", while FeedbackList mode or
            // a missing out point gives an empty separator.
            if (mode != ModeType.FeedbackList && TcOutTimeCode.HasValue)
                TimeSpliter = " - ";
            else
                TimeSpliter = "";
        }

        public override string ToString()
        {
            // The drop log message prints source and target through this.
            return ClipName;
        }

        public string TcIn
        {
            get
            {
                return TcInTimeCode.ToStringWithoutDateMax24Hour();
            }
        }

        public string TcOut
        {
            get
            {
                return TcOutTimeCode.HasValue ? TcOutTimeCode.Value.ToStringWithoutDateMax24Hour() : string.Empty;
            }
        }

        public string LSMID
        {
            get
            {
                // ChannelId is decoded as one byte with EncodingHelper.DefaultEncoding and
                // appended after Pos, which is zero-padded to at least three digits. For example,
                // Pos 7 gives "007" plus that text, Pos 1234 keeps all four digits, and Pos 0
                // returns an empty string.
                byte[] chid = new byte[] { (byte)ChannelId };
                string schid = Lib.Base.EncodingHelper.DefaultEncoding.GetString(chid);
                string spos;
                if (Pos == 0)
                {
                    spos = "";
                }
                else
                {
                    spos = string.Format("{0:D}", Pos).PadLeft(3, '0') + schid;
                }

                return spos; //LSM ID
            }
        }

        [Description("TimeSpliter")]
        public string TimeSpliter
        {
            get
            {
                return _timeSpliter;
            }
            set
            {
                if (_timeSpliter == value)
                {
                    return;
                }
                RaisePropertyChanging(() => this.TimeSpliter);
                _timeSpliter = value;
                RaisePropertyChanged(() => this.TimeSpliter);
            }
        }

        //拖慢折叠信息
        public ArchorInfo ArchorInfo
        {
            private set;
            get;
        }
        /// <summary>
        /// These public updaters only raise the flags to true; only the constructor sets them
        /// false.
        /// </summary>
        public void UpdateIsReview()
        {
            this.InvokeUpdateIsReview(true);
        }
        public void UpdateHasNextValue()
        {
            this.InvokeUpdateHasNextValue(true);
        }

        /// <summary>
        /// Synchronized locks this instance, so the two flag updates exclude each other across
        /// threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void InvokeUpdateHasNextValue(bool hasValue)
        {
            this.HasNextClip = hasValue;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void InvokeUpdateIsReview(bool isReview)
        {
            this.IsReview = isReview;
        }


        /// <summary>
        /// The owner sets this, and only the AddToPLSuccess setter reads it.
        /// </summary>
        public Action AfterAddToPLSuccessAction { private get; set; }

        #region keyword
        /// <summary>
        /// KeyWords and KeywordOpacity are computed from KeywordArray, a plain field that raises
        /// nothing, so call this after changing keywords.
        /// </summary>
        public void RaiseKeyWordChanged()
        {
            RaisePropertyChanged(() => this.KeyWords);
            RaisePropertyChanged(() => KeywordOpacity);
        }
        #endregion

        #region srverOrchanle
        public void RaiseSrverOrChanelChanged()
        {
            RaisePropertyChanged(() => this.UiChannelName);
            RaisePropertyChanged(() => this.UiServerName);
        }
        #endregion

        #region refreshstoryboard
        /// <summary>
        /// The owner supplies this handler; it is invoked whenever the in or out timecode is
        /// assigned. A null handler is simply skipped.
        /// </summary>
        public Action RefreshStoryBoardHandler
        {
            private get;
            set;
        }

        private void RefreshStoryBoard()
        {
            if(RefreshStoryBoardHandler != null)
            {
                RefreshStoryBoardHandler();
            }
        }

        #endregion

        /// <summary>
        /// Drop calls this with (source, target) when one clip is dropped onto another clip of the
        /// same storyboard.
        /// </summary>
        public Action<ClipInfo, ClipInfo> ClipDragHandler
        {
            private get;
            set;
        }

        /// <summary>
        /// Accepts a drag only when the data is a ClipInfo with the same StoryboardIdentifier,
        /// offering Copy or Move with a highlight adorner. Any other data gets no effect and is
        /// flagged to skip. Handled is set in every branch.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            var sourceItem = dropInfo.DragInfo.Data as ClipInfo;
            if (sourceItem != null)
            {
                //所在的故事板
                if (sourceItem.StoryboardIdentifier == this.StoryboardIdentifier)
                {
                    dropInfo.Effects = DragDropEffects.Copy | DragDropEffects.Move;
                    dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
                    dropInfo.IsSkipDrop = false;
                }
                else
                {
                    dropInfo.Effects = DragDropEffects.None;
                    dropInfo.IsSkipDrop = true;
                }

            }
            else
            {
                dropInfo.IsSkipDrop = true;
                dropInfo.Effects = DragDropEffects.None;
            }

            dropInfo.Handled = true;
        }

        /// <summary>
        /// Acts only for a ClipInfo from the same storyboard with a different ClipGuid and a
        /// handler set, so dropping a clip on itself is ignored. Drops from another storyboard are
        /// flagged to skip, and non-clip data is only marked handled.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            var sourceItem = dropInfo.DragInfo.Data as ClipInfo;
            if (sourceItem != null)
            {
                //所在的故事板
                if (sourceItem.StoryboardIdentifier == this.StoryboardIdentifier)
                {
                    if (sourceItem.ClipGuid != ClipGuid && ClipDragHandler != null)
                    {
                        LogWriter.Write(TraceEventType.Information, "ClipInfo::Do Drop From:{0} To:{1}", sourceItem, this);

                        ClipDragHandler(sourceItem, this);
                    }
                }
                else
                {
                    dropInfo.IsSkipDrop = true;
                }
            }

            dropInfo.Handled = true;
        }

    }
}
