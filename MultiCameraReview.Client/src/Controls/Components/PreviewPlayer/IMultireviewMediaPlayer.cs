using System.ComponentModel;

namespace MultiCameraReview.Controls.Components.PreviewPlayer
{
    /// <summary>
    /// The preview player: opens a clip (by LSM id) or a recorder train of a server and moves in it.
    /// Time codes are the strings ClipInfo gives (TcIn/TcOut).
    /// </summary>
    public interface IMultireviewMediaPlayer : INotifyPropertyChanged
    {
        bool IsNearLive { get; }

        IMarkerManager MarkerManager { get; }

        /// <summary>
        /// What the player has open and where it stands, as the view shows it.
        /// </summary>
        string Status { get; }

        void QueueOpenClip(string serverIp, string lsmId, string tcIn, string tcOut);

        void QueueOpenTrain(string serverIp, char channel, string tcIn, string tcOut, bool play = false);

        void GoToTC(string timeCode, bool pause);

        void Play();

        void Pause();

        void GoToStart();

        void GoToEnd();

        void GoToNextFrame(int frames);

        void GoToPreviousFrame(int frames);

        void FastForward();

        void FastRewind();
    }
}
