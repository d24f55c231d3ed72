using GalaSoft.MvvmLight;

namespace MultiCameraReview.Controls.Components.PreviewPlayer
{
    /// <summary>
    /// Keeps the mark in/out that the user sets at the player's current position.
    /// </summary>
    public class MarkerManager : ObservableObject, IMarkerManager
    {
        private readonly MultireviewMediaPlayer _player;
        private bool _hasMarkersBar;
        private string _markInPosition;
        private string _markOutPosition;

        public MarkerManager(MultireviewMediaPlayer player)
        {
            _player = player;
        }

        public bool HasMarkersBar
        {
            get { return _hasMarkersBar; }
            set { Set(() => HasMarkersBar, ref _hasMarkersBar, value); }
        }

        public string MarkInPosition
        {
            get { return _markInPosition; }
            private set { Set(() => MarkInPosition, ref _markInPosition, value); }
        }

        public string MarkOutPosition
        {
            get { return _markOutPosition; }
            private set { Set(() => MarkOutPosition, ref _markOutPosition, value); }
        }

        public void MarkIn()
        {
            MarkInPosition = _player.Position;
        }

        public void MarkOut()
        {
            MarkOutPosition = _player.Position;
        }
    }
}
