using System.Diagnostics;
using GalaSoft.MvvmLight;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Controls.Components.PreviewPlayer
{
    /// <summary>
    /// The plainest player the preview needs: it keeps what is open (a clip or a recorder train of
    /// a server), the play state, the speed and the position (a time code and a frame offset from
    /// it). It renders no video: the server media and the software player engine are not here.
    /// </summary>
    public class MultireviewMediaPlayer : ObservableObject, IMultireviewMediaPlayer
    {
        private static readonly float[] Speeds = { 1f, 2f, 4f, 8f, 16f };

        private readonly string _name;
        private string _serverIp;
        private string _source;
        private string _tcIn;
        private string _tcOut;
        private string _anchor;
        private long _frameOffset;
        private bool _isTrain;
        private bool _isPlaying;
        private int _speedIndex;
        private int _direction = 1;
        private bool _isNearLive;

        public MultireviewMediaPlayer(string name)
        {
            _name = name;
            MarkerManager = new MarkerManager(this);
        }

        public IMarkerManager MarkerManager { get; private set; }

        public bool IsNearLive
        {
            get { return _isNearLive; }
            private set { Set(() => IsNearLive, ref _isNearLive, value); }
        }

        /// <summary>
        /// The position: the time code last reached and the frames moved since.
        /// </summary>
        public string Position
        {
            get { return _frameOffset == 0 ? _anchor : string.Format("{0}{1:+0;-0}f", _anchor, _frameOffset); }
        }

        public string Status
        {
            get
            {
                if (_source == null)
                {
                    return _name;
                }
                var state = _isPlaying ? string.Format("{0} x{1}", _direction > 0 ? "Play" : "Rewind", Speeds[_speedIndex]) : "Pause";
                return string.Format("{0} {1} {2} [{3} - {4}] {5} {6}{7}", _name, _serverIp, _source, _tcIn, _tcOut, Position, state, IsNearLive ? " LIVE" : string.Empty);
            }
        }

        public void QueueOpenClip(string serverIp, string lsmId, string tcIn, string tcOut)
        {
            Open(serverIp, lsmId, tcIn, tcOut, false);
        }

        public void QueueOpenTrain(string serverIp, char channel, string tcIn, string tcOut, bool play = false)
        {
            Open(serverIp, string.Format("Train {0}", channel), tcIn, tcOut, true);
            if (play)
            {
                Play();
            }
        }

        public void GoToTC(string timeCode, bool pause)
        {
            MoveTo(timeCode, false);
            if (pause)
            {
                Pause();
            }
        }

        public void Play()
        {
            _isPlaying = true;
            _direction = 1;
            _speedIndex = 0;
            Changed();
        }

        public void Pause()
        {
            _isPlaying = false;
            Changed();
        }

        public void GoToStart()
        {
            MoveTo(_tcIn, false);
        }

        public void GoToEnd()
        {
            // The end of a train is its live point.
            MoveTo(_isTrain ? null : _tcOut, _isTrain);
        }

        public void GoToNextFrame(int frames)
        {
            Step(frames);
        }

        public void GoToPreviousFrame(int frames)
        {
            Step(-frames);
        }

        public void FastForward()
        {
            Shuttle(1);
        }

        public void FastRewind()
        {
            Shuttle(-1);
        }

        private void Open(string serverIp, string source, string tcIn, string tcOut, bool isTrain)
        {
            LogWriter.Write(TraceEventType.Information, "MultireviewMediaPlayer::Open {0} {1} {2} {3}", serverIp, source, tcIn, tcOut);
            _serverIp = serverIp;
            _source = source;
            _tcIn = tcIn;
            _tcOut = tcOut;
            _isTrain = isTrain;
            _isPlaying = false;
            MoveTo(tcIn, false);
        }

        private void MoveTo(string timeCode, bool live)
        {
            _anchor = live ? "LIVE" : timeCode;
            _frameOffset = 0;
            IsNearLive = live;
            Changed();
        }

        private void Step(int frames)
        {
            _isPlaying = false;
            _frameOffset += frames;
            // Stepping back leaves the live point; stepping on from it stays there.
            IsNearLive = IsNearLive && frames > 0;
            Changed();
        }

        private void Shuttle(int direction)
        {
            // Each press in the same direction doubles the speed up to the last step.
            if (_isPlaying && _direction == direction)
            {
                _speedIndex = System.Math.Min(_speedIndex + 1, Speeds.Length - 1);
            }
            else
            {
                _speedIndex = 1;
            }
            _direction = direction;
            _isPlaying = true;
            IsNearLive = IsNearLive && direction > 0;
            Changed();
        }

        private void Changed()
        {
            RaisePropertyChanged(() => Position);
            RaisePropertyChanged(() => Status);
        }
    }
}
