using GalaSoft.MvvmLight;

namespace MultiCameraReview.Controls.Components.ViewModel.Player
{
    /// <summary>
    /// The player area of the main window: whether the software player has the commands.
    /// </summary>
    public class PlayerHostViewModel : ObservableObject, IPlayerHostViewModel
    {
        private bool _isSoftwarePlayerActive;

        public static IPlayerHostViewModel Instance { get; set; }

        public bool IsSoftwarePlayerActive
        {
            get { return _isSoftwarePlayerActive; }
            set { Set(() => IsSoftwarePlayerActive, ref _isSoftwarePlayerActive, value); }
        }
    }
}
