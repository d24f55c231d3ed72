using System;

namespace Automation
{
    /// <summary>
    /// Signatures of the handlers that the server process assigns to the static fields below.
    /// </summary>
    public delegate string ReturnStringFromVoid();
    public delegate string ReturnStringFromString(string s);
    public delegate string ReturnStringFromInt(int i);

    /// <summary>
    /// Served as a singleton over TCP remoting. MarshalByRefObject gives clients a proxy, so calls
    /// run in the server process.
    /// </summary>
    public class RemoteObject : MarshalByRefObject
    {
        /// <summary>
        /// The fields are static so the server process can attach its handlers before any instance
        /// exists. Each one must be assigned before a client calls the matching method. An
        /// unassigned one throws NullReferenceException, and remoting passes it back to the caller.
        /// </summary>
        public static ReturnStringFromVoid _GetVersion;
        public static ReturnStringFromVoid _GetRemoteVersion;
        public static ReturnStringFromString _LoadFile;
        public static ReturnStringFromVoid _CloseApplication;
        public static ReturnStringFromVoid _Play;
        public static ReturnStringFromVoid _Pause;
        public static ReturnStringFromVoid _GoToStart;
        public static ReturnStringFromVoid _FastRewind;
        public static ReturnStringFromVoid _PreviousFrame;
        public static ReturnStringFromVoid _NextFrame;
        public static ReturnStringFromVoid _FastForward;
        public static ReturnStringFromVoid _GoToEnd;
        public static ReturnStringFromInt _SetTimeCodeOneTwoThree;
        public static ReturnStringFromVoid _GetCurrentTimeCode;
        public static ReturnStringFromVoid _GetCurrentFrames;
        public static ReturnStringFromVoid _CloseFile;
        public static ReturnStringFromVoid _IsPictureBlack;
        public static ReturnStringFromVoid _IsE2EEnabled;
        public static ReturnStringFromVoid _E2E;
        public static ReturnStringFromVoid _GetDuration;
        public static ReturnStringFromVoid _GetRemainingTime;
        public static ReturnStringFromVoid _GetListOfAvailableMethods;

        /// <summary>
        /// Each method only invokes its handler and returns that string unchanged.
        /// </summary>
        public string GetVersion()
        {
            return _GetVersion();
        }

        public string GetRemoteVersion()
        {
            return _GetRemoteVersion();
        }

        public string LoadFile(string fullPath)
        {
            return _LoadFile(fullPath);
        }

        public string CloseApplication()
        {
            return _CloseApplication();
        }

        public string Play()
        {
            return _Play();
        }

        public string Pause()
        {
            return _Pause();
        }

        public string GoToStart()
        {
            return _GoToStart();
        }

        public string FastRewind()
        {
            return _FastRewind();
        }

        public string PreviousFrame()
        {
            return _PreviousFrame();
        }

        public string NextFrame()
        {
            return _NextFrame();
        }

        public string FastForward()
        {
            return _FastForward();
        }

        public string GoToEnd()
        {
            return _GoToEnd();
        }

        public string SetTimeCodeOneTwoThree(int timeCodeType)
        {
            return _SetTimeCodeOneTwoThree(timeCodeType);
        }

        public string GetCurrentTimeCode()
        {
            return _GetCurrentTimeCode();
        }

        public string GetCurrentFrames()
        {
            return _GetCurrentFrames();
        }

        public string CloseFile()
        {
            return _CloseFile();
        }

        public string IsPictureBlack()
        {
            return _IsPictureBlack();
        }

        public string IsE2EEnabled()
        {
            return _IsE2EEnabled();
        }

        public string E2E()
        {
            return _E2E();
        }

        public string GetDuration()
        {
            return _GetDuration();
        }

        public string GetRemainingTime()
        {
            return _GetRemainingTime();
        }

        public string GetListOfAvailableMethods()
        {
            return _GetListOfAvailableMethods();
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public RemoteObject()
        {
        }

    }
}
