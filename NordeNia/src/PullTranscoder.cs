/*
 * Drives a native player to transcode one media file into one or more encoder outputs, pulling
 * requested time ranges through a background job queue. Init creates the player, applies
 * configuration, reads the media's timecode bounds and video system, registers the encoder
 * descriptors and starts the worker task; an output can be pointed at a managed callback.
 * EnqueueTranscodingRequest adds jobs to a bounded queue, and the worker drains it one job at a
 * time, calling the native Transcode for each. Encoded data returns through
 * CppSmoothStreamingWriterCallback to the user's callback, and errors go to an optional error
 * callback. Close must come last, because it waits for the queued jobs and then releases the
 * player.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using MMEPlayerWrapper;

namespace NordeNia
{
    internal class PullTranscoder : IPullTranscoder
    {
        /// <summary>
        /// The native player handle from CreatePlayer; every SwpCInvoker call passes it, and it is
        /// zero until Init succeeds.
        /// </summary>
        private IntPtr _playerPtr = IntPtr.Zero;
        private MediaDesc _mediaDesc = new MediaDesc();
        /// <summary>
        /// Keyed by descriptor name. Each value's Id is its position in the Init list, which is the
        /// same order in which the native side received the targets and profiles.
        /// </summary>
        private readonly Dictionary<string, TranscodingDesc> _transcodingDescs = new Dictionary<string, TranscodingDesc>();
        private Dictionary<int, MemoryStream> _audioStreams = new Dictionary<int, MemoryStream>();
        private Task _transcodingLoop;
        /// <summary>
        /// Created by SpawnTranscodingThread and set to null by Close, so the queue exists only
        /// between Init and Close.
        /// </summary>
        private BlockingCollection<TranscodingJob> _jobs;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate Int32 CppSmoothStreamingWriterCallbackDelegateType(IntPtr cookie, Int32 type, Int32 index, Int32 reason, IntPtr buf, Int32 bufSize, UInt64 qwDuration);
        /// <summary>
        /// Kept in a field so the delegate is not garbage-collected while native code still holds
        /// the function pointer made from it.
        /// </summary>
        private CppSmoothStreamingWriterCallbackDelegateType _callbackDelegate;
        private string _callbackDelegateString;
        private TranscodeHandlerDeleg _userCallback = null;
        private TranscodingJobErrorDeleg _jobErrorCallback = null;

        private object _cookie;

        private void FillCallbackDelegateString()
        {
            _callbackDelegate = new CppSmoothStreamingWriterCallbackDelegateType(CppSmoothStreamingWriterCallback);

            var functionPtr = Marshal.GetFunctionPointerForDelegate(_callbackDelegate);
            var functionPtrString = functionPtr.ToString("x");

            _callbackDelegateString = string.Format("ByteWriterCallback1://0x{0},0xdeadbeef", functionPtrString);
        }

        /// <summary>
        /// Forwards the error only when an error callback was given; the shorter Init overloads
        /// pass null, so their job errors go nowhere.
        /// </summary>
        private void JobError(TranscodingError error, string message, object cookie)
        {
            if (_jobErrorCallback != null)
                _jobErrorCallback.Invoke(error, message, cookie);
        }

        /// <summary>
        /// Native code calls this with a reason code. Reason 1 delivers data, 0 and 2 are ignored,
        /// 3 is reported as a transcoding failure and any other value as an internal error. It
        /// returns 0 in every case.
        /// </summary>
        private int CppSmoothStreamingWriterCallback(IntPtr cookie, Int32 type, Int32 index, Int32 reason,
                                                     IntPtr buf, Int32 bufSize, UInt64 duration)
        {
            switch (reason)
            {
                case 1:
                {
                    // Copies bufSize bytes from unmanaged memory into a new array; the user
                    // callback receives this copy rather than the native pointer.
                    var buffer = new Byte[bufSize];
                    Marshal.Copy(buf, buffer, 0, bufSize);

                    // A type 0 stream with a nonzero index is reported here, yet the next check
                    // still passes its data on.
                    if (type == 0 && index != 0)
                        JobError(TranscodingError.InternalError, "type == 0 and index != 0 in C# callback", null);

                    // Only types 0 and 1 reach the user callback, and they carry the cookie from
                    // Init rather than the native cookie argument.
                    if (type == 0 || type == 1)
                        _userCallback(_cookie, type, index, buffer, duration);
                    else
                        JobError(TranscodingError.InternalError, "type > 1 in C# callback", null);

                    break;
                }

                case 0:
                {
                    // Ignore it
                    break;
                }

                case 2:
                {
                    // Ignore it
                    break;
                }

                case 3:
                {
                    JobError(TranscodingError.MediaTranscodingError, "Unspecified transcoding error", null);
                    break;
                }

                default:
                {
                    JobError(TranscodingError.InternalError, "Unknown 'reason' in C# callback", null);
                    break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Passes null for both the error callback and the parameter list, so no settings are
        /// applied and job errors go unreported.
        /// </summary>
        public void Init(IMediaDesc mediaDesc, TranscodeHandlerDeleg userCallback, object cookie, string logFilename, params ITranscodingDesc[] descs)
        {
            Init(mediaDesc, userCallback, null, cookie, logFilename, null, descs);
        }

        public void Init(IMediaDesc mediaDesc, TranscodeHandlerDeleg userCallback, object cookie, string logFilename, IParamConfig[] paramConfig, params ITranscodingDesc[] descs)
        {
            Init(mediaDesc, userCallback, null, cookie, logFilename, paramConfig, descs);
        }
        /// <summary>
        /// Order matters here. The player must exist before SetConfig runs, and VideoSys must be
        /// read before any timecode conversion, because every conversion passes it.
        /// </summary>
        public void Init(IMediaDesc mediaDesc, TranscodeHandlerDeleg userCallback, TranscodingJobErrorDeleg processJobErrorCallback, object cookie, string logFilename, IParamConfig[] paramConfig, params ITranscodingDesc[] descs)
        {
            _userCallback = userCallback;
            _jobErrorCallback = processJobErrorCallback;
            _cookie = cookie;

            // Echoes Trace output to the console; Close later clears every listener.
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Out));

            try
            {
                _playerPtr = SwpCInvoker.CreatePlayer(IntPtr.Zero, logFilename, false);
            }
            catch (Exception)
            {
                // Any exception from creating the player is replaced by a NullPlayer error,
                // without the original exception.
                throw new TranscodingException(TranscodingError.NullPlayer);
            }

            // The cast needs the concrete MediaDesc type, so any other IMediaDesc throws
            // InvalidCastException.
            _mediaDesc = (MediaDesc)mediaDesc;

            // Set media params (must be done first !)
            if (paramConfig != null)
            {
                foreach (IParamConfig paramConfigItem in paramConfig)
                {   
                    bool ret = SetConfig(paramConfigItem.Name, paramConfigItem.Value);
                    if (!ret)
                    {
                        // Init stops at the first setting the player rejects, so the settings
                        // after it are never applied.
                        throw new TranscodingException(TranscodingError.ConfigError, "Error setting param " + paramConfigItem.Name + " with value " + paramConfigItem.Value);
                    }
                        
                }
            }

            var mediaInfo = MainFactory.ReadMediaInfo(mediaDesc.MediaUri);

            // Each node must hold an unsigned integer string, because Convert.ToUInt32 throws on
            // text or negative numbers.
            _mediaDesc.TcIn = Convert.ToUInt32(mediaInfo.SelectSingleNode("infos/tcin_incl").InnerText);
            _mediaDesc.TcOut = Convert.ToUInt32(mediaInfo.SelectSingleNode("infos/tcout_excl").InnerText);
            _mediaDesc.Duration = Convert.ToUInt32(mediaInfo.SelectSingleNode("infos/tcduration").InnerText);
            _mediaDesc.VideoSys = Convert.ToUInt32(mediaInfo.SelectSingleNode("infos/system").InnerText);

            FillCallbackDelegateString();

            List<string> transcoders = new List<string>();
            List<string> encodingProfiles = new List<string>();

            int i = 0;
            // Each descriptor must be a TranscodingDesc, or the cast in the foreach throws.
            foreach (TranscodingDesc transdesc in descs)
            {
                TranscodingDesc desc = transdesc;

                // The "<callback>" target sends that encoder's output to
                // CppSmoothStreamingWriterCallback instead of the given target.
                if (desc.EncodingTarget == "<callback>")
                    desc.EncodingTarget = _callbackDelegateString;

                // Id is the position in descs, so the second descriptor gets 1; the two lists sent
                // to InitTranscode use the same order.
                desc.Id = i;
                // Dictionary.Add throws ArgumentException if two descriptors share a name.
                _transcodingDescs.Add(desc.Name, desc);

                transcoders.Add(desc.EncodingTarget);
                encodingProfiles.Add(desc.EncodingProfile);
                i++;
            }

            IntPtr urlPtr = IntPtr.Zero;
            // The URL is copied to unmanaged UTF-16 memory and freed as soon as InitTranscode
            // returns.
            urlPtr = Marshal.StringToHGlobalUni(_mediaDesc.MediaUriInternal);

            // i now equals the number of descriptors and the length of both arrays. A nonzero
            // result aborts Init before the worker starts.
            int hr = SwpCInvoker.InitTranscode(_playerPtr, urlPtr, transcoders.ToArray(), encodingProfiles.ToArray(), i);
            Marshal.FreeHGlobal(urlPtr);

            if (hr != 0)
            {
                throw new TranscodingException(TranscodingError.MediaAccessError, "InitTranscode Failed. Error code=" + hr);
            }

            SpawnTranscodingThread();
        }

        public void PrintToLog(string s)
        {
            SwpCInvoker.PrintToLog(_playerPtr, s);
        }

        public bool SetConfig(string name,string value)
        {
            bool ret = SwpCInvoker.SetConfig(_playerPtr, name, value);
            return ret;
        }

        /// <summary>
        /// Uses a fixed 1024-character buffer and ignores the bool result, so on failure it returns
        /// whatever native code left in the buffer, or an empty string if nothing was written.
        /// </summary>
        public string GetConfig(string name)
        {
            var valueStr = new System.Text.StringBuilder(1024);
            GetConfig(name, valueStr, 1024);
            return valueStr.ToString();
        }

        public bool GetConfig(string name, System.Text.StringBuilder valueStr, int valueStrLength)
        {
            bool ret = SwpCInvoker.GetConfig(_playerPtr, name, valueStr, valueStrLength);
            return ret;
        }

        private void SpawnTranscodingThread()
        {
            // Bounded to 1000 jobs. Take blocks until a job arrives; once Close has called
            // CompleteAdding and the queue is empty, Take throws InvalidOperationException and the
            // loop exits.
            _jobs = new BlockingCollection<TranscodingJob>(1000);

            _transcodingLoop = Task.Factory.StartNew(() =>
            {
                while (!_jobs.IsCompleted)
                {
                    try
                    {
                        var job = _jobs.Take();
                        ProcessJob(job);
                    }
                    catch (InvalidOperationException)
                    {
                        // Separates a normal shutdown from an unexpected exception; an unexpected
                        // one is reported and the loop keeps running.
                        if (_jobs.IsCompleted) break;

                        JobError(TranscodingError.InternalError, "InvalidOperationException in transcoding loop", null);
                    }
                }
            });
        }

        /// <summary>
        /// Runs on the worker task, one job at a time. Native and managed failures alike go to the
        /// error callback and never stop the loop.
        /// </summary>
        private void ProcessJob(TranscodingJob job)
        {
            _audioStreams = new Dictionary<int, MemoryStream>();

            try
            {
                int[] ids = null;
                // Fills ids with the Id of each requested descriptor and returns how many there
                // are.
                int nIds = GetTranscodingDesc(job.TranscodingDescNames, ref ids);
                // Get optimize frame
                    uint frame = 2;
                    double speed = 1.0;

                // Start and end tc with the start of the imported clip=job's start
                uint start = job.StartTime;
                // Start and end are in the same tc32 units, so start 1000 with duration 250 gives
                // end 1250. In an unchecked context the uint sum wraps if it passes uint.MaxValue.
                uint end = job.StartTime + job.Duration;

                int ret = SwpCInvoker.Transcode(_playerPtr, start, end, frame, speed, ids, nIds);

                if (ret != 0)
                {
                    JobError(TranscodingError.MediaTranscodingError, string.Format("Error: {0}", ret), null);
                }
            }
            catch (Exception e)
            {
                JobError(TranscodingError.MediaTranscodingError, string.Format("Error: {0}", e.Message), null);
            }
        }


        /// <summary>
        /// Both values go through the same TimeToTc32 conversion, so the duration is turned into a
        /// tc32 value in the same way as a point in time.
        /// </summary>
        public void EnqueueTranscodingRequest(string[] transcodingDescNames, TimeSpan start, TimeSpan duration)
        {
            string s = string.Format("TranscodingMode request sent - start = {0} duration = {1}", start, duration);
            PrintToLog(s);
            uint startTc32 = TimeToTc32(start);
            uint durationTc32 = TimeToTc32(duration);
            EnqueueTranscodingRequest(transcodingDescNames, startTc32, durationTc32);
        }

        public void EnqueueTranscodingRequest(string[] transcodingDescNames, uint start, uint duration)
        {
            // Requires a completed Init; note too that _jobs is null before Init and after Close.
            if (_playerPtr == IntPtr.Zero)
                throw new TranscodingException(TranscodingError.NullPlayer);

            // Rejects the job instead of blocking, because Add on a full bounded collection would
            // wait for the worker; the caller gets FullQueue instead.
            if (_jobs.Count == _jobs.BoundedCapacity)
                throw new TranscodingException(TranscodingError.FullQueue);

            TranscodingJob job = new TranscodingJob();

            job.TranscodingDescNames = transcodingDescNames;
            job.StartTime = start; //duree entre debut SMP et in marqueur
            job.Duration = duration; //duree entre les marqueurs

            // Converted only for the log line below.
            ulong startUSR = Tc32ToUSR(start);

            string s = string.Format("TranscodingMode request sent - start = {0} (LTC = {2}) duration = {1}", start, duration, startUSR);
            PrintToLog(s);

            _jobs.Add(job);
        }

        public uint TimeToTc32(TimeSpan time)
        {
            // Native conversion from milliseconds using the media's video system, with the same
            // trailing 2u as Tc32ToTime. The ulong result is cut to its low 32 bits.
            ulong newTc = SwpCInvoker.Convertms2TC(_playerPtr, time.TotalMilliseconds, _mediaDesc.VideoSys, 2u);
            return (uint)newTc;
        }

        public void GetMediaInAndGrowingOut(out uint legacyTcIn, out uint legacyTcGrowingOut)
        {
            // Both values are read from the player at call time as legacy timecodes and cast to
            // uint.
            legacyTcIn = (uint)MMEPlayerWrapper.MMEPlayerWrapper.GetTimeCode(_playerPtr, (uint)TimecodePosition.TC_FIRST, (uint)TimecodeKind.TC_LEGACY);

            legacyTcGrowingOut = (uint)MMEPlayerWrapper.MMEPlayerWrapper.GetTimeCode(_playerPtr, (uint)TimecodePosition.TC_LAST, (uint)TimecodeKind.TC_LEGACY);

            string s = string.Format("GetMediaInAndGrowingOut In = {0} GrowingOut = {1}", legacyTcIn, legacyTcGrowingOut);
            PrintToLog(s);
        }

        /// <summary>
        /// Converts through tc32 first, so this and TimeToUSR inherit its 32-bit truncation.
        /// </summary>
        public ulong TimeToLTC(TimeSpan time)
        {
            var tc32 = TimeToTc32(time);
            return Tc32ToLTC(tc32);
        }

        public ulong TimeToUSR(TimeSpan time)
        {
            var tc32 = TimeToTc32(time);
            return Tc32ToUSR(tc32);
        }

        public ulong Tc32ToLTC(uint tc32)
        {
            // The LTC and USR conversions differ only in the last flag, 1u for LTC and 0u for USR;
            // Tc32FromLTC and Tc32FromUSR use the same flags for the reverse direction.
            ulong tc64 = SwpCInvoker.ConvertTrainFieldNumberToTc64(_playerPtr, tc32, _mediaDesc.VideoSys , 1u);
            return tc64;
        }

        public ulong Tc32ToUSR(uint tc32)
        {
            ulong tc64 = SwpCInvoker.ConvertTrainFieldNumberToTc64(_playerPtr, tc32, _mediaDesc.VideoSys , 0u);
            return tc64;
        }

        public string Tc64ToString(UInt64 tc64)
        {
            var sb = new System.Text.StringBuilder(256);
            SwpCInvoker.From_UINT64_To_String(_playerPtr, tc64, sb, sb.Capacity + 1);
            return sb.ToString();
        }

        public uint Tc32FromLTC(UInt64 tc64)
        {
            uint tc32 = SwpCInvoker.From_UINT64_ToLegacyTc(_playerPtr, tc64, 1u);
            return tc32;
        }

        public uint Tc32FromUSR(UInt64 tc64)
        {
            uint tc32 = SwpCInvoker.From_UINT64_ToLegacyTc(_playerPtr, tc64, 0u);
            return tc32;
        }

        /// <summary>
        /// Gets milliseconds from native code and rounds them to ticks, so 40.0 ms × 10000 ticks
        /// per ms gives 400000 ticks. A FormatException is traced and the result stays zero.
        /// </summary>
        public TimeSpan Tc32ToTime(uint tc32)
        {
            TimeSpan test = new TimeSpan(0);
            try
            {

                ulong longTc32 = tc32;
                double dMSecs = SwpCInvoker.ConvertTC2ms(_playerPtr, longTc32, _mediaDesc.VideoSys, 2u);

                test = TimeSpan.FromTicks(Convert.ToInt64(Math.Round(dMSecs * TimeSpan.TicksPerMillisecond)));
            }
            catch (FormatException e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            return test;
        }

        /// <summary>
        /// Drains the waiting jobs without blocking, while any job the worker has already taken
        /// keeps running. It does nothing before Init or after Close, when _jobs is null.
        /// </summary>
        public void ClearTranscodingQueue()
        {
            if (_jobs == null)
                return;

            TranscodingJob job;
            while (_jobs.TryTake(out job))
            {
            }
        }

        public int TranscodingQueueLength
        {
            // Counts only waiting jobs, not the one in progress.
            get { return _jobs.Count; }
        }

        /// <summary>
        /// Returns 0 and leaves the ids null when more names are given than there are descriptors.
        /// Otherwise it counts the registered names and fills that many ids, in order, from the
        /// first entries of the name array.
        /// </summary>
        private int GetTranscodingDesc(string[] transcodingDescNames, ref int[] encodingProfileIds)
        {
            int count = 0;

            if (transcodingDescNames.Length <= _transcodingDescs.Count)
            {
                foreach (string s in transcodingDescNames)
                {
                    if (_transcodingDescs.ContainsKey(s))
                        count++;
                }

                encodingProfileIds = new int[count];

                for (int i = 0; i < count; i++)
                {
                    encodingProfileIds[i] = (_transcodingDescs[transcodingDescNames[i]].Id);
                }
            }
            return count;
        }

        /// <summary>
        /// Order matters here. CompleteAdding lets the worker finish every queued job, and Wait
        /// blocks until it has; only then are the native player closed and deleted, because
        /// ProcessJob uses _playerPtr.
        /// </summary>
        public void Close()
        {
            _jobs.CompleteAdding();
            _transcodingLoop.Wait();
            _jobs = null;

            if (_playerPtr == IntPtr.Zero)
                throw new Exception("PullTranscoder.Close(): _playerPtr == IntPtr.Zero");

            SwpCInvoker.CloseTranscode(_playerPtr);
            SwpCInvoker.SelfDelete(_playerPtr);

            // Removes every trace listener, including any added outside this class.
            System.Diagnostics.Trace.Listeners.Clear();
        }
    }
}
