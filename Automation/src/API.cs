using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace Automation
{
    /// <summary>
    /// COM clients bind to this dispatch interface by GUID and call members by DispId, so existing
    /// GUIDs and DispIds must not change; a new member needs a new id.
    /// </summary>
    [Guid("CA7307BB-857F-471a-A561-7F0A3A411147")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _API
    {
        [DispId(1)]
        string GetVersion();

        [DispId(2)]
        string GetRemoteVersion();

        [DispId(3)]
        string CloseApplication();

        [DispId(4)]
        string LoadFile(string fullPath);

        [DispId(5)]
        string Play();

        [DispId(6)]
        string Pause();

        [DispId(7)]
        string GoToStart();

        [DispId(8)]
        string FastRewind();

        [DispId(9)]
        string PreviousFrame();

        [DispId(10)]
        string NextFrame();

        [DispId(11)]
        string FastForward();

        [DispId(12)]
        string GoToEnd();

        [DispId(13)]
        string SetTimeCodeOneTwoThree(int timeCodeType);

        [DispId(14)]
        string GetCurrentTimeCode();

        [DispId(15)]
        string GetCurrentFrames();

        [DispId(16)]
        string CloseFile();

        [DispId(17)]
        string IsPictureBlack();

        [DispId(18)]
        string IsE2EEnabled();

        [DispId(19)]
        string E2E();

        [DispId(20)]
        string GetDuration();

        [DispId(21)]
        string GetRemainingTime();

        [DispId(22)]
        string GetListOfAvailableMethods();
    }

    /// <summary>
    /// Exposed to COM only through _API, since no class interface is generated. Every call is
    /// forwarded to the RemoteObject served by the Xviewer process. When no proxy is held, each
    /// method returns "NO_CHANNEL" instead of throwing.
    /// </summary>
    [Guid("38866B01-C6B2-4a47-9FC0-5346788A5FD2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Automation.API")]
    public class API : _API
    {
        private RemoteObject m_Obj;

        /// <summary>
        /// Constructor
        /// </summary>
        public API()
        {
            // Any failure leaves m_Obj null. The object is still created, and every method then
            // answers NO_CHANNEL.
            try
            {
                if (this.startServerOrReturnInstance())
                {
                    this.ConnectClient();
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public API(string FullPathToTORBETORFileViewer)
        {
            try
            {
                // Same as the parameterless constructor, but starts the viewer from the given path
                // when none is running.
                if (this.startServerOrReturnInstance(FullPathToTORBETORFileViewer))
                {
                    this.ConnectClient();
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message;
            }
        }

        /// <summary>
        /// Connect the TCP client
        /// </summary>
        public bool ConnectClient()
        {
            // Host, port 1847 and URI "RemoteObject" must match Server.StartInterProcessCom and
            // its well-known registration. The proxy is created without contacting the server, so
            // a non-null result does not prove the server is reachable; the first call shows that.
            m_Obj = (RemoteObject)Activator.GetObject(typeof(RemoteObject), "tcp://localhost:1847/RemoteObject");
            if (m_Obj != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Return the version
        /// </summary>
        public string GetVersion()
        {
            // This is the version of this client assembly, not of the viewer; GetRemoteVersion
            // asks the viewer.
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            return an.Version.ToString();
        }

        /// <summary>
        /// Return the version
        /// </summary>
        public string GetRemoteVersion()
        {
            if (m_Obj != null)
            {
                return m_Obj.GetRemoteVersion();
            }
            // Enum ToString gives the member name, so the caller receives "NO_CHANNEL", not -1.
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Close the application
        /// </summary>
        public string CloseApplication()
        {
            if (m_Obj != null)
            {
                string res = m_Obj.CloseApplication();
                // Dropping the proxy makes later calls return NO_CHANNEL rather than reach a
                // process that is closing.
                m_Obj = null;
                return res;
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Load a file
        /// </summary>
        public string LoadFile(string fullPath)
        {

            // Checked before the channel, so a bad path reports WRONG_PARAMETER or FILE_NO_EXISTS
            // even without a connection.
            if (string.IsNullOrEmpty(fullPath))
            {
                return RETURN_CODE.WRONG_PARAMETER.ToString();
            }

            // File.Exists is also false for a directory and for a path this process cannot access.
            if (!File.Exists(fullPath))
            {
                return RETURN_CODE.FILE_NO_EXISTS.ToString();
            }

            if (m_Obj != null)
            {
                return m_Obj.LoadFile(fullPath);
            }

            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Play
        /// </summary>
        public string Play()
        {
            if (m_Obj != null)
            {
                return m_Obj.Play();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Pause
        /// </summary>
        public string Pause()
        {
            if (m_Obj != null)
            {
                return m_Obj.Pause();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// GoToStart
        /// </summary>
        public string GoToStart()
        {
            if (m_Obj != null)
            {
                return m_Obj.GoToStart();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// FastRewind
        /// </summary>
        public string FastRewind()
        {
            if (m_Obj != null)
            {
                return m_Obj.FastRewind();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// PreviousFrame
        /// </summary>
        public string PreviousFrame()
        {
            if (m_Obj != null)
            {
                return m_Obj.PreviousFrame();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// NextFrame
        /// </summary>
        public string NextFrame()
        {
            if (m_Obj != null)
            {
                return m_Obj.NextFrame();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// FastForward
        /// </summary>
        public string FastForward()
        {
            if (m_Obj != null)
            {
                return m_Obj.FastForward();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// GoToEnd
        /// </summary>
        public string GoToEnd()
        {
            if (m_Obj != null)
            {
                return m_Obj.GoToEnd();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Set the time code type (one, two or three)
        /// </summary>
        public string SetTimeCodeOneTwoThree(int timeCodeType)
        {
            // The rejected value is appended, e.g. 4 gives "WRONG_PARAMETER:4".
            if (timeCodeType != 1 && timeCodeType != 2 && timeCodeType != 3)
            {
                return string.Format("{0}:{1}", RETURN_CODE.WRONG_PARAMETER.ToString(), timeCodeType);
            }

            if (m_Obj != null)
            {
                return m_Obj.SetTimeCodeOneTwoThree(timeCodeType);
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Return the current timecode
        /// </summary>
        public string GetCurrentTimeCode()
        {
            if (m_Obj != null)
            {
                return m_Obj.GetCurrentTimeCode();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Return the current frames
        /// </summary>
        public string GetCurrentFrames()
        {
            if (m_Obj != null)
            {
                return m_Obj.GetCurrentFrames();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Close the file
        /// </summary>
        public string CloseFile()
        {
            if (m_Obj != null)
            {
                return m_Obj.CloseFile();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// Picture is black
        /// </summary>
        public string IsPictureBlack()
        {
            if (m_Obj != null)
            {
                return m_Obj.IsPictureBlack();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// E2E is enabled
        /// </summary>
        public string IsE2EEnabled()
        {
            if (m_Obj != null)
            {
                return m_Obj.IsE2EEnabled();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// E2E
        /// </summary>
        public string E2E()
        {
            if (m_Obj != null)
            {
                return m_Obj.E2E();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// GetDuration
        /// </summary>
        public string GetDuration()
        {
            if (m_Obj != null)
            {
                return m_Obj.GetDuration();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// GetRemainingTime
        /// </summary>
        public string GetRemainingTime()
        {
            if (m_Obj != null)
            {
                return m_Obj.GetRemainingTime();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }

        /// <summary>
        /// GetListOfAvailableMethods
        /// </summary>
        public string GetListOfAvailableMethods()
        {
            if (m_Obj != null)
            {
                return m_Obj.GetListOfAvailableMethods();
            }
            return RETURN_CODE.NO_CHANNEL.ToString();
        }


        /// <summary>
        /// Start the exe server or return existing instance
        /// </summary>
        private bool startServerOrReturnInstance()
        {
            try
            {
                // Xviewer.exe is expected in the same folder as the loaded Automation assembly.
                Assembly a = Assembly.Load("Automation");

                if (a == null)
                {
                    return false;
                }

                DirectoryInfo di = new FileInfo(a.Location).Directory;
                FileInfo localXviewerPath = new FileInfo(Path.Combine(di.FullName, "Xviewer.exe"));
                if (!localXviewerPath.Exists)
                {
                    return false;
                }

                return this.startServerOrReturnInstance(localXviewerPath.FullName);
            }
            catch (Exception)
            {
                ;
            }

            return false;
        }

        private bool startServerOrReturnInstance(string fullPathToTORBETORFileViewer)
        {
            try
            {
                // Any running process named Xviewer counts as the server, whatever its path. The
                // given path is then not checked.
                Process[] currentProcessesXviewer = Process.GetProcessesByName("Xviewer");
                if (currentProcessesXviewer != null && currentProcessesXviewer.Length > 0)
                {
                    return true;
                }

                FileInfo xviewerPath = new FileInfo(fullPathToTORBETORFileViewer);
                if (!xviewerPath.Exists)
                {
                    return false;
                }

                // True means the process was started, not that its channel is already listening.
                // Process.Start can return null when no new process is started.
                Process p = Process.Start(xviewerPath.FullName);
                return (p == null) ? false : true;
            }
            catch (Exception)
            {
                ;
            }
            return false;
        }
    }
}
