/*
 * Describes a media item whose URI is read-only through IMediaDesc but settable through
 * MediaUriInternal. VideoSys starts at 9999, while the timecodes and duration start at 0.
 */
namespace NordeNia
{
    internal class MediaDesc : IMediaDesc
    {
        string _mediaUri;
        uint _videoSys;
        uint _tcIn;
        uint _tcOut;
        uint _duration;

        public MediaDesc()
        {
            _mediaUri = "";
            _tcIn = 0;
            _tcOut = 0;
            _duration = 0;
            _videoSys = 9999;
        }
        public string MediaUriInternal { 
			get { return _mediaUri; } 
			set { _mediaUri = value;} 
		}
        /// <summary>
        /// Explicit implementation, so callers holding only the interface cannot change the URI.
        /// </summary>
        string IMediaDesc.MediaUri { get { return _mediaUri; }}
        public uint VideoSys { get { return _videoSys; } set { _videoSys = value; } }
        public uint TcIn { get { return _tcIn; } set { _tcIn = value; } }
        public uint TcOut { get { return _tcOut; } set { _tcOut = value; } }
        public uint Duration { get { return _duration; } set { _duration = value; } }
    }
}
