/*
 * Wraps an MMEPlayer instance behind the software-player command and data interfaces. Each command
 * forwards to the player, casts its numeric result to a ReturnValue or returns the value read, and
 * hands any exception to the callback manager's OnError instead of throwing. The constructor
 * creates the player and registers its native callbacks. Those callbacks copy frame data into a
 * shared buffer under lock(this), store the latest legacy timecode, and forward state, size,
 * limits and snapshot events. Open reads IsGrowing from the current media description, so
 * FillMediaDescription should run for the path first. Dispose clears the callback manager so later
 * callbacks return early, then closes and deletes the player.
 */
namespace TORBETOR.SoftwarePlayer.Provider
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using TORBETOR.SoftwarePlayer.Api;
    using MMEPlayerWrapper;
    using Xviewer.Helper;
    using CLog = Xviewer.Log.CLog;
    using Enums = TORBETOR.SoftwarePlayer.Api.Enums;


    public class PlayerProvider : ISoftwarePlayerCommands, ISoftwarePlayerData, IDisposable
    {
        public static string _frameworkSubFolder = "";

        #region members

        private MMEPlayer player;
        private bool disposed = false;
        /// <summary>
        /// Last legacy timecode stored by TimecodeChangedCallback; it is sent to listeners only
        /// from the video frame callback, together with the audio levels.
        /// </summary>
        private ulong currentTc = 0;
        /// <summary>
        /// Width and height of the current frame buffer. Each incoming frame is compared against
        /// them to decide whether to reallocate. Close resets both to 0, so the next frame always
        /// counts as a size change.
        /// </summary>
        private int width = 0;
        private int height = 0;
        /// <summary>
        /// Latest frame at 4 bytes per pixel. It is replaced and written only inside lock(this),
        /// and ReadSample returns it.
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// Audio levels from the last frame callback. While the player is stopped, every entry is
        /// forced to -120.
        /// </summary>
        private float[] maxDbLevels = new float[0];
        /// <summary>
        /// Last aspect ratio code seen. A change in it alone raises OnSizeChanged without
        /// reallocating the buffer. Close sets it to 0.
        /// </summary>
        private uint aspectRatio = 1000;
        /// <summary>
        /// Receives all events and errors. When null, errors are dropped and every callback returns
        /// early. Dispose sets it to null.
        /// </summary>
        protected ISoftwarePlayerCommandsCallback CommandsCallbackManager;
        /// <summary>
        /// Single instance kept for the provider's lifetime. SetVideoConfig copies into it and
        /// GetVideoConfig hands out the same reference.
        /// </summary>
        private VideoConfig _videoConfig = new VideoConfig();
        /// <summary>
        /// Reset and refilled by FillMediaDescription, read by Open for IsGrowing, and passed to
        /// listeners by OnMediaChanged.
        /// </summary>
        private MediaDescription _mediaDesc = new MediaDescription();
         

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerProvider"/> class.
        /// </summary>
        /// <param name="commandsCallbackManager">The commands callback manager.</param>
        /// <param name="playerName">Name of the player.</param>
        public PlayerProvider(ISoftwarePlayerCommandsCallback commandsCallbackManager, string playerName)
        {
            // Assigned before Initialize so that a failure while creating the player can already
            // be reported through RaiseException.
            CommandsCallbackManager = commandsCallbackManager;
            Initialize(playerName);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies five fields into the existing object instead of replacing it, so a reference
        /// obtained earlier from GetVideoConfig sees the new values. A null argument throws here,
        /// because there is no try/catch.
        /// </summary>
        public void SetVideoConfig(VideoConfig videoConfig)
        {
            _videoConfig.IsSkipField = videoConfig.IsSkipField;
            _videoConfig.DisplayWidth = videoConfig.DisplayWidth;
            _videoConfig.DisplayHeight = videoConfig.DisplayHeight;
            _videoConfig.ResizeMode = videoConfig.ResizeMode;
            _videoConfig.FieldType = videoConfig.FieldType;
        }

        /// <summary>
        /// Returns the internal instance itself, so changes the caller makes to it change the
        /// provider's configuration.
        /// </summary>
        public VideoConfig GetVideoConfig()
        {
            return _videoConfig;
        }

        public MediaDescription MediaDescription()
        {
            return _mediaDesc;
        }

        #region ISoftwarePlayerData implementation

        /// <summary>
        /// Returns 0 when no media is open or when the player call throws; the exception is
        /// reported through OnError. The other timecode getters follow the same pattern.
        /// </summary>
        public ulong GetDuration()
        {
            ulong duration = 0;
            try
            {
                if (this.player.GetIsOpen())
                {
                    duration = this.player.GetTimeCode((uint)Enums.TimecodePos.TCPOS_DURATION, (uint)Enums.VideoTimecodeKind.VTC_KIND_SRC);
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return duration;
        }

        /// <summary>
        /// A native state at or above VPS_MAX, or an exception, leaves the default STOP. Any other
        /// native value is cast straight to PlayerStateEnum.
        /// </summary>
        public Enums.PlayerStateEnum GetPlayerState()
        {
            Enums.PlayerStateEnum state = Enums.PlayerStateEnum.PlayerStateEnum_STOP;
            try
            {
                if ((uint)VideoPlayingState.VPS_MAX > (uint)this.player.GetState())
                {
                    state = (Enums.PlayerStateEnum)(uint)this.player.GetState();
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return state;
        }

        public bool IsOpen()
        {
            bool retVal = false;
            try
            {
                retVal = this.player.GetIsOpen();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <summary>
        /// Returns an empty string when the player call throws.
        /// </summary>
        public string GetVersion()
        {
            string retVal = "";
            try
            {
                this.player.GetPlayerVersion(ref retVal);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <summary>
        /// General form of the timecode getters. The position and kind are passed as their uint
        /// values, while the fixed getters below always use VTC_KIND_SRC.
        /// </summary>
        public ulong GetTimecode(Enums.TimecodePos tcPos, Enums.VideoTimecodeKind tcKind)
        {
            ulong timeCode = 0;
            try
            {
                if (this.player.GetIsOpen())
                {
                    timeCode = this.player.GetTimeCode((uint)tcPos, (uint)tcKind);
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return timeCode;
        }

        /// <summary>
        /// Queries the player directly. The local variable hides the currentTc field, so the value
        /// stored by the timecode callback is not used here.
        /// </summary>
        public ulong GetCurrentTC()
        {
            ulong currentTc = 0;
            try
            {
                if (this.player.GetIsOpen())
                {
                    currentTc = this.player.GetTimeCode((uint)Enums.TimecodePos.TCPOS_CURRENT, (uint)Enums.VideoTimecodeKind.VTC_KIND_SRC);
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return currentTc;
        }

        public ulong GetFirstTC()
        {
            ulong firstTc = 0;
            try
            {
                if (this.player.GetIsOpen())
                {
                    firstTc = this.player.GetTimeCode((uint)Enums.TimecodePos.TCPOS_FIRST, (uint)Enums.VideoTimecodeKind.VTC_KIND_SRC);
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return firstTc;
        }

        public ulong GetLastTC()
        {
            ulong lastTc = 0;
            try
            {
                if (this.player.GetIsOpen())
                {
                    lastTc = this.player.GetTimeCode((uint)Enums.TimecodePos.TCPOS_LAST, (uint)Enums.VideoTimecodeKind.VTC_KIND_SRC);
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return lastTc;
        }

        #endregion

        #region ISoftwarePlayerCommands implementation

        /// <summary>
        /// Empty virtual hook; the actual setup happens in the constructor through Initialize.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <inheritdoc />
        public Enums.ReturnValue Play()
        {
            // If the player call throws, retVal keeps RETURNVALUE_OK, so the caller sees success
            // while the exception goes only to OnError. The other transport commands behave the
            // same way.
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.Play();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;

        }

        /// <inheritdoc />
        public Enums.ReturnValue ReversePlay()
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.ReversePlay();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue Pause()
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.Pause();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue GotoStart()
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.GotoStart();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue GotoEnd()
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.GotoEnd();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue GoToTC(ulong tc)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                // The given timecode is interpreted as a source-kind timecode, as in FetchToTC and
                // OpenAtTC.
                retVal = (Enums.ReturnValue)this.player.GotoTimeCode(tc, (uint)Enums.VideoTimecodeKind.VTC_KIND_SRC);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue FetchToTC(ulong tc)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.FetchtoTimeCode(tc, (uint)Enums.VideoTimecodeKind.VTC_KIND_SRC);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue NextFrame(int number)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                // The count is cast to uint, so a negative number wraps around. For example, -1
                // becomes 4294967295.
                retVal = (Enums.ReturnValue)this.player.NextFrame((uint)number);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue PreviousFrame(int number)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.PreviousFrame((uint)number);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue FastForward(float speed)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.FastForward(speed);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue FastRewind(float speed)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                retVal = (Enums.ReturnValue)this.player.FastRewind(speed);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public bool GetSSM()
        {
            // There is no try/catch here or in SetSSM, so player exceptions reach the caller,
            // unlike in the other commands.
            return player.GetSMEnable();
        }

        /// <inheritdoc />
        public void SetSSM(bool val)
        {
            player.SetSMEnable(val);
        }

        /// <inheritdoc />
        public Enums.ReturnValue Open(string path)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                // Listeners receive OnInitialized and OnMediaChanged before the file is opened,
                // carrying whatever _mediaDesc currently holds; Open does not refresh it.
                FireMediaChanged(path);
                if (_mediaDesc == null)
                {
                    throw new Exception("Couldn't get MediaDescription");
                }

                // A growing file is opened at its end with play set to true, so playback starts
                // from the latest available position.
                bool isGrowing = this._mediaDesc.IsGrowing; // Detect if file is growing

                if (isGrowing)
                {
                    retVal = (Enums.ReturnValue)this.player.OpenAtEnd(path, true);
                }
                else
                {
                    retVal = (Enums.ReturnValue)this.player.Open(path);
                }
            }
            catch (Exception e)
            {
                CLog.Log.AddException("PlayerProvider::Open " + e.Message);
                // Any exception, including the missing-description case, is logged, mapped to
                // INVALIDPARAMETER and also reported through OnError.
                retVal = Enums.ReturnValue.RETURNVALUE_INVALIDPARAMETER;
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue OpenAtTC(string path, ulong tc)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                FireMediaChanged(path);
                retVal = (Enums.ReturnValue)this.player.OpenAtTC(path, tc, (uint)Enums.VideoTimecodeKind.VTC_KIND_SRC);
            }
            catch (Exception e)
            {
                CLog.Log.AddException("PlayerProvider::Open " + e.Message);
                retVal = Enums.ReturnValue.RETURNVALUE_INVALIDPARAMETER;
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public Enums.ReturnValue OpenAtEnd(string path, bool play)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                FireMediaChanged(path);
                retVal = (Enums.ReturnValue)this.player.OpenAtEnd(path, play);
            }
            catch (Exception e)
            {
                CLog.Log.AddException("PlayerProvider::OpenAtEnd " + e.Message);
                retVal = Enums.ReturnValue.RETURNVALUE_INVALIDPARAMETER;
                RaiseException(e);
            }

            return retVal;
        }

        /// <inheritdoc />
        public int GetGain()
        {
            int gain = 0;
            try
            {
                gain = this.player.GetGain();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return gain;
        }

        /// <inheritdoc />
        public void SetGain(int gain)
        {
            try
            {
                this.player.SetGain(gain);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }
        }

        /// <inheritdoc />
        public AudioConfig GetAudioConfig()
        {
            // This call sits outside the try, so an exception from the player propagates to the
            // caller.
            string str = this.player.GetAudioOutputChannelStr();
            AudioConfig config = new AudioConfig();
            // These defaults survive only if parsing fails on the left channel. If the right
            // channel fails after the left one has parsed, the result is mixed.
            config.LeftChannel = 0;
            config.RightChannel = 1;
            try
            {
                // Expects the same layout SetAudioConfig writes. For example, "--audio_stereo_2_m"
                // splits into four tokens, giving Left=2 and Right=-1. A string with fewer than
                // four tokens throws IndexOutOfRange, which goes to OnError.
                string[] res = str.Split('_');
                config.LeftChannel = res[2] == "m" ? -1 : int.Parse(res[2]);
                config.RightChannel = res[3] == "m" ? -1 : int.Parse(res[3]);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return config;
        }

        /// <inheritdoc />
        public void SetAudioConfig(AudioConfig config)
        {
            try
            {
                // -1 is written as "m". For example, Left=0 and Right=-1 produce
                // "--audio_stereo_0_m", which GetAudioConfig parses back.
                string audioCfg = "--audio_stereo_"
                    + (config.LeftChannel != -1 ? config.LeftChannel.ToString(CultureInfo.InvariantCulture) : "m")
                    + "_"
                    + (config.RightChannel != -1 ? config.RightChannel.ToString(CultureInfo.InvariantCulture) : "m");
                this.player.SetAudioOutputChannelStr(audioCfg);
                // OnInitialized carries the audio config as read back from the player, not the
                // config object that was passed in.
                FireInitialized();
            }
            catch (Exception e)
            {
                RaiseException(e);
            }
        }

        /// <inheritdoc />
        public void SetConfig(string param, string value)
        {
            try
            {
                this.player.SetConfig(param, value);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }
        }

        /// <inheritdoc />
        public string GetConfig(string param)
        {
            string output = "";
            try
            {
                this.player.GetConfig(param, ref output);
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return output;
        }

        /// <inheritdoc />
        public Enums.ReturnValue Close()
        {
            try
            {
                // Zeroing the size and aspect ratio makes the next frame callback treat any frame
                // as a size change, which reallocates the buffer and raises OnSizeChanged.
                this.player.Close();
                this.width = this.height = 0;
                this.aspectRatio = 0;
                if (this.CommandsCallbackManager != null)
                {
                    this.CommandsCallbackManager.OnMediaClosed();
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            // The literal 0 converts to the ReturnValue member with value 0. It is returned even
            // when Close threw.
            return 0;
        }

        /// <inheritdoc />
        public Enums.ReturnValue SnapShotToFile(string filename)
        {
            Enums.ReturnValue retVal = Enums.ReturnValue.RETURNVALUE_OK;
            try
            {
                // Any nonzero native result is reported as FILENOTFOUND, whatever the actual
                // cause.
                if (player.SnapShotToFile(filename) != 0)
                {
                    retVal = Enums.ReturnValue.RETURNVALUE_FILENOTFOUND;
                }
            }
            catch (Exception e)
            {
                RaiseException(e);
            }

            return retVal;
        }

        #endregion

        /// <summary>
        /// Returns the last received video frame buffer, or null if none was received yet
        /// </summary>
        /// <returns></returns>
        public byte[] ReadSample()
        {
            // Only the reference is taken under the lock. The array is the same one the video
            // callback keeps copying into, so its contents can change while the caller reads them,
            // until a size change allocates a new array.
            byte[] result;
            // Make sure buffer pointer can't be changed by another thread after copying buffer reference to the local
            // variable. Example: Memory leak occurs
            lock (this)
            {
                result = this.buffer;
            }

            return result;
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Raises the exception.
        /// </summary>
        /// <param name="exc">The exception.</param>
        private void RaiseException(Exception exc)
        {
            // Without a callback manager, the exception is dropped and the calling method returns
            // its default value.
            if (this.CommandsCallbackManager != null)
            {
                this.CommandsCallbackManager.OnError(exc);
            }
        }

        /// <summary>
        /// GetAudioConfig runs only when a listener exists; it queries and parses the player's
        /// channel string each time.
        /// </summary>
        private void FireInitialized()
        {
            if (this.CommandsCallbackManager != null)
            {
                this.CommandsCallbackManager.OnInitialized(GetAudioConfig(), GetVideoConfig());
            }
        }
        private void FireSnapShotDone(uint retval)
        {
            if (CommandsCallbackManager != null)
            {
                this.CommandsCallbackManager.OnSnapShotDone(retval);
            }
        }

        /// <summary>
        /// Sends OnInitialized first, then OnMediaChanged with the current description.
        /// </summary>
        private void FireMediaChanged(string path)
        {
            FireInitialized();
            if (this.CommandsCallbackManager != null)
            {
                this.CommandsCallbackManager.OnMediaChanged(_mediaDesc);
            }
        }
        #endregion Private Methods

        #region Sub classes

        /// <summary>
        /// Thrown when none of the media tool runs produce XML larger than the size threshold.
        /// </summary>
        public class ExtractMediaInfoException : Exception
        {
            public ExtractMediaInfoException(string s) : base(s) { }
        }

        #endregion

        /// <summary>
        /// In live mode the file opens at its end and starts playing. Otherwise fields is used as
        /// the start timecode for OpenAtTC. Both outcomes are logged, and the log is flushed before
        /// returning.
        /// </summary>
        public Enums.ReturnValue Open(string fileName, bool live, ulong fields)
        {
            Enums.ReturnValue retVal;
            if (live)
            {
                // Use keyword -live
                CLog.Log.AddLog("Goto end requested by command line. Proceeding...");
                retVal = OpenAtEnd(fileName, true);
                if (retVal == Enums.ReturnValue.RETURNVALUE_OK)
                {
                    CLog.Log.AddLog("OpenAtEnd and play success...");

                }
                else
                {
                    CLog.Log.AddLog("Error. OpenAtEnd failed with ret={0}", new object[] { retVal });
                }
            }
            else
            {
                // Use keyword -tc
                retVal = OpenAtTC(fileName, fields);
                if (retVal == Enums.ReturnValue.RETURNVALUE_OK)
                {
                    CLog.Log.AddLog("GoToTC {0} OK", new object[] { fields });
                }
                else
                {
                    CLog.Log.AddLog("Error: GoToTC {0} failed with ret={1}", new object[] { fields, retVal });
                }
            }
            CLog.Log.DoWriteLog();
            return retVal;
        }

        /// <summary>
        /// Get a configuration parameter from a string. It returns true if the operation succeeds.
        /// </summary>
        public bool GetConfig(string property, ref string value)
        {
            // Returns the player's success flag. Unlike GetConfig(string), there is no try/catch,
            // so exceptions propagate.
            return this.player.GetConfig(property, ref value);
        }

        /// <summary>
        /// Retrieve media description from MediaTool (xmlCompanionFile.xml)
        /// </summary>
        public void FillMediaDescription(string path)
        {
            CLog.Log.AddLog("PlayerProvider::FillMediaDescription");
            // The description is cleared first, so fields not set by this run do not keep values
            // from the previous media.
            _mediaDesc.Reset();

            List<string> essences = null;
            string portNb = "";
            bool isXTMedia = Generic.IsXtMedia(path);

            // For XT media, the gateway port and a comma-separated essence list come from player
            // config. For example, "a,b" gives two essences, which are tried in order during
            // generation.
            if (isXTMedia)
            {
                string essencesString = "";
                player.GetConfig("XTGatewayPortNb", ref portNb);
                player.GetConfig("XtEssences", ref essencesString);
                essences = new List<string>(essencesString.Split(','));
            }
            String xmlCompanionFile = Generic.GetXmlCompanionPath(path);
            CLog.Log.AddLog("PlayerProvider::FillMediaDescription: xmlCompanionFile=" + xmlCompanionFile);
            bool isXmlCompanionFileExisting = File.Exists(xmlCompanionFile);

            if (!isXmlCompanionFileExisting)
            {
                // Returns the path where the generated XML ended up, which replaces the companion
                // path. Exceptions from generation are rethrown out of this method.
                xmlCompanionFile = this.GenerateTorbetorMediaToolMetadata(xmlCompanionFile, path, ref essences, isXTMedia, portNb);
                CLog.Log.AddLog("PlayerProvider::FillMediaDescription: xml not present; generating xml=" + xmlCompanionFile);

            }
            this.ReadMediaMetadataFromXml(ref path, isXTMedia, xmlCompanionFile, isXmlCompanionFileExisting);
        }

        /// <summary>
        /// Read Media metadata from a previously generated xml / TorbetorMediaTool
        /// </summary>
        /// <param name="isXTMedia"></param>
        /// <param name="xmlCompanionFile"></param>
        /// <param name="isXmlCompanionFileExisting"></param>
        private void ReadMediaMetadataFromXml(ref string path, bool isXTMedia, string xmlCompanionFile, bool isXmlCompanionFileExisting)
        {
            Xviewer.Metadata.MetadataReadWriter xmlTool = new Xviewer.Metadata.MetadataReadWriter();
            _mediaDesc.FullPath = path;
            // Pipe characters are removed before taking the file name. For example,
            // "D:\clips\a|b.mxf" becomes "ab.mxf", while FullPath keeps the original string.
            _mediaDesc.Filename = path.Contains("|") ? Path.GetFileName(path.Replace("|", "")) : Path.GetFileName(path);
            // XT media never counts as writable, so the locking parse is used only for local
            // folders the user can write to.
            bool isFolderWritable = !isXTMedia && Xviewer.Helper.Generic.UserHasWriteAccessRights(Path.GetDirectoryName(path));
            CLog.Log.AddLog("PlayerProvider::ReadMediaMetadataFromXml: isFolderWritable=" + isFolderWritable);
            if (isFolderWritable)
            {
                xmlTool.ParseXmlWithLock2(xmlCompanionFile, ref _mediaDesc);
            }
            else
            {
                xmlTool.ParseXmlWithoutLock2(xmlCompanionFile, ref _mediaDesc);
            }
        }

        private string GenerateTorbetorMediaToolMetadata(string xmlCompanionFile, string path, ref List<string> essences, bool isXTMedia, string portNb)
        {
            int i = 0;
            try
            {
                // In this case we have never seen this media before. So we will need to generate metadata
                xmlCompanionFile = Generic.GetXmlCompanionPathFromTemp(path);
                System.IO.FileInfo file = null;

                // Without essences (non-XT media), one attempt is made. An empty XtEssences string
                // still splits into one empty entry, so one attempt is made there too.
                int nb = essences == null ? 1 : essences.Count;
                do
                {
                    if (isXTMedia)
                    {
                        _mediaDesc.XTGFullPath = Generic.ConvertFTPPathToXTGPath(path, portNb, essences[i]);
                        CLog.Log.AddLog("Converted path to XTG=" + _mediaDesc.XTGFullPath);
                    }
                    Helpers.MediaToolHelper.GenerateXmlCompanionFile(isXTMedia ? _mediaDesc.XTGFullPath : path);
                    file = new System.IO.FileInfo(xmlCompanionFile);
                    // A file of more than 250 bytes counts as containing media information. If no
                    // file was written, reading Length throws, which goes to the catch and is
                    // rethrown.
                    if (file.Length > 250)
                    {
                        // If we could find some xml information about media
                        break;
                    }
                } while (++i < nb);

                // The loop only reaches nb when no attempt broke out early, that is, when every
                // essence produced too small a file.
                if (i >= nb)
                {
                    throw new ExtractMediaInfoException("Could not extract information for media " + path);
                }

                // Moves the XML and updates xmlCompanionFile by ref, so the caller receives the
                // final location.
                Generic.MoveXmlToTempDir(ref xmlCompanionFile);
            }
            catch (Exception ex)
            {
                CLog.Log.AddException("GenerateTorbetorMediaToolMetadata" + ex.Message);
                throw ex;
            }

            return xmlCompanionFile;
        }

        #region Initalization

        private void Initialize(string playerName)
        {
            try
            {
                // If creating the player or registering any callback fails, the error goes to
                // OnError and player may stay null. Later calls then throw NullReferenceException,
                // which most methods report through OnError.
                this.player = new MMEPlayer(playerName, false, new IntPtr());
                this.player.SetFireVideoChangedCallBack(new FireVideoChangedCallBack2(this.VideoChangedCallBack));
                this.player.SetFireStateChangedCallBack(new FireStateChangedCallBack(this.StateChangedCallback));
                this.player.SetFireTimeCodeChangedCallBack(new FireTimeCodeChangedCallBack(this.TimecodeChangedCallback));
                this.player.SetFireMediaLimitsChangedCallBack(new FireMediaLimitsChangedCallBack(this.MediaLimitsChangedCallback));
                this.player.SetFireSnapShotDoneCallBack(new FireSnapShotDoneCallBack(this.SnapShotDoneChangedCallBack));
            }
            catch (Exception ex)
            {
                RaiseException(ex);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles a new video frame from the player.
        /// </summary>
        /// <param name="data">The raw frame data.</param>
        /// <param name="rawWidth">The frame width.</param>
        /// <param name="rawHeight">The frame height.</param>
        /// <param name="yuvFormat">The YUV format.</param>
        /// <param name="rawAspectRatio">The aspect ratio.</param>
        /// <param name="dbLevels">The audio levels.</param>
        private void VideoChangedCallBack(IntPtr data, UInt16 rawWidth, UInt16 rawHeight, UInt32 yuvFormat, UInt32 rawAspectRatio, float[] dbLevels)
        {
            if (this.CommandsCallbackManager == null)
            {
                // Back VP is not interested by this
                return;
            }

            try
            {
                // No data and zero size mean nothing is loaded. A 1280x720 16:9 placeholder frame
                // is substituted so listeners still get a picture size.
                if (data == IntPtr.Zero && rawWidth == 0 && rawHeight == 0)
                {
                   // Black screen when nothing loaded
                   rawWidth = 1280;
                   rawHeight = 720;
                   rawAspectRatio = (uint)Enums.VideoAspectRatioEnum.VAR_16x9;
                }
                else if (data == IntPtr.Zero || rawWidth == 0 || rawHeight == 0 || this.disposed)
                {
                    return;
                }

                // For the placeholder, a change is detected only when the width differs from 1280
                // and the height differs from 720. After Close (0x0) this is true, so the
                // placeholder buffer is allocated; at 1280x720 it is false.
                bool changedConfig = (data != IntPtr.Zero) ?
                 (this.width != rawWidth || this.height != rawHeight) : (this.width != 1280 && this.height != 720);

                // An aspect-only change updates the stored ratio and notifies listeners but keeps
                // the existing buffer.
                if (changedConfig || this.aspectRatio != rawAspectRatio)
                {
                    if (changedConfig)
                    {
                        this.width = rawWidth;
                        this.height = rawHeight;
                        this.aspectRatio = rawAspectRatio;

                        lock (this)
                        {
                            // Allocate new buffer
                            this.buffer = new byte[rawWidth * rawHeight * 4];
                            if (data == IntPtr.Zero)
                            {
                                for (int i = 0; i < this.buffer.Length; i++)
                                {
                                    // No data is copied into the placeholder frame, so every byte
                                    // is set to one fixed value instead of being left at zero.
                                    this.buffer[i] = 195;
                                }
                            }
                        }
                    }
                    else
                    {
                        this.aspectRatio = rawAspectRatio;

                    }

                    // Listeners get the raw values, or 1280x720 and VAR_16x9 for the placeholder.
                    this.CommandsCallbackManager.OnSizeChanged(rawWidth, rawHeight, (Enums.VideoAspectRatioEnum)rawAspectRatio);
                }

                lock (this)
                {
                    if (this.buffer != null && data != IntPtr.Zero)
                    {
                        // Copies a whole frame on every call. The buffer matches its size because
                        // width and height were updated whenever they changed. The copy is skipped
                        // for the placeholder.
                        Marshal.Copy(data, this.buffer, 0, (int)(rawWidth * rawHeight * 4));
                    }
                }

                // While stopped, the levels in the array received from the player are overwritten
                // in place with -120.
                if (this.GetPlayerState() == Enums.PlayerStateEnum.PlayerStateEnum_STOP)
                {
                    for (int i = 0; i < dbLevels.Length; i++)
                    {
                        dbLevels[i] = -120;
                    }
                }

                this.maxDbLevels = dbLevels;
                // The timecode reaches listeners only here, with each frame, using the value last
                // stored by TimecodeChangedCallback.
                this.CommandsCallbackManager.OnTimecodeChanged(this.currentTc, this.maxDbLevels);
            }
            catch (Exception ex)
            {
                RaiseException(ex);
            }
        }

        /// <summary>
        /// Raised when [state changed].
        /// </summary>
        /// <param name="state">The state.</param>
        private void StateChangedCallback(uint state)
        {
            if (this.CommandsCallbackManager == null || this.disposed)
            {
                // Back VP is not interested by this.
                return;
            }

            try
            {
                // The native value is cast directly, without the VPS_MAX check used in
                // GetPlayerState.
                this.CommandsCallbackManager.OnStateChanged((Enums.PlayerStateEnum)state);
            }
            catch (Exception ex)
            {
                RaiseException(ex);
            }
        }

        private void SnapShotDoneChangedCallBack(ulong retVal)
        {
            if (this.CommandsCallbackManager == null || this.disposed)
            {
                // Back VP is not interested by this.
                return;
            }

            try
            {
                this.CommandsCallbackManager.OnSnapShotDone(retVal);
            }
            catch (Exception ex)
            {
                RaiseException(ex);
            }
        }

        private void MediaLimitsChangedCallback(ulong tcin, ulong tcout_excl, bool isGrowing)
        {
            if (this.CommandsCallbackManager == null || this.disposed)
            {
                // Back VP is not interested by this
                return;
            }

            // There is no try/catch here, so an exception thrown by the listener propagates back
            // into the player's callback invocation.
            this.CommandsCallbackManager.OnMediaLimitsChanged(tcin, tcout_excl, isGrowing);
        }

        /// <summary>
        /// Handles the TimecodeChangedCallback callback.
        /// </summary>
        /// <param name="todTc">The TOD time code value.</param>
        /// <param name="usrTc">The user time code value.</param>
        /// <param name="legacyTc">The legacy time code value.</param>
        private void TimecodeChangedCallback(ulong todTc, ulong usrTc, uint legacyTc)
        {
            if (this.CommandsCallbackManager == null || this.disposed)
            {
                // Back VP is not interested by this.
                return;
            }

            try
            {
                // Only the legacy timecode is kept; todTc and usrTc are not stored. The value is
                // sent on with the next frame callback.
                this.currentTc = legacyTc;
            }
            catch (Exception ex)
            {
                RaiseException(ex);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and (optionally) managed resources
        /// </summary>
        public void Dispose()
        {
            // The flags are set before closing, so callbacks fired during Close return early.
            // Close is called on the player directly, so OnMediaClosed is not raised.
            this.disposed = true;
            this.CommandsCallbackManager = null;

            // The player is nulled after SelfDelete, so a second Dispose skips this block.
            // Exceptions from Close or SelfDelete are not caught.
            if (this.player != null)
            {
                this.player.Close();
                this.player.SelfDelete();
                this.player = null;
            }
        }

        #endregion
    }
}
