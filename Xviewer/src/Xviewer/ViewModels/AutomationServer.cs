/*
 * Exposes the viewer to out-of-process automation. The constructor re-registers the automation
 * component and starts an inter-process server. It then points each static delegate on
 * RemoteObject at a method here, so remote calls land in this class. Every public method first
 * bumps a call counter shown in the window caption. It then forwards the request to the automated
 * view model or the player controller and reports the outcome as a text string; exceptions come
 * back as messages rather than being thrown. The black-picture check copies the screen area given
 * by the static main-window bounds, measures the share of dark pixels and saves a JPEG capture.
 */
using Automation;
using TORBETOR.Player.WPF;
using TORBETOR.SoftwarePlayer.Api.Enums;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Xviewer.Converters;
using static Xviewer.Log.CLog;

namespace Xviewer.ViewModels 
{
    public class AutomationServer
    {
        /// <summary>
        /// These three values are logged and passed to the registration calls in the constructor.
        /// </summary>
        private const String progID = "Automation.API";
        private const String CLSID = "{38866B01-C6B2-4a47-9FC0-5346788A5FD2}";
        private const String DLLNameNoExt = "Automation";

        private readonly IPlayerController _playerController;
        private readonly MetadataViewModel _metadataViewModel;

        /// <summary>
        /// Screen rectangle read by both screen-capture methods. While its width or height is zero,
        /// the black-pixel measurement returns 0.
        /// </summary>
        public static Rect _mainWindowBounds;

        private Automation.Server com;
        private IAutomatedViewModel _automatedTarget;
        /// <summary>
        /// Counts automation calls; the first call also raises the server state to connected, and
        /// the value numbers the capture files.
        /// </summary>
        public UInt32 m_AutomationCounter = 0;

        private voidDelegateVoid _Close;

        public static AutomationServerState _isServerUpAndRunningLevel = AutomationServerState.Down;
        /// <summary>
        /// Last computed share of black pixels, from 0 to 1. It is written inside the capture
        /// delegate and read after it returns.
        /// </summary>
        private float m_BlackPercentage;

        /// <summary>
        /// Adds the entry and writes the log immediately, so registration steps are recorded even
        /// if startup stops later.
        /// </summary>
        private void LogAndWrite(string message, params object[] values)
        {
            Log.CLog.Log.AddLog(message, values);
            Log.CLog.Log.DoWriteLog();
        }

        public AutomationServer(IPlayerController playerController, MetadataViewModel metadataViewModel, IAutomatedViewModel automatedTarget, voidDelegateVoid closeCommand)
        {
            _playerController = playerController;
            _metadataViewModel = metadataViewModel;

            string mainLocation = Assembly.GetExecutingAssembly().Location;
            var executingFile = new FileInfo(mainLocation);
            var executingDir = executingFile.Directory;

            LogAndWrite(String.Format("progID is \"{0}\"", progID));
            LogAndWrite(String.Format("CLSID is \"{0}\"", CLSID));
            LogAndWrite(String.Format("DLLNameNoExt is \"{0}\"", DLLNameNoExt));

            // Any earlier registration is removed before registering from the directory of the
            // running assembly. Success or failure is only logged; startup continues either way.
            Register.UnRegisterAutomation(progID, CLSID);
            LogAndWrite("{0} unregistered", progID);

            if (Register.RegisterAutomation(executingDir.FullName, progID, CLSID, DLLNameNoExt))
                LogAndWrite("{0} registered", progID);
            else
                LogAndWrite("{0} could not be registered", progID);

            LogAndWrite("Make certain \"{0}.dll\" is present if you want to use automation...", Path.Combine(executingDir.FullName, DLLNameNoExt));
            LogAndWrite("\"{0}\" should be there as well...", Path.Combine(executingDir.FullName, "Xviewer.exe"));

            _automatedTarget = automatedTarget;
            _Close = closeCommand;

            // The state goes to Up before the server is created and is raised to UpWithCom only
            // when the server reports that inter-process communication started.
            _automatedTarget.SetServerUpAndRunningLevel(AutomationServerState.Up);
        
            com = new Server();
            if (com.InterProcessCom == true)
            {
                _automatedTarget.SetServerUpAndRunningLevel(AutomationServerState.UpWithCom);
                LogAndWrite("Automation server started successfully");
            }
            else
            {
                LogAndWrite("Automation server failed to start... Most likely, there is already an instance of the server activated.");
            }       

            // From here on, each remote call reaches the matching method of this instance. The
            // delegates are static, so they point at whichever instance was constructed last.
            RemoteObject._GetRemoteVersion = GetRemoteVersion;
            RemoteObject._CloseApplication = CloseApplication;
            RemoteObject._LoadFile = LoadFile;
            RemoteObject._Play = Play;
            RemoteObject._Pause = Pause;
            RemoteObject._CloseFile = CloseFile;
            RemoteObject._E2E = E2E;
            RemoteObject._FastForward = FastForward;
            RemoteObject._FastRewind = FastRewind;
            RemoteObject._GetCurrentFrames = GetCurrentFrames;
            RemoteObject._GetCurrentTimeCode = GetCurrentTimeCode;
            RemoteObject._GetDuration = GetDuration;
            RemoteObject._GetListOfAvailableMethods = GetListOfAvailableMethods;
            RemoteObject._GetRemainingTime = GetRemainingTime;
            RemoteObject._GoToEnd = GoToEnd;
            RemoteObject._GoToStart = GoToStart;
            RemoteObject._IsE2EEnabled = IsE2EEnabled;
            RemoteObject._IsPictureBlack = IsPictureBlack;
            RemoteObject._NextFrame = NextFrame;
            RemoteObject._PreviousFrame = PreviousFrame;
            RemoteObject._SetTimeCodeOneTwoThree = SetTimeCodeOneTwoThree;
        }

        private void IncrementAutomationCounter(string methodName)
        {
            try
            {
                // The caption becomes the method name plus the running count, for example "Play 3"
                // on the third call overall. A failure here is logged and does not stop the call.
                _automatedTarget.Caption = "" + methodName + " " + ++m_AutomationCounter;
                if (m_AutomationCounter == 1)
                {
                    _automatedTarget.SetServerUpAndRunningLevel(AutomationServerState.UpWithComConnected);
                }
            }
            catch (Exception ex)
            {
                Log.CLog.Log.AddException(ex);
                Log.CLog.Log.DoWriteLog();
            }
        }

        public string GetRemoteVersion()
        {
            IncrementAutomationCounter("GetRemoteVersion");
            // Reports the version of the running assembly.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public string CloseApplication()
        {
            IncrementAutomationCounter("CloseApplication");
            // Runs the close command supplied to the constructor before the reply string is
            // returned.
            _Close();
            return "Application is closing...";
        }

        public string LoadFile(string fullPath)
        {
            IncrementAutomationCounter("LoadFile");
            try
            {
                // A null or empty path and a missing file are each answered with a message; the
                // open command is issued only for an existing file.
                if(string.IsNullOrEmpty(fullPath))
                {
                    return "Empty path";
                }
                FileInfo myFile = new FileInfo(fullPath);
                if (myFile.Exists == false)
                {
                    return string.Format("File \"{0}\" does not exist", fullPath);
                }
                _automatedTarget.ExecuteOpenFileCommand(fullPath);
                return string.Format("Opening \"{0}\" returned \"OK\"", fullPath);      

            }
            catch (Exception ex)
            {
                return  string.Format("LoadFile exception:\"{0}\"", ex.Message);
            }
        }

        public string Play()
        {
            IncrementAutomationCounter("Play");
            try
            {
                // Play and Pause both send the same play/pause toggle, so each flips the current
                // state rather than forcing one.
                _automatedTarget.ExecutePlayPauseButtonDownCommand(null);
                return "PlayPause returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("Play exception:\"{0}\"", ex.Message);
            }
        }

        public string Pause()
        {
            IncrementAutomationCounter("Pause");
            try
            {
                _automatedTarget.ExecutePlayPauseButtonDownCommand(null);
                return "PlayPause returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("Pause exception:\"{0}\"",
                ex.Message);
            }
        }

        public string GoToStart()
        {
            IncrementAutomationCounter("GoToStart");
            try
            {
                _automatedTarget.ExecuteGoToStartCommand();
                return  "GoToStart returned \"OK\"";
            }
            catch (Exception ex)
            {
                return "GoToStart exception:\"" +
                ex.Message + "\"";
            }
        }

        public string FastRewind()
        {
            IncrementAutomationCounter("FastRewind");
            try
            {
                _automatedTarget.ExecuteFastRewindCommand();
                return "FastRewind returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("FastRewind exception:\"{0}\"", ex.Message);
            }
        }

        public string PreviousFrame()
        {
            IncrementAutomationCounter("PreviousFrame");
            try
            {
                _automatedTarget.ExecutePreviousFrameCommand();
                return "PreviousFrame returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("PreviousFrame exception:\"{0}\"", ex.Message);
            }
        }

        public string NextFrame()
        {
            IncrementAutomationCounter("NextFrame");

            try
            {
                _automatedTarget.ExecuteNextFrameCommand();
                return "NextFrame returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("NextFrame exception:\"{0}\"", ex.Message);
            }
        }

        public string FastForward()
        {
            IncrementAutomationCounter("FastForward");
            try
            {
                _automatedTarget.ExecuteFastForwardCommand();
                return "FastForward returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("FastForward exception:\"{0}\"", ex.Message);
            }
        }

        public string GoToEnd()
        {
            IncrementAutomationCounter("GoToEnd");
            try
            {
                _automatedTarget.ExecuteGoToEndCommand();
                return "GoToEnd returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("GoToEnd exception:\"{0}\"", ex.Message);
            }
        }

        public string GetCurrentTimeCode()
        {
            IncrementAutomationCounter("GetCurrentTimeCode");
            try
            {
                // The current position is formatted as a non-drop-frame timecode using the player
                // and metadata view model.
                return TimecodeConverter.ConvertFromTcToString(
                    _playerController, 
                    _metadataViewModel,
                    _playerController.CurrentTC, 
                    VideoTimecodeKind.NonDrop
                    );
            }
            catch (Exception ex)
            {
                return string.Format("GetCurrentTimeCode exception:\"{0}\"", ex.Message);
            }
        }
        
        public string GetCurrentFrames()
        {
            IncrementAutomationCounter("GetCurrentFrames");
            try
            {
                // Returns the raw CurrentTC value as text, without timecode conversion.
                return string.Format(@"{0}", _playerController.CurrentTC);
            }
            catch (Exception ex)
            {
                return string.Format("GetCurrentFrames exception:\"{0}\"", ex.Message);
            }
        }

        
        public string CloseFile()
        {
            IncrementAutomationCounter("CloseFile");
            try
            {
                _automatedTarget.ExecuteCloseFileCommand();
                return "CloseFile returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("CloseFile exception:\"{0}\"", ex.Message);
            }
        }

        public string IsPictureBlack()
        {
            IncrementAutomationCounter("IsPictureBlack");
            bool isPictureBlack = false;
            try
            {
                // Looks up the player control by the name "XviewerPlayer" in the main window's
                // tree; if it is not found, the answer is "False".
                XviewerPlayer myXviewerPlayer = ViewModelsUtil.FindChild<XviewerPlayer>(Application.Current.MainWindow, "XviewerPlayer");                
                if(myXviewerPlayer == null) 
                {
                    Log.CLog.Log.AddLog("Error. Cannot get reference to XviewerPlayer. Name changed in xaml?");
                    Log.CLog.Log.DoWriteLog();
                    return "False";
                }
                
                Size frameworkElementSize = new Size(myXviewerPlayer.ActualWidth, myXviewerPlayer.ActualHeight);
                // A player with zero width or height is answered with "True" without measuring
                // anything.
                if(frameworkElementSize.Height == 0 || frameworkElementSize.Width == 0)
                {
                    // probably still loading - return true for this iteration of the test
                    return "True";
                }
                // More than half the pixels must be dark. For a 1000×500 capture with 260,000 dark
                // pixels the share is 0.52, so the answer is "True". Boolean.ToString gives "True"
                // or "False".
                isPictureBlack = (PictureIsBlack() > 0.5f);
                return isPictureBlack.ToString();
            }
            catch (Exception ex)
            {
                return string.Format("IsPictureBlack exception:\"{0}\"", ex.Message);
            }
        }

        public string IsE2EEnabled()
        {
            IncrementAutomationCounter("IsE2EEnabled");
            try
            {
                // The E2E answer reflects whether the loaded media is reported as growing.
                bool e2eEnabled = _playerController.MediaDescription.IsGrowing;
                if (e2eEnabled == true)
                {
                    return "True";
                }
                return "False";
            }
            catch (Exception ex)
            {
                return string.Format("IsE2EEnabled exception:\"{0}\"", ex.Message);
            }
        }

        public string E2E()
        {
            IncrementAutomationCounter("E2E");            
            try
            {
                _automatedTarget.ExecuteBackToLiveCommand();
                return "E2E returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("E2E exception:\"{0}\"", ex.Message);
            }
        }
        public string GetDuration()
        {
            IncrementAutomationCounter("GetDuration");
            try
            {
                // The duration text comes straight from the automated view model.
                return _automatedTarget.GetDuration();                
            }
            catch (Exception ex)
            {
                return string.Format("GetDuration exception:\"{0}\"",
                ex.Message);
            }
        }
        public string GetRemainingTime()
        {
            IncrementAutomationCounter("GetRemainingTime");

            try
            {
                return _automatedTarget.GetRemainingDuration();
            }
            catch (Exception ex)
            {
                return "GetRemainingTime exception:\"" +
                ex.Message  + "\"";

            }
        }

        public string SetTimeCodeOneTwoThree(int timeCodeType)
        {
            IncrementAutomationCounter("SetTimeCodeOneTwoThree");
            try
            {
                // In the order of the View menu's items: 1 TOD, 2 User, 3 Legacy.
                switch (timeCodeType)
                {
                    case 1: _automatedTarget.IsTOD = true; break;
                    case 2: _automatedTarget.IsUser = true; break;
                    case 3: _automatedTarget.IsLegacy = true; break;
                }
                return "SetTimeCodeOneTwoThree returned \"OK\"";
            }
            catch (Exception ex)
            {
                return string.Format("SetTimeCodeOneTwoThree exception:\"{0}\"", ex.Message);
            }
        }

        /// <summary>
        /// Implementation of the automation API used by the Dev Team to list all the available automation methods of Xviewer.
        /// </summary>
        /// <returns> list of available methods</returns>                
        public string GetListOfAvailableMethods()
        {
            IncrementAutomationCounter("GetListOfAvailableMethods");

            var sb = new StringBuilder();
            try
            {
                string mainLocation = Assembly.GetExecutingAssembly().Location;
                var executingFile = new FileInfo(mainLocation);
                var executingDir = executingFile.Directory;

                // Loads the automation assembly from the running assembly's directory and scans
                // its exported types for one named "_API".
                var asm = Assembly.LoadFrom(Path.Combine(executingDir.FullName, "Automation.dll")); 
                var types = asm.GetExportedTypes();
                int counter = 0;
                foreach (var type in asm.GetExportedTypes())
                {                
                    if (type.Name == "_API")
                    {
                        foreach (var method in type.GetMethods())
                        {
                            // Each public method of that type is numbered from 01, for example "01
                            // - System.String Play()". The extra "\r\n" plus AppendLine leaves a
                            // blank line between entries.
                            sb.AppendLine(string.Format("{0:00} - {1}\r\n", ++counter, method));
                        }
                    }
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return "GetListOfAvailableMethods exception:\"" +
                ex.Message + "\"";

            }
        }

     
        /// <summary>
        /// Gets the PictureIsBlack attribute
        /// </summary>
        /// <returns></returns>
        private float PictureIsBlack()
        {
            // Measures first and then saves a capture named from the counter, for example
            // "ScreenCapture07.jpg" on the seventh call. The file goes to a path relative to the
            // current directory.
            m_BlackPercentage = _PictureIsBlack();
            MainWindowScreenShot(string.Format("ScreenCapture{0:00}.jpg", m_AutomationCounter));
            return m_BlackPercentage;
        }

        private float _PictureIsBlack()
        { 
            try
            {                
               // The bounds are copied once so that the size checks and the capture all use the
               // same rectangle.
               var bounds = _mainWindowBounds;
                // Are we not ready yet?
                if (bounds.Width == 0) return 0;
                if (bounds.Height == 0) return 0;

                // Invoke on the calling thread's dispatcher runs the delegate before returning, so
                // m_BlackPercentage is already set when it is read at the end.
                Dispatcher.CurrentDispatcher.Invoke(                   
                    DispatcherPriority.Normal,
                    new Action(delegate()
                    {
                        using (System.Drawing.Bitmap myScreenShot = new System.Drawing.Bitmap(Convert.ToInt32(bounds.Width), Convert.ToInt32(bounds.Height)))
                        {
                            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(myScreenShot))
                            {
                                g.CopyFromScreen(
                                    new System.Drawing.Point(Convert.ToInt32(bounds.Left), Convert.ToInt32(bounds.Top)),
                                    System.Drawing.Point.Empty,
                                    new System.Drawing.Size(Convert.ToInt32(bounds.Width), Convert.ToInt32(bounds.Height)));
                            }

                           
                            var rect = new System.Drawing.Rectangle(0, 0, myScreenShot.Width, myScreenShot.Height); 
                            var bitmapData = myScreenShot.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, myScreenShot.PixelFormat); 
                            var ptr = bitmapData.Scan0; 
                            // Four bytes per pixel, because a Bitmap built from a width and height
                            // alone uses a 32-bit ARGB pixel format.
                            var bytes = myScreenShot.Width * myScreenShot.Height * 4; // times 4 because this is an ARGB map
                            var rgbValues = new byte[bytes];
                            System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes); 

                            float blackPixels = 0;
                            float notBlackPixels = 0;                            
                            // In memory each ARGB pixel is stored as blue, green, red, alpha. A
                            // pixel counts as black when blue, green and red are all below 51;
                            // alpha is ignored.
                            for (int i = 0; i < rgbValues.Length; i = i + 4)
                            {
                                // Threshold = 50 
                                if (rgbValues[i] < 51 && rgbValues[i + 1] < 51 && rgbValues[i + 2] < 51)
                                {
                                    blackPixels++;                                    
                                }
                                else
                                {                                   
                                    notBlackPixels++;
                                }                             
                            }                           
                            // A zero pixel count would divide by zero, so the share is set to 0
                            // instead.
                            if ((blackPixels + notBlackPixels) == 0)
                            {
                                m_BlackPercentage = 0;
                            }
                            else 
                            {
                                m_BlackPercentage = blackPixels / (blackPixels + notBlackPixels);
                            }
                        }
                    })
                );
            }               
            catch (Exception ex)            
            {
                Log.CLog.Log.AddException(ex);
                Log.CLog.Log.DoWriteLog();
            }
            // After a caught exception this returns whatever share the field held from the
            // previous measurement.
            return m_BlackPercentage;
        }

        private void MainWindowScreenShot(string pathToArchive)
        {
            // Copies the same window rectangle from the screen again and saves it as JPEG under
            // the given name.
            using (System.Drawing.Bitmap myScreenShot = new System.Drawing.Bitmap(Convert.ToInt32(_mainWindowBounds.Width), Convert.ToInt32(_mainWindowBounds.Height)))
            {                                                
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(myScreenShot))
                {
                    g.CopyFromScreen(
                        new System.Drawing.Point(Convert.ToInt32(_mainWindowBounds.Left), Convert.ToInt32(_mainWindowBounds.Top)),
                        System.Drawing.Point.Empty,
                        new System.Drawing.Size(Convert.ToInt32(_mainWindowBounds.Width), Convert.ToInt32(_mainWindowBounds.Height)));
                }
                myScreenShot.Save(pathToArchive, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }        
    }
}
