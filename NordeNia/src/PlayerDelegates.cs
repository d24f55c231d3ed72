using System;
using System.Linq;
using System.Text;
using System.Drawing;
using MMEPlayerWrapper;
using Point = System.Drawing.Point;



namespace NordeNia
{
    /// <summary>
    /// Every member except Init requires a prior successful Init.
    /// </summary>
    public interface IPullTranscoder
    {
        /// <summary>
        /// Initializes the pull transcoder. Inputs a media description object, a callback and one or more transcoding description objects.
        /// A callback is the user function that is called as soon as some data is available. The data can come from the various outputs of
        /// the transcoding process (video stream, audio streams, etc). The identification of the source of a particular data block is obtained
        /// by the integers given as parameters to the callback function.
        /// </summary>
        /// <param name="mediaDesc"> The media descriptor.</param>
        /// <param name="callback"> A function to be used as callback.</param>
        /// <param name="paramConfig"> set the parameters like DecParam </param>
        /// <param name="descs">A list of transcoding descriptors for setting up the transcoding output interfaces. The minimum number of encoders is one.</param>
        void Init(IMediaDesc mediaDesc, TranscodeHandlerDeleg callback, object cookie, string logFilename, IParamConfig[] paramConfig, params ITranscodingDesc[] descs);
        void Init(IMediaDesc mediaDesc, TranscodeHandlerDeleg callback, object cookie, string logFilename, params ITranscodingDesc[] descs);

        /// <summary>
        /// Add a transcoding request to the internal transcoding queue. The transcoding queue is processed one element at a time in the order
        /// elements are entered. The first parameter is a list of encoders used when processing the request. The array of encoders
        /// must be at least one encoder.
        /// </summary>
        /// <param name="transcodingDescNames">The array of encoder names. The minimum number of encoders is one.</param>
        /// <param name="start">The start timecode time for the encoding.</param>
        /// <param name="duration">The duration of the transcoding.</param>
        void EnqueueTranscodingRequest(string[] transcodingDescNames, TimeSpan start, TimeSpan duration);
        void EnqueueTranscodingRequest(string[] transcodingDescNames, UInt32 start, UInt32 duration);
        
        TimeSpan Tc32ToTime(uint tc32);
        /// <summary>
        /// Convert a time to a time code 32 bits (special MMEPlayerWrapper timecode LTC to avoid problems with drop frame...) for LTC, USR and TOD.
        /// </summary>
        /// <param name="time">The time to convert.</param>
        /// <returns>The time code corresponding to the time.</returns>
        UInt32 TimeToTc32(TimeSpan time);


        /// <summary>
        /// Convert a time to a 64 bits LTC time code.
        /// </summary>
        /// <param name="time">The time to convert.</param>
        /// <returns>The 64 bits LTC timecode corresponding to the time.</returns>
        UInt64 TimeToLTC(TimeSpan time);

        /// <summary>
        /// Convert a time to a 64 bits USR time code.
        /// </summary>
        /// <param name="time">The time to convert.</param>
        /// <returns>The 64 bits USR timecode corresponding to the time.</returns>
        UInt64 TimeToUSR(TimeSpan time);

        /// <summary>
        /// Convert a 32 bits time codes to a 64 bits LTC time code.
        /// </summary>
        /// <param name="tc32">The 32 bits time code corresponding to the time.</param>
        /// <returns>The 64 bits LTC time code corresponding to the time.</returns>
        UInt64 Tc32ToLTC(UInt32 tc32);
        /// <summary>
        /// Convert a 32 bits time codes to a 64 bits USR time code.
        /// </summary>
        /// <param name="tc32">The time code corresponding to the time.</param>
        /// <returns>The 64 bits USR time code corresponding to the time.</returns>
        UInt64 Tc32ToUSR(UInt32 tc32);

        UInt32 Tc32FromLTC(UInt64 ltc);
        UInt32 Tc32FromUSR(UInt64 usr);

        /// <summary>
        /// Convert a 64 bits time codes to a string.
        /// </summary>
        /// <param name="tc64">The 64 bits time code .</param>
        /// <returns>The string version of the time code.</returns>
        String Tc64ToString(UInt64 tc64);
        
        void GetMediaInAndGrowingOut(out uint legacyTcIn, out uint legacyTcGrowingOut);

        /// <summary>
        /// Clear all queued and pending transcoding requests.
        /// </summary>
        void ClearTranscodingQueue();

        /// <summary>
        /// Get the length of the transcoding queue.
        /// </summary>
        Int32 TranscodingQueueLength { get; }

        void PrintToLog(string s);

        /// <summary>
        /// Do some post processing, flushing, etc depending on the transcoding process.
        /// </summary>
        void Close();

        bool SetConfig(string name, string value);
        bool GetConfig(string name, System.Text.StringBuilder valueStr, int valueStrLength);
    }

    /// <summary>
    /// mediaType is 0 or 1 and streamIndex is the stream within that type. The data array belongs
    /// to this call alone.
    /// </summary>
    public delegate void TranscodeHandlerDeleg(object cookie, Int32 mediaType, Int32 streamIndex, byte[] data, UInt64 qwDuration);

    public enum TranscodingError
    {
        FullQueue,
        MediaAccessError,
        MediaTranscodingError,
        NullPlayer,
        InternalError,
        ConfigError
    }

    /// <summary>
    /// The arg parameter is always null from PullTranscoder.
    /// </summary>
    public delegate void TranscodingJobErrorDeleg(TranscodingError error, string message, object arg);

    public interface IMediaDesc
    {
        String MediaUri { get; }
    }

    public interface IEncodedStream
    {
        byte[] Data { get; }
    }

    public interface ITranscodingDesc
    {
        string Name { get; }
        string EncodingProfile { get; }
        string EncodingTarget { get; }
    }

    public interface IParamConfig
    {
        string Name { get; set; }
        string Value { get; set; }
    }
}
