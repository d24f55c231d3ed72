/*
 * Hosts a media player control in a Windows Forms window and exposes it to COM scripts, a
 * jog/shuttle device and on-screen controls, so playback can be driven and observed by hand or by
 * script. The constructor builds the layout, creates the player in LoadDll and wires its
 * callbacks, and restores settings from the player config and the registry. It then starts timers
 * that flush the log, refresh position and counters, and run auto browse, loop and frame stepping.
 * Public commands log themselves through LogCommand, which also feeds the test report and the
 * script recorder, then call the player and update the speed or position display. Positions travel
 * as packed 64-bit values in one of three kinds chosen by CurrentTcKind and go through TimeCode
 * for parsing, display and arithmetic, while slider and seek math use the legacy clip bounds
 * cached by UpdateClipInAndOut. A nested class registers named manual tests that drive the same
 * window and player.
 */
extern alias CTorbetorUtil;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using MMEPlayerWrapper;
using CIPRemoteConstants = ExpPlayerDllLib.CIPRemoteConstants;
using ButtonConstants = ShuttlePro.ShuttlePro2Wrapper.ButtonConstants;
using CLog = CTorbetorUtil::Xviewer.Log.CLog.Log;
using static Log.CLog;
using ShuttlePro;
using Range2SliderControl;
using static CTorbetorUtil::CTorbetorUtil.CConvert;
using TimeCode = CTorbetorUtil::TimeCode;
using System.Text;
using PlayerCommonLibs;
using Microsoft.Win32;

namespace TestPlayerDll
{

    #region Unit test window

    [Guid( "C0CCD3F6-3432-4d72-A389-448BA4BC5828" ),
    ClassInterface( ClassInterfaceType.None ),
    ProgId( "TestPlayerDll.ScriptablePlayerWindow" )]
    public class ScriptablePlayerWindow : Form, _ScriptablePlayerWindow
    {
        #region constructor, destructor

        /// <summary>
        /// The player identifies time code kinds by these ids. GetCurrentTcKindId maps the
        /// CurrentTcKind strings onto them, and buttonGotoTC_Click and the list and drop handlers
        /// test "kind &lt; TcKindLegacy" to mean user or TOD, so legacy must stay the highest of
        /// the three.
        /// </summary>
        private const uint TcKindUser = 0;
        private const uint TcKindTod = 1;
        private const uint TcKindLegacy = 2;
        /// <summary>
        /// Position selectors passed as the first argument of _mmePlayer.GetTimeCode: the current
        /// frame, the first frame and the last frame. GetTimeCode(int) on this class forwards a
        /// script's selector in the same way.
        /// </summary>
        private const uint TcPosCurrent = 0;
        private const uint TcPosFirst = 1;
        private const uint TcPosLast = 2;
        /// <summary>
        /// GetState returns this value when no media is loaded. UpdatePosDisplay, the slider and
        /// volume handlers return early on it, and the title gets a file name only when the state
        /// differs.
        /// </summary>
        private const uint NoMediaState = 5943297;
        /// <summary>
        /// Dll_FireStateChangedCallBack compares the reported state with this value and sets the
        /// displayed speed to 0 when it matches.
        /// </summary>
        private const uint MediaEofReachedState = 0;
        /// <summary>
        /// Counter ids for _mmePlayer.GetCounter. UpdatePosDisplay reads all three on every 50 ms
        /// tick, and ShowPerformanceMeasureSummary reports the freeze and missed-frame counts.
        /// </summary>
        private const uint FreezeCounter = 1;
        private const uint MissedFrameCounter = 2;
        private const uint AudioCounter = 3;
        /// <summary>
        /// Mask handed to GetPlayerStatus by UpdateClipInAndOut: every bit of a 32-bit word is set
        /// except bit 5 (0x20).
        /// </summary>
        private const uint StatusTcMask = 0xFFFFFFDF;
        /// <summary>
        /// Passed as both bounds by ResetLimits and compared in Dll_FireLimitsChangedCallBack. Its
        /// value is the 32-bit all-ones pattern held in a ulong, which is a different number from
        /// ulong.MaxValue.
        /// </summary>
        private const ulong UndefinedTc = 0xFFFFFFFF;
        /// <summary>
        /// OpenFileAtTC compares GetPlayerType with this value after each open, so media can count
        /// as a train even when its name does not end in .TRN.
        /// </summary>
        private const uint TrainPlayerType = 2;

        /// <summary>
        /// Default CSV target for StartMemoryProfiling. SetMemoryLogLocation replaces it, and only
        /// the next StartMemoryProfiling opens the new path.
        /// </summary>
        private string _memoryLogLocation = @"C:\TorbetorLogs\TestPlayerMemoryProfiling.csv";
        /// <summary>
        /// Win32 values for the system menu: MF_STRING and MF_SEPARATOR are AppendMenu flags,
        /// WM_SYSCOMMAND is the message WndProc filters, and SYSMENU_ABOUT_ID is the command id
        /// given to the added About item and matched in WndProc.
        /// </summary>
        private int SYSMENU_ABOUT_ID = 1, MF_STRING = 0, MF_SEPARATOR = 0x800, WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// With bRevert false, GetSystemMenu returns a handle to the window's own copy of the
        /// system menu, which AppendMenu can then change.
        /// </summary>
        [DllImport( "user32.dll", CharSet = CharSet.Auto, SetLastError = true )]
        static extern IntPtr GetSystemMenu( IntPtr hWnd, bool bRevert );
        /// <summary>
        /// Appends one item to a menu handle. OnHandleCreated ignores the bool result, so a failed
        /// append just leaves the menu without the item.
        /// </summary>
        [DllImport( "user32.dll", CharSet = CharSet.Auto, SetLastError = true )]
        static extern bool AppendMenu( IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem );
        /// <summary>
        /// The About item is appended after the handle exists, because the system menu belongs to
        /// the window handle.
        /// </summary>
        protected override void OnHandleCreated( EventArgs e )
        {
            base.OnHandleCreated( e );
            IntPtr hSysMenu = GetSystemMenu( this.Handle, false );
            // The separator keeps the About item apart from the standard entries; its id of 0 is
            // never matched in WndProc.
            AppendMenu( hSysMenu, MF_SEPARATOR, 0, String.Empty );
            AppendMenu( hSysMenu, MF_STRING, SYSMENU_ABOUT_ID, "&About…" );
        }
        protected override void WndProc( ref Message m )
        {
            // Every message reaches the base procedure first, including the About command, so the
            // standard system-menu handling is not skipped.
            base.WndProc( ref m );
            // WM_SYSCOMMAND with SYSMENU_ABOUT_ID is the About item added in OnHandleCreated.
            if ((m.Msg == WM_SYSCOMMAND) && ((int)m.WParam == SYSMENU_ABOUT_ID))
            {
                // A new modeless About box is created on each choice, so several can be open at
                // once and each lives until it is closed.
                AboutBox1 about = new AboutBox1();
                about.Show();
            }
        }

        /// <summary>
        /// The order matters. InitializeComponent creates splitContainer2 before LoadDll adds the
        /// player to it. LoadDll runs before UnitTests, whose constructor copies _mmePlayer, and
        /// before the config reads that need the player.
        /// </summary>
        public ScriptablePlayerWindow()
        {
            InitializeComponent();
            LoadDll();
            // The jumbo-frame warning starts hidden. CheckIpConnectivity shows it after a failed
            // or oversized ping, and a drop on the window hides it again.
            txtXtJumboframe.Visible = false;
            UnitTester = new UnitTests( this );
            // FillComboTestId registers the built-in tests and lists their names; it runs only
            // here, once per window.
            UnitTester.FillComboTestId( comboBoxTestId );
            // The remembered server addresses are read from the registry into the address combo
            // before the user can connect.
            FillXtAddressesCombo();
            // LogPerfMeasureInCommonLog is subscribed before the first raise below, so the event
            // is never null when it is raised. SelectMeasuresOutputFile later adds the file writer
            // as a second handler.
            LogPerfMeasure += LogPerfMeasureInCommonLog;

            // This is the default log root, used when the player has no LogsPath config.
            string logsPath = @"c:\TorbetorLogs\SoftwarePlayer\";
            // This one buffer is reused for every GetConfig read in the constructor; each read is
            // used only when its found flag is true.
            string configValue = "";
            bool found = _mmePlayer.GetConfig( "LogsPath", ref configValue );
            if (found)
            {
                logsPath = configValue;
            }
            // Path.Combine joins the root and the subfolder; with the default root the log folder
            // is the TestPlayerDll folder under SoftwarePlayer.
            string logDirectory = Path.Combine( logsPath, "TestPlayerDll\\" );
            // The log is initialised with that folder before the first line is added, so the
            // start-up banner lands there.
            CLog.Initialize( logDirectory );
            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "******************************************************************" );
            // The banner also goes through LogPerfMeasure, whose only handler at this point writes
            // nothing.
            LogPerfMeasure( "******************************************************************" );
            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "creating window and OCX" );
            // The first lines are written at once rather than waiting for the first tick of the
            // flush timer below.
            CLog.DoWriteLog();

            // Buffered log lines are flushed once a second.
            System.Windows.Forms.Timer writeLogTimer = new System.Windows.Forms.Timer();
            writeLogTimer.Interval = 1000;
            writeLogTimer.Tick += new System.EventHandler( writeToLogFileElapsed );
            writeLogTimer.Start();

            // The window starts in TOD kind, which overrides the "legacy" field default.
            SetConfig( "TcKind", "tod" );
            // The slow-motion box starts from the player's setting. OpenFileAtTC sends the box's
            // state back with SetSMEnable before and after each open.
            checkBoxSlowMotion.Checked = _mmePlayer.GetSMEnable();

            // The skipfield and sequence boxes are both taken from videoparams, the same string
            // OpenFileAtTC later strips and rebuilds from them.
            found = _mmePlayer.GetConfig( "videoparams", ref configValue );
            if (found)
            {
                // Contains("-skipfield") also matches the double-dash form, so either spelling
                // checks the box.
                checkBoxSkipField.Checked = configValue.Contains( "-skipfield" );
            }
            found = _mmePlayer.GetConfig( "fieldtype", ref configValue );
            if (found)
            {
                // Setting Checked raises checkBoxFieldType_CheckedChanged when the value changes,
                // which writes fieldtype back to the player as 3 or 1.
                checkBoxFieldType.Checked = configValue.Equals( "3" );
            }
            found = _mmePlayer.GetConfig( "videoparams", ref configValue );
            if (found)
            {
                // Only the double-dash form checks this box; that is the spelling OpenFileAtTC
                // appends when the box is checked.
                checkBoxSequence.Checked = configValue.Contains( "--sequence" );
            }

            // The saved index picks the listing type passed to GetClipsAndTrainList;
            // comboBoxXtFtp_SelectionChangeCommitted stores it back.
            int xtEssence = GlobalVariables.registryAccess.ReadDWord( "comboBoxXtEssence" );
            comboBoxXtFtp.SelectedIndex = xtEssence;

            found = _mmePlayer.GetConfig( "XtEssences", ref configValue );
            if (found)
            {
                // A value that matches no essence string leaves the selection as it was, which at
                // start-up is none; OpenFileAtTC then returns -1 when it reads SelectedItem.
                comboBoxXtEssences.SelectedItem = configValue;
            }

            // Position and counters are refreshed every 50 ms, and the auto behaviours run on the
            // same period.
            System.Windows.Forms.Timer updateUITimer = new System.Windows.Forms.Timer();
            updateUITimer.Interval = 50;
            updateUITimer.Tick += new System.EventHandler( updateUI_Elapsed );
            updateUITimer.Start();

            // Both 50 ms timers tick on the UI thread, so AutoBehaviours and UpdatePosDisplay do
            // not run at the same time.
            System.Windows.Forms.Timer autoBehavioursTimer = new System.Windows.Forms.Timer();
            autoBehavioursTimer.Interval = 50;
            autoBehavioursTimer.Tick += new System.EventHandler( HandleAutoBehaviours_Elapsed );
            autoBehavioursTimer.Start();

            // Kept in fields rather than locals so the delegates handed to ExpInitEx stay
            // referenced for the window's lifetime.
            ShuttleProCommandDelegate = new ShuttlePro2Wrapper.delegateFctShuttleCommand( ShuttleProCommand );
            ShuttleProStatusDelegate = new ShuttlePro2Wrapper.delegateFctShuttleStatus( ShuttleProStatus );
            // ExpInitEx hands both delegates to the ShuttlePro wrapper; ShuttleProCommand then
            // receives each packed wheel word and button mask, and ShuttleProStatus each status
            // value.
            ShuttlePro2Wrapper.ExpInitEx( ShuttleProCommandDelegate, ShuttleProStatusDelegate );

            // labelFR shows the speed used by the >> and << buttons, 35 until a context-menu
            // choice changes it.
            labelFR.Text = _speed.ToString();

            // A saved Shuttle mode checks its radio button, which goes through SetTrackBarType.
            // Any other value applies Jog directly, as its radio button is already checked.
            TrackBarType savedTrackBarType = (TrackBarType)GlobalVariables.registryAccess.ReadDWord( "TrackBarType" );
            if (savedTrackBarType == TrackBarType.Shuttle)
            {
                radioButtonShuttle.Checked = true;
            }
            else
            {
                SetTrackBarType( TrackBarType.Jog );
            }

            // Setting Checked raises LoadAtStartUpCB_CheckedChanged when it changes, which writes
            // the same flag back to the registry.
            LoadAtStartUpCB.Checked = GlobalVariables.registryAccess.ReadBool( "loadMediaAtStartup" );
            // When enabled, the last opened media is reopened at start; OpenFileAtTC records that
            // path.
            if (LoadAtStartUpCB.Checked)
            {
                string lastMediaPath = GlobalVariables.registryAccess.ReadString( "lastOpenMediaPath" );
                if (lastMediaPath.Length > 0)
                {
                    // OpenFile is used rather than OpenFileAtTC, so a remembered sidecar XML path
                    // is resolved the same way as an interactive open.
                    OpenFile( lastMediaPath );
                    // _filename is what the Reload button reopens.
                    _filename = lastMediaPath;
                }
            }

            bool vuAudioVisible = GlobalVariables.registryAccess.ReadBool( "VuAudioVisible" );
            // Setting Checked to true raises checkBoxVUAudio_CheckedChanged, which shows the
            // meters LoadDll hid; a false value changes nothing and they stay hidden.
            checkBoxVUAudio.Checked = vuAudioVisible;
        }

        public string GetAppName()
        {
            // The player fills the version string through the ref argument; if it does not, the
            // parentheses stay empty. OpenFileAtTC and PostFileOpen append " - " and the file name
            // to this title.
            string playerVersion = "";
            _mmePlayer.GetPlayerVersion( ref playerVersion );
            return "TestPlayerExe " + Assembly.GetExecutingAssembly().GetName().Version + " (" + playerVersion + ")";
        }

        private void writeToLogFileElapsed( object sender, EventArgs e )
        {
            // The one-second timer from the constructor calls this to write out the lines added
            // since the last flush.
            CLog.DoWriteLog();
        }

        #region Performance Measures

        /// <summary>
        /// Durations per measure name. RecordMeasure appends to them, ShowPerformanceMeasureSummary
        /// reduces each list to count, average, min, max and deviation, and
        /// ResetPerformanceMeasureSummary empties the dictionary.
        /// </summary>
        protected Dictionary<string, List<double>> AllMeasures = new Dictionary<string, List<double>>();

        /// <summary>
        /// A list per measure name is created on first use, so every key in AllMeasures has at
        /// least one value.
        /// </summary>
        protected void RecordMeasure( double duration, string name )
        {
            // The duration also goes to the active report, if any; after SaveTestReport the field
            // is null and only the dictionary keeps it.
            if (CurrentTestReport != null)
            {
                CurrentTestReport.LogPerf( duration, name );
            }

            if (!AllMeasures.ContainsKey( name ))
            {
                AllMeasures[name] = new List<double>();
            }

            AllMeasures[name].Add( duration );
        }

        #endregion

        /// <summary>
        /// Performance text is raised through this event so one call reaches every sink: the empty
        /// common-log handler added in the constructor and the file writer added by
        /// SelectMeasuresOutputFile.
        /// </summary>
        protected delegate void LogString( string text );
        private event LogString LogPerfMeasure;

        /// <summary>
        /// The file is opened in append mode and closed for every line.
        /// </summary>
        private void LogPerfMeasureInOwnLog( string text )
        {
            // MeasuresOutputFile must hold a path, which SelectMeasuresOutputFile sets before
            // subscribing this handler.
            using (StreamWriter sw = new StreamWriter( MeasuresOutputFile, true, Encoding.Default ))
            {
                // Each line is the timestamp, a tab and the text; the seconds and the fraction are
                // separated by ':' rather than '.'.
                sw.WriteLine( DateTime.Now.ToString( "dd/MM/yyyy HH:mm:ss:ffff" ) + "\t" + text );
            }
        }


        /// <summary>
        /// The common-log sink writes nothing; Log adds its text to CLog itself before raising
        /// LogPerfMeasure.
        /// </summary>
        private void LogPerfMeasureInCommonLog( string text )
        {
        }

        #endregion

        #region attributes

        /// <summary>
        /// The hosted player control, created by LoadDll. Almost every command goes through it, and
        /// UnitTests keeps its own reference taken at construction.
        /// </summary>
        private MMEPlayerVUAudio _mmePlayer;
        /// <summary>
        /// The last media chosen from the list, dropped on the window or reopened at start;
        /// btn_reload_Click reopens it.
        /// </summary>
        private string _filename = null;

        /// <summary>
        /// Opened by StartMemoryProfiling and closed by StopMemoryProfiling; each profiling tick
        /// appends one row to it.
        /// </summary>
        private StreamWriter _memoryProfilingWriter;

        /// <summary>
        /// The name and tc from the current OpenFileAtTC call. PostFileOpen reads them for its
        /// error text, the title and the train rule.
        /// </summary>
        private string _openFileAtTcCurrentFilename;
        private string _openFileAtTcCurrentTc;

        /// <summary>
        /// Active test report. While it is null, commands and measures are only logged and
        /// exceptions in the command methods are dropped.
        /// </summary>
        public TestReport CurrentTestReport;
        #endregion

        #region dll loading

        protected void LoadDll()
        {
            // The control is created with the wrapper's constructor arguments; Location and Size
            // then place it inside the left panel of splitContainer2.
            _mmePlayer = new MMEPlayerVUAudio( "Player1", false, 16u, false );
            _mmePlayer.Location = new System.Drawing.Point( 5, 12 );
            _mmePlayer.Size = new System.Drawing.Size( 644, 477 );

            // As a child control, the player is disposed together with the form.
            splitContainer2.Panel1.Controls.Add( _mmePlayer );

            // dll test
            _mmePlayer.HideVuMeters();
            // The VU-meter flags start at fixed values here; unit tests 10 to 13 replace them with
            // a number typed in the time code box.
            _mmePlayer.SetInactiveFlag( 4u );
            _mmePlayer.SetLeftFlag( 5u );
            _mmePlayer.SetRightFlag( 5u );
            _mmePlayer.SetBothFlag( 5u );

            // All six callbacks are registered before the constructor may open media, so the first
            // open already reports state, limit and media-limit changes.
            _mmePlayer.SetFireStateChangedCallBack( Dll_FireStateChangedCallBack );
            _mmePlayer.SetFireMediaLimitsChangedCallBack( Dll_FireMediaLimitsChangedCallBack );
            _mmePlayer.SetFireMouseClickedCallBack( Dll_FireMouseClickedCallBack );
            _mmePlayer.SetFireMouseMovedCallBack( Dll_FireMouseMovedCallBack );
            _mmePlayer.SetFireSnapShotDoneCallBack( Dll_FireSnapShotDoneCallBack );
            _mmePlayer.SetFireLimitsChangedCallBack( Dll_FireLimitsChangedCallBack );
        }

        #endregion

        /// <summary>
        /// Codes 3 and 6 map to PAL, 4 and 7 to NTSC, and 5 and 8 to NTSC 29.97. Anything else
        /// falls back to PAL.
        /// </summary>
        protected CIPRemoteConstants.LSM_Video GetVideoSystemForTimeCode( int videoSystemFromOcx )
        {
            switch (videoSystemFromOcx)
            {
                case 3:
                case 6:
                    return CIPRemoteConstants.LSM_Video.LSM_VIDEO_SYSTEM_PAL_25;
                case 4:
                case 7:
                    return CIPRemoteConstants.LSM_Video.LSM_VIDEO_SYSTEM_NTSC;
                case 5:
                case 8:
                    return CIPRemoteConstants.LSM_Video.LSM_VIDEO_SYSTEM_NTSC2997;
                default:
                    return CIPRemoteConstants.LSM_Video.LSM_VIDEO_SYSTEM_PAL_25;
            }
        }

        /// <summary>
        /// Only 3, 4 or 5 comes back, so codes 6 to 8 do not round-trip through a TimeCode.
        /// </summary>
        protected int GetVideoSysFromTimeCode( CIPRemoteConstants.LSM_Video tcvideoformat )
        {
            switch (tcvideoformat)
            {
                case CIPRemoteConstants.LSM_Video.LSM_VIDEO_SYSTEM_NTSC:
                    return 4;
                case CIPRemoteConstants.LSM_Video.LSM_VIDEO_SYSTEM_NTSC2997:
                    return 5;
                case CIPRemoteConstants.LSM_Video.LSM_VIDEO_SYSTEM_PAL_25:
                default:
                    return 3;
            }
        }

        /// <summary>
        /// ulong.MaxValue is left as a default TimeCode rather than unpacked.
        /// </summary>
        protected TimeCode CreateTimeCodeFromUInt64( ulong tc )
        {
            // The video format comes from _timecodeSystem, so the same packed value can unpack
            // differently after SetConfig or an open changes that field.
            TimeCode timecode = new TimeCode( GetVideoSystemForTimeCode( _timecodeSystem ), CIPRemoteConstants.TC_TYPE.TYPE_LEGACY );
            if (tc != ulong.MaxValue)
            {
                // Converter splits the ulong into bytes and FromByte unpacks them;
                // GetUInt64FromTimeCode takes the reverse path.
                timecode.FromByte( Converter.UInt64ToByteArray( tc ) );
            }
            return timecode;
        }

        protected ulong GetUInt64FromTimeCode( TimeCode tc )
        {
            // ToByte and ByteArrayToUInt64 undo CreateTimeCodeFromUInt64, so a value round-trips
            // when _timecodeSystem has not changed in between.
            return Converter.ByteArrayToUInt64( tc.ToByte() );
        }

        protected ulong AddTimeCodes( ulong tc1, ulong tc2 )
        {
            // Both values are unpacked so the sum is done by TimeCode's + operator rather than on
            // the packed 64-bit words. AutoBehaviours and Browse use it to step a position by an
            // amplitude.
            TimeCode timecode1 = CreateTimeCodeFromUInt64( tc1 );
            TimeCode timecode2 = CreateTimeCodeFromUInt64( tc2 );

            timecode1 += timecode2;
            return GetUInt64FromTimeCode( timecode1 );
        }

        /// <summary>
        /// Subtraction goes through the frame count of the second time code.
        /// </summary>
        protected ulong SubTimeCodes( ulong tc1, ulong tc2 )
        {
            TimeCode timecode1 = CreateTimeCodeFromUInt64( tc1 );
            TimeCode timecode2 = CreateTimeCodeFromUInt64( tc2 );

            timecode1 -= (long)timecode2.ToIRQ();
            return GetUInt64FromTimeCode( timecode1 );
        }

        protected uint GetCurrentTcKindId()
        {
            // Any string other than usr or tod counts as legacy, the same default SetConfig
            // applies to unknown values.
            switch (CurrentTcKind)
            {
                case "usr":
                    return TcKindUser;
                case "tod":
                    return TcKindTod;
                case "legacy":
                default:
                    return TcKindLegacy;
            }
        }

        /// <summary>
        /// The text after the last ':' is the frame, and the rest goes to DateTime.Parse in the
        /// current culture. A time with exactly three ':' separators, such as "23:59:00:12", splits
        /// into "23:59:00" and frame 12. With fewer separators the frame stays 0. A trailing '.'
        /// marks drop frame.
        /// </summary>
        public ulong CreateUInt64FromString( string tcString )
        {
            switch (CurrentTcKind)
            {
                case "tod":
                case "usr":
                    {
                        int nbSeparators = 0;
                        for (int index = 0; index < tcString.Length; index++)
                        {
                            if (tcString[index] == ':')
                            {
                                nbSeparators++;
                            }
                        }
                        // An empty string throws here, because index -1 is read before any
                        // parsing.
                        bool isDropFrame = (tcString[tcString.Length - 1] == '.');
                        uint frame = 0;
                        if (nbSeparators == 3)
                        {
                            // This takes exactly two characters, so the frame must be written with
                            // two digits; a trailing '.' is not part of them.
                            string frameString = tcString.Substring( tcString.LastIndexOf( ":" ) + 1, 2 );
                            frame = uint.Parse( frameString );
                            // Only the part before the last ':' is left for DateTime.Parse, so the
                            // frame field is not read as seconds.
                            tcString = tcString.Substring( 0, tcString.LastIndexOf( ":" ) );
                        }
                        DateTime date = DateTime.Parse( tcString );
                        // The parsed date and time, frame and drop-frame flag are packed in the
                        // current video format, always with the legacy TimeCode type.
                        TimeCode timeCode = new TimeCode( date, frame, isDropFrame, GetVideoSystemForTimeCode( _timecodeSystem ), CIPRemoteConstants.TC_TYPE.TYPE_LEGACY );
                        return GetUInt64FromTimeCode( timeCode );
                    }
                case "legacy":
                default:
                    {
                        // In legacy kind the string is a decimal frame count.
                        return ulong.Parse( tcString );
                    }
            }
        }

        public string GetStringFromUInt64( ulong tc64 )
        {
            switch (CurrentTcKind)
            {
                case "usr":
                case "tod":
                    {
                        // User and TOD values are unpacked and printed with their date, so the
                        // text carries the day as well as the time.
                        TimeCode timeCode = CreateTimeCodeFromUInt64( tc64 );
                        return timeCode.ToStringWithDate();
                    }
                case "legacy":
                default:
                    {
                        return tc64.ToString();
                    }
            }
        }

        #region Shuttle

        /// <summary>
        /// Set once in the constructor and never replaced, so the wrapper always calls back into
        /// these two delegates.
        /// </summary>
        private ShuttlePro2Wrapper.delegateFctShuttleCommand ShuttleProCommandDelegate;
        private ShuttlePro2Wrapper.delegateFctShuttleStatus ShuttleProStatusDelegate;

        /// <summary>
        /// Readings from the previous ShuttleProCommand call. Comparing against them is what turns
        /// the device's absolute state into change events.
        /// </summary>
        private byte PreviousJog = new byte();
        private byte PreviousShuttle = new byte();
        private ushort PreviousJogShuttle = new ushort();
        private ushort PreviousButtons = new ushort();
        /// <summary>
        /// F13 toggles FastJog. It changes the step of later jog events from one frame to 30 frames
        /// per detent.
        /// </summary>
        private bool FastJog = false;

        /// <summary>
        /// The last speed shown. UpdateSpeedDisplay sets it, and AutoBehaviours reads it to restart
        /// a loop at the same speed.
        /// </summary>
        protected float CurrentSpeed = 0.0f;
        /// <summary>
        /// Cleared by the first jog change after start, so only later changes move the position.
        /// </summary>
        private bool FirstJog = true;

        private void ShuttleProCommand( ushort jogShuttle, ushort buttons )
        {
            try
            {
                // eventCode stays 0 when nothing recognised changed; the modifier step then skips
                // it and the switch reaches its default branch.
                ButtonConstants eventCode = 0;

                byte jog;
                byte shuttle;
                int amplitude = 0;

                // The device packs both wheels into one word, with jog in the high byte and
                // shuttle in the low byte. For 0x0305, jog is 3 and shuttle is 5.
                jog = Convert.ToByte( (jogShuttle & 0xFF00) >> 8 );
                shuttle = Convert.ToByte( jogShuttle & 0x00FF );

                // Wheel decoding is skipped when the packed word is unchanged, so a report that
                // only changes buttons cannot produce a jog or shuttle event.
                if (PreviousJogShuttle != jogShuttle)
                {
                    // Shuttle is decoded before jog. When both change in one report, the jog event
                    // overwrites the shuttle event and only the jog is acted on.
                    if (PreviousShuttle != shuttle)
                    {
                        // Values 8 to 248 match no case and leave eventCode unchanged.
                        switch (shuttle)
                        {
                            case 0: eventCode = ButtonConstants.SHUTTLE_PLUS_0; break;
                            case 1: eventCode = ButtonConstants.SHUTTLE_PLUS_1; break;
                            case 2: eventCode = ButtonConstants.SHUTTLE_PLUS_2; break;
                            case 3: eventCode = ButtonConstants.SHUTTLE_PLUS_3; break;
                            case 4: eventCode = ButtonConstants.SHUTTLE_PLUS_4; break;
                            case 5: eventCode = ButtonConstants.SHUTTLE_PLUS_5; break;
                            case 6: eventCode = ButtonConstants.SHUTTLE_PLUS_6; break;
                            case 7: eventCode = ButtonConstants.SHUTTLE_PLUS_7; break;
                            // Positions left of centre arrive as 255 down to 249, the low byte of
                            // -1 to -7. They map to the seven reverse steps.
                            case 255: eventCode = ButtonConstants.SHUTTLE_1_1; break;
                            case 254: eventCode = ButtonConstants.SHUTTLE_1_2; break;
                            case 253: eventCode = ButtonConstants.SHUTTLE_1_3; break;
                            case 252: eventCode = ButtonConstants.SHUTTLE_1_4; break;
                            case 251: eventCode = ButtonConstants.SHUTTLE_1_5; break;
                            case 250: eventCode = ButtonConstants.SHUTTLE_1_6; break;
                            case 249: eventCode = ButtonConstants.SHUTTLE_1_7; break;
                        }
                    }

                    if (PreviousJog != jog)
                    {
                        // The first jog reading only seeds PreviousJog, so the wheel's starting
                        // count is not taken as a turn.
                        if (FirstJog == true)
                        {
                            FirstJog = false;
                        }
                        else if (PreviousJog > jog)
                        {
                            eventCode = ButtonConstants.JOG_REV;
                            // In fast-jog mode each detent is worth 30 frames. Going from 12 to 10
                            // gives an amplitude of 60 and a 60-frame step back. Without fast jog
                            // the amplitude is ignored and each event moves one frame.
                            amplitude = (PreviousJog - jog) * 30;
                        }
                        else
                        {
                            eventCode = ButtonConstants.JOG_FOR;
                            amplitude = (jog - PreviousJog) * 30;
                        }
                    }
                }

                // A button change overrides any wheel event from the same report. Only a single
                // set bit matches, so releasing all buttons (0) or pressing two at once produces
                // no button event.
                if (PreviousButtons != buttons)
                {
                    switch (buttons)
                    {
                        case 0x0001: eventCode = ButtonConstants.BUTTON_F1; break;
                        case 0x0002: eventCode = ButtonConstants.BUTTON_F2; break;
                        case 0x0004: eventCode = ButtonConstants.BUTTON_F3; break;
                        case 0x0008: eventCode = ButtonConstants.BUTTON_F4; break;
                        case 0x0010: eventCode = ButtonConstants.BUTTON_F5; break;
                        case 0x0020: eventCode = ButtonConstants.BUTTON_F6; break;
                        case 0x0040: eventCode = ButtonConstants.BUTTON_F7; break;
                        case 0x0080: eventCode = ButtonConstants.BUTTON_F8; break;
                        case 0x0100: eventCode = ButtonConstants.BUTTON_F9; break;
                        case 0x0200: eventCode = ButtonConstants.BUTTON_F12; break;
                        case 0x0400: eventCode = ButtonConstants.BUTTON_F14; break;
                        case 0x0800: eventCode = ButtonConstants.BUTTON_F13; break;
                        case 0x1000: eventCode = ButtonConstants.BUTTON_F15; break;
                        case 0x2000: eventCode = ButtonConstants.BUTTON_F10; break;
                        case 0x4000: eventCode = ButtonConstants.BUTTON_F11; break;
                    }
                }

                // The previous state is stored before any command runs, so the next call compares
                // against this reading even if the command throws.
                PreviousButtons = buttons;

                PreviousShuttle = shuttle;
                PreviousJog = jog;
                PreviousJogShuttle = jogShuttle;

                // Control adds 100 and Shift adds 200 to the event code. Only F10 and F11 are
                // handled in their Control form; any other modified code reaches the default
                // branch and does nothing.
                if (eventCode != 0)
                {
                    if ((Form.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        eventCode += 100;
                    }
                    else if ((Form.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        eventCode += 200;
                    }
                }

                // Entries 0 to 6 follow the shuttle step, so SHUTTLE_PLUS_1 gives 0.333x and
                // SHUTTLE_PLUS_7 gives 35x. The subtractions below need SHUTTLE_PLUS_1..7 and
                // SHUTTLE_1_1..7 to be consecutive values in ButtonConstants.
                float[] shuttleSpeeds = new float[7] { 0.333333f, 0.5f, 1, 2, 5, 10, 35 };

                // Without Control, F1 to F4, F9 to F12, F14 and F15 reach the default branch and
                // do nothing, as do all Shift codes.
                switch (eventCode)
                {
                    case ButtonConstants.BUTTON_F5:
                        Play();
                        break;
                    case ButtonConstants.BUTTON_F6:
                        Pause();
                        break;
                    case ButtonConstants.BUTTON_F7:
                        // F7 and F8 play at a fixed 10x, independent of the _speed chosen for the
                        // on-screen buttons.
                        Reverse( 10.0f );
                        break;
                    case ButtonConstants.BUTTON_F8:
                        Forward( 10.0f );
                        break;
                    case ButtonConstants.BUTTON_F10 + 100:
                        GotoStart();
                        break;
                    case ButtonConstants.BUTTON_F11 + 100:
                        GotoEnd();
                        break;
                    case ButtonConstants.BUTTON_F13:
                        FastJog = !FastJog;
                        break;
                    case ButtonConstants.JOG_FOR:
                        if (FastJog)
                        {
                            // amplitude is set whenever a jog change is decoded in this call,
                            // which is the only way a JOG_FOR or JOG_REV event arises.
                            NextFrame( (uint)amplitude );
                        }
                        else
                        {
                            NextFrame( 1 );
                        }
                        break;
                    case ButtonConstants.JOG_REV:
                        if (FastJog)
                        {
                            PreviousFrame( (uint)amplitude );
                        }
                        else
                        {
                            PreviousFrame( 1 );
                        }
                        break;
                    case ButtonConstants.SHUTTLE_PLUS_1:
                    case ButtonConstants.SHUTTLE_PLUS_2:
                    case ButtonConstants.SHUTTLE_PLUS_3:
                    case ButtonConstants.SHUTTLE_PLUS_4:
                    case ButtonConstants.SHUTTLE_PLUS_5:
                    case ButtonConstants.SHUTTLE_PLUS_6:
                    case ButtonConstants.SHUTTLE_PLUS_7:
                        Forward( shuttleSpeeds[eventCode - ButtonConstants.SHUTTLE_PLUS_1] );
                        break;
                    case ButtonConstants.SHUTTLE_1_1:
                    case ButtonConstants.SHUTTLE_1_2:
                    case ButtonConstants.SHUTTLE_1_3:
                    case ButtonConstants.SHUTTLE_1_4:
                    case ButtonConstants.SHUTTLE_1_5:
                    case ButtonConstants.SHUTTLE_1_6:
                    case ButtonConstants.SHUTTLE_1_7:
                        // Reverse negates the speed for the display, so SHUTTLE_1_3 plays back at
                        // 1x and shows -1.0x.
                        Reverse( shuttleSpeeds[eventCode - ButtonConstants.SHUTTLE_1_1] );
                        break;
                    // Returning the ring to centre sends a zero-speed forward, which stops shuttle
                    // motion.
                    case ButtonConstants.SHUTTLE_PLUS_0:
                        Forward( 0 );
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // With no active report, the exception is dropped and the device callback returns
                // normally.
                CurrentTestReport?.LogException( ex.Message );
            }
        }

        /// <summary>
        /// Device status reports are accepted and ignored.
        /// </summary>
        private void ShuttleProStatus( uint shuttleStatus )
        {
        }

        #endregion

        #region update time code, speed

        /// <summary>
        /// The Windows Forms timer already ticks on the UI thread; InvokeRequired covers calls from
        /// any other thread.
        /// </summary>
        private void HandleAutoBehaviours_Elapsed( object sender, EventArgs e )
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // BeginInvoke only queues the call, so exceptions thrown inside AutoBehaviours
                    // do not reach this catch; AutoBehaviours catches its own.
                    this.BeginInvoke( new MethodInvoker( AutoBehaviours ) );
                }
                else
                {
                    AutoBehaviours();
                }
            }
            catch (Exception ex)
            {
                CurrentTestReport?.LogException( ex.Message );
            }
        }

        /// <summary>
        /// Derived windows can override this. Each tick runs auto browse, then auto loop, then
        /// single-frame stepping, so several of them can act in the same tick.
        /// </summary>
        virtual protected void AutoBehaviours()
        {
            try
            {
                ulong currentPos;

                // Auto browse steps the position by BrowseAmplitude on every 50 ms tick. Reaching
                // or passing the clip out wraps to the clip in, and reaching the clip in wraps to
                // the clip out.
                if (AutoBrowse == true)
                {
                    // The bounds are re-read on every step, so changed limits or growing media are
                    // followed.
                    UpdateClipInAndOut();
                    currentPos = _mmePlayer.GetTimeCode( TcPosCurrent, GetCurrentTcKindId() );
                    // BrowseAmplitude is in the current kind's units, as Convertms2TC returned it,
                    // and is added through TimeCode arithmetic.
                    currentPos = AddTimeCodes( currentPos, BrowseAmplitude );
                    if (currentPos >= _clipOut)
                    {
                        currentPos = _clipIn;
                    }
                    else if (currentPos <= _clipIn)
                    {
                        currentPos = _clipOut;
                    }

                    _mmePlayer.FetchtoTimeCode( currentPos, GetCurrentTcKindId() );
                    // Invoke runs UpdatePosDisplay synchronously; on the UI thread, where the
                    // timer ticks, it is a direct call.
                    this.Invoke( new MethodInvoker( UpdatePosDisplay ) );

                    // A BrowseCount of 0 or below means no limit. The counter is incremented
                    // before the comparison, so with BrowseCount 3 the stop happens on the fourth
                    // step.
                    if (++BrowseCounter > BrowseCount && BrowseCount > 0)
                    {
                        AutoBrowse = false;
                    }
                }

                if (AutoLoop == true)
                {
                    UpdateClipInAndOut();

                    currentPos = _mmePlayer.GetTimeCode( TcPosCurrent, GetCurrentTcKindId() );
                    // The speed is captured before GotoStart or GotoEnd, because both reset
                    // CurrentSpeed to 0 through UpdateSpeedDisplay. The loop then restarts at the
                    // speed it had.
                    float speed = CurrentSpeed;
                    // A negative speed means reverse play, so the clip in is the loop point. Zero
                    // counts as forward: a paused position near the end jumps to the start and
                    // gets Forward(0).
                    if (speed < 0)
                    {
                        if (IsNearBegin( currentPos ))
                        {
                            GotoEnd();
                            // Reverse takes a positive speed, so the captured negative speed is
                            // negated back.
                            Reverse( -speed );
                            this.Invoke( new MethodInvoker( UpdatePosDisplay ) );
                        }
                    }
                    else
                    {
                        if (IsNearEnd( currentPos ))
                        {
                            GotoStart();
                            // Exactly 1x restarts with Play; any other forward speed restarts with
                            // Forward at that speed.
                            if (speed == 1)
                            {
                                Play();
                            }
                            else
                            {
                                Forward( speed );
                            }
                            this.Invoke( new MethodInvoker( UpdatePosDisplay ) );
                        }
                    }
                }

                // AutoNextFrame wins when both boxes are checked. Each tick steps one frame, so
                // about 20 steps a second at the 50 ms period.
                if (AutoNextFrame == true)
                {
                    NextFrame( 1 );
                }
                else if (AutoPreviousFrame == true)
                {
                    PreviousFrame( 1 );
                }
            }
            catch (Exception ex)
            {
                CurrentTestReport?.LogException( ex.Message );
            }
        }

        private bool IsNearBegin( ulong currentTimeCode )
        {
            // The initial value is always overwritten by the switch.
            bool isNearBegin = true;
            switch (GetCurrentTcKindId())
            {
                case TcKindUser:
                case TcKindTod:
                    {
                        TimeCode begin = CreateTimeCodeFromUInt64( _clipIn );
                        TimeCode current = CreateTimeCodeFromUInt64( currentTimeCode );
                        // In user and TOD kinds the margin is added through TimeCode arithmetic,
                        // so it carries across second boundaries instead of adding to the packed
                        // 64-bit value.
                        isNearBegin = (current <= begin + 4);
                        break;
                    }
                default:

                    // Legacy positions are plain frame counts, so "near" is within 4 frames of the
                    // clip in. With _clipIn 1000, any position up to 1004 counts.
                    isNearBegin = currentTimeCode <= _clipIn + 4;
                    break;
            }
            return isNearBegin;
        }

        private bool IsNearEnd( ulong currentTimeCode )
        {
            bool isNearEnd = true;
            switch (GetCurrentTcKindId())
            {
                case TcKindUser:
                case TcKindTod:
                    {
                        TimeCode last = CreateTimeCodeFromUInt64( _clipOut );
                        TimeCode current = CreateTimeCodeFromUInt64( currentTimeCode );
                        // The 5-frame margin is subtracted through TimeCode arithmetic, just as
                        // IsNearBegin adds its margin.
                        isNearEnd = (current >= last - 5);
                        break;
                    }
                default:
                    // The end margin is 5 frames. With _clipOut 2000, any position from 1995
                    // counts as near the end.
                    isNearEnd = currentTimeCode >= _clipOut - 5;
                    break;
            }

            return isNearEnd;
        }

        private void updateUI_Elapsed( object sender, EventArgs e )
        {
            try
            {
                // The timer ticks on the UI thread, so this normally calls UpdatePosDisplay
                // directly.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke( new MethodInvoker( UpdatePosDisplay ) );
                }
                else
                {
                    UpdatePosDisplay();
                }
            }
            catch (Exception ex)
            {
                CurrentTestReport?.LogException( ex.Message );
            }
        }

        #endregion

        #region unit tests

        /// <summary>
        /// Created in the constructor after LoadDll, so its player reference is set; only the Test
        /// button uses it.
        /// </summary>
        UnitTests UnitTester;
        private void buttonTest_Click( object sender, EventArgs e )
        {
            // SelectedItem is null until a test is chosen; the combo holds exactly the keys
            // ExecuteTest looks up.
            string testId = (string)comboBoxTestId.SelectedItem;
            if (testId == null)
            {
                return;
            }
            UnitTester.ExecuteTest( testId );
        }
        #endregion

        #region window events

        private void PlayerWindow_FormClosed( object sender, System.Windows.Forms.FormClosedEventArgs e )
        {
            // This Close is the class's own method, which closes the player's media; the form is
            // already closing when this event fires.
            Close();
        }

        private void buttonBegin_Click( object sender, EventArgs e )
        {
            GotoStart();
        }

        private void buttonPlay_Click( object sender, EventArgs e )
        {
            Play();
        }


        private void buttonPause_Click( object sender, EventArgs e )
        {
            Pause();
        }

        private void buttonGotoEnd_Click( object sender, EventArgs e )
        {
            GotoEnd();
        }

        #endregion

        #region speed UI CallBack

        /// <summary>
        /// CurrentSpeed is set before marshaling, so it is current at once on any thread. The
        /// slider and label update only in jog mode.
        /// </summary>
        protected void UpdateSpeedDisplay( float speed )
        {
            CurrentSpeed = speed;

            if (this.InvokeRequired)
            {
                // The parameterless overload is queued; it reads CurrentSpeed, set above, so it
                // shows the latest value even if several updates were queued.
                this.BeginInvoke( new MethodInvoker( UpdateSpeedDisplay ) );
            }
            else
            {
                UpdateSpeedDisplay();
            }
        }

        protected void UpdateSpeedDisplay()
        {
            if (TrackBarType_ == TrackBarType.Jog)
            {
                // Speed is shown in tenths on the slider and clamped to its range, so 5x (50)
                // shows as 40.
                if (( CurrentSpeed * 10 ) > range2Slider1.Max)
                {
                    range2Slider1.Value = range2Slider1.Max;
                }
                else if (( CurrentSpeed * 10 ) < range2Slider1.Min)
                {
                    range2Slider1.Value = range2Slider1.Min;
                }
                else
                {
                    range2Slider1.Value = (int)( CurrentSpeed * 10 );
                }

                // F1 keeps one decimal, so a shuttle speed of 0.333 shows as 0.3x.
                labelSpeed.Text = String.Format( "speed: {0:F1}x", CurrentSpeed );
                // Update repaints invalid areas at once instead of waiting for the message loop.
                this.Update();
            }
        }
        #endregion

        #region Speed TrackBar

        /// <summary>
        /// Media bounds in the current time code kind, as refreshed by UpdateClipInAndOut. Auto
        /// browse, auto loop and synchronous Browse step between them.
        /// </summary>
        protected ulong _clipIn;
        protected ulong _clipOut;
        /// <summary>
        /// The legacy bounds are kept separately, narrowed to 32 bits, for slider, limit, tooltip
        /// and seek arithmetic in every kind.
        /// </summary>
        protected uint _legacyClipIn;
        protected uint _legacyClipOut;

        /// <summary>
        /// Set by a .TRN name or the train player type. It silences two warnings and, for an open
        /// without a start time code, forces the speed display to 1.
        /// </summary>
        protected bool _isTrainPlayer = false;
        /// <summary>
        /// Set by Dll_FireMediaLimitsChangedCallBack and cleared at each open; it adds a note to
        /// the position label.
        /// </summary>
        protected bool _isGrowing = false;

        /// <summary>
        /// Read from the player after each successful open and passed to every ms-to-TC conversion.
        /// </summary>
        protected int _videoSystem;

        /// <summary>
        /// Selects the TimeCode video format. An open sets it to _videoSystem, while SetConfig to
        /// user or TOD derives it from the current position's time code.
        /// </summary>
        protected int _timecodeSystem;

        protected void UpdateClipInAndOut()
        {
            // When Player is IntPtr.Zero there is no status, and the previous clip bounds are
            // kept.
            MMEPlayerStatusStruct mmeStatus = _mmePlayer.GetPlayerStatus( StatusTcMask );

            if (mmeStatus.Player != IntPtr.Zero)
            {
                // The legacy bounds are always refreshed because all slider and seek math uses
                // them, whatever the TC kind.
                _legacyClipIn = (uint)mmeStatus.MediaIn_Legacy;
                _legacyClipOut = (uint)mmeStatus.MediaOut_Legacy;

                switch (GetCurrentTcKindId())
                {
                    case TcKindTod:
                        _clipIn = mmeStatus.MediaIn_TOD;
                        _clipOut = mmeStatus.MediaOut_TOD;
                        break;
                    case TcKindUser:
                        _clipIn = mmeStatus.MediaIn_User;
                        _clipOut = mmeStatus.MediaOut_User;
                        break;
                    // Explicit legacy and unknown kinds both use the legacy bounds.
                    case TcKindLegacy:
                        _clipIn = mmeStatus.MediaIn_Legacy;
                        _clipOut = mmeStatus.MediaOut_Legacy;
                        break;
                    default:
                        _clipIn = mmeStatus.MediaIn_Legacy;
                        _clipOut = mmeStatus.MediaOut_Legacy;
                        break;
                }
            }
        }

        protected void UpdatePosDisplay()
        {
            // The guard covers calls made before LoadDll has created the player.
            if (_mmePlayer == null)
            {
                return;
            }

            // Without media there is nothing to read, so the labels keep their last text.
            if (_mmePlayer.GetState() == NoMediaState)
            {
                return;
            } 

            // Position text, warnings and slider update only in shuttle mode. In jog mode the
            // slider shows speed, and only the frame-rate and counter labels below change.
            if (TrackBarType_ == TrackBarType.Shuttle)
            {
                // This overload is called without the mask UpdateClipInAndOut passes.
                MMEPlayerStatusStruct PlayerStatus = _mmePlayer.GetPlayerStatus();
                if (PlayerStatus.Player == (IntPtr)0)
                {
                    return;
                }
                // Position 0 is treated as the start, as is any position before the legacy clip
                // in.
                ulong currentPos = PlayerStatus.MediaCurrent_Legacy;

                MMEPlayerTimeCode timeCodeCurrent = new MMEPlayerTimeCode();
                _mmePlayer.From_UINT64_ToTimecodeStruct( PlayerStatus.MediaCurrent_TOD, ref timeCodeCurrent );
                _mmePlayer.From_TimecodeStruct_ToUINT64( timeCodeCurrent );


                double relPos = 0;
                if ((currentPos != 0) && (currentPos >= _legacyClipIn))
                {
                    // With a legacy in of 1000, out of 3000 and current 1500, relPos is 0.25.
                    relPos = ((double)(currentPos - _legacyClipIn) / (double)(_legacyClipOut - _legacyClipIn));
                }

                double duration = 0;
                // For a zero-length clip the duration stays 0, so the label shows 0.00 s.
                if ((_legacyClipOut - _legacyClipIn) != 0)
                {
                    // The clip duration in milliseconds. The label shows duration * relPos / 1000
                    // seconds; for 80000 ms at 0.25 that is 20 s.
                    duration = _mmePlayer.ConvertTC2ms( (_legacyClipOut - _legacyClipIn), (uint)_videoSystem, TcKindLegacy );
                }

                string tcDisplay;
                // The display kind is asked of the player on every tick.
                switch (_mmePlayer.GetTimeCodeKind())
                {
                    case TcKindUser:

                        tcDisplay = GetStringFromUInt64( PlayerStatus.MediaCurrent_User );
                        break;
                    case TcKindTod:
                        tcDisplay = GetStringFromUInt64( PlayerStatus.MediaCurrent_TOD );
                        break;
                    case TcKindLegacy:
                    default:
                        // A legacy position is also shown as time: the frame count is added to a
                        // new TimeCode in the current video format and printed with days beside
                        // the count.
                        TimeCode timeCode = new TimeCode( GetVideoSystemForTimeCode( _timecodeSystem ) );
                        timeCode += (long)currentPos;
                        tcDisplay = string.Format( @"{0} ({1})", currentPos, timeCode.ToStringWithDays() );
                        break;
                }

                // The remaining time is computed in the player's current kind and printed with
                // TimeCode.ToString.
                TimeCode RemainingTime = ProcessRemainingTime( PlayerStatus );

                string RemainingTimeStr = RemainingTime.ToString();

                labelSpeed.Text = string.Format( "pos: {0:F2} s, TC = {1}\r\n\tremaining = {2}", duration * relPos / 1000.0, tcDisplay, RemainingTimeStr );
                if (_isGrowing)
                {
                    labelSpeed.Text += " (media is growing)";
                }

                // relPos is clamped to 0..1 only after the label is written, so the label can show
                // positions outside the clip. The slider is scaled to Max - Min, which is 0..10000
                // in shuttle mode: 0.25 gives 2500.
                if (relPos < 0)
                {
                    relPos = 0;
                }
                if (relPos > 1)
                {
                    relPos = 1;
                }
                range2Slider1.Value = (int)( ( range2Slider1.Max - range2Slider1.Min ) * relPos );

                string warnings = "";
                ulong lsmOffsetTc = PlayerStatus.LSMOffsetTc;
                // A zero LSMOffsetTc is reported only for non-train media.
                if ((lsmOffsetTc == 0) && (!_isTrainPlayer))
                {
                    warnings += " LSMOffsetTc = 0;";
                }

                ulong mediaInLegacy = PlayerStatus.MediaIn_Legacy;
                if (mediaInLegacy == ulong.MaxValue)
                {
                    warnings += " MediaInLegacy = -1;";
                }
                else if (mediaInLegacy == 0)
                {
                    warnings += " MediaInLegacy = 0;";
                }

                // Time code systems 6 and above are treated as progressive here, and an odd legacy
                // clip in is reported for them.
                if ((_timecodeSystem) >= 6 && (_legacyClipIn % 2 == 1))
                {
                    warnings += " Media is progressive and begin on odd frame";
                }

                // When the current TOD position is undefined, the media-in consistency checks are
                // skipped.
                if (PlayerStatus.MediaCurrent_TOD == ulong.MaxValue)
                {
                    warnings += " MediaInLTC64bits = -1;";
                }
                else
                {
                    TimeCode timecodeLtc64Bits = CreateTimeCodeFromUInt64( PlayerStatus.MediaIn_TOD );
                    // The frame count of the TOD media-in is expected to equal the legacy
                    // media-in, except for train media.
                    if (timecodeLtc64Bits.GetIRQ() != mediaInLegacy && (!_isTrainPlayer))
                    {
                        warnings += " MediaInLegacy != MediaInLTC64bits.fields;";
                    }

                    if (timecodeLtc64Bits.IsDateNull())
                    {
                        warnings += " MediaInLTC64bits.date is null!;";
                    }
                }

                // Warnings are rebuilt from empty each tick, so a cleared condition disappears at
                // the next refresh.
                labelWarnings.Text = warnings;
            }

            // Only changed readings are queued, so the average is over the last 20 distinct
            // values. It stays -1 until more than 20 have been seen. The label below shows the
            // current rate, not the average.
            double currentFrameRate = _mmePlayer.GetDisplayFrameRate();
            if (currentFrameRate != lastFrameRate)
            {
                lastFrameRate = currentFrameRate;
                lastFrameRates.Enqueue( currentFrameRate );
                if (lastFrameRates.Count > AVERAGE_OF)
                {
                    lastFrameRates.Dequeue();
                    double totalFrameRate = 0;
                    foreach (var frameRate in lastFrameRates)
                    {
                        double v = (double)frameRate;
                        totalFrameRate += v;
                    }
                    // The sum is divided by AVERAGE_OF, which equals the queue length after the
                    // dequeue. With 20 rates queued, a 21st distinct reading drops the oldest and
                    // the remaining 20 are averaged.
                    averagedFrameRate = totalFrameRate / AVERAGE_OF;
                }
            }

            labelFrameRate.Text = String.Format( "Missed Frame: {0}, Average Frame Rate {1:F2} f/s", _mmePlayer.GetCounter( MissedFrameCounter ), currentFrameRate );

            // PostFileOpen resets the freeze counter at each successful open, so this count is per
            // media.
            int freezeCounter = _mmePlayer.GetCounter( FreezeCounter );
            int audioCounter = _mmePlayer.GetCounter( AudioCounter );
            labelDropFrame.Text = string.Format( @"Freeze Counter: {0}, Audio: {1}", freezeCounter, audioCounter );

            this.Update();
        }

        private TimeCode ProcessRemainingTime( MMEPlayerStatusStruct PlayerStatus )
        {
            // The remaining time is the out minus the current position, counted in the selected
            // kind and stored as a frame count.
            TimeCode timeCode = new TimeCode( GetVideoSystemForTimeCode( _timecodeSystem ) );

            switch (_mmePlayer.GetTimeCodeKind())
            {
                case TcKindUser:
                    TimeCode current = CreateTimeCodeFromUInt64( PlayerStatus.MediaCurrent_User );
                    TimeCode end = CreateTimeCodeFromUInt64( PlayerStatus.MediaOut_User );
                    timeCode.SetIRQ( (uint)( end - current ) );
                    break;
                case TcKindTod:
                    TimeCode ltcCurrent = CreateTimeCodeFromUInt64( PlayerStatus.MediaCurrent_TOD );
                    TimeCode ltcEnd = CreateTimeCodeFromUInt64( PlayerStatus.MediaOut_TOD );
                    timeCode.SetIRQ( (uint)( ltcEnd - ltcCurrent ) );
                    break;
                case TcKindLegacy:
                default:
                    // Legacy bounds are plain frame counts and are subtracted directly: out 3000
                    // and current 1500 give 1500 frames.
                    timeCode.SetIRQ( (uint)( PlayerStatus.MediaOut_Legacy - PlayerStatus.MediaCurrent_Legacy ) );
                    break;
            }

            return timeCode;
        }

        /// <summary>
        /// Static, so the last shuttle selection survives mode switches and is shared by every
        /// window in the process. The defaults cover the whole 0..10000 shuttle range.
        /// </summary>
        private static int _lastSelectedMin = 0;
        private static int _lastSelectedMax = 10000;

        private void RangeSliderMouseDown( object sender, MouseEventArgs e )
        {
            // Only the left button seeks; a right-button release is handled in RangeSliderMouseUp.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // A left press reuses the move handler, so a click seeks at once instead of waiting
            // for the mouse to move.
            RangeSliderMouseMove( sender, e );
        }

        private void RangeSliderMouseUp( object sender, MouseEventArgs e )
        {
            // A right-button release clears the limits before the slider sees the event.
            if (e.Button == MouseButtons.Right)
            {
                ResetLimits();
                return;
            }

            // The slider ends its own drag for every non-right release before the mode check
            // below.
            range2Slider1.SelectionRangeSlider_MouseUp( sender, e );

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // After a drag in shuttle mode, the limits are applied and then a real Goto is made to
            // the last fetched position. During the drag only Fetch was used.
            if (TrackBarType_ == TrackBarType.Shuttle)
            {
                UpdateLimits();
                Goto( _sliderLastPositionMs );
            }
        }

        void UpdateLimits()
        {
            // Limits change only when a selection handle was dragged; dragging the position thumb
            // leaves them alone.
            if (range2Slider1.MovingMode != Range2Slider.MovingModeType.MovingValue)
            {
                double fullTotalMs = _mmePlayer.ConvertTC2ms( ( _legacyClipOut - _legacyClipIn ), (uint)_videoSystem, TcKindLegacy );
                // Selection handles are fractions of slider Max mapped onto the clip duration.
                // With an 80000 ms clip and SelectedMin 2500 of 10000, the in limit is 20000 ms
                // after the legacy clip in.
                float minMs = (float)( fullTotalMs * ( (float)range2Slider1.SelectedMin / range2Slider1.Max ) );
                float maxMs = (float)( fullTotalMs * ( (float)range2Slider1.SelectedMax / range2Slider1.Max ) );

                // Both limits are offsets from the legacy clip in, converted back to legacy
                // frames, so SetLimits is always called in legacy kind.
                ulong tcLimitIn = _legacyClipIn + _mmePlayer.Convertms2TC( minMs, (uint)_videoSystem, TcKindLegacy );
                ulong tcLimitOut = _legacyClipIn + _mmePlayer.Convertms2TC( maxMs, (uint)_videoSystem, TcKindLegacy );

                _mmePlayer.SetLimits( tcLimitIn, tcLimitOut, TcKindLegacy );
            }
        }

        void ResetLimits()
        {
            // Passing UndefinedTc for both bounds clears the limits. Dll_FireLimitsChangedCallBack
            // resets the slider handles when it receives UndefinedTc.
            _mmePlayer.SetLimits( UndefinedTc, UndefinedTc, TcKindLegacy );
        }

        private void RangeSliderMouseMove( object sender, MouseEventArgs e )
        {
            // Without media there is no clip length to map the slider onto.
            if (_mmePlayer.GetState() == NoMediaState)
            {
                return;
            }

            Range2Slider.MovingModeType moveType = Range2Slider.MovingModeType.MovingValue;
            bool force = false;
            // With no button pressed this is a hover. Over the position thumb the tooltips are
            // cleared; over a handle in shuttle mode the handle tooltip is refreshed.
            if (e.Button == MouseButtons.None)
            {
                moveType = range2Slider1.GetMovingType( sender, e );
                if (moveType == Range2Slider.MovingModeType.MovingValue)
                {
                    range2Slider1.SetToolTips( "", moveType );
                    return;
                }

                if (TrackBarType_ == TrackBarType.Shuttle)
                {
                    force = true;
                }
            }

            // force lets a hover over a selection handle in shuttle mode refresh that handle's
            // tooltip without any button.
            if (e.Button == MouseButtons.Left || force)
            {
                // The slider applies the mouse to its own Value or selection first, so the values
                // read below are already updated.
                range2Slider1.SelectionRangeSlider_MouseMove( sender, e );

                if (e.Button == MouseButtons.Left)
                {
                    moveType = range2Slider1.MovingMode;
                }

                if (TrackBarType_ == TrackBarType.Jog)
                {
                    // In jog mode the slider holds tenths of a speed. A value of 35 plays forward
                    // at 3.5x, and -12 plays in reverse at 1.2x.
                    float speed = range2Slider1.Value / 10.0f;
                    if (speed >= 0)
                    {
                        Forward( speed );
                    }
                    else
                    {
                        Reverse( -speed );
                    }
                }
                else
                {
                    // The selection is kept in statics so that switching back to shuttle restores
                    // it.
                    _lastSelectedMin = range2Slider1.SelectedMin;
                    _lastSelectedMax = range2Slider1.SelectedMax;

                    // A fetch is sent only when the slider position changes, so repeated mouse
                    // events on the same pixel do not flood the player.
                    if (moveType == Range2Slider.MovingModeType.MovingValue)
                    {
                        float pos = GetSliderPositionMs();
                        if (pos != _sliderLastPositionMs)
                        {
                            Fetch( pos );
                        }
                        _sliderLastPositionMs = pos;
                    }
                    else
                    {
                        // Dragging a handle only updates its tooltip; the limits are applied by
                        // UpdateLimits when the button is released.
                        UpdateSliderToolTipsLimit( moveType );
                    }
                }
                this.Update();
            }
        }

        void UpdateSliderToolTipsLimit( Range2Slider.MovingModeType moveType )
        {
            // Same mapping as UpdateLimits: the handle's fraction of Max times the clip length,
            // converted to legacy frames from the legacy clip in.
            double fullTotalMs = _mmePlayer.ConvertTC2ms( ( _legacyClipOut - _legacyClipIn ), (uint)_videoSystem, TcKindLegacy );
            ulong tc = 0;
            // MovingMin shows the in handle; any other mode shows the out handle.
            if (moveType == Range2Slider.MovingModeType.MovingMin)
            {
                float minMs = (float)( fullTotalMs * ( (float)range2Slider1.SelectedMin / range2Slider1.Max ) );
                tc = _legacyClipIn + _mmePlayer.Convertms2TC( minMs, (uint)_videoSystem, TcKindLegacy );
            }
            else
            {
                float maxMs = (float)( fullTotalMs * ( (float)range2Slider1.SelectedMax / range2Slider1.Max ) );
                tc = _legacyClipIn + _mmePlayer.Convertms2TC( maxMs, (uint)_videoSystem, TcKindLegacy );
            }
            TimeCode configuredTimeCode = new TimeCode( GetVideoSystemForTimeCode( _timecodeSystem ) );
            switch (_mmePlayer.GetTimeCodeKind())
            {
                case TcKindUser:
                case TcKindTod:
                    TimeCode clip = CreateTimeCodeFromUInt64( _clipIn );
                    // In user and TOD kinds the tooltip shows the clip-in time code plus the
                    // legacy offset of the handle from the legacy clip in.
                    configuredTimeCode = clip + ( (long)tc - _legacyClipIn );
                    break;
                case TcKindLegacy:
                default:
                    {
                        configuredTimeCode += (long)tc;
                        break;
                    }
            }

            // The tooltip shows the legacy frame number, then the TimeCode text in parentheses.
            string toolTip = string.Format( "{0} ({1})", tc, configuredTimeCode );
            range2Slider1.SetToolTips( toolTip, moveType );
        }

        /// <summary>
        /// The last position sent by Fetch during a drag, in seconds as GetSliderPositionMs returns
        /// it; the mouse-up Goto uses it.
        /// </summary>
        float _sliderLastPositionMs = 0;

        /// <summary>
        /// The result is in seconds despite the name, because of the division below. Value 5000 of
        /// Max 10000 on an 80000 ms clip gives 40. Fetch and Goto take seconds.
        /// </summary>
        float GetSliderPositionMs()
        {
            double fullTotalMs = _mmePlayer.ConvertTC2ms( ( _legacyClipOut - _legacyClipIn ), (uint)_videoSystem, TcKindLegacy );
            float newPositionMs = (float)( fullTotalMs * ( (float)range2Slider1.Value / range2Slider1.Max ) );
            return newPositionMs / 1000;
        }

        #endregion

        #region TrackBarType

        /// <summary>
        /// Undefined is only the starting value, so the first SetTrackBarType call always applies
        /// its mode.
        /// </summary>
        protected enum TrackBarType
        {
            Jog,
            Shuttle,
            Undefined
        } ;

        protected TrackBarType TrackBarType_ = TrackBarType.Undefined;

        protected void SetTrackBarType( TrackBarType type )
        {
            // Re-selecting the same type does nothing, which also skips the registry write.
            if (type == TrackBarType_)
                return;

            TrackBarType_ = type;

            if (TrackBarType_ == TrackBarType.Jog)
            {
                // ±40 tenths gives a jog range of ±4x. Selection handles are disabled in this
                // mode.
                range2Slider1.Max = 40;
                range2Slider1.Min = -40;
                range2Slider1.Value = 0;

                range2Slider1.SelectedMin = -40;
                range2Slider1.SelectedMax = 40;
                range2Slider1.EnableSelectionSliders = false;

                // UpdateSpeedDisplay redraws the thumb from CurrentSpeed in the new ±40 range.
                UpdateSpeedDisplay( CurrentSpeed );
                // SelectJog checks the radio button. If that raises CheckedChanged,
                // SetTrackBarType returns at once, because TrackBarType_ is already set.
                SelectJog();
            }
            else
            {
                // Shuttle mode uses 0..10000 as position resolution and restores the last
                // selection.
                range2Slider1.Min = 0;
                range2Slider1.Max = 10000;
                range2Slider1.Value = 0;

                range2Slider1.SelectedMin = _lastSelectedMin;
                range2Slider1.SelectedMax = _lastSelectedMax;
                range2Slider1.EnableSelectionSliders = true;

                // UpdatePosDisplay places the thumb at the current position on the new 0..10000
                // scale.
                UpdatePosDisplay();
                SelectShuttle();
            }

            // The constructor reads this value back to restore the mode at the next start.
            GlobalVariables.registryAccess.WriteDWord( "TrackBarType", (int)TrackBarType_ );
        }
        #endregion

        #region recording

        /// <summary>
        /// Started by StartRecordingScript; LogCommand and StopRecordingScript read its elapsed
        /// milliseconds.
        /// </summary>
        protected PerfCount ScriptRecorderCounter = new PerfCount();

        protected void buttonRecordScript_Click( object sender, EventArgs e )
        {
            // IsRecording is the real state; the button text only mirrors it.
            if (!IsRecording)
            {
                buttonRecordScript.Text = "Stop Recording";
                StartRecordingScript();
            }
            else
            {
                buttonRecordScript.Text = "Record Script";
                StopRecordingScript();
            }
        }

        /// <summary>
        /// Builds one VBScript call line such as com.SetWindowPos 0, 0. String arguments are
        /// wrapped in quotes and everything else goes through ToString(). The same text goes to the
        /// test report, to the common log and, while recording, to the script.
        /// </summary>
        protected void LogCommand( string commandName, params object[] args )
        {
            List<string> arguments = new List<string>();
            foreach (var arg in args)
            {
                if (arg is String)
                {
                    arguments.Add( "\"" + arg + "\"" );
                }
                else
                {
                    arguments.Add( arg.ToString() );
                }
            }

            // With no arguments the line ends in a space: LogCommand("Play") gives "com.Play ".
            string text = String.Format( "com.{0} {1}", commandName, String.Join( ", ", arguments.ToArray() ) );

            if (CurrentTestReport != null)
            {
                CurrentTestReport.LogFunc( text );
            }

            // Every command is flushed to the common log at once, not on the next timer tick.
            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, text );
            CLog.DoWriteLog();

            if (IsRecording)
            {
                // Each recorded command is preceded by a sleep equal to the gap since the previous
                // one. Commands at 1200 ms and 1850 ms give "WScript.Sleep 650" before the second.
                // The {0:F0} format rounds to whole milliseconds.
                var elapsed = ScriptRecorderCounter.GetElapsedMilliSeconds();
                ScriptContent += string.Format( "WScript.Sleep {0:F0}\n", ( elapsed - LastRecordedScriptCommand ) );
                ScriptContent += text + "\n";
                LastRecordedScriptCommand = elapsed;
            }
        }

        protected void StartRecordingScript()
        {
            // Recording restarts from an empty script and a zero time base, so the first sleep
            // equals the time from start to the first command.
            IsRecording = true;
            ScriptContent = "";
            ScriptRecorderCounter.Start();
            LastRecordedScriptCommand = 0;
        }

        protected void StopRecordingScript()
        {
            // The trailing sleep keeps a replayed script waiting for as long as the operator
            // waited after the last command.
            double elapsed = ScriptRecorderCounter.GetElapsedMilliSeconds();
            ScriptContent += string.Format( "WScript.Sleep {0:F0}\n", ( elapsed - LastRecordedScriptCommand ) );
            IsRecording = false;

            // File.CreateText overwrites, so each stop replaces the previous recording at the same
            // fixed path.
            using (StreamWriter outputFile = File.CreateText( @"c:\TorbetorLogs\RecordedScript.vbs" ))
            {
                // The header creates the scriptable window by ProgId, disables its local controls
                // and shows it. SelectXT then restores the FTP base, so relative clip names in the
                // recorded OpenFile lines resolve the same way.
                string header = "Dim com\nSet com = WScript.CreateObject(\"TestPlayerDll.PlayerWindow\")\ncom.EnableLocalCommanding(false)\ncom.Show\ncom.SetWindowPos 0,0\n" +
                                "' WScript.Sleep 200\n";
                outputFile.WriteLine( header );
                // FtpUrl is written as it is; a null FtpUrl gives an empty quoted argument.
                outputFile.WriteLine( "com.SelectXT \"" + FtpUrl + "\"" );
                outputFile.WriteLine( ScriptContent );

                outputFile.Close();
            }
        }

        #endregion
        #region OpenFile

        public virtual int OpenFile( string filename )
        {
            // A null name returns -1 without logging or touching the player.
            if (filename == null)
            {
                return -1;
            }

            string timeCode = "undefined";

            int markIn = 0;
            int markOut = 0;

            // A sidecar XML is resolved to the media file that shares its prefix, and its marks
            // are read. Any failure while reading returns -1 without opening.
            if (filename.EndsWith( ".torbetor.xml" ))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load( filename );

                    // The last seven characters are cut and the rest is used as a file-name prefix
                    // in the same folder; the first match that is not itself a sidecar becomes the
                    // media.
                    filename = filename.Remove( filename.Length - 7 );

                    string file = Path.GetFileName( filename );
                    string dir = Path.GetDirectoryName( filename );
                    // Directory.GetFiles does not guarantee an order, so with several matches any
                    // one may be picked.
                    string[] res = Directory.GetFiles( dir, file + "*" );
                    foreach (string s in res)
                    {
                        if (!s.EndsWith( ".torbetor.xml" ))
                        {
                            filename = s;
                            break;
                        }
                    }

                    // A missing node yields null and reading InnerText throws, which the catch
                    // turns into -1.
                    XmlNode markIn_Node = doc.SelectSingleNode( @"//Clips_Infos/Clip/XFile_Clip_Infos/XT_Offset_TC" );
                    int offsetInXMLfile = Convert.ToInt32( markIn_Node.InnerText );
                    markIn_Node = doc.SelectSingleNode( @"//Clips_Infos/Clip/XFile_Clip_Infos/XT_Short_IN" );
                    int clipIn = Convert.ToInt32( markIn_Node.InnerText );
                    markIn_Node = doc.SelectSingleNode( @"//Clips_Infos/Clip/XFile_Clip_Infos/XT_Short_OUT" );
                    int clipOut = Convert.ToInt32( markIn_Node.InnerText );
                    // Short in and out are relative to the server offset. With an offset of 90000
                    // and a short in of 250, the media opens at legacy 90250.
                    markIn = clipIn + offsetInXMLfile;
                    markOut = clipOut + offsetInXMLfile;
                    timeCode = markIn.ToString();
                }
                catch (Exception )
                {
                    return -1;
                }
            }
            // For a plain file the marker "undefined" opens at the default position. For a
            // sidecar, the decimal mark in is parsed in the current TcKind, so it is read as a
            // frame count only in legacy kind.
            int returnValue = OpenFileAtTC( filename, timeCode );

            // markOut is nonzero only when a sidecar was read. Its marks then become shuttle
            // limits and slider handles.
            if (markOut != 0)
            {
                SelectShuttle();
                // SetLimits parses both marks in the current TcKind, as the open did.
                SetLimits( markIn.ToString(), markOut.ToString() );

                double relPos = 0;
                if (_legacyClipOut != _legacyClipIn)
                {
                    // The +1 puts the in handle one frame past the mark. With legacy in 1000, out
                    // 3000 and mark in 1499, the fraction is 500/2000 = 0.25 and SelectedMin
                    // becomes 2500 in shuttle mode.
                    relPos = ( ( markIn - _legacyClipIn + 1 ) / (double)( _legacyClipOut - _legacyClipIn ) );
                }
                range2Slider1.SelectedMin = (int)( ( range2Slider1.Max - range2Slider1.Min ) * relPos );

                relPos = 0;
                if (_legacyClipOut != _legacyClipIn)
                {
                    // The out mark has no +1: mark out 2500 gives 1500/2000 = 0.75, so SelectedMax
                    // becomes 7500.
                    relPos = ( ( markOut - _legacyClipIn ) / (double)( _legacyClipOut - _legacyClipIn ) );
                }
                range2Slider1.SelectedMax = (int)( ( range2Slider1.Max - range2Slider1.Min ) * relPos );
            }

            return returnValue;
        }

        public virtual int OpenFileAtEnd( string filename, bool bIsPlay )
        {

            // The play flag becomes one of the two marker strings that OpenFileAtTC turns into
            // OpenAtEnd.
            if (bIsPlay)
            {
                return OpenFileAtTC( filename, "atendAndPlay" );
            }
            else
            {
                return OpenFileAtTC( filename, "atendAndPause" );
            }
        }

        protected void ReadTimeCodeInformation( string filename )
        {
            // The tool writes clip.xml into the working directory, where it is read back below.
            string currentDirectory = Directory.GetCurrentDirectory();
            // Quotes are stripped from the path so it can be wrapped in quotes safely.
            string arguments = @"/path=""" + filename.Replace( "\"", "" ) + @""" /outputpath=""" + currentDirectory + @"\clip.xml""";

            Process process;
            process = new Process();
            process.EnableRaisingEvents = false;
            process.StartInfo.FileName = "TORBETORMediaTool.exe";
            process.StartInfo.Arguments = arguments;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {
                process.Start();
                // This blocks the calling thread until the tool exits. If the tool cannot start,
                // _timecodeSystem keeps its previous value.
                process.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception )
            {
                return;
            }
            catch ( System.SystemException)
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            // The XML is loaded outside the try, so a missing or malformed clip.xml throws to the
            // caller.
            doc.Load( currentDirectory + @"\clip.xml" );
            // ChildNodes[1] is taken as the root element, which holds when the file starts with an
            // XML declaration.
            foreach (XmlNode child1 in doc.ChildNodes[1].ChildNodes)
            {
                // Only a child named system, in any case, is read; its text must parse as an
                // integer.
                switch (child1.Name.ToLower())
                {
                    case "system":
                        _timecodeSystem = int.Parse( child1.InnerText );
                        break;
                    default:
                        break;
                }
            }
        }

        virtual public int OpenFileAtTC( string filename, string tc )
        {
            try
            {
                // The caller's name and tc are kept before the FTP prefix is added. All later
                // error and title text uses the caller's name, and the train check uses the tc.
                _openFileAtTcCurrentFilename = filename;
                _openFileAtTcCurrentTc = tc;

                // The name is logged before any FTP prefix, so a recorded OpenFile line replays
                // against whatever base SelectXT sets.
                LogCommand( "OpenFile", filename );

                // Index 1 is channel "0", so both outputs start on channel 0 on every open.
                // comboBoxAudio_SelectedIndexChanged then pushes this routing to the player before
                // Open.
                comboBoxAudioLeft.SelectedIndex = 1;
                comboBoxAudioRight.SelectedIndex = 1;

                // The train flag is reset on every open, so a previous train does not carry over.
                _isTrainPlayer = false;
                // CLP and TRN names without a scheme are resolved against the selected server's
                // FTP base. A TRN file also forces the speed display to 1.
                if (filename.EndsWith( ".CLP" ) || filename.EndsWith( ".TRN" ))
                {
                    if (!filename.Contains( "ftp://" ))
                    {
                        filename = FtpUrl + filename;
                    }
                    CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "File is CLP -> use direct " + filename );

                    if (filename.EndsWith( ".TRN" ))
                    {
                        _isTrainPlayer = true;
                        CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "File is TRN -> set my SpeedFactor to 1 " );
                        UpdateSpeedDisplay( 1 );
                    }
                }
                else
                {
                    CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "Before ReadTimeCodeInformation " + filename );
                }

                // The title drops the old file name now and gets the new one only after a
                // successful open.
                Text = GetAppName();

                string videoParameters = "";
                // Its found result is not checked; the flags below are edited into whatever string
                // comes back.
                _mmePlayer.GetConfig( "videoparams", ref videoParameters );

                // For growing media, a -refresh_limits period is appended. It is 1000 unless the
                // player's xtMediaRefreshPeriod config gives one.
                if (checkBoxGrowing.Checked)
                {
                    string refreshPeriod = "1000";
                    string readRefreshPeriod = "";
                    var changed = _mmePlayer.GetConfig( "xtMediaRefreshPeriod", ref readRefreshPeriod );
                    if (changed)
                    {
                        refreshPeriod = readRefreshPeriod;
                    }
                    videoParameters += " -refresh_limits=";
                    videoParameters += refreshPeriod;
                }

                // The double-dash form is removed before the single-dash one. In the other order,
                // "--skipfield" would leave a stray "-" behind. Stripping both forms first stops
                // repeated opens from stacking the flag.
                videoParameters = videoParameters.Replace( "--skipfield", "" );
                videoParameters = videoParameters.Replace( "-skipfield", "" );
                if (checkBoxSkipField.Checked)
                {
                    if (videoParameters.Length != 0)
                    {
                        videoParameters += " ";
                    }
                    videoParameters += "-skipfield";
                }
                // This is the same strip-then-append rule as for skipfield, applied to the
                // sequence flag.
                videoParameters = videoParameters.Replace( "--sequence", "" );
                videoParameters = videoParameters.Replace( "-sequence", "" );
                if (checkBoxSequence.Checked)
                {
                    if (videoParameters.Length != 0)
                    {
                        videoParameters += " ";
                    }
                    videoParameters += "--sequence";
                }

                // SetConfig handles only TcKind locally, so videoparams goes straight to the
                // player.
                SetConfig( "videoparams", videoParameters );
                // This throws when no essence is selected. The outer catch then returns -1 and
                // nothing is opened.
                SetConfig( "XtEssences", comboBoxXtEssences.SelectedItem.ToString() );

                int ret = -1;
                try
                {
                    // The audio handler is called directly because setting index 1 above raises it
                    // only when the index actually changed.
                    comboBoxAudio_SelectedIndexChanged( this, EventArgs.Empty );
                    _mmePlayer.SetSMEnable( checkBoxSlowMotion.Checked );

                    // The stored path is the resolved one, including any FTP prefix.
                    if (GlobalVariables.registryAccess.ReadBool( "loadMediaAtStartup" ))
                    {
                        GlobalVariables.registryAccess.WriteString( "lastOpenMediaPath", filename );
                    }

                    // "undefined", "atendAndPlay" and "atendAndPause" are in-band markers. Any
                    // other string is parsed as a time code in the current TcKind.
                    if (tc == "undefined")
                    {
                        ret = (int)_mmePlayer.Open( filename );
                        // PostFileOpen runs on every branch: on failure it logs and shows a
                        // message box, on success it refreshes bounds, video system and title.
                        PostFileOpen( (Errors)ret );
                    }
                    else if (tc == "atendAndPlay")
                    {
                        ret = (int)_mmePlayer.OpenAtEnd( filename, true );
                        PostFileOpen( (Errors)ret );
                    }
                    else if (tc == "atendAndPause")
                    {
                        ret = (int)_mmePlayer.OpenAtEnd( filename, false );
                        PostFileOpen( (Errors)ret );
                    }
                    else
                    {
                        ret = (int)_mmePlayer.OpenAtTC( filename, CreateUInt64FromString( tc ), GetCurrentTcKindId() );
                        PostFileOpen( (Errors)ret );
                    }

                    // The player type can mark the media as a train even when the name does not
                    // end in .TRN.
                    if (_mmePlayer.GetPlayerType() == TrainPlayerType)
                    {
                        _isTrainPlayer = true;
                    }

                    _isGrowing = false;

                    switch (ret)
                    {
                        case (int)MMEPlayerWrapper.Errors.MME_FILE_OPEN_ERROR:
                            {
                                CLog.AddError( APPLICATIONS.TESTPLAYERDLL, string.Format( "ERROR: Unable to open file : {0}", _openFileAtTcCurrentFilename ) );
                                CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, string.Format( "ERROR: Unable to open file : {0}", _openFileAtTcCurrentFilename ) );
                                CLog.DoWriteLog();
                                break;
                            }
                    }

                    // On success, the refresh steps of PostFileOpen are repeated, and then the
                    // goto fields are synced to the new position.
                    if (ret == 0)
                    {
                        UpdateClipInAndOut();

                        // The speed display is reset to 0 before the train rule may set it to 1.
                        CurrentSpeed = 0;
                        UpdateSpeedDisplay( CurrentSpeed );
                        _mmePlayer.SetSMEnable( checkBoxSlowMotion.Checked );

                        if (_mmePlayer.GetState() != NoMediaState)
                        {
                            Text = GetAppName() + " - " + _openFileAtTcCurrentFilename;
                        }

                        UpdateClipInAndOut();

                        // After a successful open, _timecodeSystem is reset to the media's video
                        // system. This replaces any value SetConfig derived from a user or TOD
                        // time code.
                        _videoSystem = (int)_mmePlayer.GetVideoSystem();
                        _timecodeSystem = _videoSystem;

                        // For Trainchecker Hack -> Real time playback
                        bool train = false;
                        // Only a train opened without a start time code gets its speed display
                        // forced to 1.
                        if (_isTrainPlayer && _openFileAtTcCurrentTc == "undefined")
                        {
                            train = true;
                            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "File is TRAIN -> set my SpeedFactor to 1 " + filename );
                        }

                        if (train)
                        {
                            UpdateSpeedDisplay( 1 );
                        }
                        // The date picker and text box are filled from the new position in the
                        // player's kind.
                        UpdateDateTimePickerGotoTc();
                    }

                    return ret;
                }
                catch (AccessViolationException ex)
                {
                    // ret is still -1 if the fault came from the open call itself, otherwise it
                    // holds the open's result.
                    CurrentTestReport?.LogException( ex.Message );
                    CLog.AddError( APPLICATIONS.TESTPLAYERDLL, string.Format( "ERROR: OCX access violation while opening : {0}", _openFileAtTcCurrentFilename ) );
                    CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, string.Format( "ERROR: OCX access violation while opening : {0}", ex.Message ) );
                    CLog.DoWriteLog();
                    return ret;
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including a missing essence selection or an unparsable tc,
                // returns -1.
                CurrentTestReport?.LogException( ex.Message );
                CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, string.Format( "ERROR: Exception while opening : {0}", ex.Message ) );
                CLog.DoWriteLog();
                return -1;
            }
        }

        /// <summary>
        /// Reaching the end of the media sets the displayed speed to 0.
        /// </summary>
        private void Dll_FireStateChangedCallBack( uint state )
        {
            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "Dll_FireStateChangedCallBack" );
            CLog.DoWriteLog();

            if (state == MediaEofReachedState)
            {
                UpdateSpeedDisplay( 0.0f );
            }
        }

        private void Dll_FireSnapShotDoneCallBack( ulong retval)
        {
            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "Dll_FireSnapShotDoneCallBack retval=" + retval.ToString() );
            CLog.DoWriteLog();
        }
        private void Dll_FireMouseClickedCallBack( uint buttonMask, uint xPos, uint yPos )
        {
            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, "Dll_FireMouseClickedCallBack" );
            CLog.DoWriteLog();
        }
        private void Dll_FireMouseMovedCallBack( uint xPos, uint yPos )
        {
        }
        /// <summary>
        /// When media limits change, the clip bounds are re-read, and growing media is flagged in
        /// the position label.
        /// </summary>
        private void Dll_FireMediaLimitsChangedCallBack( ulong tcIn, ulong tcOutExcl, bool isGrowing )
        {
            UpdateClipInAndOut();
            _isGrowing = isGrowing;
        }
        private void Dll_FireLimitsChangedCallBack( ulong tcIn, ulong tcOutExcl )
        {
            // An undefined bound puts the handle back at the end of the 0..10000 shuttle range.
            if (tcIn == UndefinedTc)
                range2Slider1.SelectedMin = 0;
            if (tcOutExcl == UndefinedTc)
                range2Slider1.SelectedMax = 10000;
        }

        private void PostFileOpen( Errors returnCode)
        {
            string text;

            // Every non-OK code is logged and shown in a modal box, which blocks a running script
            // until it is dismissed.
            if (( returnCode != Errors.MME_OK ))
            {
                switch (returnCode)
                {
                    case Errors.MME_NO_MEDIA:
                        // Each message names the caller's file, not the FTP-resolved path.
                        text = string.Format( "ERROR: No media : {0}", _openFileAtTcCurrentFilename );
                        break;
                    case Errors.MME_FILE_OPEN_ERROR:
                        text = string.Format( "ERROR: Unable to open media : {0}", _openFileAtTcCurrentFilename );
                        break;
                    case Errors.MME_INVALID_TIME_CODE:
                        text = string.Format( "ERROR: Invalid time code : {0}", _openFileAtTcCurrentFilename );
                        break;
                    case Errors.MME_UNSUPPORTED_MEDIA_CODEC:
                        text = string.Format( "ERROR: Unsupported codec for media : {0}", _openFileAtTcCurrentFilename );
                        break;
                    case Errors.MME_MEDIA_ACCESS_ERROR:
                        text = string.Format( "ERROR: Unable to access the media : {0}", _openFileAtTcCurrentFilename );
                        break;
                    case Errors.MME_INVALID_MEDIA:
                        text = string.Format( "ERROR: Invalid media : {0}", _openFileAtTcCurrentFilename );
                        break;
                    case Errors.MME_METHOD_NOT_AVAILABLE:
                        text = string.Format( "ERROR: Fct not available for : {0}", _openFileAtTcCurrentFilename );
                        break;
                    case Errors.MME_INVALID_ARGUMENT:
                        text = string.Format( "ERROR: Fct was called with invalid arguments for : {0}", _openFileAtTcCurrentFilename );
                        break;
                    default:
                        text = string.Format( "ERROR: Unknown : {0}", _openFileAtTcCurrentFilename );
                        break;
                }

                CLog.AddError( APPLICATIONS.TESTPLAYERDLL, text );
                CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, text );
                CLog.DoWriteLog();
                MessageBox.Show( text );
                return;
            }

            // The title gets the file name only when the player reports media.
            if (_mmePlayer.GetState() != NoMediaState)
            {
                Text = GetAppName() + " - " + _openFileAtTcCurrentFilename;
            }

            // Freeze counts start from zero for each opened media.
            _mmePlayer.ResetFreezeFrameCounter();

            UpdateClipInAndOut();

            // The video system is refreshed here and again in OpenFileAtTC; both read the same
            // player value.
            _videoSystem = (int)_mmePlayer.GetVideoSystem();
            _timecodeSystem = _videoSystem;

            // For Trainchecker Hack -> Real time playback
            bool train = false;
            // Same train rule as OpenFileAtTC, without the log line.
            if (_isTrainPlayer && _openFileAtTcCurrentTc == "undefined")
            {
                train = true;
            }

            if (train)
            {
                UpdateSpeedDisplay( 1 );
            }

        }

        #endregion

        #region methods

        /// <summary>
        /// Replacing the report drops the previous one unsaved.
        /// </summary>
        public void NewTestReport( string name )
        {
            CurrentTestReport = new TestReport( name );
        }

        public void SaveTestReport( string path )
        {
            try
            {
                if (CurrentTestReport != null)
                {
                    CurrentTestReport.SaveToFile( path );
                    // After a save the report is cleared, so RecordMeasure and LogCommand stop
                    // writing to any report until NewTestReport.
                    CurrentTestReport = null;
                }
            }
            catch (Exception e)
            {
                // If SaveToFile throws, the report is kept, so the exception is logged into it and
                // a later save can retry.
                CurrentTestReport?.LogException( e.Message );
            }
        }

		public void Close()
		{
            try
            {
                // This method hides Form.Close: callers close the player's media and the window
                // stays open.
                _mmePlayer.Close();
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
            }
        }

        public int NextFrame( uint nbFrames )
        {
            try
            {
                // Only the command name is logged; the frame count is not part of the recorded
                // line.
                LogCommand( "NextFrame" );
                int ret = (int)_mmePlayer.NextFrame( nbFrames );
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public int PreviousFrame( uint nbFrames )
        {
            try
            {
                LogCommand( "PreviousFrame" );
                int ret = (int)_mmePlayer.PreviousFrame( nbFrames );
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        /// <summary>
        /// This is the population standard deviation, sqrt(E[x²] - avg²). For 10, 20 and 30, avg is
        /// 20, E[x²] is 466.67 and dev is 8.16.
        /// </summary>
        public void ShowPerformanceMeasureSummary()
        {
            foreach (var name in AllMeasures.Keys)
            {
                double sum = 0;
                double ssum = 0;
                // count is a double so the divisions below are floating; RecordMeasure never
                // leaves an empty list, so count is at least 1.
                double count = AllMeasures[name].Count;
                double min = Double.MaxValue;
                // Double.MinValue is the most negative double, so the first measure always
                // replaces it.
                double max = Double.MinValue;

                foreach (var measure in AllMeasures[name])
                {
                    double d = (double)measure;
                    sum += d;
                    ssum += d * d;
                    if (d < min)
                        min = d;
                    if (d > max)
                        max = d;
                }

                double avg = sum / count;
                double dev = Math.Sqrt( ssum / count - avg * avg );
                LogPerfMeasure( "*******************************************************" );
                LogPerfMeasure( String.Format( "Summary for measure: {0}", name ) );
                LogPerfMeasure( String.Format( "Count         = {0:F0}", count ) );
                LogPerfMeasure( String.Format( "Average       = {0:F2}", avg ) );
                LogPerfMeasure( String.Format( "Min           = {0:F2}", min ) );
                LogPerfMeasure( String.Format( "Max           = {0:F2}", max ) );
                LogPerfMeasure( String.Format( "Std Dev       = {0:F2}", dev ) );
            }
            LogPerfMeasure( "*******************************************************" );
            // Player counters follow the per-measure blocks.
            LogPerfMeasure( String.Format( "Freeze Count = {0}", _mmePlayer.GetCounter( FreezeCounter ) ) );
            LogPerfMeasure( String.Format( "Missed Frame Count = {0}", _mmePlayer.GetCounter( MissedFrameCounter ) ) );
            LogPerfMeasure( String.Format( "Last average Frame Rate = {0}", averagedFrameRate ) );

            LogPerfMeasure( "*******************************************************" );
        }

        protected string MeasuresOutputFile;

        /// <summary>
        /// Each call subscribes LogPerfMeasureInOwnLog again, so calling it twice writes every line
        /// twice.
        /// </summary>
        public void SelectMeasuresOutputFile( string outputFile )
        {
            MeasuresOutputFile = outputFile;
            LogPerfMeasure += LogPerfMeasureInOwnLog;

            // The banner goes to every current handler and marks where this file's output starts.
            LogPerfMeasure( "******************************************************************" );
        }

        public int Play()
        {
            try
            {
                LogCommand( "Play" );
                int ret = (int)_mmePlayer.Play();
                // The display assumes 1x after Play whatever the player returned.
                UpdateSpeedDisplay( 1.0f );
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public void SetMemoryLogLocation( string logPath )
        {
            _memoryLogLocation = logPath;
        }

        /// <summary>
        /// delay is in seconds. The file is created or appended to, and a delay of 0 or less is
        /// rejected by Timer.Interval. StopMemoryProfiling needs a prior start.
        /// </summary>
        public void StartMemoryProfiling( int delay )
        {
            // AppendText creates the file when needed and keeps earlier rows.
            _memoryProfilingWriter = File.AppendText( _memoryLogLocation );
            MemoryProfilingTimer = new System.Windows.Forms.Timer();
            // The interval is in ms, so a delay of 5 gives 5000.
            MemoryProfilingTimer.Interval = delay * 1000;
            MemoryProfilingTimer.Tick += new System.EventHandler( MemoryProfilingLog );
            MemoryProfilingTimer.Start();
        }

        public void StopMemoryProfiling()
        {
            MemoryProfilingTimer.Stop();
            _memoryProfilingWriter.Close();
        }

        System.Windows.Forms.Timer MemoryProfilingTimer;

        private void MemoryProfilingLog( System.Object sender, System.EventArgs e )
        {
            // Each tick appends one row to the writer opened by StartMemoryProfiling.
            TraceProcessInfos( _memoryProfilingWriter );
        }

        private void TraceProcessInfos( StreamWriter sw )
        {
            string workingSet = "";
            string pagedMemory = "";
            // Each value comes from a new Process snapshot; memory sizes are in bytes.
            long w = Process.GetCurrentProcess().WorkingSet64;
            workingSet = w.ToString();
            long p = Process.GetCurrentProcess().PagedMemorySize64;
            pagedMemory = p.ToString();
            string virtualMemory = "";
            string privateMemory = "";
            long v = Process.GetCurrentProcess().VirtualMemorySize64;
            virtualMemory = v.ToString();
            long pr = Process.GetCurrentProcess().PrivateMemorySize64;
            privateMemory = pr.ToString();
            int HC = Process.GetCurrentProcess().HandleCount;
            string handleCount = HC.ToString();
            int TC = Process.GetCurrentProcess().Threads.Count;
            string numthreads = TC.ToString();

            // One CSV row per tick: working set, paged, virtual, private, handles and threads,
            // each quoted and separated by ';'.
            sw.WriteLine( "\"" + workingSet + "\";\"" + pagedMemory + "\";\"" + virtualMemory + "\";\"" + privateMemory + "\";\"" + handleCount + "\";\"" + numthreads + "\"" );
            // Flushing after every row keeps the CSV current while profiling runs.
            sw.Flush();
        }

        public int ReversePlay()
        {
            try
            {
                LogCommand( "ReversePlay" );
                int ret = (int)_mmePlayer.ReversePlay();
                // Reverse play is shown as -1x.
                UpdateSpeedDisplay( -1.0f );
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public int GotoStart()
        {
            try
            {
                LogCommand( "GotoStart" );
                // The player is paused first so it does not keep playing from the new position;
                // the speed display is set to 0 to match.
                int ret = (int)_mmePlayer.Pause();
                ret = (int)_mmePlayer.GotoStart();
                UpdateSpeedDisplay( 0.0f );
                UpdatePosDisplay();

                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public int GotoEnd()
        {
            try
            {
                LogCommand( "GotoEnd" );
                // Same pause-then-move order as GotoStart; only the result of the move is
                // returned.
                int ret = (int)_mmePlayer.Pause();
                ret = (int)_mmePlayer.GotoEnd();
                UpdateSpeedDisplay( 0.0f );
                UpdatePosDisplay();
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public int Pause()
        {
            try
            {
                LogCommand( "Pause" );
                int ret = (int)_mmePlayer.Pause();
                UpdateSpeedDisplay( 0.0f );
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public void Show()
        {
            try
            {
                LogCommand( "Show" );

                // CreateControl makes sure the handle exists, so OnHandleCreated has added the
                // About item before the form appears.
                CreateControl();
                // This calls the base Form.Show, because this class's own Show hides it.
                base.Show();
                Invalidate();

                if (this.InvokeRequired)
                {
                    this.BeginInvoke( new MethodInvoker( this.Update ) );
                }
                else
                {
                    this.Update();
                }
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
            }
        }

        public void SetWindowPos( int x, int y )
        {
            try
            {
                LogCommand( "SetWindowPos", x, y );
                System.Drawing.Point point = new System.Drawing.Point( x, y );
                // For a top-level form, Location is in screen coordinates.
                Location = point;

                Invalidate();
                this.Update();
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
            }
        }

        public int Forward( float speed )
        {
            try
            {
                LogCommand( "Forward", speed );
                int ret = (int)_mmePlayer.FastForward( speed );
                // The display shows the requested speed, not a value read back from the player.
                UpdateSpeedDisplay( speed );
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public int Reverse( float speed )
        {
            try
            {
                LogCommand( "Reverse", speed );
                int ret = (int)_mmePlayer.FastRewind( speed );
                UpdateSpeedDisplay( -speed );
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public int Goto( float secAfterStart )
        {
            try
            {
                LogCommand( "Goto", secAfterStart );
                // Seconds go to milliseconds and then to a legacy frame offset, which is added to
                // the legacy clip in. 2.5 seconds is asked for as 2500 ms.
                ulong tc = _mmePlayer.Convertms2TC( (double)( secAfterStart * 1000.0f ), (uint)_videoSystem, TcKindLegacy );
                // The target is an absolute legacy frame, so the result does not depend on the
                // current TcKind.
                int ret = (int)_mmePlayer.GotoTimeCode( _legacyClipIn + tc, TcKindLegacy );
                UpdatePosDisplay();
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public int Fetch( float secAfterStart )
        {
            try
            {
                LogCommand( "Fetch", secAfterStart );
                // This uses the same seconds-from-clip-in conversion as Goto, but with
                // FetchtoTimeCode.
                ulong tc = _mmePlayer.Convertms2TC( (double)( secAfterStart * 1000.0f ), (uint)_videoSystem, TcKindLegacy );
                int ret = (int)_mmePlayer.FetchtoTimeCode( _legacyClipIn + tc, TcKindLegacy );
                UpdatePosDisplay();
                return ret;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
                return -1;
            }
        }

        public void EnableLocalCommanding( bool enable )
        {
            string text = "false";
            if (enable)
            {
                text = "true";
            }
            // The flag is passed as text, so the recorded line carries a quoted "true" or "false".
            LogCommand( "EnableLocalCommanding", text );

            foreach (Control c in this.Controls)
            {
                // Only Button and TrackBar controls are toggled; other control types keep their
                // state.
                if (c is Button || c is TrackBar)
                {
                    c.Enabled = enable;
                }
            }
            this.Update();
        }

        public void Browse( float intervalMs, int count )
        {
            try
            {
                LogCommand( "Browse", intervalMs, count );
                // A count of -1 hands browsing to the timer. Any other count steps synchronously
                // from the clip in and pauses at the end. With 1000 ms and count 3, fetches land
                // at in+1 s, in+2 s and in+3 s.
                if (count == -1)
                {
                    AutoBrowse = true;
                    // BrowseCount -1 makes the timer browse without limit.
                    BrowseAmplitude = _mmePlayer.Convertms2TC( (double)intervalMs, (uint)_videoSystem, GetCurrentTcKindId() );
                    BrowseCount = count;
                    BrowseCounter = 0;
                }
                else
                {
                    Pause();
                    ulong amplitude = _mmePlayer.Convertms2TC( (double)intervalMs, (uint)_videoSystem, GetCurrentTcKindId() );
                    // Synchronous stepping starts from the cached clip in, not from the current
                    // position.
                    ulong tc = _clipIn;
                    // A count of 0 makes no fetch; Pause still runs before and after.
                    for (ulong i = 0; i < ( (ulong)count ); i++)
                    {
                        tc = AddTimeCodes( tc, amplitude );

                        _mmePlayer.FetchtoTimeCode( tc, GetCurrentTcKindId() );

                        // From another thread the display updates are only queued and may run
                        // after the loop ends.
                        if (this.InvokeRequired)
                        {
                            this.BeginInvoke( new MethodInvoker( UpdatePosDisplay ) );
                        }
                        else
                        {
                            UpdatePosDisplay();
                        }
                    }
                    Pause();
                }
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
            }
        }

        public void BrowseRelative( float amplitudeMs )
        {
            // The amplitude is converted in the current kind. A negative amplitude moves back
            // through SubTimeCodes, any other forward through AddTimeCodes, and the new position
            // is fetched, not played. Nothing is logged, so it does not appear in a recorded
            // script.
            ulong amplitude = _mmePlayer.Convertms2TC( (double)amplitudeMs, (uint)_videoSystem, GetCurrentTcKindId() );

            ulong currentPos = _mmePlayer.GetTimeCode( TcPosCurrent, GetCurrentTcKindId() );
            if (amplitudeMs < 0)
            {
                _mmePlayer.FetchtoTimeCode( SubTimeCodes( currentPos, amplitude ), GetCurrentTcKindId() );
            }
            else
            {
                _mmePlayer.FetchtoTimeCode( AddTimeCodes( currentPos, amplitude ), GetCurrentTcKindId() );
            }
        }

        public bool SetConfig( string name, string value )
        {
            // TcKind is handled here, with the name compared ignoring case and the value
            // lowercased. Unknown values become legacy. Every other name goes to the player.
            if (name.Equals( "TcKind", StringComparison.CurrentCultureIgnoreCase ))
            {
                switch (value.ToLower())
                {
                    case "usr":
                        CurrentTcKind = "usr";
                        // The player kind is set before UpdateClipInAndOut so the new bounds come
                        // back in the new kind.
                        _mmePlayer.SetTimeCodeKind( TcKindUser );
                        UpdateClipInAndOut();
                        labelTcKind.Text = @"TC Kind = USR";
                        // The template text is replaced by UpdateDateTimePickerGotoTc at the end
                        // of this method.
                        textBoxTimePicker.Text = "00:00:00";
                        // The date picker supplies the day for user and TOD entries only.
                        dateTimePickerGotoTC.Enabled = true;
                        {
                            // In user and TOD kinds the time code system is taken from the format
                            // of the current position's time code.
                            ulong current = _mmePlayer.GetTimeCode( TcPosCurrent, GetCurrentTcKindId() );

                            TimeCode timeCode = CreateTimeCodeFromUInt64( current );
                            _timecodeSystem = GetVideoSysFromTimeCode( timeCode.VideoFormat );
                        }
                        break;
                    case "tod":
                        CurrentTcKind = "tod";
                        _mmePlayer.SetTimeCodeKind( TcKindTod );
                        UpdateClipInAndOut();
                        labelTcKind.Text = @"TC Kind = TOD";
                        textBoxTimePicker.Text = "00:00:00";
                        dateTimePickerGotoTC.Enabled = true;
                        {
                            ulong current = _mmePlayer.GetTimeCode( TcPosCurrent, GetCurrentTcKindId() );

                            TimeCode timeCode = CreateTimeCodeFromUInt64( current );
                            _timecodeSystem = GetVideoSysFromTimeCode( timeCode.VideoFormat );
                        }
                        break;
                    case "legacy":
                    default:
                        CurrentTcKind = "legacy";
                        _mmePlayer.SetTimeCodeKind( TcKindLegacy );
                        UpdateClipInAndOut();
                        labelTcKind.Text = @"TC Kind = Legacy";
                        textBoxTimePicker.Text = "0000";
                        dateTimePickerGotoTC.Enabled = false;
                        // Legacy takes the time code system straight from the media's video
                        // system.
                        _timecodeSystem = _videoSystem;
                        break;
                }
                UpdateDateTimePickerGotoTc();
                return true;
            }

            // The player's result is returned unchanged for every other name.
            return _mmePlayer.SetConfig( name, value );
        }

        virtual public double GetLastPerformanceMeasure()
        {
            // The base window keeps no single last measure and returns 0; derived windows can
            // override it.
            return 0;
        }
        public void ResetPerformanceMeasureSummary()
        {
            LogCommand( "ResetPerformanceMeasureSummary" );
            // Only measures are cleared; player counters and the frame-rate average remain.
            AllMeasures.Clear();
        }

        public void SelectXT( string ftpUrl )
        {
            LogCommand( "SelectXT", ftpUrl );
            // The URL is used as given, without the prefixing buttonConnectToXT_Click applies.
            FtpUrl = ftpUrl;
            comboBoxXTAddress.Text = ftpUrl;
        }

        public void Log( string text )
        {
            // The text goes to the common log and to every LogPerfMeasure handler, including a
            // measures file once one is selected.
            CLog.AddLog( APPLICATIONS.TESTPLAYERDLL, text );
            LogPerfMeasure( text );
        }

        public int GetVideoSystem()
        {
            return (int)_mmePlayer.GetVideoSystem();
        }

        /// <summary>
        /// This updates the kind only; labels, clip bounds and the goto fields keep their previous
        /// state, unlike SetConfig("TcKind").
        /// </summary>
        public int SetTimeCodeKind( uint kind )
        {
            switch (kind)
            {
                case TcKindUser:
                    CurrentTcKind = "usr";
                    break;
                case TcKindTod:
                    CurrentTcKind = "tod";
                    break;
                case TcKindLegacy:
                default:
                    CurrentTcKind = "legacy";
                    break;
            }
            // The id goes to the player unchanged even when it matched no case above.
            return (int)_mmePlayer.SetTimeCodeKind( kind );
        }
        public uint GetTimeCodeKind()
        {
            return _mmePlayer.GetTimeCodeKind();
        }

        public string GetTimeCode( int kind )
        {
            // kind here is the position selector (current, first or last), not a time code kind;
            // the value is read and formatted in the current kind.
            return GetStringFromUInt64( _mmePlayer.GetTimeCode( (uint)kind, GetCurrentTcKindId() ) );
        }

        public int GotoTimeCode( string tc )
        {
            // The string is parsed in the current kind, such as "1500" as a frame count in legacy
            // kind.
            return (int)_mmePlayer.GotoTimeCode( CreateUInt64FromString( tc ), GetCurrentTcKindId() );
        }

        public int FetchtoTimeCode( string tc )
        {
            return (int)_mmePlayer.FetchtoTimeCode( CreateUInt64FromString( tc ), GetCurrentTcKindId() );
        }

        public int GetState()
        {
            return (int)_mmePlayer.GetState();
        }

        /// <summary>
        /// This is hidden from COM because the status struct is passed only to .NET callers.
        /// </summary>
        [ComVisible( false )]
        public MMEPlayerStatusStruct GetPlayerStatus()
        {
            return _mmePlayer.GetPlayerStatus();
        }

        public int SetLimits( string tcIn, string tcOutExcl )
        {
            // Both bounds are parsed in the current kind; the limits callback then resets the
            // slider handles for undefined bounds.
            return (int)_mmePlayer.SetLimits( CreateUInt64FromString( tcIn ), CreateUInt64FromString( tcOutExcl ), GetCurrentTcKindId() );
        }

        public int Clip_SetIn( string tcIn )
        {
            return (int)_mmePlayer.Clip_SetIn( CreateUInt64FromString( tcIn ), GetCurrentTcKindId() );
        }

        public int Clip_SetOut( string tcOutExcl )
        {
            return (int)_mmePlayer.Clip_SetOut( CreateUInt64FromString( tcOutExcl ), GetCurrentTcKindId() );
        }

        public void Clip_ClearIn()
        {
            _mmePlayer.Clip_ClearIn();
        }

        public void Clip_ClearOut()
        {
            _mmePlayer.Clip_ClearOut();
        }

        public string Clip_GetIn()
        {
            // Clip points are read and formatted in the current kind, like GetTimeCode.
            return GetStringFromUInt64( _mmePlayer.Clip_GetIn( GetCurrentTcKindId() ) );
        }

        public string Clip_GetOut()
        {
            return GetStringFromUInt64( _mmePlayer.Clip_GetOut( GetCurrentTcKindId() ) );
        }

        public void SetOffsetTC( string tc )
        {
            // Only the low 32 bits of the parsed time code reach the player.
            _mmePlayer.SetOffsetTC( (uint)CreateUInt64FromString( tc ) );
        }

        public string GetOffsetTC()
        {
            // The player value is narrowed to 32 bits before formatting, as SetOffsetTC does on
            // the way in.
            return GetStringFromUInt64( (uint)_mmePlayer.GetOffsetTC() );
        }

        public void SetAudioOutputChannelStr( string audioChannels )
        {
            _mmePlayer.SetAudioOutputChannelStr( audioChannels );
        }

        public string GetAudioOutputChannelStr()
        {
            return _mmePlayer.GetAudioOutputChannelStr();
        }
        #endregion

        #region Volume

        private void trackBarVolume_MouseDown( object sender, MouseEventArgs e )
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // A press applies the gain at once through the move handler.
            trackBarVolume_MouseMove( sender, e );
        }

        private void trackBarVolume_MouseMove( object sender, MouseEventArgs e )
        {
            // Gain changes are ignored while no media is loaded.
            if (_mmePlayer.GetState() == NoMediaState)
            {
                return;
            }

            // The trackbar and label show the gain read back from the player, not the value
            // requested.
            if (e.Button == MouseButtons.Left)
            {
                LogCommand( "SetGain", trackBarVolume.Value );
                _mmePlayer.SetGain( trackBarVolume.Value );
                int newGain = _mmePlayer.GetGain();
                trackBarVolume.Value = newGain;
                CurrentVolume.Text = newGain.ToString();
                this.Update();
            }
        }

        private void trackBarVolume_MouseUp( object sender, MouseEventArgs e )
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // The release repeats the move so the final thumb position is applied.
            trackBarVolume_MouseMove( sender, e );
        }

        #endregion

        #region Browse Auto

        /// <summary>
        /// Base FTP URL that CLP and TRN names are appended to. buttonConnectToXT_Click and
        /// SelectXT set it, and the script recorder writes it into the header.
        /// </summary>
        protected string FtpUrl;

        /// <summary>
        /// Flags polled by AutoBehaviours every 50 ms.
        /// </summary>
        protected bool AutoBrowse = false;
        protected bool AutoLoop = false;
        protected bool AutoNextFrame = false;
        protected bool AutoPreviousFrame = false;
        /// <summary>
        /// In the current kind's units, as returned by Convertms2TC.
        /// </summary>
        protected ulong BrowseAmplitude = 0;
        /// <summary>
        /// BrowseCount 0 or below browses without limit; BrowseCounter counts steps since the
        /// start.
        /// </summary>
        protected int BrowseCount = -1;
        protected int BrowseCounter = 0;
        /// <summary>
        /// Script recording state: the text gathered so far and the elapsed time of the last
        /// recorded command.
        /// </summary>
        protected bool IsRecording = false;
        protected string ScriptContent;
        protected double LastRecordedScriptCommand = 0;

        protected void buttonBrowseAuto_Click( object sender, EventArgs e )
        {
            if (!AutoBrowse)
            {
                buttonBrowseAuto.Text = "Stop Browse";
                AutoBrowse = true;
                BrowseCount = -1;
                BrowseCounter = 0;
                // Playback is paused so browsing starts from a still position.
                Pause();
                // The text box holds milliseconds, 3000 by default.
                BrowseAmplitude = _mmePlayer.Convertms2TC( (double)int.Parse( textBoxBrowseAmplitude.Text ), (uint)_videoSystem, GetCurrentTcKindId() );
            }
            else
            {
                buttonBrowseAuto.Text = "Browse Auto";
                AutoBrowse = false;
            }
        }

        protected void checkBoxLoop_CheckedChanged( object sender, EventArgs e )
        {
            AutoLoop = checkBoxLoop.Checked;
        }

        #endregion

        #region speed

        /// <summary>
        /// The speed used by the &gt;&gt; and &lt;&lt; buttons, set from their context menu.
        /// </summary>
        private float _speed = 35f;

        private void buttonFastForward_Click( object sender, System.EventArgs e )
        {
            Forward( _speed );
        }

        private void toolStripMenuItem_Click( object sender, EventArgs e )
        {
            // The Tag holds the percentage as text; "25" gives 0.25x.
            float percent = float.Parse( ( (ToolStripMenuItem)sender ).Tag.ToString() );
            // Menu tags are percentages, so "3500" gives 35x. The initial _speed of 35 matches
            // that entry.
            _speed = percent / 100f;
            labelFR.Text = Convert.ToString( _speed );
        }

        private void buttonPlayReverse_Click( object sender, EventArgs e )
        {
            ReversePlay();
        }

        #endregion

        #region audio

        private void comboBoxXTPriority_SelectedIndexChanged( object sender, EventArgs e )
        {
            uint value = (uint)( comboBoxXTPriority.SelectedIndex );
            // Index 0..7 becomes priority 1..8.
            _mmePlayer.SetXTPriority( value + 1 );
        }

        private void comboBoxAudio_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Combo index 0 is "mute" and becomes "m"; index n becomes channel n-1. Left index 3
            // with right index 0 sends "--audio_stereo_2_m".
            string leftAudio = ( comboBoxAudioLeft.SelectedIndex > 0 ) ? string.Format( "{0}", comboBoxAudioLeft.SelectedIndex - 1 ) : "m";
            string rightAudio = ( comboBoxAudioRight.SelectedIndex > 0 ) ? string.Format( "{0}", comboBoxAudioRight.SelectedIndex - 1 ) : "m";
            string audioChannels = "";
            audioChannels += string.Format( @"--audio_stereo_{0}_{1}", leftAudio, rightAudio );
            _mmePlayer.SetAudioOutputChannelStr( audioChannels );

            // The string read back is split on '_'. "--audio_stereo_2_m" gives tokens "--audio",
            // "stereo", "2" and "m", so tokens 2 and 3 are left and right. The combos then show
            // what the player kept. Setting SelectedIndex re-enters this handler only when the
            // index actually changes, so the loop settles.
            audioChannels = _mmePlayer.GetAudioOutputChannelStr();
            string[] tokens = audioChannels.Split( '_' );
            leftAudio = tokens[2];
            rightAudio = tokens[3];
            comboBoxAudioLeft.SelectedIndex = ( leftAudio == "m" ) ? 0 : Convert.ToInt16( leftAudio ) + 1;
            comboBoxAudioRight.SelectedIndex = ( rightAudio == "m" ) ? 0 : Convert.ToInt16( rightAudio ) + 1;
        }

        private void checkBoxVUAudio_CheckedChanged( object sender, EventArgs e )
        {
            if (checkBoxVUAudio.CheckState == CheckState.Checked)
            {
                _mmePlayer.ShowVuMeters();
            }
            else
            {
                _mmePlayer.HideVuMeters();
            }
            // The state is saved for the next start, where the constructor restores it.
            GlobalVariables.registryAccess.WriteBool( "VuAudioVisible", checkBoxVUAudio.Checked );
        }

        #endregion

        #region GotoTC/dateTimePicker

        private void buttonReverse_Click( object sender, EventArgs e )
        {
            Reverse( _speed );
        }

        private void buttonGotoTC_Click( object sender, MouseEventArgs e )
        {
            // Kinds below TcKindLegacy are user and TOD, which take an hh:mm:ss[:ff] entry. Legacy
            // takes a plain frame count.
            if (_mmePlayer.GetTimeCodeKind() < TcKindLegacy)
            {
                try
                {
                    // MinValue marks that no time was parsed from the text box.
                    DateTime date = DateTime.MinValue;
                    UInt32 frame = 0;
                    bool isDropFrame = false;

                    if (textBoxTimePicker.Text.Length > 0)
                    {
                        // The text is split on ':', ';' and '.'. "12:30:15" gives three parts and
                        // frame 0. "12:30:15:10" gives frame 10. A trailing separator, as in
                        // "12:30:15:10.", yields a fifth part and marks drop frame. The day always
                        // comes from the date picker.
                        string[] tcComponent = textBoxTimePicker.Text.Split( ":;.".ToCharArray() );
                        if (tcComponent.Length == 3 || tcComponent.Length == 4 || tcComponent.Length == 5)
                        {
                            // Hours, minutes and seconds come from the text, the day from the
                            // picker; a part that is not a number throws into the catch below.
                            date = new DateTime( dateTimePickerGotoTC.Value.Year, dateTimePickerGotoTC.Value.Month, dateTimePickerGotoTC.Value.Day, int.Parse( tcComponent[0] ), int.Parse( tcComponent[1] ), int.Parse( tcComponent[2] ) );
                        }
                        if (tcComponent.Length > 3)
                        {
                            frame = UInt32.Parse( tcComponent[3] );
                        }
                        if (tcComponent.Length > 4)
                        {
                            isDropFrame = true;
                        }
                    }

                    // With fewer than three parts, the picker's full value is used unchanged.
                    if (date == DateTime.MinValue)
                    {
                        date = dateTimePickerGotoTC.Value;
                    }

                    // The entry is packed as a legacy-type TimeCode in the current video format,
                    // as CreateUInt64FromString does.
                    TimeCode timeCode = new TimeCode( date, frame, isDropFrame, GetVideoSystemForTimeCode( _timecodeSystem ), CIPRemoteConstants.TC_TYPE.TYPE_LEGACY );
                    // Only Control on its own selects FetchtoTimeCode; any other modifier state
                    // uses GotoTimeCode.
                    if (Form.ModifierKeys == Keys.Control)
                    {
                        _mmePlayer.FetchtoTimeCode( GetUInt64FromTimeCode( timeCode ), GetCurrentTcKindId() );
                    }
                    else
                    {
                        _mmePlayer.GotoTimeCode( GetUInt64FromTimeCode( timeCode ), GetCurrentTcKindId() );
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show( "Invalid TimeCode: " + ex.Message );
                    return;
                }
            }
            else
            {
                try
                {
                    // In legacy kind the box holds a plain frame count.
                    ulong timeCode = ulong.Parse( textBoxTimePicker.Text );
                    if (Form.ModifierKeys == Keys.Control)
                    {
                        _mmePlayer.FetchtoTimeCode( timeCode, GetCurrentTcKindId() );
                    }
                    else
                    {
                        _mmePlayer.GotoTimeCode( timeCode, GetCurrentTcKindId() );
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show( "Invalid TimeCode: " + ex.Message );
                    return;
                }
            }
        }

        /// <summary>
        /// currentPosLegacy here holds the user or TOD position used for the picker date. In legacy
        /// kind, currentPosLtc64 holds the legacy count shown in the text box.
        /// </summary>
        void UpdateDateTimePickerGotoTc()
        {
            ulong currentPosLegacy;
            ulong currentPosLtc64 = 0;
            switch (_mmePlayer.GetTimeCodeKind())
            {
                case TcKindUser:
                    currentPosLegacy = _mmePlayer.GetTimeCode( TcPosCurrent, TcKindUser );
                    break;
                case TcKindTod:
                    currentPosLegacy = _mmePlayer.GetTimeCode( TcPosCurrent, TcKindTod );
                    break;
                case TcKindLegacy:
                default:
                    // In legacy kind the TOD position still supplies the date.
                    currentPosLegacy = _mmePlayer.GetTimeCode( TcPosCurrent, TcKindTod );
                    currentPosLtc64 = _mmePlayer.GetTimeCode( TcPosCurrent, TcKindLegacy );
                    break;
            }

            TimeCode timecode = CreateTimeCodeFromUInt64( currentPosLegacy );
            // Only the date part goes into the picker; the time goes into the text box.
            DateTime date = new DateTime( timecode.Year, timecode.Month, timecode.Day );
            dateTimePickerGotoTC.Value = date;

            if (_mmePlayer.GetTimeCodeKind() == TcKindLegacy)
            {
                textBoxTimePicker.Text = currentPosLtc64.ToString();
            }
            else
            {
                textBoxTimePicker.Text = timecode.ToString();
            }
        }
        #endregion

        #region xt ftp

        private void FillXtAddressesCombo()
        {
            // The list is rebuilt each time, so HandleXtAddresses can call this after saving.
            comboBoxXTAddress.Items.Clear();

            string lastAddresses = GetLastXtAddresses();
            if (lastAddresses == null)
                return;

            // The stored list ends with ';', so the last item added is an empty string. The first
            // address is shown as the current text.
            foreach (string s in lastAddresses.Split( ";".ToCharArray() ))
            {
                comboBoxXTAddress.Items.Add( s );
            }
            if (lastAddresses.Length > 0)
            {
                // The text up to the first ';' is the most recent address, because
                // HandleXtAddresses puts it at the front.
                comboBoxXTAddress.Text = lastAddresses.Substring( 0, lastAddresses.IndexOf( ";" ) );
            }
            else
            {
                comboBoxXTAddress.Text = @"Enter an XT IP address (ex: 172.22.5.1)";
            }
        }

        private string GetLastXtAddresses()
        {
            // CreateSubKey opens the key or creates it. A missing value is returned as an empty
            // string.
            RegistryKey subKey = Registry.CurrentUser.CreateSubKey( @"Software\TORBETOR Broadcast Equipment\PlayerGbE", RegistryKeyPermissionCheck.ReadWriteSubTree );
            // The value must have been stored as a string for this cast.
            string valueString = (string)subKey.GetValue( "lastXtAddresses" );
            if (valueString == null)
            {
                return "";
            }

            return valueString;
        }

        private void comboBoxXTAddress_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Picking an address moves focus to the connect button so the keyboard can press it
            // next.
            buttonConnectToXT.Focus();
        }

        #endregion

        #region jumbo frames

		private void buttonConnectToXT_Click( object sender, System.EventArgs e )
		{
			// FtpUrl takes the typed text before formatting, so later CLP and TRN opens use it
			// even if the check below fails.
			FtpUrl = comboBoxXTAddress.Text ;

			CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("ConnectToXT {0} ...", FtpUrl)) ;
			CLog.DoWriteLog() ;

			try
			{
				// A bare host gets the default FTP login prefix and the /Seq/ folder. A host with
				// a path but no ftp: scheme gets only the prefix. A URL ending in /Seq gets the
				// trailing slash that clip names are appended to.
				if (!FtpUrl.Contains("/"))
				{
					FtpUrl = "ftp://user:password@" + FtpUrl + "/Seq/" ;
				}
				if (!FtpUrl.StartsWith("ftp:"))
				{
					FtpUrl = "ftp://user:password@" + FtpUrl;
				}
				if (FtpUrl.EndsWith("/Seq"))
				{
					FtpUrl = FtpUrl + "/";
				}
			}
			catch(Exception ex)
			{
				CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("ConnectToXT Formatting Url Error! {0}", ex.Message)) ;
				CLog.DoWriteLog() ;
				
				return;
			}

			CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("ConnectToXT Formated Url = {0}", FtpUrl)) ;
			CLog.DoWriteLog() ;

            try
            {
                // The address is stored before the reachability check, so unreachable addresses
                // are remembered too.
                HandleXtAddresses();
            }
            catch (Exception ex)
            {
				CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("ConnectToXT HandleXtAddresses Exception! {0}", ex.Message)) ;
				CLog.DoWriteLog() ;
                return;
            }
			// A failed check leaves the file list as it was.
			if (CheckIpConnectivity(FtpUrl))
			{
				List<XtFtpClient.XtMediaDesc> ar = new List<XtFtpClient.XtMediaDesc>();
				try
				{
					XtFtpClient ftp = new XtFtpClient();
					// The listing type index picks which essence list is requested.
					ar = ftp.GetClipsAndTrainList(FtpUrl, comboBoxXtFtp.SelectedIndex);
				}
				catch (Exception ex)
				{
					CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("ConnectToXT Xt.GetClipsAndTrainList Exception! {0}", ex.Message)) ;
					CLog.DoWriteLog() ;		
					MessageBox.Show(ex.Message, "Could not connect to XT");
					// After an error the empty list makes the box show the no-clips line.
					ar = new List<XtFtpClient.XtMediaDesc>();
				}

				listBoxFileList.Items.Clear();
				if (ar.Count == 0)
				{
					CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, "ConnectToXT No clips found on XT") ;
					CLog.DoWriteLog() ;

					listBoxFileList.Items.Add("No clips found on XT");
				}
				else
				{
					CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("ConnectToXT {0} clips found on XT", ar.Count)) ;
					CLog.DoWriteLog() ;

					foreach (XtFtpClient.XtMediaDesc md in ar)
					{
						listBoxFileList.Items.Add(md._filename);
					}
				}
				// Setting Sorted sorts the whole list once.
				listBoxFileList.Sorted = true;
				CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, "ConnectToXT Done");
				CLog.DoWriteLog();
			}
			else
			{
				CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, "ConnectToXT XT can't be reached !");
				CLog.DoWriteLog();
				MessageBox.Show("XT can't be reached !");
			}
		}

		/// <summary>
		/// Checks if the XT (given by its ftp url) is pingable with jumbo frames
		/// </summary>
		/// <param name="ftpIPs">ftp url of the XT; urls separated by '|' skip the check</param>
		/// <returns>true if the XT answers</returns>
		private bool CheckIpConnectivity( string ftpIPs )
		{
			CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("CheckIPConnectivity {0} ...", ftpIPs)) ;
			CLog.DoWriteLog() ;
            // result stays false, so only the two-address, success and packet-too-big paths return
            // true.
            bool result = false;

			try
			{
				// A '|' means two addresses were given, and the ping check is skipped.
				if( ftpIPs.IndexOf('|') != -1 )
				{
					CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, "CheckIPConnectivity 2 IPs provided --> skip check") ;
					CLog.DoWriteLog() ;
					return true;
				}

				// The IP is the text between the first '@' and the next '/'. A URL without '@'
				// fails here, lands in the catch and is treated as unreachable.
				int atIndex = ftpIPs.IndexOf('@') ;
				int slashIndex = ftpIPs.IndexOf('/', atIndex);
				string currentIP = ftpIPs.Substring(atIndex + 1, slashIndex - atIndex - 1);				
				// IPAddress.Parse needs a literal address; a host name throws and counts as
				// unreachable.
				IPAddress destIp = IPAddress.Parse(currentIP);

				Ping ping = new Ping();
				PingOptions packetToBeSent = new PingOptions();
				// The ping uses 8000 bytes with Don't Fragment set, so success means the path
				// carries jumbo frames.
				packetToBeSent.DontFragment = true;
				byte[] buf = new byte[8000]; // 8000 byte (Must not be greater than 65535-28 bytes)
				int timeout = 1000; // 1 s
				PingReply pingReplyJumbo;
				// Send blocks the UI thread for up to the 1 s timeout.
				pingReplyJumbo = ping.Send(destIp, timeout, buf, packetToBeSent);

				if (pingReplyJumbo.Status == IPStatus.Success)
				{
					CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, "CheckIPConnectivity jumbo ping OK") ;
					CLog.DoWriteLog() ;
                    txtXtJumboframe.Visible = false;
					return true;
				}
                else if (pingReplyJumbo.Status == IPStatus.PacketTooBig)
                {
					CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, "CheckIPConnectivity respond but jumbo NOT ok");
					CLog.DoWriteLog() ;
                    // A host that answers but cannot take the large packet still counts as
                    // reachable, with the warning shown.
                    txtXtJumboframe.Visible = true;
                    return true;
                }
				else
				{
					CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("CheckIPConnectivity Ping Failed: {0}", pingReplyJumbo.Status.ToString())) ;
					CLog.DoWriteLog() ;
                    // Other statuses replace the label text with the status name.
                    txtXtJumboframe.Text = pingReplyJumbo.Status.ToString();
                    txtXtJumboframe.Visible = true;
				}
			}
			catch(Exception ex)
			{
				CLog.AddLog(APPLICATIONS.TESTPLAYERDLL, string.Format("CheckIPConnectivity Exception: {0}", ex.Message)) ;
				CLog.DoWriteLog() ;
			}
            return result;
		}

		private void HandleXtAddresses()
		{
			string lastAddresses = GetLastXtAddresses() ;
			// The current URL moves to the front of the semicolon list. With "a;b;c;" and b
			// selected, removal gives "a;;c;", insertion gives "b;a;;c;", and collapsing gives
			// "b;a;c;".
			lastAddresses = lastAddresses.Replace(this.FtpUrl, "");
			lastAddresses = lastAddresses.Insert(0, this.FtpUrl + ";");
			lastAddresses = lastAddresses.Replace(";;", ";");

			// Written under the same key GetLastXtAddresses reads, and the combo is then reloaded
			// from it.
			RegistryKey subKey = Registry.CurrentUser.CreateSubKey("Software\\TORBETOR Broadcast Equipment\\PlayerGbE", RegistryKeyPermissionCheck.ReadWriteSubTree) ;
			if (subKey != null)
			{
				subKey.SetValue("lastXtAddresses", lastAddresses) ;
			}

			FillXtAddressesCombo();
		}

		#endregion

        private void listBoxFileList_SelectedIndexChanged( object sender, EventArgs e )
        {
            // File selected -> Open clip
            string filename = (string)listBoxFileList.SelectedItem;
            if (filename != null)
            {
                // Listing entries under /Seq/ are reduced to their first 7 characters plus an
                // extension, so "1234A01 ..." opens as "1234A01.CLP". Any entry not ending in CLP
                // is opened as a TRN.
                if (FtpUrl.Contains( "/Seq/" ))
                {
                    if (filename.EndsWith( "CLP" ))
                    {
                        filename = filename.Substring( 0, 7 ) + ".CLP";
                    }
                    else
                    {
                        filename = filename.Substring( 0, 7 ) + ".TRN";
                    }
                }

                // START OPEN //

                // CTRL pressed -> Open
                if (Form.ModifierKeys == Keys.Control)
                {
                    // Equality with ModifierKeys means Control alone; with any other combination
                    // the normal open at the bottom runs.
                    DateTime date = DateTime.MinValue;
                    UInt32 frame = 0;
                    bool isDropFrame = false;
                    if (_mmePlayer.GetTimeCodeKind() < TcKindLegacy)
                    {
                        try
                        {
                            if (textBoxTimePicker.Text.Length > 0)
                            {
                                string[] tcComponent = textBoxTimePicker.Text.Split( ":.;".ToCharArray() );
                                if (tcComponent.Length == 3 || tcComponent.Length == 4 || tcComponent.Length == 5)
                                {
                                    date = new DateTime( dateTimePickerGotoTC.Value.Year, dateTimePickerGotoTC.Value.Month, dateTimePickerGotoTC.Value.Day, int.Parse( tcComponent[0] ), int.Parse( tcComponent[1] ), int.Parse( tcComponent[2] ) );
                                }
                                if (tcComponent.Length > 3)
                                {
                                    frame = UInt32.Parse( tcComponent[3] );
                                }
                                if (tcComponent.Length > 4)
                                {
                                    isDropFrame = true;
                                }
                            }

                            if (date == DateTime.MinValue)
                            {
                                date = dateTimePickerGotoTC.Value;
                            }

                            // The frame is formatted with two digits because
                            // CreateUInt64FromString always reads two characters after the last
                            // ':'. A trailing '.' is the drop-frame marker it looks for.
                            string tc = String.Format( "{0}:{1:00}", date.ToString(), frame );
                            if (isDropFrame)
                            {
                                tc += ".";
                            }

                            OpenFileAtTC( filename, tc );
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show( "Invalid TimeCode: " + exception.Message );
                            return;
                        }
                    }
                    else
                    {
                        // In legacy kind the text box is passed on as the frame-count string.
                        OpenFileAtTC( filename, textBoxTimePicker.Text );
                    }
                }
                // ALT pressed -> OpenAtEnd
                else if (Form.ModifierKeys == Keys.Alt)
                {
                    OpenFileAtEnd( filename, true );
                }
                // SHIFT pressed -> OpenAtEnd + no playing
                else if (Form.ModifierKeys == Keys.Shift)
                {
                    OpenFileAtEnd( filename, false );
                }
                // NO KEY -> Normal open
                else
                {
                    // OpenFile also resolves sidecar XML names.
                    OpenFile( filename );
                }
                // END OPEN //

            }
            // _filename is also updated when nothing is selected, so a later reload gets null and
            // OpenFile returns -1.
            _filename = filename;
        }

        private void PlayerWindow_DragEnter( object sender, DragEventArgs e )
		{
			// Files and plain text are both accepted as a copy; text is taken as a file name.
			if (e.Data.GetDataPresent( DataFormats.FileDrop ) || e.Data.GetDataPresent( DataFormats.Text ))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

        private void PlayerWindow_DragDrop( object sender, DragEventArgs e )
        {
            // The jumbo-frame warning is hidden on every drop.
            txtXtJumboframe.Visible = false;
            // Unlike the list box handler, _filename is set only when a file or text was dropped.
            if (e.Data.GetDataPresent( DataFormats.FileDrop ) || e.Data.GetDataPresent( DataFormats.Text ))
            {
                string filename;
                if (e.Data.GetDataPresent( DataFormats.FileDrop ))
                {
                    string[] filenames = (string[])e.Data.GetData( DataFormats.FileDrop );
                    // Only the first of several dropped files is opened.
                    filename = filenames[0];
                }
                else
                {
                    filename = (string)e.Data.GetData( DataFormats.Text );
                }

                // START OPEN //

                // CTRL pressed -> Open
                if (Form.ModifierKeys == Keys.Control)
                {
                    DateTime date = DateTime.MinValue;
                    UInt32 frame = 0;
                    bool isDropFrame = false;
                    if (_mmePlayer.GetTimeCodeKind() < TcKindLegacy)
                    {
                        try
                        {
                            if (textBoxTimePicker.Text.Length > 0)
                            {
                                string[] tcComponent = textBoxTimePicker.Text.Split( ":.;".ToCharArray() );
                                if (tcComponent.Length == 3 || tcComponent.Length == 4 || tcComponent.Length == 5)
                                {
                                    date = new DateTime( dateTimePickerGotoTC.Value.Year, dateTimePickerGotoTC.Value.Month, dateTimePickerGotoTC.Value.Day, int.Parse( tcComponent[0] ), int.Parse( tcComponent[1] ), int.Parse( tcComponent[2] ) );
                                }
                                if (tcComponent.Length > 3)
                                {
                                    frame = UInt32.Parse( tcComponent[3] );
                                }
                                if (tcComponent.Length > 4)
                                {
                                    isDropFrame = true;
                                }
                            }

                            if (date == DateTime.MinValue)
                            {
                                date = dateTimePickerGotoTC.Value;
                            }
                            // date.ToString() uses the current culture, which
                            // CreateUInt64FromString parses back with DateTime.Parse.
                            string tc = String.Format( "{0}:{1:00}", date.ToString(), frame );
                            if (isDropFrame)
                            {
                                tc += ".";
                            }

                            OpenFileAtTC( filename, tc );
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show( "Invalid TimeCode: " + exception.Message );
                            return;
                        }
                    }
                    else
                    {
                        OpenFileAtTC( filename, textBoxTimePicker.Text );
                    }
                }
                // ALT pressed -> OpenAtEnd
                else if (Form.ModifierKeys == Keys.Alt)
                {
                    OpenFileAtEnd( filename, true );
                }
                // SHIFT pressed -> OpenAtEnd + no playing
                else if (Form.ModifierKeys == Keys.Shift)
                {
                    OpenFileAtEnd( filename, false );
                }
                // NO KEY -> Normal open
                else
                {
                    OpenFile( filename );
                }
                // END OPEN //
                _filename = filename;
            }
        }

        private void radioButtonJog_CheckedChanged( object sender, EventArgs e )
        {
            // Only the newly checked button acts; the one being unchecked also raises
            // CheckedChanged and is ignored.
            if (radioButtonJog.Checked)
            {
                SetTrackBarType( TrackBarType.Jog );
            }
        }

        private void radioButtonShuttle_CheckedChanged( object sender, EventArgs e )
        {
            if (radioButtonShuttle.Checked)
            {
                SetTrackBarType( TrackBarType.Shuttle );
            }
        }

        virtual public void SelectJog()
        {
            try
            {
                // The command is logged even when jog is already selected.
                LogCommand( "SelectJog" );
                radioButtonJog.Checked = true;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
            }
        }

        virtual public void SelectShuttle()
        {
            try
            {
                LogCommand( "SelectShuttle" );
                radioButtonShuttle.Checked = true;
            }
            catch (Exception e)
            {
                CurrentTestReport?.LogException( e.Message );
            }
        }

        private void buttonNextFrame_Click( object sender, EventArgs e )
        {
            if (Form.ModifierKeys == Keys.Control)
            {
                // Control steps 5 frames, Shift 10 and Alt 50, matching the button labels set in
                // KeyDown. Modifier combinations step 1.
                NextFrame( 5 );
            }
            else if (Form.ModifierKeys == Keys.Shift)
            {
                NextFrame( 10 );
            }
            else if (Form.ModifierKeys == Keys.Alt)
            {
                NextFrame( 50 );
            }
            else
            {
                NextFrame( 1 );
            }
        }

        private void buttonPreviousFrame_Click( object sender, EventArgs e )
        {
            // Same modifier steps as buttonNextFrame_Click, backwards.
            if (Form.ModifierKeys == Keys.Control)
            {
                PreviousFrame( 5 );
            }
            else if (Form.ModifierKeys == Keys.Shift)
            {
                PreviousFrame( 10 );
            }
            else if (Form.ModifierKeys == Keys.Alt)
            {
                PreviousFrame( 50 );
            }
            else
            {
                PreviousFrame( 1 );
            }
        }

        private void checkBoxAutoNextFrame_CheckedChanged( object sender, EventArgs e )
        {
            AutoNextFrame = checkBoxAutoNextFrame.Checked;
        }

        private void checkBoxAutoPreviousFrame_CheckedChanged( object sender, EventArgs e )
        {
            AutoPreviousFrame = checkBoxAutoPreviousFrame.Checked;
        }

        #region measures

        /// <summary>
        /// Size of the window averaged in UpdatePosDisplay.
        /// </summary>
        private const int AVERAGE_OF = 20;

        /// <summary>
        /// -1 marks that no rate has been read, so the first reading always differs and is queued.
        /// </summary>
        protected double lastFrameRate = -1;
        protected double averagedFrameRate = -1;
        protected Queue<double> lastFrameRates = new Queue<double>();

        #endregion

        #region TcKind

        /// <summary>
        /// Selects parsing, formatting and the kind id; the constructor switches it to tod through
        /// SetConfig.
        /// </summary>
        protected string CurrentTcKind = "legacy";

        #endregion

        #region Video format

        private void checkBoxFieldType_CheckedChanged( object sender, EventArgs e )
        {
            if (checkBoxFieldType.CheckState == CheckState.Checked)
            {
                // The constructor reads fieldtype "3" back as checked.
                SetConfig( "fieldtype", "3" );
            }
            else
            {
                SetConfig( "fieldtype", "1" );
            }
        }

        private void btn_reload_Click( object sender, MouseEventArgs e )
        {
            // Control closes without reopening.
            if (Form.ModifierKeys == Keys.Control)
            {
                // Close here is the player's own, so the window stays open.
                _mmePlayer.Close();
            }
            else
            {
                _mmePlayer.Close();
                // The media reopens from its default position, not from where it was.
                OpenFile( _filename );
            }
        }

        private void btn_snapshot_Click( object sender, MouseEventArgs e )
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "bmp files (*.bmp)|*.bmp|jpeg files (*.jpg)|*.jpg|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.ShowDialog();
            string snapshotFile = saveFileDialog.FileName;
            // A cancelled dialog returns an empty name, and no snapshot is taken.
            if (snapshotFile != "")
            {
                // Dll_FireSnapShotDoneCallBack logs the value the player returns for a snapshot.
                _mmePlayer.SnapShotToFile( saveFileDialog.FileName );
            }
        }

        private void testOverlayCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if (testOverlayCheckBox.CheckState == CheckState.Checked)
            {
                try
                {
                    // overlay.xml in the working directory lists images with path, xpos and ypos
                    // attributes. Positions that do not parse stay 0. Any SystemException while
                    // loading leaves the overlays unchanged.
                    string currentDirectory = Directory.GetCurrentDirectory();

                    XmlDocument overlayList = new XmlDocument();
                    overlayList.Load( currentDirectory + @"\overlay.xml" );

                    XmlNodeList overlays = overlayList.GetElementsByTagName( "overlay" );
                    // One slot per overlay element, filled in document order.
                    OsdOverlayDesc[] osdOverlays = new OsdOverlayDesc[overlays.Count];
                    int i = 0;
                    foreach (XmlNode overlay in overlays)
                    {
                        OsdOverlayDesc osdOverlay = new OsdOverlayDesc();
                        Image image = Image.FromFile( overlay.Attributes["path"].Value );
                        Bitmap bitmap = (Bitmap)image;

                        osdOverlay.bitmap = bitmap;
                        float.TryParse( overlay.Attributes["xpos"].Value, out osdOverlay.XPos );
                        float.TryParse( overlay.Attributes["ypos"].Value, out osdOverlay.YPos );
                        osdOverlay.guid = new Guid();

                        osdOverlays[i] = osdOverlay;
                        i++;
                    }
                    _mmePlayer.SetOsdOverlays( osdOverlays );
                }
                catch (System.SystemException)
                {
                }
            }
            else
            {
                // Unchecking removes all overlays from the player.
                _mmePlayer.ClearOsdOverlays();
            }
        }

        #endregion

        #region LoadAtStart

        private void LoadAtStartUpCB_CheckedChanged( object sender, EventArgs e )
        {
            // The constructor reads this flag to reopen the last media.
            GlobalVariables.registryAccess.WriteBool( "loadMediaAtStartup", LoadAtStartUpCB.Checked );
        }

        #endregion

        #region transcoding

        private void transcodingCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            throw new Exception( "This setting is not supplied by the API !" );
        }

        #endregion


        private void comboBoxXtFtp_SelectionChangeCommitted( object sender, EventArgs e )
        {
            // The constructor restores this index at the next start.
            GlobalVariables.registryAccess.WriteDWord( "comboBoxXtEssence", comboBoxXtFtp.SelectedIndex );
        }

        private void ScriptablePlayerWindow_KeyDown( object sender, KeyEventArgs e )
        {
            // The form has KeyPreview set, so it sees modifier keys first. The labels preview what
            // a click or open will do with that key held; Keys.Menu is Alt.
            if (e.KeyCode == Keys.ShiftKey)
            {
                labelOpenType.Text = "Open At End";
                buttonPreviousFrame.Text = "10";
                buttonNextFrame.Text = "10";
            }
            else if (e.KeyCode == Keys.Menu)
            {
                labelOpenType.Text = "Open At End + Play";
                buttonPreviousFrame.Text = "50";
                buttonNextFrame.Text = "50";
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                labelOpenType.Text = "Open At TC";
                buttonPreviousFrame.Text = "-5";
                buttonNextFrame.Text = "+5";
                btn_reload.Text = "Close";
                buttonGotoTC.Text = "FetchTC";
            }
        }

        private void ScriptablePlayerWindow_KeyUp( object sender, KeyEventArgs e )
        {
            // Releasing any of the three modifiers restores every default label, even while
            // another modifier is still held.
            if (e.KeyCode == Keys.Menu || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey)
            {
                labelOpenType.Text = "";
                buttonPreviousFrame.Text = "-1";
                buttonNextFrame.Text = "+1";
                btn_reload.Text = "Reload";
                buttonGotoTC.Text = "GotoTC";
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonPlay;
        private System.Windows.Forms.Button buttonPause;
        private System.Windows.Forms.Button buttonBegin;
        private System.Windows.Forms.Button buttonGotoEnd;
        private System.Windows.Forms.Label labelSpeed;
        protected System.Windows.Forms.Button buttonRecordScript;
        private System.Windows.Forms.Button buttonConnectToXT;
        private System.Windows.Forms.ListBox listBoxFileList;
        protected System.Windows.Forms.RadioButton radioButtonJog;
        protected System.Windows.Forms.RadioButton radioButtonShuttle;
        private System.Windows.Forms.Button buttonBrowseAuto;
        private System.Windows.Forms.CheckBox checkBoxLoop;
        protected System.Windows.Forms.TextBox textBoxBrowseAmplitude;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonNextFrame;
        private System.Windows.Forms.Button buttonPreviousFrame;
        private System.Windows.Forms.CheckBox checkBoxAutoNextFrame;
        private System.Windows.Forms.CheckBox checkBoxAutoPreviousFrame;
        private System.Windows.Forms.Label labelFrameRate;
        private System.Windows.Forms.Button buttonFastForward;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxAudioLeft;
        private System.Windows.Forms.ComboBox comboBoxAudioRight;
        private System.Windows.Forms.Button buttonReverse;
        private System.Windows.Forms.DateTimePicker dateTimePickerGotoTC;
        private System.Windows.Forms.Button buttonGotoTC;
        private System.Windows.Forms.TextBox textBoxTimePicker;
        private System.Windows.Forms.Label labelTcKind;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.ComboBox comboBoxTestId;
        private System.Windows.Forms.ComboBox comboBoxXTAddress;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSpeed;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem001;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem025;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem033;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem050;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem075;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem100;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem200;
        private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem300;
        private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem500;
        private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem1000;
        private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem3500;
        private System.Windows.Forms.Label labelFR;
        private System.Windows.Forms.CheckBox checkBoxGrowing;
        private System.Windows.Forms.CheckBox checkBoxSkipField;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxXTPriority;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TrackBar trackBarVolume;
        private System.Windows.Forms.Label CurrentVolume;
        private System.Windows.Forms.Button btn_snapshot;
        private System.Windows.Forms.CheckBox checkBoxSlowMotion;
        private System.Windows.Forms.Button buttonPlayReverse;
        private System.Windows.Forms.CheckBox checkBoxFieldType;
        private System.Windows.Forms.Button btn_reload;
        private System.Windows.Forms.CheckBox checkBoxVUAudio;
        private System.Windows.Forms.CheckBox testOverlayCheckBox;
        private System.Windows.Forms.Label labelDropFrame;
        private System.Windows.Forms.CheckBox LoadAtStartUpCB;
        private Range2Slider range2Slider1;
        private System.Windows.Forms.CheckBox checkBoxSequence;
        private System.Windows.Forms.Label labelWarnings;
        private System.Windows.Forms.CheckBox transcodingCheckBox;
        private System.Windows.Forms.Label txtXtJumboframe;
        private System.Windows.Forms.ComboBox comboBoxXtFtp;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxXtEssences;
        private System.Windows.Forms.Label labelOpenType;

        protected override void Dispose( bool disposing )
        {
            // components holds the speed context menu; the player and other controls are disposed
            // with the form's control tree.
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: splitContainer2's left panel is left empty for LoadDll to add the
        /// player, its right panel holds the file list, and splitContainer1's lower panel holds the
        /// commands. Handlers are attached after each control's properties are set, so values such
        /// as radioButtonJog.Checked raise no event here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonPlay = new System.Windows.Forms.Button();
            this.buttonPause = new System.Windows.Forms.Button();
            this.buttonBegin = new System.Windows.Forms.Button();
            this.buttonGotoEnd = new System.Windows.Forms.Button();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.buttonRecordScript = new System.Windows.Forms.Button();
            this.buttonConnectToXT = new System.Windows.Forms.Button();
            this.listBoxFileList = new System.Windows.Forms.ListBox();
            this.radioButtonJog = new System.Windows.Forms.RadioButton();
            this.radioButtonShuttle = new System.Windows.Forms.RadioButton();
            this.buttonBrowseAuto = new System.Windows.Forms.Button();
            this.checkBoxLoop = new System.Windows.Forms.CheckBox();
            this.textBoxBrowseAmplitude = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonNextFrame = new System.Windows.Forms.Button();
            this.buttonPreviousFrame = new System.Windows.Forms.Button();
            this.checkBoxAutoNextFrame = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoPreviousFrame = new System.Windows.Forms.CheckBox();
            this.labelFrameRate = new System.Windows.Forms.Label();
            this.buttonFastForward = new System.Windows.Forms.Button();
            this.contextMenuStripSpeed = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.toolStripMenuItem001 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem025 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem033 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem050 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem075 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem100 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem200 = new System.Windows.Forms.ToolStripMenuItem();
            this.xToolStripMenuItem300 = new System.Windows.Forms.ToolStripMenuItem();
            this.xToolStripMenuItem500 = new System.Windows.Forms.ToolStripMenuItem();
            this.xToolStripMenuItem1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.xToolStripMenuItem3500 = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxAudioLeft = new System.Windows.Forms.ComboBox();
            this.comboBoxAudioRight = new System.Windows.Forms.ComboBox();
            this.buttonReverse = new System.Windows.Forms.Button();
            this.dateTimePickerGotoTC = new System.Windows.Forms.DateTimePicker();
            this.buttonGotoTC = new System.Windows.Forms.Button();
            this.textBoxTimePicker = new System.Windows.Forms.TextBox();
            this.labelTcKind = new System.Windows.Forms.Label();
            this.buttonTest = new System.Windows.Forms.Button();
            this.comboBoxTestId = new System.Windows.Forms.ComboBox();
            this.comboBoxXTAddress = new System.Windows.Forms.ComboBox();
            this.labelFR = new System.Windows.Forms.Label();
            this.checkBoxGrowing = new System.Windows.Forms.CheckBox();
            this.checkBoxSkipField = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.labelOpenType = new System.Windows.Forms.Label();
            this.comboBoxXtEssences = new System.Windows.Forms.ComboBox();
            this.comboBoxXtFtp = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtXtJumboframe = new System.Windows.Forms.Label();
            this.labelWarnings = new System.Windows.Forms.Label();
            this.transcodingCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBoxSequence = new System.Windows.Forms.CheckBox();
            this.range2Slider1 = new Range2Slider();
            this.LoadAtStartUpCB = new System.Windows.Forms.CheckBox();
            this.labelDropFrame = new System.Windows.Forms.Label();
            this.testOverlayCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBoxVUAudio = new System.Windows.Forms.CheckBox();
            this.btn_reload = new System.Windows.Forms.Button();
            this.checkBoxFieldType = new System.Windows.Forms.CheckBox();
            this.buttonPlayReverse = new System.Windows.Forms.Button();
            this.checkBoxSlowMotion = new System.Windows.Forms.CheckBox();
            this.btn_snapshot = new System.Windows.Forms.Button();
            this.CurrentVolume = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            this.comboBoxXTPriority = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.contextMenuStripSpeed.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.splitContainer2 ) ).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.trackBarVolume ) ).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPlay
            // 
            this.buttonPlay.Location = new System.Drawing.Point( 73, 36 );
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Size = new System.Drawing.Size( 29, 24 );
            this.buttonPlay.TabIndex = 1;
            this.buttonPlay.Text = ">";
            this.buttonPlay.UseVisualStyleBackColor = true;
            this.buttonPlay.Click += new System.EventHandler( this.buttonPlay_Click );
            // 
            // buttonPause
            // 
            this.buttonPause.Location = new System.Drawing.Point( 108, 36 );
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new System.Drawing.Size( 29, 24 );
            this.buttonPause.TabIndex = 2;
            this.buttonPause.Text = "| |";
            this.buttonPause.UseVisualStyleBackColor = true;
            this.buttonPause.Click += new System.EventHandler( this.buttonPause_Click );
            // 
            // buttonBegin
            // 
            this.buttonBegin.Location = new System.Drawing.Point( 4, 36 );
            this.buttonBegin.Name = "buttonBegin";
            this.buttonBegin.Size = new System.Drawing.Size( 29, 24 );
            this.buttonBegin.TabIndex = 3;
            this.buttonBegin.Text = "| <";
            this.buttonBegin.UseVisualStyleBackColor = true;
            this.buttonBegin.Click += new System.EventHandler( this.buttonBegin_Click );
            // 
            // buttonGotoEnd
            // 
            this.buttonGotoEnd.Location = new System.Drawing.Point( 215, 36 );
            this.buttonGotoEnd.Name = "buttonGotoEnd";
            this.buttonGotoEnd.Size = new System.Drawing.Size( 29, 24 );
            this.buttonGotoEnd.TabIndex = 5;
            this.buttonGotoEnd.Text = "> |";
            this.buttonGotoEnd.UseVisualStyleBackColor = true;
            this.buttonGotoEnd.Click += new System.EventHandler( this.buttonGotoEnd_Click );
            // 
            // labelSpeed
            // 
            this.labelSpeed.AutoSize = true;
            this.labelSpeed.Location = new System.Drawing.Point( 341, 93 );
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size( 62, 13 );
            this.labelSpeed.TabIndex = 7;
            this.labelSpeed.Text = "speed: 0.0x";
            // 
            // buttonRecordScript
            // 
            this.buttonRecordScript.Location = new System.Drawing.Point( 911, 164 );
            this.buttonRecordScript.Name = "buttonRecordScript";
            this.buttonRecordScript.Size = new System.Drawing.Size( 92, 29 );
            this.buttonRecordScript.TabIndex = 8;
            this.buttonRecordScript.Text = "Record script";
            this.buttonRecordScript.UseVisualStyleBackColor = true;
            this.buttonRecordScript.Click += new System.EventHandler( this.buttonRecordScript_Click );
            // 
            // buttonConnectToXT
            // 
            this.buttonConnectToXT.Location = new System.Drawing.Point( 911, 32 );
            this.buttonConnectToXT.Name = "buttonConnectToXT";
            this.buttonConnectToXT.Size = new System.Drawing.Size( 93, 30 );
            this.buttonConnectToXT.TabIndex = 0;
            this.buttonConnectToXT.Text = "connect to XT";
            this.buttonConnectToXT.UseVisualStyleBackColor = true;
            this.buttonConnectToXT.Click += new System.EventHandler( this.buttonConnectToXT_Click );
            // 
            // listBoxFileList
            // 
            this.listBoxFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxFileList.Font = new System.Drawing.Font( "Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.listBoxFileList.FormattingEnabled = true;
            this.listBoxFileList.ItemHeight = 11;
            this.listBoxFileList.Location = new System.Drawing.Point( 0, 0 );
            this.listBoxFileList.Name = "listBoxFileList";
            this.listBoxFileList.Size = new System.Drawing.Size( 352, 478 );
            this.listBoxFileList.TabIndex = 11;
            this.listBoxFileList.SelectedIndexChanged += new System.EventHandler( this.listBoxFileList_SelectedIndexChanged );
            // 
            // radioButtonJog
            // 
            this.radioButtonJog.AutoSize = true;
            this.radioButtonJog.Checked = true;
            this.radioButtonJog.Location = new System.Drawing.Point( 284, 91 );
            this.radioButtonJog.Name = "radioButtonJog";
            this.radioButtonJog.Size = new System.Drawing.Size( 39, 17 );
            this.radioButtonJog.TabIndex = 14;
            this.radioButtonJog.TabStop = true;
            this.radioButtonJog.Text = "jog";
            this.radioButtonJog.UseVisualStyleBackColor = true;
            this.radioButtonJog.CheckedChanged += new System.EventHandler( this.radioButtonJog_CheckedChanged );
            // 
            // radioButtonShuttle
            // 
            this.radioButtonShuttle.AutoSize = true;
            this.radioButtonShuttle.Location = new System.Drawing.Point( 284, 111 );
            this.radioButtonShuttle.Name = "radioButtonShuttle";
            this.radioButtonShuttle.Size = new System.Drawing.Size( 56, 17 );
            this.radioButtonShuttle.TabIndex = 15;
            this.radioButtonShuttle.Text = "shuttle";
            this.radioButtonShuttle.UseVisualStyleBackColor = true;
            this.radioButtonShuttle.CheckedChanged += new System.EventHandler( this.radioButtonShuttle_CheckedChanged );
            // 
            // buttonBrowseAuto
            // 
            this.buttonBrowseAuto.Location = new System.Drawing.Point( 3, 164 );
            this.buttonBrowseAuto.Name = "buttonBrowseAuto";
            this.buttonBrowseAuto.Size = new System.Drawing.Size( 75, 25 );
            this.buttonBrowseAuto.TabIndex = 16;
            this.buttonBrowseAuto.Text = "Browse Auto";
            this.buttonBrowseAuto.UseVisualStyleBackColor = true;
            this.buttonBrowseAuto.Click += new System.EventHandler( this.buttonBrowseAuto_Click );
            // 
            // checkBoxLoop
            // 
            this.checkBoxLoop.AutoSize = true;
            this.checkBoxLoop.Location = new System.Drawing.Point( 96, 108 );
            this.checkBoxLoop.Name = "checkBoxLoop";
            this.checkBoxLoop.Size = new System.Drawing.Size( 46, 17 );
            this.checkBoxLoop.TabIndex = 17;
            this.checkBoxLoop.Text = "loop";
            this.checkBoxLoop.UseVisualStyleBackColor = true;
            this.checkBoxLoop.CheckedChanged += new System.EventHandler( this.checkBoxLoop_CheckedChanged );
            // 
            // textBoxBrowseAmplitude
            // 
            this.textBoxBrowseAmplitude.Location = new System.Drawing.Point( 93, 169 );
            this.textBoxBrowseAmplitude.Name = "textBoxBrowseAmplitude";
            this.textBoxBrowseAmplitude.Size = new System.Drawing.Size( 90, 20 );
            this.textBoxBrowseAmplitude.TabIndex = 18;
            this.textBoxBrowseAmplitude.Text = "3000";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 189, 176 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 20, 13 );
            this.label1.TabIndex = 19;
            this.label1.Text = "ms";
            // 
            // buttonNextFrame
            // 
            this.buttonNextFrame.Location = new System.Drawing.Point( 39, 66 );
            this.buttonNextFrame.Name = "buttonNextFrame";
            this.buttonNextFrame.Size = new System.Drawing.Size( 29, 24 );
            this.buttonNextFrame.TabIndex = 20;
            this.buttonNextFrame.Text = "+1";
            this.buttonNextFrame.UseVisualStyleBackColor = true;
            this.buttonNextFrame.Click += new System.EventHandler( this.buttonNextFrame_Click );
            // 
            // buttonPreviousFrame
            // 
            this.buttonPreviousFrame.Location = new System.Drawing.Point( 4, 66 );
            this.buttonPreviousFrame.Name = "buttonPreviousFrame";
            this.buttonPreviousFrame.Size = new System.Drawing.Size( 29, 24 );
            this.buttonPreviousFrame.TabIndex = 21;
            this.buttonPreviousFrame.Text = "-1";
            this.buttonPreviousFrame.UseVisualStyleBackColor = true;
            this.buttonPreviousFrame.Click += new System.EventHandler( this.buttonPreviousFrame_Click );
            // 
            // checkBoxAutoNextFrame
            // 
            this.checkBoxAutoNextFrame.AutoSize = true;
            this.checkBoxAutoNextFrame.Location = new System.Drawing.Point( 6, 109 );
            this.checkBoxAutoNextFrame.Name = "checkBoxAutoNextFrame";
            this.checkBoxAutoNextFrame.Size = new System.Drawing.Size( 62, 17 );
            this.checkBoxAutoNextFrame.TabIndex = 22;
            this.checkBoxAutoNextFrame.Text = "auto +1";
            this.checkBoxAutoNextFrame.UseVisualStyleBackColor = true;
            this.checkBoxAutoNextFrame.CheckedChanged += new System.EventHandler( this.checkBoxAutoNextFrame_CheckedChanged );
            // 
            // checkBoxAutoPreviousFrame
            // 
            this.checkBoxAutoPreviousFrame.AutoSize = true;
            this.checkBoxAutoPreviousFrame.Location = new System.Drawing.Point( 6, 92 );
            this.checkBoxAutoPreviousFrame.Name = "checkBoxAutoPreviousFrame";
            this.checkBoxAutoPreviousFrame.Size = new System.Drawing.Size( 59, 17 );
            this.checkBoxAutoPreviousFrame.TabIndex = 23;
            this.checkBoxAutoPreviousFrame.Text = "auto -1";
            this.checkBoxAutoPreviousFrame.UseVisualStyleBackColor = true;
            this.checkBoxAutoPreviousFrame.CheckedChanged += new System.EventHandler( this.checkBoxAutoPreviousFrame_CheckedChanged );
            // 
            // labelFrameRate
            // 
            this.labelFrameRate.AutoSize = true;
            this.labelFrameRate.Location = new System.Drawing.Point( 241, 161 );
            this.labelFrameRate.Name = "labelFrameRate";
            this.labelFrameRate.Size = new System.Drawing.Size( 68, 13 );
            this.labelFrameRate.TabIndex = 24;
            this.labelFrameRate.Text = "Frame Rate: ";
            // 
            // buttonFastForward
            // 
            this.buttonFastForward.ContextMenuStrip = this.contextMenuStripSpeed;
            this.buttonFastForward.Location = new System.Drawing.Point( 180, 36 );
            this.buttonFastForward.Name = "buttonFastForward";
            this.buttonFastForward.Size = new System.Drawing.Size( 29, 24 );
            this.buttonFastForward.TabIndex = 25;
            this.buttonFastForward.Text = ">>";
            this.buttonFastForward.UseVisualStyleBackColor = true;
            this.buttonFastForward.Click += new System.EventHandler( this.buttonFastForward_Click );
            // 
            // contextMenuStripSpeed
            // 
            this.contextMenuStripSpeed.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem001,
            this.toolStripMenuItem025,
            this.toolStripMenuItem033,
            this.toolStripMenuItem050,
            this.toolStripMenuItem075,
            this.toolStripMenuItem100,
            this.toolStripMenuItem200,
            this.xToolStripMenuItem300,
            this.xToolStripMenuItem500,
            this.xToolStripMenuItem1000,
            this.xToolStripMenuItem3500} );
            this.contextMenuStripSpeed.Name = "contextMenuStripSpeed";
            this.contextMenuStripSpeed.ShowImageMargin = false;
            this.contextMenuStripSpeed.ShowItemToolTips = false;
            this.contextMenuStripSpeed.Size = new System.Drawing.Size( 78, 224 );
            // 
            // toolStripMenuItem001
            // 
            this.toolStripMenuItem001.Name = "toolStripMenuItem025";
            this.toolStripMenuItem001.Size = new System.Drawing.Size( 77, 22 );
            this.toolStripMenuItem001.Tag = "1";
            this.toolStripMenuItem001.Text = "1%";
            this.toolStripMenuItem001.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // toolStripMenuItem025
            // 
            this.toolStripMenuItem025.Name = "toolStripMenuItem025";
            this.toolStripMenuItem025.Size = new System.Drawing.Size( 77, 22 );
            this.toolStripMenuItem025.Tag = "25";
            this.toolStripMenuItem025.Text = "25%";
            this.toolStripMenuItem025.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // toolStripMenuItem033
            // 
            this.toolStripMenuItem033.Name = "toolStripMenuItem033";
            this.toolStripMenuItem033.Size = new System.Drawing.Size( 77, 22 );
            this.toolStripMenuItem033.Tag = "33";
            this.toolStripMenuItem033.Text = "33%";
            this.toolStripMenuItem033.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // toolStripMenuItem050
            // 
            this.toolStripMenuItem050.Name = "toolStripMenuItem050";
            this.toolStripMenuItem050.Size = new System.Drawing.Size( 77, 22 );
            this.toolStripMenuItem050.Tag = "50";
            this.toolStripMenuItem050.Text = "50%";
            this.toolStripMenuItem050.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // toolStripMenuItem075
            // 
            this.toolStripMenuItem075.Name = "toolStripMenuItem075";
            this.toolStripMenuItem075.Size = new System.Drawing.Size( 77, 22 );
            this.toolStripMenuItem075.Tag = "75";
            this.toolStripMenuItem075.Text = "75%";
            this.toolStripMenuItem075.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // toolStripMenuItem100
            // 
            this.toolStripMenuItem100.Name = "toolStripMenuItem100";
            this.toolStripMenuItem100.Size = new System.Drawing.Size( 77, 22 );
            this.toolStripMenuItem100.Tag = "100";
            this.toolStripMenuItem100.Text = "100%";
            this.toolStripMenuItem100.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // toolStripMenuItem200
            // 
            this.toolStripMenuItem200.Name = "toolStripMenuItem200";
            this.toolStripMenuItem200.Size = new System.Drawing.Size( 77, 22 );
            this.toolStripMenuItem200.Tag = "200";
            this.toolStripMenuItem200.Text = "200%";
            this.toolStripMenuItem200.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // xToolStripMenuItem300
            // 
            this.xToolStripMenuItem300.Name = "xToolStripMenuItem300";
            this.xToolStripMenuItem300.Size = new System.Drawing.Size( 77, 22 );
            this.xToolStripMenuItem300.Tag = "300";
            this.xToolStripMenuItem300.Text = "3 X";
            this.xToolStripMenuItem300.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // xToolStripMenuItem500
            // 
            this.xToolStripMenuItem500.Name = "xToolStripMenuItem500";
            this.xToolStripMenuItem500.Size = new System.Drawing.Size( 77, 22 );
            this.xToolStripMenuItem500.Tag = "500";
            this.xToolStripMenuItem500.Text = "5X";
            this.xToolStripMenuItem500.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // xToolStripMenuItem1000
            // 
            this.xToolStripMenuItem1000.Name = "xToolStripMenuItem1000";
            this.xToolStripMenuItem1000.Size = new System.Drawing.Size( 77, 22 );
            this.xToolStripMenuItem1000.Tag = "1000";
            this.xToolStripMenuItem1000.Text = "10 X";
            this.xToolStripMenuItem1000.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // xToolStripMenuItem3500
            // 
            this.xToolStripMenuItem3500.Name = "xToolStripMenuItem3500";
            this.xToolStripMenuItem3500.Size = new System.Drawing.Size( 77, 22 );
            this.xToolStripMenuItem3500.Tag = "3500";
            this.xToolStripMenuItem3500.Text = "35 X";
            this.xToolStripMenuItem3500.Click += new System.EventHandler( this.toolStripMenuItem_Click );
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 610, 98 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 34, 13 );
            this.label2.TabIndex = 28;
            this.label2.Text = "Audio";
            // 
            // comboBoxAudioLeft
            // 
            this.comboBoxAudioLeft.FormattingEnabled = true;
            this.comboBoxAudioLeft.Items.AddRange( new object[] {
            "mute",
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"} );
            this.comboBoxAudioLeft.Location = new System.Drawing.Point( 669, 95 );
            this.comboBoxAudioLeft.Name = "comboBoxAudioLeft";
            this.comboBoxAudioLeft.Size = new System.Drawing.Size( 58, 21 );
            this.comboBoxAudioLeft.TabIndex = 29;
            this.comboBoxAudioLeft.SelectedIndexChanged += new System.EventHandler( this.comboBoxAudio_SelectedIndexChanged );
            // 
            // comboBoxAudioRight
            // 
            this.comboBoxAudioRight.FormattingEnabled = true;
            this.comboBoxAudioRight.Items.AddRange( new object[] {
            "mute",
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"} );
            this.comboBoxAudioRight.Location = new System.Drawing.Point( 757, 95 );
            this.comboBoxAudioRight.Name = "comboBoxAudioRight";
            this.comboBoxAudioRight.Size = new System.Drawing.Size( 61, 21 );
            this.comboBoxAudioRight.TabIndex = 30;
            this.comboBoxAudioRight.SelectedIndexChanged += new System.EventHandler( this.comboBoxAudio_SelectedIndexChanged );
            // 
            // buttonReverse
            // 
            this.buttonReverse.ContextMenuStrip = this.contextMenuStripSpeed;
            this.buttonReverse.Location = new System.Drawing.Point( 145, 36 );
            this.buttonReverse.Name = "buttonReverse";
            this.buttonReverse.Size = new System.Drawing.Size( 29, 24 );
            this.buttonReverse.TabIndex = 31;
            this.buttonReverse.Text = "<<";
            this.buttonReverse.UseVisualStyleBackColor = true;
            this.buttonReverse.Click += new System.EventHandler( this.buttonReverse_Click );
            // 
            // dateTimePickerGotoTC
            // 
            this.dateTimePickerGotoTC.Location = new System.Drawing.Point( 93, 206 );
            this.dateTimePickerGotoTC.Name = "dateTimePickerGotoTC";
            this.dateTimePickerGotoTC.Size = new System.Drawing.Size( 197, 20 );
            this.dateTimePickerGotoTC.TabIndex = 33;
            // 
            // buttonGotoTC
            // 
            this.buttonGotoTC.Location = new System.Drawing.Point( 3, 203 );
            this.buttonGotoTC.Name = "buttonGotoTC";
            this.buttonGotoTC.Size = new System.Drawing.Size( 75, 23 );
            this.buttonGotoTC.TabIndex = 34;
            this.buttonGotoTC.Text = "GotoTC";
            this.buttonGotoTC.UseVisualStyleBackColor = true;
            this.buttonGotoTC.MouseDown += new System.Windows.Forms.MouseEventHandler( this.buttonGotoTC_Click );
            // 
            // textBoxTimePicker
            // 
            this.textBoxTimePicker.Location = new System.Drawing.Point( 296, 205 );
            this.textBoxTimePicker.Name = "textBoxTimePicker";
            this.textBoxTimePicker.Size = new System.Drawing.Size( 100, 20 );
            this.textBoxTimePicker.TabIndex = 35;
            this.textBoxTimePicker.Text = "00:00:00";
            // 
            // labelTcKind
            // 
            this.labelTcKind.AutoSize = true;
            this.labelTcKind.Location = new System.Drawing.Point( 42, 233 );
            this.labelTcKind.Name = "labelTcKind";
            this.labelTcKind.Size = new System.Drawing.Size( 45, 13 );
            this.labelTcKind.TabIndex = 37;
            this.labelTcKind.Text = "TC Kind";
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point( 532, 223 );
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size( 75, 23 );
            this.buttonTest.TabIndex = 38;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler( this.buttonTest_Click );
            // 
            // comboBoxTestId
            // 
            this.comboBoxTestId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTestId.FormattingEnabled = true;
            this.comboBoxTestId.Location = new System.Drawing.Point( 613, 225 );
            this.comboBoxTestId.Name = "comboBoxTestId";
            this.comboBoxTestId.Size = new System.Drawing.Size( 262, 21 );
            this.comboBoxTestId.TabIndex = 39;
            // 
            // comboBoxXTAddress
            // 
            this.comboBoxXTAddress.FormattingEnabled = true;
            this.comboBoxXTAddress.Location = new System.Drawing.Point( 647, 36 );
            this.comboBoxXTAddress.Name = "comboBoxXTAddress";
            this.comboBoxXTAddress.Size = new System.Drawing.Size( 185, 21 );
            this.comboBoxXTAddress.TabIndex = 40;
            this.comboBoxXTAddress.SelectedIndexChanged += new System.EventHandler( this.comboBoxXTAddress_SelectedIndexChanged );
            // 
            // labelFR
            // 
            this.labelFR.AutoSize = true;
            this.labelFR.Location = new System.Drawing.Point( 128, 25 );
            this.labelFR.Name = "labelFR";
            this.labelFR.Size = new System.Drawing.Size( 19, 13 );
            this.labelFR.TabIndex = 43;
            this.labelFR.Text = "<>";
            this.labelFR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxGrowing
            // 
            this.checkBoxGrowing.AutoSize = true;
            this.checkBoxGrowing.Location = new System.Drawing.Point( 96, 92 );
            this.checkBoxGrowing.Name = "checkBoxGrowing";
            this.checkBoxGrowing.Size = new System.Drawing.Size( 63, 17 );
            this.checkBoxGrowing.TabIndex = 44;
            this.checkBoxGrowing.Text = "growing";
            this.checkBoxGrowing.UseVisualStyleBackColor = true;
            // 
            // checkBoxSkipField
            // 
            this.checkBoxSkipField.AutoSize = true;
            this.checkBoxSkipField.Location = new System.Drawing.Point( 96, 124 );
            this.checkBoxSkipField.Name = "checkBoxSkipField";
            this.checkBoxSkipField.Size = new System.Drawing.Size( 69, 17 );
            this.checkBoxSkipField.TabIndex = 45;
            this.checkBoxSkipField.Text = "SkipField";
            this.checkBoxSkipField.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point( 0, 0 );
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add( this.splitContainer2 );
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add( this.labelOpenType );
            this.splitContainer1.Panel2.Controls.Add( this.comboBoxXtEssences );
            this.splitContainer1.Panel2.Controls.Add( this.comboBoxXtFtp );
            this.splitContainer1.Panel2.Controls.Add( this.label7 );
            this.splitContainer1.Panel2.Controls.Add( this.txtXtJumboframe );
            this.splitContainer1.Panel2.Controls.Add( this.labelWarnings );
            this.splitContainer1.Panel2.Controls.Add( this.transcodingCheckBox );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxSequence );
            this.splitContainer1.Panel2.Controls.Add( this.range2Slider1 );
            this.splitContainer1.Panel2.Controls.Add( this.LoadAtStartUpCB );
            this.splitContainer1.Panel2.Controls.Add( this.labelDropFrame );
            this.splitContainer1.Panel2.Controls.Add( this.testOverlayCheckBox );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxVUAudio );
            this.splitContainer1.Panel2.Controls.Add( this.btn_reload );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxFieldType );
            this.splitContainer1.Panel2.Controls.Add( this.buttonPlayReverse );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxSlowMotion );
            this.splitContainer1.Panel2.Controls.Add( this.btn_snapshot );
            this.splitContainer1.Panel2.Controls.Add( this.CurrentVolume );
            this.splitContainer1.Panel2.Controls.Add( this.label6 );
            this.splitContainer1.Panel2.Controls.Add( this.trackBarVolume );
            this.splitContainer1.Panel2.Controls.Add( this.comboBoxXTPriority );
            this.splitContainer1.Panel2.Controls.Add( this.label5 );
            this.splitContainer1.Panel2.Controls.Add( this.label4 );
            this.splitContainer1.Panel2.Controls.Add( this.label3 );
            this.splitContainer1.Panel2.Controls.Add( this.buttonBegin );
            this.splitContainer1.Panel2.Controls.Add( this.buttonReverse );
            this.splitContainer1.Panel2.Controls.Add( this.comboBoxTestId );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxSkipField );
            this.splitContainer1.Panel2.Controls.Add( this.buttonTest );
            this.splitContainer1.Panel2.Controls.Add( this.buttonPlay );
            this.splitContainer1.Panel2.Controls.Add( this.labelTcKind );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxGrowing );
            this.splitContainer1.Panel2.Controls.Add( this.textBoxTimePicker );
            this.splitContainer1.Panel2.Controls.Add( this.buttonPause );
            this.splitContainer1.Panel2.Controls.Add( this.buttonGotoTC );
            this.splitContainer1.Panel2.Controls.Add( this.comboBoxXTAddress );
            this.splitContainer1.Panel2.Controls.Add( this.dateTimePickerGotoTC );
            this.splitContainer1.Panel2.Controls.Add( this.labelFR );
            this.splitContainer1.Panel2.Controls.Add( this.labelFrameRate );
            this.splitContainer1.Panel2.Controls.Add( this.buttonGotoEnd );
            this.splitContainer1.Panel2.Controls.Add( this.label1 );
            this.splitContainer1.Panel2.Controls.Add( this.buttonFastForward );
            this.splitContainer1.Panel2.Controls.Add( this.textBoxBrowseAmplitude );
            this.splitContainer1.Panel2.Controls.Add( this.buttonBrowseAuto );
            this.splitContainer1.Panel2.Controls.Add( this.buttonRecordScript );
            this.splitContainer1.Panel2.Controls.Add( this.buttonConnectToXT );
            this.splitContainer1.Panel2.Controls.Add( this.comboBoxAudioRight );
            this.splitContainer1.Panel2.Controls.Add( this.radioButtonShuttle );
            this.splitContainer1.Panel2.Controls.Add( this.comboBoxAudioLeft );
            this.splitContainer1.Panel2.Controls.Add( this.labelSpeed );
            this.splitContainer1.Panel2.Controls.Add( this.label2 );
            this.splitContainer1.Panel2.Controls.Add( this.radioButtonJog );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxLoop );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxAutoPreviousFrame );
            this.splitContainer1.Panel2.Controls.Add( this.buttonNextFrame );
            this.splitContainer1.Panel2.Controls.Add( this.checkBoxAutoNextFrame );
            this.splitContainer1.Panel2.Controls.Add( this.buttonPreviousFrame );
            this.splitContainer1.Size = new System.Drawing.Size( 1012, 738 );
            this.splitContainer1.SplitterDistance = 478;
            this.splitContainer1.TabIndex = 46;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point( 0, 0 );
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add( this.listBoxFileList );
            this.splitContainer2.Size = new System.Drawing.Size( 1012, 478 );
            this.splitContainer2.SplitterDistance = 656;
            this.splitContainer2.TabIndex = 0;
            // 
            // labelOpenType
            // 
            this.labelOpenType.AutoSize = true;
            this.labelOpenType.Location = new System.Drawing.Point( 890, 223 );
            this.labelOpenType.Name = "labelOpenType";
            this.labelOpenType.Size = new System.Drawing.Size( 0, 13 );
            this.labelOpenType.TabIndex = 69;
            // 
            // comboBoxXtEssences
            // 
            this.comboBoxXtEssences.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxXtEssences.FormattingEnabled = true;
            this.comboBoxXtEssences.Items.AddRange( new object[] {
            "Intra",
            "LongGOP",
            "Low",
            "Intra,LongGOP",
            "Intra,Low",
            "LongGOP,Intra",
            "LongGOP,Low",
            "Low,Intra",
            "Low,LongGOP",
            "Intra,LongGOP,Low",
            "Intra,Low,LongGOP",
            "LongGOP,Intra,Low",
            "LongGOP,Low,Intra",
            "Low,LongGOP,Intra",
            "Low,Intra,LongGOP"} );
            this.comboBoxXtEssences.Location = new System.Drawing.Point( 777, 126 );
            this.comboBoxXtEssences.Name = "comboBoxXtEssences";
            this.comboBoxXtEssences.Size = new System.Drawing.Size( 121, 21 );
            this.comboBoxXtEssences.TabIndex = 68;
            // 
            // comboBoxXtFtp
            // 
            this.comboBoxXtFtp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxXtFtp.FormattingEnabled = true;
            this.comboBoxXtFtp.Items.AddRange( new object[] {
            "Intra",
            "LongGOP",
            "Proxy"} );
            this.comboBoxXtFtp.Location = new System.Drawing.Point( 837, 36 );
            this.comboBoxXtFtp.Name = "comboBoxXtFtp";
            this.comboBoxXtFtp.Size = new System.Drawing.Size( 70, 21 );
            this.comboBoxXtFtp.TabIndex = 67;
            this.comboBoxXtFtp.SelectionChangeCommitted += new System.EventHandler( this.comboBoxXtFtp_SelectionChangeCommitted );
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 708, 129 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 63, 13 );
            this.label7.TabIndex = 66;
            this.label7.Text = "XtEssences";
            // 
            // txtXtJumboframe
            // 
            this.txtXtJumboframe.AutoSize = true;
            this.txtXtJumboframe.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 128 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
            this.txtXtJumboframe.Location = new System.Drawing.Point( 650, 69 );
            this.txtXtJumboframe.Name = "txtXtJumboframe";
            this.txtXtJumboframe.Size = new System.Drawing.Size( 257, 13 );
            this.txtXtJumboframe.TabIndex = 65;
            this.txtXtJumboframe.Text = "XT can't be connected using Jumbo Frame packets !";
            // 
            // labelWarnings
            // 
            this.labelWarnings.AutoSize = true;
            this.labelWarnings.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelWarnings.Location = new System.Drawing.Point( 281, 141 );
            this.labelWarnings.Name = "labelWarnings";
            this.labelWarnings.Size = new System.Drawing.Size( 0, 13 );
            this.labelWarnings.TabIndex = 64;
            // 
            // transcodingCheckBox
            // 
            this.transcodingCheckBox.AutoSize = true;
            this.transcodingCheckBox.Location = new System.Drawing.Point( 191, 141 );
            this.transcodingCheckBox.Name = "transcodingCheckBox";
            this.transcodingCheckBox.Size = new System.Drawing.Size( 77, 17 );
            this.transcodingCheckBox.TabIndex = 63;
            this.transcodingCheckBox.Text = "Transcode";
            this.transcodingCheckBox.UseVisualStyleBackColor = true;
            this.transcodingCheckBox.CheckedChanged += new System.EventHandler( this.transcodingCheckBox_CheckedChanged );
            // 
            // checkBoxSequence
            // 
            this.checkBoxSequence.AutoSize = true;
            this.checkBoxSequence.Location = new System.Drawing.Point( 191, 125 );
            this.checkBoxSequence.Name = "checkBoxSequence";
            this.checkBoxSequence.Size = new System.Drawing.Size( 75, 17 );
            this.checkBoxSequence.TabIndex = 63;
            this.checkBoxSequence.Text = "Sequence";
            this.checkBoxSequence.UseVisualStyleBackColor = true;
            // 
            // range2Slider1
            // 
            this.range2Slider1.EnableSelectionSliders = true;
            this.range2Slider1.Location = new System.Drawing.Point( 251, 40 );
            this.range2Slider1.Max = 100;
            this.range2Slider1.Min = 0;
            this.range2Slider1.Name = "range2Slider1";
            this.range2Slider1.SelectedMax = 100;
            this.range2Slider1.SelectedMin = 0;
            this.range2Slider1.Size = new System.Drawing.Size( 390, 14 );
            this.range2Slider1.TabIndex = 62;
            this.range2Slider1.Value = 50;
            this.range2Slider1.MouseDown += new System.Windows.Forms.MouseEventHandler( this.RangeSliderMouseDown );
            this.range2Slider1.MouseMove += new System.Windows.Forms.MouseEventHandler( this.RangeSliderMouseMove );
            this.range2Slider1.MouseUp += new System.Windows.Forms.MouseEventHandler( this.RangeSliderMouseUp );
            // 
            // LoadAtStartUpCB
            // 
            this.LoadAtStartUpCB.AutoSize = true;
            this.LoadAtStartUpCB.Location = new System.Drawing.Point( 191, 92 );
            this.LoadAtStartUpCB.Name = "LoadAtStartUpCB";
            this.LoadAtStartUpCB.Size = new System.Drawing.Size( 87, 17 );
            this.LoadAtStartUpCB.TabIndex = 61;
            this.LoadAtStartUpCB.Text = "Load Startup";
            this.LoadAtStartUpCB.UseVisualStyleBackColor = true;
            this.LoadAtStartUpCB.CheckedChanged += new System.EventHandler( this.LoadAtStartUpCB_CheckedChanged );
            // 
            // labelDropFrame
            // 
            this.labelDropFrame.AutoSize = true;
            this.labelDropFrame.Location = new System.Drawing.Point( 241, 176 );
            this.labelDropFrame.Name = "labelDropFrame";
            this.labelDropFrame.Size = new System.Drawing.Size( 82, 13 );
            this.labelDropFrame.TabIndex = 60;
            this.labelDropFrame.Text = "Drop Frame Nb:";
            // 
            // testOverlayCheckBox
            // 
            this.testOverlayCheckBox.AutoSize = true;
            this.testOverlayCheckBox.Location = new System.Drawing.Point( 191, 109 );
            this.testOverlayCheckBox.Name = "testOverlayCheckBox";
            this.testOverlayCheckBox.Size = new System.Drawing.Size( 84, 17 );
            this.testOverlayCheckBox.TabIndex = 59;
            this.testOverlayCheckBox.Text = "Test overlay";
            this.testOverlayCheckBox.UseVisualStyleBackColor = true;
            this.testOverlayCheckBox.CheckedChanged += new System.EventHandler( this.testOverlayCheckBox_CheckedChanged );
            // 
            // checkBoxVUAudio
            // 
            this.checkBoxVUAudio.AutoSize = true;
            this.checkBoxVUAudio.Location = new System.Drawing.Point( 6, 141 );
            this.checkBoxVUAudio.Name = "checkBoxVUAudio";
            this.checkBoxVUAudio.Size = new System.Drawing.Size( 71, 17 );
            this.checkBoxVUAudio.TabIndex = 58;
            this.checkBoxVUAudio.Text = "VU Audio";
            this.checkBoxVUAudio.UseVisualStyleBackColor = true;
            this.checkBoxVUAudio.CheckedChanged += new System.EventHandler( this.checkBoxVUAudio_CheckedChanged );
            // 
            // btn_reload
            // 
            this.btn_reload.Location = new System.Drawing.Point( 911, 129 );
            this.btn_reload.Name = "btn_reload";
            this.btn_reload.Size = new System.Drawing.Size( 92, 29 );
            this.btn_reload.TabIndex = 57;
            this.btn_reload.Text = "Reload";
            this.btn_reload.UseVisualStyleBackColor = true;
            this.btn_reload.MouseDown += new System.Windows.Forms.MouseEventHandler( this.btn_reload_Click );
            // 
            // checkBoxFieldType
            // 
            this.checkBoxFieldType.AutoSize = true;
            this.checkBoxFieldType.Location = new System.Drawing.Point( 96, 141 );
            this.checkBoxFieldType.Name = "checkBoxFieldType";
            this.checkBoxFieldType.Size = new System.Drawing.Size( 97, 17 );
            this.checkBoxFieldType.TabIndex = 56;
            this.checkBoxFieldType.Text = "FieldType Both";
            this.checkBoxFieldType.UseVisualStyleBackColor = true;
            this.checkBoxFieldType.CheckedChanged += new System.EventHandler( this.checkBoxFieldType_CheckedChanged );
            // 
            // buttonPlayReverse
            // 
            this.buttonPlayReverse.Location = new System.Drawing.Point( 38, 36 );
            this.buttonPlayReverse.Name = "buttonPlayReverse";
            this.buttonPlayReverse.Size = new System.Drawing.Size( 29, 24 );
            this.buttonPlayReverse.TabIndex = 55;
            this.buttonPlayReverse.Text = " < ";
            this.buttonPlayReverse.UseVisualStyleBackColor = true;
            this.buttonPlayReverse.Click += new System.EventHandler( this.buttonPlayReverse_Click );
            // 
            // checkBoxSlowMotion
            // 
            this.checkBoxSlowMotion.AutoSize = true;
            this.checkBoxSlowMotion.Location = new System.Drawing.Point( 6, 125 );
            this.checkBoxSlowMotion.Name = "checkBoxSlowMotion";
            this.checkBoxSlowMotion.Size = new System.Drawing.Size( 84, 17 );
            this.checkBoxSlowMotion.TabIndex = 54;
            this.checkBoxSlowMotion.Text = "Slow Motion";
            this.checkBoxSlowMotion.UseVisualStyleBackColor = true;
            // 
            // btn_snapshot
            // 
            this.btn_snapshot.Location = new System.Drawing.Point( 911, 95 );
            this.btn_snapshot.Name = "btn_snapshot";
            this.btn_snapshot.Size = new System.Drawing.Size( 92, 23 );
            this.btn_snapshot.TabIndex = 53;
            this.btn_snapshot.Text = "SnapShot !";
            this.btn_snapshot.UseVisualStyleBackColor = true;
            this.btn_snapshot.MouseDown += new System.Windows.Forms.MouseEventHandler( this.btn_snapshot_Click );
            // 
            // CurrentVolume
            // 
            this.CurrentVolume.AutoSize = true;
            this.CurrentVolume.Location = new System.Drawing.Point( 630, 189 );
            this.CurrentVolume.Name = "CurrentVolume";
            this.CurrentVolume.Size = new System.Drawing.Size( 13, 13 );
            this.CurrentVolume.TabIndex = 52;
            this.CurrentVolume.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 610, 176 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 42, 13 );
            this.label6.TabIndex = 51;
            this.label6.Text = "Volume";
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.Location = new System.Drawing.Point( 670, 173 );
            this.trackBarVolume.Maximum = 23;
            this.trackBarVolume.Minimum = -93;
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Size = new System.Drawing.Size( 211, 45 );
            this.trackBarVolume.TabIndex = 50;
            this.trackBarVolume.TickFrequency = 10;
            this.trackBarVolume.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trackBarVolume.MouseDown += new System.Windows.Forms.MouseEventHandler( this.trackBarVolume_MouseDown );
            this.trackBarVolume.MouseMove += new System.Windows.Forms.MouseEventHandler( this.trackBarVolume_MouseMove );
            this.trackBarVolume.MouseUp += new System.Windows.Forms.MouseEventHandler( this.trackBarVolume_MouseUp );
            // 
            // comboBoxXTPriority
            // 
            this.comboBoxXTPriority.FormattingEnabled = true;
            this.comboBoxXTPriority.Items.AddRange( new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"} );
            this.comboBoxXTPriority.Location = new System.Drawing.Point( 670, 125 );
            this.comboBoxXTPriority.Name = "comboBoxXTPriority";
            this.comboBoxXTPriority.Size = new System.Drawing.Size( 32, 21 );
            this.comboBoxXTPriority.TabIndex = 49;
            this.comboBoxXTPriority.SelectedIndexChanged += new System.EventHandler( this.comboBoxXTPriority_SelectedIndexChanged );
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 610, 128 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 55, 13 );
            this.label5.TabIndex = 48;
            this.label5.Text = "XT Priority";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 739, 98 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 15, 13 );
            this.label4.TabIndex = 47;
            this.label4.Text = "R";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 650, 98 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 13, 13 );
            this.label3.TabIndex = 46;
            this.label3.Text = "L";
            // 
            // ScriptablePlayerWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1012, 738 );
            this.Controls.Add( this.splitContainer1 );
            this.KeyPreview = true;
            this.Name = "ScriptablePlayerWindow";
            this.Text = "PlayerWindow";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.PlayerWindow_FormClosed );
            this.DragDrop += new System.Windows.Forms.DragEventHandler( this.PlayerWindow_DragDrop );
            this.DragEnter += new System.Windows.Forms.DragEventHandler( this.PlayerWindow_DragEnter );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ScriptablePlayerWindow_KeyDown );
            this.KeyUp += new System.Windows.Forms.KeyEventHandler( this.ScriptablePlayerWindow_KeyUp );
            this.contextMenuStripSpeed.ResumeLayout( false );
            this.splitContainer1.Panel1.ResumeLayout( false );
            this.splitContainer1.Panel2.ResumeLayout( false );
            this.splitContainer1.Panel2.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).EndInit();
            this.splitContainer1.ResumeLayout( false );
            this.splitContainer2.Panel2.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.splitContainer2 ) ).EndInit();
            this.splitContainer2.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.trackBarVolume ) ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion

        #region UnitTest

        /// <summary>
        /// The built-in tests are named delegates, and dictionary insertion order sets the combo
        /// order. FillComboTestId must run only once, because a second run adds duplicate keys.
        /// ExecuteTest needs the exact combo text as its key.
        /// </summary>
        class UnitTests
        {
            /// <summary>
            /// The owning window; tests call its public methods so commands are logged and displays
            /// updated.
            /// </summary>
            protected ScriptablePlayerWindow PlayerWindow;
            /// <summary>
            /// Calls through this field go to the player directly and skip the window's logging and
            /// display updates.
            /// </summary>
            MMEPlayerVUAudio m_MMEPlayer;

            public UnitTests( ScriptablePlayerWindow playerWindow )
            {
                PlayerWindow = playerWindow;
                m_MMEPlayer = playerWindow._mmePlayer;
            }
            /// <summary>
            /// Fixed media path used by tests 1500 to 1503.
            /// </summary>
            string fileOverMidnight = @"D:\torbetor\clips\610C_minuit_petit.mxf";
            readonly Dictionary<string, TestFunction> ListOfTests = new Dictionary<string, TestFunction>();

            public void FillComboTestId( ComboBox comboBox )
            {
                ListOfTests.Add( "1: SetTimeCode USR", new TestFunction( SetTcKindUsr ) );
                ListOfTests.Add( "2: SetTimeCode TOD", new TestFunction( SetTcKindTod ) );
                ListOfTests.Add( "3: SetTimeCode Legacy", new TestFunction( SetTcKindLegacy ) );

                ListOfTests.Add( "10: SetAudioVuMetersInactiveFlag", new TestFunction( SetAudioVuMetersInactiveFlag ) );
                ListOfTests.Add( "11: SetAudioVuMetersLeftFlag", new TestFunction( SetAudioVuMetersLeftFlag ) );
                ListOfTests.Add( "12: SetAudioVuMetersRightFlag", new TestFunction( SetAudioVuMetersRightFlag ) );
                ListOfTests.Add( "13: SetAudioVuMetersBothFlag", new TestFunction( SetAudioVuMetersBothFlag ) );

                ListOfTests.Add( "1500: FILE, over midnight Test SetLimits(Legacy) and goto.", new TestFunction( FileOverMidnightTestSetLimitsAndGotoLegacy ) );
                ListOfTests.Add( "1501: FILE, over midnight Test SetLimits(TOD) and goto.", new TestFunction( FileOverMidnightSetLimitsAndGotoTod ) );

                ListOfTests.Add( "1502: FILE, over midnight Test OpenAtTc(Legacy) and goto", new TestFunction( FileOverMidnightOpenAtTcLegacy ) );
                ListOfTests.Add( "1503: FILE, over midnight Test OpenAtTc(TOD) and goto.", new TestFunction( FileOverMidnightOpenAtTcTod ) );

                ListOfTests.Add( "2012: Save perf summary to TestPlayerDll\\Log\\", new TestFunction( SavePerfReport ) );

                foreach (var testFunction in ListOfTests)
                {
                    // Only the keys go into the combo; the delegates stay here.
                    comboBox.Items.Add( testFunction.Key );
                }
            }

            public void ExecuteTest( string testId )
            {
                // An unknown id throws KeyNotFoundException to the Test button handler.
                ListOfTests[testId]();
            }

            /// <summary>
            /// Tests take no arguments; any input, such as the flag tests' value, is read from the
            /// window.
            /// </summary>
            delegate void TestFunction();

            private void SetTcKindUsr()
            {
                PlayerWindow.SetConfig( "TcKind", "usr" );
            }

            private void SetTcKindTod()
            {
                PlayerWindow.SetConfig( "TcKind", "tod" );
            }

            private void SetTcKindLegacy()
            {
                PlayerWindow.SetConfig( "TcKind", "legacy" );
            }

            private void SetAudioVuMetersInactiveFlag()
            {
                // These tests read the flag value from the time code text box.
                if (PlayerWindow.textBoxTimePicker.Text.Length > 0)
                {
                    m_MMEPlayer.SetInactiveFlag( uint.Parse( PlayerWindow.textBoxTimePicker.Text ) );
                }
            }

            private void SetAudioVuMetersLeftFlag()
            {
                if (PlayerWindow.textBoxTimePicker.Text.Length > 0)
                {
                    m_MMEPlayer.SetLeftFlag( uint.Parse( PlayerWindow.textBoxTimePicker.Text ) );
                }
            }

            private void SetAudioVuMetersRightFlag()
            {
                if (PlayerWindow.textBoxTimePicker.Text.Length > 0)
                {
                    m_MMEPlayer.SetRightFlag( uint.Parse( PlayerWindow.textBoxTimePicker.Text ) );
                }
            }

            private void SetAudioVuMetersBothFlag()
            {
                if (PlayerWindow.textBoxTimePicker.Text.Length > 0)
                {
                    m_MMEPlayer.SetBothFlag( uint.Parse( PlayerWindow.textBoxTimePicker.Text ) );
                }
            }

            private void FileOverMidnightTestSetLimitsAndGotoLegacy()
            {
                // Shuttle mode is selected first so the slider shows position and limits during
                // the test.
                PlayerWindow.SelectShuttle();
                PlayerWindow.OpenFile( fileOverMidnight );
                // The kind is switched after the open, so the bounds read below are legacy frame
                // counts.
                PlayerWindow.SetConfig( "TcKind", "legacy" );

                ulong tcIn = m_MMEPlayer.GetTimeCode( TcPosFirst, PlayerWindow.GetCurrentTcKindId() );
                ulong tcOut = m_MMEPlayer.GetTimeCode( TcPosLast, PlayerWindow.GetCurrentTcKindId() );

                // The limits are moved 5000 frames inside the media. The last time code reported
                // afterwards is expected to equal the new out.
                tcIn += 5000;
                tcOut -= 5000;
                // Limits are set on the player directly, so they are not logged.
                m_MMEPlayer.SetLimits( tcIn, tcOut, PlayerWindow.GetCurrentTcKindId() );

                ulong last = m_MMEPlayer.GetTimeCode( TcPosLast, PlayerWindow.GetCurrentTcKindId() );
                if (last != tcOut)
                {
                    // Each message box pauses the test until it is dismissed, so every step can be
                    // watched.
                    MessageBox.Show( "Error: GetTimeCode(TC_LAST) != tcOut" );
                }

                MessageBox.Show( "GotoStart" );
                PlayerWindow.GotoStart();
                MessageBox.Show( "GotoEnd" );
                PlayerWindow.GotoEnd();

                MessageBox.Show( "Goto TC (tcIn -2)" );
                // These gotos land 2 frames outside the limits on purpose.
                m_MMEPlayer.GotoTimeCode( tcIn - 2, PlayerWindow.GetCurrentTcKindId() );
                MessageBox.Show( "Goto TC (tcOut +2)" );
                m_MMEPlayer.GotoTimeCode( tcOut + 2, PlayerWindow.GetCurrentTcKindId() );

                MessageBox.Show( "ChangeLimits" );
                // The limits are widened by 2500 frames on each side, and the same gotos are
                // repeated.
                tcIn -= 2500;
                tcOut += 2500;
                m_MMEPlayer.SetLimits( tcIn, tcOut, PlayerWindow.GetCurrentTcKindId() );
                MessageBox.Show( "GotoStart" );
                // The second round calls the player directly, unlike the first, which went through
                // the window.
                m_MMEPlayer.GotoStart();
                MessageBox.Show( "GotoEnd" );
                m_MMEPlayer.GotoEnd();

                MessageBox.Show( "Goto TC (tcIn -2)" );
                m_MMEPlayer.GotoTimeCode( tcIn - 2, PlayerWindow.GetCurrentTcKindId() );
                MessageBox.Show( "Goto TC (tcOut +2)" );
                m_MMEPlayer.GotoTimeCode( tcOut + 2, PlayerWindow.GetCurrentTcKindId() );

                // PlayerWindow.Close closes the media, not the window.
                PlayerWindow.Close();
                MessageBox.Show( "ReopenFile" );
                PlayerWindow.OpenFile( fileOverMidnight );
                MessageBox.Show( "GotoStart" );
                PlayerWindow.GotoStart();
                MessageBox.Show( "GotoEnd" );
                PlayerWindow.GotoEnd();

                MessageBox.Show( "Close" );
                PlayerWindow.Close();
            }

            private void FileOverMidnightSetLimitsAndGotoTod()
            {
                PlayerWindow.SelectShuttle();
                PlayerWindow.OpenFile( fileOverMidnight );
                PlayerWindow.SetConfig( "TcKind", "tod" );

                // The bounds are unpacked into TimeCode so whole minutes can be added and removed.
                TimeCode tcIn = PlayerWindow.CreateTimeCodeFromUInt64( m_MMEPlayer.GetTimeCode( TcPosFirst, PlayerWindow.GetCurrentTcKindId() ) );
                TimeCode tcOut = PlayerWindow.CreateTimeCodeFromUInt64( m_MMEPlayer.GetTimeCode( TcPosLast, PlayerWindow.GetCurrentTcKindId() ) );

                // In TOD kind the limits are moved by whole minutes through TimeCode rather than
                // by raw frame counts.
                tcIn.AddMinute( 2 );
                tcOut.SubMinute( 2 );
                m_MMEPlayer.SetLimits( PlayerWindow.GetUInt64FromTimeCode( tcIn ), PlayerWindow.GetUInt64FromTimeCode( tcOut ), PlayerWindow.GetCurrentTcKindId() );

                MessageBox.Show( "GotoStart" );
                m_MMEPlayer.GotoStart();
                MessageBox.Show( "GotoEnd" );
                m_MMEPlayer.GotoEnd();

                MessageBox.Show( "Goto TC (tcIn -2)" );
                // tcIn - 2 is computed with TimeCode subtraction before it is packed again.
                m_MMEPlayer.GotoTimeCode( PlayerWindow.GetUInt64FromTimeCode( tcIn - 2 ), PlayerWindow.GetCurrentTcKindId() );
                MessageBox.Show( "Goto TC (tcOut +2)" );
                m_MMEPlayer.GotoTimeCode( PlayerWindow.GetUInt64FromTimeCode( tcOut + 2 ), PlayerWindow.GetCurrentTcKindId() );

                MessageBox.Show( "ChangeLimits" );
                tcIn.SubMinute( 1 );
                tcOut.AddMinute( 1 );
                m_MMEPlayer.SetLimits( PlayerWindow.GetUInt64FromTimeCode( tcIn ), PlayerWindow.GetUInt64FromTimeCode( tcOut ), PlayerWindow.GetCurrentTcKindId() );
                MessageBox.Show( "GotoStart" );
                m_MMEPlayer.GotoStart();
                MessageBox.Show( "GotoEnd" );
                m_MMEPlayer.GotoEnd();

                MessageBox.Show( "Goto TC (tcIn -2)" );
                m_MMEPlayer.GotoTimeCode( PlayerWindow.GetUInt64FromTimeCode( tcIn - 2 ), PlayerWindow.GetCurrentTcKindId() );
                MessageBox.Show( "Goto TC (tcOut +2)" );
                m_MMEPlayer.GotoTimeCode( PlayerWindow.GetUInt64FromTimeCode( tcOut + 2 ), PlayerWindow.GetCurrentTcKindId() );

                PlayerWindow.Close();
                MessageBox.Show( "ReopenFile" );
                PlayerWindow.OpenFile( fileOverMidnight );
                MessageBox.Show( "GotoStart" );
                m_MMEPlayer.GotoStart();
                MessageBox.Show( "GotoEnd" );
                m_MMEPlayer.GotoEnd();

                MessageBox.Show( "Close" );
                PlayerWindow.Close();
            }

            private void FileOverMidnightOpenAtTcLegacy()
            {
                PlayerWindow.SelectShuttle();
                // The kind is set before the opens, so each tc string is parsed as a legacy frame
                // count.
                PlayerWindow.SetConfig( "TcKind", "legacy" );

                MessageBox.Show( "Open Before clip (legacy = 0)" );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, "0" );
                MessageBox.Show( "Open Before clip (legacy = 2)" );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, "2" );
                MessageBox.Show( "Open at midnight (legacy = 4320000)" );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, "4320000" );
                MessageBox.Show( "Open after clip (legacy = 9990000)" );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, "9990000" );
            }

            private void FileOverMidnightOpenAtTcTod()
            {
                PlayerWindow.SelectShuttle();
                PlayerWindow.SetConfig( "TcKind", "tod" );

                DateTime dt;
                MessageBox.Show( "Open Before clip with today date (12:00:00)" );
                dt = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0 );
                // DateTime.ToString() uses the current culture, and with no fourth ':' field
                // CreateUInt64FromString treats the frame as 0.
                PlayerWindow.OpenFileAtTC( fileOverMidnight, dt.ToString() );
                MessageBox.Show( "Open during clip with today date (23:59:00)" );
                dt = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0 );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, dt.ToString() );
                MessageBox.Show( "Open during clip with today date (00:00:00)" );
                dt = new DateTime( DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0 );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, dt.ToString() );

                MessageBox.Show( "Open during clip with 01/01/1970 23:59:00" );
                dt = new DateTime( 1970, 1, 1, 23, 59, 0 );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, dt.ToString() );
                MessageBox.Show( "Open during clip with 01/01/1970 00:00:00" );
                dt = new DateTime( 1970, 1, 1, 0, 0, 0 );
                PlayerWindow.OpenFileAtTC( fileOverMidnight, dt.ToString() );
            }

            private void SavePerfReport()
            {
                // SaveTestReport clears the report after saving, so a second run saves nothing
                // until NewTestReport.
                PlayerWindow.SaveTestReport( @"C:\TorbetorLogs\SoftwarePlayer\TestPlayerDll\Log\PerfSummary.log" );
            }

            /// <summary>
            /// This variant writes a header and a media name around four memory values, without
            /// handle and thread counts.
            /// </summary>
            private void TraceProcessInfos( StreamWriter sw, string header, string media )
            {
                string workingSet = "";
                string pagedMemory = "";
                long w = Process.GetCurrentProcess().WorkingSet64;
                workingSet = w.ToString();
                long p = Process.GetCurrentProcess().PagedMemorySize64;
                pagedMemory = p.ToString();
                string virtualMemory = "";
                string privateMemory = "";
                long v = Process.GetCurrentProcess().VirtualMemorySize64;
                virtualMemory = v.ToString();
                long pr = Process.GetCurrentProcess().PrivateMemorySize64;
                privateMemory = pr.ToString();

                sw.WriteLine( "\"" + header + "\";\"" + workingSet + "\";\"" + pagedMemory + "\";\"" + virtualMemory + "\";\"" + privateMemory + "\";\"" + media + "\"" );
                sw.Flush();
            }
        }

        #endregion
    }
    #endregion

}
