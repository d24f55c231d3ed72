/*
 * Backs a WPF clip-information panel that shows a media file's technical details and timecodes and
 * lets the user edit its metadata and save it to an XML companion file. Messenger messages drive
 * most of its state. A media-description message caches the player's description and decides
 * whether export or editing is offered. A media-open message loads timecodes and the companion
 * file's write time, and short in/out, reset and end-of-growing messages update the rest. Editing
 * works on a separate temporary description: entering edit mode copies the committed values into
 * it, the Tmp properties and the IDataErrorInfo indexer edit and validate it, and a successful
 * save writes it to XML and then copies it back into the player's description.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

using Xviewer;
using TORBETOR.Player.WPF;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;
using Xviewer.Helper;
using Xviewer.Converters;
using Xviewer.Services;
using Xviewer.Metadata;
using TORBETOR.SoftwarePlayer.Provider.Helpers;
using Xviewer.Log;
using System.Globalization;

namespace Xviewer.ViewModels
{
    /// <summary>
    /// View model behind the clip-info panel. IDataErrorInfo lets bindings that ask for validation
    /// call the indexer below for each bound Tmp property, and that indexer is what sets the
    /// ok-flags that saving checks.
    /// </summary>
    public class MetadataViewModel : ViewModelBase, IDataErrorInfo
    {
        // Public
        public IPlayerController PlayerController { get; private set; }
        // Commands
        public ICommand EditMetadataCommand { get; set; }
        public ICommand SaveMetadataCommand { get; set; }
        public ICommand CancelMetadataCommand { get; set; }
        public ICommand ExportXmlCommand { get; set; }
        public ICommand ClearDatePicker { get; set; }
        public ICommand ClearTimePicker { get; set; }
        public ICommand CopyAllMetadataToClipboard { get; set; }
        public ICommand CopyTextBoxToClipboard { get; set; }

        /// <summary>
        /// Receives the view's context-menu event arguments as its parameter;
        /// ExecuteContextMenuOpening casts it to ContextMenuEventArgs.
        /// </summary>
        public ICommand ContextMenuOpeningCommand { get; set; }


        // Private
        private const string
            _timeMask = "--:--:--";
        /// <summary>
        /// Every confirmation and error message box in this class goes through this injected
        /// service.
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// mediaDescription is the committed description taken from the player controller.
        /// temporaryMediaDescription holds the values being edited and reaches the committed one
        /// only through FullCopy after a successful save.
        /// </summary>
        private MediaDescription
            mediaDescription,
            temporaryMediaDescription;

        /// <summary>
        /// The five ...OK flags are written only by the indexer and read together in
        /// IsSavingAuthorized. Each holds the result of the last validation of its field and starts
        /// false.
        /// </summary>
        private bool
            isEditing,
            isClipInfoVisible,
            isSSMIconVisible,
            isMetadataVisible,
            isLSMIDOK,
            isVarIDOK,
            isUmIDOK,
            isTimeOK,
            isDateOK;

        /// <summary>
        /// Write time of the XML companion file when it was last read. A different write time at
        /// save means the file changed on disk in the meantime.
        /// </summary>
        private DateTime _lastWriteTime;

        // Timecodes
        private ulong
            shortDuration = 0,
            inLTC = 0,
            outLTC = 0,
            inUser = 0,
            outUser = 0;

        private bool isNotEditingSpecialUmIDVarID = false;
        /// <summary>
        /// True when the read-only UmID/VarID display should show. The IsEditing setter sets it to
        /// the inverse of editing, and the ExportXmlVisibility setter sets it to "not editing and
        /// no export offered".
        /// </summary>
        public bool VisibleOnSimpleDisplayForUmIDVarID
        {
            get { return this.isNotEditingSpecialUmIDVarID; }
            set
            {
                if (this.isNotEditingSpecialUmIDVarID != value)
                {
                    this.isNotEditingSpecialUmIDVarID = value;
                    RaisePropertyChanged("VisibleOnSimpleDisplayForUmIDVarID");
                }
            }
        }

        /// <summary>
        /// Wires the view model to the messenger and builds its commands. The player controller
        /// supplies the media description and the timecodes used throughout.
        /// </summary>
        public MetadataViewModel(IPlayerController playerController, IDialogService dialogService, IMessenger messenger)
        {
            _dialogService = dialogService;
            this.PlayerController = playerController;
            // Assigning MessengerInstance before registering makes every Register and Send in this
            // class use the injected messenger.
            MessengerInstance = messenger;

            // Register for messages sender by the View and send by the app
            MessengerInstance.Register<MediaDescription>(this, MVVMLightMessagesEnum.STARTMEDIA, MessageMediaDescriptionReceived);
            // Each registration binds a message token to a handler. The boolean payloads of RESET
            // and ENDOFGROWINGDETECTED are ignored.
            MessengerInstance.Register<string>(this, MVVMLightMessagesEnum.NEWMEDIAOPEN, NewMediaOpen);
            MessengerInstance.Register<ulong>(this, MVVMLightMessagesEnum.NEWSHORTIN, NewShortInReceived);
            MessengerInstance.Register<ulong>(this, MVVMLightMessagesEnum.NEWSHORTOUT, NewShortOutReceived);
            MessengerInstance.Register<bool>(this, MVVMLightMessagesEnum.RESET, x => ResetGUI());
            MessengerInstance.Register<bool>(this, MVVMLightMessagesEnum.ENDOFGROWINGDETECTED, x => EndOfGrowingDetected());

            // Commands
            SaveMetadataCommand = new RelayCommand(ExecuteSaveMetadataCommand);
            CancelMetadataCommand = new RelayCommand(ExecuteCancelMetadataCommand);
            EditMetadataCommand = new RelayCommand(ExecuteEditMetadataCommand);
            ExportXmlCommand = new RelayCommand(ExecuteExportXmlCommand);
            ClearDatePicker = new RelayCommand(ExecuteClearDatePicker);
            ClearTimePicker = new RelayCommand(ExecuteClearTimePicker);
            // These three commands are enabled only while ViewModelsUtil.IsOpen returns true for
            // the player controller.
            CopyAllMetadataToClipboard = new RelayCommand(ExecuteCopyAllMetadataToClipboard, () => ViewModelsUtil.IsOpen(PlayerController));
            CopyTextBoxToClipboard = new RelayCommand<object>(x => ExecuteCopyTextBoxToClipboard(x), x => ViewModelsUtil.IsOpen(PlayerController));
            ContextMenuOpeningCommand = new RelayCommand<object>(ExecuteContextMenuOpening, x => ViewModelsUtil.IsOpen(PlayerController));

            // Created up front so the Tmp properties have an object to read and bind to before the
            // first edit.
            temporaryMediaDescription = new MediaDescription();

            IsClipInfoVisible = true;
            IsSSMIconVisible = false;
            IsMetadataVisible = true;

        }

        /// <summary>
        /// Not cached: each read goes to the player controller, so raising a change for
        /// "MediaDescription" makes bindings pick up whatever description the controller holds at
        /// that moment.
        /// </summary>
        public MediaDescription MediaDescription
        {
            get { return PlayerController.MediaDescription; }
        }


        // Min & Sec of last as-run
        public ulong ShortDuration
        {
            // Recomputed as ShortOut minus ShortIn whenever a description is received, re-read
            // after growing ends, or saved.
            get { return this.shortDuration; }
            set
            {
                if (this.shortDuration != value)
                {
                    this.shortDuration = value;
                    RaisePropertyChanged("ShortDuration");
                }
            }
        }

        // Short In LTC
        public ulong InLTC
        {
            // InLTC, OutLTC, InUser and OutUser are filled by NewMediaOpen from the player
            // controller and read by the clipboard report.
            get { return this.inLTC; }
            set
            {
                if (this.inLTC != value)
                {
                    this.inLTC = value;
                    RaisePropertyChanged("InLTC");
                }
            }
        }

        // Short Out LTC
        public ulong OutLTC
        {
            get { return this.outLTC; }
            set
            {
                if (this.outLTC != value)
                {
                    this.outLTC = value;
                    RaisePropertyChanged("OutLTC");
                }
            }
        }

        // Short In Time
        public ulong InUser
        {
            get { return this.inUser; }
            set
            {
                if (this.inUser != value)
                {
                    this.inUser = value;
                    RaisePropertyChanged("InUser");
                }
            }
        }

        // Short Out Time
        public ulong OutUser
        {
            get { return this.outUser; }
            set
            {
                if (this.outUser != value)
                {
                    this.outUser = value;
                    RaisePropertyChanged("OutUser");
                }
            }
        }



        #region Editing

        /// <summary>
        /// IsNotEditing
        /// </summary>
        public bool IsNotEditing
        {
            // Has no setter; the IsEditing setter raises its change notification together with its
            // own.
            get { return !this.isEditing; }
        }

        /// <summary>
        /// IsEditing
        /// </summary>
        public bool IsEditing
        {
            get { return this.isEditing; }
            set
            {
                // Runs only on a real change, so setting the same value twice neither copies nor
                // notifies again.
                if (this.isEditing != value)
                {
                    // The old value is kept for the typed change notifications raised below.
                    bool _wasEditing = this.isEditing;
                    // Update
                    this.isEditing = value;

                    // On entering edit mode, editable fields go through the Tmp setters and the
                    // rest is copied directly. Together they turn the temporary description into a
                    // full copy of the committed one, which overwrites anything left from a
                    // cancelled edit.
                    if (this.isEditing == true)
                    {
                        CopyEditableMembersIntoTmpProperties();
                        CopyUneditableMembers(this.mediaDescription, this.temporaryMediaDescription);
                    }

                    // The simple UmID/VarID display shows only outside edit mode.
                    this.VisibleOnSimpleDisplayForUmIDVarID = this.isEditing == false;

                    // RaisePropertyChanged
                    RaisePropertyChanged<Boolean>("IsEditing", _wasEditing, value, true);

                    // Update IsNotEditing
                    RaisePropertyChanged<Boolean>("IsNotEditing", !_wasEditing, !value);

                }
            }
        }

        /// <summary>
        /// CopyEditableMembersIntoTmpProperties
        /// </summary>
        private void CopyEditableMembersIntoTmpProperties()
        {
            // Goes through the Tmp setters so each one raises its own change notification. It
            // requires mediaDescription to be set, which happens when a media-description message
            // arrives.
            this.TmpClipname = this.mediaDescription.Clipname;
            this.TmpLSMID = this.mediaDescription.LSMID;
            this.TmpVarID = this.mediaDescription.VarID;
            this.TmpUmID = this.mediaDescription.UmID;

            // Session
            if (this.mediaDescription.SessionDate == DateTime.MinValue)
            {
                // With no session date, the stored time is ignored and both temporary values
                // become MinValue. This makes TmpSessionTimeStr show the mask, and the validator
                // treats that empty pair as valid.
                this.TmpSessionDate = this.TmpSessionTime = DateTime.MinValue;
            }
            else
            {
                // With a date present, both date and time are taken as stored.
                this.TmpSessionDate = this.mediaDescription.SessionDate;
                this.TmpSessionTime = this.mediaDescription.SessionTime;
            }

            this.TmpSessionName = this.mediaDescription.SessionName;
            this.TmpSessionSport = this.mediaDescription.SessionSport;
            this.TmpSessionCompetition = this.mediaDescription.SessionCompetition;
            this.TmpSessionLevel = this.mediaDescription.SessionLevel;
            this.TmpSessionLocation = this.mediaDescription.SessionLocation;
            this.TmpSessionTeamA = this.mediaDescription.SessionTeamA;
            this.TmpSessionTeamB = this.mediaDescription.SessionTeamB;
            // XT
            this.TmpRating = this.mediaDescription.Rating;
            // Assumes Keywords has at least five entries; only indexes 0 to 4 are exposed for
            // editing.
            this.TmpKeyword0 = this.mediaDescription.Keywords[0];
            this.TmpKeyword1 = this.mediaDescription.Keywords[1];
            this.TmpKeyword2 = this.mediaDescription.Keywords[2];
            this.TmpKeyword3 = this.mediaDescription.Keywords[3];
            this.TmpKeyword4 = this.mediaDescription.Keywords[4];
        }


        /// <summary>
        /// CopyUneditableMembers
        /// </summary>
        private void CopyUneditableMembers(MediaDescription fromDesc, MediaDescription toDesc)
        {
            // Copies file, format, timecode, short-point, video, audio and growing-state fields,
            // none of which the Tmp properties edit.
            toDesc.Filename = fromDesc.Filename;
            toDesc.Path = fromDesc.Path;
            toDesc.XTGFullPath = fromDesc.XTGFullPath;
            toDesc.FileFormat = fromDesc.FileFormat;
            toDesc.PrimaryTc = fromDesc.PrimaryTc;
            toDesc.TcIn = fromDesc.TcIn;
            toDesc.TcOut = fromDesc.TcOut;
            // These short-point values are also written by NewShortInReceived and
            // NewShortOutReceived. Entering edit mode runs this copy, so short points received
            // before IsEditing turns true are replaced by the committed ones.
            toDesc.ShortIn = fromDesc.ShortIn;
            toDesc.ShortOut = fromDesc.ShortOut;
            toDesc.ShortInLTC = fromDesc.ShortInLTC;
            toDesc.ShortOutLTC = fromDesc.ShortOutLTC;
            toDesc.ShortInUser = fromDesc.ShortInUser;
            toDesc.ShortOutUser = fromDesc.ShortOutUser;
            toDesc.Duration = fromDesc.Duration;
            toDesc.VideoCodec = fromDesc.VideoCodec;
            toDesc.VideoDefinition = fromDesc.VideoDefinition;
            toDesc.VideoSystem = fromDesc.VideoSystem;
            toDesc.VideoScanType = fromDesc.VideoScanType;
            toDesc.VideoAspectRatio = fromDesc.VideoAspectRatio;
            toDesc.VideoBitRate = fromDesc.VideoBitRate;
            toDesc.VideoDepth = fromDesc.VideoDepth;
            toDesc.VideoType = fromDesc.VideoType;
            toDesc.VideoSSMSpeed = fromDesc.VideoSSMSpeed;
            toDesc.AudioCodec = fromDesc.AudioCodec;
            toDesc.AudioNbChannels = fromDesc.AudioNbChannels;
            toDesc.FullPath = fromDesc.FullPath;
            toDesc.VideoResol = fromDesc.VideoResol;
            toDesc.Height = fromDesc.Height;
            toDesc.Width = fromDesc.Width;
            toDesc.IsGrowing = fromDesc.IsGrowing;
        }


        /// <summary>
        /// FullCopy
        /// </summary>
        private void FullCopy(MediaDescription fromDesc, MediaDescription toDesc)
        {
            // The uneditable part is copied first and the editable fields after it, so toDesc ends
            // up matching fromDesc field by field.
            this.CopyUneditableMembers(fromDesc, toDesc);

            toDesc.Clipname = fromDesc.Clipname;
            toDesc.LSMID = fromDesc.LSMID;
            toDesc.UmID = fromDesc.UmID;
            toDesc.VarID = fromDesc.VarID;
            // Session
            toDesc.SessionTime = fromDesc.SessionTime;
            toDesc.SessionDate = fromDesc.SessionDate;
            toDesc.SessionName = fromDesc.SessionName;
            toDesc.SessionSport = fromDesc.SessionSport;
            toDesc.SessionCompetition = fromDesc.SessionCompetition;
            toDesc.SessionLevel = fromDesc.SessionLevel;
            toDesc.SessionLocation = fromDesc.SessionLocation;
            toDesc.SessionTeamA = fromDesc.SessionTeamA;
            toDesc.SessionTeamB = fromDesc.SessionTeamB;
            // XT
            toDesc.Rating = fromDesc.Rating;
            // The loop runs over fromDesc's keyword count, so toDesc.Keywords must be at least
            // that long.
            for (int i = 0; i < fromDesc.Keywords.Length; i++)
            {
                toDesc.Keywords[i] = fromDesc.Keywords[i];
            }
        }

        #endregion


        #region GUI

        /// <summary>
        /// IsSSMIconVisible
        /// </summary>
        public bool IsSSMIconVisible
        {
            // Set from the media description: true when VideoSSMSpeed is greater than 1, false on
            // reset.
            get { return this.isSSMIconVisible; }
            set
            {
                if (this.isSSMIconVisible != value)
                {
                    this.isSSMIconVisible = value;
                    RaisePropertyChanged("IsSSMIconVisible");
                }
            }
        }

        /// <summary>
        /// IsClipInfoVisible
        /// </summary>
        public bool IsClipInfoVisible
        {
            // Starts true in the constructor; nothing else in this class changes it.
            get { return this.isClipInfoVisible; }
            set
            {
                if (this.isClipInfoVisible != value)
                {
                    this.isClipInfoVisible = value;
                    RaisePropertyChanged("IsClipInfoVisible");
                }
            }
        }

        /// <summary>
        /// IsMetadataVisible
        /// </summary>
        public bool IsMetadataVisible
        {
            // Starts true in the constructor; nothing else in this class changes it.
            get { return this.isMetadataVisible; }
            set
            {
                if (this.isMetadataVisible != value)
                {
                    this.isMetadataVisible = value;
                    RaisePropertyChanged("IsMetadataVisible");
                }
            }
        }

        #endregion

        #region Metadata

        // Presentation
        public string TmpClipname
        {
            // Each Tmp property reads and writes temporaryMediaDescription directly, never the
            // committed description. It raises a change only when the value differs.
            get { return this.temporaryMediaDescription.Clipname; }
            set
            {
                if (this.temporaryMediaDescription.Clipname != value)
                {
                    this.temporaryMediaDescription.Clipname = value;
                    RaisePropertyChanged("TmpClipname");
                }
            }
        }

        // Technical Details

        public string TmpLSMID
        {
            // Checked by ValidateLSMID, which may write back a zero-padded form through this
            // setter.
            get { return this.temporaryMediaDescription.LSMID; }
            set
            {
                if (this.temporaryMediaDescription.LSMID != value)
                {
                    this.temporaryMediaDescription.LSMID = value;
                    RaisePropertyChanged("TmpLSMID");
                }
            }
        }


        public string TmpUmID
        {
            // Checked by ValidateUmID through the indexer.
            get { return temporaryMediaDescription.UmID; }
            set
            {
                if (temporaryMediaDescription.UmID != value)
                {
                    temporaryMediaDescription.UmID = value;
                    RaisePropertyChanged("TmpUmID");
                }
            }
        }

        public string TmpVarID
        {
            // Checked by ValidateVarID through the indexer.
            get { return temporaryMediaDescription.VarID; }
            set
            {
                if (temporaryMediaDescription.VarID != value)
                {
                    temporaryMediaDescription.VarID = value;
                    RaisePropertyChanged("TmpVarID");
                }
            }
        }


        // Session
        public String TmpSessionTimeStr
        {
            // The text the user edits for the session time; the mask "--:--:--" means no time. It
            // lives in its own field rather than in the temporary description, and
            // ValidateSessionTimeStr parses it back into SessionTime.
            get { return this.tmpSessionTimeStr; }
            set
            {
                if (this.tmpSessionTimeStr != value)
                {
                    this.tmpSessionTimeStr = value;
                    RaisePropertyChanged("TmpSessionTimeStr");
                }
            }
        }
        public DateTime TmpSessionTime
        {
            // Writing the time also rewrites its text form: 14:05:09 becomes "14:05:09" and
            // MinValue becomes the mask. There is no equality check and no notification for
            // TmpSessionTime itself; the notification comes from TmpSessionTimeStr.
            get { return this.temporaryMediaDescription.SessionTime; }
            set
            {
                this.temporaryMediaDescription.SessionTime = value;
                if (this.temporaryMediaDescription.SessionTime != DateTime.MinValue)
                {
                    // InvariantCulture and "HH:mm:ss" match the exact parse in
                    // ValidateSessionTimeStr, so the round trip stays stable.
                    TmpSessionTimeStr = value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                }
                else
                {
                    TmpSessionTimeStr = _timeMask;
                }
            }
        }

        public DateTime TmpSessionDate
        {
            // Raises a change on every set, even when unchanged, so the date is re-validated each
            // time. MinValue stands for "no date".
            get { return this.temporaryMediaDescription.SessionDate; }
            set
            {
                this.temporaryMediaDescription.SessionDate = value;
                RaisePropertyChanged("TmpSessionDate");
            }
        }

        public string TmpSessionName
        {
            get { return this.temporaryMediaDescription.SessionName; }
            set
            {
                if (this.temporaryMediaDescription.SessionName != value)
                {
                    this.temporaryMediaDescription.SessionName = value;
                    RaisePropertyChanged("TmpSessionName");
                }
            }
        }

        public string TmpSessionSport
        {
            get { return this.temporaryMediaDescription.SessionSport; }
            set
            {
                if (this.temporaryMediaDescription.SessionSport != value)
                {
                    this.temporaryMediaDescription.SessionSport = value;
                    RaisePropertyChanged("TmpSessionSport");
                }
            }
        }

        public string TmpSessionCompetition
        {
            get { return this.temporaryMediaDescription.SessionCompetition; }
            set
            {
                if (this.temporaryMediaDescription.SessionCompetition != value)
                {
                    this.temporaryMediaDescription.SessionCompetition = value;
                    RaisePropertyChanged("TmpSessionCompetition");
                }
            }
        }

        public string TmpSessionLevel
        {
            get { return this.temporaryMediaDescription.SessionLevel; }
            set
            {
                if (this.temporaryMediaDescription.SessionLevel != value)
                {
                    this.temporaryMediaDescription.SessionLevel = value;
                    RaisePropertyChanged("TmpSessionLevel");
                }
            }
        }

        public string TmpSessionLocation
        {
            get { return this.temporaryMediaDescription.SessionLocation; }
            set
            {
                if (this.temporaryMediaDescription.SessionLocation != value)
                {
                    this.temporaryMediaDescription.SessionLocation = value;
                    RaisePropertyChanged("TmpSessionLocation");
                }
            }
        }

        public string TmpSessionTeamA
        {
            get { return this.temporaryMediaDescription.SessionTeamA; }
            set
            {
                if (this.temporaryMediaDescription.SessionTeamA != value)
                {
                    this.temporaryMediaDescription.SessionTeamA = value;
                    RaisePropertyChanged("TmpSessionTeamA");
                }
            }
        }

        public string TmpSessionTeamB
        {
            get { return this.temporaryMediaDescription.SessionTeamB; }
            set
            {
                if (this.temporaryMediaDescription.SessionTeamB != value)
                {
                    this.temporaryMediaDescription.SessionTeamB = value;
                    RaisePropertyChanged("TmpSessionTeamB");
                }
            }
        }

        // XT
        public uint TmpRating
        {
            // Number of stars; the clipboard report prints one "* " per point.
            get { return this.temporaryMediaDescription.Rating; }
            set
            {
                if (this.temporaryMediaDescription.Rating != value)
                {
                    this.temporaryMediaDescription.Rating = value;
                    RaisePropertyChanged("TmpRating");
                }
            }
        }

        public string TmpKeyword0
        {
            // TmpKeyword0 to TmpKeyword4 map one-to-one to Keywords indexes 0 to 4.
            get { return this.temporaryMediaDescription.Keywords[0]; }
            set
            {
                if (this.temporaryMediaDescription.Keywords[0] != value)
                {
                    this.temporaryMediaDescription.Keywords[0] = value;
                    RaisePropertyChanged("TmpKeyword0");
                }
            }
        }

        public string TmpKeyword1
        {
            get { return this.temporaryMediaDescription.Keywords[1]; }
            set
            {
                if (this.temporaryMediaDescription.Keywords[1] != value)
                {
                    this.temporaryMediaDescription.Keywords[1] = value;
                    RaisePropertyChanged("TmpKeyword1");
                }
            }
        }

        public string TmpKeyword2
        {
            get { return this.temporaryMediaDescription.Keywords[2]; }
            set
            {
                if (this.temporaryMediaDescription.Keywords[2] != value)
                {
                    this.temporaryMediaDescription.Keywords[2] = value;
                    RaisePropertyChanged("TmpKeyword2");
                }
            }
        }

        public string TmpKeyword3
        {
            get { return this.temporaryMediaDescription.Keywords[3]; }
            set
            {
                if (this.temporaryMediaDescription.Keywords[3] != value)
                {
                    this.temporaryMediaDescription.Keywords[3] = value;
                    RaisePropertyChanged("TmpKeyword3");
                }
            }
        }

        public string TmpKeyword4
        {
            get { return this.temporaryMediaDescription.Keywords[4]; }
            set
            {
                if (this.temporaryMediaDescription.Keywords[4] != value)
                {
                    this.temporaryMediaDescription.Keywords[4] = value;
                    RaisePropertyChanged("TmpKeyword4");
                }
            }
        }

        #endregion

        #region Scanner

        /// <summary>
        /// IsVideoAvailable
        /// This property turn on/off the xviewer scanner in edit clip info panel
        /// </summary>
        public bool IsVideoAvailable
        {
            // Set by NewMediaOpen: false for WAV media, true otherwise.
            get { return _isVideoAvailable; }
            set
            {
                if (_isVideoAvailable != value)
                {
                    _isVideoAvailable = value;
                    RaisePropertyChanged("IsVideoAvailable");
                }
            }
        }


        #endregion


        #region Export XML
        /// <summary>
        /// Backing field for ExportXmlVisibility; the setter decides what actually gets stored.
        /// </summary>
        private bool exportXmlVisibility = false;
        /// <summary>
        /// Visibility of export
        /// </summary>
        public bool ExportXmlVisibility
        {
            get { return exportXmlVisibility; }
            set
            {
                // Export is forced off for a basic license, an empty FullPath or XT media,
                // whatever value is assigned. Only otherwise is the assigned value kept.
                if (App.licenseType == App.LicenseType.basic
                   || (string.IsNullOrEmpty(MediaDescription.FullPath)
                   || Generic.IsXtMedia(MediaDescription.FullPath)))
                {
                    exportXmlVisibility = false;
                }
                else
                {
                    exportXmlVisibility = value;
                }

                // Raised on every set, even when unchanged.
                RaisePropertyChanged("ExportXmlVisibility");
                // After each set, the simple UmID/VarID display shows only when not editing and
                // export is not offered.
                VisibleOnSimpleDisplayForUmIDVarID = this.isEditing == false && this.exportXmlVisibility == false;
            }
        }
        /// <summary>
        /// Backing field for IsEditableMetadata; the setter decides what actually gets stored.
        /// </summary>
        private bool isEditableMetadata = false;
        /// <summary>
        /// Visibility of metadata edition
        /// </summary>
        public bool IsEditableMetadata
        {
            get { return this.isEditableMetadata; }
            set
            {
                // Same gate as export, plus a growing file. It reads this.mediaDescription, so a
                // description must have been received before this is set.
                if (App.licenseType == App.LicenseType.basic
                    || this.mediaDescription.IsGrowing
                    || (string.IsNullOrEmpty(MediaDescription.FullPath)
                    || Generic.IsXtMedia(MediaDescription.FullPath)))
                {
                    this.isEditableMetadata = false;
                }
                else
                {
                    this.isEditableMetadata = value;
                }
                // Raised on every set. ExecuteCancelMetadataCommand and ExecuteEditMetadataCommand
                // also raise it directly so bound controls re-read it.
                RaisePropertyChanged("IsEditableMetadata");
            }
        }

        #endregion



        /// <summary>
        /// Clears the controller's description in place, zeros every timecode, hides export,
        /// editing and the SSM icon, and leaves edit mode last.
        /// </summary>
        void ResetGUI()
        {
            // Reset Media Description
            MediaDescription.Reset();
            // Reset changes the object in place, so bindings must be told to re-read it.
            RaisePropertyChanged("MediaDescription");

            // Timecodes
            OutLTC = InLTC = OutUser = InUser = ShortDuration = 0;

            // Buttons
            IsEditableMetadata = false;
            // The setter's gate reads MediaDescription.FullPath, which has just been reset.
            ExportXmlVisibility = false;
            IsSSMIconVisible = false;

            // Leaving edit mode is done last. Because the new value is false, no copy into the
            // temporary description runs.
            IsEditing = false;
        }


        /// <summary>
        /// Reads the indexer for each of the five checked fields, which recomputes their flags
        /// without the view, then applies the same checks as IsSavingAuthorized. The returned
        /// messages are discarded.
        /// </summary>
        bool IsSavingAuthorizedUT(DateTime currentWriteTime)
        {
            string unused;
            unused = this["TmpSessionTimeStr"];
            unused = this["TmpSessionDate"];
            unused = this["TmpLSMID"];
            unused = this["TmpUmID"];
            unused = this["TmpVarID"];
            return IsSavingAuthorized(currentWriteTime);
        }

        /// <summary>
        /// IsSavingAuthorized
        /// </summary>
        /// <returns></returns>
        bool IsSavingAuthorized(DateTime currentWriteTime)
        {
            // All five flags must be true from their last validation. A field that was never
            // validated still has its default false and blocks saving.
            if (isLSMIDOK && isDateOK && isTimeOK && isVarIDOK && isUmIDOK)
            {
                // Compares the current write time with the one recorded when editing started or
                // the media opened; equal means no outside change.
                if (currentWriteTime != _lastWriteTime)
                {
                    CLog.Log.AddLog("The xml metadata file has been modified by another application...");
                    // Answering No cancels editing and refuses the save. Any other answer falls
                    // through to true, and the save then overwrites the file.
                    if (_dialogService.Show("The xml metadata file has been modified by another application."
                        + Environment.NewLine + "Do you want to overwrite it? ", "Warning", System.Windows.MessageBoxImage.Exclamation, MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        CLog.Log.AddLog("Overwritten.");
                        ExecuteCancelMetadataCommand();
                        return false;
                    }
                }
                return true;
            }

            // Reached when any validation flag is false.
            CLog.Log.AddError("Please correct highlighted red fields before saving...");
            _dialogService.Show("Please correct highlighted red fields before saving...", "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
            return false;
        }


        /// <summary>
        /// ExecuteContextMenuOpening
        /// </summary>
        void ExecuteContextMenuOpening(object e)
        {
            // While editing, the event is marked handled so the context menu does not open.
            if (this.isEditing == true)
            {
                ((ContextMenuEventArgs)e).Handled = true;
            }
        }

        void ExecuteCopyTextBoxToClipboard(object e)
        {
            // The command parameter is expected to be the TextBox whose text is copied.
            TextBox t = e as TextBox;
            Clipboard.SetText(t.Text);
        }

        /// <summary>
        /// ExecuteCopyAllMetadataToClipboard
        /// </summary>
        void ExecuteCopyAllMetadataToClipboard()
        {
            // Builds a plain-text report of the committed values, not unsaved edits, with CRLF
            // line ends, and puts it on the clipboard.
            CLog.Log.AddLog("Copy all to clipboard");
            StringBuilder sb = new StringBuilder();

            sb.Append("ClipInfo\r\n");
            sb.Append("========\r\n");

            sb.Append("\r\nFile\r\n");
            sb.Append("----\r\n");
            sb.Append("File Name:      " + this.mediaDescription.Filename + "\r\n");
            sb.Append("Path:           " + this.mediaDescription.Path + "\r\n");
            // The enum fields are turned into display text by the converter classes.
            sb.Append("File Format:    " + FileFormatConverter.ToString(this.mediaDescription.FileFormat) + "\r\n");

            sb.Append("\r\nVideo\r\n");
            sb.Append("-----\r\n");
            sb.Append("Codec:          " + VideoCodecConverter.ToString(this.mediaDescription.VideoCodec) + "\r\n");
            sb.Append("Definition:     " + VideoDefinitionConverter.ToString(this.mediaDescription.VideoDefinition) + "\r\n");
            // The same VideoSystem value is rendered twice: with format "Std" for the standard
            // line and with an empty format for the frame-rate line.
            sb.Append("Video Std:      " + VideoSystemConverter.ToString(this.PlayerController, this.mediaDescription.VideoSystem, "Std") + "\r\n");
            sb.Append("Frame Rate:     " + VideoSystemConverter.ToString(this.PlayerController, this.mediaDescription.VideoSystem, "") + "\r\n");
            sb.Append("Scan Type:      " + VideoScanTypeConverter.ToString(this.mediaDescription.VideoScanType) + "\r\n");
            sb.Append("Aspect Ratio:   " + VideoAspectRatioConverter.ToString(this.mediaDescription.VideoAspectRatio) + "\r\n");
            sb.Append("BitRate:        " + this.mediaDescription.VideoBitRate + " Mbps" + "\r\n");
            sb.Append("Depth:          " + this.mediaDescription.VideoDepth + " bits" + "\r\n");
            sb.Append("Type:           " + VideoTypeConverter.ToString(this.mediaDescription.VideoType) + "\r\n");

            sb.Append("\r\nAudio\r\n");
            sb.Append("-----\r\n");
            sb.Append("Codec:          " + AudioCodecConverter.ToString(this.mediaDescription.AudioCodec) + "\r\n");
            sb.Append("Tracks:         " + this.mediaDescription.AudioNbChannels.ToString() + "\r\n");

            // PrimaryTc 0 gives "LTC" and 1 gives "User". Any other value leaves the entry blank.
            string primTc = "";
            switch (this.mediaDescription.PrimaryTc)
            {
                case 0:
                    primTc = "LTC";
                    break;
                case 1:
                    primTc = "User";
                    break;
            }
            sb.Append("\r\nTimecode\r\n");
            sb.Append("--------\r\n");
            sb.Append("Primary:        " + primTc + "\r\n");
            // Clip in/out come from the view-model fields filled at media open, and short points
            // come from the description. The LTC and User lines use the "FullTimeCode" format,
            // while the primary lines use the empty format.
            sb.Append("In LTC:         " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.InLTC, "FullTimeCode") + "\r\n");
            sb.Append("Short In LTC:   " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.ShortInLTC, "FullTimeCode") + "\r\n");
            sb.Append("Short Out LTC:  " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.ShortOutLTC, "FullTimeCode") + "\r\n");
            sb.Append("Out LTC:        " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.OutLTC, "FullTimeCode") + "\r\n");
            sb.Append("In User:        " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.InUser, "FullTimeCode") + "\r\n");
            sb.Append("Short In User:  " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.ShortInUser, "FullTimeCode") + "\r\n");
            sb.Append("Short Out User: " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.ShortOutUser, "FullTimeCode") + "\r\n");
            sb.Append("Out User:       " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.OutUser, "FullTimeCode") + "\r\n");
            sb.Append("TC In:          " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.TcIn, "") + "\r\n");
            sb.Append("Short In:       " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.ShortIn, "") + "\r\n");
            sb.Append("Short Out:      " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.ShortOut, "") + "\r\n");
            sb.Append("TC Out:         " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.TcOut, "") + "\r\n");
            sb.Append("Duration:       " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.ShortDuration, "") + "\r\n");

            sb.Append("\r\nMetadata\r\n");
            sb.Append("========\r\n");
            sb.Append("\r\nClip\r\n");
            sb.Append("----\r\n");
            sb.Append("Clip Name:      " + this.mediaDescription.Clipname + "\r\n");
            sb.Append("LsmID:          " + this.mediaDescription.LSMID + "\r\n");
            sb.Append("UmID:           " + this.mediaDescription.UmID + "\r\n");
            sb.Append("VarID:          " + this.mediaDescription.VarID + "\r\n");

            sb.Append("\r\nSession\r\n");
            sb.Append("-------\r\n");
            // Session time and date go through the same converter with the "CTime" and "CDate"
            // formats.
            sb.Append("Time:           " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.SessionTime, "CTime") + "\r\n");
            sb.Append("Date:           " + TimecodeConverter.ConvertFromTcToString(this.PlayerController, this, this.mediaDescription.SessionDate, "CDate") + "\r\n");
            sb.Append("Name:           " + this.mediaDescription.SessionName + "\r\n");
            sb.Append("Sport:          " + this.mediaDescription.SessionSport + "\r\n");
            sb.Append("Competition:    " + this.mediaDescription.SessionCompetition + "\r\n");
            sb.Append("Level:          " + this.mediaDescription.SessionLevel + "\r\n");
            sb.Append("Location:       " + this.mediaDescription.SessionLocation + "\r\n");
            sb.Append("Team A:         " + this.mediaDescription.SessionTeamA + "\r\n");
            sb.Append("Team B:         " + this.mediaDescription.SessionTeamB + "\r\n");

            // One "* " per rating point: a rating of 3 gives "* * * " and 0 gives an empty string.
            string rating = "";
            for (int rt = 0; rt < this.mediaDescription.Rating; rt++)
            {
                rating += "* ";
            }

            sb.Append("\r\nXT Data\r\n");
            sb.Append("-------\r\n");
            sb.Append("Rating:         " + rating + "\r\n");
            // One line per keyword slot, for example "Keywords[2]:    value".
            for (int k = 0; k < this.mediaDescription.Keywords.Length; k++)
            {
                sb.Append("Keywords[" + k.ToString() + "]:    " + this.mediaDescription.Keywords[k] + "\r\n");
            }

            System.Windows.Clipboard.SetText(sb.ToString());
        }

        #region ClearControl

        /// <summary>
        /// Clears the date, then re-raises TmpSessionTimeStr because whether the time is valid
        /// depends on whether a date is set.
        /// </summary>
        void ExecuteClearDatePicker()
        {
            this.TmpSessionDate = DateTime.MinValue;
            RaisePropertyChanged("TmpSessionTimeStr");
        }

        /// <summary>
        /// Clearing through TmpSessionTime also resets the text to the mask. TmpSessionDate is
        /// re-raised so a date left without a time is checked again, and that check in turn
        /// re-raises the time.
        /// </summary>
        void ExecuteClearTimePicker()
        {
            this.TmpSessionTime = DateTime.MinValue;
            RaisePropertyChanged("TmpSessionDate");
        }

        #endregion



        #region Save, Cancel Edit, Export, (Edit)

        /// <summary>
        /// ExecuteSaveMetadataCommand
        /// </summary>
        void ExecuteSaveMetadataCommand()
        {
            // Order matters: validate and check the write time, write the temporary description to
            // XML, and only then copy it into the player's description. A failed write therefore
            // leaves the committed values unchanged.
            CLog.Log.AddLog("Saving Metadata to xml...");
            string xmlFilePath = Generic.GetXmlCompanionPath(MediaDescription.FullPath);
            // The file's current write time is read now and compared with _lastWriteTime.
            if (!IsSavingAuthorized(File.GetLastWriteTime(xmlFilePath)))
            {
                CLog.Log.AddError("Saving not authorized.");
                return;
            }
            MetadataReadWriter metadataReadWriter = new MetadataReadWriter();
            try
            {
                // Written from temporaryMediaDescription. Edit mode ends only if the write
                // succeeds, so on any failure the user stays in edit mode with the edits intact.
                metadataReadWriter.SaveXmlWithLock2(xmlFilePath, this.temporaryMediaDescription);
                IsEditing = false;
            }
            catch (MetadataLockException)
            {
                CLog.Log.AddException("The xml metadata file is currently used by another application.");
                _dialogService.Show("The xml metadata file is currently used by another application."
                    + Environment.NewLine + "Please try again later...", "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }
            catch (Exception ex)
            {
                CLog.Log.AddException("A problem occurred when trying to save the associated xml file:" + Environment.NewLine + ex.Message);
                _dialogService.Show("A problem occurred when trying to save the associated xml file:"
                    + Environment.NewLine + ex.Message, "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }

            // Sends false to re-enable the controls that ExecuteEditMetadataCommand disabled by
            // sending true.
            MessengerInstance.Send<Boolean>(false, MVVMLightMessagesEnum.ENABLED_DISABLED_CONTROLS);
            // Copies the saved values into the controller's description so MediaDescription
            // bindings show them.
            FullCopy(this.temporaryMediaDescription, this.PlayerController.MediaDescription);
            // Unsigned subtraction, so it expects ShortOut not to be below ShortIn.
            this.ShortDuration = mediaDescription.ShortOut - mediaDescription.ShortIn;
            RaisePropertyChanged("MediaDescription");
        }

        /// <summary>
        /// ExecuteCancelMetadataCommand
        /// </summary>
        void ExecuteCancelMetadataCommand()
        {
            // Leaving edit mode discards the edits. The temporary values stay behind but are
            // overwritten on the next entry into edit mode.
            CLog.Log.AddLog("Cancel saving Metadata to xml...");
            IsEditing = false;
            // Resets the time from the committed description so TmpSessionTimeStr shows the stored
            // time again instead of the edited text.
            TmpSessionTime = MediaDescription.SessionTime;

            // Restore the wave form
            MessengerInstance.Send<Boolean>(true, MVVMLightMessagesEnum.LOADWAVE);
            // Enables controls
            MessengerInstance.Send<Boolean>(false, MVVMLightMessagesEnum.ENABLED_DISABLED_CONTROLS);
            // No more edition
            RaisePropertyChanged("IsEditableMetadata");
        }

        /// <summary>
        /// NewMediaOpen
        /// </summary>
        /// <param name="xmlCompanionFile"></param>
        void NewMediaOpen(String xmlCompanionFile)
        {
            // Records the companion file's write time as the baseline for the conflict check at
            // save.
            RefreshLastXmlWriteTime(xmlCompanionFile);

            // One variable is reused for all four reads; each GetTimecode call writes into it by
            // reference before it is copied to a property.
            ulong tcValue = 0;
            this.PlayerController.GetTimecode(TimecodePos.In, VideoTimecodeKind.LTC, ref tcValue);
            InLTC = tcValue;
            this.PlayerController.GetTimecode(TimecodePos.Out, VideoTimecodeKind.LTC, ref tcValue);
            OutLTC = tcValue;
            this.PlayerController.GetTimecode(TimecodePos.In, VideoTimecodeKind.User, ref tcValue);
            InUser = tcValue;
            this.PlayerController.GetTimecode(TimecodePos.Out, VideoTimecodeKind.User, ref tcValue);
            OutUser = tcValue;

            // Audio-only WAV media turns the scanner off.
            IsVideoAvailable = !(PlayerController.MediaDescription.VideoCodec == VideoCodecs.WAV);

            // Both are raised so bindings re-read them for the newly opened media.
            RaisePropertyChanged("MediaDescription");
            RaisePropertyChanged("ShortDuration");
        }


        /// <summary>
        /// RefreshLastXmlWriteTime
        /// </summary>
        /// <param name="xmlCompanionFile"></param>
        void RefreshLastXmlWriteTime(String xmlCompanionFile)
        {
            _lastWriteTime = File.GetLastWriteTime(xmlCompanionFile);
        }


        /// <summary>
        /// EndOfGrowingDetected
        /// </summary>
        void EndOfGrowingDetected()
        {
            // Runs once the file has stopped growing and reloads its metadata. The two failure
            // cases show a message and return before ShortDuration is recomputed.
            try
            {
                CLog.Log.AddLog("End Of Growing Detected...");
                // Non-XT media: re-read the companion XML under its lock into the committed
                // description and offer editing. The IsEditableMetadata setter still applies its
                // gate, including IsGrowing from the re-read values.
                if (!Generic.IsXtMedia(this.mediaDescription.FullPath))
                {
                    // Read again the xml metadata file
                    CLog.Log.AddLog("Read again xml...");
                    MetadataReadWriter metadataReadWriter = new MetadataReadWriter();
                    String xmlFilePath = Generic.GetXmlCompanionPath(this.mediaDescription.FullPath);
                    // Passed by reference, so the parser can fill or replace the object the field
                    // refers to.
                    metadataReadWriter.ParseXmlWithLock2(xmlFilePath, ref this.mediaDescription);
                    IsEditableMetadata = true;
                }
                else
                {
                    // XT media: generate the companion file from XTGFullPath, move it to the
                    // temporary directory, and parse it from there without a lock. Editing is not
                    // enabled in this branch.
                    CLog.Log.AddLog("Regenerate the xml file from the CClip...");
                    // We have a grow sport, generate the xml companion file from the CClip
                    // GenerateXmlCompanionFile call use "XT indexation" in the XT Thread Queue an blocks
                    string xmlFilePath = Generic.GetXmlCompanionPath(this.mediaDescription.FullPath);
                    // According to the existing comment above, this call blocks until the XT queue
                    // has indexed the clip.
                    MediaToolHelper.GenerateXmlCompanionFile(this.mediaDescription.XTGFullPath);

                    // Move right away the newly created xml file to the app temp dircetory
                    // Here we have a write access issue to the xml companion file
                    Generic.MoveXmlToTempDir(ref xmlFilePath);

                    // Here we have a read access issue to the xml companion file
                    // open the good xml companion file
                    MetadataReadWriter metadataReadWriter = new MetadataReadWriter();
                    // xmlFilePath now points to the moved copy, because MoveXmlToTempDir updated
                    // it by reference.
                    metadataReadWriter.ParseXmlWithoutLock2(xmlFilePath, ref this.mediaDescription);
                }
            }
            catch (MetadataLockException)
            {
                // A lock conflict is reported separately from other failures; both skip the
                // duration update.
                CLog.Log.AddException("The xml metadata file is currently used by another application.");
                _dialogService.Show("The xml metadata file is currently used by another application."
                    + Environment.NewLine + "Please try again later...", "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }
            catch (Exception ex)
            {
                CLog.Log.AddException("A problem occurred when trying to save the associated xml file:" + Environment.NewLine + ex.Message);
                _dialogService.Show("A problem occurred when reading the associated xml file:"
                    + Environment.NewLine + ex.Message, "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }

            // Same unsigned subtraction as in the save path.
            this.ShortDuration = mediaDescription.ShortOut - mediaDescription.ShortIn;
            RaisePropertyChanged("MediaDescription");
        }

        /// <summary>
        /// ExecuteEditMetadataCommand
        /// </summary>
        void ExecuteEditMetadataCommand()
        {
            // Refuses when the companion file is read-only or the media directory is not writable.
            // Otherwise it re-reads the XML so editing starts from the file's current content.
            CLog.Log.AddLog("Execute Edit Metadata Command...");
            string xmlFilePath = Generic.GetXmlCompanionPath(this.mediaDescription.FullPath);

            // Write rights are checked on the directory that holds the media file.
            bool hasWriteAccess = Generic.UserHasWriteAccessRights(Path.GetDirectoryName(this.mediaDescription.FullPath));
            FileInfo fileInfo = new FileInfo(xmlFilePath);
            if (fileInfo.IsReadOnly || !hasWriteAccess)
            {
                // File is readonly and cannot be edited
                CLog.Log.AddError("The xml metadata file cannot be edited since it is read only.");
                _dialogService.Show("The xml metadata file cannot be edited since it is read only.", "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }

            try
            {
                MetadataReadWriter metadataReadWriter = new MetadataReadWriter();
                // The parsed values go into the committed description, which entering edit mode
                // then copies into the temporary one.
                metadataReadWriter.ParseXmlWithLock2(xmlFilePath, ref this.mediaDescription);
            }
            catch (MetadataLockException)
            {
                CLog.Log.AddException("The xml metadata file is currently used by another application.");
                _dialogService.Show("The xml metadata file is currently used by another application."
                    + Environment.NewLine + "Please try again later...", "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }
            catch (Exception ex)
            {
                CLog.Log.AddException("A problem occurred when trying to save the associated xml file:" + Environment.NewLine + ex.Message);
                _dialogService.Show("A problem occurred when reading the associated xml file:"
                    + Environment.NewLine + ex.Message, "Error", System.Windows.MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }

            // The baseline is taken after the read, so IsSavingAuthorized flags only changes made
            // after this point.
            RefreshLastXmlWriteTime(xmlFilePath);

            // Cutter must be disabled
            MessengerInstance.Send<Boolean>(true, MVVMLightMessagesEnum.ENABLED_DISABLED_CONTROLS);

            // Entering edit mode copies the freshly read values into the Tmp properties.
            IsEditing = true;

            // Raising these makes the indexer validate date and time against the copied values and
            // show any error straight away.
            RaisePropertyChanged("TmpSessionDate");
            RaisePropertyChanged("TmpSessionTimeStr");
            RaisePropertyChanged("IsEditableMetadata");
        }

        /// <summary>
        /// ExecuteExportXmlCommand
        /// </summary>
        void ExecuteExportXmlCommand()
        {
            // Writes a processing-device entry into a temporary XML file and moves it to the
            // companion path next to the media. Afterwards export is hidden and editing is
            // offered.
            CLog.Log.AddLog("ExecuteExportXmlCommand()");
            // We can set an Xviewer author for the generated xml file
            string tempXmlFile = Path.GetTempPath() + "XviewerCompanionTemp.xml";
            string sourceXmlFile = Generic.GetXmlCompanionPath(MediaDescription.FullPath);
            // The device text is "Xviewer v" followed by MetadataReadWriter._appVersion.
            string processingDevice = String.Format("Xviewer v{0}", MetadataReadWriter._appVersion);
            // File.Move does not overwrite. MessageMediaDescriptionReceived offers export only in
            // the branch where no companion file exists.
            MetadataReadWriter.SetXTProcessingDevice(tempXmlFile, processingDevice);
            // Move in the good place (where the folder is writable)
            File.Move(tempXmlFile, sourceXmlFile);

            ExportXmlVisibility = false;
            IsEditableMetadata = true;
        }

        #endregion



        #region Shorts (In, Out)

        /// <summary>
        /// NewShortInReceived
        /// </summary>
        /// <param name="newShortInUser"></param>
        void NewShortInReceived(ulong newShortInUser)
        {
            // The received value is taken as a primary-timecode position. It is stored with its
            // LTC and User conversions in the temporary description only, and reaches the
            // committed one when ExecuteSaveMetadataCommand runs FullCopy.
            CLog.Log.AddLog("NewShortInReceived: " + newShortInUser);
            this.temporaryMediaDescription.ShortIn = newShortInUser;
            this.temporaryMediaDescription.ShortInLTC = TimecodeConverter.ConvertTcToAnotherTcKind(this.PlayerController, newShortInUser, VideoTimecodeKind.Primary, VideoTimecodeKind.LTC);
            this.temporaryMediaDescription.ShortInUser = TimecodeConverter.ConvertTcToAnotherTcKind(this.PlayerController, newShortInUser, VideoTimecodeKind.Primary, VideoTimecodeKind.User);
        }

        /// <summary>
        /// NewShortOutReceived
        /// </summary>
        /// <param name="newShortOutUser"></param>
        void NewShortOutReceived(ulong newShortOutUser)
        {
            // Mirrors NewShortInReceived for the out point.
            CLog.Log.AddLog("NewShortOutReceived: " + newShortOutUser);
            this.temporaryMediaDescription.ShortOut = newShortOutUser;
            this.temporaryMediaDescription.ShortOutLTC = TimecodeConverter.ConvertTcToAnotherTcKind(this.PlayerController, newShortOutUser, VideoTimecodeKind.Primary, VideoTimecodeKind.LTC);
            this.temporaryMediaDescription.ShortOutUser = TimecodeConverter.ConvertTcToAnotherTcKind(this.PlayerController, newShortOutUser, VideoTimecodeKind.Primary, VideoTimecodeKind.User);
        }

        #endregion



        #region Messenger

        /// <summary>
        /// Caches the controller's description, sets the SSM icon and short duration, and then, by
        /// license and by whether a companion file exists, offers either export or editing.
        /// </summary>
        public void MessageMediaDescriptionReceived(MediaDescription mediaDescription)
        {
            // The field is taken from the MediaDescription property, which is the controller's
            // description. The later lines read the message parameter, whose name hides the field.
            this.mediaDescription = MediaDescription;

            // SSM
            IsSSMIconVisible = mediaDescription.VideoSSMSpeed > 1;

            // Short Duration (min, sec)
            this.ShortDuration = mediaDescription.ShortOut - mediaDescription.ShortIn;

            RaisePropertyChanged("MediaDescription");

            // With an extended license, an existing companion file offers editing and a missing
            // one offers export; other licenses get neither. The setters apply their own gates, so
            // the logged values can be false even where true was assigned.
            if (App.licenseType == App.LicenseType.extended)
            {
                string xmlFilePath = Generic.GetXmlCompanionPath(MediaDescription.FullPath);
                if (File.Exists(xmlFilePath))
                {
                    // We have a xml file
                    ExportXmlVisibility = false;
                    IsEditableMetadata = true;
                }
                else
                {
                    ExportXmlVisibility = true;
                    IsEditableMetadata = false;
                }
            }
            else
            {
                ExportXmlVisibility = false;
                IsEditableMetadata = false;
            }
            // Logs the values the setters actually kept, not the ones assigned.
            CLog.Log.AddLog("MessageMediaDescriptionReceived: IsSSMIconVisible=" + this.isSSMIconVisible
                + ", ShortDuration=" + this.ShortDuration
                + ", ExportXmlVisibility=" + this.ExportXmlVisibility
                + ", IsEditableMetadata=" + this.IsEditableMetadata);
        }

        #endregion



        #region Data Errors
        // Session
        private string tmpSessionTimeStr = "";
        /// <summary>
        /// Backing field for IsVideoAvailable; starts true.
        /// </summary>
        private bool _isVideoAvailable = true;

        /// <summary>
        /// No object-level error is reported; all validation is per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns an error message, or empty for a valid field, and records that field's ok-flag
        /// as a side effect. Names not listed here return empty and touch no flag.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                string result = string.Empty;
                if (propertyName == "TmpSessionDate")
                {
                    // Date and time are valid only as a pair, both empty or both set. For example,
                    // no date with time "10:00:00" fails here, while no date with the mask passes.
                    if (TmpSessionDate == DateTime.MinValue)
                    {
                        if (TmpSessionTimeStr != _timeMask)
                        {
                            this.isDateOK = false;
                            result = "Date must be defined";
                        }
                        else
                        {
                            this.isDateOK = true;
                        }
                    }
                    else
                    {
                        this.isDateOK = true;
                        // A date is set but the time is still the mask, so the time is re-raised;
                        // its validation then fails with "Time must be defined".
                        if (TmpSessionTimeStr == _timeMask)
                        {
                            RaisePropertyChanged("TmpSessionTimeStr");
                        }
                    }
                }
                else if (propertyName == "TmpSessionTimeStr")
                {
                    // The time flag is true exactly when the validator returns an empty message.
                    result = this.ValidateSessionTimeStr();
                    this.isTimeOK = result == "";
                }
                else if (propertyName == "TmpLSMID")
                {
                    result = ValidateLSMID();
                    this.isLSMIDOK = result == "";
                }
                else if (propertyName == "TmpVarID")
                {
                    result = ValidateVarID();
                    this.isVarIDOK = result == "";
                }
                else if (propertyName == "TmpUmID")
                {
                    result = ValidateUmID();
                    this.isUmIDOK = result == "";
                }
                return result;
            }
        }

        private string ValidateSessionTimeStr()
        {
            string error = "";
            DateTime tmpTime = DateTime.MinValue;
            bool timeStrParseSuccess = true;
            // The mask means "no time", which is acceptable only when no date is set either.
            if (TmpSessionTimeStr == _timeMask)
            {
                if (TmpSessionDate != DateTime.MinValue)
                {
                    timeStrParseSuccess = false;
                }
                else
                {
                    timeStrParseSuccess = true;
                }
            }
            else
            {
                // Exact parse in HH:mm:ss. NoCurrentDateDefault leaves the date part at its
                // minimum, so "14:05:09" parses to that time on day one, while "25:00:00" or
                // "9:00" fail.
                timeStrParseSuccess = DateTime.TryParseExact(TmpSessionTimeStr, "HH:mm:ss", CultureInfo.InvariantCulture,
                            DateTimeStyles.NoCurrentDateDefault, out tmpTime);
                // A time was typed without a date, so the date is re-raised and its validation
                // flags the missing date.
                if (TmpSessionDate == DateTime.MinValue)
                {
                    RaisePropertyChanged("TmpSessionDate");
                }
            }
            if (!timeStrParseSuccess)
            {
                error = "Time must be defined";
            }
            else
            {
                // Stores the parsed time directly in the temporary description, skipping
                // TmpSessionTime so the text is not rewritten. For the mask with no date, tmpTime
                // is still MinValue and is stored as such.
                this.temporaryMediaDescription.SessionTime = tmpTime;
            }
            return error;
        }

        private string ValidateLSMID()
        {
            string error = "";
            // Whole string: one to three digits followed by one letter A to L.
            Match m = Regex.Match(TmpLSMID, @"^(\d{1,3})([A-L])$");
            if (!m.Success)
            {
                error = "LSM Id is [3 digits][camera] like 160B, 221F, ...";
            }
            else
            {
                String head = m.Groups[1].Value;
                // The head has at most three digits, so the parse cannot overflow.
                int camera = int.Parse(head);
                // Values below 10 are refused even when zero-padded, for example "5C" or "007C".
                if (camera < 10)
                {
                    error = "Camera number should be >= 10";
                }
                else if (head.Length < 3)
                {
                    // Pads the number to three digits: "16B" becomes "016B".
                    int fillZero = 3 - head.Length;
                    for (int i = 0; i < fillZero; i++)
                    {
                        head = '0' + head;
                    }
                    // Assigning raises a change for TmpLSMID; the next validation sees three
                    // digits and returns without rewriting.
                    TmpLSMID = head + m.Groups[2].Value;
                }
            }
            return error;
        }

        private string ValidateUmID()
        {
            string error = "";
            // This kind is not valid:
            // :093W 0125:
            Match m = Regex.Match(TmpUmID, @"^[a-zA-Z0-9\-\+!#\$\(\)\,;=\[\]\^_\{}~]{8}$");
            // Exactly eight characters from letters, digits and the listed symbols; a space or
            // colon anywhere fails. "AB12-_~x" passes and a seven-character value fails.
            if (!m.Success)
            {
                error = "UmID is exactly 8 alphanumerical characters including these special chrs: -+!#$(),;=[]^_{}~";
            }
            return error;
        }

        private string ValidateVarID()
        {
            string error = "";
            // Spaces at either end are checked first; otherwise the length must be 1 to 16.
            if (TmpVarID.StartsWith(" ") || TmpVarID.EndsWith(" "))
            {
                error = "VarID can not begin or end with spaces";
            }

            else if (TmpVarID.Length < 1 || TmpVarID.Length > 16)
            {
                error = "VarID length is between 1 and 16 characters";
            }

            // This pattern allows inner spaces and needs at least one character. When it fails,
            // its message replaces any earlier one, so an empty VarID reports this message, while
            // 17 valid characters keep the length message.
            Match m = Regex.Match(TmpVarID, @"^[a-zA-Z0-9\-\+!#\$\(\)\,;= \[\]\^_\{}~]+$");
            if (!m.Success)
            {
                error = "VarID is exactly 8 alphanumerical characters including these special chrs: -+!#$(),;=[]^_{}~";
            }
            return error;
        }
        #endregion
    }
}
